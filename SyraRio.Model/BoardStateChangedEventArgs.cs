/*
 * Event arguments for Board.StateChangedEvent. Each subclass constructor stamps changeType with
 * one BoardStateChangeTypes value. A listener can switch on changeType and then cast to the
 * matching subclass to read the piece and cells involved. Reset, all-updated, put, remove and move
 * arguments are raised by Board; freeze, attack and castling arguments carry those extra details.
 */
using System;
using SyraRio.Common;
using System.Diagnostics;

namespace SyraRio.Model
{
    public class BoardStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Protected so that each subclass constructor can set it; callers only read it.
        /// </summary>
        protected BoardStateChangeTypes m_changeType;
        public BoardStateChangeTypes changeType
        {
            get { return m_changeType; }
        }
    }
    /// <summary>
    /// Raised by the Board constructor and by Reset, with the type ClearBoard, after the board has
    /// been rebuilt.
    /// </summary>
    public class BoardResetEventArgs : BoardStateChangedEventArgs
    {
        public BoardResetEventArgs()
        {
            this.m_changeType = BoardStateChangeTypes.ClearBoard;
        }
    }
    /// <summary>
    /// Tells listeners to reread every cell, because changes were made without per-piece events.
    /// </summary>
    public class BoardAllUpdatedEventArgs : BoardStateChangedEventArgs
    {
        public BoardAllUpdatedEventArgs()
        {
            this.m_changeType = BoardStateChangeTypes.AllUpdated;
        }
    }
    
    public class BoardPutPieceEventArgs : BoardStateChangedEventArgs
    {
        private Piece m_piece;
        private CellPoint m_targetPoint;
        public Piece Piece
        {
            get { return m_piece; }
        }
        public CellPoint TargetPoint
        {
            get { return m_targetPoint; }
        }
        /// <summary>
        /// targetPoint is passed separately from the piece, and putPiece passes the piece's Coords
        /// right after setting them.
        /// </summary>
        public BoardPutPieceEventArgs(Piece piece, CellPoint targetPoint)
        {
            this.m_changeType = BoardStateChangeTypes.PutPiece;
            this.m_piece = piece;
            this.m_targetPoint = targetPoint;
        }
    }
    public class BoardRemovePieceEventArgs : BoardStateChangedEventArgs
    {
        private Piece m_piece;
        private CellPoint m_PointFrom;
        public Piece Piece
        {
            get { return m_piece; }
        }
        public CellPoint PointFrom
        {
            get { return m_PointFrom; }
        }
        /// <summary>
        /// removePiece passes the coordinates the piece still holds, which are the cell it left.
        /// </summary>
        public BoardRemovePieceEventArgs(Piece piece, CellPoint pointFrom)
        {
            this.m_changeType = BoardStateChangeTypes.RemovePiece;
            this.m_piece = piece;
            this.m_PointFrom = pointFrom;
        }
    }
    public class BoardFreezePieceEventArgs : BoardStateChangedEventArgs
    {
        private Piece m_piece;
        public Piece Piece
        {
            get { return m_piece; }
        }

        public BoardFreezePieceEventArgs(Piece piece)
        {
            this.m_changeType = BoardStateChangeTypes.FreezePiece;
            this.m_piece = piece;
        }
    }
    public class BoardMovePieceEventArgs : BoardStateChangedEventArgs
    {
        private Piece m_piece;
        private CellPoint m_from;
        private CellPoint m_to;
        public Piece Piece
        {
            get { return m_piece; }
        }
        public CellPoint PointFrom
        {
            get { return m_from; }
        }
        public CellPoint PointTo
        {
            get { return m_to; }
        }

        /// <summary>
        /// movePiece raises this once in place of the silenced remove and put.
        /// </summary>
        public BoardMovePieceEventArgs(Piece piece, CellPoint pointFrom, CellPoint pointTo)
        {
            this.m_changeType = BoardStateChangeTypes.MovePiece;
            this.m_piece = piece;
            this.m_from = pointFrom;
            this.m_to = pointTo;
        }
    }
    /// <summary>
    /// no removing any more
    /// </summary>
    public class BoardProduceAttackEventArgs : BoardStateChangedEventArgs
    {
        private Piece m_piece;
        private CellPoint m_from;
        private CellPoint m_to;
        private CellPoint m_PointForPawnStimulated;
        /// <summary>
        /// Tells whether PointForPawnStimulated was given; only the four-argument constructor sets
        /// it to true.
        /// </summary>
        private bool m_blnHasThirdCell;
        public Piece Piece
        {
            get { return m_piece; }
        }
        public CellPoint PointFrom
        {
            get { return m_from; }
        }
        public CellPoint PointTo
        {
            get { return m_to; }
        }
        public CellPoint PointForPawnStimulated
        {
            get { return m_PointForPawnStimulated; }
        }
        public bool HasThirdCell
        {
            get { return m_blnHasThirdCell; }
        }

        public BoardProduceAttackEventArgs(Piece piece, CellPoint pointFrom, CellPoint pointTo)
        {
            this.m_changeType = BoardStateChangeTypes.ProduceAttack;
            this.m_piece = piece;
            this.m_from = pointFrom;
            this.m_to = pointTo;
            this.m_blnHasThirdCell = false;
        }
        public BoardProduceAttackEventArgs(Piece piece, CellPoint pointFrom, CellPoint pointTo,
            CellPoint pointForPawnStimulated)
        {
            this.m_changeType = BoardStateChangeTypes.ProduceAttack;
            this.m_piece = piece;
            this.m_from = pointFrom;
            this.m_to = pointTo;
            this.m_PointForPawnStimulated = pointForPawnStimulated;
            this.m_blnHasThirdCell = true;
            // Debug.Assert checks this only in debug builds, so the pawn-only rule is not enforced
            // at run time.
            Debug.Assert(piece.pieceType == PieceType.Pawn, "PointForPawnStimulated is define for PawnsOnly");
        }
    }
    public class BoardCastleEventArgs : BoardStateChangedEventArgs
    {
        private PieceColor m_moveOf;
        private Piece m_King;
        private CellPoint m_KingFrom;
        private CellPoint m_KingTo;
        private CellPoint m_RookFrom;
        private CellPoint m_RookTo;
        private bool m_blnIsLong;
        public Piece Piece
        {
            get { return m_King; }
        }
        public CellPoint PointFrom
        {
            get { return m_KingFrom; }
        }
        public CellPoint PointTo
        {
            get { return m_KingTo; }
        }
        public CellPoint RookFrom
        {
            get { return m_RookFrom; }
        }
        public CellPoint RookTo
        {
            get { return m_RookTo; }
        }
        public PieceColor MoveOf
        {
            get { return m_moveOf; }
        }
        public bool IsLong
        {
            get { return m_blnIsLong; }
        }
        public bool IsShort
        {
            get { return !(m_blnIsLong); }
        }
        public BoardCastleEventArgs(Piece king, CellPoint kingFrom, CellPoint kingTo
            , CellPoint rookFrom, CellPoint rookTo)
        {
            this.m_changeType = BoardStateChangeTypes.Castle;
            this.m_moveOf = king.color;
            this.m_King = king;
            this.m_KingFrom = kingFrom;
            this.m_KingTo = kingTo;
            this.m_RookFrom = rookFrom;
            this.m_RookTo = rookTo;
            // Example: a king moving from x = 4 to x = 6 gives shift 2 and a short castle. A move
            // from 4 to 1 gives -3 and a long one. Any other shift is also treated as long.
            int shift = kingTo.X - kingFrom.X;
            if (shift == 2)
                m_blnIsLong = false;
            else
                m_blnIsLong = true;
            // Both asserts run only in debug builds.
            Debug.Assert((shift == 2) || (shift ==  - 3),
                "Unknown Castle King moving", "Horizontal Shift of King must be 2 or -3");
            Debug.Assert(m_King.pieceType == PieceType.King,
                "In Castle only King must moving first"); 
        }
    }
}

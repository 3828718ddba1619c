/*
 * Event arguments for game-level changes. Each subclass constructor fixes changeType to one
 * GameStateChangeTypes value so a listener can switch on it. The move-of and parachute subclasses
 * also carry the side to move or the placed piece, its target cell and its colors.
 */
using System;
using SyraRio.Common;

namespace SyraRio.Model
{
    public class GameStateChangedEventArgs : EventArgs
    {
        protected GameStateChangeTypes m_changeType;
        public GameStateChangeTypes changeType
        {
            get { return m_changeType; }
        }
    }
    public class GameResetEventArgs : GameStateChangedEventArgs
    {
        public GameResetEventArgs()
        {
            this.m_changeType = GameStateChangeTypes.NewGame;
        }
    }
    public class GameAllUpdatedEventArgs : GameStateChangedEventArgs
    {
        public GameAllUpdatedEventArgs()
            : base()
        {
            this.m_changeType = GameStateChangeTypes.AllUpdated;
        }
    }
    public class GameMoveOfChangedEventArgs : GameStateChangedEventArgs
    {
        PieceColor m_moveOf;
        public PieceColor MoveOf
        {
            get { return m_moveOf; }
        }
        public GameMoveOfChangedEventArgs(PieceColor moveOf)
        {
            this.m_changeType = GameStateChangeTypes.MoveOfChanged;
            this.m_moveOf = moveOf;
        }
    }
    public class GameParachutePieceEventArgs : GameStateChangedEventArgs
    {
        CellPoint m_to;
        Piece m_piece;
        PieceColor m_pieceColor;
        PieceColor m_BishopCellColor;
        public Piece Piece
        {
            get { return m_piece; }
        }
        public CellPoint PointTo
        {
            get { return m_to; }
        }
        public PieceColor BishopCellColor
        {
            get { return m_BishopCellColor; }
        }
        public PieceColor SourceReserveColor
        {
            get { return m_pieceColor; }
        }
        public GameParachutePieceEventArgs(Piece piece,
            CellPoint pointTo)
        {
            this.m_changeType = GameStateChangeTypes.ParachutePiece;
            this.m_to = pointTo;
            this.m_piece = piece;
            // The piece's color is recorded as the reserve it came from.
            this.m_pieceColor = piece.color;
            // BishopCellColor is filled only for the two bishop types. For other pieces it stays
            // at PieceColor's default value.
            if (piece.pieceType == PieceType.BishopWhite)
            {
                this.m_BishopCellColor = PieceColor.White;
            }
            else if (piece.pieceType == PieceType.BishopBlack)
            {
                this.m_BishopCellColor = PieceColor.Black;
            }
        }

    }
}

/*
 * An 8 by 8 board that adds, on top of the base Board, direct access to each side's king and a
 * freeze switch for the pieces of the side to move. putPiece and removePiece keep the king
 * references in step with the field, and Clear resets them. The freeze methods flip IsFrozen on
 * pieces and raise one state-changed event per affected piece unless the board is changing in
 * silence.
 */
using SyraRio.Model.Pieces;
using SyraRio.Common;

namespace SyraRio.Model
{
    public class MainBoard : Board
    {
        int f_half_Y;
        King whiteKing;
        King blackKing;

        public bool IsPiecesFrozen { get { return m_blnIsPiecesFrozen; } }
        bool m_blnIsPiecesFrozen = false;

        public MainBoard(GameState gameState)
            : base(gameState)
        {
            dimX = 8;
            dimY = 8;
            f_half_Y = dimY / 2;
        }

        // removal of all pieces
        protected override void Clear(bool InSilence)
        {
            aPieces = new System.Collections.ArrayList();

            field = new Piece[dimX, dimY];

            whiteKing = null;
            blackKing = null;
        }

        public override bool putPiece(Piece p, CellPoint coords)
        {
            bool ans = base.putPiece(p, coords);

            // A king is remembered whatever base.putPiece returned; a second king of one colour
            // replaces the first reference.
            if (p.pieceType == PieceType.King)
                if (p.color == PieceColor.White)
                    whiteKing = (King)p;
                else if (p.color == PieceColor.Black)
                    blackKing = (King)p;

            return ans;
        }

        public override void removePiece(Piece p)
        {
            base.removePiece(p);

            if (p.pieceType == PieceType.King)
                if (p.color == PieceColor.White)
                    whiteKing = null;
                else if (p.color == PieceColor.Black)
                    blackKing = null;
        }

        public PieceColor sideOf(CellPoint p)
        {
            // With f_half_Y at 4, rows 4 to 7 belong to White and rows 0 to 3 to Black; for
            // example, Y = 4 gives White and Y = 3 gives Black.
            if (p.Y >= f_half_Y) return PieceColor.White; else return PieceColor.Black;
        }

        public King King(PieceColor color)
        {
            // Returns null when no king of that colour is on the board; any colour other than
            // White returns the black king.
            if (color == PieceColor.White) return whiteKing;
            else return blackKing;
        }

        //***********  Pieces Freez implementation  ***********

        /// <summary>
        /// mark all pieces of moveOf Color as Frozen (IsFrozen)
        /// </summary>
        public void FreezePieces()
        {
            m_blnIsPiecesFrozen = true;
            foreach (Piece aPiece in aPieces)
            {
                // Only pieces of the colour whose move it is are frozen; the other side is left as
                // it is.
                if (this.ownerGameState.MoveOf == aPiece.color)
                {
                    aPiece.IsFrozen = true;
                    if (!changeInSilence)
                    {
                        BoardStateChangedEventArgs args = new BoardFreezePieceEventArgs(aPiece);
                        OnStateChanged(args);
                    }
                }
            }
        }

        /// <summary>
        /// unfreeze all pieces
        /// </summary>
        public void UnFreezePieces()
        {
            m_blnIsPiecesFrozen = false;
            foreach (Piece aPiece in aPieces)
                if (aPiece.IsFrozen)
                {
                    aPiece.IsFrozen = false;
                    if (!changeInSilence)
                    {
                        BoardStateChangedEventArgs args = new BoardFreezePieceEventArgs(aPiece);
                        OnStateChanged(args);
                    }
                }
        }
    }
}

/*
 * Records a plain move of one piece type from one cell to another.
 */
using SyraRio.Common;

namespace SyraRio.Model
{
    public class ActionMovePiece : MoveAction
    {
        CellPoint from;
        public CellPoint From { get { return from; } }

        CellPoint to;
        public CellPoint To { get { return to; } }

        PieceType pieceType;

        public PieceType PieceType { get { return pieceType; } }

        public ActionMovePiece(PieceType pieceType, CellPoint pointFrom, CellPoint pointTo)
        {
            actionType = MoveActionTypes.MovePiece;
            from = pointFrom;
            to = pointTo;
            this.pieceType = pieceType;
        }

        public override string ToString()
        {
            // The text reads as colour, player time, piece type and both cells, using each value's
            // own ToString.
            return string.Format("{0}:{4} {1} Move {2}-->{3}", moveOf, pieceType, from, to, TimeToString());
        }
    }
}

/*
 * Records a pawn moving from one cell to another and becoming the given piece type.
 */
using SyraRio.Common;

namespace SyraRio.Model
{
    public class ActionPawnTransformation : MoveAction
    {
        CellPoint from;
        public CellPoint From { get { return from; } }

        CellPoint to;
        public CellPoint To { get { return to; } }

        PieceType resultPieceType;
        public PieceType ResultPieceType { get { return resultPieceType; } }

        /// <summary>
        /// The constructor leaves this at the enum's default value, so a capture must be stored
        /// through the setter after the action is built.
        /// </summary>
        PieceType capturedPiece;
        /// <summary>
        /// The piece the pawn captured on To; None for a plain step.
        /// </summary>
        public PieceType CapturedPiece { get { return capturedPiece; } set { capturedPiece = value; } }

        public ActionPawnTransformation(PieceType resultPieceType, CellPoint pointFrom, CellPoint pointTo)
        {
            actionType = MoveActionTypes.PawnTransformation;
            from = pointFrom;
            to = pointTo;
            this.resultPieceType = resultPieceType;
        }

        public override string ToString()
        {
            // The captured piece is not part of this text.
            return string.Format("{0}:{4} Pawn To {1} {2}-->{3}", moveOf, resultPieceType, from, to, TimeToString());
        }
    }
}

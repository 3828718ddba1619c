/*
 * Records a capture: the attacking piece type, its start and end cells, and the piece taken. A
 * second constructor also stores an extra cell for the pawn-specific case and sets the flag that
 * tells readers that cell is valid.
 */
using SyraRio.Common;

namespace SyraRio.Model
{
    public class ActionProduceAttack : MoveAction
    {
        CellPoint from;
        public CellPoint From { get { return from; } }

        CellPoint to;
        public CellPoint To { get { return to; } }

        PieceType pieceType;
        public PieceType PieceType { get { return pieceType; } }

        PieceType capturedPiece;
        public PieceType CapturedPiece { get { return capturedPiece; } }

        /// <summary>
        /// this point is good only fo "pawnStimulatedMove"
        /// </summary>
        CellPoint pointForPawnStimulated;
        /// <summary>
        /// this point is good only fo "pawnStimulatedMove"
        /// </summary>
        public CellPoint PointForPawnStimulated { get { return pointForPawnStimulated; } }
        /// <summary>
        /// Check this flag before reading PointForPawnStimulated, since the first constructor
        /// leaves that cell at its default value.
        /// </summary>
        bool hasPointForPawnStimulated;
        /// <summary>
        /// this point good only fo "pawnStimulatedMove"
        /// false in case of a normal attack
        /// </summary>
        public bool HasPointForPawnStimulated { get { return hasPointForPawnStimulated; } }

        /// <summary>
        /// Normal attack: there is no extra cell, so the flag is cleared explicitly.
        /// </summary>
        public ActionProduceAttack(PieceType pieceType, CellPoint pointFrom, CellPoint pointTo, PieceType capturedPiece)
        {
            actionType = MoveActionTypes.ProduceAttack;
            from = pointFrom;
            to = pointTo;
            this.pieceType = pieceType;
            this.capturedPiece = capturedPiece;
            hasPointForPawnStimulated = false;
        }

        public ActionProduceAttack(PieceType pieceType, CellPoint pointFrom, CellPoint pointTo, PieceType capturedPiece, CellPoint pointForPawnStimulated)
        {
            actionType = MoveActionTypes.ProduceAttack;
            from = pointFrom;
            to = pointTo;
            this.pointForPawnStimulated = pointForPawnStimulated;
            this.pieceType = pieceType;
            this.capturedPiece = pieceType;
            hasPointForPawnStimulated = true;
        }

        public override string ToString()
        {
            // The text reads as colour, player time, attacker type, both cells and the captured
            // type in brackets; the extra cell is not shown.
            return string.Format("{0}:{5} {1} ProduceAttack {2}-->{3}(kill {4})", moveOf, pieceType, from, to, capturedPiece, TimeToString());
        }
    }
}

/*
 * Records one parachute move: a set of pieces taken from the reserve of a given colour, each with
 * the cell it lands on. Callers fill it with Append, may reset it with Clear, and read it back
 * through GetEnumerator, whose public method lets foreach walk the list. ParachutedPiece is the
 * unchangeable type-and-target pair stored in that list.
 */
using System.Collections.Generic;
using SyraRio.Common;
using System.Collections;

namespace SyraRio.Model
{
    public class ParachutedPiece
    {
        CellPoint to;

        PieceType pieceType;
        public PieceType PieceType { get { return pieceType; } }

        public CellPoint PointTo { get { return to; } }

        public ParachutedPiece(PieceType pieceType, CellPoint pointTo)
        {
            to = pointTo;
            this.pieceType = pieceType;
        }
    }

    public class ActionParachutePieces : MoveAction
    {
        /// <summary>
        /// Used only as the list's starting capacity; Append keeps adding past it.
        /// </summary>
        const int MaxPossiblePieces = 16;

        PieceColor sourceReserveColor;
        public PieceColor SourceReserveColor { get { return sourceReserveColor; } }

        List<ParachutedPiece> parachutedPieces;

        public ActionParachutePieces(PieceColor sourceReserveColor)
        {
            actionType = MoveActionTypes.ParachutePieces;
            this.sourceReserveColor = sourceReserveColor;
            parachutedPieces = new List<ParachutedPiece>(MaxPossiblePieces);
        }


        public void Append(ParachutedPiece parachutedPiece)
        {
            parachutedPieces.Add(parachutedPiece);
        }

        public void Clear()
        {
            parachutedPieces.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return parachutedPieces.GetEnumerator();
        }

        public override string ToString()
        {
            
            // Each piece becomes "Type-->Cell" and the pieces are joined with ", ", so an empty
            // action prints nothing after the label.
            List<string> actions = new List<string>();
            foreach (ParachutedPiece piece in parachutedPieces)
            {
                actions.Add(string.Format("{0}-->{1}", piece.PieceType, piece.PointTo));
            }
            string actionsText = string.Join(", ",actions.ToArray());

            return string.Format("{0}:{2} ParashutPieces: {1}", moveOf, actionsText, TimeToString());
        }

    }
}

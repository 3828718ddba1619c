/*
 * Carries a pawn-transformation choice to whoever handles the event: the handler writes
 * SelectedPiece or sets Cancel, and the code that raised the event can read them back.
 */
using System;
using SyraRio.Common;

namespace SyraRio.Model
{
    //keep all the information
   public class PawnTransformingEventsArgs : System.EventArgs
    {
        bool cancel;
        public bool Cancel //if no selection was done (the user closed the dialog)
        {
            get { return cancel; } 
            set { cancel = value; }
        }

        PieceType selectedPiece;
        public PieceType SelectedPiece
        {
            get { return selectedPiece; }
            set { selectedPiece = value; }
        }

        PieceColor cellColor;
        public PieceColor CellColor
        {
            get { return cellColor; }
        }

        public PawnTransformingEventsArgs(PieceColor cellColor)
        {
            // With these defaults, a handler that changes nothing yields a queen and no
            // cancellation.
            cancel = false;
            selectedPiece = PieceType.Queen;
            this.cellColor = cellColor;
        }
    }
}

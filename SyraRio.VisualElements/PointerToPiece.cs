/*
 * Carries a dragged piece together with where it came from, defaulting to the main board;
 * PieceDragEventArgs wraps one built from a piece and a source, and MainBoard reads that source to
 * choose between move, placement and replacement.
 */
using System;
using SyraRio.Model;
using SyraRio.Common;

namespace SyraRio.VisualElements
{
    public class DraggedPiece
    {
        public sourcePieceType source = sourcePieceType.SPT_MainBoard;
        public SyraRio.Model.Piece piece = null;
        public DraggedPiece(SyraRio.Model.Piece piece)
        {
            this.piece = piece;
        }
    }

    public class PieceDragEventArgs : EventArgs
    {
        public DraggedPiece draggedPiece;
        public PieceDragEventArgs(Piece piece, sourcePieceType source)
        {
            draggedPiece = new DraggedPiece(piece);
            draggedPiece.source = source;
        }
    }
}

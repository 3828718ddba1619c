/*
 * Holds pieces taken off the board, grouped first by colour and then by piece type, so that a
 * later parachute move can take one back. Add files a piece under its own colour and type, and
 * Remove pulls the oldest piece of a requested type and colour out again.
 */
using System.Collections.Generic;
using SyraRio.Common;

namespace SyraRio.Model
{
    /// <summary>
    /// keep capured pieces
    /// </summary>
    public class CapturedPieces
    {
       
        const int MaxPossiblePieces = 16;

        Dictionary<PieceType, List<Piece>> capturedWhite;
        Dictionary<PieceType, List<Piece>> capturedBlack;

        public CapturedPieces()
        {
            capturedWhite = new Dictionary<PieceType, List<Piece>>();
            capturedBlack = new Dictionary<PieceType, List<Piece>>();
        }

        ~CapturedPieces()
        {
            Clear();
        }

        public void Add(Piece piece)
        {
            // A colour other than White or Black matches no case, so the piece is not stored.
            switch (piece.color)
            {
                case PieceColor.White:
                    add(piece, capturedWhite);
                    break;
                case PieceColor.Black:
                    add(piece, capturedBlack);
                    break;
            }
        }

        private void add(Piece p, Dictionary<PieceType, List<Piece>> capturedDictionary)
        {
            List<Piece> lstOfPieces;
            // The first piece of a type creates that type's list, sized for 16; later pieces are
            // appended to the existing list.
            if (!capturedDictionary.ContainsKey(p.pieceType))
            {
                lstOfPieces = new List<Piece>(MaxPossiblePieces);
                capturedDictionary.Add(p.pieceType, lstOfPieces);
                lstOfPieces.Add(p);
            }
            else
            {
                lstOfPieces = capturedDictionary[p.pieceType];
                lstOfPieces.Add(p);
            }
        }
        /// <summary>
        /// remove a captured piece (this action is born due to the ParachutPiece action)
        /// </summary>
        public Piece Remove(PieceType pieceType, PieceColor opponentColor)
        {
          
            Dictionary<PieceType, List<Piece>> colectionByColor = getCapturedDictionary(opponentColor);
            // The indexer throws KeyNotFoundException when no piece of this type and colour was
            // ever captured. Reading index 0 throws ArgumentOutOfRangeException once all of them
            // have been removed, because the emptied list stays in the dictionary.
            List<Piece> lstOfPieces = colectionByColor[pieceType];
            Piece pieceToReturn = lstOfPieces[0];
            lstOfPieces.Remove(pieceToReturn);
            return pieceToReturn;
        }

        public void Clear()
        {
            capturedBlack.Clear();
            capturedWhite.Clear();
        }

        private Dictionary<PieceType, List<Piece>> getCapturedDictionary(PieceColor opponentColor)
        {
            // Any colour other than Black maps to the white captures.
            if (opponentColor == PieceColor.Black)
                return capturedBlack;
            else
                return capturedWhite;
        }
    }
}

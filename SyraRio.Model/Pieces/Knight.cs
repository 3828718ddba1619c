/*
 * Knight piece that reaches a target when the column and row differences are 1 and 2 in either
 * order, without checking the squares in between.
 */
using SyraRio.Common;

namespace SyraRio.Model.Pieces
{
    /// <summary>
    /// <para>??????,?????????,?????? ??????</para>
    /// </summary>
    internal class Knight : Piece
    {
        public Knight()
        {
            /// <summary>
            /// <para>??????</para>
            /// </summary>
            f_pieceType = PieceType.Knight;
        }

        /// <summary>
        /// <para>????????? ????????? ?? ?????? ? ????????????? ?????? </para>
        /// </summary>
        public override bool canAccess(MainBoard board, CellPoint cellCoords)
        {
            bool value = false;

            int difX = f_X - cellCoords.X;
            int difY = f_Y - cellCoords.Y;

            // Example: from (1,7) to (2,5) the differences are -1 and 2, so the target is reached.
            if ((difX == 1) | (difX == -1))
            {
                value = ((difY == 2) | (difY == -2));
            }
            else if ((difX == 2) | (difX == -2))
            {
                value = ((difY == 1) | (difY == -1));
            }
            
            return (value);
        }
    }

}

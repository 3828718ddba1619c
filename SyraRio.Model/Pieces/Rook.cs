/*
 * Rook piece that reaches targets on its own column or row when isLineFree reports the path clear.
 */
using SyraRio.Common;


namespace SyraRio.Model.Pieces
{
    /// <summary>
    /// <para>?????????,?????????,?????? ??????</para>
    /// </summary>
    internal class Rook : Piece
    {
        public Rook()
        {
            /// <summary>
            /// <para>?????????</para>
            /// </summary>
            f_pieceType = PieceType.Rook;
        }

        /// <summary>
        /// <para> ????????? ??????? ?????????? ????? ? ?????????? ????? </para>
        /// </summary>
        public override bool canAccess(MainBoard board, CellPoint targetPoint)
        {
            // The column is checked first, then the row; a target on neither is out of reach.
            bool value = (f_X == targetPoint.X);
            if (value)
                value = isLineFree(board, Coords, targetPoint, LineOrientationType.Vertical);
            else
            {
                value = (f_Y == targetPoint.Y);
                if (value)
                    value = isLineFree(board, Coords, targetPoint, LineOrientationType.Horizontal);
            }

            return (value);
        }
    }


}

/*
 * Queen piece that reaches any target on the same column, the same row or either diagonal,
 * provided isLineFree reports the path clear for that line type.
 */
using SyraRio.Common;


namespace SyraRio.Model.Pieces
{
    /// <summary>
    /// <para>????????,?????????,?????? ????????? </para>
    /// </summary>
    internal class Queen : Piece
    {
        public Queen()
        {
            /// <summary>
            /// <para>????????</para>
            /// </summary>
            f_pieceType = PieceType.Queen;
        }

        /// <summary>
        /// <para> ?? ??????? ????????? ? ?????????? ????? </para>
        /// </summary>
        public override bool canAccess(MainBoard board, CellPoint targetPoint)
        {
            // The checks run in this order, and the first matching geometry alone decides which
            // line type isLineFree receives.
            bool value = (f_X == targetPoint.X);
            if (value)
                value = isLineFree(board, Coords, targetPoint, LineOrientationType.Vertical);
            else
            {
                value = (f_Y == targetPoint.Y);
                if (value)
                    value = isLineFree(board, Coords, targetPoint, LineOrientationType.Horizontal);
                else
                {
                    value = ((f_X - targetPoint.X) == (f_Y - targetPoint.Y));
                    if (value)
                        value = isLineFree(board, Coords, targetPoint, LineOrientationType.SW_NE);
                    else
                    {
                        // Opposite differences select NW_SE. Example: from (3,3) to (5,1) the
                        // differences are -2 and 2.
                        value = (-(f_X - targetPoint.X) == (f_Y - targetPoint.Y));
                        if (value)
                            value = isLineFree(board, Coords, targetPoint, LineOrientationType.NW_SE);
                    }
                }
            }

            return (value);
        }
    }

}

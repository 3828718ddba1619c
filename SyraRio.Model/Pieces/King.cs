/*
 * King piece that reaches one square in any direction. It can also make a castling jump along its
 * row, decided with its colour's CastleStatusManager taken from the board's owning game state. It
 * carries a settable IsUponCheck flag that nothing in this class computes.
 */
using SyraRio.Common;

namespace SyraRio.Model.Pieces
{
    /// <summary>
    /// ??????,?????????,?????? ?????
    /// </summary>
    public class King : Piece
    {
        public King()
        {
            /// <summary>
            /// ?????
            /// </summary>
            f_pieceType = PieceType.King;
        }

//################################################################################################################
//************************************** ?I?T?O?Q?Q????            **********************************************//
//################################################################################################################

        /// <summary>
        /// ???????, ? ????????? ?????? ?? ?? ????????? ?????? ???? ????? ???(? ?????)
        /// </summary>
        private bool isUponCheck;
        /// <summary>
        /// Plain stored flag; canAccess does not read it.
        /// </summary>
        public bool IsUponCheck
        {
            get { return isUponCheck; }
            set { isUponCheck = value; }
        }

//################################################################################################################
//************************************** ?I?T?O?Q?Q????            **********************************************//
//################################################################################################################

        /// <summary>
        /// ??????? ????????? ? ?????????? ??????. ?? ???????, ??? ???? ??? ???? ???? ?? ?????? ????????.
        /// </summary>
        public override bool canAccess(MainBoard board, CellPoint targetPoint)
        {
            bool can = false;

            int difX = targetPoint.X - f_X;
            int difY = targetPoint.Y - f_Y;

            // One row up or down allows column differences of -1, 0 and +1.
            if ((difY == -1) || (difY == 1))
            {
                can = ((difX == -1) || (difX == 0) || (difX == 1));
            }
            else if (difY == 0)
            {
                if ((difX == -1) || (difX == 1))
                    can = true;
                else
                {
                    // A target on the same row that is not in an adjacent column, including the
                    // king's own square, is tested as a castle.
                    CastleStatusManager stat = board.ownerGameState.getCastleManager(this.f_color);

                    if (stat.IsMayBeLongCastle)
                    {
                        // The target must be the king's long destination, and the line from king
                        // to long rook must be free. Example for White: king on (4,7) to (2,7)
                        // needs the line from (4,7) to (0,7) clear.
                        can = (stat.TargetPointOfKingLong == targetPoint);

                        if (can)
                            can = isLineFree(board, Coords, stat.PlaceOfLongRook, LineOrientationType.Horizontal);
                    }

                    // The short castle is tried only when the long one did not match.
                    if (!can)
                        if (stat.IsMayBeShortCastle)
                        {
                            can = (stat.TargetPointOfKingShort == targetPoint);

                            if (can)
                                can = isLineFree(board, Coords, stat.PlaceOfShortRook, LineOrientationType.Horizontal);
                        }
                }
            }
            return (can);
        }
    }

}

/*
 * Bishop piece tied to one square colour: on top of the base placement rules it can only be placed
 * on squares of that colour, and it reaches a target along a diagonal whose path isLineFree
 * reports clear. The square colour given at construction also selects between the BishopBlack and
 * BishopWhite piece types.
 */
using System;





using SyraRio.Common;

namespace SyraRio.Model.Pieces
{
    /// <summary>
    /// <para>????,?????????,?????? ????</para>
    /// </summary>
    public class Bishop : Piece
    {
        PieceColor f_cellColor;
        public PieceColor cellColor
        {
            get { return f_cellColor; }
        }


        /// <summary>
        /// The colour passed here is the colour of the squares this bishop is kept on, compared
        /// against colorOfCell.
        /// </summary>
        public Bishop(PieceColor cellColor)
        {
            f_cellColor = cellColor;

            if (f_cellColor == PieceColor.Black)
                /// <summary>
                /// ???? ?????? ???? ?????? ?? ??????? ?????
                /// </summary>
                f_pieceType = PieceType.BishopBlack;
            else
                /// <summary>
                /// ???? ?????? ???? ?????? ?? ??????? ??????
                /// </summary>
                f_pieceType = PieceType.BishopWhite;
        }

//################################################################################################################
//************************************** ?I?T?O?Q?Q????            **********************************************//
//################################################################################################################

        /// <summary>
        /// <para>
        /// ???????, ? ????????? ?? ????? ??????? ?? ?? ?????????? ????? ?? ????? ?????? ?????? (?.?. ?? ???????
        /// ?????? ???? ???? ???? ???? ?? ?????? ????????.
        /// </para> 
        /// </summary>
        public override bool canPlace(MainBoard board, CellPoint targetPoint)
        {
            // The square colour check runs only after the base rules allow the placement.
            bool cont = base.canPlace(board, targetPoint);
            if (cont)
            {
                PieceColor cellColor = board.colorOfCell(targetPoint);

                cont = this.cellColor.Equals(cellColor);
            }

            return (cont);
        }
        public override bool canPlace(Reserve board, CellPoint targetPoint)
        {
            // Same rule for the reserve, which also reports a colour per cell.
            bool can = base.canPlace(board, targetPoint);
            if (can)
            {
                PieceColor cellColor = board.colorOfCell(targetPoint);

                can = this.cellColor.Equals(cellColor);
            }

            return (can);
        }




//################################################################################################################
//************************************** ?I?T?O?Q?Q????            **********************************************//
//################################################################################################################

        /// <summary>
        /// <para>???????? ??? ?? ????? ?? ?? ?????????? ????. ?? ??? ???????????? ????????? </para>
        /// </summary>
        public override bool canAccess(MainBoard board, CellPoint targetPoint)
        {
            // Equal coordinate differences mean one diagonal and opposite differences the other,
            // and the matching line type is passed to isLineFree. Example: from (2,5) to (4,7)
            // both differences are -2, so SW_NE is checked. To (4,3) they are -2 and 2, so NW_SE
            // is checked.
            bool value = ((f_X - targetPoint.X) == (f_Y - targetPoint.Y));

            if (value)
                value = isLineFree(board, Coords, targetPoint, LineOrientationType.SW_NE);
            else
            {
                value = (-(f_X - targetPoint.X) == (f_Y - targetPoint.Y));

                if (value)
                    value = isLineFree(board, Coords, targetPoint, LineOrientationType.NW_SE);
            }

            return (value);
        }
    }

}

/*
 * Pawn piece whose direction depends on colour: White pawns move toward row 0 and Black pawns
 * toward the last row. Forward moves need empty squares, with a two-square step allowed from the
 * two rows nearest the pawn's own side. Diagonal steps reach only enemy-occupied squares.
 * canAccess accepts either kind, while canMove and canAttack split them. Placement forbids the
 * pawn's own back row, and IsEndLine tells when a target lies on the far row.
 */
using SyraRio.Common;


namespace SyraRio.Model.Pieces
{
    /// <summary>
    /// <para>?????,?????????,?????? ??????</para>
    /// </summary>
    internal class Pawn : Piece
    {
        public Pawn()
        {
            /// <summary>
            /// <para>?????</para>
            /// </summary>
            f_pieceType = PieceType.Pawn;
        }

//################################################################################################################
//************************************** ?I?T?O?Q?Q????            **********************************************//
//################################################################################################################

        /// <summary>
        /// <para>????????, ?????? ?? ?????????? ????? ?? ello.</para>
        /// <para>?????????? ?????????? ????? ?? ??????, ???? ?? ????????? ?? ????????? ??????.</para>
        /// </summary>
        public override bool canPlace(MainBoard board, CellPoint cellCoords)
        {
            bool value = base.canPlace(board, cellCoords);
            if (value)
            {
                // The default of Height matches no row index below Height, so a colour other than
                // White or Black is not restricted here.
                int lineHeight = board.Height;

                switch (f_color)
                {
                    case PieceColor.White:
                        lineHeight = board.Height - 1;
                        break;

                    case PieceColor.Black:
                        lineHeight = 0;
                        break;
                }

                // With Height 8, a White pawn cannot be placed on row 7 and a Black pawn cannot be
                // placed on row 0, the rows where each side's king starts.
                value = cellCoords.Y != lineHeight;
            }

            return (value);
        }



//################################################################################################################
//************************************** ?I?T?O?Q?Q????            **********************************************//
//################################################################################################################

        /// <summary>
        /// <para>
        /// ???????, ? ????????? ??? ?????? ???????? "????" ???? ? ????? ??????????. ????? ?????, ????? ???????? (?? ??????),
        /// ??? ???? ???? ????? ?????? ?????????? ??????? ??????.
        /// </para> 
        /// </summary>
        private int getNecessaryDirection()
        {
            // -1 for White (toward row 0) and +1 for Black; any other colour also gets -1.
            int direction = -1;
            if (f_color == PieceColor.Black)
                direction = 1;
            return (direction);
        }

        /// <summary>
        /// <para>???????, ???? ?? ?????? ?? ????????? ??????? ?? ?????????? ?? ?????(?? ???? ????? ?????? ??????????)</para>
        /// </summary>
        private bool isOnJumpedLine(MainBoard board)
        {
            bool value = false;

            switch (f_color)
            {
                case PieceColor.Black:
                    // Rows 0 and 1 for Black and the last two rows for White; a pawn on any of
                    // these may take the two-square step.
                    value = f_Y == 1 || f_Y == 0;
                    break;

                case PieceColor.White:
                    value = f_Y == board.Height - 2 || f_Y == board.Height - 1;
                    break;
            }
            
            return (value);
        }

        /// <summary>
        /// <para>
        /// ???????, ? ????????? ???? ?? ?????? ?? ????? ?????? ???? ???????? ???? ? ????????? ??? ???? ? ???? ??????
        /// ge?? ??? ?????.
        /// </para>
        /// </summary>
        public bool IsEndLine(MainBoard board, CellPoint targetPoint)
        {
            bool value = false;

            switch (f_color)
            {
                case PieceColor.Black:
                    // Black's far row is the last row and White's is row 0; any other colour gets
                    // false.
                    value = targetPoint.Y == board.Height - 1;
                    break;

                case PieceColor.White:
                    value = targetPoint.Y == 0;
                    break;
            }

            return (value);
        }
       

        public override bool canAccess(MainBoard board, CellPoint targetPoint)
        {
            // Reach covers both forward moves and diagonal captures.
            return (canMoveOnly(board, targetPoint) || canAttackOnly(board, targetPoint));
        }


        //################################################################################################################
        //************************************** ?E?D?????                                 **********************************************//
        //################################################################################################################
        public override bool canMove(MainBoard board, CellPoint targetPoint)
        {
            return (canMoveOnly(board, targetPoint));
        }

        private bool canMoveOnly(MainBoard board, CellPoint targetPoint)
        {
            bool can = false;

            // Straight moves stay in the same column and never capture, so the target must be
            // empty.
            if (targetPoint.X == f_X)
            {
                int dif = targetPoint.Y - f_Y;

                int direction = getNecessaryDirection();

                if (dif == direction)
                {
                    can = !board.isCellOccupied(targetPoint);
                }
                else if (dif == 2 * direction)
                {
                    // Example: a White pawn on (3,6) with Height 8 moving to (3,4) has dif -2 and
                    // stands on row 6, which is Height - 2. Both (3,4) and the passed-over (3,5)
                    // must then be empty.
                    if (isOnJumpedLine(board))
                    {
                        can = !board.isCellOccupied(targetPoint);

                        if (can)
                        {
                            CellPoint jumpedCoords = new CellPoint(f_X, f_Y + direction);

                            can = !board.isCellOccupied(jumpedCoords);
                        }

                    }
                }
            }

            return (can);
        }

        //################################################################################################################
        //************************************** ?T?A????                                  **********************************************//
        //################################################################################################################
        public override bool canAttack(MainBoard board, CellPoint targetPoint)
        {
            return (canAttackOnly(board, targetPoint));
        }

        private bool canAttackOnly(MainBoard board, CellPoint targetPoint)
        {
            bool can = false;

            int difX = targetPoint.X - f_X;

            // A capture goes one column aside and one row forward, and only onto a square held by
            // the other colour.
            if ((difX == -1) || (difX == 1))
            {
                int direction = getNecessaryDirection();

                if (targetPoint.Y - f_Y == direction)
                    can = board.isCellOccupiedByEnemy(targetPoint, f_color);
            }

            return (can);
        }
    }

}

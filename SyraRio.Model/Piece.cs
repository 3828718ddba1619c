using SyraRio.Common;

namespace SyraRio.Model
{
    /// <summary>
    /// This is base class for all chess pieces
    /// </summary>
    public abstract class Piece
    {
        #region fields
        /// <summary>
        /// A new piece is white and of type None until a derived class or caller sets them; nothing
        /// here validates the pair.
        /// </summary>
        protected PieceColor f_color = PieceColor.White;
        protected PieceType f_pieceType = PieceType.None;
        protected int f_X;
        protected int f_Y;
        private bool m_blnIsfrozen = false;
        #endregion

        public Piece()
        {
        }

        #region Public proper's
        /// <summary>
        /// To get the 'access method' for the Piece.
        /// The access method is depended of its type
        /// (Pawn, Rook, etc.) and has the <bold>bool</bold> return type
        /// with 2 parameters: the main chess board and point, describes the target cell for the
        /// Piece. This method checks no blocking, moving to your oun piece, 
        /// and others violations of standard chess rules.
        /// All chess rules (no two kings on a board,
        /// red and black bishops on they cell color, and so on ) check elsewhere.
        /// This property getter is uncompleted.
        /// It only defines pattern of access methods.
        /// Future classes must be derivate from this class,
        /// and define access pattern depended of its cell.
        /// </summary>
        public abstract bool canAccess(MainBoard board, CellPoint targetPoint);
        /// <summary>
        /// Horizontal coordinate of the piece. For internal use
        /// </summary>
        public int X
        {
            get { return f_X; }
            set { f_X = value; }
        }
        /// <summary>
        /// Vertical coordinate of the piece. For internal use
        /// </summary>
        public int Y
        {
            get { return f_Y; }
            set { f_Y = value; }
        }
        /// <summary>
        /// Color of the piece (black or white)
        /// </summary>
        public PieceColor color
        {
            get { return f_color; }
            set { f_color = value; }
        }
        /// <summary>
        /// Figure kind: pawn, rook, night, bishop, queen, king
        /// </summary>
        public PieceType pieceType
        {
            get { return f_pieceType; }
            set { f_pieceType = value; }
        }
        /// <summary>
        /// Coordinates of the piece
        /// </summary>
        public CellPoint Coords
        {
            // Returns a fresh CellPoint each time, so changing the returned value does not move
            // the piece; assign Coords to move it.
            get { return new CellPoint(X, Y); }
            set
            {
                // X and Y are set one after the other, so a reader between the two lines would see
                // a half-updated position.
                X = value.X;
                Y = value.Y;
            }
        }
        /// <summary>
        /// Not available to go under this piece
        /// </summary>
        public bool IsFrozen
        {
            get { return m_blnIsfrozen; }
            set { m_blnIsfrozen = value; }
        }
        #endregion

        #region CanPlace

        /// <summary>
        /// This method returns true if the piece can be placed from its
        /// reserve to the target point on the chess board.
        /// At this time the rules of Parachute chess require only
        /// empty cell to place the piece onto it.
        /// Therefore one method is working for all pieces
        /// </summary>
        public virtual bool canPlace(Reserve board, CellPoint targetPoint)
        {
            // Only a piece whose colour equals the reserve's opponentColor may be placed on that
            // reserve, and only onto an empty cell.
            bool blnCanPlace = (f_color == board.opponentColor);
            if (blnCanPlace) blnCanPlace = !board.isCellOccupied(targetPoint);
            return blnCanPlace;
        }

        public virtual bool canPlace(MainBoard board, CellPoint targetPoint)
        {
            // Placement on the main board needs an empty cell that lies on the piece's own side,
            // as reported by the board's sideOf.
            bool blnCanPlace = !(board.isCellOccupied(targetPoint));
            if (blnCanPlace) blnCanPlace = (f_color == board.sideOf(targetPoint));
            return blnCanPlace;
        } 
        #endregion

        #region CanMove
    
        public virtual bool canMove(MainBoard board, CellPoint targetPoint)
        {
            // An ordinary move needs an empty target; captures go through canAttack instead, which
            // needs an enemy on the target.
            bool blnCanMove = !(board.isCellOccupied(targetPoint));
            if (blnCanMove) blnCanMove = canAccess(board, targetPoint);
            return blnCanMove;
        }

        /// <summary>
        /// Checks occupancy only and ignores the piece's access pattern, unlike canMove.
        /// </summary>
        public virtual bool canMoveInAccessibility(MainBoard board, CellPoint targetPoint)
        {
            return (!board.isCellOccupied(targetPoint));
        }
        #endregion

        #region CanAttack

        /// <summary>
        /// The target must hold a piece of the other colour and be reachable by this piece's access
        /// pattern.
        /// </summary>
        public virtual bool canAttack(MainBoard board, CellPoint targetPoint)
        {
            bool blnCanMove = board.isCellOccupiedByEnemy(targetPoint, f_color);
            if (blnCanMove) blnCanMove = canAccess(board, targetPoint);
            return blnCanMove;
        }

        /// <summary>
        /// Checks for an enemy on the target only and ignores the piece's access pattern, unlike
        /// canAttack.
        /// </summary>
        public virtual bool canAttackInAccessibility(MainBoard board, CellPoint targetPoint)
        {
            return board.isCellOccupiedByEnemy(targetPoint, f_color);
        } 
        #endregion

        #region Helper methods

        #region isLineFree methods

        /// <summary>
        /// Direction of the line between two points checked by isLineFree; the caller must pass the
        /// one that really joins them.
        /// </summary>
        protected enum LineOrientationType
        {
            /// <summary>
            /// parallel to  cell's bound (0,0)-(0,1)
            /// </summary>
            Vertical,
            /// <summary>
            /// parallel to  cell's bound (0,0)-(1,0)
            /// </summary>
            Horizontal,
            /// <summary>
            /// parallel to  cell's diagonal (0,0)-(1,1)
            /// </summary>
            NW_SE,
            /// <summary>
            /// parallel to  cell's diagonal (0,1)-(1,0)
            /// </summary>
            SW_NE
        }
        /// <summary>
        /// Not include point1 and point2
        /// </summary>
        protected bool isLineFree(MainBoard board, CellPoint point1, CellPoint point2, LineOrientationType lineOrientation)
        {
            // Both end points are skipped. Adjacent or equal points leave the loop unentered and
            // return true.
            bool blnIsEmpty = true;
            int intSign;
            int intShift;
            int intIncrement;
            int intTemp;
            int intX;
            CellPoint tempPoint = new CellPoint();
            switch (lineOrientation)
            {
                case LineOrientationType.NW_SE:
                    intSign = -1;
                    // Along this diagonal X + Y stays constant, so Y = -X + shift; from (2,5) the
                    // shift is 7 and X = 3 gives Y = 4.
                    intShift = point1.Y + point1.X;
                    if ((point2.X - point1.X) > 0)
                        intIncrement = 1;
                    else intIncrement = -1;
                    intX = point1.X;
                    // The loop stops one cell before point2 and as soon as an occupied cell is
                    // found. The non-short-circuit & is harmless here because both operands are
                    // plain bools.
                    while ((point2.X - intX) * intIncrement > 1 & blnIsEmpty)
                    {
                        intX += intIncrement;
                        tempPoint.X = intX;
                        tempPoint.Y = intSign * tempPoint.X + intShift;
                        blnIsEmpty = !board.isCellOccupied(tempPoint);
                    }
                    break;
                case LineOrientationType.SW_NE:
                    intSign = 1;
                    // Along this diagonal Y - X stays constant, so Y = X + shift; from (2,5) the
                    // shift is 3 and X = 3 gives Y = 6.
                    intShift = point1.Y - point1.X;
                    if ((point2.X - point1.X) > 0)
                        intIncrement = 1;
                    else intIncrement = -1;
                    intX = point1.X;
                    while ((point2.X - intX) * intIncrement > 1 & blnIsEmpty)
                    {
                        intX += intIncrement;
                        tempPoint.X = intX;
                        tempPoint.Y = intSign * tempPoint.X + intShift;
                        blnIsEmpty = !board.isCellOccupied(tempPoint);
                    }
                    break;
                case LineOrientationType.Vertical:
                    if ((point2.Y - point1.Y) > 0)
                        intIncrement = 1;
                    else intIncrement = -1;
                    intTemp = point1.Y;
                    tempPoint.X = point1.X;
                    while ((point2.Y - intTemp) * intIncrement > 1 & blnIsEmpty)
                    {
                        intTemp += intIncrement;
                        tempPoint.Y = intTemp;
                        blnIsEmpty = !board.isCellOccupied(tempPoint);
                    }
                    break;
                case LineOrientationType.Horizontal:
                    if ((point2.X - point1.X) > 0)
                        intIncrement = 1;
                    else intIncrement = -1;
                    intX = point1.X;
                    tempPoint.Y = point1.Y;
                    while ((point2.X - intX) * intIncrement > 1 & blnIsEmpty)
                    {
                        intX += intIncrement;
                        tempPoint.X = intX;
                        blnIsEmpty = !board.isCellOccupied(tempPoint);
                    }
                    break;
            }
            return blnIsEmpty;
        }
        #endregion
        #endregion

    }

    public static class PieceTools
    {
        /// <summary>
        /// Any name not listed, including null, falls back to Pawn, so a misspelled name silently
        /// finds a pawn.
        /// </summary>
        public static PieceType NameToPieceType(string pieceName)
        {
            PieceType result = PieceType.Pawn;
            switch (pieceName)
            {
                case "Pawn":
                    result = PieceType.Pawn;
                    break;
                case "Rook":
                    result = PieceType.Rook;
                    break;
                case "Knight":
                    result = PieceType.Knight;
                    break;
                case "BishopWhite":
                    result = PieceType.BishopWhite;
                    break;
                case "BishopBlack":
                    result = PieceType.BishopBlack;
                    break;
                case "Queen":
                    result = PieceType.Queen;
                    break;
                case "King":
                    result = PieceType.King;
                    break;
            }
            return result;
        }

        public static string PieceToName(Piece p)
        {
            // Gives the enum name, which is the same spelling that NameToPieceType reads back.
            return p.pieceType.ToString();
        }
    }
}

/*
 * Keeps chess pieces on a rectangular grid and reports each change to listeners through
 * StateChangedEvent. Board stores every piece twice: in the field array, indexed by cell, and in
 * the aPieces list. putPiece, removePiece and Reset keep the two in step. The shared
 * changeInSilence flag mutes events: compound operations save it, set it, run several single
 * steps, restore it and then raise one summary event. Reserve is an 8 by 2 board holding one
 * side's pieces. It fills itself on Reset, places returned pieces on preferred cells, and moves
 * the queen and bishops so each stands on a cell of the right color.
 */
using System;
using System.Collections.Generic;
using SyraRio.Common;

namespace SyraRio.Model
{
    /// <summary>
    /// This a base class for the chess boards: MainBoard and Reserve
    /// </summary>
    public class Board
    {
        #region Public types

        public delegate void BoardStateChangedEventHandler(object sender, BoardStateChangedEventArgs scea);

        #endregion
        #region Protected fields

        /// <summary>
        /// As its name - the chess field of the height 8
        /// </summary>
        protected Piece[,] field;
        /// <summary>
        /// All pieces currently on the board
        /// </summary>
        public System.Collections.ArrayList aPieces;
        /// <summary>
        /// Chess board cells number by horizontal
        /// </summary>
        protected int dimX = 8;
        /// <summary>
        /// Chess board cells number by vertical
        /// </summary>
        protected int dimY = 8;
        /// <summary>
        /// When object of this class is owned by another object,
        /// as MainBoard by GameState
        /// this reference refers to the owning object
        /// </summary>
        protected GameState gameState;

        /// <summary>
        /// When true, putPiece, removePiece, movePiece, Reset and OnAllUpdated raise no event. Code
        /// that sets it saves the previous value and restores it afterwards, so an outer silent
        /// operation stays silent through nested calls.
        /// </summary>
        internal bool changeInSilence = false;

        #endregion


        #region Public properties

        /// <summary>
        /// Currently owning game state object
        /// </summary>
        public GameState ownerGameState
        {
            get { return gameState; }
        }
        /// <summary>
        /// Returns the reference to the piece located on the point
        /// </summary>
        public Piece PieceAt(CellPoint cellCoord)
        {
            // The only bounds check is the array's own: a point outside Width by Height throws
            // IndexOutOfRangeException, and an empty cell gives null.
            return field[cellCoord.X, cellCoord.Y];
        }
        /// <summary>
        /// Horizontal  cells number of the board
        /// </summary>
        public int Width
        {
            get { return dimX; }
        }
        /// <summary>
        /// Vertical cells number of the board
        /// </summary>
        public int Height
        {
            get { return dimY; }
        }
        #endregion

        #region public events

        [System.ComponentModel.Category(
            "SyraRio")]
        [System.ComponentModel.Browsable(true)]
        public event BoardStateChangedEventHandler StateChangedEvent;
        #endregion

        #region Constructors

        public Board(GameState gameState)
        {
            this.gameState = gameState;
            // Clear is virtual, so a derived override runs here before the derived constructor's
            // body. dimX and dimY are still 8 by 8 at this point.
            Clear(false);
            if (!changeInSilence)
            {
                BoardStateChangedEventArgs scea = new BoardResetEventArgs();
                this.OnStateChanged(scea);
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Raises the event without reading changeInSilence; the callers in this class check the
        /// flag first.
        /// </summary>
        internal void OnStateChanged(BoardStateChangedEventArgs scea)
        {
            if (StateChangedEvent!=null) StateChangedEvent(this,scea);
        }
        #endregion

        #region Protected board utils

        /// <summary>
        /// Just repeats 'Clear' method, but
        /// doesn't inform via event
        /// </summary>
        protected void Clear()
        {
            this.Clear(false);
        }
        /// <summary>
        /// Clears the board and doesn't inform via event
        /// </summary>
        protected virtual void Clear(bool InSilence)
        {
            // Both collections are replaced rather than emptied, and the array takes the current
            // dimX and dimY. A subclass that changes the dimensions must clear again afterwards,
            // as the Reserve constructor does through Reset.
            aPieces = new System.Collections.ArrayList();
            field = new Piece[dimX, dimY];
        }
        /// <summary>
        /// Initialize board with all pieces on their positions
        /// </summary>
        public virtual void Reset()
        {
            this.Clear();
            if (!changeInSilence)
            {
                BoardStateChangedEventArgs scea = new BoardResetEventArgs();
                this.OnStateChanged(scea);
            }

        }
        /// <summary>
        /// Lets code that changed cells without per-piece events, such as the reserve's swaps, tell
        /// listeners to reread the whole board.
        /// </summary>
        internal void OnAllUpdated()
        {
            if (!changeInSilence)
            {
                BoardStateChangedEventArgs scea = new BoardAllUpdatedEventArgs();
                this.OnStateChanged(scea);
            }
        }
        #endregion

        #region piece placing utils

        /// <summary>
        /// To put piece on the board
        /// </summary>
        public bool putPiece(Piece p, int x, int y)
        {
            // Only the target cell is checked. The piece's previous cell is not cleared here, so
            // moving a piece needs removePiece first, as movePiece does.
            if (isCellOccupied(x, y))
            {
                throw new PieceAlredyOnBoardException(p, x, y);
            }
            p.X = x;
            p.Y = y;
            aPieces.Add(p);
            field[p.X, p.Y] = p;
            if (!changeInSilence)
            {
                BoardStateChangedEventArgs scea = new BoardPutPieceEventArgs(p, p.Coords);
                this.OnStateChanged(scea);
            }
            // Every path that doesn't throw returns true.
            return true;
        }
        /// <summary>
        /// Only this overload is virtual, so calls with plain x and y skip overrides such as
        /// Reserve's king tracking.
        /// </summary>
        public virtual bool putPiece(Piece p, CellPoint coords)
        {
            return this.putPiece(p, coords.X, coords.Y);
        }
        public virtual void removePiece(Piece p)
        {
            // The cell is found from the piece's own X and Y, so these must still match where it
            // sits. The event reports those same coordinates as the old position.
            field[p.X, p.Y] = null;
            this.aPieces.Remove(p);
            if (!changeInSilence)
            {
                BoardStateChangedEventArgs scea = new BoardRemovePieceEventArgs(p, p.Coords);
                this.OnStateChanged(scea);
            }

        }
        //To move piece from one point to another
        public void movePiece(CellPoint pointFrom, CellPoint targetPoint)
        {
            // The inner remove and put are silenced so listeners see one move event instead of a
            // removal and a placement. pointFrom must hold a piece and targetPoint must be empty,
            // or the inner calls throw.
            bool prevChange = changeInSilence;
            Piece p = PieceAt(pointFrom);
            changeInSilence = true;
            this.removePiece(p);
            this.putPiece(p, targetPoint);
            changeInSilence = prevChange;
            if (!changeInSilence)
            {
                BoardStateChangedEventArgs scea = new BoardMovePieceEventArgs(p, pointFrom, targetPoint);
                this.OnStateChanged(scea);
            }
        }

        public void attackByPiece(Piece p, CellPoint targetPoint)
        {
        }
        #endregion

        #region occupation detectors
        //To determine if cell occupied
        public bool isCellOccupied(int x, int y)
        {
            bool result = (field[x, y] != null);
            return result;
        }
        public bool isCellOccupied(CellPoint p)
        {
            return isCellOccupied(p.X, p.Y);
        }
        //To determine if cell occupied by opponent piece
        public bool isCellOccupiedByEnemy(CellPoint p, PieceColor friendColor)
        {
            // Example: a Black piece with friendColor White gives true. A piece of friendColor's
            // own color, an empty cell, or a color other than Black and White gives false.
            bool result = false;
            Piece temp = field[p.X, p.Y];
            if (temp != null)
            {
                switch (temp.color)
                {
                    case PieceColor.Black:
                        result = (friendColor == PieceColor.White);
                        break;
                    case PieceColor.White:
                        result = (friendColor == PieceColor.Black);
                        break;
                }
            }
            return result;
        }
        #endregion

        #region committions

        /// <summary>
        /// Example: (0,0) and (3,1) have even sums and are White; (4,1) has an odd sum and is
        /// Black.
        /// </summary>
        public virtual PieceColor colorOfCell(CellPoint p)
        {
            //when the whitest cell is (0,0)
            bool blnWhiteCell = ((p.X + p.Y) % 2 == 0);
            if (blnWhiteCell)
                return PieceColor.White;
            else
                return PieceColor.Black;
        }
        #endregion

    }


    /// <summary>
    /// Row 0 is filled with pawns at the start and row 1 with the other pieces.
    /// </summary>
    public class Reserve : Board
    {
        /// <summary>
        /// Color given to every piece the reserve creates, and the side compared with cell colors
        /// when the king and queen are placed.
        /// </summary>
        private PieceColor f_opponentColor = PieceColor.White;

        /// <summary>
        /// This property defines the color of the opponent player.
        /// When we set it the board changes is content according
        /// to the rules of these chess of placing the pieces
        /// </summary>
        public PieceColor opponentColor
        {
            get { return f_opponentColor; }
            set
            {
                f_opponentColor = value;
                // Rebuilds the whole reserve, so pieces taken out earlier are recreated and pieces
                // put back are dropped.
                this.Reset();
            }
        }

        /// <summary>
        /// Whether the king is on this board. Reset and the CellPoint putPiece override set it, and
        /// removePiece clears it.
        /// </summary>
        private bool m_blnIsKingInReserve;
        private bool f_isColorInversed = false;
        public bool IsKingInReserve
        {
            get { return m_blnIsKingInReserve; }
        }

        public Reserve(GameState gameState, PieceColor opponentColor) : 
            base(gameState)
        {
            this.gameState = gameState;
            dimX = 8;
            // The base constructor has already built an 8 by 8 field. The height is narrowed here,
            // and Reset rebuilds the field at 8 by 2 with the full starting set.
            dimY = 2;
            this.f_opponentColor = opponentColor;
            this.Reset();
        }

        public bool isColorInversed
        {
            get { return f_isColorInversed; }
            // Inverting the cell colours can leave the queen and bishops on the wrong colour, so
            // they are moved back at once; the swaps raise no events of their own, so listeners
            // are told that the whole reserve changed.
            set { f_isColorInversed = value; setQueenOnHerColor(); setBishopsOnTheirColor(); OnAllUpdated(); }
        }

        public override void Reset()
        {
            bool prevChange = changeInSilence;
            // Clearing and filling run silenced so listeners get a single reset event at the end.
            // trySetPieceOnColoredCells still forces its own move events through.
            changeInSilence = true;
            this.Clear();
            setStartOccupation();
            // Set by hand because setStartOccupation uses the non-virtual x, y overload of
            // putPiece, which skips the override that would set it.
            m_blnIsKingInReserve = true;
            this.setQueenOnHerColor();
            this.setBishopsOnTheirColor();
            changeInSilence = prevChange;
            if (!changeInSilence)
            {
                BoardStateChangedEventArgs scea = new BoardResetEventArgs();
                this.OnStateChanged(scea);
            }
        }

        private void setStartOccupation()
        {
            bool prevChange = changeInSilence;
            changeInSilence = true;

            Piece p;
            for (int i = 0; i < dimX; i++)
            {
                p = new Pieces.Pawn();
                p.color = this.f_opponentColor;
                this.putPiece(p, i, 0);
            }
            p = new Pieces.Rook();
            p.color = this.f_opponentColor;
            this.putPiece(p, 0, 1);
            p = new Pieces.Rook();
            p.color = this.f_opponentColor;
            this.putPiece(p, 7, 1);
            p = new Pieces.Knight();
            p.color = this.f_opponentColor;
            this.putPiece(p, 1, 1);
            p = new Pieces.Knight();
            p.color = this.f_opponentColor;
            this.putPiece(p, 6, 1);
            int intBishopWhiteX = 2;
            int intBishopBlackX = 5;
            // The bishop built with White goes to x = 5, and (5,1) is White because 5 + 1 is even.
            // The one built with Black goes to (2,1), which is Black because 2 + 1 is odd.
            p = new Pieces.Bishop(PieceColor.White);
            p.color = this.f_opponentColor;
            this.putPiece(p, intBishopBlackX, 1);
            p = new Pieces.Bishop(PieceColor.Black);
            p.color = this.f_opponentColor;
            this.putPiece(p, intBishopWhiteX, 1);
            int intKingX = 3;
            int intQueenX = 4;
            // (3,1) is White and (4,1) is Black, so a White queen gets (3,1) and a Black queen
            // gets (4,1): each stands on her own color.
            if (f_opponentColor == PieceColor.White)
            {
                intKingX = 4;
                intQueenX = 3;
            }
            p = new Pieces.King();
            p.color = this.f_opponentColor;
            this.putPiece(p, intKingX, 1);
            p = new Pieces.Queen();
            p.color = this.f_opponentColor;
            this.putPiece(p, intQueenX, 1);
            changeInSilence = prevChange;
        }

        #region Reserve board operations override

        public override bool putPiece(Piece p, CellPoint coords)
        {
            bool result = base.putPiece(p, coords);
            if (result)
            {
                // Only the CellPoint overload reaches this check.
                if (p.pieceType == PieceType.King)
                    m_blnIsKingInReserve = true;
            }
            return result;
        }
        public override void removePiece(Piece p)
        {
            base.removePiece(p);
            if (p.pieceType == PieceType.King)
                m_blnIsKingInReserve = false;
        } 
        #endregion

        #region put piece in start position

        /// <summary>
        /// Tries the piece's home cell first, then any free cell in fallback order. A full reserve
        /// makes it throw a plain Exception naming the piece type.
        /// </summary>
        public bool putPieceInto(Piece p)
        {
            bool result = putOnPreferredPoint(p);
            if (!result)
                result = putOnFirstEmpty(p);
            if (!result)
            {
                string strException = "cann't put into reserve " + p.pieceType.ToString();
                Exception ex = new Exception(strException);
                throw(ex);
            }
            return result;
        }
        private bool putOnPreferredPoint(Piece p)
        {
            bool result = false;
            CellPoint cp = new CellPoint();
            // Pawns have no home cell and go straight to the first free cell. The other pieces try
            // their row-1 home and return false when it is taken.
            if (p.pieceType == PieceType.Pawn)
                result = putOnFirstEmpty(p);
            else
            {
                cp.Y = 1;
                switch (p.pieceType)
                {
                    case PieceType.King:
                        cp.X = 3;
                        // Without inversion (3,1) is White, so a White reserve puts the king on
                        // (4,1) and a Black one on (3,1), matching setStartOccupation.
                        if (f_opponentColor == colorOfCell(cp))
                            cp.X = 4;
                        if (!isCellOccupied(cp))
                        {
                            this.putPiece(p, cp);
                            result = true;
                        }
                        break;
                    case PieceType.Queen:
                        cp.X = 4;
                        // (4,1) is Black without inversion, so a White queen moves to (3,1).
                        // Either way the queen lands on her own color.
                        if (f_opponentColor != colorOfCell(cp))
                            cp.X = 3;
                        if (!isCellOccupied(cp))
                        {
                            this.putPiece(p, cp);
                            result = true;
                        }
                        break;
                    case PieceType.Rook:
                        cp.X = 0;
                        // Left corner first, then the right one; x = 7 on an 8-wide board.
                        if (isCellOccupied(cp))
                            cp.X = dimX - 1;
                        if (!isCellOccupied(cp))
                        {
                            this.putPiece(p, cp);
                            result = true;
                        }
                        break;
                    case PieceType.Knight:
                        cp.X = 1;
                        if (isCellOccupied(cp))
                            cp.X = dimX - 2;
                        if (!isCellOccupied(cp))
                        {
                            this.putPiece(p, cp);
                            result = true;
                        }
                        break;
                    case PieceType.BishopWhite:
                        cp.X = 2;
                        // Whichever of x = 2 and x = 5 has the wanted color is tried. If that cell
                        // is taken, the bishop goes to any free cell of that color.
                        if (colorOfCell(cp) != PieceColor.White)
                            cp.X = 5;
                        if (colorOfCell(cp) == PieceColor.White)
                            if (!isCellOccupied(cp))
                            {
                                this.putPiece(p, cp);
                                result = true;
                            }
                        if (!result)
                            result = putBishopOnFirstEmpty(p);
                        break;
                    case PieceType.BishopBlack:
                        cp.X = 2;
                        if (colorOfCell(cp) != PieceColor.Black)
                            cp.X = 5;
                        if (colorOfCell(cp) == PieceColor.Black)
                            if (!isCellOccupied(cp))
                            {
                                this.putPiece(p, cp);
                                result = true;
                            }
                        if (!result)
                            result = putBishopOnFirstEmpty(p);
                        break;
                }
            }
            return result;
        }
        private bool putOnFirstEmpty(Piece p)
        {
            bool result = false;
            // Pawns try row 0 first and other pieces row 1. Bishops use the color-aware scan
            // instead.
            if (p.pieceType == PieceType.Pawn)
                result = putOnFirstEmpty(p, 0);
            else
                if (p.pieceType == PieceType.BishopWhite ||
                    p.pieceType == PieceType.BishopBlack)
            {
                result = putBishopOnFirstEmpty(p);
            }
            else
                result = putOnFirstEmpty(p, 1);
            return result;
        }
        private bool putOnFirstEmpty(Piece p, int prefferedLine)
        {
            bool result = putOnFirstEmptyInLine(p, prefferedLine);
            // 1 - line switches between rows 0 and 1. This relies on the reserve having exactly
            // two rows.
            if (!result)
                result = putOnFirstEmptyInLine(p, 1 - prefferedLine);
            return result;
        }
        private bool putOnFirstEmptyInLine(Piece p, int line)
        {
            bool result = false;
            CellPoint cp = new CellPoint();
            cp.Y = line;
            cp.X = 0;
            // Stops at the leftmost free cell, or at dimX when the row is full.
            while ((cp.X < dimX) && isCellOccupied(cp))
            {
                cp.X++;
            }
            if ((cp.X < dimX) && !isCellOccupied(cp))
            {
                this.putPiece(p, cp);
                result = true;
            }
            return result;
        }
        private bool putBishopOnFirstEmpty(Piece p)
        {
            // Row 1 is tried before row 0, the reverse of the pawn order.
            bool result = putBishopOnFirstEmptyInLine(p, 1);
            if (!result)
                result = putBishopOnFirstEmptyInLine(p, 0);
            return result;
        }
        private bool putBishopOnFirstEmptyInLine(Piece p, int line)
        {
            bool result = false;
            // p must be a Pieces.Bishop, or the cast throws InvalidCastException. The scan matches
            // cells against its cellColor.
            Pieces.Bishop bishop = (Model.Pieces.Bishop)p;
            PieceColor color = bishop.cellColor;
            CellPoint cp = new CellPoint();
            cp.Y = line;
            cp.X = 0;
            while ((cp.X < dimX) &&
                (isCellOccupied(cp) ||
                (colorOfCell(cp) != color)))
            {
                cp.X++;
            }
            if ((cp.X < dimX) &&
                (!isCellOccupied(cp)) &&
                (colorOfCell(cp) == color))
            {
                this.putPiece(p, cp);
                result = true;
            }
            return result;
        }
        #endregion
        
        /// <summary>
        /// It search the piece using its PieceType property
        /// </summary>
        public Piece findPiece(PieceType pt)
        {
            // Returns the first match in aPieces order, or null if none. The two bishop types are
            // told apart by pieceType.
            Piece result = null;
            foreach (Piece p in aPieces)
                if (p.pieceType == pt)
                {
                    result = p;
                    break;
                }
            return result;
        }

        public Piece findPiece(string pieceName)
        {
            // NameToPieceType maps unknown names to Pawn, so an unknown name returns a pawn if one
            // is present.
            return findPiece(PieceTools.NameToPieceType(pieceName));
        }
        

        public void setQueenOnHerColor()
        {
            Piece king = null;
            Piece queen = null;
            foreach (Piece p in this.aPieces)
            {
                if (p.pieceType == PieceType.Queen)
                    queen = p;
                else if (p.pieceType == PieceType.King)
                    king = p;
            }
            bool intercanged;
            if (queen != null)
                if (queen.color != colorOfCell(queen.Coords))
                {
                    intercanged = false;
                    if (king != null)
                    {
                        // Swapping only helps when the king stands on the queen's color. Otherwise
                        // the queen stays where she is.
                        if (colorOfCell(king.Coords) == queen.color)
                        {
                            interchangePieces(queen, king);
                            intercanged = true;
                        }
                    }
                    else
                    {
                        // Without a king, the two home cells (3,1) and (4,1) are tried. They
                        // differ in color, so at most one can take her, and only if it is empty.
                        CellPoint[] acp = new CellPoint[2];
                        acp[0].X = 3;
                        acp[0].Y = 1;
                        acp[1].X = 4;
                        acp[1].Y = 1;
                        intercanged = trySetPieceOnColoredCells(queen,
                            acp, queen.color);
                    }
                }

        }
        public void setBishopsOnTheirColor()
        {
            Piece blackBishop = null;
            Piece whiteBishop = null;
            foreach (Piece p in this.aPieces)
            {
                if (p.pieceType == PieceType.BishopWhite)
                {
                    whiteBishop = p;
                }
                else if (p.pieceType == PieceType.BishopBlack)
                    blackBishop = p;
            }
            if ((blackBishop != null) && (whiteBishop != null))
            {
                // The pair is swapped only when both stand on the wrong color. If just one is
                // wrong, nothing moves here.
                if ((colorOfCell(blackBishop.Coords) != PieceColor.Black) &&
                    (colorOfCell(whiteBishop.Coords) != PieceColor.White))
                {
                    interchangePieces(blackBishop, whiteBishop);
                }
            }
            else
            {
                Piece solitary = null;
                // With one bishop left, it moves to (2,1) or (5,1) if one is empty and has its
                // cellColor. Otherwise it goes anywhere through SetPieceOnColoredCells.
                if (blackBishop != null)
                {
                    solitary = blackBishop;
                }
                else
                {
                    solitary = whiteBishop;
                }
                if (solitary != null)
                {
                    Pieces.Bishop bishop = (Pieces.Bishop)solitary;
                    if (bishop.cellColor != colorOfCell(bishop.Coords))
                    {
                        bool invertedOccured = false;
                        CellPoint[] acp = new CellPoint[2];
                        acp[0].X = 2;
                        acp[0].Y = 1;
                        acp[1].X = 5;
                        acp[1].Y = 1;
                        invertedOccured = trySetPieceOnColoredCells(solitary,
                            acp, bishop.cellColor);
                        if (!invertedOccured)
                            SetPieceOnColoredCells(solitary, bishop.cellColor);
                    }
                }
            }
        }
        /// <summary>
        /// Swaps cells without touching aPieces or raising events, since both pieces stay on the
        /// board. Callers announce the change, as the isColorInversed setter does with
        /// OnAllUpdated.
        /// </summary>
        private void interchangePieces(Piece p1, Piece p2)
        {
            CellPoint cp = p1.Coords;
            p1.Coords = p2.Coords;
            p2.Coords = cp;
            field[p1.X, p1.Y] = p1;
            field[p2.X, p2.Y] = p2;
        }
        private bool trySetPieceOnColoredCells(Piece p, CellPoint[] aPoints, PieceColor color)
        {
            bool result = false;
            CellPoint cp;
            bool prevChange;
            foreach (CellPoint cpTemp in aPoints)
            {
                cp = cpTemp;
                if (!isCellOccupied(cp))
                    if (colorOfCell(cp) == color)
                    {
                        prevChange = changeInSilence;
                        // Silence is forced off so each move raises its own move event, even
                        // during a silent Reset. The caller's flag is restored afterwards. The
                        // loop doesn't stop after a move; the candidate pairs used here differ in
                        // color, so only one cell can match.
                        changeInSilence = false;
                        this.movePiece(p.Coords, cp);
                        result = true;
                        changeInSilence = prevChange;
                    }
            }
            return result;
        }
        private bool SetPieceOnColoredCells(Piece p, PieceColor color)
        {
            bool result = false;
            CellPoint cp;
            for (int i = 0; i < dimX; i++)
            {
                cp.X = i;
                for (int j = 0; j < dimY; j++)
                {
                    cp.Y = j;
                    if (!isCellOccupied(cp))
                        if (colorOfCell(cp) == color)
                        {
                            this.movePiece(p.Coords, cp);
                            result = true;
                            break;
                        }
                }
            }
            // Reached only when no empty cell of the color exists. The row-1 cell chosen is
            // therefore occupied, and not by p, which is on the other color, so PieceAt returns a
            // piece to swap with.
            if (!result)
            {
                for (int i = 0; i < dimX; i++)
                {
                    cp.X = i; cp.Y = 1;
                    if (colorOfCell(cp) == color)
                    {
                        this.interchangePieces(p, this.PieceAt(cp));
                        result = true;
                        break;
                    }
                }
            }
            if (!result)
            {
                // Thrown only if row 1 has no cell of the color.
                throw new BishopIsNotOnAppropriateColorException("Bishop Is Not On Appripriate Color");
            }
            return result;

        }
        public override PieceColor colorOfCell(CellPoint p)
        {
            //when the whitest cell is (0,0)
            bool blnWhiteCell = ((p.X + p.Y) % 2 == 0);
            // Inversion flips every cell: (0,0) becomes Black and (4,1) White. The queen and
            // bishop placement rules then follow the flipped colors.
            if (f_isColorInversed)
            {
                blnWhiteCell = !(blnWhiteCell);
            }
            if (blnWhiteCell)
                return PieceColor.White;
            else
                return PieceColor.Black;
        }
    }
}

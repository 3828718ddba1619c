/*
 * The constructor wires the keyboard and mouse handlers and the three drag events, and assigning
 * GameState subscribes the control to the model board's state changes. A left press on an unfrozen
 * piece of the side to move raises a piece-drag event tagged as coming from the main board. While
 * a DraggedPiece hovers, DragOver asks the piece whether it can move to, attack or be placed on
 * the cell and highlights each accepted cell. DragDrop hands the request to GameState, and every
 * later board change reaches the screen through MainBoard_StateChange. Toggling Rotated rebuilds
 * the empty-board image with the border turned.
 */
using System.Windows.Forms;
using System.Drawing;
using SyraRio.Model;
using SyraRio.Common;
using SyraRio.Tools;

namespace SyraRio.VisualElements
{
    /// <summary>
    /// Board view over a SyraRio.Model.MainBoard: repaints only the cells named by each
    /// state-change event, turns drags into moves, drops or replacements through GameState, and can
    /// be turned 180 degrees.
    /// </summary>
    public class MainBoard : BoardControl
    {        
        /// <summary>
        /// This is the same object as base.boardState once a board is assigned; before that it is
        /// null, so BoardState reads null.
        /// </summary>
        private SyraRio.Model.MainBoard mainBoardState = null;

        /// <summary>
        /// The nested controller holds the mouse handlers and calls back into this control for cell
        /// geometry, selection and cursor.
        /// </summary>
        private MainBoardMouseController mouseController;
        private BoardKeyboardController keyboardController;
        private System.ComponentModel.IContainer components = null;


        public MainBoard()
        {
            prepareFrozenImageAttributes();
            keyboardController = new BoardKeyboardController(this);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(keyboardController.MainBoard_KeyDown);
            mouseController = new MainBoardMouseController(this);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(mouseController.MainBoard_MouseDown);
            mouseController = new MainBoardMouseController(this);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(mouseController.MainBoard_MouseUp);
            mouseController = new MainBoardMouseController(this);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(mouseController.MainBoard_MouseMove);
            // The drag handlers belong to this class because they need GameState and the board
            // model.
            this.DragEnter += new System.Windows.Forms.DragEventHandler(MainBoard_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(MainBoard_DragOver);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(MainBoard_DragDrop);
        }
        public MainBoard(System.ComponentModel.IContainer container) : this()
        {
            container.Add(this);
        }


        [global::System.ComponentModel.Description("Assign GameState (Board State is part of it)")]
        [global::System.ComponentModel.Category("SyraRio")]
        [global::System.ComponentModel.Browsable(true)]
        public override GameState GameState
        {
            get { return base.gameState; }
            set 
            {
                // A null assignment is ignored and the previous game stays attached. A game
                // without a board is stored, but the old board's subscription stays in place.
                if (value != null)
                {
                    base.gameState = value;
                    if (base.gameState.board != null) 
                    {
                        // The previous board no longer repaints this control.
                        if (mainBoardState != null) mainBoardState.StateChangedEvent -= MainBoard_StateChange;
                        mainBoardState = base.gameState.board;
                        base.boardState = mainBoardState;

                        // Removing before adding leaves exactly one subscription when the same
                        // board is assigned again, so each change repaints once.
                        base.boardState.StateChangedEvent -= MainBoard_StateChange;
                        base.boardState.StateChangedEvent += MainBoard_StateChange;
                    }
                }
            }
        }

        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.Category("SyraRio")]
        public override Board BoardState
        {
            get 
            {
                return mainBoardState;
            }
        }

        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.Category("SyraRio")]
        [global::System.ComponentModel.Description("Board is Rotated: true if White opponent is in Top")]
        public bool Rotated
        {
            get
            {
                return base.isRotated;
            }
            set
            {
                base.isRotated=value;
                // Without a skin, only the flag is stored and nothing is redrawn.
                if (base.SkinParser != null)
                {
                    UpdateBorderImage();
                    DrawBoard();
                }
            }
        }


        /// <summary>
        /// Builds imEmptyBoard from the skin as a bitmap copy of the border, turned 180 degrees
        /// when rotated, with the all-cells image drawn at the allCellsShiftLeft/allCellsShiftTop
        /// offset. Only the border turns; the cells image is laid on unturned.
        /// </summary>
        private void UpdateBorderImage()
        {
            if (base.SkinParser != null)
            {
                BoardSkinProperties bp = base.SkinParser.Board;
                Image imBorderInternal = bp.imBorder;
                if (isRotated) 
                {
                    imBorderInternal = RotateBorder(imBorderInternal);
                }



                Image imAllCellsInternal = bp.imAllCells;
                // Each call makes a new bitmap, so the previous one is freed before it is
                // replaced.
                if (imEmptyBoard != null) imEmptyBoard.Dispose();
                imEmptyBoard = new Bitmap(imBorderInternal);
                Graphics gt = Graphics.FromImage(imEmptyBoard);

                gt.DrawImage(imBorderInternal, 0, 0);
                gt.DrawImage(imAllCellsInternal, allCellsShiftLeft, allCellsShiftTop);

                gt.Dispose();
                // A turned border is this call's own copy.
                if (imBorderInternal != bp.imBorder) imBorderInternal.Dispose();
            }
        }
        /// <summary>
        /// Returns a new bitmap that the caller owns; the border is first copied and the copy is
        /// then turned, so the skin's image stays as it was.
        /// </summary>
        protected override Image RotateBorder(Image imBorder)
        {
            Image rotatedImage = new Bitmap(imBorder.Width, imBorder.Height);
            Graphics gt = Graphics.FromImage(rotatedImage);
            gt.DrawImage(imBorder, 0, 0);
            gt.Dispose();
            rotatedImage.RotateFlip(RotateFlipType.Rotate180FlipNone);

            return rotatedImage;
        }



        #region PAINTING

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        #endregion  //PAINTING
        #region DragDrop
        private void MainBoard_DragEnter(object sender, DragEventArgs e)
        {
            // Any drag is accepted on entry, and DragOver narrows the effect cell by cell; Focus
            // lets keys reach this control during the drag.
            e.Effect = e.AllowedEffect;
            Focus();
        }
        private void MainBoard_DragOver(object sender, DragEventArgs e)
        {
            bool ok = false;
            // Drag events report screen coordinates, but cell lookups need client coordinates.
            Point pt = PointToClient(new Point(e.X, e.Y));
            // A drag carrying anything but a DraggedPiece, such as a file from another program,
            // is refused.
            if (IsInCell(pt) && e.Data.GetDataPresent(typeof(DraggedPiece)))
            {
                CellPoint mb_point = CellCoords(pt);
                DraggedPiece dr_piece = (DraggedPiece)e.Data.GetData(typeof(DraggedPiece));
                bool isPieceAlreadyOnTheBoard = false;
                // A piece counts as already on the board only when it came from the main board and
                // no reserve take-out is in progress; every other case is checked as a placement.
                if (dr_piece.source == sourcePieceType.SPT_MainBoard) //only piece from main board should be dragged
                {
                    isPieceAlreadyOnTheBoard = true;
                    if (GameState.IsTakingOutFromReserveGoing) //not taking piece from reserve should be in process
                    {
                        isPieceAlreadyOnTheBoard = false;
                    }
                }

                if (isPieceAlreadyOnTheBoard)
                {
                    // Dropping a piece back on its own cell is never accepted.
                    if (dr_piece.piece.Coords != mb_point)
                    {
                        // A plain move is tried first and then a capture; either one highlights
                        // the target.
                        if (dr_piece.piece.canMove(mainBoardState, mb_point))
                        {
                            ok = true;
                            highlightCell(mb_point);
                        }
                        else if (dr_piece.piece.canAttack(mainBoardState, mb_point))
                        {
                            ok = true;
                            highlightCell(mb_point);
                        }
                    }
                }
                else //if it is not on board it is trying to preparing Parachute
                {
                    // Pieces from other sources, and board pieces during a reserve take-out, are
                    // checked with canPlace.
                    if (dr_piece.piece.canPlace(mainBoardState, mb_point))
                    {
                        ok = true;
                        highlightCell(mb_point);
                    }
                }
            }
            if (ok)
            {
                e.Effect = e.AllowedEffect;
            }
            else
            {
                // A refused cell clears the highlight, so no stale target stays lit.
                e.Effect = DragDropEffects.None;
                dehighlightCell();
            }
        }

        private void MainBoard_DragDrop(object sender, DragEventArgs e)
        {
            Point pt = PointToClient(new Point(e.X, e.Y));
            DraggedPiece dr_piece = (DraggedPiece)e.Data.GetData(typeof(DraggedPiece));
            if (IsInCell(pt))
            {
                CellPoint mb_point = CellCoords(pt);
                bool isPieceAlreadyOnTheBoard = false;
                // There are three outcomes: a move of a board piece, a parachute for a piece from
                // another source, or a replacement of a board piece while a reserve take-out is in
                // progress. For example, a main-board piece dropped during a take-out reaches
                // replaceOnTheMainBoard.
                bool isParachutePossible = true;
                if (dr_piece.source == sourcePieceType.SPT_MainBoard) //only piece from main board can be preapred to Parachute
                {
                    isPieceAlreadyOnTheBoard = true;
                    if (GameState.IsTakingOutFromReserveGoing) //not taking piece from reserve should be in process             
                    {
                        isPieceAlreadyOnTheBoard = false;
                        isParachutePossible = false;
                    }
                }

                if (isPieceAlreadyOnTheBoard)
                {
                    if (dr_piece.piece.Coords != mb_point)
                    {
                        // The target and the origin are passed on. This handler draws nothing
                        // itself; any resulting board change is repainted by
                        // MainBoard_StateChange.
                        GameState.OnDragDropTryMove(dr_piece.piece, mb_point, dr_piece.piece.Coords);
                    }
                }

                else if (isParachutePossible)
                {
                    // The take-out flag is raised before ParachutePiece, so a later drop of a
                    // main-board piece takes the replacement branch.
                    if (!GameState.IsTakingOutFromReserveGoing) GameState.IsTakingOutFromReserveGoing = true;
                    GameState.ParachutePiece(dr_piece.piece, mb_point, dr_piece.source);
                }
                else //replace on main board
                {
                    if (dr_piece.piece.Coords != mb_point)
                    {
                        GameState.replaceOnTheMainBoard(dr_piece.piece, mb_point);
                    }
                }
            }
            // This also runs for drops outside the cells and clears any highlight left by
            // DragOver.
            dehighlightCell();
        }



        #endregion  // DragDrop

        /// <summary>
        /// Repaints only the cells the event names and calls Update so each change shows at once; a
        /// cleared board or a whole-board update redraws everything because the changed cells are not listed.
        /// </summary>
        private void MainBoard_StateChange(object sender, BoardStateChangedEventArgs e)
        {
            switch (e.changeType)
            {
                case BoardStateChangeTypes.RemovePiece:
                    {
                        BoardRemovePieceEventArgs a = (BoardRemovePieceEventArgs)e;

                        // Redrawing the vacated cell as empty erases the piece's picture there.
                        DrawEmptyCell(a.PointFrom);
                        InvalidateCell(a.PointFrom);
                        Update();
                    } break;

                case BoardStateChangeTypes.PutPiece:
                    {
                        BoardPutPieceEventArgs a = (BoardPutPieceEventArgs)e;

                        DrawPieceOnCell(a.TargetPoint);
                        InvalidateCell(a.TargetPoint);
                        Update();
                    } break;

                case BoardStateChangeTypes.MovePiece:
                    {
                        BoardMovePieceEventArgs a = (BoardMovePieceEventArgs)e;

                        // No cell is invalidated and Update is not called here for moves;
                        // DrawMovePiece is left to handle the whole drawing.
                        DrawMovePiece(a.Piece, a.PointFrom, a.PointTo);
                    } break;

                case BoardStateChangeTypes.ProduceAttack:
                    {
                        BoardProduceAttackEventArgs a = (BoardProduceAttackEventArgs)e;

                        DrawEmptyCell(a.PointFrom);
                        InvalidateCell(a.PointFrom);

                        DrawPieceOnCell(a.PointTo);
                        InvalidateCell(a.PointTo);

                        // A third cell is repainted only when the event marks one.
                        if (a.HasThirdCell)
                        {
                            DrawPieceOnCell(a.PointForPawnStimulated);
                            InvalidateCell(a.PointForPawnStimulated);
                        }
                        Update();
                    } break;

                case BoardStateChangeTypes.Castle:
                    {
                        BoardCastleEventArgs a = (BoardCastleEventArgs)e;

                        // Four cells change: the moved piece's origin and target, plus the rook's
                        // origin and target.
                        DrawEmptyCell(a.PointFrom);
                        InvalidateCell(a.PointFrom);
                        DrawPieceOnCell(a.PointTo);
                        InvalidateCell(a.PointTo);

                        DrawEmptyCell(a.RookFrom);
                        InvalidateCell(a.RookFrom);
                        DrawPieceOnCell(a.RookTo);
                        InvalidateCell(a.RookTo);
                        Update();
                    } break;

                case BoardStateChangeTypes.FreezePiece:
                    {
                        BoardFreezePieceEventArgs a = (BoardFreezePieceEventArgs)e;
                        CellPoint pt = a.Piece.Coords;
                        // Clearing the cell first keeps the old picture from showing under the
                        // redrawn piece.
                        DrawEmptyCell(pt);
                        DrawPieceOnCell(pt);
                        InvalidateCell(pt);
                        Update();
                    } break;

                case BoardStateChangeTypes.ClearBoard:
                case BoardStateChangeTypes.AllUpdated:
                    {
                        DrawBoard();
                    } break;
            }
            // Listeners of this control are told after the repaint, for every change type,
            // including those the switch ignores.
            StateChanged_(this, e);
        }


        public void rotate()
        {
            // Going through Rotated makes the image rebuild and redraw run.
            Rotated = !isRotated;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        #region Mouse Controller
        private class MainBoardMouseController
        {
            private MainBoard mainBoard;
            public MainBoardMouseController(MainBoard mainBoard)
            {
                this.mainBoard = mainBoard;
            }

            #region MOUSE HANDLING
            public void MainBoard_MouseDown(object sender, MouseEventArgs e)
            {
                // Works with the primary button, which is reported as Left also when the left and
                // right buttons are swapped.
                if (e.Button == MouseButtons.Left)
                {
                    bool curOverPiece = false;
                    // Focus comes first, so keyboard handling follows a click even on an empty
                    // cell.
                    mainBoard.Focus();
                    if (mainBoard.IsInCell(e.X, e.Y))
                    {
                        CellPoint cp = mainBoard.CellCoords(e.X, e.Y);
                        // selectCell reports whether the cell holds a piece, and its result
                        // decides both the drag and the cursor.
                        curOverPiece = mainBoard.selectCell(cp);
                        if (curOverPiece)
                        {
                            SyraRio.Model.Piece dragablePiece = mainBoard.BoardState.PieceAt(cp);
                            // Frozen pieces and pieces of the side not to move can be selected but
                            // not dragged.
                            if (!dragablePiece.IsFrozen)
                            {
                                if (dragablePiece.color == mainBoard.BoardState.ownerGameState.MoveOf)
                                {
                                    PieceDragEventArgs pda = new PieceDragEventArgs(dragablePiece, sourcePieceType.SPT_MainBoard);
                                    // The piece, tagged as coming from the main board, is handed
                                    // to the control's piece-drag listeners.
                                    mainBoard.PieceDragEvent_(mainBoard, pda);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A press outside the cells drops the selection.
                        mainBoard.deselectCell();
                    }
                    if (!curOverPiece) mainBoard.Cursor = Cursors.Default;
                }
            }

            public void MainBoard_MouseUp(object sender, MouseEventArgs e)
            {
                // Releasing the button resets the cursor that MouseMove may have set.
                if (e.Button == MouseButtons.Left)
                {
                    mainBoard.Cursor = Cursors.Default;
                }
            }
            public void MainBoard_MouseMove(object sender, MouseEventArgs e)
            {
                bool curOverPiece = false;
                // Without a board there is nothing to hover over, and the cursor falls back to the
                // default.
                if (mainBoard.BoardState != null)
                {
                    if (mainBoard.IsInCell(e.X, e.Y))
                    {
                        SyraRio.Model.MainBoard board = mainBoard.mainBoardState;
                        CellPoint cp = mainBoard.CellCoords(e.X, e.Y);
                        if (board.isCellOccupied(cp))
                        {
                            SyraRio.Model.Piece piece = board.PieceAt(cp);
                            if (piece.color == board.ownerGameState.MoveOf)
                            {
                                // This is the same test as in MouseDown: an unfrozen piece of the
                                // side to move gets the piece cursor.
                                if (!piece.IsFrozen) curOverPiece = true;
                            }
                        }
                    }
                }
                if (!curOverPiece) mainBoard.Cursor = Cursors.Default;
                else mainBoard.setCurOverPiece();
            }
            #endregion // MOUSE HANDLING

        }
        #endregion  //Mouse

        #region KeyBoard Controller
        private class MainBoardKeyboardController
        {
            public MainBoardKeyboardController()
            {
            }
        }
        #endregion  //KeyBoard
    }
}

/*
 * Shows the pieces captured by one side as a small grid, bound to the white or black reserve of a
 * GameState as chosen by opponentColor. Assigning GameState or opponentColor moves the
 * change-event subscription to the selected reserve, and the handlers then redraw only what
 * changed. A MoveOf change in the game opens or closes the reserve; a closed reserve is drawn
 * darkened and the control is disabled. Orientation and pawnRankReversed remap cells in CellCorner
 * and CellCoords, so drawing and hit-testing use the same layout. A left press on a piece raises
 * PieceDragEvent_, and drops are accepted only for pieces dragged from a reserve of the same side.
 */
#region Using directives
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
#endregion
using SyraRio.Common;
using SyraRio.Model;
using SyraRio.Tools;


namespace SyraRio.VisualElements {
	/// <summary>
	/// Control that displays the reserve of pieces taken by one side.
	/// </summary>
	public class ReserveBoard : BoardControl {
		#region private datamembers
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Selects which reserve of the game is shown, and the drag-source tag used for drags out
		/// of and into this control.
		/// </summary>
		private PieceColor f_opponentColor = PieceColor.White;
		private ReserveOrientation f_orientation = ReserveOrientation.Horizontal;
		private bool f_pawnRankReversed = false;
		/// <summary>
		/// Built once in the constructor and used by both drawing methods whenever the reserve is
		/// closed.
		/// </summary>
		private System.Drawing.Imaging.ImageAttributes ClosedImageAttributes;
		private PieceReserveMouseController mouseController;
		#endregion
		#region public datamembers

		[Category("SyraRio")]
		[Browsable(true)]
		[Description("Assign GameState (Reserve State is part of it)")]
		public override SyraRio.Model.GameState GameState{
			get{
				return gameState;
			}
			set{
				// A null assignment is ignored, so the control keeps its previous game.
				if(value!=null){
					gameState = value;
					// The old reserve's handler is removed before the field is replaced, so only
					// one reserve ever redraws this control.
					if(reserveState!=null)
						reserveState.StateChangedEvent -= new SyraRio.Model.Board.BoardStateChangedEventHandler(this.PieceReserve_BoardStateChange);
					switch(opponentColor){
						case PieceColor.White:
							reserveState = value.reserveWhite;
							break;
						case PieceColor.Black:
							reserveState = value.reserveBlack;
							break;
					}
					// boardState is the base-class field used by drawing, so it must point at the
					// same reserve as reserveState.
					boardState = reserveState;
					reserveState.StateChangedEvent += new SyraRio.Model.Board.BoardStateChangedEventHandler(this.PieceReserve_BoardStateChange);
					// Removing before adding means assigning the same GameState twice leaves one
					// subscription, since removing an unsubscribed delegate does nothing.
					gameState.StateChangedEvent -= new SyraRio.Model.GameState.GameStateChangedEventHandler(this.PieceReserve_GameStateChange);
					gameState.StateChangedEvent += new SyraRio.Model.GameState.GameStateChangedEventHandler(this.PieceReserve_GameStateChange);
				}
			}
		}
		/// <summary>
		/// The reserve currently displayed; null until a GameState is assigned.
		/// </summary>
		SyraRio.Model.Reserve reserveState = null;
	
		/// <summary>
		/// Связанное с контролом состояние доски с фигурами
		/// </summary>
		[Category("SyraRio")]
		[Browsable(true)]
		public override SyraRio.Model.Board BoardState{
			get{
				return reserveState;
			}
		}

		[
		DefaultValue(ReserveOrientation.Horizontal),
		Category("SyraRio"),
		Browsable(true)
		]
		public ReserveOrientation orientation{
			get{
				return f_orientation;
			}
			set{
				f_orientation = value;
				// Because == binds tighter than ^, this is pawnRankReversed XOR vertical: for
				// example, reversed and vertical gives false, and reversed and horizontal gives
				// true.
				if(reserveState!=null)
					reserveState.isColorInversed = f_pawnRankReversed ^
						f_orientation == ReserveOrientation.Vertical;
				// The border and cell images depend on orientation, so the skin is reloaded to
				// resize the control before redrawing.
				if(drawPrepared){
					updateSkin();
					DrawBoard();
				}
			}
		}

		[
		Category("SyraRio"),
		DefaultValue(false),
		Description("reverse pawn rank and other pieces rank"),
		Browsable(true)
		]
		public bool pawnRankReversed{
			get{
				return f_pawnRankReversed;
			}
			set{
				f_pawnRankReversed = value;
				if(reserveState!=null)
					reserveState.isColorInversed = f_pawnRankReversed ^
						f_orientation == ReserveOrientation.Vertical;
				// Flipping ranks keeps the board size, so only a redraw is needed.
				if(drawPrepared)
					DrawBoard();
			}
		}

		[
		DefaultValue(PieceColor.White),
		Browsable(true),
		Category("SyraRio")
		]
		public PieceColor opponentColor{
			get{
				return f_opponentColor;
			}
			set{
				f_opponentColor = value;
				// Rebinding is possible only once a game is assigned; before that only the stored
				// color changes and is applied later by the GameState setter.
				if(gameState!=null){
					reserveState.StateChangedEvent -= new SyraRio.Model.Board.BoardStateChangedEventHandler(this.PieceReserve_BoardStateChange);
					switch(opponentColor){
						case PieceColor.White:
							reserveState = gameState.reserveWhite;
							break;
						case PieceColor.Black:
							reserveState = gameState.reserveBlack;
							break;
					}
					boardState = reserveState;
					reserveState.StateChangedEvent += new SyraRio.Model.Board.BoardStateChangedEventHandler(this.PieceReserve_BoardStateChange);
				}
				// The color is also pushed into the reserve model itself.
				if(reserveState!=null){
					reserveState.opponentColor = value;
				}
				if(drawPrepared)
					DrawBoard();
			}
		}
		[Category("SyraRio"),
		DefaultValue(true),
		Description("Is reserve opened for piece take out or not. "),
		Browsable(true)
		]
		public bool Opened{
			get{
				return f_Opened;
			}
			set{
				// Redraws only on an actual change, but Enabled is always synced, so a closed
				// reserve gets no mouse input.
				if(f_Opened != value){
					f_Opened = value;
					if(drawPrepared)
						DrawBoard();
				}
				Enabled = f_Opened;
			}
		}
		#endregion
		#region public methods
		#region constructors
		public ReserveBoard() : base() {
			components = null;
			f_opponentColor = PieceColor.White;
			f_orientation = ReserveOrientation.Horizontal;
			f_pawnRankReversed = false;
			reserveState = null;
			// The darkening attributes must exist before any drawing, because a closed reserve
			// uses them.
			prepareClosedImageAttributes();
			// Each of the three mouse events gets its own controller instance; the controller
			// holds only the reserve reference, so the three behave alike.
			mouseController = new PieceReserveMouseController(this);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(mouseController.PieceReserve_MouseDown);
			mouseController = new PieceReserveMouseController(this);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(mouseController.PieceReserve_MouseUp);
			mouseController = new PieceReserveMouseController(this);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(mouseController.PieceReserve_MouseMove);
			this.DragEnter += new DragEventHandler(this.PieceReserve_DragEnter);
			this.DragOver += new DragEventHandler(this.PieceReserve_DragOver);
			this.DragDrop += new DragEventHandler(this.PieceReserve_DragDrop);
		}
		/// <summary>
		/// Default geometry until a skin is loaded: 8 by 2 cells of 20 pixels give 160 by 40, with
		/// no margin around the cells.
		/// </summary>
		protected override void InitializeParametres(){
			base.InitializeParametres();
			cellsDimentionX = 8; cellsDimentionY=2;
			cellWidth=cellHeight=20;
			singleCellRect = new Rectangle(0,0,cellWidth,cellHeight);
			allCellsWidth = 160;
			allCellsHeight = 40;
			boardWidth = 160;
			boardHeight = 40;
			allCellsShiftLeft = allCellsShiftTop = 0;
		}

		/// <summary>
		/// Registers the control with a design-time container after normal construction.
		/// </summary>
		public ReserveBoard(IContainer container) : this() {
			///
			/// Required for Windows.Forms Class Composition Designer support
			container.Add(this);
		}
		#endregion
		/// <summary>
		/// components is disposed only when it was created.
		/// </summary>
		protected override void Dispose(bool disposing){
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent(){
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// With a skin, cell size and grid come from the reserve skin, and the board size comes
		/// from the orientation-specific border image. The cells are centred inside it: a 180-pixel
		/// border around 160 pixels of cells gives a shift of 10. Without a skin, only the drawing
		/// buffer is reallocated at the current size.
		/// </summary>
		protected override void updateSkin(){
			if(skinParser!=null){
				ReserveSkinProperties skinProp = skinParser.Reserve;
				cellHeight = skinProp.cellHeight; cellWidth = skinProp.cellWidth;
				singleCellRect = new Rectangle(0,0,cellWidth,cellHeight);
				cellsDimentionX = skinProp.cellsDimentionLength; cellsDimentionY = skinProp.cellsDimentionWidth;
				Image b = skinProp.imBorder(f_orientation);
				boardHeight = b.Height; boardWidth = b.Width;
				Image c = skinProp.imAllCells(f_orientation);
				allCellsHeight = c.Height; allCellsWidth = c.Width;
				allCellsShiftTop = (boardHeight-allCellsHeight) / 2;
				allCellsShiftLeft = (boardWidth-allCellsWidth) / 2;
				context = BufferedGraphicsManager.Current;
				Rectangle targetRect = new Rectangle(0,0,boardWidth,boardHeight);
				// The buffer is reallocated to match the board size, which can change with the
				// skin or orientation; the previous buffer and background are released.
				if(bufferedGraphics!=null) bufferedGraphics.Dispose();
				using(Graphics targetGraphics = this.CreateGraphics())
					bufferedGraphics = context.Allocate(targetGraphics,targetRect);
				// imEmptyBoard caches the border with the cells composited on top, so later
				// redraws copy one image.
				if(imEmptyBoard!=null) imEmptyBoard.Dispose();
				imEmptyBoard = new Bitmap(boardWidth,boardHeight);
				Graphics g =  Graphics.FromImage(imEmptyBoard);
				g.DrawImage(b,0,0);
				g.DrawImage(c,allCellsShiftLeft,allCellsShiftTop);
				g.Dispose();
				imSelectedCell = skinProp.imSelectedCell;
				// From here on, property setters and event handlers are allowed to draw.
				drawPrepared = true;
				DrawBoard();
			} else {
				context = BufferedGraphicsManager.Current;
				Rectangle targetRect = new Rectangle(0,0,boardWidth,boardHeight);
				if(bufferedGraphics!=null) bufferedGraphics.Dispose();
				using(Graphics targetGraphics = this.CreateGraphics())
					bufferedGraphics = context.Allocate(targetGraphics,targetRect);
			}
			// In both cases the control is sized to the board, not the other way round.
			Width = boardWidth;
			Height = boardHeight;
		}

		/// <summary>
		/// Each piece image is cut to its top-left cell-sized area (singleCellRect) and drawn at
		/// the pixel corner of its cell; a closed reserve draws it through the darkening
		/// attributes.
		/// </summary>
		protected override void DrawPieces(){
			foreach(SyraRio.Model.Piece piece in boardState.aPieces){
				Image imPiece = SkinParser.Board.getPieceImage(piece);
				Point cp = CellCorner(piece.X,piece.Y);
				Rectangle targetRect = new Rectangle(cp.X,cp.Y,cellWidth,cellHeight);
				if(f_Opened)
					bufferedGraphics.Graphics.DrawImage(imPiece,targetRect,singleCellRect,GraphicsUnit.Pixel);
				else{
					bufferedGraphics.Graphics.DrawImage(imPiece,targetRect,
						singleCellRect.Left,singleCellRect.Top,singleCellRect.Width,singleCellRect.Height,
						GraphicsUnit.Pixel,ClosedImageAttributes);
				}
			}
		}

		/// <summary>
		/// Copies the cached empty board into the buffer, darkened when closed.
		/// </summary>
		protected override void DrawEmptyBoard(){
			Rectangle targetRect = new Rectangle(0,0,boardWidth,boardHeight);
			if(f_Opened)
				bufferedGraphics.Graphics.DrawImage(imEmptyBoard,targetRect,targetRect,GraphicsUnit.Pixel);
			else
				bufferedGraphics.Graphics.DrawImage(imEmptyBoard,targetRect,
					targetRect.Left,targetRect.Top,targetRect.Width,targetRect.Height,GraphicsUnit.Pixel,ClosedImageAttributes);
		}
		#endregion
		#region private methods

		private void prepareClosedImageAttributes(){
			ClosedImageAttributes = new System.Drawing.Imaging.ImageAttributes();
			// Scales red, green and blue by 0.7 and keeps alpha, so a channel value of 200 becomes
			// 140 and transparent areas stay transparent.
			float[][] matrItems ={
								 new float[] {.7f, 0, 0, 0, 0},
								 new float[] {0, .7f, 0, 0, 0},
								 new float[] {0, 0, .7f, 0, 0},
								 new float[] {0, 0, 0, 1, 0},
								 new float[] {0, 0, 0, 0, 1}};

			ColorMatrix matrix = new ColorMatrix(matrItems);

			ClosedImageAttributes.SetColorMatrix(matrix, ColorMatrixFlag.Default,ColorAdjustType.Bitmap);
		}

		/// <summary>
		/// Model cell to pixel corner: the two ranks are swapped first, then the axes for vertical
		/// layout. Example: reversed and vertical, cell (3,0) becomes (3,1), then (1,3) for the
		/// base calculation.
		/// </summary>
		protected override Point CellCorner(int x,int y){
			if(f_pawnRankReversed)
				y = (y==0)? 1:0;
			if(f_orientation == ReserveOrientation.Vertical){
				int tempAxis = x;
				x = y;
				y = tempAxis;
			}
			return base.CellCorner(x,y);
		}
		
		/// <summary>
		/// Only the pixel axes are swapped here; flipping ranks doesn't change whether a point lies
		/// on some cell.
		/// </summary>
		protected override bool IsInCell(int pixelX,int pixelY){
			bool inCell = true;
			if(f_orientation == ReserveOrientation.Vertical){
				int tempAxis = pixelX;
				pixelX = pixelY;
				pixelY = tempAxis;
			}
			inCell = base.IsInCell(pixelX,pixelY);
			return inCell;
		}

		/// <summary>
		/// Inverse of CellCorner, applied in reverse order: swap the axes first, then flip the
		/// rank.
		/// </summary>
		protected override CellPoint CellCoords(int pixelX, int pixelY){
			if(f_orientation == ReserveOrientation.Vertical){
				int tempAxis = pixelX;
				pixelX = pixelY;
				pixelY = tempAxis;
			}
			CellPoint cellPoint = base.CellCoords(pixelX,pixelY);
			if(f_pawnRankReversed)
				cellPoint.Y = (cellPoint.Y==0)? 1:0;
			return cellPoint;
		}
		#region event handling
		/// <summary>
		/// Any effect is accepted on entry; DragOver then narrows it per cell.
		/// </summary>
		private void PieceReserve_DragEnter(object sender, DragEventArgs e){
			e.Effect = e.AllowedEffect;
			this.Focus();
		}
		private void PieceReserve_DragOver(object sender, DragEventArgs e){
			// e - алиас для DragEventArgs, имеет поле, в котором
			// находится выделяемая при drag piece
			bool permitDroppingHere = false;
			DraggedPiece dp = (DraggedPiece) e.Data.GetData(typeof(DraggedPiece));
			// A piece may be dropped here only if it came from this reserve's own side. Pieces
			// from the board or from the other reserve, and drags that carry no piece, are refused.
			sourcePieceType permitedSource = sourcePieceType.pieceTakenByWhite;
			if(opponentColor == PieceColor.Black)
				permitedSource = sourcePieceType.pieceTakenByBlack;
			if(dp != null && dp.source == permitedSource){
				// Drag coordinates are in screen space and must be converted before hit-testing.
				Point fromClient = this.PointToClient(new Point(e.X,e.Y));
				if(IsInCell(fromClient)){
					CellPoint dragOver = CellCoords(fromClient);
					// The target cell must be empty and allowed for that piece by the model.
					if(!reserveState.isCellOccupied(dragOver)){
						if(dp.piece.canPlace(reserveState,dragOver)){
							permitDroppingHere = true;
						}
					}
				}
			}
			if(permitDroppingHere){
				e.Effect = e.AllowedEffect;
			}
			else
				e.Effect = DragDropEffects.None;
		}
		/// <summary>
		/// Relies on DragOver having refused invalid targets. Dropping a piece on its own cell does
		/// nothing; otherwise the model is updated, and its MovePiece event does the redraw.
		/// </summary>
		private void PieceReserve_DragDrop(object sender, DragEventArgs e){
			// e - алиас для DragEventArgs, имеет поле, в котором
			// находится выделяемая при drag piece
			Point fromClient = this.PointToClient(new Point(e.X,e.Y));
			if(IsInCell(fromClient)){
				CellPoint dropAtPoint = CellCoords(fromClient);
				DraggedPiece dp = (DraggedPiece) e.Data.GetData(typeof(DraggedPiece));
				if(dp.piece.Coords != dropAtPoint){
					movePiece(dp.piece,dropAtPoint,true);
				}
			}
		}

		private void PieceReserve_BoardStateChange(object sender, SyraRio.Model.BoardStateChangedEventArgs e){
			switch(e.changeType){
				case SyraRio.Model.BoardStateChangeTypes.MovePiece:
					SyraRio.Model.BoardMovePieceEventArgs moveArgs = (SyraRio.Model.BoardMovePieceEventArgs)e;
					DrawMovePiece(moveArgs.Piece,moveArgs.PointFrom,moveArgs.PointTo);
					break;
				case SyraRio.Model.BoardStateChangeTypes.RemovePiece:
					SyraRio.Model.BoardRemovePieceEventArgs removeArgs = (SyraRio.Model.BoardRemovePieceEventArgs)e;
					// When a pawn leaves, the last pawn on the same rank is moved into the gap so
					// pawns stay packed from the start.
					bool reshuffled = false;
					CellPoint takenPiecePoint = removeArgs.PointFrom;
					Piece takenPiece = removeArgs.Piece;
					if(takenPiece.pieceType == PieceType.Pawn){
						// The post-decrement test scans columns from the last down to the vacated
						// one: with 8 columns and a gap at 2, it checks 7, 6, …, 2 and stops at
						// the first pawn.
						for(int column = cellsDimentionX ; !reshuffled && column-- > takenPiecePoint.X; )
							if(reserveState.isCellOccupied(column,takenPiecePoint.Y)){
								Piece pawnFromEnd = reserveState.PieceAt(new CellPoint(column,takenPiecePoint.Y));
								if(pawnFromEnd.pieceType == PieceType.Pawn){
									// This move raises its own MovePiece event, which redraws both
									// cells, so the gap isn't drawn empty here.
									reserveState.movePiece(pawnFromEnd.Coords,takenPiecePoint);
									reshuffled = true;
								}
							}
					}
					if(!reshuffled){
						DrawEmptyCell(removeArgs.PointFrom);
						InvalidateCell(removeArgs.PointFrom);
					}
					break;
				case SyraRio.Model.BoardStateChangeTypes.PutPiece:
					SyraRio.Model.BoardPutPieceEventArgs putArgs = (SyraRio.Model.BoardPutPieceEventArgs)e;
					DrawPieceOnCell(putArgs.TargetPoint);
					InvalidateCell(putArgs.TargetPoint);
					// Forces an immediate repaint instead of waiting for the message queue.
					Update();
					break;
				case SyraRio.Model.BoardStateChangeTypes.ClearBoard:
					if(drawPrepared)
						DrawBoard();
					break;
				case SyraRio.Model.BoardStateChangeTypes.AllUpdated:
					// After a full reload, openness is recomputed from whose move it is.
					Opened = gameState.MoveOf == f_opponentColor;
					if(drawPrepared)
						DrawBoard();
					break;
			}
			// Every change is forwarded to this control's own listeners after it is drawn.
			StateChanged_(this,e);
		}

		/// <summary>
		/// Opens the reserve exactly when the side to move matches opponentColor.
		/// </summary>
		private void PieceReserve_GameStateChange(object sender, SyraRio.Model.GameStateChangedEventArgs e){
			SyraRio.Model.GameStateChangeTypes gameStateChange = e.changeType;
			if(gameStateChange == SyraRio.Model.GameStateChangeTypes.MoveOfChanged){
				SyraRio.Model.GameMoveOfChangedEventArgs gameMoveOfChange = (SyraRio.Model.GameMoveOfChangedEventArgs)e;
				if(f_opponentColor == gameMoveOfChange.MoveOf)
					Opened = true;
				else
					Opened = false;
			}
		}
		#endregion
		/// <summary>
		/// Попытка установить фигуру на новую позицию в резерве
		/// </summary>
		/// <param name="piece">ходящая фигура</param>
		/// <param name="newCoords">новая позиция фигуры</param>
		public void movePiece(Piece piece, CellPoint newCoords){
			movePiece(piece,newCoords,false);
		}

		/// <summary>
		/// With updateState the model is changed and its events redraw; without it only the picture
		/// is moved and the model is left as it was.
		/// </summary>
		public void movePiece(Piece piece, CellPoint newCoords, bool updateState){
			if(updateState)
				reserveState.movePiece(piece.Coords,newCoords);
			else
				DrawMovePiece(piece,piece.Coords,newCoords);
		}
		#endregion

		#region private classes
		private class PieceReserveKeyboardController{
			public PieceReserveKeyboardController(){
			}
		}

		/// <summary>
		/// Translates mouse input on the reserve into selection, drag start and cursor changes.
		/// </summary>
		private class PieceReserveMouseController {
			private ReserveBoard reserve;
			public PieceReserveMouseController(ReserveBoard reserve){
				this.reserve = reserve;
			}
			public void PieceReserve_MouseDown(object sender,MouseEventArgs e){
				// The primary button is reported as left, also when the system has the mouse
				// buttons swapped.
				if(e.Button == MouseButtons.Left){
					bool pieceTakenFromCell = false;
					// Focus is taken on every left press, even on a closed reserve.
					reserve.Focus();
					if(reserve.f_Opened){
						if(reserve.IsInCell(e.X,e.Y)){
							CellPoint cellPoint = reserve.CellCoords(e.X,e.Y);
							// selectCell reports whether the press picked up a piece.
							pieceTakenFromCell = reserve.selectCell(cellPoint);
							if(pieceTakenFromCell){
								Reserve rs = reserve.reserveState;
								Piece piece = rs.PieceAt(cellPoint);
								bool raisePieceDragEvent = true;
								// While a king is in the reserve, only the king may be dragged
								// out.
								if(rs.IsKingInReserve){
									if(rs.PieceAt(cellPoint).pieceType != PieceType.King)
										raisePieceDragEvent = false;
								}
								if(raisePieceDragEvent){
									// The tag names the reserve side; DragOver on a reserve
									// accepts only its own tag.
									sourcePieceType dragType = sourcePieceType.pieceTakenByWhite;
									switch(reserve.opponentColor){
										case PieceColor.White:
											dragType = sourcePieceType.pieceTakenByWhite;
											break;
										case PieceColor.Black:
											dragType = sourcePieceType.pieceTakenByBlack;
											break;
									}
									PieceDragEventArgs dragArgs = new PieceDragEventArgs(piece,dragType);
									reserve.PieceDragEvent_(reserve,dragArgs);
								}
							}
						}
						else{
							reserve.deselectCell();
						}	
					}
					// Resets the cursor when nothing was taken, for example on an empty cell or a
					// closed reserve.
					if(!pieceTakenFromCell)
						reserve.Cursor = Cursors.Default;
				}
			}
			public void PieceReserve_MouseUp(object sender, MouseEventArgs e){
				if(e.Button == MouseButtons.Left){
					reserve.Cursor = Cursors.Default;
				}
			}
			/// <summary>
			/// Shows the piece cursor only over a piece that a press could take, applying the same
			/// king rule as MouseDown.
			/// </summary>
			public void PieceReserve_MouseMove(object sender, MouseEventArgs e){
				bool cursorNotDefault = false;
				if(reserve != null){
					if(reserve.reserveState != null){
						Reserve rs = reserve.reserveState;
						if(reserve.f_Opened){
							if(reserve.IsInCell(e.X,e.Y)){
								CellPoint pp = reserve.CellCoords(e.X,e.Y);
								if(rs.isCellOccupied(pp)){
									if(rs.IsKingInReserve){
										if(rs.PieceAt(pp).pieceType == PieceType.King)
											cursorNotDefault = true;
									}
									else
										cursorNotDefault = true;
								}
							}
						}
					}
				}
				if(!cursorNotDefault)
					reserve.Cursor = Cursors.Default;
				else
					reserve.setCurOverPiece();
			}
		}
		#endregion
	}
}

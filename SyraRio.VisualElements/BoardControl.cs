/*
 * Shows a grid board as a Windows Forms control and lets the user pick and drag pieces with the
 * mouse. All drawing goes into an off-screen buffer, and OnPaint copies that buffer to the screen.
 * updateSkin takes the cell size, grid size and images from the skin, builds an empty-board bitmap
 * and then redraws. Single-cell helpers repaint one cell at a time in layers (background, then
 * selection or highlight, then piece), then invalidate it and call Update. A mouse press selects a
 * cell and, for a movable piece of the side to move, raises PieceDragEvent, which starts
 * drag-and-drop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using SyraRio.Common;
using SyraRio.Model;
using SyraRio.Model.Pieces;
using SyraRio.Tools;


namespace SyraRio.VisualElements
{
	/// <summary>
	/// Layout fields and draw helpers are protected and virtual, so a derived board can change
	/// geometry or drawing.
	/// </summary>
	public class BoardControl : Control
	{
		protected bool drawPrepared = false;
		/// <summary>
		/// The defaults agree with each other: 8 cells of 20 px give 160 px of cells, and a 180 px
		/// board leaves (180-160)/2 = 10 px on each side.
		/// </summary>
		protected byte cellsDimentionX = 8;
		protected byte cellsDimentionY = 8;
		protected int cellWidth = 20;
		protected int cellHeight = 20;
		protected int allCellsWidth = 160;
		protected int allCellsHeight = 160;
		protected int boardWidth = 180;
		protected int boardHeight = 180;
		protected int allCellsShiftLeft = 10;
		protected int allCellsShiftTop = 10;

		/// <summary>
		/// The border and all cells are drawn into one bitmap the size of the buffer, so a cell is
		/// repainted by copying the same rectangle from it.
		/// </summary>
		protected Image imEmptyBoard;

		protected Image imSelectedCell;


		/// <summary>
		/// Every Draw method paints into bufferedGraphics, and only OnPaint puts it on screen.
		/// </summary>
		protected BufferedGraphicsContext context;
		protected BufferedGraphics bufferedGraphics;

		/// <summary>
		/// This is the source rectangle for piece and overlay images, which are read from their
		/// top-left corner at one cell size; updateSkin rebuilds it when the cell size changes.
		/// </summary>
		protected Rectangle singleCellRect;

		/// <summary>
		/// Used in place of a plain draw for frozen pieces; prepareFrozenImageAttributes fills it.
		/// </summary>
		protected ImageAttributes FrozenImageAttributes;


		protected SkinParser skinParser;

		/// <summary>
		/// A null value is ignored; a non-null one runs updateSkin, which resizes the layout, the
		/// buffer and the control, then redraws.
		/// </summary>
		[
			Browsable(true),
			DefaultValue(null),
			Category("SyraRio")
		]
		public SkinParser SkinParser
		{
			get
			{
				return skinParser;
			}
			set
			{
				if (value != null)
				{
					skinParser = value;
					updateSkin();
				}
			}
		}


		protected GameState gameState = null;

		/// <summary>
		/// In this class the setter body is empty, so an assignment leaves gameState unchanged.
		/// </summary>
		[
			Browsable(true),
			DefaultValue(null),
			Category("SyraRio"),
			Description("Assign GameState (Board State is part of it)")
		]
		public virtual GameState GameState
		{
			get
			{
				return gameState;
			}
			set
			{
			}
		}

		[
			DefaultValue(null),
			Category("SyraRio"),
			Browsable(true),
		]
		public virtual Board BoardState
		{
			get
			{
				return boardState;
			}
		}
		/// <summary>
		/// While this is null, DrawBoard draws only the empty board and selectCell selects nothing.
		/// </summary>
		protected Board boardState;



		/// <summary>
		/// Only X is tested, because deselectCell clears only X; -1 is the "nothing selected"
		/// marker.
		/// </summary>
		protected bool IsCellSelected
		{
			get
			{
				return (cellSelected.X >= 0);
			}
		}

		protected bool IsCellHighlighted
		{
			get
			{
				return (cellHighlighted.X >= 0);
			}
		}

		/// <summary>
		/// Both start at (-1,-1), set by InitializeParametres.
		/// </summary>
		protected CellPoint cellSelected;
		protected CellPoint cellHighlighted;






		private class BoardMouseController
		{
			private BoardControl board;

			public BoardMouseController(BoardControl board)
			{
				this.board = board;
			}

			/// <summary>
			/// The click must be inside the grid. selectCell returns true only for an occupied
			/// cell. The drag starts only if that piece is not frozen and its color matches the
			/// side to move. A click outside the grid drops the selection, and whenever no piece
			/// was picked the cursor goes back to default.
			/// </summary>
			public void Board_MouseDown(object sender, MouseEventArgs e)
			{
				// Takes only the primary button; Windows already reports it as Left when the user
				// has swapped mouse buttons.
				if (e.Button == MouseButtons.Left)
				{
					bool bSelected = false;


					// Taking focus means that leaving the control later raises Leave, which clears
					// the selection.
					board.Focus();

					if (board.IsInCell(e.X, e.Y))
					{
						CellPoint cellCoords = board.CellCoords(e.X, e.Y);
						
						bSelected = board.selectCell(cellCoords);
						if (bSelected)
						{
							Piece draggedPiece = board.BoardState.PieceAt(cellCoords);
                            if (!draggedPiece.IsFrozen)
                                if (draggedPiece.color == board.BoardState.ownerGameState.MoveOf)
								{
									PieceDragEventArgs pde = new PieceDragEventArgs(draggedPiece, sourcePieceType.SPT_MainBoard);
									board.PieceDragEvent_(board, pde);
								}
						}
					}
					else
					{
						board.deselectCell();
					}

					if (!bSelected) board.Cursor = Cursors.Default;
				}
			}
		}





		protected class BoardKeyboardController
		{
			private BoardControl board;

			public BoardKeyboardController(BoardControl board)
			{
				this.board = board;
			}

			/// <summary>
			/// Marks every key as handled and does nothing else.
			/// </summary>
			public void MainBoard_KeyDown(object sender, KeyEventArgs e)
			{
				e.Handled = true;
			}
		}




		protected bool f_Opened = true;


		/// <summary>
		/// When true, both axes are mirrored in CellCorner and CellCoords, so cell (0,0) appears in
		/// the bottom-right corner.
		/// </summary>
		protected bool isRotated = false;





		/// <summary>
		/// Parameters come first so the selection markers exist before InitializeMore runs
		/// updateSkin, which can already draw.
		/// </summary>
		public BoardControl()
		{
			InitializeParametres();

			// необходимый вызов для поддержки конструктора
			// компонентов.
			//
			InitializeComponent();


			InitializeMore();
		}

		protected virtual void InitializeParametres()
		{
			cellSelected.X = -1;
			cellSelected.Y = -1;
			cellHighlighted.X = -1;
			cellHighlighted.Y = -1;

			singleCellRect = new Rectangle(0, 0, cellWidth, cellHeight);
		}

		protected virtual void InitializeMore()
		{
			this.AllowDrop = true;

			updateSkin();


			// Removing before adding keeps the handler attached once, even if InitializeMore runs
			// again.
			pieceDragEvent -= new PieceDragEventHandler(BoardControl_PieceDragEvent);
			pieceDragEvent += new PieceDragEventHandler(BoardControl_PieceDragEvent);

			Leave += new EventHandler(BoardControl_Leave);
			DragLeave += new EventHandler(BoardControl_DragLeave);
		}

		public BoardControl(System.ComponentModel.IContainer container)
			: this()
		{
			container.Add(this);
		}

		public delegate void PieceDragEventHandler(object sender, PieceDragEventArgs pde);
		private PieceDragEventHandler pieceDragEvent;
		[Browsable(true), Category("SyraRio")]
		public event PieceDragEventHandler PieceDragEvent
		{
			// Synchronized accessors lock on the control while the delegate is changed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				pieceDragEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				pieceDragEvent -= value;
			}
		}



		public delegate void StateChangedEventHandler(object sender, BoardStateChangedEventArgs scea);
		private StateChangedEventHandler stateChanged;
		[Browsable(true), Category("SyraRio")]
		public event StateChangedEventHandler StateChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				stateChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				stateChanged -= value;
			}
		}




		protected virtual Point CellCorner(CellPoint boardPoint)
		{
			return CellCorner(boardPoint.X, boardPoint.Y);
		}

		/// <summary>
		/// Example with the defaults: cell (2,5) gives pixel (20*2+10, 20*5+10) = (50,110). If
		/// rotated on 8x8, it first becomes (5,2), giving (110,50).
		/// </summary>
		protected virtual Point CellCorner(int x, int y)
		{
			Point pixel = new Point();

			if (isRotated)
			{
				y = cellsDimentionY - 1 - y;
				x = cellsDimentionX - 1 - x;
			}

			pixel.X = cellWidth * x + allCellsShiftLeft;
			pixel.Y = cellHeight * y + allCellsShiftTop;

			return pixel;
		}


		protected virtual bool IsInCell(Point pixelPoint)
		{
			return IsInCell(pixelPoint.X, pixelPoint.Y);
		}

		/// <summary>
		/// Ranges are half-open: with the defaults x from 10 to 169 is inside and 170 is not.
		/// </summary>
		protected virtual bool IsInCell(int pixelX, int pixelY)
		{
			bool res = true;

			res &= (pixelX >= allCellsShiftLeft);
			res &= (pixelX < allCellsShiftLeft + cellWidth * cellsDimentionX);
			
			res &= (pixelY >= allCellsShiftTop);
			res &= (pixelY < allCellsShiftTop + cellHeight * cellsDimentionY);

			return res;
		}

		protected virtual CellPoint CellCoords(Point pixelPoint)
		{
			return CellCoords(pixelPoint.X, pixelPoint.Y);
		}

		/// <summary>
		/// Integer division: pixel (55,112) gives cell (2,5), or (5,2) when rotated. Division
		/// truncates toward zero, so (-5)/20 gives 0; callers check IsInCell first.
		/// </summary>
		protected virtual CellPoint CellCoords(int pixelX, int pixelY)
		{
			CellPoint point;

			point.X = (pixelX - allCellsShiftLeft) / cellWidth;
			point.Y = (pixelY - allCellsShiftTop) / cellHeight;

			if (isRotated)
			{
				point.Y = cellsDimentionY - 1 - point.Y;
				point.X = cellsDimentionX - 1 - point.X;
			}

			return point;
		}





		protected void prepareFrozenImageAttributes()
		{
			FrozenImageAttributes = new ImageAttributes();

			// The diagonal scales red, green, blue and alpha to 70%, so frozen pieces are drawn
			// darker and partly transparent.
			float[][] ptsArray ={ new float[]{0.7f, 0, 0, 0, 0}, 
							   new float[]{0, 0.7f, 0, 0, 0},
							   new float[]{0, 0, 0.7f, 0, 0},
							   new float[]{0, 0, 0, 0.7f, 0},
							   new float[]{0, 0, 0, 0, 0.7f}};

			ColorMatrix tcm = new ColorMatrix(ptsArray);
			FrozenImageAttributes.SetColorMatrix(tcm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
		}


		protected virtual void updateSkin()
		{
			// Without a usable skin, only a default-size buffer is allocated. drawPrepared stays
			// false and nothing is drawn into it.
			if (skinParser == null || skinParser.Board.imBorder == null)
			{
				// вырожденный случай для облегчения деятельности
				// конструктора. с этим случаем мы можем жить
				context = BufferedGraphicsManager.Current;
				Rectangle sizeBounds = new Rectangle(0, 0, boardWidth, boardHeight);
			
				if (bufferedGraphics != null) bufferedGraphics.Dispose();
				using (Graphics targetGraphics = this.CreateGraphics())
					bufferedGraphics = context.Allocate(targetGraphics, sizeBounds);
			}
			else
			{
				BoardSkinProperties bsp = SkinParser.Board;

				cellHeight = bsp.cellHeight;
				cellWidth = bsp.cellWidth;

				singleCellRect = new Rectangle(0, 0, cellWidth, cellHeight);

				cellsDimentionX = bsp.cellsDimentionX;
				cellsDimentionY = bsp.cellsDimentionY;

				Image imBorder_ = bsp.imBorder;

				boardHeight = imBorder_.Height;
				boardWidth = imBorder_.Width;			

				Image imAllCells_ = bsp.imAllCells;

				allCellsHeight = imAllCells_.Height;
				allCellsWidth = imAllCells_.Width;

				// The cell area is centered in the border: a 200 px border around 160 px of cells
				// gives a 20 px shift.
				allCellsShiftLeft = (boardWidth - allCellsWidth) / 2;
				allCellsShiftTop = (boardHeight - allCellsHeight) / 2;
			
				context = BufferedGraphicsManager.Current;
				Rectangle sizeBounds = new Rectangle(0, 0, boardWidth, boardHeight);
			
				// A new buffer is allocated on every skin change because its size follows the
				// border image; the previous buffer and background are released.
				if (bufferedGraphics != null) bufferedGraphics.Dispose();
				// The old buffer is disposed above before this one is allocated. CreateGraphics
				// gives a target only to match the buffer to, so it is disposed right away.
				using (Graphics targetGraphics = this.CreateGraphics())
					bufferedGraphics = context.Allocate(targetGraphics, sizeBounds);

				if (imEmptyBoard != null) imEmptyBoard.Dispose();
				imEmptyBoard = new Bitmap(boardWidth, boardHeight);
				Graphics g = Graphics.FromImage(imEmptyBoard);

				// RotateBorder may return a new image; it is disposed after composing only if it
				// is not the skin's own image.
				if (isRotated)
				{
					imBorder_ = RotateBorder(imBorder_);
				}

				g.DrawImage(imBorder_, 0, 0);
				g.DrawImage(imAllCells_, allCellsShiftLeft, allCellsShiftTop);
				g.Dispose();
				if (imBorder_ != bsp.imBorder) imBorder_.Dispose();

				imSelectedCell = bsp.imSelectedCell;

				drawPrepared = true;


				DrawBoard();
			}

			// The control always takes the board's pixel size, whichever path ran.
			this.Width = boardWidth;
			this.Height = boardHeight;
		}

		/// <summary>
		/// Returns the same image here; an override may return a new one, which updateSkin then
		/// disposes.
		/// </summary>
		protected virtual Image RotateBorder(Image imBorder)
		{
			return imBorder;
		}



		/// <summary>
		/// The order is layers: the empty board overwrites the whole buffer, the selection overlay
		/// goes under the pieces, and Refresh repaints at once.
		/// </summary>
		public virtual void DrawBoard()
		{
			// empty the board
			DrawEmptyBoard();

			if (boardState != null)
			{
				DrawSelectedCell();

				// redraw all pieces
				DrawPieces();
			}

			Refresh();
		}

		// без возможного перемещения фигуры
		protected virtual void DrawPieces()
		{
			// получим фигуры
			foreach (Piece piece in boardState.aPieces)
			{
				// Every piece in aPieces is drawn with its normal image; the check image for a
				// king is chosen only in DrawPieceOnCell.
				Image imPiece  = SkinParser.Board.getPieceImage(piece); 		
				Point pixel = CellCorner(piece.X, piece.Y);
				Rectangle destRect = new Rectangle(pixel.X, pixel.Y, cellWidth, cellHeight);

				if (piece.IsFrozen)
				{
					bufferedGraphics.Graphics.DrawImage(imPiece, destRect, 
						singleCellRect.Left, singleCellRect.Top, singleCellRect.Width, singleCellRect.Height,
						GraphicsUnit.Pixel, FrozenImageAttributes);
				}
				else
				{
					bufferedGraphics.Graphics.DrawImage(imPiece, destRect, singleCellRect, GraphicsUnit.Pixel);
				}
			}
		}

		protected virtual void DrawEmptyBoard()
		{
			Rectangle destRect = new Rectangle(0, 0, boardWidth, boardHeight);
			Rectangle srcRect = destRect;
			bufferedGraphics.Graphics.DrawImage(imEmptyBoard, destRect, srcRect, GraphicsUnit.Pixel);
		}

		protected void DrawSelectedCell()
		{
			// теперь выделим клетку, если есть выделенная клетка
			if (IsCellSelected)
			{
				Point pixel = CellCorner(cellSelected);
				Rectangle destRect = new Rectangle(pixel.X, pixel.Y, cellWidth, cellHeight);

				bufferedGraphics.Graphics.DrawImage(imSelectedCell, destRect, singleCellRect, GraphicsUnit.Pixel);
			}
		}

		protected void DrawEmptyCell(CellPoint cellCoord)
		{
			DrawEmptyCell(cellCoord, false);
		}

		/// <summary>
		/// The selection overlay is drawn only if this cell equals cellSelected. deselectCell
		/// clears the marker before calling here, so the old cell gets a plain background.
		/// </summary>
		protected void DrawEmptyCell(CellPoint cellCoord, bool bInvalidate)
		{
			Point pixel = CellCorner(cellCoord.X, cellCoord.Y);
			Rectangle destRect = new Rectangle(pixel.X, pixel.Y, cellWidth, cellHeight);
			Rectangle srcRect = destRect;

			bufferedGraphics.Graphics.DrawImage(imEmptyBoard, destRect, srcRect, GraphicsUnit.Pixel);
			
			// теперь выделим клетку, если есть выделенная клетка
			if (cellCoord == cellSelected)
			{
				srcRect = new Rectangle(0, 0, cellWidth, cellHeight);

				bufferedGraphics.Graphics.DrawImage(imSelectedCell, destRect, srcRect, GraphicsUnit.Pixel);
			}


			if (bInvalidate) Invalidate(destRect);
		}

		protected void DrawHighLightedCell(CellPoint cellCoord)
		{
			DrawHighLightedCell(cellCoord, false);
		}

		protected void DrawHighLightedCell(CellPoint cellCoord, bool bInvalidate)
		{
			Point pixel = CellCorner(cellCoord.X, cellCoord.Y);
			Rectangle destRect = new Rectangle(pixel.X, pixel.Y, cellWidth, cellHeight);
			Rectangle srcRect = new Rectangle(0, 0, cellWidth, cellHeight);

			
			// Even coordinate sums use the White image: (0,0) gives White and (0,1) gives Black.
			// The background comes from SkinParser.Reserve, not from the empty board.
			bool drawWhite = (cellCoord.X + cellCoord.Y) % 2 == 0;

			Image imM = (drawWhite ? 
				SkinParser.Reserve.imHighlitedCell(PieceColor.White) :
				SkinParser.Reserve.imHighlitedCell(PieceColor.Black));

			bufferedGraphics.Graphics.DrawImage(imM, destRect, srcRect, GraphicsUnit.Pixel);

			if (bInvalidate) Invalidate(destRect);
		}



		protected void DrawPieceOnCell(CellPoint cellCoord)
		{
			DrawPieceOnCell(cellCoord, false);
		}

		/// <summary>
		/// An empty cell (null or PieceType.None) draws and invalidates nothing. A king under check
		/// gets the attacked-king image of its color in place of its normal image.
		/// </summary>
		protected void DrawPieceOnCell(CellPoint cellCoord, bool bInvalidate)
		{
			Point pixel = CellCorner(cellCoord.X, cellCoord.Y);
			Rectangle destRect = new Rectangle(pixel.X, pixel.Y, cellWidth, cellHeight);
			Rectangle srcRect = new Rectangle(0, 0, cellWidth, cellHeight);

			Piece piece = boardState.PieceAt(cellCoord);

			if (piece != null)
			{
				if (piece.pieceType != PieceType.None)
				{
					Image imPiece = SkinParser.Board.getPieceImage(piece);

					if (piece.pieceType == PieceType.King)
					{
						King king = (King)piece;
						if (king.IsUponCheck)
						{
							switch (piece.color)
							{
								case PieceColor.White:
									imPiece = SkinParser.Board.attackedKingWhite;
									break;
								case PieceColor.Black:
									imPiece = SkinParser.Board.attackedKingBlack;
									break;
							}
						}
					}


					if (piece.IsFrozen)
					{
						bufferedGraphics.Graphics.DrawImage(imPiece, destRect, 
							srcRect.Left, srcRect.Top, srcRect.Width, srcRect.Height,
							GraphicsUnit.Pixel, FrozenImageAttributes);
					}
					else
					{
						bufferedGraphics.Graphics.DrawImage(imPiece, destRect, srcRect, GraphicsUnit.Pixel);
					}


					if (bInvalidate) Invalidate(destRect);
				}
			}
		}

		protected void InvalidateCell(CellPoint cellCoord)
		{
			Point pixel = CellCorner(cellCoord.X, cellCoord.Y);
			Rectangle destRect = new Rectangle(pixel.X, pixel.Y, cellWidth, cellHeight);

			Invalidate(destRect);
		}

		/// <summary>
		/// The old cell is cleared before the piece is drawn on the new one; Update then paints
		/// both invalidated cells at once.
		/// </summary>
		protected void DrawMovePiece(Piece piece, CellPoint oldCoords, CellPoint newCoords)
		{
			DrawEmptyCell(oldCoords);
			InvalidateCell(oldCoords);

			DrawPieceOnCell(newCoords);
			InvalidateCell(newCoords);
			
			Update();
		}



		/// <summary>
		/// Renders the whole buffer. updateSkin allocates it from the constructor on either path.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);

			bufferedGraphics.Render(pe.Graphics);
		}





		protected void setCurOverPiece()
		{
			Cursor = SkinParser.curOverPiece;
		}

		protected void setCurHandedPiece()
		{
			Cursor = SkinParser.curHandedPiece;
		}



		/// <summary>
		/// Returns true only for an occupied cell, which also switches the cursor to the dragging
		/// cursor. The old selection is cleared before the new one is stored, so the old cell is
		/// redrawn without the overlay. If boardState is null, nothing changes and false is
		/// returned.
		/// </summary>
		protected bool selectCell(CellPoint cellCoords)
		{
			bool drag = false;

			if (boardState != null)
			{
				if (boardState.isCellOccupied(cellCoords))
				{
					drag = true;
					setCurHandedPiece();
				}



				// сбросим старую выделенную клетку если она есть
				deselectCell();

				// установим новую выделенную клетку
				cellSelected = cellCoords;

				// выберем цвет фона выделенный
				DrawEmptyCell(cellCoords);
				// нарисуем на выделенной клетке фигуру
				DrawPieceOnCell(cellCoords);
				// отобразим результат
				InvalidateCell(cellCoords);
				Update();
			}

			return drag;
		}

        public void deselectCell()
		{
			// сбросим старую выделенную клетку если она есть
			CellPoint cellCoords = cellSelected;
			// The old coordinates and state are kept first because the marker is cleared before
			// the redraw.
			bool wasSelected = IsCellSelected;
			cellSelected.X = -1;
			
			if (wasSelected)
			{
				DrawEmptyCell(cellCoords);
				// нарисуем на клетке фигуру
				DrawPieceOnCell(cellCoords);
				// отобразим результат
				InvalidateCell(cellCoords);
				Update();
			}
		}

		protected void highlightCell(CellPoint cellCoords)
		{
			if (boardState != null)
			{
				// Highlighting the cell that is already highlighted does nothing, which avoids a
				// redraw on every repeated call.
				if (cellCoords != cellHighlighted)
				{
					// сбросим старую подсвеченную клетку если она есть
					dehighlightCell();

					// установим новую подсвеченную клетку
					cellHighlighted = cellCoords;

					DrawHighLightedCell(cellCoords);
					// нарисуем на клетке фигуру
					DrawPieceOnCell(cellCoords);
					// отобразим результат
					InvalidateCell(cellCoords);
					Update();
				}
			}
		}

		public void dehighlightCell()
		{
			// сбросим старую подсвеченную клетку если она есть
			CellPoint cellCoords = cellHighlighted;
			bool wasHighlighted = IsCellHighlighted;
			cellHighlighted.X = -1;
			
			if (wasHighlighted)
			{
				DrawEmptyCell(cellCoords);
				// нарисуем на клетке фигуру
				DrawPieceOnCell(cellCoords);
				// отобразим результат
				InvalidateCell(cellCoords);
				Update();
			}
		}



		/// <summary>
		/// DoDragDrop carries the Piece object itself as the drag data, with Move as the only
		/// allowed effect.
		/// </summary>
		private void BoardControl_PieceDragEvent(object sender, PieceDragEventArgs pde)
		{
			DoDragDrop(pde.draggedPiece, DragDropEffects.Move);
		}


		/// <summary>
		/// A drag leaving the control removes the drop-target highlight.
		/// </summary>
		private void BoardControl_DragLeave(object sender, EventArgs e)
		{
			dehighlightCell();
		}

		private void BoardControl_Leave(object sender, EventArgs e)
		{
			deselectCell();
		}





		/// <summary>
		/// Raises StateChanged only when at least one handler is attached; the sender is passed
		/// through as given.
		/// </summary>
		protected void StateChanged_(object sender, BoardStateChangedEventArgs scea)
		{
			if (stateChanged != null)
				stateChanged(sender, scea);
		}

		protected void PieceDragEvent_(object sender, PieceDragEventArgs pde)
		{
			if (pieceDragEvent != null)
				pieceDragEvent(sender, pde);
		}




		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			// The buffer and the composed empty board belong to this control, so they are released
			// here. Skin images such as imSelectedCell are not.
			if( disposing )
			{
				if (bufferedGraphics != null) bufferedGraphics.Dispose();
				if (imEmptyBoard != null) imEmptyBoard.Dispose();
			}
			base.Dispose( disposing );
		}





		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемая переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private SkinParser skinParser1;


		/// <summary> 
		/// Обязательный метод для поддержки конструктора - не изменяйте 
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.skinParser1 = new SyraRio.Tools.SkinParser(this.components);
			this.SuspendLayout();
			// 
			// BoardControl
			// 
			this.AllowDrop = true;
			this.ResumeLayout(false);

		}

		#endregion

	}
}

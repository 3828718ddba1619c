/*
 * Prepares the cell size and images used to draw a reserve area 8 cells long and 2 wide, as a
 * horizontal strip plus a vertical copy rotated by 90 degrees. fillFrom first takes the board's
 * cell size and cell images and makes its own copies of the board's piece images.
 * parseReserveParameters can then replace the cell size from the skin's cells element, and
 * parseReserveImages loads or composes the strips from the skin XML held in ReserveNode.
 * alignPieceImagesSize scales the piece images and the selected-cell image to the current cell
 * size, so it depends on that size already being set.
 */
using System;

using System.Drawing;
using System.Xml;

using SyraRio.Common;
using SyraRio.Model;

namespace SyraRio.Tools
{
	public class ReserveSkinProperties
	{
		SkinParser skinParser;

		Image _imWhiteCell;
		Image _imBlackCell;
		Image _imSelectedCell;
		Image f_imHighlitedCell_White;
		Image f_imHighlitedCell_Black;

		int _cellWidth;
		int _cellHeight;

		Image _imBorder_Horizontal;
		Image _imBorder_Vertical;

		Image _imAllCells_Horizontal;
		Image _imAllCells_Vertical;

		Image[] f_blackPieceImages;
		Image[] f_whitePieceImages;

		/// <summary>
		/// These two counts set the size of the strip composed from single cells in
		/// parseReserveImages.
		/// </summary>
		private byte _cellsDimentionLength = 8;
		private byte _cellsDimentionWidth = 2;

		public Image imBorder(ReserveOrientation orient)
		{
			if (orient == ReserveOrientation.Horizontal)
				return _imBorder_Horizontal;
			else
				return _imBorder_Vertical;
		}

		public Image imAllCells(ReserveOrientation orient)
		{
			if (orient == ReserveOrientation.Horizontal)
				return _imAllCells_Horizontal;
			else
				return _imAllCells_Vertical;
		}

		/// <summary>
		/// Any color other than Black gives the white highlight image.
		/// </summary>
		public Image imHighlitedCell(PieceColor cellColor)
		{
			Image im = f_imHighlitedCell_White;
			if (cellColor == PieceColor.Black) im = f_imHighlitedCell_Black;
			return im;
		}

		/// <summary>
		/// Must be assigned before either parse method runs, since both query it with the skin
		/// parser's namespace manager.
		/// </summary>
		XmlNode _reserveNode;
		/// <summary> Xml node which contain information about reserve parameters
        /// defined in skin file </summary>
        public XmlNode ReserveNode { set { _reserveNode = value; } }
		public Image imWhiteCell { get { return _imWhiteCell; } }
		public Image imBlackCell { get { return _imBlackCell; } }
		public Image imSelectedCell { get { return _imSelectedCell; } }

		public byte cellsDimentionLength
		{
			get
			{
				return _cellsDimentionLength;
			}
		}
		public byte cellsDimentionWidth
		{
			get
			{
				return _cellsDimentionWidth;
			}
		}

		public int cellWidth { get { return _cellWidth; } }
		public int cellHeight { get { return _cellHeight;} }

		#region Construction and initialization
		public ReserveSkinProperties(SkinParser skinParser)
		{
			this.skinParser = skinParser;
			// Seven slots per color, indexed by the integer value of PieceType in getPieceImage.
			f_blackPieceImages = new Image[7];
			f_whitePieceImages = new Image[7];
		}
		/// <summary>
		/// Every image field must have been set before this runs, because only the piece arrays are
		/// checked for null. Images still shared with the board, as fillFrom took them, are left
		/// for the board to dispose.
		/// </summary>
		~ReserveSkinProperties()
		{
			BoardSkinProperties board = skinParser.Board;
			if (_imWhiteCell != board.imWhiteCell) _imWhiteCell.Dispose();
			if (_imBlackCell != board.imBlackCell) _imBlackCell.Dispose();
			if (_imSelectedCell != board.imSelectedCell) _imSelectedCell.Dispose();
			if (f_imHighlitedCell_White != board.imHighlitedCell(PieceColor.White)) f_imHighlitedCell_White.Dispose();
			if (f_imHighlitedCell_Black != board.imHighlitedCell(PieceColor.Black)) f_imHighlitedCell_Black.Dispose();

			_imBorder_Horizontal.Dispose();
			_imBorder_Vertical.Dispose();

			_imAllCells_Horizontal.Dispose();
			_imAllCells_Vertical.Dispose();

			foreach (Image im in f_blackPieceImages)
				if (im != null) im.Dispose();
			foreach (Image im in f_whitePieceImages)
				if (im != null) im.Dispose();
		}

		/// <summary>
		/// Records which orientations the skin supplied, so the missing one can be produced by
		/// rotation.
		/// </summary>
		struct OrientationFound
		{
			public bool vertical;
			public bool horizontal;
		}

		/// <summary>
		/// Cell images are shared with the board rather than copied, while piece images are copied
		/// into new Bitmaps so alignPieceImagesSizes can dispose replaced ones without affecting
		/// the board's.
		/// </summary>
		internal void fillFrom(BoardSkinProperties _board)
		{
			_cellHeight = _board.cellHeight;
			_cellWidth = _board.cellWidth;

			_imBlackCell = _board.imBlackCell;
			_imWhiteCell = _board.imWhiteCell;
			_imSelectedCell = _board.imSelectedCell;
			f_imHighlitedCell_White = _board.imHighlitedCell(PieceColor.White);
			f_imHighlitedCell_Black = _board.imHighlitedCell(PieceColor.Black);

			int count = _board.blackPieceImages.Length;
			for (int i = 0; i < count; ++i)
			{
				if (_board.blackPieceImages[i] != null)
				{
					f_blackPieceImages[i] = new Bitmap(_board.blackPieceImages[i]);
				}
			}

			count = _board.whitePieceImages.Length;
			for (int i = 0; i < count; ++i)
			{
				if (_board.whitePieceImages[i] != null)
				{
					f_whitePieceImages[i] = new Bitmap(_board.whitePieceImages[i]);
				}
			}
		}

		#endregion

		/// <summary>
		/// A non-numeric size throws, and a missing attribute throws on the null result of
		/// GetNamedItem.
		/// </summary>
		public void parseReserveParameters()
		{
			string sValue;
			XmlNode node = _reserveNode.SelectSingleNode("s:cells", skinParser.nsmgr);
			sValue = node.Attributes.GetNamedItem("cellWidth").Value;
			_cellWidth = Convert.ToInt32(sValue);
			sValue = node.Attributes.GetNamedItem("cellHeight").Value;
			_cellHeight = Convert.ToInt32(sValue);
		}

		public void parseReserveImages()
		{
			// Uses the same cells element as parseReserveParameters; each of its s:all children
			// may supply a whole strip.
			XmlNode allNode = _reserveNode.SelectSingleNode("s:cells", skinParser.nsmgr);
			XmlNodeList list = allNode.SelectNodes("s:all", skinParser.nsmgr);

			OrientationFound
				OF;
			OF.horizontal = false;
			OF.vertical = false;
			//--- three possible situations:
			//
			//	1) skin provide horizontal and vertical images
			//	2) skin provide one of them
			//	3) skin doesn't provide any image
			//
			//  in 1) and 2) we use given images for appropriate side
			//  in 3) we construct images from white and black separately
			//
			foreach (XmlNode node in list)
			{
				XmlNode attr;
				string orient;
				// A missing or unrecognised orientation counts as horizontal.
				ReserveOrientation reserveOrientation = ReserveOrientation.Horizontal;
				attr = node.Attributes.GetNamedItem("orientation");
				if (attr != null)
				{
					orient = attr.Value;
					switch (orient)
					{
						case "horizontal": reserveOrientation = ReserveOrientation.Horizontal; break;
						case "vertical": reserveOrientation = ReserveOrientation.Vertical; break;
					}
				}
				string src = skinParser.getImageSrc("self::s:*", node);
				if (src != null)
					switch (reserveOrientation)
					{
						case ReserveOrientation.Horizontal:
							// Only the first image found for each orientation is used; later ones
							// are ignored.
							if (!OF.horizontal)
							{
								_imAllCells_Horizontal = new Bitmap(src, true);
								OF.horizontal = true;
							}
							break;
						case ReserveOrientation.Vertical:
							if (!OF.vertical)
							{
								_imAllCells_Vertical = new Bitmap(src, true);
								OF.vertical = true;
							}
							break;
					}
			}

			// When only one orientation was supplied, the other is produced as its 90 degree
			// rotation.
			if (OF.vertical || OF.horizontal)
			{
				if (!OF.vertical)
					_imAllCells_Vertical = rotateImage(_imAllCells_Horizontal);
				else if (!OF.horizontal)
					_imAllCells_Horizontal = rotateImage(_imAllCells_Vertical);
			}
			if (!OF.vertical && !OF.horizontal)
			{
				string src;
				src = skinParser.getImageSrc("s:white", allNode);
				if (src != null) _imWhiteCell = new Bitmap(src);
				src = skinParser.getImageSrc("s:black", allNode);
				if (src != null) _imBlackCell = new Bitmap(src);

				// Example: 40 by 40 cells give a 320 by 80 horizontal strip and an 80 by 320
				// vertical copy. Cell (x, y) is white when x + y is even, so the top-left cell is
				// white.
				Image im = new Bitmap(_cellsDimentionLength * _cellWidth, _cellsDimentionWidth * _cellHeight);
				Graphics g = Graphics.FromImage(im);
				bool white;

				for (int x = 0; x < _cellsDimentionLength; ++x)
				for (int y = 0; y < _cellsDimentionWidth; ++y)
				{
					white = (x + y) % 2 == 0;
					Image cell;
					if (white) cell = _imWhiteCell;
					else cell = _imBlackCell;
					g.DrawImage(cell, x * _cellWidth, y * _cellHeight);
				}
				g.Dispose();
				_imAllCells_Horizontal = im;
				_imAllCells_Vertical = rotateImage(_imAllCells_Horizontal);
			}
			else
			{
				// With a supplied strip, the white cell is cut from its first cell-sized square
				// and the black cell from the square to its right, replacing the cell images
				// shared with the board.
				_imWhiteCell = new Bitmap(_cellWidth, _cellHeight);
				Graphics g = Graphics.FromImage(_imWhiteCell);
				Rectangle src = new Rectangle(0, 0, _cellWidth, _cellHeight);
				Rectangle dst = new Rectangle(0, 0, _cellWidth, _cellHeight);
				g.DrawImage(_imAllCells_Horizontal, dst, src, GraphicsUnit.Pixel);
				g.Dispose();

				_imBlackCell = new Bitmap(_cellWidth, _cellHeight);
				g = Graphics.FromImage(_imBlackCell);
				src = new Rectangle(_cellWidth, 0, _cellWidth, _cellHeight);
				g.DrawImage(_imAllCells_Horizontal, dst, src, GraphicsUnit.Pixel);
				g.Dispose();
			}

			string src2 = skinParser.getImageSrc("s:border", _reserveNode);
			// The border is a blank bitmap the size of the horizontal strip, with the vertical
			// border rotated from it.
			_imBorder_Horizontal = new Bitmap(_imAllCells_Horizontal.Width, _imAllCells_Horizontal.Height);
			_imBorder_Vertical = rotateImage(_imBorder_Horizontal);
		}

		public void alignPieceImagesSize()
		{
			alignPieceImagesSizes(f_blackPieceImages);
			alignPieceImagesSizes(f_whitePieceImages);
			// The previous selected-cell image is not disposed here, because after fillFrom it is
			// the board's instance.
			_imSelectedCell = alignImage(_imSelectedCell);
		}

		private void alignPieceImagesSizes(Image[] imageArray)
		{
			int count = imageArray.Length;
			for (int i = 0; i < count; ++i)
			{
				Image im = imageArray[i];
				if (im != null) imageArray[i] = alignImage(im);
				// The replaced image is this object's own copy from fillFrom.
				if (im != null && imageArray[i] != im) im.Dispose();
			}
		}
		/// <summary>
		/// Returns the same instance when the size already matches, otherwise a new scaled Bitmap;
		/// callers compare references to tell which happened.
		/// </summary>
		private Image alignImage(Image im)
		{
			if (im.Width != _cellWidth || im.Height!= _cellHeight)
			{
				return new Bitmap(im, _cellWidth, _cellHeight);
			}
			else return im;
		}

		/// <summary>
		/// Colors other than Black use the white array; a slot the board did not fill returns null.
		/// </summary>
		public Image getPieceImage(Piece piece)
		{
			Image im;
			switch (piece.color)
			{
				case PieceColor.Black:
					im = f_blackPieceImages[(int)piece.pieceType];
					break;
				case PieceColor.White:
				default:
					im = f_whitePieceImages[(int)piece.pieceType];
					break;
			}
			return im;
		}

		/// <summary>
		/// Rotates a copy, so the source image is left unchanged; Rotate90FlipNone turns the image
		/// clockwise and swaps its width and height.
		/// </summary>
		private Image rotateImage(Image image)
		{
			Image imOut = new Bitmap(image);
			imOut.RotateFlip(RotateFlipType.Rotate90FlipNone);
			return imOut;
		}

	}

}

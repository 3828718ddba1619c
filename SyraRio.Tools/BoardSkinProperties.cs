/*
 * Holds the board's appearance read from a skin XML document: grid and cell sizes, a composite
 * board image, cell, highlight, selection, border and checked-king images, and piece images per
 * colour. A SkinParser sets startingNode to the board element, then must call
 * parseBorderParameters before parseBorderImages, because building the composite board uses the
 * grid and cell sizes. Image paths are resolved by the parser's getImageSrc relative to the board
 * element. Painting code reads the images through getPieceImage, imHighlitedCell and the public
 * fields.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using SyraRio.Common;
using SyraRio.Model;



namespace SyraRio.Tools
{
	public class BoardSkinProperties
	{
		
		#region private fields
		/// <summary>
		/// Shared with the owning parser; it supplies the namespace manager for XPath queries and
		/// turns src attributes into file paths.
		/// </summary>
		private  SkinParser skinParser;
		
		/// <summary>
		/// The skin's board element. Every relative XPath here, such as "s:chessCells" or
		/// "../s:pieces", is evaluated from it, so it must be set before any parse method runs.
		/// </summary>
		private XmlNode _startingNode;

		private Image f_imHighlitedCell_White;
		private Image f_imHighlitedCell_Black;
		
		public Image imWhiteCell;
		public Image imBlackCell;
		public Image imAllCells;
		public Image imBorder;
		public Image imSelectedCell;
        
		
		/// <summary>
		/// Grid size in cells. Because these are bytes, a value above 255 in the skin makes
		/// Convert.ToByte throw OverflowException.
		/// </summary>
		public Byte cellsDimentionX;
		public Byte cellsDimentionY;
		public int cellWidth;
		public int cellHeight;
		#endregion
        public Image attackedKingWhite;
        public Image attackedKingBlack;
        
        /// <summary>
        /// Indexed by the numeric PieceType value; a slot whose piece the skin does not list stays
        /// null.
        /// </summary>
        public Image[] blackPieceImages;
		public Image[] whitePieceImages;
        #region public properties
        /// <summary>
        /// Black gets the black highlight; White and any other colour get the white one. Either can
        /// be null if the skin gave no matching highlightedCell.
        /// </summary>
        public Image imHighlitedCell(PieceColor cellColor) { return cellColor == PieceColor.Black ? f_imHighlitedCell_Black : f_imHighlitedCell_White; }

        public Image imHighlitedCell_White{ set{ f_imHighlitedCell_White = value; } }
        public Image imHighlitedCell_Black { set { f_imHighlitedCell_Black = value; } }

        public XmlNode startingNode { set { _startingNode = value; } }
        #endregion
		
        #region Construction\Destruction
        public BoardSkinProperties(SkinParser skinParser)
		{
			this.skinParser = skinParser;

			// There are 7 slots indexed by the PieceType value. The skin's Bishop image goes to
			// slot 6 (BishopWhite), and getPieceImage sends BishopBlack there too.
			blackPieceImages = new Image[7];
			whitePieceImages = new Image[7];
		}
		
		~BoardSkinProperties()
		{
			// An image that was never loaded is skipped. The shared "all" highlight bitmap is
			// disposed twice, which Dispose allows.
			if (f_imHighlitedCell_White != null) f_imHighlitedCell_White.Dispose();     if (f_imHighlitedCell_Black != null) f_imHighlitedCell_Black.Dispose();

			if (imWhiteCell != null) imWhiteCell.Dispose();
			if (imBlackCell != null) imBlackCell.Dispose();
			if (imAllCells != null) imAllCells.Dispose();
			if (imBorder != null) imBorder.Dispose();
			if (imSelectedCell != null) imSelectedCell.Dispose();
            if (attackedKingBlack != null) attackedKingBlack.Dispose();
            if (attackedKingWhite != null) attackedKingWhite.Dispose();
            foreach (Image ima in blackPieceImages)
            {
                if (ima != null) ima.Dispose();
            }
            foreach (Image ima in whitePieceImages)
            {
                if (ima != null) ima.Dispose();
            }
		}
        #endregion

        #region methods
        /// <summary>
		/// Called from BoardFrame and PlayerReserve when OnPaint.
		/// </summary>
		/// <param name="piece"></param>
		public Image getPieceImage(Piece piece)
		{
			Image im;
			
			int type = (int)piece.pieceType;
			// BishopBlack is forced to index 6, the slot it shares with BishopWhite. Other types index the
			// arrays by their numeric value, so that value must be below 7.
			if(piece.pieceType == PieceType.BishopBlack) type=(int)PieceType.BishopWhite;
			
			switch (piece.color )
			{
				case PieceColor.White:
					im = whitePieceImages[type]; 
					break;
				case PieceColor.Black:
					im = blackPieceImages[type]; 
					break;
				default:
					im = whitePieceImages[type]; 
					break;
			}
			
			return im;
		}
				
		/// <summary>
		/// Called once from SkinParser : there is a point of the skin's file, where we can start to take border parameters
		/// </summary>
		internal void parseBorderParameters()
		{
			// Grid size comes from attributes of the board element, cell size from its chessCells
			// child. A missing attribute or child makes the lookup throw, and a non-numeric value
			// makes Convert throw FormatException.
			XmlNode bkLocationNode = _startingNode;
			string xVal = bkLocationNode.Attributes.GetNamedItem("cellsDimentionX").Value;
			cellsDimentionX = Convert.ToByte( xVal );
			xVal = bkLocationNode.Attributes.GetNamedItem("cellsDimentionY").Value;
			cellsDimentionY = Convert.ToByte( xVal  );

			XmlNode chessCells = _startingNode.SelectSingleNode("s:chessCells",skinParser.nsmgr);
			xVal = chessCells.Attributes.GetNamedItem("cellWidth").Value;
			cellWidth = Convert.ToInt32( xVal );
			xVal = chessCells.Attributes.GetNamedItem("cellHeight").Value;
			cellHeight = Convert.ToInt32( xVal );
		}
		
		/// <summary>
		/// Called once from SkinParser : there is a point of the skin's file, where we can start to take border images
		/// </summary>
		internal void parseBorderImages()
		{
			parseForPieceImages(PieceColor.White , whitePieceImages);
			parseForPieceImages(PieceColor.Black , blackPieceImages);


			//border and other imageSources
			string imSrc;
			// The selectedCell element is required: without it getImageSrc returns null and the
			// Bitmap constructor fails.
			imSrc = skinParser.getImageSrc("s:selectedCell" , _startingNode);
			imSelectedCell = new Bitmap(imSrc, true);

            XmlNodeList highlightedCells = _startingNode.SelectNodes("s:highlightedCell", skinParser.nsmgr);

            // Elements are handled in document order, and a later one replaces an earlier one's
            // slot. For example, an uncoloured element followed by cellColor="black" leaves white
            // with the shared bitmap and black with its own. An unrecognised cellColor value is
            // ignored.
            foreach (XmlNode node in highlightedCells)
            {
                XmlNode attr = node.Attributes.GetNamedItem("cellColor");
                string colorVal = "all";


                if (attr != null)
                {
                    colorVal = attr.Value;
                }

                imSrc = skinParser.getImageSrc("self::s:*", node);
                switch (colorVal)
                {
                    case "black":
                        f_imHighlitedCell_Black = new Bitmap(imSrc, true);
                        break;
                    case "white":
                        f_imHighlitedCell_White = new Bitmap(imSrc, true);
                        break;
                    case "all":
                        Image IM = new Bitmap(imSrc, true);
                        f_imHighlitedCell_White = IM;
                        f_imHighlitedCell_Black = IM;
                        break;
                    default:
                        break;
                }
            }

			// Needs cellsDimentionX/Y and cellWidth/Height, so parseBorderParameters must already
			// have run.
			createBoardCellsImage();
			
            imSrc = skinParser.getImageSrc("s:border" , _startingNode);
			imBorder = new Bitmap(imSrc, true);

            imSrc = skinParser.getImageSrc("../s:pieces/s:white/s:KingChecked", _startingNode);
            attackedKingWhite = new Bitmap(imSrc, true);

            imSrc = skinParser.getImageSrc("../s:pieces/s:black/s:KingChecked", _startingNode);
            attackedKingBlack = new Bitmap(imSrc, true);
		}
		
		/// <summary>
		/// Builds imAllCells, imWhiteCell and imBlackCell. If chessCells yields an image path, that
		/// file is the whole board, and the two cell images are cut from its first two top-row
		/// cells. Otherwise the white and black cell images are tiled into a new bitmap the size of
		/// the grid.
		/// </summary>
		private void createBoardCellsImage()
		{
			string imSrc;

			imSrc = skinParser.getImageSrc("s:border" , _startingNode);
			Image border = new Bitmap(imSrc, true);

			XmlNode cellsAppearance = _startingNode.SelectSingleNode("s:chessCells",skinParser.nsmgr);

			Image borderCells = null;
            imSrc = skinParser.getImageSrc("self::s:*", cellsAppearance);
            if (imSrc != null)
                borderCells = new Bitmap(imSrc, true);
			
			
			if(borderCells==null )
			{
				// Sized to the full grid: 8 by 8 cells of 50 by 50 pixels give a 400 by 400
				// bitmap.
				borderCells = new Bitmap( cellsDimentionX * cellWidth ,  cellsDimentionY * cellHeight);
				
				imSrc = skinParser.getImageSrc("s:white" , cellsAppearance);
				imWhiteCell = new Bitmap(imSrc);

				imSrc = skinParser.getImageSrc("s:black" , cellsAppearance);
				imBlackCell = new Bitmap(imSrc);

				Graphics g2 ;
				{
					g2 = Graphics.FromImage(borderCells);
					
					for(int i=0;i<cellsDimentionX;i++)
					{
						for(int j=0;j<cellsDimentionY;j++)
						{
							// i is the column and j the row. Even i+j is white, so cell (0,0) is
							// white, (1,0) is black and (1,1) is white again, which gives a
							// chequered pattern.
							bool boolIsWhiteCell = ((i+j)%2==0);
							Image imWOB;
							if(boolIsWhiteCell)
							{
								imWOB = imWhiteCell;
							}else{
								imWOB = imBlackCell;
							}
							g2.DrawImage(imWOB, i*cellWidth , j*cellHeight);
							
							
						}
					}
					g2.Dispose();
				}
			}else{
				imWhiteCell = new Bitmap(cellWidth, cellHeight);
				Graphics g2 = Graphics.FromImage(imWhiteCell);

				Rectangle src =  new Rectangle(0,0,cellWidth,cellHeight);
				Rectangle dest  =  new Rectangle(0,0,cellWidth,cellHeight);
				g2.DrawImage(borderCells, dest , src , GraphicsUnit.Pixel);
				g2.Dispose();
				
				imBlackCell = new Bitmap(cellWidth, cellHeight);
				g2 = Graphics.FromImage(imBlackCell);
				// The second cell of the top row becomes the black image; with 50-pixel cells the
				// source rectangle starts at x=50.
				src =  new Rectangle(cellWidth,0,cellWidth,cellHeight);
				g2.DrawImage(borderCells, dest , src , GraphicsUnit.Pixel);
				g2.Dispose();
			}
			
			imAllCells = borderCells;
			border.Dispose();
		}

		
		/// <summary>
		/// Called once from SkinParser when need to create array of white or black piece images in the skin file (only 6 in the file 1n)
		/// </summary>
		/// <param name="imageArray">Can be whitePieceImages or black</param>
		private void parseForPieceImages(PieceColor pieceColor, Image[] imageArray)
		{

			// Fills imageArray from the child elements of ../s:pieces/s:white or s:black. Element
			// names map to PieceType, with Bishop going to the BishopWhite slot. Names not listed,
			// such as KingChecked, leave pt at None and are skipped. A slot is written only when a
			// path comes back, so an omitted piece leaves its slot null.
			XmlNode pcNode = _startingNode.SelectSingleNode("../s:pieces",skinParser.nsmgr);

			String color;
			
			switch (pieceColor)
			{
				case PieceColor.White:
					color = "s:white";
					break;
				case PieceColor.Black:
					color = "s:black";
					break;
				default:
					color = "s:white";
					break;
			}
			
			XmlNode pieceNode = pcNode.SelectSingleNode(color,skinParser.nsmgr);
			
			XmlNodeList pieceNodeList = pieceNode.SelectNodes("s:*",skinParser.nsmgr);
			
			string imSrc;
			
			foreach (XmlNode pieceN in pieceNodeList)
			{
				
				PieceType pt = PieceType.None;

				// Name includes any namespace prefix, so these cases match only elements written
				// without one, as in a skin file that uses a default namespace.
				switch(pieceN.Name){
					case "Pawn":
						pt = PieceType.Pawn;
						break;
					case "King":
						pt = PieceType.King;
						break;
					case "Queen":
						pt = PieceType.Queen;
						break;
					case "Rook":
						pt = PieceType.Rook;
						break;
					case "Knight":
						pt = PieceType.Knight;
						break;
					case "Bishop":
						pt = PieceType.BishopWhite;
						break;
				}
				
				if(pt != PieceType.None)
				{
					imSrc = skinParser.getImageSrc("self::s:*", pieceN);
                    if (imSrc != null)
                    {
                        Bitmap im = new Bitmap(imSrc, true);
                        imageArray[(int)pt] = im;
                    }
				}
				
				
			}
		}
		#endregion
	}
}

/*
 * Locates the skin files and loads a skin XML document into the images, sizes and cursors the
 * board and reserve views draw with. SkinLocationHandler resolves the skins folder, the XSD schema
 * and the default skin once, in its static constructor. It tries per-user application data for
 * network-deployed runs, or the startup folder otherwise, and then a fixed fallback directory.
 * SkinParser's constructor loads the schema, reads and validates the default skin, builds an "s"
 * namespace manager and reads baseDir. It then fills BoardSkinProperties before
 * ReserveSkinProperties and loads the cursors.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.ComponentModel;
using SyraRio.Model;
using SyraRio.Common;



namespace SyraRio.Tools
{
	internal static class  SkinLocationHandler
	{
        /// <summary>
        /// Fixed fallback directory, tried only when the location under the application's own
        /// folder is missing.
        /// </summary>
        private const string path = @"D:\Persones\DevUser\Programs\SyraRio\SyraRio2\SyraRio\bin\Debug";
        private static string skinFolderPath;
        private static string skinXSDPath;
        private static string skinDefaultPath;

		/// <summary>
		/// Runs once, at first use of any member. An exception thrown here surfaces as
		/// TypeInitializationException and leaves the class unusable for the rest of the process.
		/// </summary>
		static SkinLocationHandler()
		{
			SetSkinFolderPath();
			SetSkinXSDPath();
			SetSkinDefaultPath();
		}
		
		
     	private static void SetSkinFolderPath()
     	{

            // True for network-deployed installs, whose files sit under per-user application data
            // rather than the startup folder.
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                skinFolderPath = Application.LocalUserAppDataPath + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.SkinFolderRelPath;
            }
            else
            {
                skinFolderPath = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.SkinFolderRelPath;
            }


            if (!Directory.Exists(skinFolderPath))
            {
                skinFolderPath = path + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.SkinFolderRelPath;
            }
            if (!Directory.Exists(skinFolderPath))
            {
                // If the folder is still missing after the fallback, it is created empty, so
                // listing skins yields no entries instead of failing.
                Directory.CreateDirectory(skinFolderPath);
            }

			
		}
		

		private static void SetSkinXSDPath()
		{
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                skinXSDPath = Application.LocalUserAppDataPath + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.SkinXSDLocation;
            }
            else
            {
                skinXSDPath = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.SkinXSDLocation;
            }


            if (!File.Exists(skinXSDPath))
            {
                skinXSDPath = path + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.SkinXSDLocation;
            }

            if (!File.Exists(skinXSDPath))
            {
                // Without a schema no skin can be validated, so resolution stops here.
                throw new FileNotFoundException("Cann't find file whith XSD schema for Skins 1 " + skinXSDPath, skinXSDPath);
            }
			
		}

		
		private static void SetSkinDefaultPath()
		{
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                skinDefaultPath = Application.LocalUserAppDataPath + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.SkinDefault;
            }
            else
            {
                skinDefaultPath = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.SkinDefault;
            }


            if (!File.Exists(skinDefaultPath))
            {
                skinDefaultPath = path + System.IO.Path.DirectorySeparatorChar + Properties.Settings.Default.SkinDefault;
            }

            if (!File.Exists(skinDefaultPath))
            {
                // This only shows a message: skinDefaultPath keeps the missing fallback path, and
                // opening it later throws in XmlReader.Create.
                MessageBox.Show("Cann't find default Skin: " + skinDefaultPath, " ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
			
		}
		
		public static string SkinFolderPath {
		    get { 
		    	return skinFolderPath;
		    }
		}
		
		public static string SkinXSDPath{
			get{
				return skinXSDPath;
			}
		}
		
		public static string SkinDefaultPath{
			get{
				return skinDefaultPath;
			}
		}
	}
	
	internal class BoardSkin
	{
		
		public BoardSkin()
		{
		}
	}
}

namespace SyraRio.Tools{
	public class SkinParser:Component
	{
		/// <summary>
		/// Built by loadXSDSchema and used by every loadFile call, so the schema must be loaded
		/// first.
		/// </summary>
		private XmlReaderSettings readerSettings = null;
		/// <summary>
		/// Maps the prefix "s" to the skin namespace; every XPath here and in the skin property
		/// classes uses it. It is replaced on each loadFile.
		/// </summary>
		public XmlNamespaceManager nsmgr = null;
		String fnXSD_default;
		String skinNamespace;
		string fnSkin_default;

		public XmlDocument oDoc = null;

		BoardSkinProperties f_board = null;
		[DefaultValue(40), Description("Board Skin Properties"), Browsable(true)]
		public BoardSkinProperties Board {
			get{
				return f_board;
			}
		}
		
		ReserveSkinProperties f_reserve = null;
        /// <summary>
        /// Board Skin Properties
        /// </summary>
        [Description("Board Skin Properties")]
        [DefaultValue(40)]
		[Browsable(true)]
		public ReserveSkinProperties Reserve {
			get{
				return f_reserve;
			}
		}
		
		private Cursor f_curOverPiece;
		private Cursor f_curHandedPiece;
		
		public Cursor curOverPiece{
			get{
				return f_curOverPiece;
			}
		}
		
		public Cursor curHandedPiece{
			get{
				return f_curHandedPiece;
			}
		}

		public SkinParser()
		{
			InitializeComponent();
			Properties.Settings.Default.Reload();
			Properties.Settings.Default.Save();
			// This first access runs SkinLocationHandler's static constructor after the Reload
			// above, so it sees the reloaded settings.
			fnXSD_default = SkinLocationHandler.SkinXSDPath;
			fnSkin_default = SkinLocationHandler.SkinDefaultPath;
			skinNamespace = Properties.Settings.Default.XmlnsSkin;
			
			
			// Needs skinNamespace, set just above, and must come before loadFile, which reads with
			// these settings.
			loadXSDSchema(fnXSD_default);
			loadFile();
			
			f_board = new BoardSkinProperties(this);
			// Absolute path from the document root; the board element becomes the base for all
			// board lookups.
			XmlNode skinStartingNode = oDoc.DocumentElement.SelectSingleNode("/s:skin/s:board",nsmgr);
			f_board.startingNode = skinStartingNode;
			
			setRelativeDir(); //must be called before any abother file paths.

			f_board.parseBorderParameters();
			f_board.parseBorderImages();
			
			f_reserve = new ReserveSkinProperties(this);
			skinStartingNode = oDoc.DocumentElement.SelectSingleNode("/s:skin/s:reserve",nsmgr);
			f_reserve.ReserveNode = skinStartingNode;
			// Runs after the board images are loaded, so the board object passed in is fully
			// filled.
			f_reserve.fillFrom(f_board);
			f_reserve.parseReserveParameters();
			f_reserve.parseReserveImages();
			f_reserve.alignPieceImagesSize();
			
			f_curOverPiece =Cursors.Hand;
			// The embedded cursor resource is the base value, and a skin file of the same name
			// overrides it, the embedded one being released. The try swallows a missing file
			// (fullPath throws), leaving the embedded cursor in place. The assignments above it
			// are always overwritten.
			f_curOverPiece = new Cursor(this.GetType() , "overPiece.cur");
			try{
				Cursor skinCursor = new Cursor(fullPath("overPiece.cur"));
				f_curOverPiece.Dispose();
				f_curOverPiece = skinCursor;
			}catch{
				
			}
			f_curHandedPiece =Cursors.SizeAll;
			
			f_curHandedPiece = new Cursor(this.GetType() , "handedPiece.cur");
			try{
			    Cursor skinCursor = new Cursor(fullPath("handedPiece.cur"));
			    f_curHandedPiece.Dispose();
			    f_curHandedPiece = skinCursor;
			}catch{
				
			}
		}
		
		public SkinParser(IContainer container):this()
		{
			container.Add(this);
		}
		
		~SkinParser()
		{
			// The finalizer runs on the finalizer thread; a cursor the constructor never reached is
			// skipped.
			if (f_curOverPiece != null) f_curOverPiece.Dispose();
			if (f_curHandedPiece != null) f_curHandedPiece.Dispose();
		}
		
		/// <summary>
		/// Returns only the names, without folder, of the .xml files in the skins folder; the list
		/// is empty when the folder is empty.
		/// </summary>
		public ArrayList getSkinLists(){
			ArrayList lstAll = new ArrayList();
			
			string[] sl = System.IO.Directory.GetFiles(SkinLocationHandler.SkinFolderPath,"*.xml");
			foreach(string s in sl){
				lstAll.Add(System.IO.Path.GetFileName(s));
			}
			
			return lstAll;
		}
		
		public void loadFile(){
			string fnCurSkin = fnSkin_default;

			loadFile(fnCurSkin);
		}
		
		public void loadFile(string fnSkin){
			// The reader validates against the schema in readerSettings while loading, and it is
			// closed before the namespace manager is built.
			using (XmlReader xmReader = XmlReader.Create(fnSkin, readerSettings))
			{
				this.oDoc = new XmlDocument();
				this.oDoc.Load(xmReader);
			}
			
			nsmgr = new XmlNamespaceManager(oDoc.NameTable);
			nsmgr.AddNamespace("s",skinNamespace);
		}
		
		private void loadXSDSchema(string fnSchema){
			XmlSchemaSet set = new XmlSchemaSet();
			//Add the schema to the collection.
            set.Add(skinNamespace, fnSchema);
	
            //Set the validation settings.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas = set;
            // With a handler attached, the reader passes schema errors and warnings to it instead
            // of throwing.
            settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
            readerSettings = settings;
		}
		

        private static void ValidationCallBack(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
        }
        
		/// <summary>
		/// Skins' images files might be relative to this directory (it is 'baseDir' attribute of 'skin' node).
		/// Directory is calculated, when this method is called.
		/// </summary>
		private string sourcesRelativeDir = "";
        private IContainer components = null;

		/// <summary>
		/// Reads the root element's optional baseDir and stores it with a leading separator.
		/// Without it, sourcesRelativeDir stays empty and files are looked up directly in the skins
		/// folder.
		/// </summary>
		private void setRelativeDir(){
			XmlNode baseDirNode = oDoc.DocumentElement.Attributes.GetNamedItem("baseDir");
			if(baseDirNode!=null){
				sourcesRelativeDir = System.IO.Path.DirectorySeparatorChar +baseDirNode.Value;
			}
		}
		
		/// <param name="fnRel"> Skin dir + setRelativeDir + filename</param>
		/// <returns>Finally full path</returns>
		private String fullPath(String fnRel){
			// For example, with baseDir "classic" and fnRel "king.png", the result is the skins
			// folder followed by \classic\king.png, using the platform separator. With no baseDir
			// it is the skins folder followed by \king.png.
			String fn = SkinLocationHandler.SkinFolderPath  + sourcesRelativeDir + System.IO.Path.DirectorySeparatorChar +  fnRel;
			
			// The constructor's cursor loading relies on this exception to keep its embedded
			// cursors.
			if(!File.Exists(fn))
				throw new FileNotFoundException(String.Format("Skin Parser error. File not found: '{0}'" , fn ) , fnRel);
			
			return fn;
		}
		
		public string getImageSrc(string xmlPath)
		{
			return getImageSrc(xmlPath , this.oDoc.DocumentElement);
		}
		
		public string getImageSrc(string xmlPath , XmlNode startNode)
		{
			string fnCur = null;
			// Returns null only when xmlPath matches nothing. A matched node without a src
			// attribute throws, and so does a src that names a missing file.
			XmlNode node = startNode.SelectSingleNode(xmlPath , nsmgr);
			if(node != null){
				string sRelative = node.Attributes.GetNamedItem("src").Value;
				fnCur = fullPath(sRelative);
			}
			return fnCur;
		}

        /// <summary>
        /// components holds the ImageList. Cursors are released here only on an explicit Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (f_curOverPiece != null) f_curOverPiece.Dispose();
                if (f_curHandedPiece != null) f_curHandedPiece.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the component container and registers a 16 by 16, 8-bit ImageList in it, so
        /// disposing components releases the list.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;

        }
        private System.Windows.Forms.ImageList imageList1;
	}
}

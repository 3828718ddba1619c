/*
 * Saves and loads a chess game as an XML file picked through file dialogs. Saving builds an
 * XmlDocument whose game root holds a description (starting side and both players' personal
 * details) followed by an actions list with one element per entry of GameHistory, then writes it
 * indented with tabs. Loading first reads the whole file once against the XSD so that problems
 * surface through ValidationCallBack. Only if no error was reported does it reset the game state,
 * clear the history, and parse the description and actions in document order, adding each rebuilt
 * action to GameHistory. Squares are stored as a column letter plus a rank digit derived from
 * CellPoint coordinates.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

using SyraRio.Common;
using SyraRio.Model;

namespace SyraRio.Tools
{
	/// <summary>
	/// Designer component whose GameHistory must be assigned before SaveGame or LoadGame is called,
	/// since saving enumerates it and loading resets and fills it without a null check.
	/// </summary>
	public class GameLoadSave : Component
	{
		#region Constructs -------------------------------------------------------

		/// <summary>
		/// InitializeComponent must run first because Initialize sets the starting folder on the
		/// two dialogs it creates.
		/// </summary>
		public GameLoadSave()
		{
			InitializeComponent();
			Initialize();
		}

		public GameLoadSave(IContainer container)
		{
			// Adding itself to the container lets the container dispose this component along with
			// its other members.
			container.Add(this);
			InitializeComponent();
			Initialize();
		}

		private void Initialize()
		{
			// Namespace URI given to every element created when saving.
			xmlnsGame = Properties.Settings.Default.XmlnsGame;
			gameOfChessDescription= new GameOfChessDescription();

			saveGameDialog.InitialDirectory = GameLocationHandler.GameFolderPath;
			openGameDialog.InitialDirectory = GameLocationHandler.GameFolderPath;
		}
      
		#endregion --------------------------------------------------------

		private string xmlnsGame;
		private GameHistory gameHistory;
		#region Configuration Properties	------------------
		[Category("SyraRio")]
		[Description("Assign GameHistory for handling events of GameHistory")]
		[Browsable(true)]
		public GameHistory GameHistory
		{
			get
			{
				return gameHistory;
			}
			set
			{
				// Null assignments are ignored, so the previously assigned history stays in place.
				if (value == null) return;
				gameHistory = value;
			}
		}

		/// <summary>
		/// Created in Initialize and guarded against null by the setter, so it is non-null after
		/// construction; loading overwrites its fields in place rather than replacing it.
		/// </summary>
		GameOfChessDescription gameOfChessDescription;
		[Category("SyraRio")]
		[Description("Assign GameHistory for handling events of GameHistory")]
		[Browsable(true)]
		public GameOfChessDescription GameOfChessDescription
		{
			get
			{
				return gameOfChessDescription;
			}
			set
			{
				if (value == null) return;
				gameOfChessDescription = value;
			}
		}

		#endregion Properties	------------------

		#region Process Save -------------------------------------------------------
      /// <summary>
      /// Returns true whether or not the user confirmed the dialog; nothing is written when it is
      /// cancelled.
      /// </summary>
      public bool SaveGame()
      {
			if (saveGameDialog.ShowDialog() == DialogResult.OK)
			{
            string fileName = saveGameDialog.FileName;

            XmlDocument doc = SerializeAll();

            //
            // to get a nice indentation, we have to create our own XmlWriter
            //
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "\t";
            // The file starts directly with the game element, with no XML declaration line.
            settings.OmitXmlDeclaration = true;

				XmlWriter w = null;
				// The finally block closes the writer even if Save throws, so the file handle is
				// released.
				try
				{
					w = XmlWriter.Create(fileName, settings);
					doc.Save(w);
				}
				finally
				{
					if (w != null) w.Close();
				}
			}
			return true;
		}
      #endregion -------------------------------------------------------

      #region Process Load -------------------------------------------------------
      /// <summary>
      /// Returns true in every case, and DeserializeAll reports no failure either, so the history
      /// is moved to its last action even when validation rejected the file.
      /// </summary>
      public bool LoadGame()
      {
         if (openGameDialog.ShowDialog() == DialogResult.OK)
         {
            DeserializeAll(openGameDialog.FileName);
            gameHistory.MoveLastAndUpdateNotation();
         }
         return true;
      }
      #endregion -------------------------------------------------------

      #region Serialization -------------------------------------------------------
      /// <summary>
      /// The description is appended before the actions because the loader reads them back in
      /// exactly that order.
      /// </summary>
      private XmlDocument SerializeAll()
        {
            XmlDocument oDoc = new XmlDocument();

            XmlNode header = oDoc.CreateElement("game",xmlnsGame);
            oDoc.AppendChild(header);
            XmlNode descriptionNode;
            descriptionNode = SerializeGameDescription(oDoc);
            header.AppendChild(descriptionNode);

            XmlNode actionsNode;
            actionsNode = SerializeMoveActions(oDoc);
            header.AppendChild(actionsNode);

            return oDoc;
        }

			private bool DeserializeAll(string fileName)
			{
				#region Read And Validate XMLSchema
            // The schema is registered under the namespace from the settings, the same one used
            // for every element written when saving.
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.Add(Properties.Settings.Default.XmlnsGame, GameLocationHandler.GameXSDPath);

				XmlReaderSettings settings = new XmlReaderSettings();
				settings.ConformanceLevel = ConformanceLevel.Document;
				settings.IgnoreWhitespace = true;
				settings.IgnoreComments = true;
				settings.ValidationType = ValidationType.Schema;
				settings.Schemas = schemaSet;
				settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);

				// Reset here because ValidationCallBack only ever sets the flag, so an earlier
				// failed load would otherwise block this one.
				isValidationErrorHappen = false;

				XmlReader reader = XmlReader.Create(openGameDialog.FileName, settings);
				//--- first we read and validate the document
				//	  to assure that reading surely going to be successful
				try
				{
					// Reading every node to the end is what triggers schema validation; the
					// content itself is discarded.
					while (reader.Read()) { }
				}
				finally
				{
					reader.Close();
				}
				#endregion

				//---
				if (!isValidationErrorHappen)
				{
					// The current game is reset only after the file passed validation, so a
					// rejected file leaves it untouched. Resetting GameState before parsing also
					// matters because castle actions fetch their castle manager from it.
					gameHistory.GameState.Reset();
					gameHistory.ClearAll();
					try
					{
                  // A second reader with the same settings parses the validated file from its
                  // start.
                  reader = XmlReader.Create(openGameDialog.FileName,settings);
						reader.ReadStartElement("game");
						DeserializeGameDescription(reader);
						DeserializeMoveActions(reader);
                  // The side to move comes from the parity of the history's Position: odd gives
                  // White, even gives Black.
                  gameHistory.MoveOf =
                      gameHistory.Position % 2 == 1 ? PieceColor.White : PieceColor.Black;
					}
					finally
					{
						reader.Close();
					}
				}
				return true;
			}

			bool isValidationErrorHappen = false;
			/// <summary>
			/// Warnings only show a message; every other severity also sets the flag that keeps
			/// DeserializeAll from replacing the game.
			/// </summary>
			void ValidationCallBack(object sender, ValidationEventArgs e)
			{
				if (e.Severity == XmlSeverityType.Warning)
					MessageBox.Show("Matching schema not found.  No validation occurred." + e.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
				{
					MessageBox.Show(e.Message, "Validation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					isValidationErrorHappen = true;
				}
			}

			/// <summary>
			/// Each history entry becomes an action element carrying its side in lower case and two
			/// times, plus one child element chosen by ActionType. An ActionType with no matching
			/// case still produces an action element, just without a child.
			/// </summary>
			private XmlNode SerializeMoveActions(XmlDocument oDoc)
			{
				XmlNode actionsNode = oDoc.CreateElement("actions",xmlnsGame);

				foreach (MoveAction moveAction in gameHistory)
				{
					XmlElement actionNode = oDoc.CreateElement("action",xmlnsGame);
					actionNode.SetAttribute("moveOf", moveAction.MoveOf.ToString().ToLower());
					TimeSpan tPlayer = moveAction.TotalElapsedTime;
					// Only the Hours, Minutes and Seconds components are written; a span of 1 hour
					// 5 minutes 9 seconds gives 01:05:09, which xmlTimeToTimeSpan parses back.
					string tString =
						string.Format("{0:D2}:{1:D2}:{2:D2}",
						tPlayer.Hours, tPlayer.Minutes, tPlayer.Seconds);
					actionNode.SetAttribute("totalTime", tString);

					tPlayer = moveAction.TotalOfPlayer;
					tString =
						string.Format("{0:D2}:{1:D2}:{2:D2}",
						tPlayer.Hours, tPlayer.Minutes, tPlayer.Seconds);
					actionNode.SetAttribute("playerTime", tString);
					actionsNode.AppendChild(actionNode);

					string s;
					switch (moveAction.ActionType)
					{
						case MoveActionTypes.ParachutePieces:
               {
							ActionParachutePieces thisAction = (ActionParachutePieces)moveAction;
							XmlNode nodeParachute = oDoc.CreateElement("parachute",xmlnsGame);
							actionNode.AppendChild(nodeParachute);

							// A parachute action may place several pieces; each becomes an item
							// element holding the piece name and its target square.
							foreach (ParachutedPiece piece in thisAction)
							{
								XmlElement pieceElement = oDoc.CreateElement("item",xmlnsGame);
								nodeParachute.AppendChild(pieceElement);
								pieceElement.SetAttribute("piece", piece.PieceType.ToString());
								s = CellPointToNotation(piece.PointTo);
								pieceElement.SetAttribute("to", s);
							}
							break;
					      }
						case MoveActionTypes.MovePiece:
					   {
							ActionMovePiece thisAction = (ActionMovePiece)moveAction;
							XmlElement nodeMove = oDoc.CreateElement("move", xmlnsGame);
							actionNode.AppendChild(nodeMove);
							nodeMove.SetAttribute("piece", thisAction.PieceType.ToString());
							string fromNotation = CellPointToNotation(thisAction.From);
							nodeMove.SetAttribute("from", fromNotation);
							s = CellPointToNotation(thisAction.To);
							nodeMove.SetAttribute("to", s);
							break;
					   }
						case MoveActionTypes.ProduceAttack:
					   {
							ActionProduceAttack thisAction = (ActionProduceAttack)moveAction;
							XmlElement nodeAttack = oDoc.CreateElement("attack", xmlnsGame);
							actionNode.AppendChild(nodeAttack);
							nodeAttack.SetAttribute("piece", thisAction.PieceType.ToString());
							string fromNotation = CellPointToNotation(thisAction.From);
							nodeAttack.SetAttribute("from", fromNotation);
							s = CellPointToNotation(thisAction.To);
							nodeAttack.SetAttribute("to", s);
							// An attack always writes captured, whereas a transformation writes it
							// only when something was taken.
							nodeAttack.SetAttribute("captured", thisAction.CapturedPiece.ToString());
							break;
					   }
						case MoveActionTypes.PawnTransformation:
					   {
							ActionPawnTransformation thisAction = (ActionPawnTransformation)moveAction;
							XmlElement nodeTransformation = oDoc.CreateElement("transformation", xmlnsGame);
							actionNode.AppendChild(nodeTransformation);
							nodeTransformation.SetAttribute("piece", thisAction.ResultPieceType.ToString());
							string fromNotation = CellPointToNotation(thisAction.From);
							nodeTransformation.SetAttribute("from", fromNotation);
							s = CellPointToNotation(thisAction.To);
							nodeTransformation.SetAttribute("to", s);
							if (thisAction.CapturedPiece != PieceType.None)
								nodeTransformation.SetAttribute("captured", thisAction.CapturedPiece.ToString());
							break;
					   }
						case MoveActionTypes.Castle:
					   {
							ActionCastle thisAction = (ActionCastle)moveAction;
							XmlElement node = oDoc.CreateElement("castle",xmlnsGame);
							actionNode.AppendChild(node);
							// A castle stores only its kind, not squares; loading rebuilds it from
							// the kind and the side's castle manager.
							string kind = "short";
							if (thisAction.IsLong) kind = "long";
							node.SetAttribute("kind", kind);
							break;
					   }
						case MoveActionTypes.Initializing:
					   {
							XmlNode node = oDoc.CreateElement("initialize",xmlnsGame);
							actionNode.AppendChild(node);
							break;
					   }
					}
				}
				return actionsNode;
			}

			/// <summary>
			/// Expects the reader on the actions start tag and consumes everything through its end
			/// tag. Each iteration reads the action's attributes before ReadStartElement moves past
			/// them, builds the action from its single child, applies side and times, adds it to
			/// the history and then consumes the closing action tag.
			/// </summary>
			private void DeserializeMoveActions(XmlReader reader)
			{
				reader.ReadStartElement("actions");
				PieceColor moveOf = PieceColor.White;
				while (reader.Name == "action" && reader.NodeType == XmlNodeType.Element)
				{
					MoveAction moveAction;

					string stringValue;
					stringValue = reader.GetAttribute("moveOf");
					// Any value other than black, including a missing attribute, means White.
					if (stringValue == "black")
						moveOf = PieceColor.Black;
					else
						moveOf = PieceColor.White;

					TimeSpan ts = new TimeSpan();
					stringValue = reader.GetAttribute("totalTime");
					// A missing attribute gives null, which passes this check and becomes a zero
					// span in xmlTimeToTimeSpan.
					if (stringValue != "")
						ts = xmlTimeToTimeSpan(stringValue);

					TimeSpan t2 = new TimeSpan();
					stringValue = reader.GetAttribute("playerTime");
					if (stringValue != "")
						t2 = xmlTimeToTimeSpan(stringValue);

						reader.ReadStartElement("action");

						switch (reader.Name)
						{
							case "parachute":
							{
								reader.ReadStartElement("parachute");

								ActionParachutePieces thisAction = new ActionParachutePieces(moveOf);

								while (reader.Name == "item" && reader.NodeType == XmlNodeType.Element)
								{
										stringValue = reader.GetAttribute("piece");
										PieceType pt = PieceTools.NameToPieceType(stringValue);
										stringValue = reader.GetAttribute("to");
										CellPoint cp = NotationToCellPoint(stringValue);
										ParachutedPiece piece = new ParachutedPiece(pt,cp);
										thisAction.Append(piece);
									// An item with separate start and end tags is consumed as that
									// pair; a self-closing item needs a single Read to move past
									// it.
									if (!reader.IsEmptyElement)
									{
										reader.ReadStartElement();
										reader.ReadEndElement();
									}
									else
										reader.Read();
								}
								moveAction = thisAction;

								reader.ReadEndElement(); // parachute
								break;
							}
						case "move":
						case "transformation":
							{
								string stringPieceType;
								PieceType pieceType;
								CellPoint cpFrom;
								CellPoint cpTo;

								// Transformation and move share the piece, from and to attributes,
								// so they are read once here before the element name picks the
								// action type.
								stringPieceType = reader.GetAttribute("piece");
								pieceType = PieceTools.NameToPieceType(stringPieceType);

								stringValue = reader.GetAttribute("from");
								cpFrom = NotationToCellPoint(stringValue);

								stringValue = reader.GetAttribute("to");
								cpTo = NotationToCellPoint(stringValue);

								// A transformation has the move's attributes, its piece being the one the pawn becomes.
								if (reader.Name == "transformation")
								{
									ActionPawnTransformation thisAction = new ActionPawnTransformation(pieceType, cpFrom, cpTo);
									// A pawn that captured names the captured piece.
									if (reader.GetAttribute("captured") != null)
										thisAction.CapturedPiece = PieceTools.NameToPieceType(reader.GetAttribute("captured"));
									moveAction = thisAction;
								}
								else
								{
									ActionMovePiece thisAction = new ActionMovePiece(pieceType, cpFrom, cpTo);
									moveAction = thisAction;
								}

								// The element is consumed the same way as a parachute item,
								// leaving the reader on the closing action tag.
								if (reader.IsEmptyElement)
									reader.Read();
								else
								{
									reader.ReadStartElement();
									reader.ReadEndElement();
								}
								break;
							}
						case "attack":
							{
								string stringPieceType;
								PieceType pieceType;
								CellPoint cpFrom;
								CellPoint cpTo;
								PieceType capturedType;

								stringPieceType = reader.GetAttribute("piece");
								pieceType = PieceTools.NameToPieceType(stringPieceType);

								stringValue = reader.GetAttribute("from");
								cpFrom = NotationToCellPoint(stringValue);

								stringValue = reader.GetAttribute("to");
								cpTo = NotationToCellPoint(stringValue);

								capturedType = PieceTools.NameToPieceType(
									reader.GetAttribute("captured"));

								ActionProduceAttack thisAction = new ActionProduceAttack(pieceType, cpFrom, cpTo, capturedType);
								moveAction = thisAction;
								if (reader.IsEmptyElement)
									reader.Read();
								else
								{
									reader.ReadStartElement();
									reader.ReadEndElement();
								}
								break;
							}
						case "castle":
							{
								stringValue = reader.GetAttribute("kind");

								// Anything other than short, including a missing kind, is read as
								// a long castle.
								bool longCastle = true;
								if (stringValue == "short") longCastle = false;

								// The castle manager is looked up by side in the game state that
								// was reset at the start of loading.
								CastleStatusManager csm = gameHistory.GameState.getCastleManager(moveOf);

								ActionCastle thisAction = new ActionCastle(longCastle, csm);
								moveAction = thisAction;
								ReaderToEndAction(reader);
								break;
							}
						case "initialize":
							{
								moveAction = new ActionInitializing();
								ReaderToEndAction(reader);
								break;
							}
						// Any other child element aborts loading with an exception; actions
						// already added stay in the history.
						default: throw new Exception("Unrecognized action");
					}

					// Side and times are applied here for every action type, so each case only
					// needs to build the action itself.
					moveAction.MoveOf = moveOf;
					moveAction.TotalElapsedTime = ts;
					moveAction.TotalOfPlayer = t2;

					gameHistory.Add(moveAction, true);

					// Every case leaves the reader on the closing action tag, either by consuming
					// its child element or through ReaderToEndAction, so this closes the action.
					reader.ReadEndElement(); //</action>
				}
				reader.ReadEndElement(); //</actions>
			}

			/// <summary>
			/// Advances node by node until the reader sits on the closing action tag, skipping the
			/// child whatever its form; that tag itself is left for the caller.
			/// </summary>
			private void ReaderToEndAction(XmlReader reader)
			{
				while (!(reader.Name == "action" && reader.NodeType == XmlNodeType.EndElement)) reader.Read();
			}

			/// <summary>
			/// Column letters are indexed by CellPoint.X; Y counts from the top, so the rank is
			/// verticalSize minus Y.
			/// </summary>
			const string Xnames = "abcdefgh";
			const int verticalSize = 8;
			/// <summary>
			/// Example: X = 4, Y = 6 gives the letter e and rank 8 - 6 = 2, so e2.
			/// </summary>
			private string CellPointToNotation(CellPoint cp)
			{
				string s = string.Concat(Xnames[cp.X], string.Format("{0}", verticalSize - cp.Y ));
				return s;
			}

			/// <summary>
			/// Inverse of CellPointToNotation using only the first two characters: e2 gives X = 4
			/// and Y = 8 - 2 = 6. A letter outside a to h gives X = -1 from IndexOf.
			/// </summary>
			private CellPoint NotationToCellPoint(string notation)
			{
				int cpX = Xnames.IndexOf(notation[0]);

				int cpY = verticalSize - Convert.ToInt32(notation[1].ToString());

				return new CellPoint(cpX, cpY);
			}


			/// <summary>
			/// Parses hh:mm:ss as hours, minutes and seconds, so 01:05:09 gives 1 h 5 min 9 s. Null
			/// or a string without exactly three colon-separated parts gives a zero span; a
			/// non-numeric part throws from Convert.ToInt32.
			/// </summary>
			private TimeSpan xmlTimeToTimeSpan(string s)
			{
				TimeSpan t = new TimeSpan();
				if (s != null)
				{
					string[] parts = s.Split(':');

					if (parts.Length == 3)
					{
						t = new TimeSpan(
							Convert.ToInt32(parts[0]),
							Convert.ToInt32(parts[1]),
							Convert.ToInt32(parts[2])
							);
					}
				}
				return t;
			}
			#endregion -------------------------------------------------------
			#region Game Description -------------------

			/// <summary>
			/// Writes the starting side as lower-case text, then a playerWhite and a playerBlack
			/// element, each holding one personal block.
			/// </summary>
			private XmlNode SerializeGameDescription(XmlDocument oDoc)
			{
				XmlNode node = oDoc.CreateElement("description",xmlnsGame);
				XmlNode nodeMoveOf = oDoc.CreateElement("moveOf",xmlnsGame);
				XmlText moveOf = oDoc.CreateTextNode(gameOfChessDescription.StartingMoveOf.ToString().ToLower());

				nodeMoveOf.AppendChild(moveOf);
				node.AppendChild(nodeMoveOf);

				XmlNode playerWhite = oDoc.CreateElement("playerWhite",xmlnsGame);
				FillPlayerInfoNode(playerWhite,gameOfChessDescription.playerWhite );
				node.AppendChild(playerWhite);

				XmlNode playerBlack = oDoc.CreateElement("playerBlack",xmlnsGame);
				FillPlayerInfoNode(playerBlack,gameOfChessDescription.playerBlack);
				node.AppendChild(playerBlack);

				return node;
			}
			/// <summary>
			/// Uses the node's OwnerDocument so the new elements belong to the same document. The
			/// three fields are written in the fixed order first name, last name, email, which is
			/// the order the reader overload expects.
			/// </summary>
			private void FillPlayerInfoNode(XmlNode playerNode, PlayerInfo playerInfo)
			{
				XmlDocument oDoc = playerNode.OwnerDocument;
				XmlNode nodePersonalInfo = oDoc.CreateElement("personal",xmlnsGame);
				playerNode.AppendChild(nodePersonalInfo);

				XmlNode n;
				n = oDoc.CreateElement("firstName",xmlnsGame);
				n.AppendChild(oDoc.CreateTextNode(playerInfo.PersonalInfo.FirstName));
				nodePersonalInfo.AppendChild(n);

				n = oDoc.CreateElement("lastName",xmlnsGame);
				n.AppendChild(oDoc.CreateTextNode(playerInfo.PersonalInfo.LastName));
				nodePersonalInfo.AppendChild(n);

				n = oDoc.CreateElement("email",xmlnsGame);
				n.AppendChild(oDoc.CreateTextNode(playerInfo.PersonalInfo.Email));
				nodePersonalInfo.AppendChild(n);
			}


			/// <summary>
			/// Consumes the description element in the exact order SerializeGameDescription writes
			/// it, with the final ReadEndElement closing the description itself.
			/// </summary>
			private bool DeserializeGameDescription(XmlReader reader)
			{
				reader.ReadStartElement("description");

				reader.ReadStartElement("moveOf");
				string s = reader.ReadString();
				// Any text other than black sets White as the starting side.
				if (s == "black") gameOfChessDescription.StartingMoveOf = PieceColor.Black; else gameOfChessDescription.StartingMoveOf = PieceColor.White;
				reader.ReadEndElement();

				reader.ReadStartElement("playerWhite");
				FillPlayerInfoNode(reader, gameOfChessDescription.playerWhite);
				reader.ReadEndElement();

				reader.ReadStartElement("playerBlack");
				FillPlayerInfoNode(reader, gameOfChessDescription.playerBlack);
				reader.ReadEndElement();

				reader.ReadEndElement();
				return true;
			}
			/// <summary>
			/// Reads a personal block into the given PlayerInfo, updating its existing PersonalInfo
			/// in place. Fields are taken by position in the order firstName, lastName, email; a
			/// self-closing field is skipped with Read and leaves the stored value unchanged.
			/// </summary>
			private bool FillPlayerInfoNode(XmlReader reader, PlayerInfo playerInfo)
			{
				//--- personal info parsing	-----------------------
				reader.ReadStartElement("personal");

				if (!reader.IsEmptyElement)
				{
					reader.ReadStartElement("firstName");
					playerInfo.PersonalInfo.FirstName = reader.ReadString();
					reader.ReadEndElement();
				}
				else
					reader.Read();

				if (!reader.IsEmptyElement)
				{
					reader.ReadStartElement("lastName");
					playerInfo.PersonalInfo.LastName = reader.ReadString();
					reader.ReadEndElement();
				}
				else
					reader.Read();

				if (!reader.IsEmptyElement)
				{
					reader.ReadStartElement("email");
					playerInfo.PersonalInfo.Email = reader.ReadString();
					reader.ReadEndElement();
				}
				else
					reader.Read();

				// Closes the personal element, leaving the reader on the closing tag of the player
				// element for the caller.
				reader.ReadEndElement();

				return true;
			
			}
			#endregion Game Description -------------------
			#region InitializeComponent -----------------------------

      private IContainer components = null;

      /// <summary>
      /// Standard component disposal: contained components are released only on explicit disposal,
      /// not from a finalizer.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
          if (disposing && (components != null))
          {
              components.Dispose();
          }
          base.Dispose(disposing);
      }

      // The contained objects
      private SaveFileDialog saveGameDialog;
      private OpenFileDialog openGameDialog;

      /// <summary>
      /// Both dialogs use the same kcgame extension and filter, so any saved file can be picked for
      /// loading.
      /// </summary>
      private void InitializeComponent()
      {
          this.saveGameDialog = new SaveFileDialog();
          this.openGameDialog = new OpenFileDialog();

          this.saveGameDialog.DefaultExt = "*.kcgame";
          this.saveGameDialog.Filter = "SyraRio game files (*.kcgame)|*.kcgame";

          this.openGameDialog.DefaultExt = "*.kcgame";
          this.openGameDialog.Filter = "SyraRio game files (*.kcgame)|*.kcgame";
      }

		#endregion InitializeComponent -----------------------------
	}
}

/*
 * Checks the default skin's sizes and images, the skin parts' use of images given to them, which
 * history a notation follows, the round trip of a saved game through its schema, and the sizes of
 * the clock controls. Private members of the tested classes are reached by reflection with the
 * Private flags. The skin and notation tests build their objects and call the parsing or drop
 * methods directly. SaveAndLoad writes a game with SerializeAll and checks the file against
 * game.xsd. It then reads the file into a fresh JoinedGame with DeserializeAll, so the game tests
 * compare a saved game with its loaded copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using SyraRio.Common;
using SyraRio.Model;
using SyraRio.Tools;
using SyraRio.VisualElements;
using Xunit;

namespace SyraRio.Tests
{
    public class ToolsTests
    {
        /// <summary>
        /// Reaches non-public instance members only; a static or inherited private member would not
        /// be found with these flags.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void DefaultSkinGivesTheSizesAndAnImageForEveryPiece()
        {
            SkinParser skin = new SkinParser();
            GameState state = new GameState();

            // The default board has 8 by 8 cells of 40, so its cell strip is 8 × 40 = 320 wide and
            // the border image is 340, 20 more.
            Assert.Equal(8, skin.Board.cellsDimentionX);
            Assert.Equal(8, skin.Board.cellsDimentionY);
            Assert.Equal(40, skin.Board.cellWidth);
            Assert.Equal(320, skin.Board.imAllCells.Width);
            Assert.Equal(340, skin.Board.imBorder.Width);
            Assert.Equal(40, skin.Reserve.cellHeight);
            // The horizontal reserve strip is 320 by 80, which is two rows of the 40-high cells;
            // the vertical strip is 80 wide.
            Assert.Equal(320, skin.Reserve.imAllCells(ReserveOrientation.Horizontal).Width);
            Assert.Equal(80, skin.Reserve.imAllCells(ReserveOrientation.Horizontal).Height);
            Assert.Equal(80, skin.Reserve.imAllCells(ReserveOrientation.Vertical).Width);
            Assert.NotNull(skin.Board.attackedKingWhite);
            Assert.NotNull(skin.Board.attackedKingBlack);
            Assert.NotNull(skin.curOverPiece);
            // Every piece in both starting reserves of a new game must map to a board image.
            foreach (Reserve reserve in new Reserve[] { state.reserveWhite, state.reserveBlack })
                foreach (Piece piece in reserve.aPieces)
                    Assert.NotNull(skin.Board.getPieceImage(piece));
        }

        [Fact]
        public void SkinPartsUseTheGivenImagesAndReleaseOnlyTheirOwn()
        {
            SkinParser skin = new SkinParser();
            // Queries use the "s" prefix bound in the skin's namespace manager.
            XmlNode board = skin.oDoc.SelectSingleNode("/s:skin/s:board", skin.nsmgr);
            foreach (XmlNode cell in board.SelectNodes("s:highlightedCell", skin.nsmgr))
                board.RemoveChild(cell);
            XmlNode cells = skin.oDoc.SelectSingleNode("/s:skin/s:reserve/s:cells", skin.nsmgr);
            // Each new element takes the parent's namespace URI, otherwise it would be in no
            // namespace and "s:" queries would not match it. The vertical strip is given the
            // border image, which is 340 wide, so a width of 320 shows which source was used.
            cells.InnerXml = string.Format("<all xmlns='{0}' orientation='horizontal' src='cells.png'/>" +
                "<all xmlns='{0}' orientation='vertical' src='border.png'/>", cells.NamespaceURI);

            // The horizontal strip is the one given (320 wide), not the vertical one (340) turned.
            Assert.Equal(320, ReadSkinPartsAgain(skin));
            // Forces the parts built in ReadSkinPartsAgain, which are unreachable by now, to be
            // collected and finalized before the asserts check that the skin's own images still
            // work.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // A board without highlighted cells and a reserve filled from the skin's board are
            // collected, and the images the reserve shared with that board are still whole.
            Assert.Equal(40, skin.Board.imSelectedCell.Width);
            Assert.Equal(40, skin.Board.imHighlitedCell(PieceColor.White).Width);
        }

        /// <summary>
        /// Reads the board and the reserve of the skin's document as the parser does, and lets
        /// both go.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ReadSkinPartsAgain(SkinParser skin)
        {
            // NoInlining keeps these locals confined to this call, so they are unreachable once it
            // returns and the caller's GC.Collect can finalize them.
            BoardSkinProperties board = new BoardSkinProperties(skin);
            board.startingNode = skin.oDoc.SelectSingleNode("/s:skin/s:board", skin.nsmgr);
            // The border parameters are parsed before the border images, the order this test calls
            // them in.
            typeof(BoardSkinProperties).GetMethod("parseBorderParameters", Private).Invoke(board, null);
            typeof(BoardSkinProperties).GetMethod("parseBorderImages", Private).Invoke(board, null);
            ReserveSkinProperties reserve = new ReserveSkinProperties(skin);
            reserve.ReserveNode = skin.oDoc.SelectSingleNode("/s:skin/s:reserve", skin.nsmgr);
            // The reserve is filled from the skin's existing board, so it shares that board's
            // images before parsing its own.
            typeof(ReserveSkinProperties).GetMethod("fillFrom", Private).Invoke(reserve, new object[] { skin.Board });
            reserve.parseReserveParameters();
            reserve.parseReserveImages();
            return reserve.imAllCells(ReserveOrientation.Horizontal).Width;
        }

        [Fact]
        public void NotationFollowsOnlyTheHistoryItIsGiven()
        {
            // The first game's notation is pointed at the second game's history. Its own drop must
            // then leave it at the single starting row, and only the other game's drop shows up as
            // "Ke1" in row 1.
            JoinedGame g = new JoinedGame();
            JoinedGame other = new JoinedGame();
            g.Notation.GameHistory = other.History;

            g.Drop(PieceType.King, "e1");
            g.Finish();
            Assert.Equal(1, g.Notation.Count);

            other.Drop(PieceType.King, "e1");
            other.Finish();
            Assert.Equal("Ke1", g.Notation[1].WhiteMove);
        }

        [Fact]
        public void SavedGameLoadsBackIntoAnEqualHistoryNotationAndBoard()
        {
            JoinedGame saved = new JoinedGame();
            // The handler answers every promotion with a black bishop, so PromoteTheHPawn
            // completes without a dialog and history entry 13 is the transformation.
            saved.State.PawnTransforming += delegate(object s, PawnTransformingEventsArgs e) { e.SelectedPiece = PieceType.BishopBlack; };
            saved.PlayOpening();
            saved.Move("e8", "d8");
            saved.Move("e1", "g1");
            saved.PromoteTheHPawn();
            saved.Move("d8", "e8");
            Assert.IsType<ActionPawnTransformation>(saved.Action(13));

            JoinedGame loaded = SaveAndLoad(saved);

            // Actions are compared by their text, notation rows by Row and the board by Snapshot.
            // The position equals the count because SaveAndLoad moves the loaded history to its
            // last entry.
            Assert.Equal(saved.History.Count, loaded.History.Count);
            for (int i = 0; i < saved.History.Count; i++)
                Assert.Equal(saved.Action(i).ToString(), loaded.Action(i).ToString());
            Assert.Equal(saved.Notation.Count, loaded.Notation.Count);
            for (int i = 0; i < saved.Notation.Count; i++)
                Assert.Equal(saved.Row(i), loaded.Row(i));
            Assert.Equal(saved.Snapshot(), loaded.Snapshot());
            Assert.Equal(saved.History.Count, loaded.History.Position);
            Assert.Equal(PieceColor.White, loaded.State.MoveOf);
        }

        [Fact]
        public void NewGameSavedAtOnceLoadsBack()
        {
            JoinedGame saved = new JoinedGame();

            JoinedGame loaded = SaveAndLoad(saved);

            // A new game already holds one history entry and one notation row, and both survive
            // the round trip.
            Assert.Equal(1, loaded.History.Count);
            Assert.Equal(saved.Row(0), loaded.Row(0));
            Assert.Equal(1, loaded.Notation.Count);
        }

        /// <summary>
        /// Writes the game as SaveGame does and reads it back as LoadGame does; the file dialogs
        /// are passed by.
        /// </summary>
        static JoinedGame SaveAndLoad(JoinedGame saved)
        {
            // A new GUID gives each call its own temporary file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".kcgame");
            GameLoadSave writer = new GameLoadSave();
            writer.GameHistory = saved.History;
            XmlDocument doc = (XmlDocument)typeof(GameLoadSave).GetMethod("SerializeAll", Private).Invoke(writer, null);
            doc.Save(file);

            // The schema is read from the Games folder under the application's start-up path.
            // Validation problems go to the list instead of being thrown, and the file is read to
            // its end so every node is validated.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ValidationType = ValidationType.Schema;
            settings.Schemas.Add(null, Path.Combine(Application.StartupPath, "Games", "game.xsd"));
            List<string> errors = new List<string>();
            settings.ValidationEventHandler += delegate(object s, ValidationEventArgs e) { errors.Add(e.Message); };
            using (XmlReader reader = XmlReader.Create(file, settings))
                while (reader.Read()) { }
            Assert.Empty(errors);

            JoinedGame loaded = new JoinedGame();
            GameLoadSave reader2 = new GameLoadSave();
            reader2.GameHistory = loaded.History;
            // The private open dialog is given the written file's name as if the user had picked
            // it, then the file is deserialized into the new game's history.
            OpenFileDialog dialog = (OpenFileDialog)typeof(GameLoadSave).GetField("openGameDialog", Private).GetValue(reader2);
            dialog.FileName = file;
            typeof(GameLoadSave).GetMethod("DeserializeAll", Private).Invoke(reader2, new object[] { file });
            loaded.History.MoveLastAndUpdateNotation();
            File.Delete(file);
            return loaded;
        }

        [Fact]
        public void ClocksConstructWithTheirImages()
        {
            ChessClocks clocks = new ChessClocks();
            ClockIndicator indicator = new ClockIndicator();

            // The first clock image list holds 2 images, and the second is 24 wide. The indicator
            // is 72 by 19, and its digit strip is 13 × 9 = 117 wide.
            ImageList buttons = (ImageList)typeof(ChessClocks).GetField("imageList1", Private).GetValue(clocks);
            Assert.Equal(2, buttons.Images.Count);
            Assert.Equal(24, buttons.Images[1].Width);
            Assert.Equal(72, indicator.Width);
            Assert.Equal(19, indicator.Height);
            ImageList numbers = (ImageList)typeof(ClockIndicator).GetField("imlNumbers", Private).GetValue(indicator);
            Assert.Equal(13 * 9, numbers.Images[0].Width);
        }
    }
}

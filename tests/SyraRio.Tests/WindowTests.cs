/*
 * Plays through the main window as a user would and checks the game state, history, notation and
 * clocks it holds. xUnit builds a new instance for each test, so each test gets its own shown
 * form, and Dispose closes it. The helpers find private fields and protected Control handlers by
 * reflection. After each raised event, Application.DoEvents processes the messages the handlers
 * posted. Drops are built as DragEventArgs at screen points on the board, carrying a DraggedPiece
 * that tells the board where the piece came from.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SyraRio.Common;
using SyraRio.Model;
using SyraRio.Tools;
using SyraRio.VisualElements;
using Xunit;
using MainBoard = SyraRio.VisualElements.MainBoard;

namespace SyraRio.Tests
{
    /// <summary>
    /// Drives the main window through its menus, its clock buttons, drops on its board and clicks
    /// in its notation table.
    /// </summary>
    public class WindowTests : IDisposable
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        readonly MainForm form = new MainForm();
        readonly GameState state;
        readonly GameHistory history;
        readonly NotationHelper notation;
        readonly ChessClocks clocks;

        public WindowTests()
        {
            // Show raises the form's Load event and DoEvents processes pending messages, so the
            // fields read next exist by then.
            form.Show();
            Application.DoEvents();
            state = Field<GameState>(form, "gameState");
            history = Field<GameHistory>(form, "gameHistory");
            notation = Field<NotationHelper>(form, "notationHelper");
            clocks = Field<ChessClocks>(form, "chessClocks");
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Only fields declared on the owner's runtime type are searched. A wrong name fails with a
        /// null reference, and a wrong type fails with an invalid cast.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        /// <summary>
        /// The method is looked up on Control so protected handlers such as OnClick or OnDragDrop
        /// are found. Being virtual, they run the control's own overrides.
        /// </summary>
        static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, Private).Invoke(control, new object[] { e });
            Application.DoEvents();
        }

        void Menu(string item)
        {
            Field<ToolStripMenuItem>(form, item).PerformClick();
            Application.DoEvents();
        }

        void PressClock(PieceColor side)
        {
            // The clocks are pressed by clicking the label of the given side.
            Raise(Field<Label>(clocks, side == PieceColor.White ? "lblWhite" : "lblBlack"), "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Drops a piece on a cell of the main board as a mouse drag would.
        /// </summary>
        void DropOnBoard(Piece piece, sourcePieceType source, string cell)
        {
            // Cells are 40 pixels inside a 10-pixel margin, so adding 20 aims at a cell's centre;
            // for X = 4 the point is 10 + 160 + 20 = 190. DragEventArgs takes screen coordinates,
            // hence PointToScreen.
            MainBoard board = Field<MainBoard>(form, "mainBoard");
            CellPoint p = JoinedGame.Cell(cell);
            Point screen = board.PointToScreen(new Point(10 + 40 * p.X + 20, 10 + 40 * p.Y + 20));
            DraggedPiece dragged = new DraggedPiece(piece);
            dragged.source = source;
            Raise(board, "OnDragDrop", new DragEventArgs(new DataObject(dragged), 0, screen.X, screen.Y,
                DragDropEffects.Move, DragDropEffects.Move));
        }

        void DropFromReserve(PieceType type, string cell)
        {
            // The piece is taken from the reserve of the side to move, and the drag source names
            // that side's taken pieces.
            bool white = state.MoveOf == PieceColor.White;
            Reserve reserve = white ? state.reserveWhite : state.reserveBlack;
            DropOnBoard(reserve.findPiece(type), white ? sourcePieceType.pieceTakenByWhite : sourcePieceType.pieceTakenByBlack, cell);
        }

        void MoveOnBoard(string from, string to)
        {
            DropOnBoard(state.board.PieceAt(JoinedGame.Cell(from)), sourcePieceType.SPT_MainBoard, to);
        }

        /// <summary>
        /// White drops king and rook and presses its clock, black drops its king and presses, then
        /// white moves the rook, leaving 4 history entries.
        /// </summary>
        void PlayKingsAndRook()
        {
            DropFromReserve(PieceType.King, "e1");
            DropFromReserve(PieceType.Rook, "a1");
            PressClock(PieceColor.White);
            DropFromReserve(PieceType.King, "e8");
            PressClock(PieceColor.Black);
            MoveOnBoard("a1", "a4");
        }

        [Fact]
        public void DropIsFinishedByTheClockButton()
        {
            DropFromReserve(PieceType.King, "e1");

            // A dropped piece stands on the board but the drop stays open until the clock is
            // pressed; then the turn, the clocks and the opened reserve pass to black.
            Assert.True(state.IsTakingOutFromReserveGoing);
            Assert.Equal(PieceType.King, state.board.PieceAt(JoinedGame.Cell("e1")).pieceType);

            PressClock(PieceColor.White);

            Assert.Equal(2, history.Count);
            Assert.Equal(PieceColor.Black, state.MoveOf);
            Assert.Equal(PieceColor.Black, clocks.MoveOf);
            Assert.True(Field<ReserveBoard>(form, "reserveBoardBlack").Opened);
            Assert.False(Field<ReserveBoard>(form, "reserveBoardWhite").Opened);
            Assert.Equal("Ke1", notation[1].WhiteMove);
        }

        [Fact]
        public void DroppedPiecesGoBackToTheReserveByMenu()
        {
            DropFromReserve(PieceType.King, "e1");
            DropFromReserve(PieceType.Pawn, "a2");

            Menu("returnToReserveToolStripMenuItem");

            // Returning the dropped pieces empties the board, refills the white reserve to 16 and
            // adds no history entry.
            Assert.Empty(state.board.aPieces);
            Assert.Equal(16, state.reserveWhite.aPieces.Count);
            Assert.False(state.IsTakingOutFromReserveGoing);
            Assert.Equal(1, history.Count);
        }

        [Fact]
        public void ViewMenuRotatesTheBoard()
        {
            MainBoard board = Field<MainBoard>(form, "mainBoard");

            Menu("rotateBoardToolStripMenuItem");

            Assert.True(board.Rotated);
        }

        [Fact]
        public void DragOfOtherDataIsRefusedByTheBoardAndTheReserve()
        {
            foreach (string name in new string[] { "mainBoard", "reserveBoardWhite" })
            {
                Control target = Field<Control>(form, name);
                Point screen = target.PointToScreen(new Point(30, 30));
                // Plain text data is offered, which both controls must answer with no drop effect.
                DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.Text, "e2-e4"), 0, screen.X, screen.Y,
                    DragDropEffects.Move, DragDropEffects.Move);

                Raise(target, "OnDragOver", e);

                Assert.Equal(DragDropEffects.None, e.Effect);
            }
        }

        [Fact]
        public void ClockButtonIsRefusedWithoutADrop()
        {
            // Without a drop, pressing the clock changes neither the history nor the side to move.
            PressClock(PieceColor.White);

            Assert.Equal(1, history.Count);
            Assert.Equal(PieceColor.White, state.MoveOf);
            Assert.Equal(PieceColor.White, clocks.MoveOf);
        }

        [Fact]
        public void NewGameMenuStartsAFreshGame()
        {
            PlayKingsAndRook();
            Assert.Equal(4, history.Count);

            Menu("newToolStripMenuItem");

            Assert.Equal(1, history.Count);
            Assert.Equal(1, notation.Count);
            Assert.Empty(state.board.aPieces);
            Assert.Equal(16, state.reserveWhite.aPieces.Count);
            Assert.Equal(PieceColor.White, state.MoveOf);
            Assert.Equal(PieceColor.White, clocks.MoveOf);
        }

        [Fact]
        public void HistoryAndNotationFollowEachOther()
        {
            PlayKingsAndRook();
            HistoryNotation table = Field<HistoryNotation>(form, "historyNotation");
            DataGridView grid = Field<DataGridView>(table, "dataGridView1");
            Assert.Equal(4, table.Position);

            // Selecting row 1, column 1 of the grid moves the history to position 2, before
            // black's king drop, with black to move. Next and First then move the table with the
            // history.
            grid.CurrentCell = grid.Rows[1].Cells[1];
            Application.DoEvents();

            Assert.Equal(2, history.Position);
            Assert.Null(state.board.PieceAt(JoinedGame.Cell("e8")));
            Assert.Equal(PieceColor.Black, state.MoveOf);
            Assert.Equal(PieceColor.Black, clocks.MoveOf);

            Menu("nextToolStripMenuItem");

            Assert.Equal(3, history.Position);
            Assert.Equal(3, table.Position);
            Assert.Equal(PieceType.King, state.board.PieceAt(JoinedGame.Cell("e8")).pieceType);

            Menu("firstToolStripMenuItem");

            Assert.Equal(1, table.Position);
            Assert.Empty(state.board.aPieces);
        }

        [Fact]
        public void MoveAfterSteppingBackReplacesTheMovesAfterIt()
        {
            PlayKingsAndRook();
            // After e8-d8 there are 5 entries; two steps back give position 3. A new move there
            // discards the later entries, so there are 4, the rook never reached a4, and notation
            // row 2 is the new move.
            MoveOnBoard("e8", "d8");
            Menu("previousToolStripMenuItem");
            Menu("previousToolStripMenuItem");
            Assert.Equal(3, history.Position);
            Assert.Equal(5, history.Count);

            MoveOnBoard("a1", "a2");

            Assert.Equal(4, history.Count);
            Assert.Equal(4, history.Position);
            Assert.Equal("Ra1-a2", notation[2].WhiteMove);
            Assert.Equal("2", notation[2].Index);
            Assert.Equal(3, notation.Count);
            Assert.Null(state.board.PieceAt(JoinedGame.Cell("a4")));
        }
    }
}

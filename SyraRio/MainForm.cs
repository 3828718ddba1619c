using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyraRio.Common;
using SyraRio.Model;

namespace SyraRio
{
    /// <summary>
    /// Main window: creates the model, the tools and the controls, joins them and starts a game
    /// when it opens.
    /// </summary>
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            historyNotation.LoadComponentSettings();
            NewGame();
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            historyNotation.SaveComponentSettings();
        }

        private void NewGame()
        {
            WithoutNotationPositionEvents(gameState.Reset);
            chessClocks.Reset();
            chessClocks.Start();
        }

        /// <summary>
        /// Runs a change during which the notation table selects cells that are not the player's
        /// choice (it is rebuilt, or it follows the history), so they do not move the history.
        /// </summary>
        private void WithoutNotationPositionEvents(MethodInvoker change)
        {
            bool raise = historyNotation.RaisePositionChangeEvents;
            historyNotation.RaisePositionChangeEvents = false;
            change();
            historyNotation.RaisePositionChangeEvents = raise;
        }

        /// <summary>
        /// After a walk through the history or a load, the clocks run for the side to move and
        /// show the times recorded at the new position.
        /// </summary>
        private void FollowHistory()
        {
            gameState.PlayAgain();
            chessClocks.ShowIntermediateTime(gameHistory.ElapsedTime(PieceColor.White),
                gameHistory.ElapsedTime(PieceColor.Black));
        }

        #region Menu handlers
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewGame();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WithoutNotationPositionEvents(delegate { gameLoadSave.LoadGame(); });
            FollowHistory();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gameLoadSave.SaveGame();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void firstToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gameHistory.MoveFirst();
            FollowHistory();
        }

        private void previousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gameHistory.MovePrevious();
            FollowHistory();
        }

        private void nextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gameHistory.MoveNext();
            FollowHistory();
        }

        private void lastToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gameHistory.MoveLast();
            FollowHistory();
        }

        private void returnToReserveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gameState.CancelTakinOutIntoReserve();
        }

        private void rotateBoardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mainBoard.rotate();
        }
        #endregion

        #region Joining handlers
        /// <summary>
        /// A move made after stepping back replaces the moves after the cursor.
        /// </summary>
        private void gameState_ArisingMoveAction(object sender, MoveActionArisingEventsArgs e)
        {
            if (!gameHistory.IsLast)
                WithoutNotationPositionEvents(gameHistory.RemoveRemains);
        }

        private void gameState_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "LastMoveOf")
                chessClocks.MoveOf = gameState.LastMoveOf;
        }

        /// <summary>
        /// A clock button only ends a drop from the reserve; a board move passes the turn by
        /// itself.
        /// </summary>
        private void chessClocks_SwitchGoing(object sender, CancelEventArgs e)
        {
            e.Cancel = !gameState.IsTakingOutFromReserveGoing;
        }

        private void historyNotation_PositionChanged(object sender, EventArgs e)
        {
            gameHistory.MoveTo(historyNotation.Position);
            FollowHistory();
        }

        private void gameHistory_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Position")
                WithoutNotationPositionEvents(delegate { historyNotation.Position = gameHistory.Position; });
        }

        private void gameState_PawnTransforming(object sender, PawnTransformingEventsArgs e)
        {
            PieceType bishop = PieceType.BishopBlack;
            if (e.CellColor == PieceColor.White)
                bishop = PieceType.BishopWhite;
            PieceType[] pieces = { PieceType.Queen, PieceType.Rook, bishop, PieceType.Knight };
            string[] names = { "Queen", "Rook", "Bishop", "Knight" };

            using (Form dialog = new Form())
            {
                dialog.Text = "Promote the pawn to";
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.MinimizeBox = false;
                dialog.MaximizeBox = false;
                dialog.ClientSize = new Size(pieces.Length * 80 + 8, 40);
                for (int i = 0; i < pieces.Length; i++)
                {
                    Button button = new Button();
                    button.Text = names[i];
                    button.Tag = pieces[i];
                    button.DialogResult = DialogResult.OK;
                    button.SetBounds(8 + i * 80, 8, 72, 24);
                    button.Click += delegate(object s, EventArgs a) { e.SelectedPiece = (PieceType)((Button)s).Tag; };
                    dialog.Controls.Add(button);
                }
                e.Cancel = (dialog.ShowDialog(this) != DialogResult.OK);
            }
        }
        #endregion
    }
}

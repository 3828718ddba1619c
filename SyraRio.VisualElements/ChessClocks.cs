/*
 * Two elapsed-time indicators and one clickable button image per side, where a repaint timer
 * redraws both indicators while the clocks run. Start and Stop drive only the indicator of the
 * side in moveOf, and isTicking records that the clocks are running. A button click first raises
 * SwitchGoing. Unless a handler cancels, it sets MoveOf, which swaps the button images and, while
 * ticking, stops one indicator and starts the other, and then it notifies GameState.
 * ShowIntermediateTime puts given times on both indicators, and a second timer polls until the
 * delay has passed and then restores the live times.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyraRio.Model;
using SyraRio.Common;

namespace SyraRio.VisualElements
{
    /// <summary>
    /// Two clocks, black above and white below, with a button for each player; pressing one passes
    /// the move to the other side unless a SwitchGoing handler cancels it.
    /// </summary>
    public class ChessClocks : UserControl
    {
        /// <summary>
        /// Only triggers redraws and is enabled between Start and Stop, so stopped clocks keep
        /// their last drawn value.
        /// </summary>
        private Timer timer;
        private ClockIndicator clockIndicatorBlack;
        private ClockIndicator clockIndicatorWhite;
        private Label lblBlack;
        private Label lblWhite;
        private ImageList imageList1;
        /// <summary>
        /// Polls for the end of an intermediate display. ShowIntermediateTime enables it, and
        /// StopShowIntermediateTime and Reset disable it.
        /// </summary>
        private Timer showIntermediateTimer;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only changePlayerMoveOf assigns this, which keeps the button images and the running
        /// indicator in step with it.
        /// </summary>
        private PieceColor moveOf = PieceColor.White;
        private GameState gameState=null;
        /// <summary>
        /// True from Start until Stop. changePlayerMoveOf reads it to decide whether to hand the
        /// running time over, and Stop reads it to add the turn only once.
        /// </summary>
        private bool isTicking = false;
        /// <summary>
        /// How long ShowIntermediateTime keeps the given times on show, in milliseconds.
        /// </summary>
        private int intermediateTimeDelay = 2000;
        /// <summary>
        /// Compared against the current time on each showIntermediateTimer tick.
        /// </summary>
        private DateTime intermediateTimeEnd;
        private DateTime intermediateTimeTurned;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChessClocks));
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.lblBlack = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblWhite = new System.Windows.Forms.Label();
            this.clockIndicatorWhite = new ClockIndicator(this.components);
            this.clockIndicatorBlack = new ClockIndicator(this.components);
            this.showIntermediateTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // lblBlack
            // 
            this.lblBlack.ImageIndex = 1;
            this.lblBlack.ImageList = this.imageList1;
            this.lblBlack.Location = new System.Drawing.Point(3, 3);
            this.lblBlack.Margin = new System.Windows.Forms.Padding(3);
            this.lblBlack.Name = "lblBlack";
            this.lblBlack.Size = new System.Drawing.Size(24, 24);
            this.lblBlack.TabIndex = 6;
            this.lblBlack.Click += new System.EventHandler(this.lblBlack_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "24_button.png");
            this.imageList1.Images.SetKeyName(1, "24_buttonPressed.png");
            // 
            // lblWhite
            // 
            this.lblWhite.ImageIndex = 0;
            this.lblWhite.ImageList = this.imageList1;
            this.lblWhite.Location = new System.Drawing.Point(3, 94);
            this.lblWhite.Margin = new System.Windows.Forms.Padding(3);
            this.lblWhite.Name = "lblWhite";
            this.lblWhite.Size = new System.Drawing.Size(24, 24);
            this.lblWhite.TabIndex = 7;
            this.lblWhite.Click += new System.EventHandler(this.lblWhite_Click);
            // 
            // clockIndicatorWhite
            // 
            this.clockIndicatorWhite.BackColor = System.Drawing.Color.Gray;
            this.clockIndicatorWhite.Location = new System.Drawing.Point(3, 69);
            this.clockIndicatorWhite.Name = "clockIndicatorWhite";
            this.clockIndicatorWhite.Size = new System.Drawing.Size(72, 19);
            this.clockIndicatorWhite.skinParser = null;
            this.clockIndicatorWhite.TabIndex = 3;
            this.clockIndicatorWhite.TimeElapsed = System.TimeSpan.Parse("00:00:00");
            // 
            // clockIndicatorBlack
            // 
            this.clockIndicatorBlack.BackColor = System.Drawing.Color.Gray;
            this.clockIndicatorBlack.Location = new System.Drawing.Point(3, 33);
            this.clockIndicatorBlack.Name = "clockIndicatorBlack";
            this.clockIndicatorBlack.Size = new System.Drawing.Size(72, 19);
            this.clockIndicatorBlack.skinParser = null;
            this.clockIndicatorBlack.TabIndex = 2;
            this.clockIndicatorBlack.TimeElapsed = System.TimeSpan.Parse("00:00:00");
            // 
            // showIntermediateTimer
            // 
            this.showIntermediateTimer.Tick += new System.EventHandler(this.showIntermediateTimer_Tick);
            // 
            // ChessClocks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.lblWhite);
            this.Controls.Add(this.lblBlack);
            this.Controls.Add(this.clockIndicatorWhite);
            this.Controls.Add(this.clockIndicatorBlack);
            this.Name = "ChessClocks";
            this.Size = new System.Drawing.Size(78, 121);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Handlers may set Cancel to keep the move from passing.
        /// </summary>
        private System.ComponentModel.CancelEventHandler switchGoingHandlers;
        [global::System.ComponentModel.Category("SyraRio")]
        [global::System.ComponentModel.Browsable(true)]
        public event System.ComponentModel.CancelEventHandler SwitchGoing
        {
            // Synchronized on an instance accessor locks this control, so concurrent subscribe and
            // unsubscribe calls do not lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                switchGoingHandlers += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                switchGoingHandlers -= value;
            }
        }

        /// <summary>
        /// Every subscribed handler receives the same args in subscription order, so a later
        /// handler sees, and can reset, Cancel set by an earlier one.
        /// </summary>
        private void OnSwitchGoing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (switchGoingHandlers != null) switchGoingHandlers(sender, e);
        }

        public ChessClocks()
        {
            InitializeComponent();
            // Since the field already holds White, this call changes nothing; the label images
            // start from the designer values.
            MoveOf = moveOf;
        }
        /// <summary>
        /// Matches the field's initial value, so the designer omits White from generated code.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(global::SyraRio.Common.PieceColor.White)]
        [global::System.ComponentModel.Description("whose move is it")]
        [global::System.ComponentModel.Category("SyraRio")]
        [global::System.ComponentModel.Browsable(true)]
        public PieceColor MoveOf
        {
            get
            {
                return moveOf;
            }
            set
            {
                changePlayerMoveOf(value);
            }
        }

        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.Category("SyraRio")]
        [global::System.ComponentModel.Description("Assign GameState (Reserve State is part of it)")]
        public GameState GameState
        {
            get
            {
                return gameState;
            }
            set
            {
                // With null, button clicks still switch the move but skip
                // OnFinishedTakingOutFromReserve.
                gameState = value;
            }
        }

        [global::System.ComponentModel.Description("IntermediateTimeDelay in miliseconds")]
        [global::System.ComponentModel.Browsable(true)]
        [global::System.ComponentModel.Category("SyraRio")]
        public int IntermediateTimeDelay
        {
            get
            {
                return intermediateTimeDelay;
            }
            set
            {
                // Not checked; zero or a negative value ends an intermediate display on the next
                // poll tick.
                intermediateTimeDelay = value;
            }
        }

        public void Reset()
        {
            // Switching the move here while ticking stops and restarts the clocks before they are
            // reset.
            MoveOf = PieceColor.White;
            // Resetting an indicator leaves its ticking state unchanged, so when the clocks are
            // running White counts on from zero.
            clockIndicatorWhite.Reset();
            clockIndicatorBlack.Reset();
            // Only the polling stops here; the indicators' Reset clears their intermediate flag.
            showIntermediateTimer.Enabled = false;
        }
        public void Start()
        {
            timer.Enabled = true;
            // Calling Start again while running resets the turn start of the running indicator,
            // which drops the time since the previous Start.
            if (moveOf == PieceColor.White) clockIndicatorWhite.Start();
            else clockIndicatorBlack.Start();
            isTicking = true;
        }
        public void Stop()
        {
            timer.Enabled = false;
            // The flag prevents a second Stop from adding the same turn again.
            if (isTicking)
            {
                isTicking = false;
                if (moveOf == PieceColor.White) clockIndicatorWhite.Stop();
                else clockIndicatorBlack.Stop();
            }
        }

        /// <summary>
        /// With the default delay of 2000, a call at time t shows the given times until the first
        /// poll tick later than t plus 2 seconds. A new call before then restarts the period.
        /// </summary>
        public void ShowIntermediateTime(TimeSpan timeWhite, TimeSpan timeBlack)
        {
            clockIndicatorWhite.ShowIntermediateTime(timeWhite);
            clockIndicatorBlack.ShowIntermediateTime(timeBlack);
            intermediateTimeTurned = DateTime.Now;
            // The display ends on the first showIntermediateTimer tick after this moment, so it
            // can last up to one tick longer than the delay.
            intermediateTimeEnd = intermediateTimeTurned + TimeSpan.FromMilliseconds(intermediateTimeDelay);
            showIntermediateTimer.Enabled = true;
        }

        public void StopShowIntermediateTime()
        {
            clockIndicatorWhite.StopShowIntermediateTime();
            clockIndicatorBlack.StopShowIntermediateTime();
            showIntermediateTimer.Enabled = false;
        }

        private void showIntermediateTimer_Tick(object sender, EventArgs e)
        {
            // The comparison is strict, so a tick landing exactly on the end time keeps the
            // display one more tick.
            if (DateTime.Now > intermediateTimeEnd) StopShowIntermediateTime();
        }

        /// <summary>
        /// Called only by the MoveOf setter. The side to move gets image 0 and the other side image
        /// 1.
        /// </summary>
        private void changePlayerMoveOf(PieceColor newMoveOf)
        {
            // Setting the side already to move does nothing, so its clock keeps running without
            // restarting.
            if (newMoveOf != moveOf)
            {
                moveOf = newMoveOf;
                switch (moveOf)
                {
                    case PieceColor.White:
                        lblWhite.ImageIndex = 0;
                        lblBlack.ImageIndex = 1;
                        if (isTicking)
                        {
                            // Stop is called before Start so the outgoing player's time is added
                            // before the incoming clock begins.
                            clockIndicatorBlack.Stop();
                            clockIndicatorWhite.Start();
                        }
                        break;

                    case PieceColor.Black:
                        lblWhite.ImageIndex = 1;
                        lblBlack.ImageIndex = 0;
                        if (isTicking)
                        {
                            clockIndicatorWhite.Stop();
                            clockIndicatorBlack.Start();
                        }
                        break;
                }
            }
        }

        
        /// <summary>
        /// Only redraws; elapsed time comes from the clock, so a late tick does not lose time.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            clockIndicatorBlack.Draw();
            clockIndicatorWhite.Draw();
        }

        /// <summary>
        /// Black's button ends Black's turn and ends any take-out from reserve.
        /// </summary>
        private void lblBlack_Click(object sender, EventArgs e)
        {
            // A fresh args object starts with Cancel false for each click, so the move passes
            // unless some handler sets Cancel to true.
            CancelEventArgs ev = new CancelEventArgs();
            OnSwitchGoing(this, ev);
            if (!ev.Cancel)
            {
                // If White is already to move, MoveOf does nothing, but the reserve take-out is
                // still finished below.
                MoveOf = PieceColor.White;
                if (gameState != null)
                {
                    gameState.OnFinishedTakingOutFromReserve();
                }
            }
        }

        private void lblWhite_Click(object sender, EventArgs e)
        {
            CancelEventArgs ev = new CancelEventArgs();
            OnSwitchGoing(this, ev);
            if (!ev.Cancel)
            {
                // Same flow as Black's button. Pressing White's button while Black is to move
                // leaves the clocks as they are and only finishes the take-out.
                MoveOf = PieceColor.Black;
                if (gameState != null)
                {
                    gameState.OnFinishedTakingOutFromReserve();
                }
            }
        }
    }
}

/*
 * Shows a game clock as digit images painted into an off-screen buffer and keeps time across
 * turns. Start marks when a turn begins, Stop adds that turn's span to the stored total, and
 * TimeElapsed adds the running span while ticking. Draw repaints only the digit slots whose value
 * changed since the last pass and invalidates each of those slots, so OnPaint copies the buffer to
 * the screen. Nothing in the class calls Draw on a schedule, so callers drive the refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SyraRio.Tools;

namespace SyraRio.VisualElements
{
    public class ClockIndicator : Control
    {
        #region Visual Elements
        private ImageList imlBackGround;
        private System.ComponentModel.IContainer components = null;

        private TimeSpan m_tsnTimeLimit = new TimeSpan(0, 0, 0);
        private bool m_blnIsTicking = false;
        /// <summary>
        /// While set, DrawIndicator shows intermediateTime instead of the running clock.
        /// </summary>
        private bool isIntermediateTimeDisplayed;
        private TimeSpan intermediateTime;
        /// <summary>
        /// Time from finished turns; while ticking, TimeElapsed adds the span since m_dtmTurnStart
        /// on each read.
        /// </summary>
        private TimeSpan m_tsnTimeElapsed;
        private DateTime m_dtmTurnStart;

        private ImageList imlNumbers;
        private SkinParser m_skinParser;
        private BufferedGraphicsContext context;
        private BufferedGraphics bufferedGraphics;
        /// <summary>
        /// Digits currently in the buffer for each slot; DrawIndicator skips a slot whose digit has
        /// not changed.
        /// </summary>
        private LastDrawed lastDrawed;


        private Image imBackGround;
        private Image imNumbers;
        /// <summary>
        /// Pixel geometry of the number strip and layout: figures are 9x13 and sit 1 px apart, 3 px
        /// from the left and top. m_separatorWidth is narrower than a figure by m_separatorDelta,
        /// which DrawFigure subtracts once past slot 1 and again past slot 4.
        /// </summary>
        private int m_figureWidth = 9;
        private int m_figureHeight = 13;
        private int m_figureDistance = 1;
        private int m_shiftLeft = 3;
        private int m_shiftTop = 3;
        private int m_separatorWidth = 7;
        private int m_separatorDelta;
        #endregion //Visual Elements

        /// <summary>
        /// Also frees the buffer allocated in prepareDrawing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (bufferedGraphics != null))
            {
                bufferedGraphics.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClockIndicator));
            this.imlBackGround = new System.Windows.Forms.ImageList(this.components);
            this.imlNumbers = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // imlBackGround
            // 
            this.imlBackGround.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlBackGround.ImageStream")));
            this.imlBackGround.TransparentColor = System.Drawing.Color.Transparent;
            this.imlBackGround.Images.SetKeyName(0, "backGround.png");
            // 
            // imlNumbers
            // 
            this.imlNumbers.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlNumbers.ImageStream")));
            this.imlNumbers.TransparentColor = System.Drawing.Color.Transparent;
            this.imlNumbers.Images.SetKeyName(0, "numbers.png");
            this.ResumeLayout(false);

        }

        [global::System.ComponentModel.Browsable(true)]
        public SkinParser skinParser
        {
            get 
            { 
                return m_skinParser; 
            }
            set 
            {
                m_skinParser = value;
                

            }
        }
        public DateTime TurnStartTime
        {
            get { return m_dtmTurnStart; }
        }
        public bool IsTicking
        {
            get { return m_blnIsTicking; }
        }
        public TimeSpan TimeElapsed
        {
            get
            {
                // A stored 1:00 with a turn begun 30 s ago reads as 1:30; the setter changes only
                // the stored total.
                return m_blnIsTicking ? m_tsnTimeElapsed + (DateTime.Now - m_dtmTurnStart) : m_tsnTimeElapsed;
            }
            set
            {
                m_tsnTimeElapsed = value;
            }
        }
        public TimeSpan TimeLimit
        {
            get { return m_tsnTimeLimit; }
        }
        public TimeSpan TimeRemaining
        {
            get { return m_tsnTimeLimit - m_tsnTimeElapsed; }
        }




        public ClockIndicator()
        {
            InitializeComponent();
            Reset();
            // Must follow InitializeComponent, which fills the image lists, and precede
            // DrawIndicator, which writes into the buffer allocated here.
            prepareDrawing();
            DrawIndicator();
        }
        public ClockIndicator(IContainer container) : this()
        {
            // Registering with the container lets the container's disposal reach this control.
            container.Add(this);
        }

        public void Reset()
        {
            // Fresh -1 markers make the next draw repaint every slot; a default struct would hold
            // zeros and skip slots showing 0. Reset neither repaints nor changes the ticking flag.
            lastDrawed = new LastDrawed(true);
            m_tsnTimeElapsed = new TimeSpan(0, 0, 0);
            m_dtmTurnStart = DateTime.Now;
            isIntermediateTimeDisplayed = false;
        }
        public void Start()
        {
            m_blnIsTicking = true;
            // Only marks the turn start; the stored total is kept.
            m_dtmTurnStart = DateTime.Now;
        }
        public void Stop()
        {
            m_blnIsTicking = false;
            // Folds the finished turn into the stored total, so later reads return a fixed value.
            m_tsnTimeElapsed += (DateTime.Now - m_dtmTurnStart);
        }
        public void Revert()
        {
            // Stops without adding the current turn's span, so the clock falls back to the total
            // held before Start.
            m_blnIsTicking = false;
            m_dtmTurnStart = DateTime.Now;
        }
        internal void ShowIntermediateTime(TimeSpan time)
        {
            // The given time stays on display, whether or not the clock ticks, until
            // StopShowIntermediateTime or Reset.
            intermediateTime = time;
            isIntermediateTimeDisplayed = true;
        }
        internal void StopShowIntermediateTime()
        {
            isIntermediateTimeDisplayed = false;
        }
        public void Draw()
        {
            DrawIndicator();
        }
        private void prepareDrawing()
        {
            // 9 - 7 = 2 px, the amount that later slots shift left.
            m_separatorDelta = m_figureWidth - m_separatorWidth;

            imBackGround = imlBackGround.Images[0];
            // The control takes the background's size, and the buffer below covers exactly that
            // area.
            this.Width = imBackGround.Width;
            this.Height = imBackGround.Height;

            imNumbers = imlNumbers.Images[0];

            Rectangle srcRect = new Rectangle(0, 0, imBackGround.Width, imBackGround.Height);

            context = BufferedGraphicsManager.Current;
            Rectangle out_rect = new Rectangle(0, 0, this.Width, this.Height);
            // The screen Graphics is needed only to create a compatible buffer and is disposed
            // right after.
            using (Graphics targetGraphics = this.CreateGraphics())
                bufferedGraphics = context.Allocate(targetGraphics, out_rect);
            // The background is painted once; later passes overwrite only the digit rectangles.
            bufferedGraphics.Graphics.DrawImage(imBackGround, srcRect, srcRect, GraphicsUnit.Pixel);
        }

        private void DrawIndicator()
        {
            TimeSpan curTime;
            int curFigure;
            if (!isIntermediateTimeDisplayed) curTime = TimeElapsed;
            else curTime = intermediateTime;


            int number, digitL, digitH;

            // Only the low hour digit is compared and drawn, and it spans slots 0 and 1.
            number = curTime.Hours;
            digitH = number / 10;
            digitL = number % 10;

            curFigure = digitL;

            if (lastDrawed.HoursL != curFigure)
            {
                // A zero low digit puts strip figure 10 in both slots 0 and 1; otherwise the digit
                // goes to slot 0 and figure 12 to slot 1. At 2 hours, figure 2 is drawn at slot 0.
                if (digitL == 0)
                {
                    DrawFigure(bufferedGraphics, 10, 0);
                    DrawFigure(bufferedGraphics, 10, 1);
                }
                else
                {
                    DrawFigure(bufferedGraphics, curFigure, 0);
                    DrawFigure(bufferedGraphics, 12, 1);
                }
                lastDrawed.HoursL = digitL;
            }


            number = curTime.Minutes;
            digitH = number / 10;
            digitL = number % 10;
            if (lastDrawed.MinutesH != digitH)
            {
                DrawFigure(bufferedGraphics, digitH, 2);
                lastDrawed.MinutesH = digitH;
            }

            if (lastDrawed.MinutesL != digitL)
            {
                DrawFigure(bufferedGraphics, digitL, 3);
                // Figure 12 at slot 4 is redrawn with each new low minute digit; 37 minutes puts 3
                // at slot 2 and 7 at slot 3.
                DrawFigure(bufferedGraphics, 12, 4);
                lastDrawed.MinutesL = digitL;
            }
             

            // 45 seconds puts 4 at slot 5 and 5 at slot 6.
            number = curTime.Seconds;
            digitH = number / 10;
            digitL = number % 10;
            if (lastDrawed.SecondsH != digitH)
            {
                DrawFigure(bufferedGraphics, digitH, 5);
                lastDrawed.SecondsH = digitH;
            }

            if (lastDrawed.SecondsL != digitL)
            {
                DrawFigure(bufferedGraphics, digitL, 6);
                lastDrawed.SecondsL = digitL;
            }
        }

        private void DrawFigure(BufferedGraphics bufferedGraphics, int figure, byte coord)
        {
            // Figures sit side by side in the strip, so figure n starts at n*9; figure 12 is read
            // from x = 108.
            Rectangle srcRect = new Rectangle(figure * m_figureWidth, 0, m_figureWidth, m_figureHeight);

            // Slot x = 3 + coord*10, less 2 past slot 1 and 2 more past slot 4; slot 2 lands at 21
            // and slot 5 at 49.
            int dstXLeftCorner = m_shiftLeft + coord * (m_figureWidth + m_figureDistance);

            if (coord > 1) //after Hours
            {
                dstXLeftCorner -= m_separatorDelta; 
            }
            if (coord > 4) //after Minutes
            {
                dstXLeftCorner -= m_separatorDelta;
            }

            Rectangle dstRect = new Rectangle(dstXLeftCorner, m_shiftTop, m_figureWidth, m_figureHeight);
            bufferedGraphics.Graphics.DrawImage(imNumbers, dstRect, srcRect, GraphicsUnit.Pixel);
            // Only this rectangle is invalidated, so the next paint covers just the changed slot.
            this.Invalidate(dstRect);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // The buffer already holds the full picture, so painting is a straight copy.
            bufferedGraphics.Render(pe.Graphics);
        }

        /// <summary>
        /// Per-slot record of drawn digits; the -1 set by the constructor never equals a digit
        /// 0..9.
        /// </summary>
        struct LastDrawed
        {
            public int HoursL ;
            public int MinutesH;
            public int MinutesL;
            public int SecondsH;
            public int SecondsL;
            public LastDrawed(bool reset)
            {
                HoursL=-1;
                MinutesH=-1;
                MinutesL=-1;
                SecondsH=-1;
                SecondsL=-1;
            }
        }
    }
}

/*
 * Shows a game's move history in a grid bound to a NotationHelper and keeps a current position,
 * counted in plies, in step with the selected cell. Assigning DataSource binds the helper and
 * subscribes to its list changes. Cell entry and arrow keys turn a grid cell into a ply with
 * PointToPosition, and SetPosition clamps it, selects the matching cell from PositionToPoint and
 * raises PositionChanged. SetPosition reads notationHelper.Count, so DataSource must be assigned
 * before Position is set or a cell is entered. Column widths, display order and reserve-column
 * visibility are kept in user-scoped HistoryNotationSettings: the Load and Reset paths apply them
 * through setSettings, and Save copies the grid back before storing.
 */
namespace SyraRio.VisualElements
{
    using System;
    using System.ComponentModel;
	using System.Configuration;
    using System.Windows.Forms;
    using SyraRio.Tools;
    using SyraRio.Model;
    using SyraRio.Common;

    /// <summary>
    /// This user control shows played game history in table similar to chess magazines
    /// </summary>
    public partial class HistoryNotation : UserControl, IPersistComponentSettings
    {
        #region Fields
        /// <summary>
        /// Set of seralizable wrapper around played pairs of moves
        /// </summary>
        private NotationHelper notationHelper;
        /// <summary>
        /// Persisted column layout: setSettings applies it to the grid and SaveComponentSettings
        /// fills it from the grid.
        /// </summary>
        private HistoryNotationSettings historyNotationSettings = new HistoryNotationSettings();
        /// <summary>
        /// When false, SetPosition still moves the selection and updates currentPosition, but
        /// OnPositionChanged stays silent.
        /// </summary>
        private bool raisePositionChangeEvents = true;

        /// <summary>
        /// These flags mirror the Visible state of the two reserve columns; they should be changed
        /// through their properties so the grid follows.
        /// </summary>
        private bool isViewWhiteReserve;
        private bool isViewBlackReserve; 
        /// <summary>
        /// Starts at 0, a value SetPosition never stores because it clamps to at least 1, so the
        /// first SetPosition call always selects a cell and raises the event.
        /// </summary>
        private int currentPosition;
        #endregion

        #region Properties
        /// <summary>
        /// Assign GameState (Board State is part of it) 
        /// </summary>
        [Category("SyraRio")]
        [Browsable(true)]
        [Description("Assign GameState (Board State is part of it)")]
        [DefaultValue("")]
        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get 
            {
                // Null until a helper has been assigned.
                return this.notationHelper; 
            }
            set
            {
                // Null assignments are ignored, so the previous helper stays bound and subscribed.
                if (value != null)
                {
                    // The previous helper no longer rebinds this control.
                    if (this.notationHelper != null)
                        this.notationHelper.ListChanged -= new ListChangedEventHandler(notationHelper_ListChanged);
                    // The cast throws InvalidCastException if the value is not a NotationHelper.
                    this.notationHelper = (NotationHelper)value;
                    notationHelperBindingSource.DataSource = this.notationHelper;

                    // prevent similar handlers
                    this.notationHelper.ListChanged -= new ListChangedEventHandler(notationHelper_ListChanged);
                    this.notationHelper.ListChanged += new ListChangedEventHandler(notationHelper_ListChanged);

                    // Passing true makes the grid re-read the bound item's properties, not only
                    // the row values; SetColumnsCaption runs afterwards so the helper's titles
                    // replace the designer headers.
                    ResetBindings(true);
                    SetColumnsCaption();
                }
            }
        }

        /// <summary>
        /// Set current position as a number of plys (all half moves if we treat 1.e4 e5 as 2 plys)
        /// </summary>
        public int Position
        {
            get
            {
                return this.currentPosition;
            }
            set
            {
                // The value passes through SetPosition's clamping, so reading back can differ from
                // what was set: with 3 move pairs, setting 9 reads back 6 and setting 0 reads back
                // 1.
                SetPosition(value);
            }
        }

        /// <summary>
        /// Lets callers move the selection without notifying PositionChanged subscribers.
        /// </summary>
        public bool RaisePositionChangeEvents
        {
            get
            {
                return this.raisePositionChangeEvents;
            }
            set
            {
                raisePositionChangeEvents = value;
            }
        }

        public bool IsViewWhiteReserve
        {
            get
            {
                return isViewWhiteReserve;
            }
            set
            {
                isViewWhiteReserve = value;
                // Columns are looked up by Name; hiding a column leaves its bound data in place.
                this.dataGridView1.Columns["WhiteReserve"].Visible = isViewWhiteReserve;
            }
        }

        public bool IsViewBlackReserve
        {
            get
            {
                return isViewBlackReserve;
            }
            set
            {
                isViewBlackReserve = value;
                this.dataGridView1.Columns["BlackReserve"].Visible = isViewBlackReserve;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised when position is changed
        /// </summary>
        public event EventHandler PositionChanged;
        /// <summary>
        /// Fires only when the flag is on and at least one handler is attached; the sender is this
        /// control with empty EventArgs.
        /// </summary>
        private void OnPositionChanged()
        {
            if (raisePositionChangeEvents)
            {
                if (PositionChanged != null)
                {
                    this.PositionChanged(this, new EventArgs());
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public HistoryNotation()
        {
            // The binding source is created inside InitializeComponent, so it must run before
            // ResetBindings.
            InitializeComponent();

            // set bilding
            ResetBindings(true);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Resets all metadata if it is neccessary (if something changed in the table it is represented via needed data for datagrid)
        /// </summary>
        /// <param name="metadataChanged">True if metadata was changed</param>
        public void ResetBindings(bool metadataChanged)
        {
            // With metadataChanged true, bound controls refresh their column schema as well as
            // their values.
            this.notationHelperBindingSource.ResetBindings(metadataChanged);
        }

        /// <summary>
        /// The position here is a row index in the bound list (one row per move pair), not a ply
        /// count like Position.
        /// </summary>
        public void ResetItem(int position)
        {
            this.notationHelperBindingSource.ResetItem(position);
        }
        #endregion

        #region Notation helper handler
        /// <summary>
        /// Only an added item at index 0, the first move pair of a game, forces a full rebinding
        /// with metadata; later additions and other change types get no extra reset here.
        /// </summary>
        private void notationHelper_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                if (e.NewIndex == 0) //  when there is no movement yet
                {
                    ResetBindings(true);
                }
            }
        }
        #endregion

        #region Component Settings
        /// <summary>
        /// Settings are always reported as savable; the setter discards its value.
        /// </summary>
        bool IPersistComponentSettings.SaveSettings {
            get {
                return true;
            }
            set {
            }
        }

        /// <summary>
        /// The key is the control's Name; assignments are ignored.
        /// </summary>
        string IPersistComponentSettings.SettingsKey {
            get {
                return Name;
            }
            set {
            }
        }

        void IPersistComponentSettings.LoadComponentSettings() {
            LoadComponentSettings();
        }

        void IPersistComponentSettings.SaveComponentSettings() {
            SaveComponentSettings();
        }

        /// <summary>
        /// Reset brings back the DefaultSettingValue attributes (widths 20/60/60/70/70, order 0 to
        /// 4, both reserves visible), then setSettings pushes them into the grid.
        /// </summary>
        void IPersistComponentSettings.ResetComponentSettings() {
            this.historyNotationSettings.Reset();
            setSettings();
        }

        /// <summary>
        /// Reload discards unsaved in-memory values and re-reads the stored user settings before
        /// they are applied.
        /// </summary>
        public void LoadComponentSettings()
        {
            // load settings
            this.historyNotationSettings.Reload();

            setSettings();
        }

        public void SaveComponentSettings()
        {
            // save settings
            this.historyNotationSettings.ColumnWidthIndex = this.dataGridView1.Columns["index"].Width;
            // DisplayIndex is the on-screen order, which the user can change because the grid
            // allows column reordering.
            this.historyNotationSettings.ColumnOrderIndex = this.dataGridView1.Columns["index"].DisplayIndex;
            this.historyNotationSettings.ColumnWidthWhiteMove = this.dataGridView1.Columns["WhiteMove"].Width;
            this.historyNotationSettings.ColumnOrderWhiteMove = this.dataGridView1.Columns["WhiteMove"].DisplayIndex;
            this.historyNotationSettings.ColumnWidthBlackMove = this.dataGridView1.Columns["BlackMove"].Width;
            this.historyNotationSettings.ColumnOrderBlackMove = this.dataGridView1.Columns["BlackMove"].DisplayIndex;
            this.historyNotationSettings.ColumnWidthWhiteReserve = this.dataGridView1.Columns["WhiteReserve"].Width;
            this.historyNotationSettings.ColumnOrderWhiteReserve = this.dataGridView1.Columns["WhiteReserve"].DisplayIndex;
            this.historyNotationSettings.ColumnWidthBlackReserve = this.dataGridView1.Columns["BlackReserve"].Width;
            this.historyNotationSettings.ColumnOrderBlackReserve = this.dataGridView1.Columns["BlackReserve"].DisplayIndex;

            // Visibility is read from the properties, which mirror the columns' Visible flags.
            this.historyNotationSettings.IsWhiteReserveVisible = this.IsViewWhiteReserve;
            this.historyNotationSettings.IsBlackReserveVisible = this.IsViewBlackReserve;

            // Nothing is written to the store until this call; the menu toggles and column drags
            // change only the grid.
            this.historyNotationSettings.Save();
        }

        /// <summary>
        /// The Comments column has no stored width or order; it fills the remaining width and takes
        /// whatever display slot the other five leave.
        /// </summary>
        private void setSettings()
        {
            this.dataGridView1.Columns["index"].Width = this.historyNotationSettings.ColumnWidthIndex;
            // Assigning a DisplayIndex shifts the other columns to make room, so the final order
            // follows from assigning these one after another in this sequence.
            this.dataGridView1.Columns["index"].DisplayIndex = this.historyNotationSettings.ColumnOrderIndex;
            this.dataGridView1.Columns["WhiteMove"].Width = this.historyNotationSettings.ColumnWidthWhiteMove;
            this.dataGridView1.Columns["WhiteMove"].DisplayIndex = this.historyNotationSettings.ColumnOrderWhiteMove;
            this.dataGridView1.Columns["BlackMove"].Width = this.historyNotationSettings.ColumnWidthBlackMove;
            this.dataGridView1.Columns["BlackMove"].DisplayIndex = this.historyNotationSettings.ColumnOrderBlackMove;
            this.dataGridView1.Columns["WhiteReserve"].Width = this.historyNotationSettings.ColumnWidthWhiteReserve;
            this.dataGridView1.Columns["WhiteReserve"].DisplayIndex = this.historyNotationSettings.ColumnOrderWhiteReserve;
            this.dataGridView1.Columns["BlackReserve"].Width = this.historyNotationSettings.ColumnWidthBlackReserve;
            this.dataGridView1.Columns["BlackReserve"].DisplayIndex = this.historyNotationSettings.ColumnOrderBlackReserve;
            // Going through the properties also updates each column's Visible flag.
            this.IsViewWhiteReserve = this.historyNotationSettings.IsWhiteReserveVisible;
            this.IsViewBlackReserve = this.historyNotationSettings.IsBlackReserveVisible;
        }
        
        /// <summary>
        /// Each click flips the white reserve column between shown and hidden.
        /// </summary>
        private void whiteReserveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.IsViewWhiteReserve = !this.IsViewWhiteReserve;
        }

        private void blackReserveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.IsViewBlackReserve = !this.IsViewBlackReserve;
        }
        #endregion

        /// <summary>
        /// Without a helper the designer header texts stay in place.
        /// </summary>
        public void SetColumnsCaption()
        {
            if (notationHelper != null)
            {
                DataGridViewColumnCollection dataGridViewColumnCollection = this.dataGridView1.Columns;
                dataGridViewColumnCollection["index"].HeaderText = this.notationHelper.TitleIndex;
                dataGridViewColumnCollection["WhiteMove"].HeaderText = this.notationHelper.TitleMoveWhite;
                dataGridViewColumnCollection["BlackMove"].HeaderText = this.notationHelper.TitleMoveBlack;
                dataGridViewColumnCollection["WhiteReserve"].HeaderText = this.notationHelper.TitleReserveWhite;
                dataGridViewColumnCollection["BlackReserve"].HeaderText = this.notationHelper.TitleReserveBlack;
                dataGridViewColumnCollection["Comments"].HeaderText = this.notationHelper.TitleComments;
            }
        }

        /// <summary>
        /// The entered cell becomes a ply and goes through Position, so the usual clamping and
        /// event apply.
        /// </summary>
        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            Position = PointToPosition(e.ColumnIndex, e.RowIndex);
        }

        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // The grid has MultiSelect off, so at most one cell is selected and index 0 is that
            // cell.
            if (dataGridView1.SelectedCells.Count > 0)
            {
                // Arrow moves start from the selected cell's ply, not from currentPosition.
                int newPosition = PointToPosition(dataGridView1.SelectedCells[0].ColumnIndex,
                    dataGridView1.SelectedCells[0].RowIndex);
                bool moved = false;
                switch (e.KeyCode)
                {
                    case Keys.Up:
                        e.Handled = true;
                        // Up from the first row can go to zero or below; SetPosition raises that
                        // to the first position.
                        --newPosition; --newPosition; // two moves per line
                        moved = true;
                        break;
                    // Down adds a full move pair; going past the last ply is cut back by
                    // SetPosition's upper bound.
                    case Keys.Down:
                        e.Handled = true;
                        ++newPosition; ++newPosition; // two moves per line
                        moved = true;
                        break;
                    case Keys.Left:
                        e.Handled = true;
                        // Left from ply 1 gives 0, which SetPosition raises back to 1.
                        --newPosition;
                        moved = true;
                        break;
                    case Keys.Right:
                        // Right steps one ply, from a white move to the black move of the same
                        // pair.
                        ++newPosition;
                        moved = true;
                        e.Handled = true;
                        break;
                }
                // Other keys leave Handled false, so the grid's default key handling still applies
                // to them.
                if (moved)
                {
                    this.Position = newPosition;
                }
            }
        }

        /// <summary>
        /// Upper bound is two plies per move pair; the lower bound is position 1, the start of the
        /// game.
        /// </summary>
        private void SetPosition(int newPosition)
        {
            // Example: with 3 move pairs the upper bound is 6, so 7 becomes 6; with an empty list
            // the bound is 0, and the lower check then raises the value to 1.
            if (newPosition > notationHelper.Count * 2)
            {
                newPosition = notationHelper.Count * 2;
            }
            if (newPosition < 1)
            {
                newPosition = 1;
            }

            // Setting the current value again neither changes the selection nor raises
            // PositionChanged.
            if (this.currentPosition != newPosition)
            {
                CellPoint cell = PositionToPoint(newPosition);
                try
                {
                    // An index outside the grid's rows, for example row 0 of an empty list, throws
                    // here; the empty catch skips the selection but the position and event below
                    // still happen.
                    System.Windows.Forms.DataGridViewCell currentRowCell = dataGridView1.Rows[cell.Y].Cells[cell.X];
                    if (!currentRowCell.Selected)
                    {
                        // The grid is single-select, but Mono's grid keeps the old selection.
                        dataGridView1.ClearSelection();
                        dataGridView1.Rows[cell.Y].Cells[cell.X].Selected = true;
                    }
                }
                catch
                {
                }
                // Stored even when the cell could not be selected, so Position and the grid
                // selection can differ.
                this.currentPosition = newPosition;
                OnPositionChanged();
            }
        }

        /// <summary>
        /// Turns a ply into a cell, where column 1 is the white move and column 2 the black move.
        /// Examples: 0 or 1 gives row 0, column 1; 2 gives row 1, column 1; 3 gives row 1, column
        /// 2; 4 gives row 2, column 1.
        /// </summary>
        private CellPoint PositionToPoint(int position)
        {
            CellPoint point = new CellPoint();
            if (position > notationHelper.Count * 2)
            {
                position = notationHelper.Count * 2;
            }

            // Every position up to 1, including zero and negatives, maps to the white cell of the
            // first row.
            if (position <= 1)
            {
                point.X = 1;
                point.Y = 0;
            }
            else
            {
                point.Y = position / 2;
                point.X = position % 2 + 1;
            }
            return point;
        }

        /// <summary>
        /// Columns left of the white move clamp to 1 and columns right of the black move clamp to
        /// 2. Example: row 2 in the Comments column becomes column 2, and 2 * 2 + 2 - 1 gives ply
        /// 5.
        /// </summary>
        private int PointToPosition(int column, int row)
        {
            int position;

            if (column > 1)
                column = 2;
            else if (column < 1)
                column = 1;

            position = row * 2 + column - 1;

            // Only the white cell of row 0 yields 0, and it is raised to 1 to match SetPosition's
            // lower bound.
            if (position == 0)
                position = 1;

            return position;
        }
    }

    /// <summary>
    /// User-scoped layout of the history grid, each value stored under a key that matches its
    /// property name. The defaults equal the designer's column widths and the order index, white,
    /// black, white reserve, black reserve.
    /// </summary>
    internal sealed class HistoryNotationSettings : ApplicationSettingsBase {
        
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("20")]
        public int ColumnWidthIndex {
            get {
                // The indexer returns object; the cast relies on the stored value being an int,
                // with the default parsed from the attribute string.
                return ((int)(this["ColumnWidthIndex"]));
            }
            set {
                this["ColumnWidthIndex"] = value;
            }
        }
        
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("0")]
        public int ColumnOrderIndex {
            get {
                return ((int)(this["ColumnOrderIndex"]));
            }
            set {
                this["ColumnOrderIndex"] = value;
            }
        }
        
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("60")]
        public int ColumnWidthWhiteMove {
            get {
                return ((int)(this["ColumnWidthWhiteMove"]));
            }
            set {
                this["ColumnWidthWhiteMove"] = value;
            }
        }
        
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("1")]
        public int ColumnOrderWhiteMove {
            get {
                return ((int)(this["ColumnOrderWhiteMove"]));
            }
            set {
                this["ColumnOrderWhiteMove"] = value;
            }
        }
        
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("60")]
        public int ColumnWidthBlackMove {
            get {
                return ((int)(this["ColumnWidthBlackMove"]));
            }
            set {
                this["ColumnWidthBlackMove"] = value;
            }
        }
        
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("2")]
        public int ColumnOrderBlackMove {
            get {
                return ((int)(this["ColumnOrderBlackMove"]));
            }
            set {
                this["ColumnOrderBlackMove"] = value;
            }
        }
        
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("70")]
        public int ColumnWidthWhiteReserve {
            get {
                return ((int)(this["ColumnWidthWhiteReserve"]));
            }
            set {
                this["ColumnWidthWhiteReserve"] = value;
            }
        }
        
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("3")]
        public int ColumnOrderWhiteReserve {
            get {
                return ((int)(this["ColumnOrderWhiteReserve"]));
            }
            set {
                this["ColumnOrderWhiteReserve"] = value;
            }
        }
        
        /// <summary>
        /// Both reserve columns default to visible, which is what Reset restores.
        /// </summary>
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool IsWhiteReserveVisible {
            get {
                return ((bool)(this["IsWhiteReserveVisible"]));
            }
            set {
                this["IsWhiteReserveVisible"] = value;
            }
        }
        
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("70")]
        public int ColumnWidthBlackReserve {
            get {
                return ((int)(this["ColumnWidthBlackReserve"]));
            }
            set {
                this["ColumnWidthBlackReserve"] = value;
            }
        }
        
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("4")]
        public int ColumnOrderBlackReserve {
            get {
                return ((int)(this["ColumnOrderBlackReserve"]));
            }
            set {
                this["ColumnOrderBlackReserve"] = value;
            }
        }
        
        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("true")]
        public bool IsBlackReserveVisible {
            get {
                return ((bool)(this["IsBlackReserveVisible"]));
            }
            set {
                this["IsBlackReserveVisible"] = value;
            }
        }
    }
}

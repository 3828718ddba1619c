/*
 * Keeps a bindable table of chess moves, one row per full move, by listening to a GameHistory's
 * ListChanged event and building rows from its MoveActions. An initializing action adds a row
 * holding only the two reserves. Each white action increments moveNumber and adds a row, and each
 * black action fills the black half of the last row. Resets either clear everything or trim rows
 * after a history index, and item changes recompute a reserve cell. The text comes from a
 * MoveFormatter built with the same NotationOptions object that the designer-visible string
 * properties write into. The IBindingList and IList surface is read-only, with no sorting or
 * searching.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using SyraRio.Common;
using SyraRio.Model;

namespace SyraRio.Tools
{
	/// <summary>
	/// Deriving from Component lets the helper sit on a form in the designer and be disposed
	/// together with its container.
	/// </summary>
	public class NotationHelper: Component,
                                            IBindingList, IList, ICollection, IEnumerable, INotifyPropertyChanged
	{
        /// <summary>
        /// Only the initial capacity of internalList; the list still grows past 50 rows.
        /// </summary>
        const int MeanHistoryLength = 50;//50 - mean size of list

        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// When the history starts with an initializing action, the row index equals the move
        /// number stored in the row: row 0 holds the opening reserves and row n holds the n-th
        /// white and black moves.
        /// </summary>
        List<WholeMoveDescription> internalList = new List<WholeMoveDescription>(MeanHistoryLength);// collection of notation desctiptions of moves

        /// <summary>
        /// One shared instance: every notation property below reads and writes its fields, and
        /// Initialize passes this same object to the MoveFormatter.
        /// </summary>
        NotationOptions notationOptions = new NotationOptions();

        private MoveFormatter moveFormatter;

        private GameHistory gameHistory;
        [Browsable(true)]
        [Category("SyraRio")]
        [Description("Assign GameHistory for handling events of GameHistory")]
        public GameHistory GameHistory
        {
            get
            {
                return gameHistory;
            }
            set
            {
                // Assigning null is ignored, so the current history stays attached.
                if (value != null)
                {
                    // The previous history no longer changes this list.
                    if (gameHistory != null)
                        gameHistory.ListChanged -= new ListChangedEventHandler(gameHistory_ListChanged);
                    gameHistory = value;
                    // Removing before adding keeps at most one subscription from this helper on
                    // the history, even if the same object is assigned again. Delegates built from
                    // the same method and target compare equal, so the removal matches the earlier
                    // addition.
                    gameHistory.ListChanged -= new ListChangedEventHandler(gameHistory_ListChanged);
                    gameHistory.ListChanged += new ListChangedEventHandler(gameHistory_ListChanged);
                }
            }
        }

        /// <summary>
        /// Incremented before each white row is built, reset to 0 by Clear, and set back by
        /// RemoveRemains. The initializing row reuses its current value without changing it.
        /// </summary>
        int moveNumber;// number of last full move


        /// <summary>
        /// These constants are used only in the DefaultValue attributes below, which the designer
        /// compares with the current value to decide whether a property shows as changed and is
        /// serialized. They set no values; the NotationOptions constructor does.
        /// </summary>
        const string ReportIndex = "#";

        const string KingNotationDefault = "K";
        const string QueenNotationDefault = "Q";
        const string RookNotationDefault = "R";
        const string KnightNotationDefault = "N";
        const string BishopNotationDefault = "B";
        const string BishopWhiteNotationDefault = "Bw";
        const string BishopBlackNotationDefault = "Bb";


        const string PawnNotationDefault = "P";
        const string PawnsNotationDefault = "PP";

        const string CastleLongNotationDefault = "0-0-0";
        const string CastleShortNotationDefault = "0-0";

        const string AttackNotationDefault = "x";
        const string CheckNotationDefault = "+";
        const string MateNotationDefault = "#";
        const string MoveEndNotationDefault = "<>";
        const string ReserveBlackNotationDefault = "Rb";
        const string ReserveWhiteNotationDefault = "Rw";

        const string TMoveWhite = "White";
        const string TMoveBlack = "Black";
        const string TReserveWhite = "Reserve White";
        const string TReserveBlack = "Reserve Black";
        const string TComments = "Comments";


        #region properties NotationOptions

        /// <summary>
        /// Each property passes straight through to a notationOptions field, so a change affects
        /// only rows formatted afterwards. Rows already built keep their stored strings, and
        /// Refresh only raises a Reset without reformatting them.
        /// </summary>
        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(KingNotationDefault)]
        public string KingNotation
        {
            get { return notationOptions.King; }
            set { notationOptions.King = value; }
        }

        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(QueenNotationDefault)]
        public string QueenNotation
        {
            get { return notationOptions.Queen; }
            set { notationOptions.Queen = value; }
        }

        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(RookNotationDefault)]
        public string RookNotation
        {
            get { return notationOptions.Rook; }
            set { notationOptions.Rook = value; }
        }

        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(KnightNotationDefault)]
        public string KnightNotation
        {
            get { return notationOptions.Knight; }
            set { notationOptions.Knight = value; }
        }

        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(BishopNotationDefault)]
        public string BishopNotation
        {
            get { return notationOptions.Bishop; }
            set { notationOptions.Bishop = value; }
        }

        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(BishopWhiteNotationDefault)]
        public string BishopWhiteNotation
        {
            get { return notationOptions.BishopWhite; }
            set { notationOptions.BishopWhite = value; }
        }

        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(BishopBlackNotationDefault)]
        public string BishopBlackNotation
        {
            get { return notationOptions.BishopBlack; }
            set { notationOptions.BishopBlack = value; }
        }



        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(PawnNotationDefault)]
        public string PawnNotation
        {
            get { return notationOptions.Pawn; }
            set { notationOptions.Pawn = value; }
        }

        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(PawnsNotationDefault)]
        public string PawnsNotation
        {
            get { return notationOptions.Pawns; }
            set { notationOptions.Pawns = value; }
        }


        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(CastleLongNotationDefault)]
        public string CastleLongNotation
        {
            get { return notationOptions.CastleLong; }
            set { notationOptions.CastleLong = value; }
        }

        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(CastleShortNotationDefault)]
        public string CastleShortNotation
        {
            get { return notationOptions.CastleShort; }
            set { notationOptions.CastleShort = value; }
        }



        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(AttackNotationDefault)]
        public string AttackNotation
        {
            get { return notationOptions.Attack; }
            set { notationOptions.Attack = value; }
        }

        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(CheckNotationDefault)]
        public string CheckNotation
        {
            get { return notationOptions.Check; }
            set { notationOptions.Check = value; }
        }



        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(MateNotationDefault)]
        public string MateNotation
        {
            get { return notationOptions.Mate; }
            set { notationOptions.Mate = value; }
        }

        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(MoveEndNotationDefault)]
        public string MoveEndNotation
        {
            get { return notationOptions.MoveEnd; }
            set { notationOptions.MoveEnd = value; }
        }



        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(ReserveBlackNotationDefault)]
        public string ReserveBlackNotation
        {
            get { return notationOptions.ReserveBlack; }
            set { notationOptions.ReserveBlack = value; }
        }

        [Category("Notation")]
        [Description("NotationOptions")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(ReserveWhiteNotationDefault)]
        public string ReserveWhiteNotation
        {
            get { return notationOptions.ReserveWhite; }
            set { notationOptions.ReserveWhite = value; }
        }

        [Category("Notation")]
        [Description("TitleIndex")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(ReportIndex)]
        public string TitleIndex
        {
            get { return notationOptions.TitleIndex; }
            set { notationOptions.TitleIndex = value; }
        }

        [Category("Notation")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(TMoveWhite)]
        public string TitleMoveWhite
        {
            get { return notationOptions.TitleMoveWhite; }
            set { notationOptions.TitleMoveWhite = value; }
        }

        [Category("Notation")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(TMoveBlack)]
        public string TitleMoveBlack
        {
            get { return notationOptions.TitleMoveBlack; }
            set { notationOptions.TitleMoveBlack = value; }
        }

        [Category("Notation")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(TReserveWhite)]
        public string TitleReserveWhite
        {
            get { return notationOptions.TitleReserveWhite; }
            set { notationOptions.TitleReserveWhite = value; }
        }

        [Category("Notation")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(TReserveBlack)]
        public string TitleReserveBlack
        {
            get { return notationOptions.TitleReserveBlack; }
            set { notationOptions.TitleReserveBlack = value; }
        }

        [Category("Notation")]
        [Localizable(true)]
        [Browsable(true)]
        [DefaultValue(TComments)]
        public string TitleComments
        {
            get { return notationOptions.TitleComments; }
            set { notationOptions.TitleComments = value; }
        }
        #endregion properties NotationOptions



        private bool raiseListChangeEvents = true;//if it is true, then ListChanged and PropertiesChanged occure, else SILENTE  ( true - default) 
        /// <summary>
        /// Every method that raises ListChanged checks this flag, Refresh included. It must
        /// therefore be set back to true before Refresh can announce changes that were made
        /// silently.
        /// </summary>
        [Category("SyraRio")]
        [Description("RaiseListChangeEvents, do not be in silence")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool RaiseListChangeEvents
        {
            get { return raiseListChangeEvents; }
            set { raiseListChangeEvents = value; }
        }


        /// <summary>
        /// Returned as SyncRoot; this class itself never locks on it.
        /// </summary>
        object lockObj = new Object();
        public int MoveNumber
        {
            get { return moveNumber; }
        }


        /// <summary>
        /// Both constructors end in Initialize, so the formatter exists and moveNumber is 0 before
        /// any history is attached.
        /// </summary>
        public NotationHelper()
        {
            this.InitializeComponent();
            Initialize();
        }

        public NotationHelper(System.ComponentModel.IContainer container)
        {
            // Registering with the container makes the container dispose this component along with
            // the others it holds.
            container.Add(this);
            this.InitializeComponent();
            Initialize();
        }

        private void Initialize()
        {
            moveFormatter = new MoveFormatter(notationOptions, 8);
            moveNumber = 0;
        }

        /// <summary>
        /// Appends a row as given without touching moveNumber, and raises ItemAdded with the new
        /// last index.
        /// </summary>
        public void Add(WholeMoveDescription item)
        {
            internalList.Add(item);
            if (raiseListChangeEvents)
            {
                OnListChanged(this, new ListChangedEventArgs(ListChangedType.ItemAdded, internalList.Count - 1));
            }
        }


        /// <summary>
        /// Turns one new history action into table text: a white action opens a row and a black
        /// action completes the last one.
        /// </summary>
        void Append(MoveAction moveAction)// cell will chenged
        {
            // Builds a row numbered with the current moveNumber (0 after Clear), with empty move
            // cells and both reserve cells taken from the current game state.
            if (moveAction.ActionType == MoveActionTypes.Initializing)
            {
                // this action is only reserve stay
                string newWhiteMove = "";
                string newWhiteReserve = moveFormatter.FormatReserveStay(gameHistory.GameState.reserveWhite);
                string newBlackMove = "";
                string newBlackReserve = moveFormatter.FormatReserveStay(gameHistory.GameState.reserveBlack);
                WholeMoveDescription w = new WholeMoveDescription(moveNumber, newWhiteMove, newWhiteReserve, newBlackMove, newBlackReserve);
                Add(w);
            }
            else
            {
                
                switch (moveAction.MoveOf)
                {
                    case PieceColor.White:
                        string newWhiteMove = moveFormatter.FormatAction(moveAction);
                        string newWhiteReserve = "";
                        // While the history reports its game state as out of date, the reserve
                        // cell stays empty. UpdateItem can fill it when the history raises
                        // ItemChanged for this index.
                        if (!gameHistory.IsGameStateIsOutOfDate) newWhiteReserve =
                             moveFormatter.FormatReserveStay(gameHistory.GameState.reserveWhite);
                        // Example: after the initializing row 0, the first white action raises
                        // moveNumber to 1 and adds row 1.
                        moveNumber++;
                        WholeMoveDescription w = new WholeMoveDescription(moveNumber, newWhiteMove, newWhiteReserve);
                        Add(w);
                        break;
                    case PieceColor.Black:
                        string newBlackMove = moveFormatter.FormatAction(moveAction);
                        string newBlackReserve = "";
                        if (!gameHistory.IsGameStateIsOutOfDate) newBlackReserve =
                            moveFormatter.FormatReserveStay(gameHistory.GameState.reserveBlack);
                        // A black action never adds a row or changes moveNumber, so a row must
                        // already exist. On an empty list, index -1 throws
                        // ArgumentOutOfRangeException.
                        int lastIndex = internalList.Count - 1;
                        // The existing row object is changed in place, so ItemChanged rather than
                        // ItemAdded is raised for its index.
                        w = internalList[lastIndex];
                        w.BlackMove = newBlackMove;
                        w.BlackReserve = newBlackReserve;
                        if (raiseListChangeEvents)
                        {
                            OnListChanged(this, new ListChangedEventArgs(ListChangedType.ItemChanged, lastIndex));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Maps a history index to a row. Index 0 maps to the reserve row, 1 to row 1 white, 2 to
        /// row 1 black, 3 to row 2 white and 4 to row 2 black. The row must already exist.
        /// </summary>
        void UpdateItem(MoveAction ma, int gameHistoryIndex)// 0-based COUNT OF MOVES FROM 0
        {
            // Odd indices are white halves. Index 0 is even, so it takes the black branch and
            // rewrites the black reserve of row 0. An index whose row does not exist yet throws
            // ArgumentOutOfRangeException from the list.
            int moveIndex = (gameHistoryIndex + 1) / 2;
            bool white = gameHistoryIndex % 2 == 1;

            WholeMoveDescription row = internalList[moveIndex];

            if (white)
            {
                // Only the reserve cell is recomputed, from the game state as it is now; the move
                // text in the row is left unchanged.
                string whiteReserve = moveFormatter.FormatReserveStay(gameHistory.GameState.reserveWhite);
                row.WhiteReserve = whiteReserve;
                // For the white half, ItemChanged is raised only when the row is the last one,
                // while the black branch below always raises it.
                if (moveIndex == Count - 1)//last item changed
                {
                    if (raiseListChangeEvents)
                    {
                        OnListChanged(this, new ListChangedEventArgs(ListChangedType.ItemChanged, moveIndex));
                    }
                }
            }
            else
            {
                string blackReserve = moveFormatter.FormatReserveStay(gameHistory.GameState.reserveBlack);
                row.BlackReserve = blackReserve;
                if (raiseListChangeEvents)
                {
                    OnListChanged(this, new ListChangedEventArgs(ListChangedType.ItemChanged, moveIndex));
                }
            }
        }

        /// <summary>
        /// Announces a single Reset instead of one removal per row, so bound controls re-read the
        /// whole list.
        /// </summary>
        internal void RemoveRange(int index, int count)
        {
            internalList.RemoveRange(index, count);
            if (raiseListChangeEvents)
            {
                OnListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        /// <summary>
        /// Also resets moveNumber to 0, so a following initializing action builds row 0 and the
        /// next white move is numbered 1.
        /// </summary>
        internal void Clear()
        {
            internalList.Clear();
            moveNumber = 0; 
            if (raiseListChangeEvents)
            {
                OnListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        /// <summary>
        /// Changes no data; it only tells bound controls to re-read every row.
        /// </summary>
        internal void Refresh()
        {
            if (raiseListChangeEvents)
            {
                OnListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        /// <summary>
        /// The typed indexer also tells a binding source the row type while the list is still
        /// empty, so the grid's columns are bound from the start.
        /// </summary>
        public WholeMoveDescription this[int index]
        {
            get { return internalList[index]; }
        }

        public int Count
        {
            get
            {
                return internalList.Count;
            }
        }

        /// <summary>
        /// Drops every row after the one holding the given history index. Index 3 keeps rows 0 and
        /// 1 and removes from row 2; index 4 removes from row 3. moveNumber goes back to the last
        /// row kept, so the next white move is numbered after it.
        /// </summary>
        private void RemoveRemains(int gameHistoryFromIndex)
        {
            // If no rows follow the kept ones, howMany is 0 and nothing is removed. A from-index
            // whose row lies beyond the list makes howMany negative, and List.RemoveRange rejects
            // that with ArgumentOutOfRangeException.
            int moveFrom = gameHistoryFromIndex / 2 + 1;
            int howMany = this.Count - moveFrom;
            RemoveRange(moveFrom, howMany);
            moveNumber = moveFrom - 1;
        }


        /// <summary>
        /// Returns the ToString text of the last row, or an empty string when there are no rows.
        /// </summary>
        public string current()
        {
            if (internalList.Count > 0)
                return internalList[internalList.Count - 1].ToString();
            else return "";
        }

        #region INotifyPropertiesChanged Members

        /// <summary>
        /// Handler storage for PropertyChanged; OnPropertyChanged raises it only when at least one
        /// handler is attached.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedEvent;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                propertyChangedEvent += value;
            }

            remove
            {
                propertyChangedEvent -= value;
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region IBindingList Members

        /// <summary>
        /// The binding surface is read-only: AllowEdit, AllowNew and AllowRemove return false,
        /// IsSorted returns false, and every sort, index, search and AddNew member throws
        /// NotSupportedException.
        /// </summary>
        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();        
        }

        object IBindingList.AddNew()
        {
            throw new NotSupportedException();
        }

        bool IBindingList.AllowEdit
        {
            get { return false; }
        }

        bool IBindingList.AllowNew
        {
            get { return false; }
        }

        bool IBindingList.AllowRemove
        {
            get { return false; }
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        bool IBindingList.IsSorted
        {
            get { return false; }
        }

        /// <summary>
        /// Backs both the public ListChanged event and the explicit IBindingList.ListChanged, so
        /// OnListChanged reaches a handler added through either one.
        /// </summary>
        ListChangedEventHandler listChangedEvent;

        public event ListChangedEventHandler ListChanged
        {
            add
            {
                listChangedEvent += value;
            }

            remove
            {
                listChangedEvent -= value;
            }
        }

        event ListChangedEventHandler IBindingList.ListChanged
        {
            add
            {
                listChangedEvent += value;
            }

            remove
            {
                listChangedEvent -= value;
            }
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveSort()
        {
            throw new NotSupportedException();
        }

        ListSortDirection IBindingList.SortDirection
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Tells binding consumers that ListChanged reports changes to this list.
        /// </summary>
        bool IBindingList.SupportsChangeNotification
        {
            get { return true; }
        }

        bool IBindingList.SupportsSearching
        {
            get { return false; }
        }

        bool IBindingList.SupportsSorting
        {
            get { return false; }
        }


        #endregion


        #region IList Members

        /// <summary>
        /// All IList mutators, the indexer setter included, throw NotSupportedException. Rows
        /// change only through the history handler and this class's own Add, RemoveRange and Clear.
        /// </summary>
        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        void IList.Clear()
        {
            throw new NotSupportedException();
        }

        bool IList.Contains(object value)
        {
            // Any value that is not a WholeMoveDescription, null included, throws
            // ArgumentException instead of returning false; the same holds for IndexOf.
            if (!(value is WholeMoveDescription))
            {
                throw new ArgumentException();
            }
            return internalList.Contains(value as WholeMoveDescription);
        }

        int IList.IndexOf(object value)
        {
            if (!(value is WholeMoveDescription))
            {
                throw new ArgumentException();
            }
            return internalList.IndexOf(value as WholeMoveDescription);
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reports a list that can grow but cannot be edited by callers: IsFixedSize is false while
        /// IsReadOnly is true.
        /// </summary>
        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { return true; }
        }

        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }

        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        object IList.this[int index]
        {
            get
            {
                return internalList[index];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region ICollection Members

        void ICollection.CopyTo(Array array, int index)
        {
            // A WholeMoveDescription array uses List.CopyTo. Any other array is filled slot by
            // slot with SetValue, which throws if the element type does not fit or the array is
            // too short.
            if (array is WholeMoveDescription[])
            {
                internalList.CopyTo(array as WholeMoveDescription[], index);
            }
            else
            {
                int j = index;
                foreach(WholeMoveDescription move in internalList)
                {
                    array.SetValue(move, j++);
                }
            }
        }

        /// <summary>
        /// IsSynchronized is false, so callers that share the list across threads must lock
        /// SyncRoot themselves.
        /// </summary>
        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get
            {
                return lockObj;
            }
        }

        #endregion


        #region IEnumerable Members

        /// <summary>
        /// Enumerates the live internal list, so adding or removing a row during enumeration makes
        /// the List enumerator throw InvalidOperationException.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return internalList.GetEnumerator();
        }

        #endregion
        /// <summary>
        /// Raises the event with the given sender; every call in this class passes this.
        /// </summary>
        protected virtual void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (listChangedEvent != null)
            {
                listChangedEvent(sender, e);
            }
        }

        /// <summary>
        /// Translates history notifications into row changes. Other ListChangedType values, such as
        /// ItemDeleted or ItemMoved, are ignored.
        /// </summary>
        private void gameHistory_ListChanged(object sender, ListChangedEventArgs e)
        {
            // check the type of list changed
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                    // The action is read back through the history's IList indexer, so the history
                    // must already hold it at NewIndex when it raises the event.
                    MoveAction ma = (MoveAction)((IList)this.GameHistory)[e.NewIndex];
                    Append(ma);
                    break;
                case ListChangedType.Reset:
                    // NewIndex -1 clears all rows and resets moveNumber; any other index keeps the
                    // row holding that history index and drops the rows after it.
                    if (e.NewIndex == -1) Clear();
                    else RemoveRemains(e.NewIndex);
                    break;
                case ListChangedType.ItemChanged:
                    ma = (MoveAction)((IList)this.GameHistory)[e.NewIndex];
                    UpdateItem(ma, e.NewIndex);
                    break;
            }
        }

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// Detaching removes the history's reference to this helper through the handler, so
				// a history that lives longer stops updating a disposed component.
				if (gameHistory != null)
					gameHistory.ListChanged -= new ListChangedEventHandler(gameHistory_ListChanged);
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}

/*
 * Keeps the list of move actions of one game and the current position within it, and exposes them
 * to data binding as a read-only IBindingList. Position counts the actions applied to the bound
 * GameState, so Current is the action at index Position - 1 and the next one to replay is at index
 * Position. New actions arrive through the GameState's MoveActionArised event, which appends them
 * and advances the position. A NewGame state change clears the list and seeds it with an
 * ActionInitializing entry at position 1. Navigation replays or undoes actions through
 * GameState.MakeMove and TakeBack, and keeps MoveOf in step, either by flipping it per move or by
 * the parity of Position after a jump.
 */
using System;
using System.Collections.Generic;

using System.Collections;
using System.ComponentModel;

using SyraRio.Common;



namespace SyraRio.Model
{
    public class GameHistory :  Component, 
                                IBindingList, INotifyPropertyChanged
    {
        private GameState gameState = null;

        /// <summary>
        /// Only the initial capacity of the list; the history can grow past it.
        /// </summary>
        private const int MeanHistoryLength = 50;

        private List<MoveAction> moveActionsList;

        #region Common properties
        [Browsable(true)]
        [Category("SyraRio")]
        [Description("binded gameState")]
        [DefaultValue(null)]
        public GameState GameState
        {
            get { return this.gameState; }
            set
            {
                // A null value is ignored, so the history stays bound to the previous state.
                if (value != null)
                {
                    // The previous game state no longer reports to this history.
                    if (this.gameState != null)
                    {
                        this.gameState.StateChangedEvent -= gameState_StateChangedEvent;
                        this.gameState.MoveActionArised -= gameState_MoveActionArised;
                    }
                    this.gameState = value;

                    // Removing the handler before adding it keeps a single subscription when the
                    // same GameState instance is assigned again.
                    this.gameState.StateChangedEvent -= gameState_StateChangedEvent;
                    this.gameState.StateChangedEvent += gameState_StateChangedEvent;

                    this.gameState.MoveActionArised -= gameState_MoveActionArised;
                    this.gameState.MoveActionArised += gameState_MoveActionArised;
                }
            }
        }


        private bool raiseListChangeEvents = true;
        /// <summary>
        /// The flag also gates PropertyChanged through OnPropertyChanged. Multi-step navigation
        /// sets it to false for its loop and to true afterwards, whatever its earlier value.
        /// </summary>
        [Browsable(true)]
        [Category("SyraRio")]
        [Description("RaiseListChangeEvents, do not be in silence")]
        [DefaultValue(null)]
        /// <summary>
        /// Set this flag to true
        /// if you want to move in history
        /// Inintializer must set it to false
        /// </summary>
        public bool RaiseListChangeEvents
        {
            get { return this.raiseListChangeEvents; }
            set { this.raiseListChangeEvents = value; }
        }


        /// <summary>
        /// True when every stored action is applied. An empty list at Position 0 also counts as
        /// last.
        /// </summary>
        public bool IsLast
        {
            get { return (this.currentPosition == this.moveActionsList.Count); }
        }

        /// <summary>
        /// Position 1 means only the initializing entry added by Clear is applied, so nothing is
        /// left to take back. Position 0 also counts as first.
        /// </summary>
        public bool IsFirst
        {
            get { return (this.currentPosition < 2); }
        }
        

        /// <summary>
        /// Side to move. Every Add and every single step flips it; after multi-step navigation it
        /// is recomputed from Position.
        /// </summary>
        private PieceColor moveOf;
        public PieceColor MoveOf
        {
            get
            {
                return (this.moveOf);
            }
            set
            {
                if (!this.moveOf.Equals(value))
                {
                    this.moveOf = value;
                    OnPropertyChanged("MoveOf");
                }
            }
        }


        private int currentPosition;
        public int Position
        {
            get { return this.currentPosition; }
            // Announces the change only when the value really differs and list events are enabled.
            internal set {
                if (this.currentPosition != value)
                {
                    this.currentPosition = value;
                    OnPropertyChanged("Position");
                }
            }
        }

        /// <summary>
        /// Throws when Position is 0, because index -1 is out of range.
        /// </summary>
        internal MoveAction Current
        {
            get { return (this.moveActionsList[this.currentPosition - 1]); }
        }


        /// <summary>
        /// True only during Add(item, true), so handlers of the events raised inside that call can
        /// read it.
        /// </summary>
        private bool isGameStateIsOutOfDate = false;
        public bool IsGameStateIsOutOfDate
        {
            get { return this.isGameStateIsOutOfDate; }
        }

        #endregion


        #region Constructors

        public GameHistory()
        {
            InitializeComponent();
            Initialize();
        }

        public GameHistory(System.ComponentModel.IContainer container)
        {
            // Registers with the designer container, which can then dispose this component.
            container.Add(this);

            InitializeComponent();
            Initialize();
        }

        private void Initialize()
        {
            this.moveActionsList = new List<MoveAction>(MeanHistoryLength);
            this.moveOf = PieceColor.White;
        }
        #endregion


        /// <summary>
        /// Only White and Black are flipped; any other value stays. Assigning through MoveOf raises
        /// its property change.
        /// </summary>
        private void reverseMove()
        {
            switch (this.moveOf)
            {
                case PieceColor.White:
                    this.MoveOf = PieceColor.Black;
                    break;

                case PieceColor.Black:
                    this.MoveOf = PieceColor.White;
                    break;
            }
        }

        /// <summary>
        /// Returns the running time of the given player from the latest applied action that player
        /// made, looking at most two actions back. Returns zero when there is none. Example: at
        /// Position 5 with White asked, if index 4 is Black's action, index 3 is checked and its
        /// TotalOfPlayer is returned if it is White's.
        /// </summary>
        public TimeSpan ElapsedTime(PieceColor player)
        {
            TimeSpan value = new TimeSpan(0, 0, 0);

            if (this.currentPosition > 0)
            {
                MoveAction action = this.moveActionsList[this.currentPosition - 1];
                if (action.MoveOf == player)
                    value = action.TotalOfPlayer;
                else
                {
                    if (this.currentPosition > 1)
                    {
                        action = this.moveActionsList[this.currentPosition - 2];
                        if (action.MoveOf == player)
                            value = action.TotalOfPlayer;
                    }
                }
            }

            return (value);
        }


        #region History Members

        /// <summary>
        /// Appends without changing Position; the MoveActionArised handler advances it. ItemAdded
        /// carries the new item's index. MoveOf flips because the other side moves next.
        /// </summary>
        public void Add(MoveAction item)
        {
            this.moveActionsList.Add(item);

            if (this.raiseListChangeEvents)
            {
                OnListChanged(this, new ListChangedEventArgs(ListChangedType.ItemAdded,
                    this.moveActionsList.Count - 1));
            }

            reverseMove();
            OnPropertyChanged("Count");
        }
        public void Add(MoveAction item, bool gameStateIsOutOfDate)
        {
            this.isGameStateIsOutOfDate = gameStateIsOutOfDate;
            Add(item);
            this.isGameStateIsOutOfDate = false;
        }

        /// <summary>
        /// Reports a Reset instead of per-item removals, so bound views rebuild from scratch.
        /// </summary>
        internal void RemoveRange(int index, int count)
        {
            this.moveActionsList.RemoveRange(index, count);

            if (this.raiseListChangeEvents)
            {
                OnListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, index));
            }
        }

        internal void Clear()
        {
            // The ActionInitializing entry becomes item 0 and Position becomes 1. Add has flipped
            // MoveOf, so White is set again afterwards.
            ClearAll();
            Add(new ActionInitializing());
            Position = 1;
            MoveOf = PieceColor.White;
        }

        
        /// <summary>
        /// Removes all moves and resets the position.
        /// </summary>
        public void ClearAll()
        {
            // Sets the field directly, so no Position change is announced. MoveOf is left as it
            // was.
            this.moveActionsList.Clear();

            this.currentPosition = 0;

            if (this.raiseListChangeEvents)
            {
                OnListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        internal void Refresh()
        {
            if (this.raiseListChangeEvents)
            {
                OnListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        public int Count
        {
            get { return this.moveActionsList.Count; }
        }

        /// <summary>
        /// Undoes actions from Current backwards until Position 1. Game and list events are
        /// silenced meanwhile, so listeners see one final Position notification rather than one per
        /// step. Returns false when already first. Both event flags are set to true afterwards.
        /// </summary>
        public bool MoveFirst()
        {
            bool value = false;

            if (!IsFirst)
            {
                this.gameState.RaiseGameChangeEvents = false;
                this.raiseListChangeEvents = false;

                while (!IsFirst)
                {
                    // TakeBack must run before Position is lowered, because Current is read at
                    // Position - 1.
                    MoveAction action = Current;

                    this.gameState.TakeBack(action);

                    Position--;
                }

                this.gameState.RaiseGameChangeEvents = true;
                this.raiseListChangeEvents = true;

                alignMoveOfByPosition();

                OnPropertyChanged("Position");

                value = true;
            }

            return (value);
        }

        public bool MovePrevious()
        {
            bool value = false;

            // One step back: undoes Current, flips MoveOf and decrements Position. Returns false
            // at the first position.
            if (!IsFirst)
            {
                MoveAction action = Current;

                this.gameState.TakeBack(action);

                reverseMove();

                Position--;

                value = true;
            }

            return (value);
        }

        public bool MoveNext()
        {
            if (!IsLast)
            {
                // Index currentPosition is the first action not yet applied, because Position
                // counts applied actions.
                MoveAction action = this.moveActionsList[this.currentPosition];


                this.gameState.MakeMove(action);

                reverseMove();

                Position++;

                return (true);
            }
            else
                return (false);
        }

        public bool MoveLast()
        {
            bool value = false;

            // Same pattern as MoveFirst in the other direction, replaying each remaining action
            // until Position equals Count.
            if (!IsLast)
            {
                this.gameState.RaiseGameChangeEvents = false;
                this.raiseListChangeEvents = false;

                while (!IsLast)
                {
                    MoveAction action = this.moveActionsList[this.currentPosition];

                    this.gameState.MakeMove(action);

                    Position++;
                }

                this.gameState.RaiseGameChangeEvents = true;
                this.raiseListChangeEvents = true;

                alignMoveOfByPosition();

                OnPropertyChanged("Position");

                value = true;
            }
            
            return (value);
        }

        public int MoveTo(int newPosition)
        {
            // Clamps the target to the range 1 through Count; with an empty list the second clamp
            // brings it to 0. Example: Count 10, Position 3, MoveTo(15) becomes 10, dif is 7, and
            // the actions at indexes 3 to 9 are replayed silently.
            if (newPosition < 1)
                newPosition = 1;

            if (newPosition > this.Count)
                newPosition = this.Count;

            int dif = (newPosition - this.Position);

            if (dif != 0)
            {
                // Single steps reuse MovePrevious and MoveNext, which announce the change
                // themselves. Longer jumps silence events and announce Position once.
                if (dif == -1)
                {
                    MovePrevious();

                }
                else if (dif == 1)
                {
                    MoveNext();
                }
                else if (dif > 0)
                {
                    this.gameState.RaiseGameChangeEvents = false;
                    this.raiseListChangeEvents = false;

                    while (newPosition > this.Position)
                    {
                        MoveAction action = this.moveActionsList[this.currentPosition];

                        this.gameState.MakeMove(action);

                        this.Position++;
                    }

                    this.gameState.RaiseGameChangeEvents = true;
                    this.raiseListChangeEvents = true;

                    OnPropertyChanged("Position");
                }
                else
                {
                    this.gameState.RaiseGameChangeEvents = false;
                    this.raiseListChangeEvents = false;

                    while (newPosition < this.Position)
                    {
                        MoveAction action = this.Current;

                        this.gameState.TakeBack(action);

                        this.Position--;
                    }

                    this.gameState.RaiseGameChangeEvents = true;
                    this.raiseListChangeEvents = true;

                    OnPropertyChanged("Position");
                }

                // Recomputing from parity also covers single steps, where reverseMove has already
                // flipped MoveOf.
                alignMoveOfByPosition();
            }


            return (Position);
        }

        /// <summary>
        /// <para>Assumes current move color fitting to current Position.</para>
        /// <para>Even position means black to move.</para>
        /// <para>Otherwise - white.</para>
        /// </summary>
        public void alignMoveOfByPosition()
        {
            // Position 1, the initializing entry, gives White to move; Position 2, after one move,
            // gives Black.
            if (Position % 2 == 0)
            {
                this.MoveOf = PieceColor.Black;
            }
            else
                this.MoveOf = PieceColor.White;
        }



        /// <summary>
        /// <para>Reconstructs all moves with binded gameState
        /// to basic notation after changing GameNotationType.</para>
        /// </summary>
        public void MoveLastAndUpdateNotation()
        {
            // Works like MoveLast, but raises ItemChanged for every replayed action. It calls
            // OnListChanged directly, so the silenced flag does not stop these events. The index
            // sent is currentPosition before the increment, which is the action just made. Does
            // nothing when already last.
            if (!IsLast)
            {
                this.gameState.RaiseGameChangeEvents = false;
                this.raiseListChangeEvents = false;

                while (!IsLast)
                {
                    MoveAction action = this.moveActionsList[this.currentPosition];

                    //move it
                    this.gameState.MakeMove(action);
                    
                    
                    //reconstruct list item (primary representation) 
                    OnListChanged(this, new ListChangedEventArgs(ListChangedType.ItemChanged,
                        this.currentPosition));

                    this.Position++;
                }

                this.gameState.RaiseGameChangeEvents = true;
                this.raiseListChangeEvents = true;

                alignMoveOfByPosition();

                OnPropertyChanged("Position");
            }
        }

        /// <summary>
        /// Drops every action after the current position. Example: Count 10 at Position 6 removes
        /// indexes 6 to 9, after which IsLast is true. MoveOf is not changed.
        /// </summary>
        public void RemoveRemains()
        {
            int n = this.Count - this.currentPosition;

            RemoveRange(this.currentPosition, n);
        }
        #endregion

        #region Not inmplemented methods of interfaces
        /// <summary>
        /// Sorting, searching, adding and removing through the binding interfaces throw
        /// NotSupportedException. The list changes only through this class's own methods.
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
            get { return (false); }
        }

        bool IBindingList.AllowNew
        {
            get { return (false); }
        }

        bool IBindingList.AllowRemove
        {
            get { return (false); }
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
            get { return (false); }
        }

        public event ListChangedEventHandler ListChanged;

        protected virtual void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (this.ListChanged != null)
            {
                this.ListChanged(sender, e);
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
            get { throw new NotSupportedException(); }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get { throw new NotSupportedException(); }
        }

        bool IBindingList.SupportsChangeNotification
        {
            get { return (true); }
        }

        bool IBindingList.SupportsSearching
        {
            get { return (false); }
        }

        bool IBindingList.SupportsSorting
        {
            get { return (false); }
        }

        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        void IList.Clear()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Any argument that is not a MoveAction, null included, throws ArgumentException instead
        /// of returning false.
        /// </summary>
        bool IList.Contains(object value)
        {
            if (!(value is MoveAction))
            {
                throw new ArgumentException();
            }
            return this.moveActionsList.Contains(value as MoveAction);
        }

        int IList.IndexOf(object value)
        {
            if (!(value is MoveAction))
            {
                throw new ArgumentException();
            }

            return this.moveActionsList.IndexOf(value as MoveAction);
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        bool IList.IsFixedSize
        {
            get { return (false); }
        }

        bool IList.IsReadOnly
        {
            get { return (true); }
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

            get { return (this.moveActionsList[index]); }
            set { throw new NotSupportedException(); }
        }


        void ICollection.CopyTo(Array array, int index)
        {
            // A MoveAction array gets the typed copy. Any other array is filled element by element
            // through SetValue, which throws if an element cannot be stored in it.
            if (array is MoveAction[])
            {
                this.moveActionsList.CopyTo(
                    array as MoveAction[], index);
            }
            else
            {
                int i = index;
                foreach (MoveAction action in moveActionsList)
                {
                    array.SetValue(action, i++);
                }
            }
        }

        bool ICollection.IsSynchronized
        {
            get { return (false); }
        }

        /// <summary>
        /// Handed out as SyncRoot; this class itself never locks on it.
        /// </summary>
        object lockObj = new object();
        object ICollection.SyncRoot
        {
            get { return (this.lockObj); }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (this.moveActionsList.GetEnumerator());
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Unsubscribes from the bound state so that its event handlers no longer reference
            // this component.
            if (disposing && (this.gameState != null))
            {
                this.gameState.StateChangedEvent -= gameState_StateChangedEvent;
                this.gameState.MoveActionArised -= gameState_MoveActionArised;
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion


        #region Handlers of binded gameState


        private void gameState_StateChangedEvent(object sender, GameStateChangedEventArgs gscea)
        {
            GameStateChangeTypes changeType = gscea.changeType;

            // Only NewGame is handled; other change types are ignored.
            switch (changeType)
            {
                case GameStateChangeTypes.NewGame:
                    Clear();
                    break;
            }
        }

        private void gameState_MoveActionArised(object sender, MoveActionArisenEventArgs e)
        {
            // Add leaves Position alone, so it is advanced here to count the new action as
            // applied.
            Add(e.MoveAction);
            Position++;
        }

        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Shares the list-event flag, so silenced navigation also suppresses property
            // notifications.
            if (this.raiseListChangeEvents)
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        } 
        #endregion
    }
}

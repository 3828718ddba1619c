/*
 * Tracks, for one colour, whether castling on either side is still possible, using notifications
 * from the game: pieces placed on the board, pieces returned to reserve, pieces leaving a square,
 * and moves taken back. The constructor fixes the home squares of king and rooks and both castle
 * destinations from the colour, then clears every flag. The Trace methods set or clear a placed
 * flag and a left flag for the king and for each rook. The IsMayBe properties combine these with a
 * shared castling switch, which a misplaced or moved king turns off. Each effective change raises
 * StatusChanged unless RaiseStatusChangesEvents is false.
 */
using System;

using SyraRio.Common;


namespace SyraRio.Model
{
    /// <summary>
    /// CastleStatusManager manages common statistics about castle-part in game.
    /// </summary>
    public class CastleStatusManager
    {
        /// <summary>
        /// The colour whose king and rooks are tracked, as passed to the constructor; the home
        /// squares are chosen from it.
        /// </summary>
        private PieceColor sideOf;
        /// <summary>
        /// Cleared when the king is placed off its home square or leaves it; while false,
        /// placements and king departures are ignored and both castle properties return false.
        /// </summary>
        private bool isCastleMayBeInFuture;

        /// <summary>
        /// Set when the king is placed on its home square and cleared when the king is returned to
        /// reserve.
        /// </summary>
        private bool isKingFallIntoPlace;
        /// <summary>
        /// Set when the king leaves its home square. Only Reset and a take-back carrying the same
        /// move counter clear it.
        /// </summary>
        private bool isKingLeavePlace;
        /// <summary>
        /// Move counter at which the king left home. TracePieceTakingBack compares against it, so
        /// only undoing that exact move restores castling. Reset leaves it as it is.
        /// </summary>
        private int moveIndexKingLeavePlace; 

        /// <summary>
        /// Placed, left and counter fields for the rook on column 0 of the home row, which the long
        /// castle uses. Placed is set only when a rook lands exactly there, and it is cleared when
        /// a rook goes to reserve from there.
        /// </summary>
        private bool isLongRookFallIntoPlace;
        private bool isLongRookLeavePlace;
        private int moveIndexLongRookLeavePlace;

        /// <summary>
        /// The same three fields for the rook on column 7 of the home row, which the short castle
        /// uses.
        /// </summary>
        private bool isShortRookFallIntoPlace;
        private bool isShortRookLeavePlace;
        private int moveIndexShortRookLeavePlace;

        /// <summary>
        /// Filled once by DetermineFittingPlaces and not reassigned afterwards. King.canAccess
        /// reads them to test castling targets and paths.
        /// </summary>
        private CellPoint placeOfKing;
        private CellPoint placeOfLongRook;
        private CellPoint placeOfShortRook;

        private CellPoint targetPointOfKingLong;
        private CellPoint targetPointOfKingShort;
        private CellPoint targetPointOfRookLong;
        private CellPoint targetPointOfRookShort;

        /// <summary>
        /// When false, OnStatusChanged does nothing, but the flags are still updated. Callers can
        /// therefore silence the event during bulk changes and read the properties afterwards.
        /// </summary>
        private bool raiseStatusChangesEvents = true;
        public bool RaiseStatusChangesEvents
        {
            get { return this.raiseStatusChangesEvents; }
            set { raiseStatusChangesEvents = value; }
        }


        public bool IsLongRookFallIntoPlace
        {
            get { return this.isLongRookFallIntoPlace; }
        }

        public bool IsLongRookLeavePlace
        {
            get { return this.isLongRookLeavePlace; }
        }

        public bool IsShortRookFallIntoPlace
        {
            get { return this.isShortRookFallIntoPlace; }
        }

        public bool IsShortRookLeavePlace
        {
            get { return this.isShortRookLeavePlace; }
        }

        public bool IsKingFallIntoPlace
        {
            get { return this.isKingFallIntoPlace; }
        }

        public bool IsKingLeavePlace
        {
            get { return this.isKingLeavePlace; }
        }

        public CellPoint PlaceOfKing
        {
            get { return this.placeOfKing; }
        }

        public CellPoint PlaceOfLongRook
        {
            get { return this.placeOfLongRook; }
        }

        public CellPoint PlaceOfShortRook
        {
            get { return this.placeOfShortRook; }
        }

        public CellPoint TargetPointOfKingLong
        {
            get { return this.targetPointOfKingLong; }
        }

        public CellPoint TargetPointOfKingShort
        {
            get { return this.targetPointOfKingShort; }
        }

        public CellPoint TargetPointOfRookLong
        {
            get { return this.targetPointOfRookLong; }
        }

        public CellPoint TargetPointOfRookShort
        {
            get { return this.targetPointOfRookShort; }
        }


        /// <summary>
        /// True only when castling has not been ruled out, the king was placed on its home square
        /// and has not left it, and the column-0 rook was placed on its square and has not left it.
        /// Example for White: king placed on (4,7) and rook on (0,7) with nothing moved gives true.
        /// After the rook leaves (0,7) it gives false until that move is taken back.
        /// </summary>
        public bool IsMayBeLongCastle
        {
            get
            {
                bool value = this.isCastleMayBeInFuture;
                if (value)
                {
                    value = this.isKingFallIntoPlace && !this.isKingLeavePlace;
                    if (value)
                        value = this.isLongRookFallIntoPlace && !this.isLongRookLeavePlace;
                }
                return (value);
            }
        }

        /// <summary>
        /// Same chain as IsMayBeLongCastle, but checks the column-7 rook.
        /// </summary>
        public bool IsMayBeShortCastle
        {
            get
            {
                bool value = this.isCastleMayBeInFuture;
                if (value)
                {
                    value = this.isKingFallIntoPlace && !this.isKingLeavePlace;
                    if (value)
                        value = this.isShortRookFallIntoPlace && !this.isShortRookLeavePlace;
                }
                return (value);
            }
        }
        



        public event EventHandler StatusChanged;
        /// <summary>
        /// Sends empty EventArgs, so listeners must read the properties to see what changed.
        /// </summary>
        private void OnStatusChanged()
        {
            if (this.raiseStatusChangesEvents)
                if (this.StatusChanged != null)
                    this.StatusChanged(this, new EventArgs());
        }

        /// <summary>
        /// The clear constructor.
        /// </summary>
        /// <param name="sideOf">The owner of king and rooks</param>
        public CastleStatusManager(PieceColor sideOf)
        {
            this.sideOf = sideOf;

            DetermineFittingPlaces(this.sideOf);
            Reset();
        }

        /// <summary>
        /// Resets all statistics.
        /// </summary>
        public void Reset()
        {
            // Leaves castling possible, but neither castle is reported until king and rook are
            // placed again. Does not raise StatusChanged.
            this.isCastleMayBeInFuture = true;

            this.isKingFallIntoPlace = false;
            this.isKingLeavePlace = false;

            this.isLongRookFallIntoPlace = false;
            this.isLongRookLeavePlace = false;

            this.isShortRookFallIntoPlace = false;
            this.isShortRookLeavePlace = false;
        }

        /// <summary>
        /// Determines places which must drop to fit castle events.
        /// </summary>
        /// <param name="sideOf">Color of King and rooks owner</param>
        private void DetermineFittingPlaces(PieceColor sideOf)
        {
            // White's pieces sit on row 7 and Black's on row 0. On that row the king starts on
            // column 4, the long rook on column 0 and the short rook on column 7. A long castle
            // takes the king to column 2 and the rook to column 3; a short castle takes them to
            // columns 6 and 5. Any other colour value leaves every square at its default.
            switch (sideOf)
            {
                case PieceColor.White:

                    this.placeOfKing = new CellPoint(4, 7);

                    this.placeOfLongRook = new CellPoint(0, 7);
                    this.placeOfShortRook = new CellPoint(7, 7);

                    this.targetPointOfKingLong = new CellPoint(2, 7);
                    this.targetPointOfKingShort = new CellPoint(6, 7);

                    this.targetPointOfRookShort = new CellPoint(5, 7);
                    this.targetPointOfRookLong = new CellPoint(3, 7);

                    break;

                case PieceColor.Black:

                    this.placeOfKing = new CellPoint(4, 0);

                    this.placeOfLongRook = new CellPoint(0, 0);
                    this.placeOfShortRook = new CellPoint(7, 0);

                    this.targetPointOfKingLong = new CellPoint(2, 0);
                    this.targetPointOfKingShort = new CellPoint(6, 0);

                    this.targetPointOfRookShort = new CellPoint(5, 0);
                    this.targetPointOfRookLong = new CellPoint(3, 0);

                    break;
            }
        }




        /// <summary>
        /// Call this if any piece is placed to of game board.
        /// </summary>
        /// <param name="p">Getting piece</param>
        public void TracePieceIsPlaced(Piece p, int moveCounter)
        {
            // Placements are ignored while castling is ruled out. A rook placed then is not
            // recorded, even if the king later goes back to reserve.
            if (this.isCastleMayBeInFuture)
                switch (p.pieceType)
                {
                    case PieceType.King:

                        // King
                        if (p.Coords == this.placeOfKing)
                        {
                            this.isKingFallIntoPlace = true;
                            OnStatusChanged();
                        }
                        else
                        {
                            this.isCastleMayBeInFuture = false;
                            OnStatusChanged();
                        }

                        break;

                    case PieceType.Rook:

                        // Rook
                        if (p.Coords == this.placeOfLongRook)
                        {
                            this.isLongRookFallIntoPlace = true;
                            OnStatusChanged();
                        }
                        else if (p.Coords == this.placeOfShortRook)
                        {
                            this.isShortRookFallIntoPlace = true;
                            OnStatusChanged();
                        }

                        break;
                }
        }

        /// <summary>
        /// Call this if any piece is returned back to reserve.
        /// </summary>
        /// <param name="p">The returned piece</param>
        public void TracePieceIsRemoveInReserve(Piece p, CellPoint removedFrom)
        {


            // Runs whatever the castle switch says. Returning the king always re-enables castling
            // and clears its placed flag, whatever square it came from. Its left flag is not
            // cleared here.
            switch (p.pieceType)
            {
                case PieceType.King:

                    // King
                    this.isKingFallIntoPlace = false;
                    this.isCastleMayBeInFuture = true;
                    OnStatusChanged();
                    break;

                case PieceType.Rook:

                    // Rook
                    if (removedFrom == this.placeOfLongRook)
                    {
                        this.isLongRookFallIntoPlace = false;
                        OnStatusChanged();
                    }
                    else if (removedFrom == this.placeOfShortRook)
                    {
                        this.isShortRookFallIntoPlace = false;
                        OnStatusChanged();
                    }

                    break;
            }
        }


        /// <summary>
        /// Call this when any piece left its place!
        /// </summary>
        /// <param name="p">The escaping piece.</param>
        public void TracePieceIsLeavePlace(Piece p, CellPoint oldCoords, int moveCounter)
        {
            // A rook's departure is kept even while castling is ruled out, because returning the
            // king to reserve can bring castling back.
            if (this.isCastleMayBeInFuture || p.pieceType == PieceType.Rook)
                switch (p.pieceType)
                {
                    case PieceType.King:

                        // Only a departure from the home square counts; king moves between other
                        // squares change nothing.
                        if (oldCoords == this.placeOfKing)
                        {
                            this.isKingLeavePlace = true;
                            this.isCastleMayBeInFuture = false;
                            // The counter is stored so that TracePieceTakingBack can undo
                            // exactly this departure and no later one.
                            this.moveIndexKingLeavePlace = moveCounter;
                            OnStatusChanged();
                        }

                        break;


                    case PieceType.Rook:

                        // A rook leaving its home again overwrites the stored counter, so only its
                        // latest departure can be undone.
                        if (oldCoords == this.placeOfLongRook)
                        {
                            this.isLongRookLeavePlace = true;
                            this.moveIndexLongRookLeavePlace = moveCounter;
                            OnStatusChanged();
                        }
                        else if (oldCoords == this.placeOfShortRook)
                        {
                            this.isShortRookLeavePlace = true;
                            this.moveIndexShortRookLeavePlace = moveCounter;
                            OnStatusChanged();
                        }

                        break;
                }
        }

        /// <summary>
        /// Undoes a departure recorded by TracePieceIsLeavePlace. oldCoords must be the home
        /// square, and moveCounter must equal the counter passed when the piece left. For example,
        /// if the king left (4,7) with counter 12, a take-back with counter 12 re-enables castling,
        /// while one with counter 14 leaves it ruled out. Placed flags are not touched.
        /// </summary>
        public void TracePieceTakingBack(Piece p, CellPoint oldCoords, int moveCounter)
        {
            switch (p.pieceType)
            {
                case PieceType.King:

                    if (oldCoords == this.placeOfKing && this.moveIndexKingLeavePlace == moveCounter)
                    {
                        this.isCastleMayBeInFuture = true;
                        this.isKingLeavePlace = false;
                        OnStatusChanged();
                    }

                    break;


                case PieceType.Rook:

                    if (oldCoords == this.placeOfLongRook && this.moveIndexLongRookLeavePlace == moveCounter)
                    {
                        this.isLongRookLeavePlace = false;
                        OnStatusChanged();
                    }
                    else if (oldCoords == this.placeOfShortRook && this.moveIndexShortRookLeavePlace == moveCounter)
                    {
                        this.isShortRookLeavePlace = false;
                        OnStatusChanged();
                    }

                    break;
            }
        
        }
    }
        
}

/*
 * Keeps the state of one chess game that also lets players bring pieces out of reserve. The state
 * covers the main board, the two reserves, the captured pieces, the turn and move counter, the
 * chess clocks and the castling trackers for each colour. A move is checked first through the
 * ArisingMoveAction veto. MovePieceAllCases then picks a plain move, capture, castle or promotion
 * and builds a MoveAction stamped with the side to move and the clock totals. It announces that
 * action and hands it to MakeMove, and TakeBack undoes the same action case by case. Applying a
 * move flips MoveOf, advances the counter and recomputes check. The raiseGameChangeEvents flag
 * gates most outgoing events, and switching it back on broadcasts a full update.
 */
using System;
using System.ComponentModel;
using SyraRio.Model.Pieces;
using SyraRio.Common;


namespace SyraRio.Model
{
	
    /// <summary>
    /// Derives from Component, so the second constructor can register it in an IContainer and
    /// Dispose also disposes the internal components container.
    /// </summary>
    public class GameState : System.ComponentModel.Component
    {

        [Category("SyraRio"), Browsable(true)]
        public event GameStateChangedEventHandler StateChangedEvent;
        /// <summary>
        /// Handlers are skipped entirely while raiseGameChangeEvents is false. Dropped
        /// notifications are not queued; re-enabling the flag sends a single
        /// GameAllUpdatedEventArgs instead.
        /// </summary>
        private void OnStateChangedEvent(object sender, GameStateChangedEventArgs gscea)
        {

            if (raiseGameChangeEvents)
                if (StateChangedEvent != null)
                    StateChangedEvent(sender, gscea);

        }


        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// One tracker per colour. MakeMove and TakeBack report each piece that leaves or returns
        /// to its square, with the move number. The trackers' StatusChanged events come back out as
        /// PropertyChanged under these field names.
        /// </summary>
        private CastleStatusManager CastleManager_Black;
        private CastleStatusManager CastleManager_White;

        //property backing vars:
        public MainBoard board;
        /// <summary>
        /// ParachutePiece maps pieceTakenByWhite to reserveWhite and pieceTakenByBlack to
        /// reserveBlack. TakeBack and MakeMove pick a reserve by the action's SourceReserveColor.
        /// </summary>
        public Reserve reserveWhite, reserveBlack;
        /// <summary>
        /// Receives pieces taken in captures and pawns removed by promotion. TakeBack pulls them
        /// out again by piece type and colour, so every undo depends on a matching entry being
        /// here.
        /// </summary>
        public CapturedPieces CapturedPieces;
        private GameStatus status;
        private ChessClocksTimer chessClocksTimer;
        /// <summary>
        /// While true, the existing board pieces are frozen. The unfrozen pieces of the side to
        /// move are the ones placed during this phase, and both the finish and the cancel methods
        /// work on exactly those.
        /// </summary>
        private bool isTakingOutFromReserveGoing = false;
        private bool raiseGameChangeEvents;


        /// <summary>
        /// Status is written directly here, so no events fire while the object is built. The game
        /// starts with White to move on move 1, with events enabled.
        /// </summary>
        public GameState()
        {
            InitializeComponent();
            // The board and both reserves receive this instance, so they must be created after
            // InitializeComponent and before any property that touches them.
            this.board = new MainBoard(this);
            this.reserveWhite = new Reserve(this, PieceColor.White);
            this.reserveBlack = new Reserve(this, PieceColor.Black);
            this.status = new GameStatus();
            chessClocksTimer = new ChessClocksTimer();
            status.MoveOf = PieceColor.White;
            status.Moves = 1;
            raiseGameChangeEvents = true;
            this.CapturedPieces = new CapturedPieces();

            this.CastleManager_White = new CastleStatusManager(PieceColor.White);
            this.CastleManager_Black = new CastleStatusManager(PieceColor.Black);

            // Castling-status changes surface as PropertyChanged, and so are silenced along with
            // everything else.
            this.CastleManager_White.StatusChanged += new EventHandler(CastleManager_White_StatusChanged);
            this.CastleManager_Black.StatusChanged += new EventHandler(CastleManager_Black_StatusChanged);
        }

        public GameState(System.ComponentModel.IContainer container)
            : this()
        {
            container.Add(this);
        }

        /// <summary>
        /// Any colour other than White yields the Black tracker.
        /// </summary>
        public CastleStatusManager getCastleManager(PieceColor pc)
        {
            if (pc == PieceColor.White)
                return this.CastleManager_White;
            else
                return this.CastleManager_Black;
        }


        [Category("SyraRio"), Browsable(true)]
        [Description("whose move is it")]
        [DefaultValue(typeof(PieceColor), "White")]
        public PieceColor MoveOf
        {
            get { return status.MoveOf; }
            // Acts only on a real change. It raises PropertyChanged first and then a
            // GameMoveOfChangedEventArgs state event; assigning the current value raises nothing.
            set
            {
                if (status.MoveOf != value)
                {
                    status.MoveOf = value;
                    this.OnPropertyChanged("MoveOf");
                    GameStateChangedEventArgs gscea = new GameMoveOfChangedEventArgs(value);
                    OnStateChangedEvent(this, gscea);
                }
            }
        }

        [Category("SyraRio"), Browsable(true)]
        [Description("The last whose move is it")]
        [DefaultValue(typeof(PieceColor), "White")]
        public PieceColor LastMoveOf
        {
            get { return status.LastMoveOf; }
            // The chess clock is switched through this property, not through MoveOf. For example,
            // reverseLastMoveOf turning White into Black calls SetMoveOf(Black).
            private set
            {
                if (status.LastMoveOf != value)
                {
                    status.LastMoveOf = value;
                    this.chessClocksTimer.SetMoveOf(value);
                    this.OnPropertyChanged("LastMoveOf");
                }
            }
        }

        [Category("SyraRio"), Browsable(true)]
        [DefaultValue(1)]
        public int MoveCounter
        {
            // Starts at 1, rises by one for each move applied by MakeMove or
            // OnFinishedTakingOutFromReserve, and falls by one for each TakeBack.
            get { return status.Moves; }
        }


        public bool IsTakingOutFromReserveGoing
        {
            get { return this.isTakingOutFromReserveGoing; }
            // A change freezes or unfreezes the board pieces and raises PropertyChanged, through
            // OnTakingOutFromReserveGoingChanged.
            set
            {
                if (this.isTakingOutFromReserveGoing != value)
                {
                    this.isTakingOutFromReserveGoing = value;
                    this.OnTakingOutFromReserveGoingChanged();
                }
            }
        }




        public GameStatus Status
        {
            get { return this.status; }
        }



        public bool RaiseGameChangeEvents
        {
            get { return raiseGameChangeEvents; }
            // The board and reserves are silenced exactly while events are off. Turning events
            // back on makes the board and each reserve call OnAllUpdated, then sends
            // GameAllUpdatedEventArgs. Turning them off sends nothing.
            set
            {
                if (raiseGameChangeEvents != value)
                {
                    raiseGameChangeEvents = value;
                    this.board.changeInSilence = !value;
                    this.reserveBlack.changeInSilence = !value;
                    this.reserveWhite.changeInSilence = !value;

                    if (value)
                    {
                        board.OnAllUpdated();
                        reserveWhite.OnAllUpdated();
                        reserveBlack.OnAllUpdated();
                        OnStateChangedEvent(this, new GameAllUpdatedEventArgs());
                    }
                }
            }
        }

        public GameMainStatus MainStatus
        {
            get { return status.MainStatus; }
            // Only a real change raises PropertyChanged. UpdateStatus writes here after every
            // move, so repeated Normal results stay quiet.
            set
            {
                if (status.MainStatus != value)
                {
                    status.MainStatus = value;
                    this.OnPropertyChanged("MainStatus");
                }

            }
        }


        #region MoveActionArising
        [Category("SyraRio"), Browsable(true)]
        public event MoveActionArisingEventHandler MoveActionArised;

        /// <summary>
        /// Gated by raiseGameChangeEvents, so with events off no listener sees the action being
        /// applied.
        /// </summary>
        private void OnMoveActionArised(object sender, MoveActionArisenEventArgs e)
        {
            if (raiseGameChangeEvents)
                if (MoveActionArised != null)
                    MoveActionArised(sender, e);
        }

        #endregion
        public delegate void GameStateChangedEventHandler(object sender, GameStateChangedEventArgs gscea);
        public delegate void MoveActionArisingEventHandler(
            object sender, MoveActionArisenEventArgs e);

        #region PawnTransforming
        [Category("SyraRio"), Browsable(true)]
        public event PawnTransformingEventHandler PawnTransforming;
        public delegate void PawnTransformingEventHandler(
            object sender, PawnTransformingEventsArgs e);


        /// <summary>
        /// Also gated. With events off no handler runs, and PawnTransformation uses whatever
        /// SelectedPiece the args held when constructed.
        /// </summary>
        private void OnPawnTransforming(object sender, PawnTransformingEventsArgs e)
        {
            if (raiseGameChangeEvents)
                if (PawnTransforming != null)
                    PawnTransforming(sender, e);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Resets the board, reserves and castle trackers before the turn fields. It then leaves
        /// the reserve phase, which unfreezes pieces if one was active. The clock is restarted for
        /// White, and a GameResetEventArgs goes out last, even when MoveOf was already White and
        /// its setter stayed silent.
        /// </summary>
        public void Reset()
        {
            this.board.Reset();
            this.reserveBlack.Reset();
            this.reserveWhite.Reset();
            this.CastleManager_Black.Reset();
            this.CastleManager_White.Reset();
            this.MoveOf = PieceColor.White;
            this.LastMoveOf = PieceColor.White;
            this.status.Moves = 1;
            this.IsTakingOutFromReserveGoing = false;
            this.chessClocksTimer.Reset();
            this.chessClocksTimer.Start(this.MoveOf);
            GameStateChangedEventArgs gscea = new GameResetEventArgs();
            OnStateChangedEvent(this, gscea);
        }

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every PropertyChanged in the class passes through here, so all of them are muted while
        /// events are off.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (raiseGameChangeEvents)
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
        }

        #endregion

        #region performing move

        /// <summary>
        /// Raised before every board-changing entry point, and not gated by raiseGameChangeEvents.
        /// A handler that sets Cancel stops ParachutePiece and MovePieceAllCases before anything is
        /// moved.
        /// </summary>
        public event EventHandler<MoveActionArisingEventsArgs> ArisingMoveAction;
        [Category("SyraRio"), Browsable(true)]
        private void OnArisingMoveAction(Object sender,
            MoveActionArisingEventsArgs e)
        {
            if (ArisingMoveAction != null)
                ArisingMoveAction(sender, e);
        }

        /// <summary>
        /// Goes through the MoveOf setter, so the change is announced. A colour other than White or
        /// Black is left as it is.
        /// </summary>
        private void reverseMoveOf()
        {
            switch (this.status.MoveOf)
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
        /// Goes through the private LastMoveOf setter, which also switches the chess clock.
        /// </summary>
        private void reverseLastMoveOf()
        {
            switch (this.status.LastMoveOf)
            {
                case PieceColor.White:
                    this.LastMoveOf = PieceColor.Black;
                    break;
                case PieceColor.Black:
                    this.LastMoveOf = PieceColor.White;
                    break;
            }
        }

        /// <summary>
        /// Moves a reserve piece straight onto the board. It builds no MoveAction and leaves MoveOf
        /// and the move counter alone.
        /// </summary>
        public void ParachutePiece(Piece piece, CellPoint targetPoint,
            sourcePieceType source)
        {
            var args = new MoveActionArisingEventsArgs();
            OnArisingMoveAction(this, args);

            if (!args.Cancel)
            {
                // Defaults to the white reserve when source matches neither case.
                Reserve reserve = this.reserveWhite;
                switch (source)
                {
                    case sourcePieceType.pieceTakenByWhite:
                        {
                            reserve = reserveWhite;
                            break;
                        }
                    case sourcePieceType.pieceTakenByBlack:
                        {
                            reserve = reserveBlack;
                            break;
                        }
                }

                    reserve.removePiece (piece);
                    this.board.putPiece(piece, targetPoint);

            }

            // Runs even when the move was cancelled, so the check status is always recomputed.
            this.UpdateStatus();
        }


        public void MovePieceAllCases(Piece piece, CellPoint targetPoint,
            CellPoint pointFrom)
        {
            var args = new MoveActionArisingEventsArgs();
            OnArisingMoveAction(this, args);

            if (!args.Cancel)
            {

                // When the piece cannot reach the target by a plain move, the target is treated as
                // a capture; ProduceAttack then expects a piece to stand on targetPoint. A pawn
                // capturing onto the last line is promoted, the promotion taking the captured piece.
                if (!piece.canMoveInAccessibility(this.board, targetPoint))
                {
                    if (piece.pieceType == PieceType.Pawn && ((Pawn)piece).IsEndLine(board, targetPoint))
                        this.PawnTransformation(piece, pointFrom, targetPoint);
                    else
                        this.ProduceAttack(piece, targetPoint, pointFrom);
                }
                else
                {
                    // Stays true only while no special handler (castle or promotion) has taken the
                    // move over.
                    bool doMoveOnly = true;
                    // The target is reachable by a plain move yet occupied. Constructing this
                    // exception shows a message box, and the throw then leaves the method.
                    if (board.isCellOccupied(targetPoint))
                    {
                        doMoveOnly = false;
                        throw new PieceAlredyOnBoardException(piece, targetPoint);
                    }
                    if (piece.pieceType == PieceType.King)
                    {
                        {
                            // Only a king move of two or more files is considered for castling.
                            // For example, from X=4 to X=6 gives deltaInX = 2, and the target is
                            // compared with the tracker's short and long king squares.
                            int deltaInX = targetPoint.X - piece.X;
                            if ((deltaInX != 0) && (deltaInX != 1) && (deltaInX != -1))
                            {
                                CastleStatusManager CastleStatus = getCastleManager(piece.color);
                                // The rook squares default to the long side and are swapped only
                                // when the king's target is the short castling square. A wide king
                                // move matching neither square falls through as a plain move.
                                CellPoint rookTo = CastleStatus.TargetPointOfRookLong,
                                    rookFrom = CastleStatus.PlaceOfLongRook;
                                if (targetPoint == CastleStatus.TargetPointOfKingLong)
                                {
                                    doMoveOnly = false;
                                }
                                else if (targetPoint == CastleStatus.TargetPointOfKingShort)
                                {
                                    doMoveOnly = false;
                                    rookTo = CastleStatus.TargetPointOfRookShort;
                                    rookFrom = CastleStatus.PlaceOfShortRook;
                                }
                                if (!doMoveOnly)
                                {
                                    Castle(piece, targetPoint, piece.Coords, rookTo, rookFrom);
                                }
                            }
                        }
                    }

                    if (piece.pieceType == PieceType.Pawn)
                    {
                        Pawn ppiece = (Pawn)piece;
                        // A plain pawn move onto its last line becomes a promotion instead of a
                        // move.
                        if (ppiece.IsEndLine(board, targetPoint))
                        {
                            doMoveOnly = false;
                            this.PawnTransformation(piece, pointFrom, targetPoint);
                        }

                    }

                    if (doMoveOnly)
                    {
                        this.MovePiece(piece, targetPoint, pointFrom);
                    }
                }


            }
        }



        public void MovePiece(Piece piece, CellPoint targetPoint, CellPoint pointFrom)
        {
            // The clock totals are read before the move is applied, so they describe the time up
            // to this move, for the side making it.
            ActionMovePiece ma = new ActionMovePiece(piece.pieceType,
                pointFrom, targetPoint);

            ma.MoveOf = this.MoveOf;
            ma.TotalElapsedTime = this.chessClocksTimer.TotalElapsed;
            ma.TotalOfPlayer = this.chessClocksTimer.TotalOfPlayer(ma.MoveOf);

            var args = new MoveActionArisenEventArgs(ma);

            OnMoveActionArised(this, args);

            // Here LastMoveOf is flipped before MakeMove. MakeMove then flips MoveOf, advances the
            // counter and recomputes check.
            reverseLastMoveOf();
            this.MakeMove(ma);
        }

        public void ProduceAttack(Piece piece, CellPoint targetPoint, CellPoint pointFrom)
        {
            // Expects a piece on targetPoint. Its type is stored in the action so TakeBack can
            // later pull a matching piece out of CapturedPieces.
            Piece capturedPiece = this.board.PieceAt(targetPoint);
            MoveAction ma = new ActionProduceAttack(piece.pieceType,
                pointFrom, targetPoint, capturedPiece.pieceType);

            ma.MoveOf = this.MoveOf;
            ma.TotalElapsedTime = this.chessClocksTimer.TotalElapsed;
            ma.TotalOfPlayer = this.chessClocksTimer.TotalOfPlayer(ma.MoveOf);

            var args = new MoveActionArisenEventArgs(ma);
            OnMoveActionArised(this, args);

            this.MakeMove(ma);
            reverseLastMoveOf();

        }

        /// <summary>
        /// pointFrom is the king's current square. The rook squares come from the castle tracker
        /// chosen in MovePieceAllCases.
        /// </summary>
        public void Castle(Piece piece, CellPoint targetPoint, CellPoint pointFrom,
            CellPoint rookTo, CellPoint rookFrom)
        {
            MoveAction ma =
                new ActionCastle(pointFrom, targetPoint, rookFrom, rookTo);

            ma.MoveOf = this.MoveOf;
            ma.TotalElapsedTime = this.chessClocksTimer.TotalElapsed;
            ma.TotalOfPlayer = this.chessClocksTimer.TotalOfPlayer(ma.MoveOf);

            var args = new MoveActionArisenEventArgs(ma);
            OnMoveActionArised(this, args);

            this.MakeMove(ma);
            reverseLastMoveOf();

        }

        private void PawnTransformation(Piece piece, CellPoint pointFrom,
            CellPoint targetPoint)
        {
            // The target cell's colour is given to the PawnTransforming handlers, which set
            // SelectedPiece. MakeMove uses that value as the result type.
            PawnTransformingEventsArgs args = new PawnTransformingEventsArgs(
                board.colorOfCell(targetPoint));

            OnPawnTransforming(this, args);

            ActionPawnTransformation ma = new ActionPawnTransformation(args.SelectedPiece, pointFrom,
                targetPoint);
            // Records what stood on the target square so that both MakeMove and TakeBack can
            // handle a promotion that captures.
            if (board.isCellOccupied(targetPoint))
                ma.CapturedPiece = board.PieceAt(targetPoint).pieceType;


            ma.MoveOf = this.MoveOf;
            ma.TotalElapsedTime = this.chessClocksTimer.TotalElapsed;
            ma.TotalOfPlayer = this.chessClocksTimer.TotalOfPlayer(ma.MoveOf);

            var anArgs = new MoveActionArisenEventArgs(ma);

            OnMoveActionArised(this, anArgs);

            this.MakeMove(ma);
            reverseLastMoveOf();

        }

        /// <summary>
        /// Repositions a piece from its current Coords without a MoveAction, turn change or counter
        /// change. Only the check status is recomputed.
        /// </summary>
        public void replaceOnTheMainBoard(Piece piece, CellPoint newCoords)
        {
            this.replaceOnTheMainBoard(piece, newCoords, false);
        }

        public void replaceOnTheMainBoard(Piece piece, CellPoint newCoords,
            bool updateBoardState)
        {
            this.board.movePiece(piece.Coords, newCoords);
            this.UpdateStatus();
        }

        /// <summary>
        /// Undoes one applied action. Move numbers passed to the tracker are status.Moves - 1,
        /// which matches the number MakeMove used. For example, a move applied at move 5 leaves the
        /// counter at 6, and undoing it passes 6 - 1 = 5.
        /// </summary>
        public void TakeBack(MoveAction ma)
        {

            CastleStatusManager csm = this.getCastleManager(ma.MoveOf);
            switch (ma.ActionType)
            {
                case MoveActionTypes.MovePiece:

                    ActionMovePiece apm = (ActionMovePiece)ma;
                    this.board.movePiece(apm.To, apm.From);
                    csm.TracePieceTakingBack(this.board.PieceAt(apm.From), apm.From, status.Moves - 1);

                    break;

                case MoveActionTypes.ParachutePieces:

                    ActionParachutePieces app = (ActionParachutePieces)ma;

                    // Defaults to the black reserve when SourceReserveColor matches neither case.
                    Reserve reserve = this.reserveBlack;
                    switch (app.SourceReserveColor)
                    {
                        case PieceColor.Black:
                            {
                                reserve = reserveBlack;
                                break;
                            }
                        case PieceColor.White:
                            {
                                reserve = reserveWhite;
                                break;
                            }
                    }

                    // Each parachuted piece is lifted off its landing square and returned to the
                    // reserve it came from, and the tracker is told it left.
                    foreach (ParachutedPiece pp in app)
                    {
                        Piece piece = this.board.PieceAt(pp.PointTo);
                        this.board.removePiece(piece);
                        reserve.putPieceInto(piece);
                        csm.TracePieceIsRemoveInReserve(piece, pp.PointTo);
                    }

                    break;
                case MoveActionTypes.ProduceAttack:

                    ActionProduceAttack apa = (ActionProduceAttack)ma;
                    this.board.movePiece(apa.To, apa.From);
                    csm.TracePieceTakingBack(this.board.PieceAt(apa.From), apa.From, status.Moves - 1);

                    // The captured piece belongs to the side that did not move, so its colour is
                    // the mover's opposite.
                    PieceColor capturedColor = PieceColor.White;
                    if (ma.MoveOf == PieceColor.White)
                        capturedColor = PieceColor.Black;

                    // Removes one piece of this type and colour from CapturedPieces and puts it
                    // back on the square the attacker vacated.
                    Piece capturedPiece = this.CapturedPieces.Remove(apa.CapturedPiece, capturedColor);

                    this.board.putPiece(capturedPiece, apa.To);

                    break;
                case MoveActionTypes.Castle:

                    ActionCastle ac = (ActionCastle)ma;
                    this.board.movePiece(ac.To, ac.From);
                    csm.TracePieceTakingBack(this.board.PieceAt(ac.From), ac.From, status.Moves - 1);

                    // The rook is read at its castled square before being moved back.
                    Piece castledRook = this.board.PieceAt(ac.RookTo);
                    this.board.movePiece(ac.RookTo, ac.RookFrom);
                    // The rook is traced at RookFrom, as MakeMove traced it.
                    csm.TracePieceTakingBack(castledRook, ac.RookFrom, status.Moves - 1);

                    break;
                case MoveActionTypes.PawnTransformation:

                    ActionPawnTransformation apt = (ActionPawnTransformation)ma;
                    // Reads the promoted piece before the pawn is restored. The pawn goes back on
                    // From before the promoted piece leaves To.
                    Piece currPiece = this.board.PieceAt(apt.To);
                    PieceColor apTcolor = PieceColor.Black;
                    if (ma.MoveOf == PieceColor.White)
                        apTcolor = PieceColor.White;

                    // MakeMove filed the promoted pawn under the mover's colour, so it is
                    // retrieved with that colour.
                    Piece aPawn = this.CapturedPieces.Remove(PieceType.Pawn, apTcolor);

                    board.putPiece(aPawn, apt.From);

                    this.board.removePiece(currPiece);

                    // A piece the pawn captured goes back onto To, as for a capture.
                    if (apt.CapturedPiece != PieceType.None)
                        this.board.putPiece(this.CapturedPieces.Remove(apt.CapturedPiece,
                            apTcolor == PieceColor.White ? PieceColor.Black : PieceColor.White), apt.To);




                    break;
            }

            // Applies to every case: the counter drops by one and MoveOf flips back. LastMoveOf
            // and the clock are not changed here.
            this.status.Moves -= 1;
            this.reverseMoveOf();
            UpdateStatus();

        }

        /// <summary>
        /// Applies an action to the board and reports each displaced piece to the mover's castle
        /// tracker with the current move number. Anything other than an Initializing action also
        /// ends the turn.
        /// </summary>
        public void MakeMove(MoveAction ma)
        {

            CastleStatusManager csm = this.getCastleManager(ma.MoveOf);
            switch (ma.ActionType)
            {
                case MoveActionTypes.MovePiece:

                    ActionMovePiece apm = (ActionMovePiece)ma;
                    // Traced before moving, while the piece still stands on From.
                    csm.TracePieceIsLeavePlace(board.PieceAt(apm.From), apm.From,
                        this.status.Moves);
                    this.board.movePiece(apm.From, apm.To);

                    break;

                case MoveActionTypes.ParachutePieces:

                    ActionParachutePieces apch = (ActionParachutePieces)ma;

                    // Defaults to the black reserve when SourceReserveColor matches neither case.
                    Reserve reserve = this.reserveBlack;
                    switch (apch.SourceReserveColor)
                    {
                        case PieceColor.Black:
                            {
                                reserve = reserveBlack;
                                break;
                            }
                        case PieceColor.White:
                            {
                                reserve = reserveWhite;
                                break;
                            }
                    }

                    foreach (ParachutedPiece p in apch)
                    {
                        // Finds a reserve piece by type alone, then moves it to the recorded
                        // square and traces it as placed.
                        Piece piece = reserve.findPiece(p.PieceType);
                        reserve.removePiece(piece);
                        this.board.putPiece(piece, p.PointTo);
                        csm.TracePieceIsPlaced(piece, this.status.Moves);
                    }

                    break;

                case MoveActionTypes.ProduceAttack:

                    ActionProduceAttack apa = (ActionProduceAttack)ma;
                    // The captured piece is taken off the board and stored before the attacker
                    // moves onto To.
                    Piece captured = this.board.PieceAt(apa.To);
                    this.board.removePiece(captured);
                    this.CapturedPieces.Add(captured);

                    this.board.movePiece(apa.From, apa.To);
                    // Traced after moving, so the piece is read at To while From is reported as
                    // the square it left.
                    csm.TracePieceIsLeavePlace(board.PieceAt(apa.To), apa.From,
                        status.Moves);
                    break;

                case MoveActionTypes.Castle:

                    ActionCastle ac = (ActionCastle)ma;
                    // The king and the rook are each read before their own movePiece, because
                    // afterwards their From squares are empty.
                    Piece _king = this.board.PieceAt(ac.From);
                    this.board.movePiece(ac.From, ac.To);

                    csm.TracePieceIsLeavePlace(_king, ac.From, this.status.Moves);

                    Piece _rook = this.board.PieceAt(ac.RookFrom);
                    this.board.movePiece(ac.RookFrom, ac.RookTo);

                    csm.TracePieceIsLeavePlace(_rook, ac.RookFrom, this.status.Moves);
                    break;

                case MoveActionTypes.PawnTransformation:

                    ActionPawnTransformation apt = (ActionPawnTransformation)ma;
                    Piece removingPawn = this.board.PieceAt(apt.From);

                    // The pawn is stored rather than discarded, so TakeBack can put it back on
                    // From.
                    this.CapturedPieces.Add(removingPawn);

                    // A pawn that captures onto the last line takes the piece standing there, whose
                    // type the action keeps so that TakeBack can return it.
                    Piece takenByPawn = this.board.PieceAt(apt.To);
                    if (takenByPawn != null)
                    {
                        this.board.removePiece(takenByPawn);
                        this.CapturedPieces.Add(takenByPawn);
                    }

                    Piece ptp;
                    // Any result type not listed here, including the value left in the args when
                    // no handler set one, becomes a Queen.
                    switch (apt.ResultPieceType)
                    {
                        case PieceType.Rook:
                            {
                                ptp = new Rook();
                                break;
                            }
                        case PieceType.BishopWhite:
                            {
                                ptp = new Bishop(PieceColor.White);
                                break;
                            }
                        case PieceType.BishopBlack:
                            {
                                ptp = new Bishop(PieceColor.Black);
                                break;
                            }
                        case PieceType.Knight:
                            {
                                ptp = new Knight();
                                break;
                            }
                        default:
                            {
                                ptp = new Queen();
                                break;
                            }
                    }


                    // The new piece takes the pawn's colour. It is placed only after the pawn has
                    // been removed from the board.
                    ptp.color = removingPawn.color;

                    this.board.removePiece(removingPawn);
                    this.board.putPiece(ptp, apt.To);

                    break;
            }

            // An Initializing action matches no case and changes nothing. Every other action flips
            // MoveOf, advances the counter and recomputes check.
            if (ma.ActionType != MoveActionTypes.Initializing)
            {
                this.reverseMoveOf();
                this.status.Moves++;
                UpdateStatus();
            }
        }

        /// <summary>
        /// Aligns LastMoveOf with the side to move. When the two differ, this also switches the
        /// clock through SetMoveOf.
        /// </summary>
        public void PlayAgain()
        {
            this.LastMoveOf = this.MoveOf;
        }

        public void OnDragDropTryMove(Piece piece, CellPoint targetPoint, CellPoint pointFrom)
        {
            this.MovePieceAllCases(piece, targetPoint, pointFrom);
        }



        /// <summary>
        /// Freezing marks every piece already on the board, so pieces placed afterwards can be told
        /// apart by IsFrozen.
        /// </summary>
        private void OnTakingOutFromReserveGoingChanged()
        {
            if (this.isTakingOutFromReserveGoing)
            {
                board.FreezePieces();
            }
            else
            {
                board.UnFreezePieces();
            }

            this.OnPropertyChanged("IsTakingOutFromReserveGoing");
        }

        /// <summary>
        /// Turns the unfrozen pieces of the side to move, which are the pieces placed during the
        /// reserve phase, into one ParachutePieces action. Those pieces are already on the board,
        /// so the action is announced but not passed to MakeMove. The counter, MoveOf and
        /// LastMoveOf are then advanced here by hand, even when no piece was placed.
        /// </summary>
        public void OnFinishedTakingOutFromReserve()
        {
            PieceColor moveOf = status.MoveOf;

            CastleStatusManager csm = this.getCastleManager(moveOf);

            ActionParachutePieces apch = new ActionParachutePieces(moveOf);

            apch.MoveOf = moveOf;
            apch.TotalElapsedTime = this.chessClocksTimer.TotalElapsed;
            apch.TotalOfPlayer = this.chessClocksTimer.TotalOfPlayer(apch.MoveOf);

            foreach (Piece p in this.board.aPieces)
                if (p.color == moveOf)
                    if (!p.IsFrozen)
                    {
                        csm.TracePieceIsPlaced(p, this.status.Moves);
                        apch.Append(new ParachutedPiece(p.pieceType, p.Coords));
                        // One GameParachutePieceEventArgs is sent for each placed piece, ahead of
                        // the action announcement.
                        GameStateChangedEventArgs gscea =
                            new GameParachutePieceEventArgs(p, p.Coords);
                        OnStateChangedEvent(this, gscea);
                    }

            board.UnFreezePieces();
            // Writes the field directly, so the setter's unfreeze step does not run a second time.
            // PropertyChanged is raised by hand instead.
            this.isTakingOutFromReserveGoing = false;
            this.OnPropertyChanged("IsTakingOutFromReserveGoing");


            var args = new MoveActionArisenEventArgs(apch);

            OnMoveActionArised(this, args);
            this.UpdateStatus();
            this.status.Moves++;
            this.reverseMoveOf();
            this.reverseLastMoveOf();
        }

        /// <summary>
        /// Returns every piece placed during the reserve phase to the side to move's reserve and
        /// ends the phase. No turn passes and no action is recorded.
        /// </summary>
        public void CancelTakinOutIntoReserve()
        {
            PieceColor moveOf = this.status.MoveOf;
            Reserve reserve = this.reserveWhite;
            if (moveOf == PieceColor.Black)
                reserve = this.reserveBlack;
            // The pieces are collected first and removed afterwards, so the board's piece
            // collection is not changed while it is being enumerated.
            System.Collections.Generic.List<Piece> notFrozened = new System.Collections.Generic.List<Piece>();
            Piece piece;
            foreach (object pRef in this.board.aPieces)
            {
                piece = (Piece)pRef;
                if (piece.color == moveOf)
                    if (!piece.IsFrozen)
                    {
                        notFrozened.Add(piece);
                    }
            }
            foreach (Piece p in notFrozened)
            {
                this.board.removePiece(p);
                reserve.putPieceInto(p);
            }

            notFrozened.Clear();

            board.UnFreezePieces();
            this.isTakingOutFromReserveGoing = false;
            this.OnPropertyChanged("IsTakingOutFromReserveGoing");
        }

        private void CastleManager_White_StatusChanged(object sender, EventArgs e)
        {
            this.OnPropertyChanged("CastleManager_White");
        }

        private void CastleManager_Black_StatusChanged(object sender, EventArgs e)
        {
            this.OnPropertyChanged("CastleManager_Black");
        }
        /// <summary>
        /// The result is Check when either king is attacked, otherwise Normal. It goes through the
        /// MainStatus setter, so only a change is announced.
        /// </summary>
        private void UpdateStatus()
        {
            GameMainStatus mStatus = GameMainStatus.Normal;
            if (this.CheckIsCheck())
            {
                mStatus = GameMainStatus.Check;
            }
            MainStatus = mStatus;
        }
        
        private bool CheckIsCheck()
        {
            // The non-short-circuit | always evaluates both colours, so both kings get their
            // IsUponCheck flag refreshed.
            bool IsCheck = CheckIsCheck(PieceColor.White)
                | CheckIsCheck(PieceColor.Black);

            return IsCheck;
        }

        /// <summary>
        /// Returns false when the board has no king of this colour. Otherwise it asks each piece of
        /// the other colour whether it can attack the king's cell.
        /// </summary>
        private bool CheckIsCheck(PieceColor kingColor)
        {
            bool IsCheck = false;

            King k = this.board.King(kingColor);
            if (k != null)
            {
                CellPoint kingCoords = k.Coords;

                System.Collections.IEnumerator en = this.board.aPieces.GetEnumerator();
                // The & still calls MoveNext after a hit, but the loop ends on that check because
                // IsCheck is now true.
                while (en.MoveNext() & !IsCheck)
                {
                    Piece p = (Piece)en.Current;
                    if (!(p.color == kingColor))
                    {
                        if (p.canAttack(board, kingCoords))
                            IsCheck = true;
                    }
                }

                // Only a change to the king's check flag re-announces the king at its cell, and
                // only while events are enabled.
                if (k.IsUponCheck != IsCheck)
                {
                    k.IsUponCheck = IsCheck;
                    if (raiseGameChangeEvents)
                        this.board.OnStateChanged(
                            new BoardPutPieceEventArgs(k, kingCoords));
                }
            }

            return IsCheck;
        }

        #endregion
    }

    #region exceptions

    /// <summary>
    /// Keeps the piece's starting coordinates and the target coordinates, and ToString appends them
    /// after the base text.
    /// </summary>
    public class PieceAlredyOnBoardException : System.Exception
    {
        int wasX, wasY;
        int x, y;

        #region toString
        private string _message()
        {
            return string.Format("{0}:\n start coords ({1};{2}) \n target coords ({3};{4}) ",
                "PieceAlredyOnBoardException", wasX, wasY, x, y);
        }

        public override string ToString()
        {
            string str = base.ToString();
            str += _message();

            return str;
        }
        #endregion

        public PieceAlredyOnBoardException()
        {
        }

        /// <summary>
        /// Constructing this overload shows a Windows Forms message box with the base Message and
        /// the coordinates, at the throw site.
        /// </summary>
        public PieceAlredyOnBoardException(Piece piece, int x, int y)
        {
            this.wasX = piece.Coords.X;
            this.wasY = piece.Coords.Y;

            this.x = x;
            this.y = y;
            System.Windows.Forms.MessageBox.Show(
                this.Message + "\n" + this._message());
        }

        /// <summary>
        /// Used by MovePieceAllCases. Constructing it shows a message box with the base Message
        /// only.
        /// </summary>
        public PieceAlredyOnBoardException(Piece piece, CellPoint targetPoint)
        {
            this.wasX = piece.Coords.X;
            this.wasY = piece.Coords.Y;

            this.x = targetPoint.X;
            this.y = targetPoint.Y;
            System.Windows.Forms.MessageBox.Show(
                this.Message);
        }
        public PieceAlredyOnBoardException(string message)
            : base(message)
        {
        }

        public PieceAlredyOnBoardException(string message, Exception inner)
            : base(message, inner)
        {
        }

    }


    /// <summary>
    /// Only the single-string constructor shows a message box. The Piece, x and y overload stores
    /// nothing.
    /// </summary>
    public class BishopIsNotOnAppropriateColorException : System.Exception
    {

        public BishopIsNotOnAppropriateColorException()
        {
        }

        public BishopIsNotOnAppropriateColorException(Piece piece, int x, int y)
        {
        }

        public BishopIsNotOnAppropriateColorException(string message)
            : base(message)
        {
            System.Windows.Forms.MessageBox.Show(
                this.ToString());
        }

        public BishopIsNotOnAppropriateColorException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Constructing it with a message shows a message box with the full ToString text.
    /// </summary>
    public class CastleException : System.Exception
    {
        public CastleException()
        {
        }

        public CastleException(string message)
            : base(message)
        {
            System.Windows.Forms.MessageBox.Show(
                this.ToString());
        }

        public CastleException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// As with CastleException, only the message constructor shows a message box.
    /// </summary>
    public class InvalidStateChangedEventArgsException : System.Exception
    {
        public InvalidStateChangedEventArgsException()
        {
        }

        public InvalidStateChangedEventArgsException(string message)
            : base(message)
        {
            System.Windows.Forms.MessageBox.Show(
                this.ToString());
        }

        public InvalidStateChangedEventArgsException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    #endregion
}

using System;
using System.Threading;
using SyraRio.Common;
using SyraRio.Model;
using SyraRio.Model.Pieces;
using Xunit;

namespace SyraRio.Tests
{
    public class ModelTests
    {
        const string FullReserve = "K, Q, 2R, 2N, 2B, 8P";

        [Fact]
        public void NewGameFillsBothReservesAndStartsTheHistory()
        {
            JoinedGame g = new JoinedGame();

            Assert.Equal(16, g.State.reserveWhite.aPieces.Count);
            Assert.Equal(16, g.State.reserveBlack.aPieces.Count);
            Assert.Empty(g.State.board.aPieces);
            Assert.Equal(1, g.History.Count);
            Assert.Equal(MoveActionTypes.Initializing, g.Action(0).ActionType);
            Assert.Equal("||" + FullReserve + "||" + FullReserve, g.Row(0));
        }

        [Fact]
        public void FinishedDropIsOneHistoryEntryAndPassesTheTurn()
        {
            JoinedGame g = new JoinedGame();
            g.Drop(PieceType.King, "e1");
            g.Drop(PieceType.Pawn, "d2");

            Assert.Equal(1, g.History.Count);
            Assert.Equal(PieceColor.White, g.State.MoveOf);

            g.Finish();

            Assert.Equal(2, g.History.Count);
            ActionParachutePieces drop = Assert.IsType<ActionParachutePieces>(g.Action(1));
            Assert.Equal(PieceColor.White, drop.SourceReserveColor);
            Assert.Equal(PieceColor.Black, g.State.MoveOf);
            Assert.Equal(PieceColor.Black, g.State.LastMoveOf);
            Assert.False(g.State.IsTakingOutFromReserveGoing);
            Assert.Equal(14, g.State.reserveWhite.aPieces.Count);
            Assert.Equal(PieceType.King, g.At("e1").pieceType);
            Assert.Equal("1|Ke1, Pd2|Q, 2R, 2N, 2B, 7P||", g.Row(1));
        }

        [Fact]
        public void MoveCaptureCastleAndPromotionChangeTheBoardAndReadInTheNotation()
        {
            JoinedGame g = new JoinedGame();
            g.State.PawnTransforming += delegate(object s, PawnTransformingEventsArgs e) { e.SelectedPiece = PieceType.Knight; };
            g.PlayOpening();

            Assert.Equal(PieceColor.White, g.At("a5").color);
            Assert.Equal(PieceType.Rook, g.At("a5").pieceType);
            Assert.Null(g.At("a1"));
            Assert.Equal(MoveActionTypes.ProduceAttack, g.Action(3).ActionType);

            g.Move("e8", "d8");
            g.Move("e1", "g1");

            Assert.IsType<ActionCastle>(g.Action(5));
            Assert.Equal(PieceType.King, g.At("g1").pieceType);
            Assert.Equal(PieceType.Rook, g.At("f1").pieceType);
            Assert.Null(g.At("e1"));
            Assert.Null(g.At("h1"));

            g.PromoteTheHPawn();

            Assert.IsType<ActionPawnTransformation>(g.Action(13));
            Assert.Equal(PieceType.Knight, g.At("h8").pieceType);
            Assert.Equal(PieceColor.White, g.At("h8").color);
            Assert.Null(g.At("h7"));
            Assert.Equal(PieceColor.Black, g.State.MoveOf);

            Assert.Equal("1|Ke1, Ra1, Rh1, Ph4|Q, 2N, 2B, 7P|Ke8, Pa5|Q, 2R, 2N, 2B, 7P", g.Row(1));
            Assert.Equal("2|Ra1xa5|Q, 2N, 2B, 7P|Ke8-d8|Q, 2R, 2N, 2B, 7P", g.Row(2));
            Assert.Equal("3|0-0|Q, 2N, 2B, 7P|Kd8-e8|Q, 2R, 2N, 2B, 7P", g.Row(3));
            Assert.Equal("4|Ph4-h5|Q, 2N, 2B, 7P|Ke8-d8|Q, 2R, 2N, 2B, 7P", g.Row(4));
            Assert.Equal("7|Ph7-h8N|Q, 2N, 2B, 7P||", g.Row(7));
        }

        [Fact]
        public void PawnCapturingOntoTheLastRowIsPromotedAndTakenBack()
        {
            JoinedGame g = new JoinedGame();
            g.State.PawnTransforming += delegate(object s, PawnTransformingEventsArgs e) { e.SelectedPiece = PieceType.Knight; };
            g.Drop(PieceType.King, "e1");
            g.Drop(PieceType.Pawn, "h4");
            g.Finish();
            g.Drop(PieceType.King, "e8");
            g.Drop(PieceType.Rook, "g8");
            g.Finish();
            g.Move("h4", "h5");
            g.Move("e8", "d8");
            g.Move("h5", "h6");
            g.Move("d8", "e8");
            g.Move("h6", "h7");
            g.Move("e8", "d8");
            string beforeCapture = g.Snapshot();

            g.Move("h7", "g8");

            Assert.IsType<ActionPawnTransformation>(g.Action(9));
            Assert.Equal(PieceType.Knight, g.At("g8").pieceType);
            Assert.Equal(PieceColor.White, g.At("g8").color);
            Assert.Null(g.At("h7"));
            Assert.Equal(PieceColor.Black, g.State.MoveOf);
            Assert.Equal("Ph7xg8N", g.Notation[5].WhiteMove);

            Assert.True(g.History.MovePrevious());
            Assert.Equal(beforeCapture, g.Snapshot());
            Assert.True(g.History.MoveNext());
            Assert.Equal(PieceType.Knight, g.At("g8").pieceType);
        }

        [Fact]
        public void CheckIsDetectedAndCleared()
        {
            JoinedGame g = new JoinedGame();
            g.Drop(PieceType.King, "e1");
            g.Drop(PieceType.Rook, "a1");
            g.Finish();
            g.Drop(PieceType.King, "e8");
            g.Finish();
            Assert.Equal(GameMainStatus.Normal, g.State.MainStatus);

            g.Move("a1", "a8");

            Assert.Equal(GameMainStatus.Check, g.State.MainStatus);
            Assert.True(((King)g.At("e8")).IsUponCheck);
            Assert.False(((King)g.At("e1")).IsUponCheck);

            g.Move("e8", "e7");

            Assert.Equal(GameMainStatus.Normal, g.State.MainStatus);
            Assert.False(((King)g.At("e7")).IsUponCheck);
        }

        [Fact]
        public void SteppingBackAndForwardThroughTheHistoryRestoresTheBoard()
        {
            JoinedGame g = new JoinedGame();
            string start = g.Snapshot();
            g.PlayOpening();
            g.Move("e8", "d8");
            string beforeCastle = g.Snapshot();
            g.Move("e1", "g1");
            string end = g.Snapshot();

            Assert.True(g.History.MovePrevious());
            Assert.Equal(beforeCastle, g.Snapshot());
            Assert.Equal(PieceColor.White, g.State.MoveOf);
            Assert.True(g.At("e1").canAccess(g.State.board, JoinedGame.Cell("g1")));

            Assert.True(g.History.MoveNext());
            Assert.Equal(end, g.Snapshot());

            Assert.True(g.History.MoveFirst());
            Assert.Equal(start, g.Snapshot());
            Assert.Equal(1, g.History.Position);
            Assert.Equal(PieceColor.White, g.State.MoveOf);

            Assert.True(g.History.MoveLast());
            Assert.Equal(end, g.Snapshot());

            Assert.Equal(5, g.History.MoveTo(5));
            Assert.Equal(beforeCastle, g.Snapshot());
            Assert.Equal(PieceColor.White, g.History.MoveOf);
        }

        [Fact]
        public void ClockTimesRecordedInTheMovesGrowWhileASideThinks()
        {
            JoinedGame g = new JoinedGame();
            TimeSpan thinking = TimeSpan.FromMilliseconds(60);
            g.Drop(PieceType.King, "e1");
            Thread.Sleep(thinking);
            g.Finish();
            g.Drop(PieceType.King, "e8");
            Thread.Sleep(thinking);
            g.Finish();
            g.Drop(PieceType.Rook, "a1");
            Thread.Sleep(thinking);
            g.Finish();

            MoveAction white1 = g.Action(1), black1 = g.Action(2), white2 = g.Action(3);
            Assert.True(white1.TotalOfPlayer >= thinking);
            Assert.True(black1.TotalOfPlayer >= thinking);
            Assert.True(white2.TotalOfPlayer - white1.TotalOfPlayer >= thinking);
            // White's clock stood still while Black thought.
            Assert.True(white2.TotalOfPlayer - white1.TotalOfPlayer < white2.TotalElapsedTime - white1.TotalElapsedTime - thinking);
            Assert.True(white2.TotalElapsedTime >= white1.TotalElapsedTime + thinking + thinking);
        }

        [Fact]
        public void PiecesArePlacedOnlyOnTheirOwnHalfAndBishopsOnlyOnTheirColour()
        {
            JoinedGame g = new JoinedGame();
            MainBoard board = g.State.board;
            Reserve white = g.State.reserveWhite;

            Assert.True(white.findPiece(PieceType.King).canPlace(board, JoinedGame.Cell("e1")));
            Assert.False(white.findPiece(PieceType.King).canPlace(board, JoinedGame.Cell("e8")));
            Assert.False(white.findPiece(PieceType.Pawn).canPlace(board, JoinedGame.Cell("a1")));
            Assert.True(white.findPiece(PieceType.Pawn).canPlace(board, JoinedGame.Cell("a2")));
            Assert.False(white.findPiece(PieceType.BishopWhite).canPlace(board, JoinedGame.Cell("c1")));
            Assert.True(white.findPiece(PieceType.BishopWhite).canPlace(board, JoinedGame.Cell("f1")));
            Assert.True(g.State.reserveBlack.findPiece(PieceType.Pawn).canPlace(board, JoinedGame.Cell("a7")));
            Assert.False(g.State.reserveBlack.findPiece(PieceType.Pawn).canPlace(board, JoinedGame.Cell("a8")));

            g.Drop(PieceType.King, "e1");
            Assert.False(white.findPiece(PieceType.Queen).canPlace(board, JoinedGame.Cell("e1")));

            // Inverting the reserve's cell colours swaps the bishops back onto their colours and
            // tells the reserve's listeners.
            BoardStateChangeTypes last = BoardStateChangeTypes.ClearBoard;
            white.StateChangedEvent += delegate(object s, BoardStateChangedEventArgs e) { last = e.changeType; };
            white.isColorInversed = true;
            Assert.Equal(BoardStateChangeTypes.AllUpdated, last);
            Assert.Equal(PieceColor.White, white.colorOfCell(white.findPiece(PieceType.BishopWhite).Coords));
        }

        [Fact]
        public void PawnsStepForwardOntoEmptyCellsAndCaptureDiagonally()
        {
            JoinedGame g = new JoinedGame();
            g.Drop(PieceType.King, "e1");
            g.Drop(PieceType.Pawn, "d2");
            g.Drop(PieceType.Pawn, "d4");
            g.Drop(PieceType.Pawn, "g2");
            g.Drop(PieceType.Knight, "g3");
            g.Drop(PieceType.Pawn, "a2");
            g.Finish();
            g.Drop(PieceType.King, "e8");
            g.Drop(PieceType.Pawn, "e5");
            g.Finish();
            MainBoard board = g.State.board;

            Assert.True(g.At("a2").canMove(board, JoinedGame.Cell("a4")));
            Assert.True(g.At("d2").canMove(board, JoinedGame.Cell("d3")));
            Assert.False(g.At("d2").canMove(board, JoinedGame.Cell("d4")));
            Assert.False(g.At("g2").canMove(board, JoinedGame.Cell("g4")));
            Assert.True(g.At("d4").canMove(board, JoinedGame.Cell("d5")));
            Assert.False(g.At("d4").canMove(board, JoinedGame.Cell("d6")));
            Assert.False(g.At("d4").canMove(board, JoinedGame.Cell("d3")));
            Assert.True(g.At("d4").canAttack(board, JoinedGame.Cell("e5")));
            Assert.False(g.At("d4").canAttack(board, JoinedGame.Cell("c5")));
            Assert.True(g.At("e5").canAttack(board, JoinedGame.Cell("d4")));
            Assert.True(g.At("e5").canMove(board, JoinedGame.Cell("e4")));
        }

        [Fact]
        public void CastlingIsAllowedOnlyWhileKingAndRookHaveNotLeftTheirPlaces()
        {
            JoinedGame g = new JoinedGame();
            g.Drop(PieceType.King, "e1");
            g.Drop(PieceType.Rook, "h1");
            g.Finish();
            g.Drop(PieceType.King, "e8");
            g.Finish();
            CellPoint g1 = JoinedGame.Cell("g1");

            Assert.True(g.At("e1").canAccess(g.State.board, g1));

            g.Move("e1", "f1");
            g.Move("e8", "d8");
            g.Move("f1", "e1");
            g.Move("d8", "e8");

            Assert.False(g.At("e1").canAccess(g.State.board, g1));

            g.History.MoveTo(3);

            Assert.True(g.At("e1").canAccess(g.State.board, g1));
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using SyraRio.Common;
using SyraRio.Model;
using SyraRio.Tools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyraRio.Tests
{
    /// <summary>
    /// GameState, GameHistory and NotationHelper joined as the main window joins them, with
    /// moves given in board notation ("e1" is the cell (4,7)).
    /// </summary>
    class JoinedGame
    {
        public readonly GameState State = new GameState();
        public readonly GameHistory History = new GameHistory();
        public readonly NotationHelper Notation = new NotationHelper();

        public JoinedGame()
        {
            History.GameState = State;
            Notation.GameHistory = History;
            State.Reset();
        }

        public static CellPoint Cell(string name)
        {
            return new CellPoint(name[0] - 'a', 8 - (name[1] - '0'));
        }

        /// <summary>
        /// Drops a piece of the side to move from its reserve, as the main board does on a drop.
        /// </summary>
        public void Drop(PieceType type, string cell)
        {
            bool white = State.MoveOf == PieceColor.White;
            Reserve reserve = white ? State.reserveWhite : State.reserveBlack;
            State.IsTakingOutFromReserveGoing = true;
            State.ParachutePiece(reserve.findPiece(type), Cell(cell),
                white ? sourcePieceType.pieceTakenByWhite : sourcePieceType.pieceTakenByBlack);
        }

        public void Finish()
        {
            State.OnFinishedTakingOutFromReserve();
        }

        public void Move(string from, string to)
        {
            State.OnDragDropTryMove(State.board.PieceAt(Cell(from)), Cell(to), Cell(from));
        }

        public Piece At(string cell)
        {
            return State.board.PieceAt(Cell(cell));
        }

        public MoveAction Action(int index)
        {
            return (MoveAction)((IList)History)[index];
        }

        public string Row(int index)
        {
            WholeMoveDescription row = Notation[index];
            return string.Join("|", new string[] { row.Index, row.WhiteMove, row.WhiteReserve, row.BlackMove, row.BlackReserve });
        }

        /// <summary>
        /// Every piece of the board, with its cell, and of both reserves.
        /// </summary>
        public string Snapshot()
        {
            List<string> cells = new List<string>();
            foreach (Board board in new Board[] { State.board, State.reserveWhite, State.reserveBlack })
            {
                foreach (Piece p in board.aPieces)
                    cells.Add(string.Format("{0}{1}{2}{3}", board.GetType().Name, p.color, p.pieceType,
                        board is MainBoard ? p.Coords.ToString() : ""));
                cells.Add("/");
            }
            cells.Sort();
            return string.Join(" ", cells.ToArray());
        }

        /// <summary>
        /// Both kings and rooks of White, the black king and one black pawn, then a capture.
        /// </summary>
        public void PlayOpening()
        {
            Drop(PieceType.King, "e1");
            Drop(PieceType.Rook, "a1");
            Drop(PieceType.Rook, "h1");
            Drop(PieceType.Pawn, "h4");
            Finish();
            Drop(PieceType.King, "e8");
            Drop(PieceType.Pawn, "a5");
            Finish();
            Move("a1", "a5");
        }

        /// <summary>
        /// After the opening and White's castle: the black king steps between e8 and d8 while the
        /// white h pawn walks from h4 to h8, where it is promoted.
        /// </summary>
        public void PromoteTheHPawn()
        {
            Move("d8", "e8");
            Move("h4", "h5");
            Move("e8", "d8");
            Move("h5", "h6");
            Move("d8", "e8");
            Move("h6", "h7");
            Move("e8", "d8");
            Move("h7", "h8");
        }
    }
}

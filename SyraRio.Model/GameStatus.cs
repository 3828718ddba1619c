using System.Linq;
using SyraRio.Common;

namespace SyraRio.Model
{
	/// <summary>
	/// Структура описывает информацию о ходе игры,
	/// </summary>
    public struct GameStatus
    {
        /// <summary>
        /// Цель (клетка) для "взятия на проходе" (En Passant). null если такого быть не может.
        /// </summary>
        private CellPoint? enPassantTarget;

        /// <summary>
        /// Turn from the beginning.
        /// </summary>
        private int ply;

        /// <summary>
        /// Move from the beginning.
        /// </summary>
        private int moves;

        /// <summary>
        /// Ход
        /// </summary>
        private PieceColor moveOf;

        /// <summary>
        /// Цвет фигур, сделавших последний ход в этой игре
        /// </summary>
        private PieceColor lastMoveOf;

        /// <summary>
        /// Особое положение/статус доски
        /// </summary>
        private GameMainStatus mainStatus;
        #region Свойства

        /// <summary>
        /// True если ходят белые
        /// </summary>
        public bool WhiteTurn
        {
            get { return moveOf == PieceColor.White; }
            // Setting false gives Black the move, so WhiteTurn and BlackTurn are two views of the
            // same field.
            set { moveOf = value ? PieceColor.White : PieceColor.Black; }
        }

        /// <summary>
        /// True если ходят черные
        /// </summary>
        public bool BlackTurn
        {
            get { return moveOf == PieceColor.Black; }
            set { moveOf = value ? PieceColor.Black : PieceColor.White; }
        }

        /// <summary>
        /// Ход
        /// </summary>
        public PieceColor MoveOf
        {
            get { return moveOf; }
            // Outside the assembly the side to move can only be changed through WhiteTurn or
            // BlackTurn.
            internal set { moveOf = value; }
        }
        /// <summary>
        /// Цвет фигур, сделавших последний ход в этой игре
        /// </summary>
        public PieceColor LastMoveOf
        {
            get { return lastMoveOf; }
            // Kept separately from MoveOf; nothing here updates one when the other changes.
            internal set { lastMoveOf = value; }
        }

        /// <summary>
        /// Цель (клетка) для "взятия на проходе" (En Passant). null если такого быть не может.
        /// </summary>
        public CellPoint? EnPassantTarget
        {
            // Null means no en passant capture is possible on the next move.
            get { return enPassantTarget; }
            set { enPassantTarget = value; }
        }

        /// <summary>
        /// Turn from the beginning.
        /// </summary>
        public int Ply
        {
            // Ply and Moves are set independently; nothing here keeps them consistent.
            get { return ply; }
            set { ply = value; }
        }

        /// <summary>
        /// Move from the beginning..
        /// </summary>
        public int Moves
        {
            get { return moves; }
            set
            {
                if (moves != value)
                {
                    moves = value;
                }
            }
        }

        /// <summary>
        /// Особое положение/статус доски
        /// </summary>
        public GameMainStatus MainStatus
        {
            // Normal is the first member, so a default GameStatus starts with status Normal.
            get { return mainStatus; }
            internal set { mainStatus = value; }
        }
        #endregion
    }//GameStatus

}

/*
 * Base for every move record: it holds the kind of action, which colour moved, and two time totals
 * that the caller sets after construction. Subclasses supply ToString and use TimeToString for the
 * clock.
 */
using System;
using SyraRio.Common;

namespace SyraRio.Model
{
    public abstract class MoveAction
    {
        protected MoveActionTypes actionType;
        public MoveActionTypes ActionType { get { return actionType; } }

        protected PieceColor moveOf;
        public PieceColor MoveOf { get { return moveOf; } set { moveOf = value; } }
        public bool IsWhiteMove { get { return (moveOf == PieceColor.White); } }

        protected TimeSpan totalOfPlayer;
        public TimeSpan TotalOfPlayer
        {
            get { return totalOfPlayer; }
            set { totalOfPlayer = value; }
        }

        protected TimeSpan totalElapsedTime;
        public TimeSpan TotalElapsedTime
        {
            get { return totalElapsedTime; }
            set { totalElapsedTime = value; }
        }

        public abstract override string ToString();

        protected string TimeToString()
        {
            // Only the player's total is printed, as hh:mm:ss; 1 h 5 m 9 s gives "01:05:09", and
            // whole days are dropped because Hours runs from 0 to 23.
            return string.Format("{0:D2}:{1:D2}:{2:D2}",totalOfPlayer.Hours, totalOfPlayer.Minutes, totalOfPlayer.Seconds);
        }
    }
}

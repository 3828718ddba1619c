/*
 * Two event arguments around a move action: one carries the MoveAction that arose, and the other
 * has a Cancel flag that handlers can set to true before it arises.
 */
using System;

namespace SyraRio.Model
{
    public class MoveActionArisenEventArgs : EventArgs
    {
        MoveAction moveAction;

        public MoveAction MoveAction
        {
            get { return moveAction; }
        }

        public MoveActionArisenEventArgs(MoveAction moveAction)
            :base()
        {
            this.moveAction = moveAction;
        }
    }
    public class MoveActionArisingEventsArgs : EventArgs
    {
        private bool cancel;

        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref='SyraRio.Model.MoveActionArisingEventsArgs'/> class.
        /// </summary>
        public MoveActionArisingEventsArgs()
            : base()
        {
            // Cancel starts false, so nothing is cancelled unless a handler sets it.
            this.cancel = false;
        }
    }
}

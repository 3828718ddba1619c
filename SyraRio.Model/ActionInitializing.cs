/*
 * Marks the start of a game in the move list; it carries no cells, only the shared colour and time
 * fields.
 */
namespace SyraRio.Model
{
    public class ActionInitializing : MoveAction
    {
        public ActionInitializing()
        {
            actionType = MoveActionTypes.Initializing;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1} Initializing", moveOf, TimeToString());
        }
    }
}

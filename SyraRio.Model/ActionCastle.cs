/*
 * Records a castling move as the king's and rook's start and end cells, plus whether it is the
 * long or short side. Either constructor can build it: one takes the four cells and works out the
 * side, and the other reads all four cells from a CastleStatusManager once the side is given.
 */
using SyraRio.Common;

namespace SyraRio.Model
{
    public class ActionCastle : MoveAction
    {
        CellPoint kingFrom;
        public CellPoint From { get { return kingFrom; } }

        CellPoint kingTo;
        public CellPoint To { get { return kingTo; } }

        CellPoint rookFrom;
        public CellPoint RookFrom { get { return rookFrom; } }

        CellPoint rookTo;
        public CellPoint RookTo { get { return rookTo; } }

        bool isLong;
        public bool IsLong { get { return isLong; } }
        public bool IsShort { get { return !isLong; } }

        public ActionCastle(CellPoint kingFrom, CellPoint kingTo, CellPoint rookFrom, CellPoint rookTo)
        {
            actionType = MoveActionTypes.Castle;
            this.kingFrom = kingFrom;
            this.kingTo = kingTo;
            this.rookFrom = rookFrom;
            this.rookTo = rookTo;

            // Only a king step of exactly +2 in X counts as short. For example, X 4 to 6 gives
            // diff 2 and short, while 4 to 2 gives -2 and long, as does any other difference.
            int diff = kingTo.X - kingFrom.X;
            if (diff == 2) //king moves toX+2 piece,short castle
                isLong = false;
            else
                isLong = true;
        }

        public ActionCastle(bool isLong, CastleStatusManager castleManager)
        {
            actionType = MoveActionTypes.Castle;
            this.isLong = isLong;

            // The king's start cell is the same for both sides; only its target and the rook's
            // cells depend on isLong.
            kingFrom = castleManager.PlaceOfKing;

            if (!isLong)
            {
                kingTo = castleManager.TargetPointOfKingShort;
                rookFrom = castleManager.PlaceOfShortRook;
                rookTo = castleManager.TargetPointOfRookShort;
            }
            else
            {
                kingTo = castleManager.TargetPointOfKingLong;
                rookFrom = castleManager.PlaceOfLongRook;
                rookTo = castleManager.TargetPointOfRookLong;
            }
        }

        public override string ToString()
        {
            string side = "0-0";
            if (isLong)
                side = "0-0-0";

            return string.Format("{0}:{2} Castle {1}", moveOf, side, TimeToString());
        }
    }
}

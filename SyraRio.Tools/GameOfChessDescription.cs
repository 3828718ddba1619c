/*
 * Records which colour moves first and both players' info; the constructor creates both PlayerInfo
 * objects, so neither starts null.
 */
using SyraRio.Common;

namespace SyraRio.Tools
{
    public class GameOfChessDescription
    {
        public PieceColor StartingMoveOf;
        public PlayerInfo playerBlack;
        public PlayerInfo playerWhite;

        public GameOfChessDescription()
        {
            playerBlack = new PlayerInfo();
            playerWhite = new PlayerInfo();
        }
    }
}

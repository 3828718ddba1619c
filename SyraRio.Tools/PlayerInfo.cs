/*
 * Wraps a player's PersonalInfo in a single public field.
 */
using SyraRio.Common;

namespace SyraRio.Tools
{
    public class PlayerInfo 
    {

        public PersonalInfo PersonalInfo;

    }
}

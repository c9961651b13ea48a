// Project class (written from its caller PlayerWithTerrainMediator): the find-path steps passed to IFightPlayer.onFindPath.
namespace CyviDor
{
    public class PlayerFighter
    {
        /// <summary>
        /// SGamePlayer.onFindPath reports the destination to the server only for 1 (start finding).
        /// </summary>
        public const int FIND_PATH_ACTION_START_FIND = 1;
        public const int FIND_PATH_ACTION_START_JUMP = 2;
        public const int FIND_PATH_ACTION_UPDATE_FIND_END = 3;
    }
}

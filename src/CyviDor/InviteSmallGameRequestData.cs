
/*
 * Plain data holder for a small-game invite: inviter, team, game, entrance and grade ids.
 */
namespace CyviDor
{
    class InviteSmallGameRequestData
    {
        public int charid = 0;

        public int teamid = 0;

        public int gameid = 0;//生效游戏id

        public int gametype = 0;//生效游戏类型

        public string charname;

        public int entranceid = 0;

        public int gradeid = 0;
    }
}

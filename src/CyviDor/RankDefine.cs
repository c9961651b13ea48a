// Project class (written from its callers): rank types of the rank window (the toggle names of RankView and the rankType of the rank messages); level, hero (the power rank the small map's rank button opens) and activity take the values of com.bridano.v2.social.kRankType.
namespace CyviDor
{
    public class RankDefine
    {
        public const int TYPE_LEVEL = (int)com.bridano.v2.social.kRankType.kRankType_Level;
        public const int TYPE_HERO = (int)com.bridano.v2.social.kRankType.kRankType_Power;
        public const int TYPE_HERO_HIDDEN = 21;
        public const int TYPE_MILITARY_RANK = 22;
        public const int TYPE_ARENA = 23;
        public const int TYPE_SUPER_ARENA = 24;
        public const int TYPE_THUNDER = 25;
        public const int TYPE_ACTIVITY = (int)com.bridano.v2.social.kRankType.kRankType_Activity;

        // Value column of a rank row (RankItemWrapper.setDetails).
        public const int PLAYER_LEVEL = (int)com.bridano.v2.social.kRankType.kRankType_Level;
        public const int TOTAL_POWER = (int)com.bridano.v2.social.kRankType.kRankType_Power;
        public const int SIM_POWER = 26;
        public const int ACT_KILL_MONSTER = (int)com.bridano.v2.social.kRankType.kRankType_Activity;
    }
}

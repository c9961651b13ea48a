// Project class (written from its callers): copy types (CopyConfigData.getCopyType) of the team and gang copies that CopyDefine has no constant for; numbered after CopyDefine.COPY_TYPE_TVT; the band duel (its fight against the target band, PK_SCORE_TARGET_BAND_ID) is the PK score copy.
namespace CyviDor
{
    public class COPY_TYPE
    {
        public const int NONE = 0;
        public const int GANG_MATCH_F = CopyDefine.COPY_TYPE_PK_SCORE;
        public const int BATTLE_35_2 = 38;
        public const int BATTLE_35_3 = 39;
        public const int BATTLE_35_4 = 40;
        public const int PERSON_BATTLE_TEAM = 41;
        public const int GANG_MULTI_FIGHT = 42;
    }
}

// Project class (written from its callers): copy types (CopyConfigData.getCopyType) of the team and gang copies that CopyDefine has no constant for; numbered after CopyDefine.COPY_TYPE_TVT.
namespace CyviDor
{
    public class COPY_TYPE
    {
        public const int NONE = 0;
        public const int GANG_MATCH_F = 37;
        public const int BATTLE_35_2 = 38;
        public const int BATTLE_35_3 = 39;
        public const int BATTLE_35_4 = 40;
        public const int PERSON_BATTLE_TEAM = 41;
        public const int GANG_MULTI_FIGHT = 42;
    }
}

// Project class (written from its callers): copy types (CopyConfigData.getCopyType) that CopyDefine has no constant for; numbered after COPY_TYPE.
namespace CyviDor
{
    public class CopyType
    {
        // The copy whose floors load their scene parts by hand (SecretCopyOperator.gotoCurrentScenePart): BattleMediator gives such a part load the single copy's battle.
        public const int COPY_STORY = CopyDefine.COPY_TYPE_SECRET;
        public const int COPY_XIUXING_TROPHY = 43;
        public const int COPY_FUSION = 44;
        public const int COPY_RANDOM_MONSTERS = 45;
        public const int BABY_RACE = 46;
    }
}

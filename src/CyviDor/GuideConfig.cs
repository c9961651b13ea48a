// Project class (written from its callers): the freshman guide id the battle tools check (100001, the first battle guide the other files compare with).
namespace CyviDor
{
    public class GuideConfig
    {
        public const int GUIDE_GROUP_FIRST_BATTLE_SKILL = 100001;
    }
}

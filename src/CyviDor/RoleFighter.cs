// Project class (written from its caller PlayerAttackAI): the reasons SGamePlayer.canReleaseSkillWithReason reports.
namespace CyviDor
{
    public class RoleFighter
    {
        /// <summary>
        /// 0 allowed, 1 on cooldown, 2 not enough MP (as set in SGamePlayer.canReleaseSkillWithReason).
        /// </summary>
        public enum CanReleaseSkillDefine
        {
            SKILL_COOLING = 1,
            SKILL_NOT_ENOUGH_MP = 2,
        }
    }
}

// Project class (written from its callers SGamePlayer and the sibling attack state controllers): the finishing-skill attack state of a fighter.
namespace CyviDor
{
    /// <summary>
    /// Started by a SkillAttackParams activation for a skill the data mediator reports as a
    /// kill-end skill; the key path uses the mediator's kill-end skill at the current index.
    /// No key starts it and it does not chain.
    /// </summary>
    public class KillEndSkillAttackStateController : BaseAttackStateController
    {
        public KillEndSkillAttackStateController() : base(PlayerStateDefine.KILL_END_SKILL)
        {
        }

        protected override int getAttackSkillIDByIndex(int index)
        {
            int skillID = ((PlayerDataMediator)m_activityDataMediator).getKillEndSkillByIndex(index);
            return skillID > 0 ? skillID : -1;
        }

        protected override int getAttackListLength()
        {
            return ((PlayerDataMediator)m_activityDataMediator).getKillEndSkillByIndex(0) > 0 ? 1 : 0;
        }

        protected override bool tryDoNextAttack()
        {
            m_needDoNextAttack = false;
            return false;
        }

        protected override void processKeyStateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
            processKeyStateInner(activityKeyStateObjectManager);
        }
    }
}

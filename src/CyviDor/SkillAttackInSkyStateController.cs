// Project class (written from its callers SGamePlayer and BaseAttackStateController): the skill attack state of a fighter in the air.
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// As SkillAttackStateController, with the data mediator's sky skill list, only while the
    /// fighter is off the ground. SkySkillKeys[i] starts sky skill i; BaseAttackStateController
    /// uses the same table for keys queued during an attack.
    /// </summary>
    public class SkillAttackInSkyStateController : SkillAttackStateController
    {
        public static readonly int[] SkySkillKeys = SkillKeys;

        public SkillAttackInSkyStateController() : base(PlayerStateDefine.SKILLS_IN_SKY)
        {
        }

        protected override List<int> getSkillList()
        {
            return ((PlayerDataMediator)m_activityDataMediator).getSkillAttackInSkyList();
        }

        protected override bool canTryEnterMyState()
        {
            return base.canTryEnterMyState() && !m_activityVisualController.isGrounded();
        }

        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            if (base.activeImmediatelyInner(parames))
            {
                ((PlayerDataMediator)m_activityDataMediator).setKeepInSky(true);
                return true;
            }
            return false;
        }

        protected override void deactiveInner()
        {
            ((PlayerDataMediator)m_activityDataMediator).setKeepInSky(false);
        }
    }
}

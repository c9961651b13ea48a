/*
 * Idle state for the player that chooses which idle behavior to play and clears run-keeping state
 * on activation.
 */
using com.bridano.v2.enm;

namespace CyviDor
{
	public class IdleStateController : IdleActivityStateController
	{
		public IdleStateController() : base()
		{
		}
		
		/// <summary>
		/// Priority: a replacement behavior other than -1 wins, then behavior 7 in a city if that
		/// animation exists, then 12 for a player at or below a quarter of max HP if it exists,
		/// otherwise the base class choice.
		/// </summary>
		protected override int getIdleBehavior ()
		{
            if (m_activityDataMediator.getReplaceIdleBehavior() != -1)
            {
                return m_activityDataMediator.getReplaceIdleBehavior();
            }
            if (m_activityDataMediator.isInCity() && m_activityVisualController.hasAnimation(7))
            {
                return 7;
            }
            if (m_activityDataMediator.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER)
            {
                float hpPercent = m_activityDataMediator.getRoleData().getCurrentHP() / m_activityDataMediator.getRoleData().getHP();
                if (hpPercent <= 0.25f && m_activityVisualController.hasAnimation(12))
                {
                    return 12;
                }
            }
            return base.getIdleBehavior();
		}

        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            PlayerDataMediator psd = (PlayerDataMediator)m_activityDataMediator;
            // Clears the keep-run flag and the walk keep time before the base activation runs.
            psd.set2KeepRun(false);
            psd.resetWalkKeepTime();
            return base.activeImmediatelyInner(parames);
        }
    }
}

/*
 * Controller for the idle state. On activation it asks the visual controller to play a configured
 * behavior, BEHAVIOR_IDLE by default. Passing -1 to the setter restores that default.
 */
namespace CyviDor
{
	public class IdleActivityStateController : BaseActivityStateController
	{
		protected int m_specifiedBehavior = -1;
		
		public IdleActivityStateController() : base(ActivityStateDefine.STATE_IDLE)
		{
			m_specifiedBehavior = ActivityVisualBehaviorDefine.BEHAVIOR_IDLE;
		}
		
		public void setSepecifiedBehavior(int behavior)
		{
			m_specifiedBehavior = behavior;
			if (m_specifiedBehavior == -1)
			{
				m_specifiedBehavior = ActivityVisualBehaviorDefine.BEHAVIOR_IDLE;
			}
		}
		
		/// <summary>
		/// Subclasses can override this to pick the behavior at activation time instead of using
		/// the stored value.
		/// </summary>
		protected virtual int getIdleBehavior()
		{
			return m_specifiedBehavior;
		}
		
		// 激活
		protected override bool		activeImmediatelyInner(BaseParamsObject parames)
		{
			// The visual controller must be set before activation.
			m_activityVisualController.doBehavior(getIdleBehavior(), null, false);
			
			return true;
		}
	}
}

/*
 * Handles a hit taken in the air. getBeattackBehavior picks the airborne behavior and records the
 * action number. The completion handler waits for ground, then steps m_nfallState through a lying
 * behavior, a recovery behavior and deactivation. Ground is learned only in lateUpdateStateInner,
 * which re-runs the handler on landing if the current behavior already finished.
 */
namespace CyviDor
{
	using UnityEngine;
	
	public class BeAttackInSkyStateController : BaseBeAttackStateController
	{
		private int m_flyActionID = -1;
		protected bool m_isGrounded = false;
        
		public BeAttackInSkyStateController()
			: base(1073741824u,
			       200)
		{
			m_behaviors.Add(300);
			m_behaviors.Add(305);
			m_behaviors.Add(350);
			m_behaviors.Add(355);
		}
		
		/// <summary>
		/// Stage 0 zeroes velocity, sets sub-state 512 and lies down with 350 or 355 from behind,
		/// 300 or 305 otherwise, the 355 and 305 only for action 5. Stage 1 zeroes velocity and
		/// plays 3025 or 3026, and stage 2 deactivates and notifies.
		/// </summary>
		protected override void tryDoWhenBehaviorCompleted()
		{
			if (m_isGrounded == false)
			{
				// if no ground, just set risingState and return
				m_risingState = true;
				return;
			}
			if (m_nfallState == 0)
				{
                m_behaviorCompleted = false;
				m_nfallState = 1;
				m_risingState = false;
                PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;
                m_vSpeed = Vector3.zero;
                dataMediator.updateVelocity(this, m_vSpeed, Vector3.zero, 0f, -1f);
			    dataMediator.setSubState(512u);
				if (isBackBeAttack())
				{
                    if (m_flyActionID == 5)
                    {
                        m_activityVisualController.doBehavior(355, this, false, 1, false, 0f, false, false);
                    }
                    else
                    {
					    m_activityVisualController.doBehavior(350, this, false, 1, false, 0f, false, false);
                    }
				}
				else
				{
                    if (m_flyActionID == 5)
                    {
                        m_activityVisualController.doBehavior(305, this, false, 1, false, 0f, false, false);
                    }
                    else
                    {
					    m_activityVisualController.doBehavior(300, this, false, 1, false, 0f, false, false);
                    }
				}
			}
			else if (m_nfallState == 1)
			{
	            m_nfallState = 2;
                ((PlayerDataMediator)m_activityDataMediator).updateVelocity(this, Vector3.zero, Vector3.zero, 0f, -1f);
			    if (isBackBeAttack())
			    {
			        m_activityVisualController.doBehavior(3026, this, false, 1, ((PlayerDataMediator)m_activityDataMediator).isKeepFall(), 0f, false, false);
			    }
			    else
			    {
			        m_activityVisualController.doBehavior(3025, this, false, 1, ((PlayerDataMediator)m_activityDataMediator).isKeepFall(), 0f, false, false);
			    }
			}
			else if (m_nfallState == 2)
			{
	            deactiveImmediately(null);
	            notifyControlListener();
			}
		}
		
        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
	        m_nfallState = 0;
	        m_isGrounded = false;
            return base.activeImmediatelyInner(parames);
        }

        protected override bool deactiveImmediatelyInner(BaseParamsObject parames)
        {
            m_nfallState = 0;
            return base.deactiveImmediatelyInner(parames);
        }

		/// <summary>
		/// Back hits add beAttackFlyBackBehavior to 200, e.g. an offset of 5 returns 205 and later
		/// selects 355.
		/// </summary>
		protected override int getBeattackBehavior(BeAttackParams parames)
        {
            if (isBackBeAttack())
            {
				m_flyActionID = parames.beAttackFlyBackBehavior;
                return 200 + parames.beAttackFlyBackBehavior;
            }
			m_flyActionID = parames.beAttackFlyBehavior;
            return m_initBehavior + parames.beAttackFlyBehavior;
        }
	    
		/// <summary>
		/// m_isGrounded becomes true only here, so until a grounded late update the completion
		/// handler just marks the state as rising.
		/// </summary>
		public override void lateUpdateStateInner(float deltaTime)
		{
			if (isMyState())
			{
				if (m_activityVisualController.isGrounded())
				{
	                m_isGrounded = true;
					if (m_risingState == true)
					{
		                m_risingState = false;
						m_activityVisualController.setPosition(
					    	m_activityVisualController.getPosition());
						if (m_behaviorCompleted)
						{
							tryDoWhenBehaviorCompleted();
						}
					}
	            }
			}
		}
	}
}

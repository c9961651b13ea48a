/*
 * Drives a player through a bounce after being hit. The hit picks a rising or falling behavior
 * from vertical speed and hit side. Each completed behavior raises a counter that allows one
 * bounce. After landing, the controller steps through a lying behavior, a recovery behavior and
 * deactivation. tryDoWhenBehaviorCompleted and lateUpdateStateInner share m_fallCount,
 * m_isGrounded, m_nfallState and m_risingState, and the late update re-runs the completion handler
 * on landing.
 */
namespace CyviDor
{
	using UnityEngine;
	
	internal class BeAttackBounceStateController : BaseBeAttackStateController
	{
	    /// <summary>
	    /// Activation resets this to 0, so the first completion (count 1) bounces and every later
	    /// one (count 2 and up) moves on to the landing stages.
	    /// </summary>
	    private int m_fallCount;
	    protected bool m_isGrounded;

	    public BeAttackBounceStateController()
	        : base(262144u, 502)
	    {
	        m_fallCount = 0;
			m_forceEndBehaviorTime = 2000;
	        m_isGrounded = false;
			m_behaviors.Add(511);
			m_behaviors.Add(501);
	        m_behaviors.Add(512);
			m_behaviors.Add(502);
	    }
		
		/// <summary>
		/// A new move-up state of 1 plays the rising behavior and -1 the falling one, chosen by hit
		/// side; any other value plays nothing and marks the behavior completed.
		/// </summary>
		protected override void processMoveUpStateChange(int lastMoveState, int currentMoveState)
		{
			int nextBehavior = -1;
			if (currentMoveState == 1)
			{
				if (isBackBeAttack())
				{
					nextBehavior = 511;
				}
				else
				{
					nextBehavior = 501;
				}
			}
			else if (currentMoveState == -1)
			{
				if (isBackBeAttack())
				{
					nextBehavior = 512;
				}
				else
				{
					nextBehavior = 502;
				}
			}
			if (nextBehavior != -1)
			{
				m_behaviorCompleted = false;
				m_activityVisualController.doBehavior(nextBehavior, this, true, 1, false, 0f, false, false);
			}
			else
			{
				m_behaviorCompleted = true;
			}
		}
		
	    /// <summary>
	    /// Applies m_zSpeed2 as vertical speed and picks the behavior from its sign; a zero
	    /// m_zSpeed2 plays nothing and leaves the state completed. When not already rising, missing
	    /// upward speed from the mediator counts as being grounded. Returns false with no effect
	    /// once m_fallCount exceeds 1.
	    /// </summary>
	    protected bool tryDoBounce()
	    {
	        if (m_fallCount <= 1)
	        {
                PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;
	            m_vSpeed.y = m_zSpeed2;
                dataMediator.updateVelocity(this, m_vSpeed, Vector3.zero, 0f, -1f);
	            if (m_risingState == false)
	            {
                    m_risingState = dataMediator.existFlyUpSpeed();
	                m_isGrounded = !m_risingState;
	            }
				
	            int nextBehavior = -1;
	            if (m_zSpeed2 > 0)
	            {
	                if (isBackBeAttack())
	                {
	                    nextBehavior = 511;
	                }
	                else
	                {
	                    nextBehavior = 501;
	                }
	            }
	            else if (m_zSpeed2 < 0)
	            {
	                if (isBackBeAttack())
	                {
	                    nextBehavior = 512;
	                }
	                else
	                {
	                    nextBehavior = 502;
	                }
	            }
	            if (nextBehavior != -1)
	            {
		            m_behaviorCompleted = false;
					m_activityVisualController.doBehavior(nextBehavior, this, true, 1, false, 0f, false, false);
	            }
	            else
	            {
	                m_behaviorCompleted = true;
	            }
	            return true;    
	        }
	        return false;
	    }
		
		/// <summary>
		/// After the bounce, and only once grounded, m_nfallState walks 0 → 1 → 2: lie down with
		/// 300 or 350, then zero velocity and play 3025 or 3026, then deactivate and notify the
		/// listener.
		/// </summary>
		protected override void tryDoWhenBehaviorCompleted()
		{
	        m_fallCount++;
		    if (tryDoBounce())
		    {
		        return;
		    }
	        if (m_isGrounded == false)
	        {
                m_risingState = true;
	            return;
	        }
	        if (m_nfallState == 0)
			{
		        m_behaviorCompleted = false;
		        m_nfallState = 1;
				m_risingState = false;
                // Horizontal speed is cleared only when ActivityCommonSetting.ms_f() returns 0;
                // otherwise the lying phase keeps its x and z speed.
                if (ActivityCommonSetting.ms_f() == 0)
                {
		            m_vSpeed.x = 0;
		            m_vSpeed.z = 0;
                }
	            ((PlayerDataMediator)m_activityDataMediator).setSubState(512u);
				if (isBackBeAttack())
				{
					m_activityVisualController.doBehavior(350, this, false, 1, false, 0f, false, false);
				}
				else
				{
					m_activityVisualController.doBehavior(300, this, false, 1, false, 0f, false, false);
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
	        m_fallCount = 0;
	        m_isGrounded = false;
	        return base.activeImmediatelyInner(parames);
	    }
		
	    protected override bool deactiveImmediatelyInner(BaseParamsObject parames)
	    {
	        m_nfallState = 0;
            m_fallCount = 0;
	        return base.deactiveImmediatelyInner(parames);
	    }
		
		/// <summary>
		/// Reads the stored m_beAttackParams, not the parames argument: positive zSpeed gives 511
		/// or 501, negative gives 512 or 502, and no params or zero zSpeed gives 511 from behind,
		/// else m_initBehavior.
		/// </summary>
		protected override int getBeattackBehavior(BeAttackParams parames)
	    {
	        if (m_beAttackParams != null)
            {
                if (m_beAttackParams.zSpeed > 0)
                {
                    if (isBackBeAttack())
                    {
					    return 511;
                    }
					return 501;
                }
                else if (m_beAttackParams.zSpeed < 0)
                {
                    if (isBackBeAttack())
                    {
					    return 512;
                    }
					return 502;
                }
            }
	        if (isBackBeAttack())
	        {
				return 511;
	        }
	        return m_initBehavior;
	    }
	    
		/// <summary>
		/// On reaching ground while rising, the position is written back, velocity is zeroed and,
		/// if the behavior already finished, the completion handler runs again, which also raises
		/// m_fallCount.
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
		                ((PlayerDataMediator)m_activityDataMediator).updateVelocity(this,
		                	Vector3.zero, Vector3.zero, 0f, -1f);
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

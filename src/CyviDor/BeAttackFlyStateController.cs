/*
 * Controls the airborne knock-back reaction. getBeattackBehavior picks the fly behavior and
 * records the action number. The per-frame update counts time, tracks move-up changes and reverses
 * horizontal speed at illegal positions, and the late update detects landing. On the ground,
 * completed behaviors step through lying, recovery and deactivation, tracked by m_fallState and
 * m_standupState. Fly action 5 adds a timed slide that holds off the next step until
 * onFallGoundMoveEnd.
 */
namespace CyviDor
{
	using UnityEngine;
	
	public class BeAttackFlyStateController : BaseBeAttackStateController
	{
        private bool m_fallState = false;
        private bool m_standupState = false;
		/// <summary>
		/// Set by getBeattackBehavior; 5 selects the slide and the 305 or 355 lying behaviors.
		/// </summary>
		private int m_flyActionID = -1;
        
        protected bool m_isGrounded = false;
        
        // for fly action 5
        protected float m_fFallGoundTime = 0.0f;
        private Vector2 testPoint = new Vector2();
        private PlayerDataMediator m_dataMediator = null;
		
		public BeAttackFlyStateController()
			: base(1024u,
			       400)
		{
			m_behaviors.Add(300);
			m_behaviors.Add(305);
			m_behaviors.Add(350);
			m_behaviors.Add(355);
		}

        /// <summary>
        /// Caches the mediator as PlayerDataMediator for the update code; any other type throws
        /// InvalidCastException here.
        /// </summary>
        public override void setActivityDataMediator(IActivityDataMediator dataGetter)
        {
            m_activityDataMediator = dataGetter;
            m_dataMediator = (PlayerDataMediator)m_activityDataMediator;
        }
		
		/// <summary>
		/// No ground only flags rising, and a running slide timer defers to onFallGoundMoveEnd.
		/// Then the first grounded completion lies down, the second zeroes velocity and plays 3025
		/// or 3026, and any later one deactivates and notifies.
		/// </summary>
		protected override void tryDoWhenBehaviorCompleted()
		{
			if (m_isGrounded == false)
			{
				// if no ground, just set risingState and return
				m_risingState = true;
				return;
			}
			if (m_fFallGoundTime > 0)
            {
                return;
            }
			if (m_fallState == false)
			{
                m_behaviorCompleted = false;
				m_fallState = true;
				m_risingState = false;
                PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;
                
                m_vSpeed = Vector3.zero;
                // special process for fly action 5 : move back slowly
                if (m_flyActionID == 5)
                {
                    // Keeps the hit's xSpeed during a 0.6 countdown of deltaTime, while
                    // updateStateInner skips its other checks.
                    m_vSpeed = new Vector3(m_beAttackParams.xSpeed, 0, 0);
                    m_fFallGoundTime = 0.6f;
                }
                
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
			else if (m_standupState == false)
			{
                m_standupState = true;
                m_dataMediator.updateVelocity(this, Vector3.zero, Vector3.zero, 0f, -1f);
				if (isBackBeAttack())
				{
					m_activityVisualController.doBehavior(3026, this, false, 1, ((PlayerDataMediator)m_activityDataMediator).isKeepFall(), 0f, false, false);
				}
				else
				{
					m_activityVisualController.doBehavior(3025, this, false, 1, ((PlayerDataMediator)m_activityDataMediator).isKeepFall(), 0f, false, false);
				}
			}
			else
			{
	            deactiveImmediately(null);
	            notifyControlListener();
			}
		}
		
        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            m_fallState =  false;
            m_isGrounded =  false;
            m_standupState =  false;
            return base.activeImmediatelyInner(parames);
        }

        protected override bool deactiveImmediatelyInner(BaseParamsObject parames)
        {
            m_fallState = false;
            m_fFallGoundTime = 0.0f;
            return base.deactiveImmediatelyInner(parames);
        }

		protected override int getBeattackBehavior(BeAttackParams parames)
        {
            if (isBackBeAttack())
            {
				m_flyActionID = parames.beAttackFlyBackBehavior;
                // Stores the side's offset first, e.g. a back hit with beAttackFlyBackBehavior 5
                // returns 455 and enables the slide.
                return 450 + parames.beAttackFlyBackBehavior;
            }
			m_flyActionID = parames.beAttackFlyBehavior;
            return m_initBehavior + parames.beAttackFlyBehavior;
        }

		public override void lateUpdateStateInner(float deltaTime)
		{
			if (isMyState())
			{
				if (m_activityVisualController.isGrounded())
				{
	                m_isGrounded = true;
					// While the slide timer is nonzero, landing is not handled and m_risingState
					// stays set.
					if (m_risingState == true && m_fFallGoundTime == 0)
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

	    private int moveUpState;
		private Vector3 testPoint3;
	    protected override void updateStateInner(float deltaTime)
	    {
	        if (isMyState())
	        {
                m_beAttackTimeCounter += deltaTime;
                // Once m_beAttackTimeCounter reaches m_forceEndBehaviorTime, completion is forced
                // on this and every later frame, since the counter keeps growing.
                if (m_beAttackTimeCounter >= m_forceEndBehaviorTime)
	            {
	                m_behaviorCompleted = true;
	                tryDoWhenBehaviorCompleted();
	                return;
	            }
			
		        // only for 5
				if (m_fFallGoundTime > 0.0f)
				{
                    // Example: a 0.6 timer with deltaTime 0.25 reads 0.35, 0.1, then -0.15, when
                    // the slide ends; each of these frames skips the checks below.
                    m_fFallGoundTime -= deltaTime;
					if (m_fFallGoundTime <= 0.0f)
					{
                        onFallGoundMoveEnd();
					}
					return;
				}
				
				
				// bounce code
				moveUpState = m_activityVisualController.getMoveUpState();
				if (moveUpState != m_moveUpState) {
					processMoveUpStateChange(m_moveUpState, moveUpState);
					m_moveUpState = moveUpState;
				}
                // With a nonzero bounce scale and a bound provider, an x-y position outside the
                // legal area reverses x speed and pushes it to the mediator.
                if (m_dataMediator.getBounceScale() != 0 && null != m_moveBoundProvider)
                {
                    testPoint3 = m_activityVisualController.getPosition();
						testPoint.Set( testPoint3.x, testPoint3.y );
						if (!m_moveBoundProvider.isLegalMovePoint(testPoint))
						{
							m_vSpeed.x = -m_vSpeed.x;
							m_dataMediator.updateVelocity(this, m_vSpeed, Vector3.zero, ActivityCommonSetting.ms_f(), -1f);
                        }
                    }
            }
            else if (m_vSpeed.x != 0 || m_vSpeed.y != 0 || m_vSpeed.z != 0)
            {
                // Outside this state, leftover speed is zeroed once; afterwards every component is
                // 0 and this branch stops running.
                m_zSpeed2 = 0.0f;
	            m_vSpeed.Set(0, 0, 0);
                m_dataMediator.updateVelocity(this, m_vSpeed, Vector3.zero, ActivityCommonSetting.ms_f(), -1f);
            }
	    }

        /// <summary>
        /// Stops movement, clears the timer and resumes the completion sequence that
        /// tryDoWhenBehaviorCompleted deferred.
        /// </summary>
        private void onFallGoundMoveEnd()
        {
			m_dataMediator.updateVelocity(this, Vector3.zero, Vector3.zero, 0f, -1f);
		    m_fFallGoundTime = 0;
		    if (m_behaviorCompleted)
		    {
		        tryDoWhenBehaviorCompleted();
		    }
		}
	}
}

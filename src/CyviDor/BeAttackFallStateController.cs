/*
 * Runs the fall-and-recover reaction after a knock-back hit. Nothing advances while airborne. On
 * the ground, each completed behavior moves m_nfallState from a fall behavior to a stand-up
 * behavior to the end. Ground is checked directly on the visual controller, and isKeepFall can
 * keep the state active at the last stage.
 */
namespace CyviDor
{
	using UnityEngine;
	
	public class BeAttackFallStateController : BaseBeAttackStateController
	{
		public BeAttackFallStateController()
			: base(PlayerStateDefine.BE_ATTACK_FALL,
			       PlayerBehaviorDefine.BE_ATTACK_FLY)
		{
			m_behaviors.Add(PlayerBehaviorDefine.BE_ATTACK_FALL);
			m_behaviors.Add(PlayerBehaviorDefine.BE_ATTACK_FALL_BACK);
		}
		
		/// <summary>
		/// Stage 0 plays a fall behavior, clearing horizontal speed first when
		/// ActivityCommonSetting.ms_f() returns 0. Stage 1 zeroes velocity and plays a stand-up
		/// behavior. Stage 2 notifies the listener.
		/// </summary>
		protected override void tryDoWhenBehaviorCompleted()
		{
			if (m_activityVisualController.isGrounded() == false)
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
                if (ActivityCommonSetting.ms_f() == 0)
                {
		            m_vSpeed.x = 0;
		            m_vSpeed.z = 0;
                }
				if (isBackBeAttack())
				{
					m_activityVisualController.doBehavior(PlayerBehaviorDefine.BE_ATTACK_FALL_BACK, this, false, 1, ((PlayerDataMediator)m_activityDataMediator).isKeepFall(), 0f, false, false);
				}
				else
				{
					m_activityVisualController.doBehavior(PlayerBehaviorDefine.BE_ATTACK_FALL, this, false, 1, ((PlayerDataMediator)m_activityDataMediator).isKeepFall(), 0f, false, false);
				}
			}
			else if (m_nfallState == 1)
			{
				m_nfallState = 2;
                ((PlayerDataMediator)m_activityDataMediator).updateVelocity(this, Vector3.zero, Vector3.zero, 0f, -1f);
			    if (isBackBeAttack())
			    {
			        m_activityVisualController.doBehavior(PlayerBehaviorDefine.STANDUP_BACK, this, false, 1, ((PlayerDataMediator)m_activityDataMediator).isKeepFall(), 0f, false, false);
			    }
			    else
			    {
			        m_activityVisualController.doBehavior(PlayerBehaviorDefine.STANDUP, this, false, 1, ((PlayerDataMediator)m_activityDataMediator).isKeepFall(), 0f, false, false);
			    }
			}
			else if (m_nfallState == 2)
			{
			    // With isKeepFall set, the state stays at stage 2 and stays active, so every later
			    // completion notifies again.
			    if (((PlayerDataMediator)m_activityDataMediator).isKeepFall())
			    {
			        notifyControlListener();
			    }
			    else
			    {
			        deactiveImmediately(null);
			        notifyControlListener();
			    }
			}
		}
		
        /// <summary>
        /// Sets the sub-state before the base activation and restarts the stage sequence.
        /// </summary>
        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            m_nfallState = 0;
            ((PlayerDataMediator)m_activityDataMediator).setSubState(PlayerStateDefine.BE_ATTACK_FALL);
            return base.activeImmediatelyInner(parames);
        }

        protected override bool deactiveImmediatelyInner(BaseParamsObject parames)
        {
            m_nfallState = 0;
            return base.deactiveImmediatelyInner(parames);
        }

		/// <summary>
		/// Adds the hit's offset to a base ID chosen by side, e.g. a front hit with
		/// beAttackFlyBehavior 2 yields m_initBehavior + 2.
		/// </summary>
		protected override int getBeattackBehavior(BeAttackParams parames)
        {
            if (isBackBeAttack())
            {
                return PlayerBehaviorDefine.BE_ATTACK_FLY_BACK + parames.beAttackFlyBackBehavior;
            }
            return m_initBehavior + parames.beAttackFlyBehavior;
        }
	}
}

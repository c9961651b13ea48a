/*
 * Drives the player's vertical motion each frame by pushing a velocity and an acceleration into
 * the player data mediator. While gravity is ignored, either through the global flag read at
 * activation or through the mediator, it pushes zeros and remembers that it did. When ignoring
 * stops, it restores the last gravity values once. On leaving the ground it sets a falling
 * velocity and acceleration only once per airborne stretch, unless the player is held in the sky,
 * and the late update zeroes motion on landing.
 */
using UnityEngine;
using com.bridano.v2.enm;

namespace CyviDor
{
    /**
     * 重力
     * 飞行捕获器
     */
    public class GravityForceStateController : BaseActivityStateController
    {
        protected PlayerVelocityData m_velocityData;
        /// <summary>
        /// True once the falling values have been pushed for the current airborne stretch, so they
        /// are not pushed again every frame; cleared on landing or while held in the sky.
        /// </summary>
        private bool m_bLastStateFly = false;
        private bool m_lastIgnoreGravity = false;
        private Vector3 thisv = Vector3.zero;
        private Vector3 thisa = Vector3.zero;

        /// <summary>
        /// Last gravity velocity and acceleration that were pushed, kept so they can be restored
        /// after a period of ignored gravity.
        /// </summary>
        private Vector3 m_cachedV = Vector3.zero;
        private Vector3 m_cachedA = Vector3.zero;

        private bool bIgnoreGravity = false;
        public GravityForceStateController() : base(PlayerStateDefine.GRAVITY_DUMMY)
        {
            m_velocityData = null;
        }

        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            // Read only here, so a change to the global state takes effect at the next activation.
            bIgnoreGravity = GlobalStateCenter.getInstance().getGlobalStateBool (GlobalStateCenter.StateType.IGNORE_GRAVITY);
            return true;
        }

        protected override void updateStateInner(float deltaTime)
        {       
            // Reset every frame so values from an earlier frame never leak into a push.
            thisv = Vector3.zero;
            thisa = Vector3.zero;

            PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;
            if (null == dataMediator)
            {
                return;
            }

            if (bIgnoreGravity)
            {
                m_lastIgnoreGravity = true;
                dataMediator.updateVelocity(this, thisv, thisa, 0, -1);//如果只是暂时免疫重力，下边的代码不可以删掉
                // 为了复原这个值
                return;
            }

            if (dataMediator.getIgnoreGravity())
            {
                m_lastIgnoreGravity = true;
                dataMediator.updateVelocity(this, thisv, thisa, 0, -1);//如果只是暂时免疫重力，下边的代码不可以删掉
                // 为了复原这个值
                return;
            }

            // First frame after ignoring ends: restores the cached values that the zero pushes had
            // replaced.
            if (m_lastIgnoreGravity)
            {
                m_lastIgnoreGravity = false;
                dataMediator.updateVelocity(this, m_cachedV, m_cachedA, 0, -1);
            }

            bool isGrounded = m_activityVisualController.isGrounded();
            bool modifyVelocity = false;

            // Applies while flying upward or airborne; on the ground the branch below only clears
            // the fly flag.
            if (dataMediator.existFlyUpSpeed() || !isGrounded)
            {   
				if (dataMediator.isKeepInSky() || dataMediator.existSkyKeep ())
				{
					thisv = Vector3.zero;
					thisa = Vector3.zero;

					m_bLastStateFly = false;
					modifyVelocity = true;
				}
				else if (!m_bLastStateFly)
				{
					float gravity = dataMediator.getAppendGravity();
                    // Example: with an append gravity of 2, an accelerated y of 0 and ms_g()
                    // returning 9.8, velocity y is -2 and acceleration y is -9.8.
                    thisv.y = -gravity;
                    thisa.y = dataMediator.getAcceleratedSpeed().y - ActivityCommonSetting.ms_g();
                    modifyVelocity = true;
                    m_bLastStateFly = true;
				}
            }
			else
			{
				m_bLastStateFly = false;
			}

            // Only frames that changed the values push them and update the cache, so an ongoing
            // fall is not restarted.
            if (modifyVelocity)
            {
                m_cachedV = thisv;
                m_cachedA = thisa;
                dataMediator.updateVelocity(this, thisv, thisa, 0, -1);
            }
        }

        override public void lateUpdateStateInner(float deltaTime)
        {        
            if (bIgnoreGravity)
            {
                return;
            }

            if (null == m_activityDataMediator)
            {
                return;
            }

            PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;
            if (dataMediator.getIgnoreGravity())
            {
                return;
            }

            // The landing reset is skipped while a fly-up speed exists, so an upward launch from
            // the ground is not cancelled.
            if (dataMediator.existFlyUpSpeed())
            {
                return;
            }

            bool isGrounded = m_activityVisualController.isGrounded();

            //当处于落地情况，则把速度为0
            if (isGrounded)
            {
                thisv = Vector3.zero;
                thisa = Vector3.zero;
                
                m_bLastStateFly = false;

                dataMediator.updateVelocity(this, thisv, thisa, 0, -1);
            }
        }
    }
}

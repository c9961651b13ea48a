// Project class (written from its callers SGamePlayer and the sibling state controllers): the jump state of a fighter.
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// The jump key (or JumpParams from a JumpAction) starts a jump: the data mediator's jump speed
    /// becomes the fly-up speed and the jump behaviour plays. A second press in the air jumps again
    /// while the config has a speed for that count. JumpParams.moveDir moves the fighter sideways
    /// at run speed. The state ends on landing.
    /// </summary>
    public class JumpStateController : BaseDualActivityStateController
    {
        protected int m_jumpCount = 0;
        protected Vector3 m_moveDir = Vector3.zero;
        protected bool m_leftGround = false;

        public JumpStateController() : base(PlayerStateDefine.JUMP)
        {
            m_behaviors.Add(PlayerBehaviorDefine.JUMP);
            m_behaviors.Add(PlayerBehaviorDefine.JUMP_RUN);
        }

        protected bool startJump()
        {
            PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;
            float speed = dataMediator.getJumpSpeed(m_jumpCount);
            if (speed <= 0f)
            {
                return false;
            }
            dataMediator.setFlyUpSpeed(speed);
            m_jumpCount++;
            m_leftGround = false;
            tryDoJumpBehavior();
            return true;
        }

        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            m_jumpCount = 0;
            m_moveDir = Vector3.zero;
            JumpParams jumpParams = parames as JumpParams;
            if (jumpParams != null)
            {
                m_moveDir = jumpParams.moveDir;
            }
            return startJump();
        }

        protected override void processKeyStateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
            if (!activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.JUMP, true))
            {
                return;
            }
            if (!isMyState())
            {
                activeImmediately();
            }
            else
            {
                startJump();
            }
        }

        protected override void updateStateInner(float deltaTime)
        {
            if (!isMyState())
            {
                return;
            }
            if (m_moveDir != Vector3.zero)
            {
                Vector2 speed = m_activityDataMediator.getRunSpeed();
                Vector3 offset = new Vector3(m_moveDir.x * speed.x, 0f, m_moveDir.z * speed.y) * deltaTime;
                m_activityVisualController.setPositionOffset(offset);
            }
            PlayerDataMediator dataMediator = (PlayerDataMediator)m_activityDataMediator;
            if (!m_activityVisualController.isGrounded())
            {
                m_leftGround = true;
            }
            else if (m_leftGround && !dataMediator.existFlyUpSpeed())
            {
                deactiveImmediately();
            }
        }
    }
}

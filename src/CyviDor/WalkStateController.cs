// Project class (written from its callers and the sibling move state controllers): the walk state of a fighter.
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Walks at the data mediator's walk speed with the walk behaviour, or with the behaviour set
    /// by setSepecifiedBehavior (-1 goes back to BEHAVIOR_WALK). MoveParams walk to a point; a held
    /// direction key walks the fighter that way until it is released (outside boat movement, which
    /// BoatMoveStateController steers): the joystick's free angle turned from the camera's forward as
    /// the boat turns it, the four keys along x and z.
    /// </summary>
    public class WalkStateController : BaseMoveStateController
    {
        protected int m_specifiedBehavior = ActivityVisualBehaviorDefine.BEHAVIOR_WALK;
        protected DirectionKeyStateHelper m_directionKeyStateHelper = new DirectionKeyStateHelper();
        protected bool m_isParamControlMove;

        public WalkStateController() : base(ActivityStateDefine.STATE_WALK)
        {
        }

        public void setSepecifiedBehavior(int behavior)
        {
            m_specifiedBehavior = behavior;
            if (m_specifiedBehavior == -1)
            {
                m_specifiedBehavior = ActivityVisualBehaviorDefine.BEHAVIOR_WALK;
            }
        }

        public override void setKeyIndex(int value)
        {
            base.setKeyIndex(value);
            m_directionKeyStateHelper.setKeyIndex(value);
        }

        protected override UnityEngine.Vector2 getSpeed()
        {
            return m_activityDataMediator.getWalkSpeed();
        }

        protected override void doBehavior(int replaceBehavior = -1)
        {
            base.doBehavior(replaceBehavior > 0 ? replaceBehavior : m_specifiedBehavior);
        }

        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            m_isParamControlMove = parames is MoveParams;
            if (m_isParamControlMove)
            {
                return base.activeImmediatelyInner(parames);
            }
            doBehavior();
            return true;
        }

        protected override void processKeyStateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
            if (GameCommonInfo.bCanUseKeyboard)
            {
                m_directionKeyStateHelper.processKeyStateEvent(activityKeyStateObjectManager);
            }
            else
            {
                m_directionKeyStateHelper.processWalkKeyStateEventWithEasyJoyStick();
            }

            // A held direction takes over from a walk to a point, as the boat's keys do.
            if (m_directionKeyStateHelper.existDirectionState() && !PlayerDataMediator.isBoatMove(m_activityDataMediator))
            {
                m_isParamControlMove = false;
                if (!isMyState())
                {
                    activeImmediately();
                }
            }
        }

        protected override void updateStateInner(float deltaTime)
        {
            if (isMyState())
            {
                // The time walked counts toward the run (Idle and RunDefault reset it).
                ((PlayerDataMediator)m_activityDataMediator).addWalkKeepTime(deltaTime);
            }
            if (!isMyState() || m_isParamControlMove)
            {
                base.updateStateInner(deltaTime);
                return;
            }

            m_directionKeyStateHelper.processWalkKeyStateEventWithEasyJoyStick();
            Vector3 dir = Vector3.zero;
            if (m_directionKeyStateHelper.getMoveDir() != 0)
            {
                // The stick's angle (0 up, 90 right) turns the camera's flattened forward.
                Vector3 camForward = Camera.main.transform.forward;
                camForward.y = 0;
                dir = Quaternion.AngleAxis(m_directionKeyStateHelper.getMoveDir(), Vector3.up) * camForward.normalized;
            }
            else
            {
                dir.x = (m_directionKeyStateHelper.getRight() ? 1 : 0) - (m_directionKeyStateHelper.getLeft() ? 1 : 0);
                dir.z = (m_directionKeyStateHelper.getUp() ? 1 : 0) - (m_directionKeyStateHelper.getDown() ? 1 : 0);
            }
            if (dir == Vector3.zero)
            {
                // Releasing the keys ends the walk; the default state takes over.
                deactiveImmediately();
                return;
            }

            Vector2 speed = getSpeed();
            m_vSpeed = new Vector3(dir.x * speed.x, 0, dir.z * speed.y) * m_activityDataMediator.getSpeedScale();
            m_activityVisualController.turnRealDirection(dir);
            ((PlayerDataMediator)m_activityDataMediator).updateVelocity(this, m_vSpeed);
        }

        public override void lateUpdateStateInner(float deltaTime)
        {
            if (m_isParamControlMove)
            {
                base.lateUpdateStateInner(deltaTime);
            }
        }
    }
}

/*
 * Drives a player's hit reaction. Activation copies the incoming BeAttackParams, plays the
 * behavior chosen by getBeattackBehavior and pushes the hit velocity to the PlayerDataMediator.
 * Each frame, updateStateInner advances a timer that forces completion at m_forceEndBehaviorTime,
 * reports move-up changes to subclasses, and reverses horizontal speed when a bounce scale is set
 * and the position leaves the move bounds. Completion comes either from that timer or from the
 * visual controller's onBehaviorFinished callback. While the player is airborne, m_risingState
 * defers it until lateUpdateStateInner sees the ground, and only then is the state deactivated and
 * the listener notified.
 */
using UnityEngine;

namespace CyviDor {
    public class BaseBeAttackStateController : BaseDualActivityStateController, IMoveBoundInjector, IActivityVisualControllerEventListener {

        /// <summary>
        /// Values for m_nfallState; the constructor starts it at FALL_STATE_NONE.
        /// </summary>
        protected const int FALL_STATE_NONE = 0;

        protected const int FALL_STATE_FALL = 1;

        protected const int FALL_STATE_STANDUP = 2;

        protected int m_nfallState;

        protected BeAttackParams m_beAttackParams;

        /// <summary>
        /// True while the player is treated as airborne after a hit; lateUpdateStateInner clears it
        /// on landing and then retries completion.
        /// </summary>
        protected bool m_risingState;

        protected float m_zSpeed2;

        protected Vector3 m_vSpeed;

        protected bool m_behaviorCompleted;

        protected int m_initBehavior;

        /// <summary>
        /// Threshold for m_beAttackTimeCounter, which sums the deltaTime values passed to
        /// updateStateInner; reaching it forces completion.
        /// </summary>
        protected int m_forceEndBehaviorTime;

        protected IMoveBoundProvider m_moveBoundProvider;

        protected float m_beAttackTimeCounter;

        /// <summary>
        /// Last move-up state read from the visual controller, kept so processMoveUpStateChange
        /// runs only when the value changes.
        /// </summary>
        protected int m_moveUpState;

        /// <summary>
        /// Reset to zero on construction and on each activation.
        /// </summary>
        protected int m_nBeAttackInSkyStep;

        public BaseBeAttackStateController(uint stateID, int initBehavior) : base(stateID) {
            m_initBehavior = initBehavior;
            this.m_nfallState = 0;
            this.m_beAttackParams = new BeAttackParams();
            m_behaviorCompleted = false;
            m_risingState = false;
            m_forceEndBehaviorTime = 1000;
            m_moveUpState = 0;
            m_vSpeed = Vector3.zero;
            m_nBeAttackInSkyStep = 0;
        }

        /// <summary>
        /// Reports the finished params only when a listener is set and the params were marked used.
        /// </summary>
        protected void notifyControlListener() {
            if (this.m_paramControlListener != null && this.m_beAttackParams != null && this.m_beAttackParams.used) {
                m_paramControlListener.onPlayerParamsControlCompleted(this.m_beAttackParams);
            }
        }

        /// <summary>
        /// In the air, completion is postponed by setting m_risingState so lateUpdateStateInner
        /// calls this again on landing; on the ground the state ends first and the listener is told
        /// after.
        /// </summary>
        protected virtual void tryDoWhenBehaviorCompleted() {
            if (!m_activityVisualController.isGrounded()) {
                m_risingState = true;
            } else {
                deactiveImmediately();
                notifyControlListener();
            }
        }

        public void setMoveBoundProvider(IMoveBoundProvider provider) {
            m_moveBoundProvider = provider;
        }

        protected override bool activeImmediatelyInner(BaseParamsObject parames) {
            if (parames is BeAttackParams) {
                PlayerDataMediator data = (PlayerDataMediator)m_activityDataMediator;
                // Being hit again while already in any hit-reaction state increments the
                // consecutive-hit counter, which deactiveImmediatelyInner clears.
                if (data.getLastState() == (uint)PlayerStateDefine.BE_ATTACK ||
                    data.getLastState() == (uint)PlayerStateDefine.BE_ATTACK_FLY ||
                    data.getLastState() == (uint)PlayerStateDefine.BE_ATTACK_INSKY ||
                    data.getLastState() == (uint)PlayerStateDefine.BE_ATTACK_BOUNCE ||
                    data.getLastState() == (uint)PlayerStateDefine.BE_ATTACK_FALL) {
                    data.addBeAttackCount();
                }
                m_nBeAttackInSkyStep = 0;
                m_moveUpState = 0;
                BeAttackParams attackParams = parames as BeAttackParams;
                this.m_beAttackTimeCounter = 0;
                // The incoming params are assigned into the controller's own BeAttackParams
                // instance, so the field itself is never replaced.
                this.m_beAttackParams.assign(attackParams);
                m_behaviorCompleted = false;
                int behavior = getBeattackBehavior(this.m_beAttackParams);
                // Passes this controller as the listener, whose onBehaviorFinished marks the
                // behavior completed.
                m_activityVisualController.doBehavior(behavior, this, true);
                if (this.m_beAttackParams != null) {
                    this.m_zSpeed2 = this.m_beAttackParams.zSpeed2;
                    // For example, xSpeed 2, ySpeed 0 and zSpeed 5 give velocity (2, 0, 5); rising
                    // is set even on the ground, so lateUpdateStateInner checks for landing.
                    this.m_vSpeed = new Vector3(this.m_beAttackParams.xSpeed, this.m_beAttackParams.ySpeed, this.m_beAttackParams.zSpeed);
                    if (!m_risingState) {
                        m_risingState = true;
                    }
                } else {
                    this.m_zSpeed2 = 0;
                    this.m_vSpeed = Vector3.zero;
                }
                float logicTime = m_activityVisualController.getCurrentAnimationTime();
                // The velocity goes to the mediator with zero acceleration, and the kind state is
                // then reset.
                data.updateVelocity(this, m_vSpeed, Vector3.zero, ActivityCommonSetting.ms_f());
                data.resetKindState();
                return true;
            }
            return false;
        }

        protected override bool deactiveImmediatelyInner(BaseParamsObject parames) {
            PlayerDataMediator data = (PlayerDataMediator)m_activityDataMediator;
            // Leaving the state ends the hit chain by clearing the count.
            data.clearBeAttackCount();
            return base.deactiveImmediatelyInner(parames);
        }

        protected virtual void processMoveUpStateChange(int lastMoveState, int currentMoveState) {
        }

        protected virtual void onForcedEndBehaviorComplete() {
        }

        protected override void updateStateInner(float deltaTime) {
            if (isMyState()) {
                this.m_beAttackTimeCounter += deltaTime;
                // Once the counter reaches the limit, completion is forced on every update while
                // the state stays active, so tryDoWhenBehaviorCompleted and the subclass hook may
                // run repeatedly until deactivation.
                if (m_beAttackTimeCounter >= this.m_forceEndBehaviorTime) {
                    this.m_behaviorCompleted = true;
                    tryDoWhenBehaviorCompleted();
                    this.onForcedEndBehaviorComplete();
                } else {
                    int moveUpState = this.m_activityVisualController.getMoveUpState();
                    if (moveUpState != this.m_moveUpState) {
                        processMoveUpStateChange(this.m_moveUpState, moveUpState);
                        this.m_moveUpState = moveUpState;
                    }

                    // Only when the mediator reports a non-zero bounce scale and bounds are
                    // provided; the x and y of the position are tested, and an illegal point flips
                    // the x speed, e.g. (3, 1, 0) becomes (-3, 1, 0).
                    if (((PlayerDataMediator)m_activityDataMediator).getBounceScale() != 0.0f && this.m_moveBoundProvider != null) {
                        Vector2 point = new Vector2();
                        point.x = this.m_activityVisualController.getPosition().x;
                        point.y = this.m_activityVisualController.getPosition().y;
                        if (!m_moveBoundProvider.isLegalMovePoint(point)) {
                            m_vSpeed.x = -m_vSpeed.x;
                            ((PlayerDataMediator)m_activityDataMediator).updateVelocity(this, m_vSpeed, Vector3.zero, ActivityCommonSetting.ms_f());
                        }
                    }
                }
            } else {
                // 兼容反弹bug
                if (Vector3.zero != m_vSpeed) {
                    // When another state is active, any leftover hit velocity is zeroed once and
                    // pushed to the mediator.
                    this.m_zSpeed2 = 0;
                    this.m_vSpeed = Vector3.zero;
                    ((PlayerDataMediator)m_activityDataMediator).updateVelocity(this, m_vSpeed, Vector3.zero, ActivityCommonSetting.ms_f());
                }
            }
        }

        /// <summary>
        /// If the mediator rejects the state switch, reactivation is still allowed when this
        /// controller already owns the state, so a new hit restarts the reaction; both paths reset
        /// the sky keep time.
        /// </summary>
        public override bool activeImmediately(BaseParamsObject parames) {
            if (m_activityDataMediator.setStateInLogic(this.m_stateID)) {
                if (activeImmediatelyInner(parames)) {
                    m_activityController.markActiveStateController(this);
                    ((PlayerDataMediator)m_activityDataMediator).setSkyKeepTime(0);
                    return true;
                }
            } else {
                if (isMyState() && activeImmediatelyInner(parames)) {
                    m_activityController.markActiveStateController(this);
                    ((PlayerDataMediator)m_activityDataMediator).setSkyKeepTime(0);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Callback from the visual controller when the started behavior ends; behaviorName and
        /// visual are not used.
        /// </summary>
        public void onBehaviorFinished(int behaviorName, IActivityVisualController visual) {
            m_behaviorCompleted = true;
            tryDoWhenBehaviorCompleted();
        }

        /// <summary>
        /// True when the attacker is behind the player: at or to the right while the player faces
        /// left, or to the left while facing right; e.g. attacker x 5, player x 3, facing left
        /// gives true. Without an attacker position, false.
        /// </summary>
        protected bool isBackBeAttack() {
            if (m_beAttackParams.existAttackerPos) {
                if (m_beAttackParams.attackerPosX >= m_activityVisualController.getPosition().x) {
                    if (m_activityVisualController.isFaceLeft()) {
                        return true;
                    } else {
                        return false;
                    }
                } else if (m_beAttackParams.attackerPosX < m_activityVisualController.getPosition().x) {
                    if (m_activityVisualController.isFaceLeft()) {
                        return false;
                    } else {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Subclasses may choose a behavior from the params; the default is the constructor's
        /// initBehavior.
        /// </summary>
        protected virtual int getBeattackBehavior(BeAttackParams parames) {
            return m_initBehavior;
        }

        /// <summary>
        /// Key input is not processed during a hit reaction.
        /// </summary>
        public override bool canProcessKeyState() {
            return false;
        }

        /// <summary>
        /// The landing check runs after movement: on the ground the rising flag drops, the position
        /// is set again to its current value, and a pending completion is retried.
        /// </summary>
        public override void lateUpdateStateInner(float deltaTime) {
            if (isMyState() && this.m_risingState) {
                if (this.m_activityVisualController.isGrounded()) {
                    this.m_risingState = false;
                    Vector3 pos = m_activityVisualController.getPosition();
                    this.m_activityVisualController.setPosition(pos);
                    if (m_behaviorCompleted) {
                        tryDoWhenBehaviorCompleted();
                    }
                } else {
                    // An airborne player with almost no velocity (squared magnitude under 0.00001)
                    // gets a y speed of -0.1, so it does not hang motionless before grounding.
                    if (m_vSpeed.sqrMagnitude < 0.00001f) {
                        m_vSpeed.y = -0.1f;
                        ((PlayerDataMediator)m_activityDataMediator).updateVelocity(this, m_vSpeed, Vector3.zero, ActivityCommonSetting.ms_f());
                    }
                }
            }
        }
    }

}

/*
 * Drives a fighter's attack state: it picks the skill to run, applies that skill's config
 * (gravity, flying, aim target, hint effect, target follow, movable speed), starts its visual
 * behavior and chains on to the next skill. It is entered either by the attack key, which walks
 * the player's common attack list through m_currentAttackIndex, or by a SkillAttackParams or
 * MoveParams object, which walks that object's skillIDList; m_isParamControl records which. Key
 * input in each frame can queue the next combo hit or a pending other key. onBehaviorFinished, or
 * a landing seen in lateUpdateStateInner, calls startDoNextAttack, which either starts the next
 * skill or deactivates. Deactivation undoes the hint, follow, gravity and direction state and
 * passes any pending key on to the activity controller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    public class BaseAttackStateController : BaseDualActivityStateController, ISkillAttackEventSender, IActivityVisualControllerEventListener
    {
        //默认攻击类一律按照朝右的技能设计，配置朝右的技能动作也一律朝右，处理动作模型的转向频繁导致
        //动作模型的位置变化，导致攻击的水平移动距离可能不随着朝向改变而同比例改变，出现攻击移动距离达不
        //到要求的结果。
        protected Vector3 m_attackFollowType = Vector3.zero;
        /// <summary>
        /// Per-axis speed of a skill that follows its aim target. tryInitAttackFollow sets it from
        /// the skill config and tryClearAttackFollow zeroes it.
        /// </summary>
        protected Vector3 m_attackFollowSpeed = Vector3.zero;
        /// <summary>
        /// Offset from this fighter to the aim target, taken when the skill starts. It stays zero
        /// when the skill has no aim target, because tryClearAttackFollow always runs first.
        /// </summary>
        protected Vector3 m_attackFollowDistanceOrigin = Vector3.zero;

        //下面的是key技能的参数，是靠积累得到的
        protected bool m_right;
        protected bool m_left;
        protected bool m_up;
        protected bool m_down;

        /// <summary>
        /// Stored copy of the current parameter attack. processCurrentParamAttack copies any other
        /// params object into it with assign, so passing this same object back is how the next
        /// skill in its list gets selected.
        /// </summary>
        public SkillAttackParams m_skillAttackParams;
        /// <summary>
        /// Move target for parameter control. While its used flag is set, updateDirectionState
        /// turns its destination into direction flags. The flag is cleared on each new params
        /// attack and on deactivation.
        /// </summary>
        public MoveParams m_moveParams;

        /// <summary>
        /// Config of the skill now playing. It is also the record of which gravity to remove, so it
        /// is replaced only after removeSkillGravity has run.
        /// </summary>
        public SkillInfoConfigData m_currentSkillConfigData;

        /// <summary>
        /// True while no skill behavior is running. processCurrentParamAttack refuses to start a
        /// skill while this is false, and onBehaviorFinished sets it back to true.
        /// </summary>
        public bool m_behaviorCompleted;
        /// <summary>
        /// Set while the fighter is airborne or came from a jump. It makes lateUpdateStateInner
        /// wait for a landing before chaining the next attack.
        /// </summary>
        public bool m_risingState;
        /// <summary>
        /// Bit mask of the previous state, tested through isLastState.
        /// </summary>
        public uint m_lastState;
        public bool m_attackFaceRight;//是否朝右攻击

        /// <summary>
        /// Set when the attack key is seen during this state. tryDoNextAttack consumes it to
        /// advance the combo.
        /// </summary>
        public bool m_needDoNextAttack;
        public bool m_jumping;

        /// <summary>
        /// Frame counters passed to the skill config queries isFlying and turnFace. They are reset
        /// to zero at each skill start.
        /// </summary>
        public int m_lastSettedMoveSpeedFrame;
        public int m_lastSettedFlyingFrame;
        public int m_lastSettedInSkyFrame;
        public int m_lastSettedTurnFaceFrame;

		/// <summary>
		/// Index of the running skill, either in the common attack list (key control) or in
		/// m_skillAttackParams.skillIDList (parameter control).
		/// </summary>
		public int m_currentAttackIndex;

        /// <summary>
        /// Chosen in activeImmediatelyInner from the parameter type: true for SkillAttackParams or
        /// MoveParams, false for anything else.
        /// </summary>
        public bool m_isParamControl;
        
        public ISkillAttackEventReceiver m_skillAttackReceiver;
        
        protected int m_nSkillTimes;

        public DirectionKeyStateHelper m_directionKeyStateHelper;

        /// <summary>
        /// Key code of a non-combo key pressed during the attack, or 0 when none. On deactivation
        /// it is handed to the activity controller so that key's action can follow.
        /// </summary>
        protected int m_nAppendSkillKey;

        /// <summary>
        /// Stay time of the current skill from its config; it counts as available only when greater
        /// than zero.
        /// </summary>
        protected bool m_stayAvailable;
        protected float m_stayTime;

        protected int m_attackHintRes;
        protected ParticleHintEffect m_attackHintEffect;
        protected bool m_attackHintFollow;

        /// <summary>
        /// Target the current skill aims at, if any. It positions the hint effect and sets the
        /// follow offset.
        /// </summary>
        protected IFightPlayer m_aimTarget;

        /// <summary>
        /// Set when the skill config asks to follow a target. m_ignoreGravity records that this
        /// controller turned gravity off, so only this controller turns it back on.
        /// </summary>
        protected bool m_attackFollowAvailable;
        protected bool m_ignoreGravity;

        protected PlayerDataMediator m_playerDataMediator;

        protected com.bridano.v2.scene.EntityMove messageMove;

        protected Vector3 m_vSpeed;
        /// <summary>
        /// When true, updateStateInner drives the velocity in every frame from m_autoVelocity and
        /// m_canMoveVelocity. processAttack sets it for skills that can move forward or up and
        /// down.
        /// </summary>
        protected bool m_canOpSkill;
        protected Vector3 m_autoVelocity;
        protected Vector3 m_canMoveVelocity;

        private Vector3 moveSpeed = Vector3.zero;

        public BaseAttackStateController(uint stateID) : base(stateID)
        {
            m_right = false;
            m_left = false;
            m_up = false;
            m_down = false;

            m_risingState = false;
            m_jumping = false;
            m_attackFaceRight = true;
            m_needDoNextAttack = false;
            // Starts true so that processCurrentParamAttack does not refuse the first parameter
            // attack.
            m_behaviorCompleted = true;

            m_directionKeyStateHelper = new DirectionKeyStateHelper();

            m_currentAttackIndex = 0;

            m_isParamControl = false;

            m_moveParams = new MoveParams();
            m_skillAttackParams = new SkillAttackParams();

            m_currentSkillConfigData = null;
            m_nSkillTimes = 0;

            m_nAppendSkillKey = 0;

            messageMove = new com.bridano.v2.scene.EntityMove();
            m_vSpeed = Vector3.zero;

            resetDirectionState();
        }

        /// <summary>
        /// Forwards the key index to the direction helper as well, so both use the same key index.
        /// </summary>
        public override void setKeyIndex(int value)
        {
            base.setKeyIndex(value);
            m_directionKeyStateHelper.setKeyIndex(value);
        }

        /// <summary>
        /// Tells the parameter listener that the params attack is over. It is called once the
        /// params have no skill left to start.
        /// </summary>
        protected void notifyControlListener()
        {
            if (null != m_paramControlListener && null != m_skillAttackParams)
            {
                m_paramControlListener.onPlayerParamsControlCompleted(m_skillAttackParams);
            }
        }

        /// <summary>
        /// Keeps a typed reference next to the base field. The cast throws InvalidCastException if
        /// the mediator is not a PlayerDataMediator.
        /// </summary>
        public override void setActivityDataMediator(IActivityDataMediator dataGetter)
        {
            m_activityDataMediator = dataGetter;
            m_playerDataMediator = (PlayerDataMediator)m_activityDataMediator;
        }

        /// <summary>
        /// Under parameter control, any set direction flag counts as moving. Under key control the
        /// joystick is polled first, so the helper's state is current before it is read.
        /// </summary>
        protected bool isAttackMoveState()
        {
            if (m_isParamControl)
            {
                if (m_left || m_right || m_up || m_down)
                {
                    return true;
                }

                return false;
            }

            m_directionKeyStateHelper.processWalkKeyStateEventWithEasyJoyStick();

            return m_directionKeyStateHelper.existDirectionState();
        }

        /// <summary>
        /// m_jumping guards this so it runs once per skill, because each skill start clears
        /// m_jumping. The method also stores the skill's sky keep time, which activeImmediately
        /// resets to 0.
        /// </summary>
        protected virtual void trySwitch2JumpBehavior()
        {
            if (!m_jumping)
            {
                m_jumping = true;
                m_playerDataMediator.setAttackJumpState(true);

                m_playerDataMediator.setSkyKeepTime(m_currentSkillConfigData.skyKeepTime());

                tryKeepJumpBehavior();
            }
        }

        public void resetDirectionState()
        {
            m_right = false;
            m_left = false;
            m_up = false;
            m_down = false;
        }

        /// <summary>
        /// Tests bits of the previous state mask. For example, with the JUMP bit in m_lastState,
        /// isLastState(JUMP) is true; with m_lastState at 0, the result is always false.
        /// </summary>
        protected bool isLastState(uint state)
        {
            return (0 != (m_lastState & state));
        }

        protected bool isKeepRunJump()
        {
            return ((PlayerDataMediator)m_activityDataMediator).isKeepRunJump();
        }

        protected bool isKeepRun()
        {
            return ((PlayerDataMediator)m_activityDataMediator).isKeepRun();
        }

        protected virtual void startDoNextAttack()
        {
            //接触地面时才执行下一个攻击（包括霸体）
            bool bGrounded = ((PlayerDataMediator)m_activityDataMediator).getIgnoreGravity() || m_activityVisualController.isGrounded();
            // Parameter path. An airborne fighter (unless Z checks are ignored) falls first, and a
            // landing retries this method. On the ground, passing m_skillAttackParams itself makes
            // processCurrentParamAttack move to the next skill id. For example, with skillIDList
            // {a, b}: a runs, then b, then index 2 fails, so the state deactivates and the
            // listener is notified.
            if (m_isParamControl)
            {
                //参数攻击如果不在地面，设定重力生效的状态，并继续下落
                //不考虑霸体（默认只有地面攻击才用参数攻击）
                if (!bGrounded && !((PlayerDataMediator)m_activityDataMediator).getIgnoreZCheck())
                {
                    m_risingState = true;
                    trySwitch2JumpBehavior();
                }
                else
                {
                    if (!doCurrentAttackBehavior(m_skillAttackParams))
                    {
                        deactiveImmediately();

                        m_lastState = 0;

                        notifyControlListener();
                    }
                }
            }
            else
            {
                // Key path. tryDoNextAttack only does something if the attack key was queued.
                // Otherwise, in the air, the fighter falls, and a pending key accepted by
                // canReleasePendingKey ends the state at once; the key is cleared after that call.
                if (!tryDoNextAttack())
                {
                    if (!bGrounded && !((PlayerDataMediator)m_activityDataMediator).getIgnoreZCheck())//不在地面，设定重力生效的状态，并继续下落
                    {
                        m_risingState = true;
                        trySwitch2JumpBehavior();

                        if (canReleasePendingKey())
                        {
                            deactiveImmediately();
                            m_nAppendSkillKey = 0;
                        }
                    }
                    else
                    {
                        ((PlayerDataMediator)m_activityDataMediator).set2KeepRun(false);

                        deactiveImmediately();

                        m_lastState = 0;

                        // Cleared last. removeSkillGravity does nothing when this is null, so
                        // clearing it earlier would keep the skill's gravity from being taken
                        // back.
                        m_currentSkillConfigData = null;
                    }
                }
            }
        }
       
        /// <summary>
        /// Runs only under parameter control with an active move, and rebuilds the flags in every
        /// update. A destination with larger x sets m_right and smaller x sets m_left; larger y
        /// sets m_down and smaller y sets m_up. Equal values set neither flag.
        /// </summary>
        protected void updateDirectionState()
        {
            if (m_isParamControl && m_moveParams != null && m_moveParams.used)
            {
                resetDirectionState();
				
				Vector3 vPostion = m_activityVisualController.getPosition();

                if (m_moveParams.destPoint().x > vPostion.x)
                {
                    m_right = true;
                }
                else if (m_moveParams.destPoint().x < vPostion.x)
                {
                    m_left = true;
                }
                if (m_moveParams.destPoint().y > vPostion.y)
                {
                    m_down = true;
                }
                else if (m_moveParams.destPoint().y < vPostion.y)
                {
                    m_up = true;
                }
            }
        }

        /// <summary>
        /// The four isX helpers share one rule. Under parameter control they read the stored flags;
        /// under key control they read the helper's last polled state without polling again.
        /// </summary>
        protected bool isLeft()
        {
            if (m_isParamControl)
            {
                return m_left;
            }

            return m_directionKeyStateHelper.getLeft();
        }

        protected bool isRight()
        {
            if (m_isParamControl)
            {
                return m_right;
            }

            return m_directionKeyStateHelper.getRight();
        }

        protected bool isUp()
        {
            if (m_isParamControl)
            {
                return m_up;
            }

            return m_directionKeyStateHelper.getUp();
        }

        protected bool isDown()
        {
            if (m_isParamControl)
            {
                return m_down;
            }

            return m_directionKeyStateHelper.getDown();
        }

        /// <summary>
        /// Starts the next skill from a SkillAttackParams, or stores the target of a MoveParams.
        /// Hint and follow state from the previous skill are cleared first, even when no new skill
        /// starts.
        /// </summary>
        protected bool processCurrentParamAttack(BaseParamsObject parames = null)
        {
            ((PlayerDataMediator)m_activityDataMediator).setIgnoreRoleHit(false);

            tryClearAttackHint();
            tryClearAttackFollow();

            if (parames is SkillAttackParams)
            {
                PlayerDataMediator playerDataMediator = (PlayerDataMediator)m_activityDataMediator;

                SkillAttackParams currentPendingSkillAttackParames = (SkillAttackParams)parames;

                // A new params attack is not accepted while a behavior is still running.
                if (!m_behaviorCompleted)
                {
                    return false;
                }

                // A reference test. A different params object is copied in and its list restarts
                // at 0. Passing back m_skillAttackParams itself, as startDoNextAttack does, moves
                // to the next index instead.
                if ((object)m_skillAttackParams != parames)
                {
                    //预输入的动作参数不能立即设置，需要在startActionEx中的activeImmediately被调用后才可以设置，
                    //在设置前得重置移动动作的参数，否则移动的位置会错乱
                    m_moveParams.used = false;
                    resetDirectionState();
                    m_skillAttackParams.assign(currentPendingSkillAttackParames);
                    m_currentAttackIndex = 0;
                }
                else
                {
                    m_currentAttackIndex++;
                }

                if (null != m_skillAttackParams)
                {
                    // Past the end of skillIDList the attack is over; for example, Count 2 with
                    // index 2 returns false.
                    if (m_currentAttackIndex >= m_skillAttackParams.skillIDList.Count)
                    {
                        return false;
                    }

                    m_skillAttackParams.target = null;
                    m_aimTarget = null;
                    IFightPlayer target = null;

                    //不管任何技能，只要有指定攻击目标，就需要朝向攻击目标
                    if (m_skillAttackParams.targetID != -1)
                    {
                        // A targetID of -1 means no target. A target that is found is always
                        // stored, but the body turns toward it only when the player data's subtype
                        // is not one of the three listed item subtypes. An equal x position leaves
                        // the facing unchanged.
                        IFightPlayer tmpTarget = m_fightPlayerManager.getFightPlayer(m_skillAttackParams.targetID);
                        if (null != tmpTarget)
                        {
                            if (playerDataMediator.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.TemporaryClear
                                && playerDataMediator.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.BoxClear
                                && playerDataMediator.getPlayerData().getSubType() != CopyItemConfig.ItemSubType.BoxFail)
                            {

                                if (tmpTarget.getPosition().x > m_activityVisualController.getPosition().x)
                                {
                                    m_activityVisualController.turnRight();
                                }
                                else if (tmpTarget.getPosition().x < m_activityVisualController.getPosition().x)
                                {
                                    m_activityVisualController.turnLeft();
                                }
                            }

                            m_skillAttackParams.target = tmpTarget;
                        }
                    }
                    // Facing is read after the optional turn, so the attack direction matches the
                    // target.
                    m_attackFaceRight = !m_activityVisualController.isFaceLeft();

                    int skillID = m_skillAttackParams.skillIDList[m_currentAttackIndex];

                    SkillInfoConfigData skillConfigData = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SKILLINFO, skillID);
                    if (null != skillConfigData)
                    {
                        // A later skill of the same attack state takes the place of the one before it, so
                        // that skill's gravity is removed here before the new one's is added.
                        if (m_bActive)
                        {
                            removeSkillGravity();
                        }
                        m_currentSkillConfigData = skillConfigData;

                        // Per-skill flags and frame counters restart here, so the new skill's
                        // frame queries begin at 0.
                        m_risingState = false;
                        m_jumping = false;

                        m_lastSettedMoveSpeedFrame = 0;
                        m_lastSettedFlyingFrame = 0;
                        m_lastSettedInSkyFrame = 0;

                        m_stayTime = skillConfigData.getStayTime();
                        m_stayAvailable = (m_stayTime > 0);

                        if (skillConfigData.getAimTarget())
                        {
                            // target is still null at this point, so an aiming skill takes its
                            // target from aimTargetID when that is not -1; otherwise m_aimTarget
                            // stays null.
                            if (null == target && m_skillAttackParams.aimTargetID != -1)
                            {
                                target = m_fightPlayerManager.getFightPlayer(m_skillAttackParams.aimTargetID);
                            }

                            m_aimTarget = target;
                        }

                        ((PlayerDataMediator)m_activityDataMediator).setIgnoreRoleHit(skillConfigData.getIgnoreRoleHit());

                        // The hint and the follow both need m_aimTarget, so they run after it is
                        // chosen.
                        tryPlayAttackHint(skillConfigData);

                        tryInitAttackFollow(skillConfigData);

                        // Starting in the air sets the rising state, so the chain waits for a
                        // landing.
                        if (!m_activityVisualController.isGrounded())
                        {
                            m_risingState = true;
                        }

                        ((PlayerDataMediator)m_activityDataMediator).setFlying(m_currentSkillConfigData.isFlying(m_lastSettedFlyingFrame));

                        // A skill gravity of 0 adds nothing, which matches removeSkillGravity
                        // skipping 0.
                        if (0 != m_currentSkillConfigData.getGravity())
                        {
                            ((PlayerDataMediator)m_activityDataMediator).addAcceleratedSpeed(new Vector3(0f, m_currentSkillConfigData.getGravity(), 0f));
                        }

                        int action = skillConfigData.getBehaviorName();
                        ((PlayerDataMediator)m_activityDataMediator).setCurrentSkillInfoID(skillConfigData.getSkillID());
                        // Set before doBehavior, which is given this controller as its listener,
                        // so onBehaviorFinished can mark the behavior done.
                        m_behaviorCompleted = false;

                        if (null != m_skillAttackReceiver)
                        {
                            m_skillAttackReceiver.onStartSkillAttack(skillID);
                        }

                        m_activityVisualController.doBehavior(action, this);

                        // The last state is read after the behavior starts; a previous JUMP keeps
                        // the rising state set.
                        m_lastState = m_activityDataMediator.getLastState();
                        if (isLastState(PlayerStateDefine.JUMP))
                        {
                            m_risingState = true;
                        }

                        return true;
                    }
                }
            }
            else if (parames is MoveParams)
            {
                // A MoveParams only replaces the move target. No skill starts, but true is
                // returned so activation still succeeds.
                MoveParams currentNextState_move = (MoveParams)parames;

                m_moveParams.assign(currentNextState_move);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks up the skill id at the current combo index. An out-of-range index gives -1, which
        /// processAttack then looks up as a skill id.
        /// </summary>
        protected bool processCurrentKeyAttack(BaseParamsObject parames = null)
        {
            int currentAttackIndex = getAttackSkillIDByIndex(m_currentAttackIndex);

            return processAttack(currentAttackIndex);
        }
        /// <summary>
        /// Starts one key-driven skill by id. It clears the previous hint, follow and gravity,
        /// applies the new config, chooses an aim target, sets facing and movable speeds, then
        /// starts the behavior. It returns false only when no config exists for the id.
        /// </summary>
        protected virtual bool processAttack(int skillID)
        {
            ((PlayerDataMediator)m_activityDataMediator).setIgnoreRoleHit(false);

            tryClearAttackHint();
            tryClearAttackFollow();

            m_aimTarget = null;

            //不管任何技能，只要有指定攻击目标，就需要朝向攻击目标
            m_attackFaceRight = m_activityVisualController.isFaceRight();
            
            SkillInfoConfigData skillConfigData = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SKILLINFO, skillID);
            if (null != skillConfigData)
            {
                // A later skill of the same attack state takes the place of the one before it, so
                // that skill's gravity is removed here before the new one's is added.
                if (m_bActive)
                {
                    removeSkillGravity();
                }
                m_currentSkillConfigData = skillConfigData;

                m_risingState = false;
                m_jumping = false;

                m_lastSettedMoveSpeedFrame = 0;
                m_lastSettedFlyingFrame = 0;
                // Unlike the params path, this path also resets the turn-face counter, because
                // only this path calls turnFace.
                m_lastSettedTurnFaceFrame = 0;
                m_lastSettedInSkyFrame = 0;

                m_stayTime = skillConfigData.getStayTime();
                m_stayAvailable = (m_stayTime > 0);

                var playerDataMediator = (PlayerDataMediator)m_activityDataMediator; 
                // Only the local player in editor mode aims automatically at the closest player
                // and records that player as the main attack target.
                if (playerDataMediator.getPlayerData().uniqueID == GameCommonInfo.MY_UID && skillConfigData.getAimTarget())
                {
                    if (GameCommonInfo.bGameEditor)
                    {
                        IPlayer closestPlayer = ApplicationControllerCenter.getInstance().battleApplicationController().getClosestPlayer(playerDataMediator.getPlayerData().uniqueID, m_activityVisualController.getPosition());

                        if (null != closestPlayer)
                        {
                            m_aimTarget = closestPlayer.getFighter();
                            playerDataMediator.getPlayerData().setMainAttackTarget(m_aimTarget.getID());
                        }
                    }
                }

                // Fallback: any other aiming case uses aimTargetID from the stored params when it
                // is not -1.
                if (skillConfigData.getAimTarget() && m_aimTarget == null)
                {
                    if (m_skillAttackParams.aimTargetID != -1)
                    {
                        m_aimTarget = m_fightPlayerManager.getFightPlayer(m_skillAttackParams.aimTargetID);
                    }
                }
                

                ((PlayerDataMediator)m_activityDataMediator).setIgnoreRoleHit(skillConfigData.getIgnoreRoleHit());

                tryPlayAttackHint(skillConfigData);

                tryInitAttackFollow(skillConfigData);

                int attackKeyListMaxLength = getAttackListLength();

                // Flags the final hit of the combo; for example, with a list of 3, index 2 gives 3
                // == 3 and sets the flag.
                playerDataMediator.setLastSkillInList((m_currentAttackIndex + 1) == attackKeyListMaxLength);

                if (!m_activityVisualController.isGrounded())
                {
                    m_risingState = true;
                }

                ((PlayerDataMediator)m_activityDataMediator).setFlying(m_currentSkillConfigData.isFlying(m_lastSettedFlyingFrame));

                if (0 != m_currentSkillConfigData.getGravity())
                {
                    ((PlayerDataMediator)m_activityDataMediator).addAcceleratedSpeed(new Vector3(0f, m_currentSkillConfigData.getGravity(), 0f));
                }

                // The config decides from the frame counter whether the body turns at the start of
                // the skill.
                if (m_currentSkillConfigData.turnFace(m_lastSettedTurnFaceFrame))
                {
                    m_activityVisualController.turnBody();
                }

                int action = skillConfigData.getBehaviorName();
                ((PlayerDataMediator)m_activityDataMediator).setCurrentSkillInfoID(skillConfigData.getSkillID());
                m_behaviorCompleted = false;

                if (null != m_skillAttackReceiver)
                {
                    m_skillAttackReceiver.onStartSkillAttack(skillID);
                }


                // Under key control a held direction overrides the facing set by turnFace; right
                // is checked before left.
                if (!m_isParamControl)
                {
                    m_directionKeyStateHelper.processWalkKeyStateEventWithEasyJoyStick();
                    if (m_directionKeyStateHelper.getRight())
                    {
                        m_activityVisualController.turnRight();
                    }
                    else if (m_directionKeyStateHelper.getLeft())
                    {
                        m_activityVisualController.turnLeft();
                    }
                }
                
                // For movable skills, the config's y speed goes into z for up and down movement,
                // and its x speed into x. m_canOpSkill then switches on the per-frame movement in
                // updateStateInner.
                m_canOpSkill = false;
                if (m_currentSkillConfigData.canMoveFront() || m_currentSkillConfigData.canMoveUpDown())
                {
                    m_canMoveVelocity = Vector3.zero;
                    m_autoVelocity = Vector3.zero;
                    
                    if (m_currentSkillConfigData.canMoveUpDown())
                    {
                        m_autoVelocity.z = m_currentSkillConfigData.getCanMoveSpeed().y;
                        m_canMoveVelocity.z = m_currentSkillConfigData.getCanMoveSpeed().y;
                        m_canOpSkill = true;
                    }
                    if (m_currentSkillConfigData.canMoveFront() || m_currentSkillConfigData.canMoveBack())
                    {
                        m_autoVelocity.x = m_currentSkillConfigData.getCanMoveSpeed().x;
                        m_canMoveVelocity.x = m_currentSkillConfigData.getCanMoveSpeed().x;
                        m_canOpSkill = true;
                    }
                }

                // A positive keep time plays the config's idle action with a null listener instead
                // of the skill's action with this controller.
                if (m_currentSkillConfigData.m_keepSkillTime > 0.0f)
                {
                    m_activityVisualController.doBehavior(m_currentSkillConfigData.m_actionIdleID, null, false);
                }
                else
                {
                    m_activityVisualController.doBehavior(action, this);
                }

                return true;
            }

            return false;
        }

        //具体的技能的执行逻辑
        protected virtual bool doCurrentAttackBehavior(BaseParamsObject parames = null)
        {
            // Dispatches by control mode; the params argument matters only under parameter
            // control.
            if (m_isParamControl)
            {
                return processCurrentParamAttack(parames);
            }
            else
            {
                return processCurrentKeyAttack(parames);
            }
        }

        protected virtual void trySetEachFrameParamAtCurrentFrame(Vector3 moveSpeed)
        {
        }

        /// <summary>
        /// The key that drives the combo. States that override this method can use a different key.
        /// </summary>
        protected virtual int getAttackKey()
        {
            return PlayerControlKeyCodeDefine.ATTACK;
        }

        /// <summary>
        /// Consumes the queued attack press. For example, with a list length of 3, index 2 becomes
        /// 3, the test 3 &lt;= 2 fails and the chain ends. The index stays incremented when this
        /// fails.
        /// </summary>
        protected virtual bool tryDoNextAttack()
        {
            if (m_needDoNextAttack)
            {
                m_needDoNextAttack = false;

                m_currentAttackIndex++;
                if (m_currentAttackIndex <= (getAttackListLength() - 1))
                {
                    return doCurrentAttackBehavior();
                }
            }

            return false;
        }

        protected virtual int getAttackSkillIDByIndex(int index)
        {
            // Indexes out of range, negative ones included, give -1.
            List<int> playerAttackKeyList = m_playerDataMediator.getCommonAttackList();
            if (index >= 0 && index < playerAttackKeyList.Count)
            {
                return playerAttackKeyList[index];
            }

            return -1;
        }

        protected virtual int getRemoteAttackSkillIDByIndex(int index)
        {
            List<int> playerAttackKeyList = m_playerDataMediator.getRemoteAttackList();

            if (null != playerAttackKeyList && index >= 0 && index < playerAttackKeyList.Count)
            {
                return playerAttackKeyList[index];
            }
            return -1;
        }

        /// <summary>
        /// Length of the combo. It must agree with the list that getAttackSkillIDByIndex reads.
        /// </summary>
        protected virtual int getAttackListLength()
        {
            return ((PlayerDataMediator)m_activityDataMediator).getCommonAttackList().Count;
        }

        protected virtual bool isMoveableAttack()
        {
            return false;
        }
        
        /// <summary>
        /// Pressing attack queues the next combo hit and drops any pending other key; otherwise the
        /// other keys are checked.
        /// </summary>
        protected void judgeNeedDoNextAttack(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
            if (activityKeyStateObjectManager.isKeyPressed(getAttackKey()))
            {
                m_needDoNextAttack = true;
                m_nAppendSkillKey = 0;
            }
            else
            {
                checkAppendKey(activityKeyStateObjectManager);
            }
        }

        /// <summary>
        /// Any watched key cancels the queued combo hit. The checkAppendSkill calls run in order
        /// and each hit overwrites the last one, so the key latest in the list wins: with SKILL_02
        /// and UNIQUE_SKILL both down, UNIQUE_SKILL is kept. JUMP and DODGE are not recorded, so
        /// pressing only those leaves the pending key at 0.
        /// </summary>
        protected void checkAppendKey(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
            if (activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.SKILL_01) || activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.SKILL_02) ||
                activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.SKILL_03) || activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.SKILL_04) ||
                activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.SKILL_05) || activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.SKILL_06) ||
                activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.SKILL_07) || activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.SKILL_08) ||
                activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.JUMP) || activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.DODGE) ||
                activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.UNIQUE_SKILL) || activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.ATTACK))

            {
                m_needDoNextAttack = false;
                m_nAppendSkillKey = 0;

                checkAppendSkill(activityKeyStateObjectManager, PlayerControlKeyCodeDefine.SKILL_01);
                checkAppendSkill(activityKeyStateObjectManager, PlayerControlKeyCodeDefine.SKILL_02);
                checkAppendSkill(activityKeyStateObjectManager, PlayerControlKeyCodeDefine.SKILL_03);
                checkAppendSkill(activityKeyStateObjectManager, PlayerControlKeyCodeDefine.SKILL_04);
                checkAppendSkill(activityKeyStateObjectManager, PlayerControlKeyCodeDefine.SKILL_05);
                checkAppendSkill(activityKeyStateObjectManager, PlayerControlKeyCodeDefine.SKILL_06);
                checkAppendSkill(activityKeyStateObjectManager, PlayerControlKeyCodeDefine.SKILL_07);
                checkAppendSkill(activityKeyStateObjectManager, PlayerControlKeyCodeDefine.SKILL_08);
                checkAppendSkill(activityKeyStateObjectManager, PlayerControlKeyCodeDefine.UNIQUE_SKILL);
                checkAppendSkill(activityKeyStateObjectManager, PlayerControlKeyCodeDefine.ATTACK);
            }
        }

        /// <summary>
        /// Records keycode when that key is pressed and returns whether it was.
        /// </summary>
        protected bool checkAppendSkill(IActivityKeyStateObjectManager activityKeyStateObjectManager, int keycode)
        {
            if (activityKeyStateObjectManager.isKeyPressed(keycode))
            {
                m_nAppendSkillKey = keycode;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the gravity acceleration that the current skill added when it started.
        /// </summary>
        protected void removeSkillGravity()
        {
            // Subtracts the same vector that the skill start added. It must run while
            // m_currentSkillConfigData still holds that skill.
            if (null != m_currentSkillConfigData && 0 != m_currentSkillConfigData.getGravity())
            {
                ((PlayerDataMediator)m_activityDataMediator).removeAccelerated(new Vector3(0f, m_currentSkillConfigData.getGravity(), 0f));
            }
        }

        /// <summary>
        /// Always asks the effect manager to hide the hint, even when none was shown (resource 0),
        /// then clears the local hint fields.
        /// </summary>
        protected void tryClearAttackHint()
        {
            BattleEffectManger.instance.hideAttackHintEffect(m_attackHintRes, ((PlayerDataMediator)m_activityDataMediator).getPlayerData().uniqueID, this);
            m_attackHintEffect = null;
            m_attackHintFollow = false;
            m_attackHintRes = 0;
        }

        protected void tryClearAttackFollow()
        {
            //重力与霸体（浮空）顺序有关系，RestoreIgnoreGravity后，SetMainPlayerIgnoreGravity依然可以保持霸体状态(浮空)

            if (m_ignoreGravity)
            {
                // Only gravity that this controller switched off is switched back on.
                m_ignoreGravity = false;
                ((PlayerDataMediator)m_activityDataMediator).setIgnoreGravity(false, false);
            }

            if (m_attackFollowAvailable)
            {
                m_attackFollowAvailable = false;

                //尽管可能持续施加的是重力的加速度，但没必要考虑之前的外部速度是否可以生效的问题，因为在技能使用期间，是不处理外部控制的
                if (m_attackFollowType.y == 1)//针对上下
                {
                    ((PlayerDataMediator)m_activityDataMediator).setIgnoreGravity(false, false);
                }

                // Zeroing here is why m_attackFollowDistanceOrigin stays zero when the next skill
                // has no aim target. A follow on the up and down axis (type y equal to 1) also
                // restores gravity just above.
                m_attackFollowType = Vector3.zero;
                m_attackFollowSpeed = Vector3.zero;
                m_attackFollowDistanceOrigin = Vector3.zero;
            }
        }

        /// <summary>
        /// Shows a hint only when an aim target exists and the skill has a hint. For a ground hint,
        /// a ray is cast down from 0.5 above the target for up to 5 units on the hit layers. On a
        /// hit the hint sits at that point, otherwise at the target's position; either way it is
        /// raised by 0.1.
        /// </summary>
        protected void tryPlayAttackHint(SkillInfoConfigData skillConfigData)
        {
            if (null != m_aimTarget)
            {
                if (skillConfigData.hasAttackHint())
                {
                    Vector3 hintPos = m_aimTarget.getPosition();

                    m_attackHintRes = skillConfigData.getAttackHintRes();
                    m_attackHintEffect = BattleEffectManger.instance.showAttackHintEffect(m_attackHintRes, ((PlayerDataMediator)m_activityDataMediator).getPlayerData().uniqueID, skillConfigData.getAttackHintLeftTime(), this, skillConfigData.getAttackHintScale());
                    m_attackHintFollow = skillConfigData.getAttackHintFollow();

                    if (null != m_attackHintEffect)
                    {
                        if (skillConfigData.getAttackHintGround())
                        {
                            RaycastHit hit;
                            if (Physics.Raycast(hintPos + new Vector3(0f, 0.5f, 0f), Vector3.down, out hit, 5f, GameCommonInfo.getHitAvailableLayers()))
                            {
                                hintPos = hit.point;
                            }
                        }

                        hintPos.y += 0.1f;
                        m_attackHintEffect.setPosition(hintPos);
                    }
                }
            }
        }

        /// <summary>
        /// Gravity is switched off when the skill asks for that, and back on when a previous skill
        /// had switched it off, so consecutive skills do not leave it in the wrong state.
        /// </summary>
        protected void tryInitAttackFollow(SkillInfoConfigData skillConfigData)
        {
            if (skillConfigData.getIgnoreGravity())
            {
                m_ignoreGravity = true;
                ((PlayerDataMediator)m_activityDataMediator).setIgnoreGravity(m_ignoreGravity, m_ignoreGravity);
            }
            else if (m_ignoreGravity)
            {
                m_ignoreGravity = false;
                ((PlayerDataMediator)m_activityDataMediator).setIgnoreGravity(false, false);
            }

            // The follow offset is the target's position minus the own position; for example, a
            // target at (5,0,2) and self at (1,0,2) give (4,0,0).
            m_attackFollowAvailable = skillConfigData.getNeedFollowTarget();
            if (m_attackFollowAvailable)
            {
                m_attackFollowType = skillConfigData.getFollowType();
                m_attackFollowSpeed = skillConfigData.getFollowSpeed();

                if (null != m_aimTarget)
                {
                    Vector3 targetPos = m_aimTarget.getPosition();
                    Vector3 currentPos = m_activityVisualController.getPosition();

                    m_attackFollowDistanceOrigin = targetPos - currentPos;
                }
            }
        }

        /// <summary>
        /// Parameter objects skip the base activation: the state is claimed in logic, the first
        /// skill is started, and this controller is marked active. If the logic state cannot be
        /// set, or for any other params, the base path is tried instead. Either success resets the
        /// sky keep time to 0.
        /// </summary>
        public override bool activeImmediately(BaseParamsObject parames = null)
        {
            if (parames is SkillAttackParams || parames is MoveParams)
            {
                if (m_activityDataMediator.setStateInLogic(m_stateID))
                {
                    if (!activeImmediatelyInner(parames))
                    {
                        return false;
                    }

                    m_playerDataMediator.setSkyKeepTime(0);

                    m_activityController.markActiveStateController(this);
                    return true;
                }
            }

            if (base.activeImmediately(parames))
            {
                m_playerDataMediator.setSkyKeepTime(0);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Coming from another state forces m_behaviorCompleted to true, so a stale running flag
        /// cannot block the first skill. Counters, stay time and the pending key are reset before
        /// the first skill starts.
        /// </summary>
        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            if (m_activityDataMediator.getLastState() != getStateID())
            {
                m_behaviorCompleted = true;
            }

            if (parames is SkillAttackParams || parames is MoveParams)
            {
                m_isParamControl = true;
            }
            else
            {
                m_isParamControl = false;
            }

            m_nSkillTimes = 0;

            m_stayAvailable = false;
            m_stayTime = 0;

            m_nAppendSkillKey = 0;

            return doCurrentAttackBehavior(parames);
        }

        /// <summary>
        /// Undoes what the skills set up: aim target, move, kind state, hint, follow and gravity,
        /// then the direction flags.
        /// </summary>
        protected override bool deactiveImmediatelyInner(BaseParamsObject parames)
        {
            //脱离当前状态时需要做的额外操作，比如发送消息
            m_nSkillTimes = 0;

            m_stayAvailable = false;
            m_stayTime = 0;

            m_aimTarget = null;

            m_moveParams.used = false;

            ((PlayerDataMediator)m_activityDataMediator).resetKindState();

            tryClearAttackHint();
            tryClearAttackFollow();

            removeSkillGravity();

            resetDirectionState();

            // A pending key is handed to the controller, which has to be a
            // SyncKeyActivityController for this cast. The key is then cleared so it is passed on
            // only once.
            if (0 != m_nAppendSkillKey)
            {
                ((SyncKeyActivityController)m_activityController).setAppendKey(m_nAppendSkillKey);

                m_nAppendSkillKey = 0;
            }

            return base.deactiveImmediatelyInner(parames);
        }

        /// <summary>
        /// Keyboard input reads the key manager; otherwise the virtual joystick is polled.
        /// </summary>
        protected virtual void processKeyStateInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
            if(GameCommonInfo.bCanUseKeyboard)
				m_directionKeyStateHelper.processKeyStateEvent(activityKeyStateObjectManager);
            else
                m_directionKeyStateHelper.processWalkKeyStateEventWithEasyJoyStick();
        }

        /// <summary>
        /// Outside this state, the attack key starts the combo at index 0, and a previous JUMP sets
        /// the rising state so the chain waits for a landing. Inside this state, each press is
        /// judged for the next hit.
        /// </summary>
        protected override void processKeyStateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
           processKeyStateInner(activityKeyStateObjectManager);

            if (!isMyState())
            {
                if (activityKeyStateObjectManager.isKeyPressed(getAttackKey()))
                {
                    m_currentAttackIndex = 0;

                    activeImmediately();
                    m_lastState = m_activityDataMediator.getLastState();
                    if (isLastState(PlayerStateDefine.JUMP))
                    {
                        m_risingState = true;
                    }
                }
            }
            else
            {
                judgeNeedDoNextAttack(activityKeyStateObjectManager);
            }
        }

        /// <summary>
        /// Behavior ids for moving or standing during a movable skill. Only values above 0 are
        /// played, so the -1 default plays nothing.
        /// </summary>
        protected virtual int getCanMoveAttackWalkBehavior()
        {
            return -1;
        }

        protected virtual int getCanMoveAttackIdleBehavior()
        {
            return -1;
        }

        /// <summary>
        /// Runs only in this state with a skill loaded. Rising is set when the fighter is airborne
        /// or an upward speed exists.
        /// </summary>
        protected override void updateStateInner(float deltaTime)
        {
            if (isMyState() && (null != m_currentSkillConfigData))
            {
                PlayerDataMediator playerDataMediator = (PlayerDataMediator)m_activityDataMediator;

                updateDirectionState();

                if (!m_activityVisualController.isGrounded() || playerDataMediator.existFlyUpSpeed())
                {
                    m_risingState = true;
                }

                // Per-frame velocity of a movable skill; y keeps the current vertical speed so
                // falling continues. For example, with canMoveSpeed (3, 2) and both moves allowed:
                // holding up gives (0, vy, 2); down and left turn left and give (-3, vy, -2); up
                // and right give (3, vy, 2). Holding neither left nor right zeroes x.
                if (m_canOpSkill)
                {
                    var thisdatamediator = (PlayerDataMediator)m_activityDataMediator;

                    m_vSpeed.x = m_autoVelocity.x;
                    m_vSpeed.z = m_autoVelocity.z;
                    m_vSpeed.y = thisdatamediator.getVelocity().y;
                    m_directionKeyStateHelper.processWalkKeyStateEventWithEasyJoyStick();

                    if (m_directionKeyStateHelper.existDirectionState())
                    {
                        if (m_currentSkillConfigData.canMoveUpDown())
                        {
                            m_vSpeed.z = m_canMoveVelocity.z;
                            if (m_directionKeyStateHelper.getUp())
                            {
                                m_vSpeed.x = 0;
                            }
                            else if (m_directionKeyStateHelper.getDown())
                            {
                                m_vSpeed.x = 0; 
                                m_vSpeed.z = -m_vSpeed.z;
                            }
                            else
                            {
                                m_vSpeed.z = 0;
                            }
                        }
                        if (m_currentSkillConfigData.canMoveFront())
                        {
                            m_vSpeed.x = m_canMoveVelocity.x;
                        }
                        if (m_directionKeyStateHelper.getLeft())
                        {
                            m_activityVisualController.turnLeft();
                            m_vSpeed.x = -m_vSpeed.x;
                        }
                        else if (m_directionKeyStateHelper.getRight())
                        {
                            m_activityVisualController.turnRight();
                        }
                        else
                        {
                            m_vSpeed.x = 0;
                        }
                        int nWalkBehavior = getCanMoveAttackWalkBehavior();
                        if (nWalkBehavior > 0)
                        {
                            m_activityVisualController.doBehavior(nWalkBehavior, null, false);
                        }
                    }
                    else
                    {
                        // With no direction held, the allowed axes stop, the others keep the auto
                        // speed, and x is mirrored when facing left. For example, a skill with
                        // only canMoveUpDown and canMoveBack keeps x at 3, or -3 when facing left.
                        if (m_currentSkillConfigData.canMoveUpDown())
                        {
                            m_vSpeed.z = 0;
                        }
                        if (m_currentSkillConfigData.canMoveFront())
                        {
                            m_vSpeed.x = 0;
                        }
                        if (m_activityVisualController.isFaceLeft())
                        {
                            m_vSpeed.x = -m_vSpeed.x;
                        }

                        int nIdleBehavior = getCanMoveAttackIdleBehavior();
                        if (nIdleBehavior > 0)
                        {
                            m_activityVisualController.doBehavior(nIdleBehavior, null, false);
                        } 
                    }
                    thisdatamediator.updateVelocity(this, m_vSpeed, Vector3.zero);
                }
            }
        }

        /// <summary>
        /// Landing after a rising phase stops the velocity and, if the behavior already ended,
        /// chains the next attack. Still in the air with the behavior done, the jump behavior keeps
        /// the fall going.
        /// </summary>
        public override void lateUpdateStateInner(float deltaTime)
        {
            if (isMyState())
            {
                PlayerDataMediator playerDataMediator = (PlayerDataMediator)m_activityDataMediator;

                if (m_risingState)
                {
                    //有可能攻击中，由站立到下落，这时候站立的攻击中续命会出问题
                    if (m_activityVisualController.isGrounded())
                    {
                        m_risingState = false;

                        // Zeroing the velocity on landing keeps any air speed from carrying into
                        // the next skill.
                        playerDataMediator.updateVelocity(this, Vector3.zero, Vector3.zero);

                        if (m_behaviorCompleted)
                        {
                            startDoNextAttack();
                        }
                    }
                    else
                    {
                        if (m_behaviorCompleted)
                        {
                            trySwitch2JumpBehavior();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears flying and keep-in-sky. The chain starts now when the fighter is not rising,
        /// after a jump, with a releasable pending key, or when the skill ends with its behavior;
        /// otherwise lateUpdateStateInner starts it on landing.
        /// </summary>
        public virtual void onBehaviorFinished(int behaviorName, IActivityVisualController visual)
        {
            ((PlayerDataMediator)m_activityDataMediator).setFlying(false);
            ((PlayerDataMediator)m_activityDataMediator).setKeepInSky(false);
            
            m_behaviorCompleted = true;
            
            
            if(!m_risingState || isLastState(PlayerStateDefine.JUMP) || 
                canReleasePendingKey() || m_currentSkillConfigData.getEndOnBehaviorEnd())
            {
                startDoNextAttack();
            }
        }

        public void setSkillAttackEventReceiver(ISkillAttackEventReceiver receiver)
        {
            m_skillAttackReceiver = receiver;
        }

        /// <summary>
        /// ATTACK is always releasable, and any pending key is releasable on the ground. In the air
        /// the key must be one of the first N SkySkillKeys, where N is the smaller of the sky skill
        /// list size and the SkySkillKeys length; for example, 2 sky skills and 4 keys check only
        /// the first 2 keys. Returns false when nothing is pending.
        /// </summary>
        protected bool canReleasePendingKey()
        {
            if (0 != m_nAppendSkillKey)
            {
                //攻击1可以随时释放
                if (m_nAppendSkillKey == PlayerControlKeyCodeDefine.ATTACK)
                {
                    return true;
                }

                if (!m_activityVisualController.isGrounded())
                {
                    //空中攻击，需要判定是否已经配置允许空中使用,每个动作只有一帧可用帧，因此经过1帧后才可能转到动作3
                    if (null == skillsInSky)
                    {
                        skillsInSky = m_playerDataMediator.getSkillAttackInSkyList();
                    }
                    if (null != skillsInSky)
                    {
                        int nMaxLen = skillsInSky.Count < SkillAttackInSkyStateController.SkySkillKeys.Length ? skillsInSky.Count : SkillAttackInSkyStateController.SkySkillKeys.Length;

                        for (int indexSkill = 0; indexSkill < nMaxLen; ++indexSkill)
                        {
                            if (SkillAttackInSkyStateController.SkySkillKeys[indexSkill] == m_nAppendSkillKey)
                            {
                                return true;
                            }
                        }
                    }
                }
                else//如果在地面直接进入技能1或转身，留给地面攻击状态使用
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Cache filled on first use by canReleasePendingKey.
        /// </summary>
        private List<int> skillsInSky = null;
    }
}

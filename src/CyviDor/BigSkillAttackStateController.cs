/*
 * Runs a player's unique skill as a timed sequence: a wind-up, a jump along a four-point iTween
 * path, an attack window whose length comes from the player's remaining unique-skill time, and a
 * jump back to the starting spot. Key input or parameter-driven calls enter the state. For the
 * local player the battle controller's enterBigSkillMode callback starts the sequence; for other
 * players the end of the BIGSKILL_IDLE behavior does; both reach realStart. onBehaviorFinished
 * turns the end of the wind-up into the jump, and updateStateInner advances whichever of the three
 * phase timers is positive, so each phase hands over to the next. Only the local player's skill
 * moves the main camera and sends the BIGSKILL notifications, and applySettings mirrors the camera
 * and jump settings for the right-hand player.
 */
using UnityEngine;

namespace CyviDor
{
    public class BigSkillAttackStateController : BaseAttackStateController
    {
        /// <summary>
        /// Configured jump duration in seconds; startJump copies it into m_jumpTime, which then
        /// counts down.
        /// </summary>
        protected float m_jumpTimeInit = 1.4f;
        protected float m_jumpTime = 1.4f;
        /// <summary>
        /// Remaining attack-window seconds; -1 (or any value not above 0) means the attack phase is
        /// not running.
        /// </summary>
        protected float m_fAttackTime;
        /// <summary>
        /// Remaining seconds of the jump back; set from m_backTime in startBack and read against it
        /// in updateBack.
        /// </summary>
        protected float m_fBackTime;
        protected float m_backTime = 1f;
        /// <summary>
        /// Spot the player returns to: startBack ends its path here and onStateEnd places the
        /// player here directly.
        /// </summary>
        protected Vector3 m_orginPosition;
        /// <summary>
        /// Filled lazily in updateJump and read by startBack as the start of the return path, so
        /// the jump phase has to run at least one frame before the back phase.
        /// </summary>
        protected Transform m_hostTrans;
        protected float m_startCamField;
        protected Vector3 m_startCamoffset = new Vector3(0, 1.5f, -7.7f);
        private Quaternion startRotation = Quaternion.Euler(2, 0, 0);
        private Quaternion destRotation = Quaternion.Euler(21, 0, 0);
        protected Vector3 m_endCamoffset = new Vector3(0, 2.2f, -2f);
        protected float m_endCamField = 40;
        protected Vector3 m_playerJumpOffset = new Vector3(-1.1f, 2.6f, 7f);
        /// <summary>
        /// PositiveInfinity is a marker meaning "no fixed jump Z"; getPlayerJumpZ then derives Z
        /// from the start point and m_playerJumpOffset.z.
        /// </summary>
        protected float m_playerJumpZ = float.PositiveInfinity;
        protected float m_playerJumpHeight = 4f;
        protected bool m_isBackJump = true;
        protected Vector3 m_oppJumpOffset = new Vector3(0, -2f, -3f);
        protected bool bFaceRight = false;
        /// <summary>
        /// True while the local player waits for the battle controller's enterBigSkillMode
        /// callback; processKeyStateEventInner ignores all input while it is set.
        /// </summary>
        protected bool m_lockControl = false;
        protected bool m_needOffsetByCareer = false;
        /// <summary>
        /// True from activation until onStateEnd or deactivation; deactiveImmediatelyInner uses it
        /// to tell an interrupted skill from one that already finished.
        /// </summary>
        protected bool m_running = false;
        /// <summary>
        /// Forces the next applySettings call to reload values even when the scene config has no
        /// dynamic jump Z change.
        /// </summary>
        protected bool m_isSettingDirty = false;

        /// <summary>
        /// Offset (0 to 3) added to BIGSKILL_ATTACK_01 for the next attack press; it wraps back to
        /// 0 after 3.
        /// </summary>
        private int behIndex = 0;
        private float jumpingTime;
        private Vector3 vEndPosition = Vector3.zero;
        /// <summary>
        /// Height-tracking stage during the jump: 0 before reaching the end height, 1 once at or
        /// above it, 2 after dropping below it again, which stops the camera offset interpolation.
        /// </summary>
        private int nPassEndY;
        private float frate;
        /// <summary>
        /// Main camera transform and its SecondPersonCamera, both captured by ChangeCamera; they
        /// keep earlier values (or stay null) when ChangeCamera finds the view was not the default
        /// one.
        /// </summary>
        private Transform camera;
        private SecondPersonCamera cam;

        /// <summary>
        /// All phase timers start at -1 so updateStateInner runs no phase until startJump sets one,
        /// and settings start dirty so the first applySettings loads the scene values.
        /// </summary>
        public BigSkillAttackStateController()
            : base(PlayerStateDefine.UNIQUE_SKILLS)
        {
            m_fBackTime = -1;
            m_fAttackTime = -1;
            m_jumpTime = -1;
            m_isSettingDirty = true;
            // Registers the behavior IDs this state works with, the movement ones and every
            // BIGSKILL stage the sequence plays.
            m_behaviors.Add((int)PlayerBehaviorDefine.IDLE);

            m_behaviors.Add((int)PlayerBehaviorDefine.WALK);
            m_behaviors.Add((int)PlayerBehaviorDefine.RUN);
            m_behaviors.Add((int)PlayerBehaviorDefine.STAND);
            m_behaviors.Add((int)PlayerBehaviorDefine.RUN);

            m_behaviors.Add((int)PlayerBehaviorDefine.BIGSKILL_PRE);
            m_behaviors.Add((int)PlayerBehaviorDefine.BIGSKILL_ATTACK_01);
            m_behaviors.Add((int)PlayerBehaviorDefine.BIGSKILL_ATTACK_02);
            m_behaviors.Add((int)PlayerBehaviorDefine.BIGSKILL_ATTACK_03);
            m_behaviors.Add((int)PlayerBehaviorDefine.BIGSKILL_ATTACK_04);
            m_behaviors.Add((int)PlayerBehaviorDefine.BIGSKILL);
            m_behaviors.Add((int)PlayerBehaviorDefine.BIGSKILL_JUMP);
            m_behaviors.Add((int)PlayerBehaviorDefine.BIGSKILL_IDLE);
        }

        /// <summary>
        /// Makes the next applySettings reload from the scene config regardless of the dynamic jump
        /// Z flags.
        /// </summary>
        public void flagSettingsDirty()
        {
            m_isSettingDirty = true;
        }

        /// <summary>
        /// Copies jump and camera settings from the current scene's CopyPartConfigData. It returns
        /// early when the scene data is not of that type, and also when no dynamic Z is in use, no
        /// dynamic Z change is pending and the settings are not flagged dirty.
        /// </summary>
        public void applySettings()
        {
            CopyPartConfigData data = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;
            if (data == null)
            {
                return;
            }
            if (!data.useDynamicConstPlayerJumpZ && !data.dynamicConstPlayerJumpZIsDirty && !m_isSettingDirty)
            {
                return;
            }
            // Needs a data mediator unless in the game editor; in the editor the left-player
            // branch is taken without asking the mediator, because the || stops before the cast.
            if (m_activityDataMediator != null || (GameCommonInfo.bGameEditor))
            {
                m_isSettingDirty = false;
                // Reset to the "no fixed Z" marker first, so if neither the dynamic nor the
                // constant Z option is on, getPlayerJumpZ falls back to the relative offset.
                m_playerJumpZ = float.PositiveInfinity;

                // Reloaded from the data on every call, so the opponent offset added further down
                // does not build up over repeated calls.
                m_playerJumpOffset = data.playerJumpOffset_new;
                m_playerJumpHeight = data.playerJumpHeight_new;
                m_endCamField = data.endCameraField_new;
                m_jumpTimeInit = data.playerJumpTime_new;
                m_backTime = data.playerBackTime_new;
                m_needOffsetByCareer = data.needOffsetByCareer;
                m_oppJumpOffset = data.oppJumpOffset;
                if (GameCommonInfo.bGameEditor || ((PlayerDataMediator)m_activityDataMediator).isLeftPlayer())
                {
                    if (data.useDynamicConstPlayerJumpZ)
                    {
                        m_playerJumpZ = data.dynamicConstPlayerJumpZ;
                        // Consumes the pending dynamic change so later calls can take the early
                        // return again.
                        data.dynamicConstPlayerJumpZIsDirty = false;
                    }
                    else if (data.useConstPlayerJumpZ)
                    {
                        m_playerJumpZ = data.constPlayerJumpZ;
                    }
                    m_isBackJump = true;
                    m_endCamoffset = data.endCameraOffset_new;
                    destRotation = Quaternion.Euler(data.destRotation_new.x, data.destRotation_new.y, data.destRotation_new.z);
                    startRotation = Quaternion.Euler(data.startRotation_new.x, data.startRotation_new.y, data.startRotation_new.z);
                }
                else
                {
                    m_isBackJump = false;
                    m_endCamoffset = data.endCameraOffset_new;
                    m_endCamoffset.z = -m_endCamoffset.z;
                    destRotation = Quaternion.Euler(data.destRotation_new.x, data.destRotation_new.y + 180, -data.destRotation_new.z);
                    startRotation = Quaternion.Euler(data.startRotation_new.x, data.startRotation_new.y, -data.startRotation_new.z);
                    m_playerJumpOffset = m_playerJumpOffset + m_oppJumpOffset;
                    if (data.useConstPlayerJumpZ)
                    {
                        m_playerJumpZ = data.constOppJumpZ;
                    }
                }
                // Career tweak: for example, an end camera offset Y of 2.2 becomes 2.3 for
                // CAREER_3 or CAREER_2, and CAREER_3 also moves the jump X offset 0.1 toward
                // negative.
                if (m_activityDataMediator != null && m_needOffsetByCareer)
                {
                    if (((PlayerDataMediator)m_activityDataMediator).getPlayerData().getConfigID() == (int)CareerDefine.CareerType.CAREER_3)//Archer
                    {
                        m_endCamoffset.y = m_endCamoffset.y + 0.1f;
                        m_playerJumpOffset.x = m_playerJumpOffset.x - 0.1f;
                    }
                    else if (((PlayerDataMediator)m_activityDataMediator).getPlayerData().getConfigID() == (int)CareerDefine.CareerType.CAREER_2)//Caster
                    {
                        m_endCamoffset.y = m_endCamoffset.y + 0.1f;
                    }
                }
            }
        }
		
		/// <summary>
		/// True when this skill belongs to the local player, by comparing the role's unique ID with
		/// GameCommonInfo.MY_UID; only then is the main camera driven and notifications sent.
		/// </summary>
		protected bool isHostBigSkill()
		{
			return m_activityDataMediator.getRoleData().uniqueID == GameCommonInfo.MY_UID;
		}

        /// <summary>
        /// Returns the fixed Z when one is configured; otherwise it moves away from baseZ by
        /// m_playerJumpOffset.z. Example: baseZ 10 and offset Z 7 give 3 for the left player and 17
        /// for the right one.
        /// </summary>
        protected float getPlayerJumpZ(float baseZ, bool isLeftPlayer)
        {
            if (m_playerJumpZ != float.PositiveInfinity)
            {
                return m_playerJumpZ;
            }
            if (isLeftPlayer)
            {
                return baseZ - m_playerJumpOffset.z;
            }
            else
            {
                return baseZ + m_playerJumpOffset.z;
            }
        }

        /// <summary>
        /// Marks the skill running, switches the mediator to big-skill mode and records the start
        /// position before the base activation runs.
        /// </summary>
        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            m_running = true;
            ((PlayerDataMediator)m_activityDataMediator).setBigSkillMode(true);
            m_orginPosition = this.m_activityVisualController.getPosition();
            return base.activeImmediatelyInner(parames);
        }

        /// <summary>
        /// Ends the state at any point. If the skill was still running, it stops the iTween path,
        /// resets the visual, clears attack mode and calls onStateEnd(true), which restores
        /// position and facing without deactivating again. The local player's camera is reset only
        /// when the skill was interrupted mid-run.
        /// </summary>
        protected override bool deactiveImmediatelyInner(BaseParamsObject parames)
        {
            bool wasRunning = m_running;
            if (m_running)
            {
                iTween.Stop(m_activityVisualController.getVisualObject());
                m_activityVisualController.reset();
                if (((PlayerDataMediator)m_activityDataMediator).getBigSkillAttackMode())
                {
                    ((PlayerDataMediator)m_activityDataMediator).setBigSkillAttackMode(false);
                    if (isHostBigSkill()) {
                        ApplicationFacade.getInstance().SendNotification("BIGSKILL_ATTACK_END");
                    }
                }
                onStateEnd(true);
            }
            // Cleared on every exit so input is never left blocked once the state ends.
            m_lockControl = false;
            ((PlayerDataMediator)m_activityDataMediator).setBigSkillMode(false);
            if (isHostBigSkill()) {
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.BIG_SKILL_FORCE_END, false);
				ApplicationControllerCenter.getInstance().terrainApplicationController().setSecondPersonView(false);
              	if (wasRunning)
               		ApplicationControllerCenter.getInstance().terrainApplicationController().resetCamera();
                ApplicationControllerCenter.getInstance().battleApplicationController().leaveBigSkillMode();
			}
            m_running = false;

            return base.deactiveImmediatelyInner(parames);
        }

        /// <summary>
        /// Callback for entering big-skill mode, both from the battle controller (local player) and
        /// from the end of BIGSKILL_IDLE (other players); it unlocks input and starts the wind-up.
        /// </summary>
        protected void onEnterBigSkillMode()
        {
            m_lockControl = false;
            realStart();
        }

        protected override int getAttackSkillIDByIndex(int index)
        {
            return ((PlayerDataMediator)m_activityDataMediator).getUniqueSkillIDByIndex(index);
        }

        /// <summary>
        /// Chooses the unique skill to start. In parameter control each call takes the next entry
        /// of the skill ID list, and running past the end deactivates the state. Otherwise the
        /// skill comes from m_currentAttackIndex. The receiver may refuse the skill. The local
        /// player first plays BIGSKILL_IDLE and waits for the battle controller's callback; other
        /// players start the wind-up right away.
        /// </summary>
        protected override bool doCurrentAttackBehavior(BaseParamsObject param = null)
        {
            int skillID = -1;
			SkillAttackParams skillparams = param as SkillAttackParams;
            MoveParams moveId = param as MoveParams;
            if (m_isParamControl)
            {
                if (skillparams != null)
                {
                    // A new skill entry is only taken once the current behavior has completed.
                    if (!m_behaviorCompleted)
                    {
                        return false;
                    }
                    int attackIndex = m_currentAttackIndex;
                    // A params object other than the stored one restarts at entry 0; the same
                    // object moves to the next entry. Example: with a two-entry list, the third
                    // call on the same object reaches index 2 and deactivates.
                    if (m_skillAttackParams != param)
                    {
                        attackIndex = 0;
                    }
                    else
                    {
                        attackIndex++;
                    }
                    if (attackIndex >= skillparams.skillIDList.Count)
                    {
                        deactiveImmediately();
                        return false;
                    }
                    skillID = skillparams.skillIDList[attackIndex];
                    // An entry of -1 falls through to return false without starting anything.
                    if (skillID != -1)
                    {
                        if (m_skillAttackReceiver != null && !m_skillAttackReceiver.canReleaseUniqueSkillAttack(skillID))
                        {
                            return false;
                        }
                        if (isHostBigSkill())
                        {
                            m_currentAttackIndex = attackIndex;
                            // Input stays blocked until onEnterBigSkillMode runs from the battle
                            // controller's callback.
                            m_lockControl = true;
                            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BIGSKILL_IDLE, this);
							ApplicationControllerCenter.getInstance().battleApplicationController().enterBigSkillMode(onEnterBigSkillMode);
						}
                        else
                        {
                            // Same start as realStart, but with the skill ID taken from the params
                            // list instead of looked up by index.
                            m_currentAttackIndex = attackIndex;
                            bFaceRight = m_activityVisualController.isFaceRight();
                            ((PlayerDataMediator)m_activityDataMediator).setCurrentSkillInfoID(skillID);
                            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BIGSKILL_PRE, this);
                            m_skillAttackReceiver.onStartUniqueSkillAttackWithSection(EBigSkill.EBS_CHANGEINOUT, EBigSkill.EBSS_TRIKEIN);
						}
                        return true;
                    }
                }
                else if (moveId != null)
                {
                    // Move parameters are only stored here; this call starts no behavior.
                    m_moveParams.assign(moveId);
                    return true;
                }
                return false;
            }
            else
            {
                skillID = getAttackSkillIDByIndex(m_currentAttackIndex);
                if (skillID != -1)
                {
                    if (m_skillAttackReceiver != null && !m_skillAttackReceiver.canReleaseUniqueSkillAttack(skillID))
                    {
                        return false;
                    }
                    if (isHostBigSkill())
                    {
                        m_lockControl = true;
                        m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BIGSKILL_IDLE, this);
						ApplicationControllerCenter.getInstance().battleApplicationController().enterBigSkillMode(onEnterBigSkillMode);
                    }
                    else
                    {
                        // For other players the end of BIGSKILL_IDLE calls onEnterBigSkillMode
                        // through onBehaviorFinished.
                        m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BIGSKILL_IDLE, this);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts the wind-up. The facing at this moment is saved so onStateEnd can restore it, and
        /// the end of BIGSKILL_PRE continues the sequence in onBehaviorFinished.
        /// </summary>
        protected void realStart()
        {
            int skillID = getAttackSkillIDByIndex(m_currentAttackIndex);
            bFaceRight = m_activityVisualController.isFaceRight();
            ((PlayerDataMediator)m_activityDataMediator).setCurrentSkillInfoID(skillID);
            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BIGSKILL_PRE, this);
            m_skillAttackReceiver.onStartUniqueSkillAttackWithSection(EBigSkill.EBS_CHANGEINOUT, EBigSkill.EBSS_TRIKEIN);
        }

        /// <summary>
        /// Without parameter control, a grounded player returns to IDLE with the rising flag set;
        /// an airborne one leaves the state and clears the attack index, last state and skill
        /// config.
        /// </summary>
        protected override void startDoNextAttack()
        {
            if (m_isParamControl)
            {
                base.startDoNextAttack();
            }
            else
            {
                if (m_activityVisualController != null && m_activityVisualController.isGrounded())
                {
                    m_risingState = true;
                    m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.IDLE);
                }
                else
                {
                    deactiveImmediately();
                    m_lastState = PlayerStateDefine.NONE;
                    m_currentAttackIndex = 0;
                    m_currentSkillConfigData = null;
                }
            }
        }

        protected override void processKeyStateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
            if (m_lockControl)
            {
                return;
            }
            processKeyStateInner(activityKeyStateObjectManager);
            // When the state is not active, F1/F2/F3 choose unique skill 0/1/2 and try to enter
            // the state; the battle window's unique-skill button (UNIQUE_SKILL) chooses skill 0.
            // While the state is active, a press only counts during the attack window.
            if (!this.isMyState())
            {
                // -1 means no skill key was pressed this frame, so the state is not entered.
                m_currentAttackIndex = -1;
                if (activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.BIG_SKILL_01, true)
                    || activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.UNIQUE_SKILL, true))
                {
                    m_currentAttackIndex = 0;
                }
                else if (activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.BIG_SKILL_02, true))
                {
                    m_currentAttackIndex = 1;
                }
                else if (activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.BIG_SKILL_03, true))
                {
                    m_currentAttackIndex = 2;
                }
                if (m_currentAttackIndex != -1 && activeImmediately())
                {
                    // Remembers the previous state; coming from JUMP sets the rising flag.
                    m_lastState = m_activityDataMediator.getLastState();
                    if (isLastState(PlayerStateDefine.JUMP))
                    {
                        m_risingState = true;
                    }
                    // Every new activation starts the attack cycle again at BIGSKILL_ATTACK_01.
                    behIndex = 0;
                }
            }
            else
            {
                if (m_fAttackTime > 0)
                {
                    // The UNIQUE_SKILL button is not checked in this branch; only the three skill
                    // keys trigger attacks while the state is active.
                    m_currentAttackIndex = -1;
                    if (activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.BIG_SKILL_01, true))
                    {
                        m_currentAttackIndex = 0;
                    }
                    else if (activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.BIG_SKILL_02, true))
                    {
                        m_currentAttackIndex = 1;
                    }
                    else if (activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.BIG_SKILL_03, true))
                    {
                        m_currentAttackIndex = 2;
                    }
                    if (m_currentAttackIndex != -1)
                    {
                        if (isHostBigSkill()) {
                            ApplicationFacade.getInstance().SendNotification("BIGSKILL_START");
                        }
                        // Presses cycle through the behaviors: the ID is BIGSKILL_ATTACK_01 plus
                        // 0, 1, 2, 3, then back to 0, so the fifth press plays the same one as the
                        // first.
                        int behaviorID = (int)PlayerBehaviorDefine.BIGSKILL_ATTACK_01 + behIndex;
                        behIndex++;
                        if (behIndex > 3) behIndex = 0;
                        m_activityVisualController.doBehavior(behaviorID, this);
                    }
                }
            }
        }

        /// <summary>
        /// Runs once the jump timer runs out. The local player's camera is set exactly to its end
        /// offset, rotation and field of view, whatever the interpolation reached, before the
        /// attack window opens.
        /// </summary>
        protected void onJumpEnd()
        {
            if (isHostBigSkill()) {
                if (null != cam)
                {
                    cam.m_offsetPosition = m_endCamoffset;
                }
                if (null != camera)
                {
                    camera.rotation = destRotation;
                }
                Camera.main.fieldOfView = m_endCamField;
            }
            startAttack();
            if (((PlayerDataMediator)m_activityDataMediator).isLeftPlayer())
            {
                m_activityVisualController.turnRight();
            }
            else
            {
                m_activityVisualController.turnRight();
                m_activityVisualController.turnRealDirection(Vector3.left);
            }
        }

        /// <summary>
        /// The three phases are checked with else-if in the order jump, attack, back, so only one
        /// timer counts down per frame; a value of -1 or below 0 means that phase is over or not
        /// started.
        /// </summary>
        protected override void updateStateInner(float deltaTime)
        {
            if (this.isMyState())
            {
                if (m_jumpTime > 0)
                {
                    m_jumpTime -= deltaTime;
                    // updateJump runs after the decrement, so it sees the remaining time, and on
                    // the last frame a time at or below zero; onJumpEnd then sets the end camera
                    // values anyway.
                    updateJump(deltaTime);
                    if (m_jumpTime <= 0)
                    {
                        onJumpEnd();
                    }
                }
                else if (m_fAttackTime > 0)
                {
                    if (isHostBigSkill()) {
                        // A forced end from the global state is consumed here and cuts the attack
                        // window to zero in this same frame.
                        if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.BIG_SKILL_FORCE_END)) {
                            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.BIG_SKILL_FORCE_END, false);
                            m_fAttackTime = 0;
                        } else {
                            m_fAttackTime -= deltaTime;
                        }
                    } else {
                        // For other players the first attack animation returns to the BIGSKILL
                        // loop once its progress reaches 1.
                        if (m_activityVisualController.getCurrentBehavior() == (int)PlayerBehaviorDefine.BIGSKILL_ATTACK_01
                            && m_activityVisualController.getAnimationProgress() >= 1)
                        {
                            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BIGSKILL);
                        }
                        m_fAttackTime -= deltaTime;
                    }
                    if (m_fAttackTime <= 0)
                    {
                        ((PlayerDataMediator)m_activityDataMediator).setBigSkillAttackMode(false);
                        if (isHostBigSkill()) {
                            ApplicationFacade.getInstance().SendNotification("BIGSKILL_ATTACK_END");
                        }
                        startBack();
                    }
                    // The remaining attack time is reported every frame, floored at 0 so the
                    // receiver never gets a negative value.
                    m_skillAttackReceiver.onStartUniqueSkillAttackWithSection(EBigSkill.EBS_ATTACK, EBigSkill.EBSS_ATTACK_START, m_fAttackTime > 0 ? m_fAttackTime : 0f);
                }
                else if (m_fBackTime > 0)
                {
                    m_fBackTime -= deltaTime;
                    updateBack();
                    if (m_fBackTime <= 0)
                    {
                        onStateEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Releases camera turning and starts the return path. The path runs from the current
        /// position over a point 5 units higher at the Z midway to the origin. Example: from
        /// (0,2.6,3) back to (0,0,10), the middle point is (0,7.6,6.5).
        /// </summary>
        protected void startBack()
        {
            if (null != this.cam)
            {
                this.cam.stopTurn();
                this.cam.bLockCameraLeftAndRight = true;
            }
            m_fBackTime = m_backTime;
            Vector3[] re = new Vector3[3];
            re[2] = m_orginPosition;
            // Relies on m_hostTrans having been set by updateJump during the jump phase.
            re[0] = m_hostTrans.position;
            re[1] = new Vector3(re[0].x, re[0].y + 5f, (re[0].z + re[2].z) * 0.5f);
            iTween.MoveTo(m_activityVisualController.getVisualObject(), iTween.Hash("path", re, "time", m_fBackTime, "easetype", iTween.EaseType.linear));
            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BIGSKILL_JUMP);
            if (((PlayerDataMediator)m_activityDataMediator).isLeftPlayer())
            {
                m_activityVisualController.turnRight();
                m_activityVisualController.turnRealDirection(Vector3.left);
            }
            else
            {
                m_activityVisualController.turnRight();
                m_activityVisualController.turnRealDirection(Vector3.right);
            }
        }
        protected void startAttack()
        {
            // The remaining unique-skill time is in milliseconds: 5000 becomes a 5-second attack
            // window.
            m_fAttackTime = m_playerDataMediator.getUniqueSkillRemainTime() * 0.001f;
            if (isHostBigSkill())
            {
                SecondPersonCamera tempCam = Camera.main.GetComponent<SecondPersonCamera>();
                if (null != tempCam)
                {
					// Unlocks the camera in, out and down movement that startJump and updateJump
					// locked.
					tempCam.m_offsetPosition = this.m_endCamoffset;
					tempCam.setUpdateAble(true);
					tempCam.bLockCameraIn = false;
					tempCam.bLockCameraOut = false;
					tempCam.bLockCameraDown = false;
                }
            }
            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BIGSKILL);
            ((PlayerDataMediator)m_activityDataMediator).setBigSkillAttackMode(true);
            if (isHostBigSkill()) {
                ApplicationFacade.getInstance().SendNotification("BIGSKILL_ATTACK_START");
            }
        }

        /// <summary>
        /// Shared teardown: restores the saved facing, puts the player back at the origin, turns
        /// gravity on again and sets all phase timers to -1. m_running is cleared before
        /// deactiveImmediately so that, if deactivation reaches deactiveImmediatelyInner, it does
        /// not run onStateEnd a second time. With resetOnly true the caller is already
        /// deactivating.
        /// </summary>
        protected void onStateEnd(bool resetOnly = false)
        {
            m_skillAttackReceiver.onStartUniqueSkillAttackWithSection(EBigSkill.EBS_ATTACK, EBigSkill.EBSS_AFTER_ATTACK, 0f);
            if (bFaceRight)
            {
                m_activityVisualController.turnRight();
            }
            else
            {
                m_activityVisualController.turnLeft();
            }
            m_activityVisualController.setPositionDirectly(m_orginPosition);
            ((PlayerDataMediator)m_activityDataMediator).setIgnoreGravity(false);
            if (isHostBigSkill()) {
                ApplicationFacade.getInstance().SendNotification("BIGSKILL_END");
            }
            m_running = false;
            if (!resetOnly)
            {
                deactiveImmediately();
            }
            m_jumpTime = -1;
            m_fBackTime = -1;
            m_fAttackTime = -1;
            m_skillAttackReceiver.onStartUniqueSkillAttackWithSection(EBigSkill.EBS_NONE, EBigSkill.EBSS_ATTACK_END, null);
        }

        /// <summary>
        /// Builds a four-point path for the jump, with gravity ignored during it. The left player
        /// locks the camera's in movement and the right player its out movement. The path starts at
        /// whatever a 10-unit ray cast from half a unit above the player hits behind (left) or
        /// ahead (right); if the ray hits nothing it starts at the player's position.
        /// </summary>
        protected void startJump()
        {
            if (isHostBigSkill() && null != this.cam)
            {
                this.cam.bLockCameraIn = ((PlayerDataMediator)m_activityDataMediator).isLeftPlayer();
                this.cam.bLockCameraOut = !this.cam.bLockCameraIn;
                this.cam.bLockCameraLeftAndRight = true;
            }
            ((PlayerDataMediator)m_activityDataMediator).setIgnoreGravity(true, true);
            m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BIGSKILL_JUMP);
            // The origin is captured again here, after the wind-up, so the return path and
            // onStateEnd use the position the jump actually started from.
            m_orginPosition = this.m_activityVisualController.getPosition();
            Vector3[] re = new Vector3[4];
            Vector3 top = m_orginPosition;
            if (((PlayerDataMediator)m_activityDataMediator).isLeftPlayer())
            {
                RaycastHit hit;
                if (Physics.Raycast(m_orginPosition + new Vector3(0, 0.5f, 0), Vector3.back, out hit, 10f))
                {
                    top = hit.point;
                }
                re[0] = top;
                // Example for the left player from (0,0,10) with offset (-1.1,2.6,7), height 4 and
                // no fixed Z: point 2 is (-1.1,2.08,3), point 1 the apex (-1.1,4,6.5), and point 3
                // (-1.1,2.6,3), so the path ends with a short rise from 0.8 to the full Y offset.
                re[2] = new Vector3(re[0].x + m_playerJumpOffset.x, re[0].y + m_playerJumpOffset.y * 0.8f, getPlayerJumpZ(re[0].z, true));
                re[1] = new Vector3(re[0].x + m_playerJumpOffset.x, re[0].y + m_playerJumpHeight, (re[0].z + re[2].z) * 0.5f);
                re[3] = new Vector3(re[2].x, re[0].y + m_playerJumpOffset.y, re[2].z);
            }
            else
            {
                RaycastHit hit;
                if (Physics.Raycast(m_orginPosition + new Vector3(0, 0.5f, 0), Vector3.forward, out hit, 10f))
                {
                    top = hit.point;
                }
                re[0] = top;
                // Mirrored in X for the right player: the same values give point 2 at X 1.1 and Z
                // 17.
                re[2] = new Vector3(re[0].x - m_playerJumpOffset.x, re[0].y + m_playerJumpOffset.y * 0.8f, getPlayerJumpZ(re[0].z, false));
                re[1] = new Vector3(re[0].x - m_playerJumpOffset.x, re[0].y + m_playerJumpHeight, (re[0].z + re[2].z) * 0.5f);
                re[3] = new Vector3(re[2].x, re[0].y + m_playerJumpOffset.y, re[2].z);

                m_activityVisualController.turnRight();
                m_activityVisualController.turnRealDirection(Vector3.left);
            }
            // The final height is kept for updateJump's nPassEndY tracking.
            vEndPosition = re[3];
            m_jumpTime = m_jumpTimeInit;
            jumpingTime = 0;
            nPassEndY = 0;
            iTween.MoveTo(m_activityVisualController.getVisualObject(), iTween.Hash("path", re, "time", m_jumpTime, "easetype", iTween.EaseType.linear));
        }

        /// <summary>
        /// Moves the sequence forward when behaviors end. The end of the wind-up switches the
        /// camera, starts the jump and reports the attack init. The end of BIGSKILL_IDLE starts the
        /// wind-up for other players, and the end of any other behavior returns to the BIGSKILL
        /// loop.
        /// </summary>
        public override void onBehaviorFinished(int behaviorName, IActivityVisualController visual)
        {
            if (behaviorName == (int)PlayerBehaviorDefine.BIGSKILL_PRE)
            {
                ChangeCamera();
                m_skillAttackReceiver.onStartUniqueSkillAttackWithSection(EBigSkill.EBS_CHANGEINOUT, EBigSkill.EBSS_TRIKEOUT);
                startJump();
                m_skillAttackReceiver.onStartUniqueSkillAttackWithSection(EBigSkill.EBS_ATTACK, EBigSkill.EBSS_ATTACK_INIT, m_fAttackTime);
            }
            else if (behaviorName == (int)PlayerBehaviorDefine.BIGSKILL_IDLE)
            {
                if (!isHostBigSkill())
                {
                    onEnterBigSkillMode();
                }
            }
            else
            {
                m_activityVisualController.doBehavior((int)PlayerBehaviorDefine.BIGSKILL);
            }
        }

        /// <summary>
        /// Drives the local player's camera during the jump. frate divides elapsed time by the
        /// remaining time, not by the total: with 1.4 s, after 0.7 s it is 0.7/0.7 = 1, and the
        /// Lerp calls clamp t, so they hold the end values from then on.
        /// </summary>
        protected void updateJump(float deltaTime)
        {
            if (null == m_hostTrans)
            {
                // Looked up for every player, before the local-player check, because startBack
                // also needs it for other players.
                m_hostTrans = m_activityVisualController.getVisualObject().transform;
            }
            if (!isHostBigSkill())
            {
                return;
            }
            if (null != m_hostTrans)
            {
                jumpingTime += deltaTime;
                frate = jumpingTime / m_jumpTime;
                if (m_hostTrans.position.y >= vEndPosition.y)
                {
                    nPassEndY = 1;
                }
                else if (nPassEndY == 1)
                {
                    if (m_hostTrans.position.y <= vEndPosition.y)
                    {
                        nPassEndY = 2;
                        if (cam)
                        {
                            cam.bLockCameraDown = true;
                        }
                    }
                }

                // Once the player has dropped below the end height (stage 2), the offset is no
                // longer interpolated and the camera is locked from moving down.
                if (nPassEndY != 2 && cam)
                {// 正常插值
                    cam.m_offsetPosition = Vector3.Lerp(this.m_startCamoffset, this.m_endCamoffset, frate);//cam insterplol
                }

                if (null != camera)
                {
                    camera.rotation = Quaternion.Lerp(startRotation, destRotation, frate);
                    Camera.main.fieldOfView = Mathf.Lerp(m_startCamField, m_endCamField, frate);
                }
            }
        }

        /// <summary>
        /// Interpolates the local player's camera from the end values back to the start values.
        /// Example: with 1 s of back time and 0.25 s left, backRate is 0.75.
        /// </summary>
        protected void updateBack()
        {
            if (!isHostBigSkill())
            {
                return;
            }
            SecondPersonCamera tempCamera = Camera.main.GetComponent<SecondPersonCamera>();
            if (null != tempCamera)
            {
                float backRate = 1 - m_fBackTime / m_backTime;
                tempCamera.m_offsetPosition = Vector3.Lerp(this.m_endCamoffset, this.m_startCamoffset, backRate);
                camera.rotation = Quaternion.Lerp(destRotation, startRotation, backRate); 
                Camera.main.fieldOfView = Mathf.Lerp(m_endCamField, m_startCamField, backRate);
            }
        }

        /// <summary>
        /// Only when the default view is active, it records the current camera rotation, its offset
        /// from the player and its field of view as start values, replacing the start rotation from
        /// applySettings. It then switches to second-person view and starts the SecondPersonCamera
        /// from those values, so the view changes without a jump.
        /// </summary>
        protected void ChangeCamera()
        {
            if (!isHostBigSkill())
            {
                return;
            }
            if (ApplicationControllerCenter.getInstance().terrainApplicationController().isDefaultView())
            {
                camera = Camera.main.transform;
                startRotation = camera.rotation;
                m_startCamoffset = camera.position - m_activityVisualController.getVisualObject().transform.position;
                m_startCamField = Camera.main.fieldOfView;
                ApplicationControllerCenter.getInstance().terrainApplicationController().setSecondPersonView(true);
                cam = Camera.main.GetComponent<SecondPersonCamera>();
                if (null != cam)
                {
                    cam.m_offsetPosition = m_startCamoffset;
                    cam.m_rotation = startRotation;
                    cam.m_field = m_startCamField;
					cam.initCamera();
                }
            }
        }

        /// <summary>
        /// Adds a grounded check to the base rule, so the skill can't be entered in mid-air.
        /// </summary>
        protected override bool canTryEnterMyState()
        {
            if (base.canTryEnterMyState())
            {
                if (!m_activityVisualController.isGrounded())
                {
                    return false;
                } 
                return true;
            }
            return false;
        }
		
	}
}

/*
 * Handles summon and magic attacks as one state. processKeyStateEventInner checks the keys only
 * while the state is inactive. It stores the pressed key in m_currentAttackKey and the skill value
 * in m_currentAttackIndex, then calls activeImmediately. After that the activation step, the skill
 * lookup and doCurrentAttackBehavior all branch on the stored key. That key decides which release
 * check runs, which behavior plays (CALL or CALL_1) and whether the summon index advances. So the
 * key must be set before activation, and it stays set after the state ends until another key press
 * replaces it.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Fires the current summon skill on J or magic skill on K as a single non-combo attack that
    /// ends when its behavior finishes.
    /// </summary>
    public class CallAttackStateController : BaseAttackStateController
    {
        public CallAttackStateController()
            : base(PlayerStateDefine.CALL_SERVANT)
        {
            // CALL plays for the summon key and CALL_1 for the magic key, as chosen in
            // doCurrentAttackBehavior.
            m_behaviors.Add(PlayerBehaviorDefine.CALL);
            m_behaviors.Add(PlayerBehaviorDefine.CALL_1);
        }

        /// <summary>
        /// Always reads keys, even while another state is active, so J/K can start this state.
        /// </summary>
        public override bool canProcessKeyState()
        {
            return true;
        }

        protected override void processKeyStateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
            // The shared key handling runs on every event; the entry checks below run only while
            // the state is inactive.
            processKeyStateInner(activityKeyStateObjectManager);
            if (!isMyState())
            {
                // The summon key is tested first, so if both keys are down in the same event, the
                // magic key is ignored.
                if (activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.CALL_SERVANT))
                {
                    m_currentAttackKey = PlayerControlKeyCodeDefine.CALL_SERVANT;
                    // Only the sign of this value is used here; getAttackSkillIDByIndex asks the
                    // mediator again for the skill ID.
                    m_currentAttackIndex = m_playerDataMediator.getCurrentCallSkill();
                    // A negative index means no skill is equipped for that key; the state is not
                    // entered.
                    if (m_currentAttackIndex < 0)
                    {
                        return;
                    }
                    activeImmediately();
                }
                else if (activityKeyStateObjectManager.isKeyPressed(PlayerControlKeyCodeDefine.MAGIC_SKILL))
                {
                    m_currentAttackKey = PlayerControlKeyCodeDefine.MAGIC_SKILL;
                    m_currentAttackIndex = m_playerDataMediator.getCurrentMagicSkill();
                    if (m_currentAttackIndex < 0)
                    {
                        return;
                    }
                    activeImmediately();
                }
            }
        }

        /// <summary>
        /// This field is set only by a key press and is never cleared, so it keeps the last key
        /// through deactivation.
        /// </summary>
        int m_currentAttackKey;

        protected override int getAttackKey()
        {
            return m_currentAttackKey;
        }

        /// <summary>
        /// Entry conditions are exactly those of the base class; this state adds no check of its
        /// own.
        /// </summary>
        protected override bool canTryEnterMyState()
        {
            if (base.canTryEnterMyState())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finishing the behavior clears flight and sky-hold and leaves the state immediately;
        /// there is no follow-up attack.
        /// </summary>
        public override void onBehaviorFinished(int behaviorName, IActivityVisualController visual)
        {
            ((PlayerDataMediator)m_activityDataMediator).setFlying(false);
            ((PlayerDataMediator)m_activityDataMediator).setKeepInSky(false);

            // Setting this flag before leaving allows a later parameter-controlled skill request,
            // which is refused while the flag is false.
            m_behaviorCompleted = true;
            deactiveImmediately();
        }

        /// <summary>
        /// Empty: no per-frame movement or timing, so the state lasts until onBehaviorFinished
        /// runs.
        /// </summary>
        protected override void updateStateInner(float deltaTime)
        {
        }

        public override void lateUpdateStateInner(float deltaTime)
        {
        }

        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            if (base.activeImmediatelyInner(parames))
            {
                // Only the summon key advances an index here; a magic activation leaves its skill
                // index unchanged.
                if (m_currentAttackKey == PlayerControlKeyCodeDefine.CALL_SERVANT)
                {
                    // Advances the summon skill index only after a successful activation, so a
                    // failed activation does not consume it.
                    m_playerDataMediator.increaseCallSkillIndex();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The index argument is ignored. The result depends only on the stored key, so index 0 and
        /// index 5 give the same skill.
        /// </summary>
        protected override int getAttackSkillIDByIndex(int index)
        {
            if (m_currentAttackKey == PlayerControlKeyCodeDefine.CALL_SERVANT)
            {
                return m_playerDataMediator.getCurrentCallSkill();
            }
            else if (m_currentAttackKey == PlayerControlKeyCodeDefine.MAGIC_SKILL)
            {
                return m_playerDataMediator.getCurrentMagicSkill();
            }
            // Any other key yields 0, which doCurrentAttackBehavior rejects as not a valid skill.
            return 0;
        }

        /// <summary>
        /// A one-entry list fits the lookup above, which ignores its index.
        /// </summary>
        protected override int getAttackListLength()
        {
            return 1;
        }

        protected override bool tryDoNextAttack()
        {
            // 暂时不是连击
            return false;
        }

        /// <summary>
        /// A skill is fired in two cases: under parameter control when given SkillAttackParams, and
        /// always without parameter control. Both follow the same order: get an ID above zero, pass
        /// the receiver check for the stored key, record the skill ID, then play the key's
        /// behavior. Each skill path that returns true has therefore started CALL or CALL_1.
        /// </summary>
        protected override bool doCurrentAttackBehavior(BaseParamsObject parames = null)
        {
            int skillID = -1;
            SkillAttackParams skillAttackParams = null;
            // A null parames matches neither type check. Under parameter control, that case ends
            // in the final else and returns false.
            if (parames is SkillAttackParams)
            {
                skillAttackParams = (SkillAttackParams)parames;
            }
            MoveParams moveParams = null;
            if (parames is MoveParams)
            {
                moveParams = (MoveParams)parames;
            }

            // Under parameter control a skill request is refused while the previous behavior is
            // still running; MoveParams only stores movement.
            if (m_isParamControl)
            {
                if (skillAttackParams != null)
                {
                    if (m_behaviorCompleted == false)
                    {
                        return false;
                    }
                    // The argument 0 has no effect, because the lookup uses only the stored key.
                    skillID = getAttackSkillIDByIndex(0);
                    if (skillID <= 0)
                    {
                        return false;
                    }
                    // Without a receiver the release checks are skipped and the skill fires
                    // directly.
                    if (m_skillAttackReceiver != null)
                    {
                        if (m_currentAttackKey == PlayerControlKeyCodeDefine.CALL_SERVANT)
                        {
                            if (m_skillAttackReceiver.canReleaseCallSkillAttack(skillID) == false)
                            {
                                return false;
                            }
                        }
                        else if (m_currentAttackKey == PlayerControlKeyCodeDefine.MAGIC_SKILL)
                        {
                            if (m_skillAttackReceiver.canReleaseMagicSkillAttack(skillID) == false)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // A receiver with an unknown key blocks the attack rather than firing
                            // an unchecked skill.
                            return false;
                        }
                    }

                    // The skill ID is recorded before the behavior starts, and only after every
                    // check has passed.
                    m_playerDataMediator.setCurrentSkillInfoID(skillID);
                    // The magic skill counter in the mediator advances only in the game editor.
                    if (GameCommonInfo.bGameEditor)
                    {
                        m_playerDataMediator.increaseMagicSkillInEditor();
                    }

                    if (m_currentAttackKey == PlayerControlKeyCodeDefine.CALL_SERVANT)
                    {
                        m_activityVisualController.doBehavior(PlayerBehaviorDefine.CALL, this);
                    }
                    else if (m_currentAttackKey == PlayerControlKeyCodeDefine.MAGIC_SKILL)
                    {
                        m_activityVisualController.doBehavior(PlayerBehaviorDefine.CALL_1, this);
                    }

                    return true;
                }
                else if (moveParams != null)
                {
                    // The values are copied into the existing m_moveParams. No behavior starts,
                    // yet the call still returns true.
                    m_moveParams.assign(moveParams);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Without parameter control, parames is ignored entirely and the stored key
                // decides everything.
                skillID = getAttackSkillIDByIndex(0);
                if (skillID <= 0)
                {
                    return false;
                }
                if (m_skillAttackReceiver != null)
                {
                    if (m_currentAttackKey == PlayerControlKeyCodeDefine.CALL_SERVANT)
                    {
                        if (m_skillAttackReceiver.canReleaseCallSkillAttack(skillID) == false)
                        {
                            return false;
                        }
                    }
                    else if (m_currentAttackKey == PlayerControlKeyCodeDefine.MAGIC_SKILL)
                    {
                        if (m_skillAttackReceiver.canReleaseMagicSkillAttack(skillID) == false)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                m_playerDataMediator.setCurrentSkillInfoID(skillID);
                if (GameCommonInfo.bGameEditor)
                {
                    m_playerDataMediator.increaseMagicSkillInEditor();
                }

                if (m_currentAttackKey == PlayerControlKeyCodeDefine.CALL_SERVANT)
                {
                    m_activityVisualController.doBehavior(PlayerBehaviorDefine.CALL, this);
                }
                else if (m_currentAttackKey == PlayerControlKeyCodeDefine.MAGIC_SKILL)
                {
                    m_activityVisualController.doBehavior(PlayerBehaviorDefine.CALL_1, this);
                }

                return true;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Chained attacks while airborne, stepping through the sky attack skill list one hit per
    /// finished behavior.
    /// </summary>
    public class CommonAttackInSkyStateController : BaseAttackStateController
    {
        public CommonAttackInSkyStateController()
            : base(GameActivityStateDefine.STATE_COMMON_ATTACK_IN_SKY)
        {
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_1);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_2);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_3);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_4);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_5);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_6);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_7);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_8);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_9);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_10);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_11);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_SKY_ATTACK_12);
            m_behaviors.Add(GameActivityVisualController.BEHAVIOR_JUMP_FALL);
        }

        /// <summary>
        /// Runs once per jump: m_jumping stops repeated sky-time setup while the character stays
        /// airborne.
        /// </summary>
        protected override void trySwitch2JumpBehavior()
        {
            if (!m_jumping)
            {
                ((PlayerDataMediator)m_activityDataMediator).setKeepInSky(false);
                ((PlayerDataMediator)m_activityDataMediator).setAttackJumpState(true);
                m_jumping = true;

                ((PlayerDataMediator)m_activityDataMediator).setSkyKeepTime(m_currentSkillConfigData.skyKeepTime());
                tryKeepJumpBehavior();
            }
        }

        /// <summary>
        /// Beyond the fight plane means simply not grounded; every entry and chain step requires
        /// it.
        /// </summary>
        protected bool ifBeyondFightZ()
        {
            if (!m_activityVisualController.isGrounded())
            {
                return true;
            }
            return false;
        }

        protected override bool canTryEnterMyState()
        {
            if (base.canTryEnterMyState())
            {
                // From idle, stand or an ongoing sky attack the only extra condition is being
                // airborne.
                if (m_activityDataMediator.getState() == GameActivityStateDefine.STATE_IDLE
                    || m_activityDataMediator.getState() == GameActivityStateDefine.STATE_STAND
                    || isMyState())
                {
                    // 空闲、站立、攻击中
                    return ifBeyondFightZ();
                }
                else
                {
                    PlayerDataMediator playerDataMediator = (PlayerDataMediator)m_activityDataMediator;
                    if (m_activityDataMediator.getState() == GameActivityStateDefine.STATE_SMALL_SKILL
                        || m_activityDataMediator.getState() == GameActivityStateDefine.STATE_DIRECTION_SKILL
                        || m_activityDataMediator.getState() == GameActivityStateDefine.STATE_SKILL_COMBO
                        || m_activityDataMediator.getState() == GameActivityStateDefine.STATE_SKILL_COMBO_WAIT_INPUT)
                    {
                        // ◆小技能、方向技、技能连招流程、技能连招等待输入中
                        if (playerDataMediator.isLastSkillInList() && playerDataMediator.isAttackJumpState())
                        {
                            // 是否最后一击或跳跃还未完成类型
                            return ifBeyondFightZ();
                        }
                    }
                    return false;
                }
            }
            return false;
        }

        protected override bool tryDoNextAttack()
        {
            if (m_needDoNextAttack)
            {
                if (ifBeyondFightZ())
                {
                    m_needDoNextAttack = false;
                    m_currentAttackIndex++;
                    // Stops once the index passes the end of the list; an empty list never chains.
                    if (m_currentAttackIndex <= getAttackListLength() - 1)
                    {
                        return doCurrentAttackBehavior();
                    }
                }
            }
            return false;
        }

        protected override int getAttackSkillIDByIndex(int index)
        {
            List<int> skillIDList = ((PlayerDataMediator)m_activityDataMediator).getCommonAttackInSkyList();
            if (index < skillIDList.Count)
            {
                return skillIDList[index];
            }
            // Out-of-range indexes return -1 rather than throwing.
            return -1;
        }

        protected override int getAttackListLength()
        {
            return ((PlayerDataMediator)m_activityDataMediator).getCommonAttackInSkyList().Count;
        }

        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            if (base.activeImmediatelyInner(parames))
            {
                ((PlayerDataMediator)m_activityDataMediator).setKeepInSky(true);
                return true;
            }
            return false;
        }

        protected override void deactiveInner()
        {
            ((PlayerDataMediator)m_activityDataMediator).setKeepInSky(false);
        }

        public override void onBehaviorFinished(int behaviorName, IActivityVisualController visual)
        {
            ((PlayerDataMediator)m_activityDataMediator).setFlying(false);
            ((PlayerDataMediator)m_activityDataMediator).setKeepInSky(false);
            m_behaviorCompleted = true;
            startDoNextAttack();
        }

        Vector3 moveSpeed = Vector3.zero;
        protected override void updateStateInner(float deltaTime)
        {
            if (isMyState() && m_currentSkillConfigData != null)
            {
                PlayerDataMediator playerDataMediator = (PlayerDataMediator)m_activityDataMediator;
                updateDirectionState();

                // Rising is marked while airborne or still carrying upward speed, and is resolved
                // in lateUpdate.
                if (!m_activityVisualController.isGrounded() || playerDataMediator.existFlyUpSpeed())
                {
                    m_risingState = true;
                }
            }
        }

        public override void lateUpdateStateInner(float deltaTime)
        {
            if (isMyState())
            {
                PlayerDataMediator playerDataMediator = (PlayerDataMediator)m_activityDataMediator;
                if (m_risingState)
                {
                    // Landing zeroes velocity and chains the next attack if the current one
                    // finished; still airborne after finishing switches to the jump behavior.
                    if (m_activityVisualController.isGrounded())
                    {
                        m_risingState = false;
                        playerDataMediator.updateVelocity(this, Vector3.zero);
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
    }
}

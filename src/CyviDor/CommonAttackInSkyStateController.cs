/*
 * Runs an airborne attack chain. Entry requires being airborne, and comes from idle, stand-up or
 * this state, or from SKILLS under the conditions checked below. Activation turns on keep-in-sky.
 * Each finished behavior clears the sky flags, marks the hit complete and calls startDoNextAttack.
 * tryDoNextAttack then advances m_currentAttackIndex while still airborne. In lateUpdate, a rising
 * character that lands has its velocity zeroed and the chain continued. One still in the air after
 * finishing switches to the jump behavior, once per jump. The skill list is read from the mediator
 * on every lookup.
 */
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
            : base(PlayerStateDefine.COMMON_ATTACK_IN_SKY)
        {
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY01);
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY02);
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY03);
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY04);
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY05);
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY06);
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY07);
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY08);
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY09);
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY10);
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY11);
            m_behaviors.Add(PlayerBehaviorDefine.ATTACK_INSKY12);
            m_behaviors.Add(PlayerBehaviorDefine.JUMP);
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
                // The attack-jump flag set above is one of the two conditions that let
                // canTryEnterMyState accept entry from the SKILLS state.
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
            // The base checks must pass first; only then are the state-specific rules applied.
            if (base.canTryEnterMyState())
            {
                // From idle, stand or an ongoing sky attack the only extra condition is being
                // airborne.
                if (m_activityDataMediator.getState() == PlayerStateDefine.IDLE
                    || m_activityDataMediator.getState() == PlayerStateDefine.STAND_UP
                    || isMyState())
                {
                    // 空闲、站立、攻击中
                    return ifBeyondFightZ();
                }
                else
                {
                    PlayerDataMediator playerDataMediator = (PlayerDataMediator)m_activityDataMediator;
                    // Entry from SKILLS needs either the last skill in the list or a pending
                    // attack jump, and also being airborne. Any other current state refuses entry.
                    if (m_activityDataMediator.getState() == PlayerStateDefine.SKILLS
                        || m_activityDataMediator.getState() == PlayerStateDefine.SKILLS
                        || m_activityDataMediator.getState() == PlayerStateDefine.SKILLS
                        || m_activityDataMediator.getState() == PlayerStateDefine.SKILLS)
                    {
                        // ◆小技能、方向技、技能连招流程、技能连招等待输入中
                        if (playerDataMediator.isLastSkillInList() || playerDataMediator.isAttackJumpState())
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
            // The pending request is used only while airborne. If grounded, m_needDoNextAttack
            // stays true for a later call.
            if (m_needDoNextAttack)
            {
                if (ifBeyondFightZ())
                {
                    m_needDoNextAttack = false;
                    // Example: with 3 skills and index 2, the index becomes 3. Since 3 > 2,
                    // nothing plays, false is returned and the index stays at 3.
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
            // The list is fetched on every call, so a change to it takes effect in the middle of a
            // chain.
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
            // The completed flag is set before startDoNextAttack, so lateUpdate can also chain on
            // landing.
            m_behaviorCompleted = true;
            startDoNextAttack();
        }

        Vector3 moveSpeed = Vector3.zero;
        protected override void updateStateInner(float deltaTime)
        {
            if (isMyState() && m_currentSkillConfigData != null)
            {
                PlayerDataMediator playerDataMediator = (PlayerDataMediator)m_activityDataMediator;
                // The direction is updated every frame while active, but only once a skill config
                // is present.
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
                        // Velocity is zeroed on landing so no airborne motion carries into the
                        // next hit.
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
                            // This can run every frame, but m_jumping limits the sky setup to one
                            // call per jump.
                            trySwitch2JumpBehavior();
                        }
                    }
                }
            }
        }
    }
}

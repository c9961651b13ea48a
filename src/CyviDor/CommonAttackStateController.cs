/*
 * Drives a player's combo attack state. A key press from outside the state enters it, with the
 * combo index picked from the time since the last attack ended. A press while inside the state
 * goes to the base class to queue the next hit. Each hit's skill comes from the melee list, the
 * run list while the walk-keep state holds, or the remote list, and melee versus remote is chosen
 * by whether an enemy stands inside the melee skill's attack area. onBehaviorFinished and
 * lateUpdateStateInner chain queued hits, and tryDoNextAttack advances m_currentAttackIndex until
 * the active list runs out, while a guide mode read from global state replaces the key handling
 * and suspends the late update.
 */
#region

using UnityEngine;
using System.Collections.Generic;

#endregion

namespace CyviDor
{
    public class CommonAttackStateController : BaseAttackStateController
    {
        /// <summary>
        /// When true, m_currentAttackIndex counts into the remote attack list instead of the melee
        /// list. getAttackSkillIDByIndex flips it and resets the index to 0 whenever the enemy
        /// check changes the mode.
        /// </summary>
        protected bool m_bRemoteAttack = false;
        //连击间隔
        protected float m_fKeyTimeGap = 1f;
        /// <summary>
        /// Time of the latest press handled outside the state.
        /// </summary>
        private float curTrime = 0f;
        /// <summary>
        /// Fetched on the first enemy check and reused afterwards.
        /// </summary>
        private IBattleApplicationController battleCtrl = null;

        //skill id
        private int skillid;
        /// <summary>
        /// These fields, down to myPos, are scratch values rewritten on each
        /// getAttackSkillIDByIndex call.
        /// </summary>
        private int remoteSkillid;
        private SkillInfoConfigData skillCfg;
        private Bounds bound;
        private Vector3 myPos;

        /// <summary>
        /// Registers the thirty behaviors ATTACK01 to ATTACK30 as belonging to this state.
        /// </summary>
        public CommonAttackStateController()
            : base(PlayerStateDefine.COMMON_ATTACK)
        {
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK01);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK02);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK03);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK04);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK05);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK06);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK07);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK08);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK09);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK10);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK11);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK12);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK13);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK14);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK15);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK16);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK17);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK18);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK19);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK20);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK21);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK22);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK23);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK24);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK25);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK26);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK27);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK28);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK29);
            m_behaviors.Add((int)PlayerBehaviorDefine.ATTACK30);
        }

        /// <summary>
        /// Runs the base key handling first, then either the guide path or the normal combo path.
        /// The guide path always returns before the normal path is reached.
        /// </summary>
        protected override void processKeyStateEventInner(IActivityKeyStateObjectManager activityKeyStateObjectManager)
        {
            processKeyStateInner(activityKeyStateObjectManager);

            // Guide handling applies only while the guide flag is on and the guide id equals
            // 100001.
            bool freshmanGuider = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE) &&
                GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID) == 100001;

            if (freshmanGuider)
            {
                int iCurrentOperationCnt = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_GUIDE_STEP);
                // Presses count only while the step is below 100 and even. An odd step, such as
                // the 1 written after the first in-state press, makes every further press return
                // here.
                if (iCurrentOperationCnt >= 100) { return; }
                if (iCurrentOperationCnt % 2 != 0) { return;}

                if (activityKeyStateObjectManager.isKeyPressed(getAttackKey(), false))
                {
                    if (isMyState() == false)
                    {
                        m_currentAttackIndex = 0;
                        activeImmediately(null);
                        // 通知Mediator进入下一个状态
                        m_lastState = m_activityDataMediator.getLastState();
                        if (isLastState(PlayerStateDefine.JUMP))
                        {
                            m_risingState = true;
                        }
                    }
                    else
                    {
                        // Half the step, truncated. Step 0 gives 0, so the press only moves the
                        // step to 1 without a follow-up hit. Step 2 gives 1, moves the step to 3
                        // and fires the next hit at once.
                        int needMove = (int)((float)iCurrentOperationCnt / 2);
                        iCurrentOperationCnt += 1;
                        GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_GUIDE_STEP, iCurrentOperationCnt);
                        if (needMove > 0 && m_currentAttackIndex < getAttackListLength())
                        {
                            m_risingState = false;
                            PlayerDataMediator playerDataMeditor = (PlayerDataMediator)m_activityDataMediator;
                            // Velocity is zeroed and the next hit is forced through
                            // tryDoNextAttack right away, instead of waiting for the current
                            // behavior to finish.
                            playerDataMeditor.updateVelocity(this,Vector3.zero, Vector3.zero, 0, -1);
                            m_needDoNextAttack = true;
                            tryDoNextAttack();
                        }                        
                    }
                }

                return;
            }

            if (isMyState() == false)
            {
                if (activityKeyStateObjectManager.isKeyPressed(getAttackKey(), false))
                {
                    // A press within the time gap after m_fLastEndTime continues the combo, and
                    // the index wraps at the end of the active list; a later press restarts at 0.
                    // With a gap of 1, an end time of 10.0 and a press at 10.5, index 2 of a
                    // three-hit melee list becomes 3 and wraps to 0.
                    m_fKeyTimeGap = m_playerDataMediator.getAttackTimeGap();
                    curTrime = GlobalTimer.time;
                    if ((curTrime - m_fLastEndTime) > m_fKeyTimeGap)
                    {
                        m_currentAttackIndex = 0;
                    }
                    else
                    {
                        m_currentAttackIndex += 1;
                        if (!m_bRemoteAttack)
                        {
                            if (m_currentAttackIndex >= getAttackListLength())
                            {
                                m_currentAttackIndex = 0;
                            }                            
                        }
                        else
                        {
                            if (m_currentAttackIndex >= m_playerDataMediator.getRemoteAttackList().Count)
                            {
                                m_currentAttackIndex = 0;
                            }
                        }
                    }
                    activeImmediately(null);
                    // 通知Mediator进入下一个状态
                    m_lastState = m_activityDataMediator.getLastState();
                    // Entering from a jump marks the attack as rising, which onBehaviorFinished
                    // checks before chaining the next hit.
                    if (isLastState(PlayerStateDefine.JUMP))
                    {
                        m_risingState = true;
                    }
                }
            }
            else
            {
                // Already attacking, so the press goes to judgeNeedDoNextAttack to queue the next
                // hit.
                judgeNeedDoNextAttack(activityKeyStateObjectManager);
            }

        }

        /// <summary>
        /// While the walk-keep state holds, the length is the run attack list's count instead of
        /// the base list's.
        /// </summary>
        protected override int getAttackListLength()
        {
            if (((PlayerDataMediator)m_activityDataMediator).isWalkKeepState())
            {
                return ((PlayerDataMediator)m_activityDataMediator).getRunAttackList().Count;
            }
            return base.getAttackListLength();
        }
        /// <summary>
        /// Returns 0 when the mediator has no remote attack list.
        /// </summary>
        protected int getRemoteAttackListLength()
        {
            List<int> remoteAttackList = m_playerDataMediator.getRemoteAttackList();
            if (remoteAttackList != null)
            {
                return remoteAttackList.Count;
            }
            return 0;
        }

        // 获得指定攻击的技能ID
        protected override int getAttackSkillIDByIndex(int index)
        {
            // Run attacks skip the melee or remote choice, and an out-of-range index yields -1.
            if (((PlayerDataMediator)m_activityDataMediator).isWalkKeepState())
            {
                if (index < 0 || index >= getAttackListLength())
                {
                    return -1;
                }

                return ((PlayerDataMediator)m_activityDataMediator).getRunAttackSkillIDByIndex(index);
            }

            // The list matching the current mode is read at index and the other list at 0. Either
            // id can then be returned after a mode switch that resets the index to 0.
            if (!m_bRemoteAttack)
            {
                remoteSkillid = getRemoteAttackSkillIDByIndex(0);
                skillid = base.getAttackSkillIDByIndex(index);
            }
            else
            {
                remoteSkillid = getRemoteAttackSkillIDByIndex(index);
                skillid = base.getAttackSkillIDByIndex(0);
            }

            // A remote id of -1 means there is no remote attack, so melee is kept and the mode is
            // forced back to melee.
            if (remoteSkillid != -1)
            {
                // The melee skill's attack area is placed at the player's position, and facing
                // left mirrors only the x offset. A center offset of (2, 1, 0) at position (10, 0,
                // 0) gives a center of (12, 1, 0) facing right and (8, 1, 0) facing left.
                skillCfg = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData(1, skillid);
                if (m_activityVisualController.isFaceRight())
                {
                    bound = new Bounds(skillCfg.nAttackArea.center_pos + m_activityVisualController.getPosition(), skillCfg.nAttackArea.area_size);
                }
                else
                {
                    myPos = m_activityVisualController.getPosition();
                    bound = new Bounds(new Vector3(myPos.x - skillCfg.nAttackArea.center_pos.x, myPos.y + skillCfg.nAttackArea.center_pos.y, myPos.z + skillCfg.nAttackArea.center_pos.z), skillCfg.nAttackArea.area_size);
                }
                if (battleCtrl == null)
                {
                    battleCtrl = ApplicationControllerCenter.getInstance().battleApplicationController();
                }
                // An enemy inside the melee area selects melee, otherwise remote. Either switch
                // restarts the index at 0, so this getter can change m_bRemoteAttack and
                // m_currentAttackIndex.
                if (battleCtrl.hasEnemyInBounds(bound, m_playerDataMediator.getMyGroup(), m_playerDataMediator.getMySubGroup()))
                {
                    if (m_bRemoteAttack)
                    {
                        m_bRemoteAttack = false;
                        m_currentAttackIndex = 0;
                    }
                    return skillid;
                }
                else
                {
                    if (!m_bRemoteAttack)
                    {
                        m_bRemoteAttack = true;
                        m_currentAttackIndex = 0;
                    }
                    return remoteSkillid;
                }
            }
            else
            {
                m_bRemoteAttack = false;
                return skillid;
            }
           
        }

        /// <summary>
        /// Besides the base checks, entering from another state requires being grounded. A press
        /// while already in this state skips the ground check.
        /// </summary>
        protected override bool canTryEnterMyState()
        {
            if (base.canTryEnterMyState() == false) return false;

            if (!isMyState())
            {
                if (!m_activityVisualController.isGrounded()) return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the flying and keep-in-sky flags and marks the behavior complete. In the
        /// walk-keep state the next hit always starts. Otherwise it starts unless the attack is
        /// rising and the last state was not a jump.
        /// </summary>
        public override void onBehaviorFinished(int behaviorName, IActivityVisualController visual)
        {
            ((PlayerDataMediator)m_activityDataMediator).setFlying(false);
            ((PlayerDataMediator)m_activityDataMediator).setKeepInSky(false);
            this.m_behaviorCompleted = true;
            
            PlayerDataMediator target = (PlayerDataMediator)m_activityDataMediator;
            if (target.isWalkKeepState())
            {
                startDoNextAttack();
            }
            else 
            {

                if (!m_risingState || isLastState(PlayerStateDefine.JUMP))
                {
                    startDoNextAttack();
                }
            }          
        }

        protected override void updateStateInner(float deltaTime)
        {
            base.updateStateInner(deltaTime);
        }

        /// <summary>
        /// Skipped entirely in guide mode. In the walk-keep state the base late update is replaced.
        /// On the ground, the rising flag and velocity are reset and a completed behavior chains
        /// the next hit; in the air, a completed behavior switches to the jump behavior.
        /// </summary>
        public override void lateUpdateStateInner(float deltaTime) 
        {
            bool freshmanGuider = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE) &&
               GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.FRESHMAN_GUIDE_ID) == 100001;

            if (freshmanGuider) { return;}
            if (isMyState())
            {
                PlayerDataMediator target = (PlayerDataMediator)m_activityDataMediator;
                if (target.isWalkKeepState())
                {
                    if (m_activityVisualController.isGrounded())
                    {
                        m_risingState = false;
                        target.updateVelocity(this, Vector3.zero, Vector3.zero, 0, -1);
                        if (m_behaviorCompleted)
                        {
                            startDoNextAttack();
                        }
                    }
                    else
                    {
                        if(m_behaviorCompleted)
                            trySwitch2JumpBehavior();
                    }

                    return;
                }
                base.lateUpdateStateInner(deltaTime);
            }
        }

        protected override bool activeImmediatelyInner(BaseParamsObject parames)
        {
            return base.activeImmediatelyInner(parames);
        }

        /// <summary>
        /// Consumes the queued request, advances the index and plays the hit only if the index
        /// stays inside the active list. With three entries, index 2 becomes 3 and the method
        /// returns false, leaving the index at 3.
        /// </summary>
        protected override bool tryDoNextAttack()
        {
            if (m_needDoNextAttack)
            {
                m_needDoNextAttack = false;
                m_currentAttackIndex++;
                int maxIndex;
                if (!m_bRemoteAttack)
                {
                    maxIndex = getAttackListLength();
                }
                else
                {
                    maxIndex = getRemoteAttackListLength();
                }
                

                if (m_currentAttackIndex < maxIndex)
                {
                    return doCurrentAttackBehavior(null);
                }
            }
            return false;
        }

    }
}

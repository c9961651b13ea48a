/*
 * Fails a team part once every tracked member of the player's group has died, on top of the
 * kill-and-action checks of the base class. enterCopyInner records the own group's IDs, but only
 * for team copies. notifyRemoveFighter runs the base checks first, then records a member's first
 * death and fails the part when all are dead. checkTeamMembers rebuilds the list from the team
 * controller whatever the copy type, then runs the same test. update counts the part timer down
 * and calls onTimeOut, which switches AI off before the base time-out.
 */
using UnityEngine;
using System.Collections.Generic;

using com.bridano.v2.copy;

namespace CyviDor
{
    /// <summary>
    /// Player team parts: the part fails only when every member of the player's own group has died.
    /// </summary>
    public class MultiCopyPassConditionProcessor : ActionWithKillPassConditionProcessor
    {
        /// <summary>
        /// Own-group IDs; empty outside team copies until checkTeamMembers rebuilds it.
        /// </summary>
        List<int> m_teamMembers = new List<int>();
        /// <summary>
        /// Dead member IDs; kept across rebuilds and cleared only on entering or releasing the
        /// copy.
        /// </summary>
        List<int> m_deadTeamMembers = new List<int>();

        public MultiCopyPassConditionProcessor()
        {
            // 类型
            addCanProcessCopyType(COPY_TYPE.PERSON_BATTLE_TEAM);// 帐号组队
            addCanProcessCopyType(COPY_TYPE.BATTLE_35_3); // 35级挑战
            addCanProcessBattleCopyType(BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE, 1);// 帐号组队

            // 自身死亡不直接结束挑战
            setSelfDeadEnd(false);
        }

        protected override void enterCopyInner(BaseCopyConfigData config)
        {
            base.enterCopyInner(config);

            // Both lists start empty on each entry, so deaths from an earlier copy never count.
            m_teamMembers.Clear();
            m_deadTeamMembers.Clear();
            
            // A copy counts as a team copy by its copy type, or else by a team-single battle type.
            bool isTeamCopy = config is CopyConfigData;
            if (isTeamCopy)
            {
                isTeamCopy = (config as CopyConfigData).getCopyType() == COPY_TYPE.PERSON_BATTLE_TEAM || (config as CopyConfigData).getCopyType() == COPY_TYPE.BATTLE_35_3;
            }
            if (!isTeamCopy)
            {
                // Used only when the copy type alone does not mark a team copy.
                isTeamCopy = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE;
            }
            if (isTeamCopy)
            {
                // A null result means the player is in no team.
                TeamMemberInfo myTeamInfo = ApplicationControllerCenter.getInstance().teamController.getMyTeamMember(GameCommonInfo.MY_UID);
                if (myTeamInfo != null)
                {
                    List<TeamMemberInfo> teamMemberList = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList();
                    for (int j = 0, length = teamMemberList.Count; j < length; j++)
                    {
                        // Only the player's own group is kept; members of other groups are not
                        // tracked at all.
                        if (teamMemberList[j].groupid == myTeamInfo.groupid)
                        {
                            m_teamMembers.Add(teamMemberList[j].charid);
                        }
                    }
                }
                else
                {
                    // Outside a team the player forms the whole group alone.
                    m_teamMembers.Add(GameCommonInfo.MY_UID);
                }
            }
        }

        /// <summary>
        /// 一个人死亡，检查队伍情况
        /// </summary>
        public void checkTeamMembers()
        {
            // Rebuilds the members first, so anyone who has left the team no longer counts toward
            // the all-dead test.
            updateTeamMembers();
            
            // 判断队伍是否全部死亡
            if (isMemberAllDead())
            {
                notiFailed();
            }
        }

        protected void updateTeamMembers()
        {
            // Only the member list is cleared; dead IDs stay and count again for any member who is
            // listed after the rebuild.
            m_teamMembers.Clear();

            TeamMemberInfo myTeamInfo = ApplicationControllerCenter.getInstance().teamController.getMyTeamMember(GameCommonInfo.MY_UID);
            if (myTeamInfo != null)
            {
                List<TeamMemberInfo> teamMemberList = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList();
                for (int j = 0, length = teamMemberList.Count; j < length; j++)
                {
                    if (teamMemberList[j].groupid == myTeamInfo.groupid)
                    {
                        m_teamMembers.Add(teamMemberList[j].charid);
                    }
                }
            }
            else
            {
                m_teamMembers.Add(GameCommonInfo.MY_UID);
            }
        }

        /// <summary>
        /// An empty member list counts as all dead.
        /// </summary>
        protected bool isMemberAllDead()
        {
            int deadCount = 0;
            for (int j = 0, length = m_teamMembers.Count; j < length; j++)
            {
                if (m_deadTeamMembers.Contains(m_teamMembers[j]))
                {
                    ++deadCount;
                }
            }
            // For members [A, B, C] and dead [A, C], 2 >= 3 is false; after B dies, 3 >= 3 is true
            // and the part fails.
            return deadCount >= m_teamMembers.Count;
        }

        protected override void initCopyPart(CopyPartConfigData part)
        {
            base.initCopyPart(part);

            // Kill parts end in success once their targets are killed.
            setKillEndSuccess(part.passConditionType == CopyPartConfigData.PassCondition.KILL);

            // Only a positive partTotalTime resets both timer fields; otherwise they keep whatever
            // base.initCopyPart left.
            if (part.partTotalTime > 0)
            {
                m_totalHaveTime = part.partTotalTime;
                m_haveTime = m_totalHaveTime;
            }
        }

        protected override void releaseCopyPart(CopyPartConfigData part)
        {
            base.releaseCopyPart(part);
        }

        protected override void releaseCopyInner()
        {
            base.releaseCopyInner();

            m_teamMembers.Clear();
            // Clears the lists so a later copy starts without old members or deaths.
            m_deadTeamMembers.Clear();
        }

        public override void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
        {
            // The base kill check runs before the team-death check.
            base.notifyRemoveFighter(id, type, pos);

            // Only own-group deaths are recorded; all other removals reach only the base kill
            // check above.
            if (m_teamMembers.Contains(id))
            {
                // A repeated removal notice for the same member is ignored, so each member's death
                // is counted once.
                if (!m_deadTeamMembers.Contains(id))
                {
                    m_deadTeamMembers.Add(id);

                    if (isMemberAllDead())
                    {
                        notiFailed();
                    }
                }                
            }
        }

        public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
        {
            base.notifyFighterDeadImmediately(id, type);
        }

        protected override bool judgeMyStateImmediately(int removeID)
        {
            // Returning false lets every death through to the base immediate-kill bookkeeping.
            return false;
        }

        public override void update(float deltaTime)
        {			
            // With no time left update does nothing, so the countdown stops and onTimeOut is
            // reached at most once per timer run.
            if (m_haveTime <= 0)
            {
                return;
            }

            // 已经判断出胜利失败就不需要再进行判断了
            if (m_finished)
            {
                return;
            }

            // Both UI calls receive the whole-second value, truncated toward zero before and after
            // the decrement.
            ApplicationControllerCenter.getInstance().uiController.judgeCopySecsWrong((int)m_haveTime);

            m_haveTime -= deltaTime;
            ApplicationControllerCenter.getInstance().uiController.decodeCopySecs((int)m_haveTime);

            notifyTimeLeft();

            if (m_haveTime <= 0)
            {
                // Reached only on the frame the countdown crosses zero; the early return above
                // blocks every later frame.
                onTimeOut();
            }
        }

        protected override void onTimeOut()
        {
            // AI is switched off before the base time-out handling runs.
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
            base.onTimeOut();
        }
    }
}

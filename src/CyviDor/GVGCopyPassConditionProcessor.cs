/*
 * Tracks two sides in team-versus-team and guild-match copies and reports failure or success as
 * soon as one side has died out, or hands the end of the part timer to onTimeOut. enterCopyInner
 * fills the own and enemy member lists once per copy. notifyRemoveFighter records each death in
 * the matching dead list and runs the all-dead test right away. checkTeamMembers rebuilds the team
 * lists (except in guild matches) and runs the same test. The dead lists survive these rebuilds
 * and are cleared only on entering or releasing the copy.
 */
using UnityEngine;
using System.Collections.Generic;

using com.bridano.v2.copy;
using com.bridano.v2.gang;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
    /// <summary>
    /// Team-versus-team and guild-match parts: the part fails when all of the player's side is dead
    /// and succeeds when the whole enemy side is dead.
    /// </summary>
    public class GVGCopyPassConditionProcessor : ActionPassConditionProcessor
    {
        // 副本类型
        int m_copyType = 0;

        // 帮派id
        int m_pkBandID = 0;

        /// <summary>
        /// Own-side IDs: the player's group in team copies, or the whole band member list in guild
        /// matches.
        /// </summary>
        List<int> m_teamMembers = new List<int>();
        /// <summary>
        /// IDs of own-side members seen removed; only enterCopyInner and releaseCopyInner clear it,
        /// so recorded deaths still count after updateTeamMembers rebuilds the member list.
        /// </summary>
        List<int> m_deadTeamMembers = new List<int>();

        /// <summary>
        /// Enemy-side IDs: the other team groups, the target band's members, or negated NPC IDs for
        /// an NPC band.
        /// </summary>
        List<int> m_enemyTeamMembers = new List<int>();
        List<int> m_deadEnemyTeamMembers = new List<int>();

		/// <summary>
		/// Set from the part's pass condition in initCopyPart and put back to true in
		/// releaseCopyInner.
		/// </summary>
		bool m_isKillEnd = true;

        public GVGCopyPassConditionProcessor()
        {
            // 类型
            addCanProcessCopyType(CopyDefine.COPY_TYPE_TEAM_GVG);// 组队
            addCanProcessCopyType(COPY_TYPE.GANG_MATCH_F);// 帮派切磋
            addCanProcessCopyType(COPY_TYPE.BATTLE_35_4); // 35 挑衅
            addCanProcessCopyType(COPY_TYPE.BATTLE_35_2); // 35 应战

            // 自身死亡不直接结束挑战
            setSelfDeadEnd(false);
        }

        /// <summary>
        /// Splits the members by group ID into the own and the enemy side. Guild matches take the
        /// enemy list from the target band instead.
        /// </summary>
        protected override void enterCopyInner(BaseCopyConfigData config)
        {
            base.enterCopyInner(config);

            // All four lists start empty on each entry, so a copy entered again keeps no deaths
            // from the last one.
            m_teamMembers.Clear();
            m_deadTeamMembers.Clear();
            m_enemyTeamMembers.Clear();
            m_deadEnemyTeamMembers.Clear();

            // m_copyType stays 0 when config is not a CopyConfigData, and then neither member list
            // is filled.
            m_copyType = 0;
            if (config is CopyConfigData)
            {
                m_copyType = (config as CopyConfigData).getCopyType();
                if (m_copyType == CopyDefine.COPY_TYPE_TEAM_GVG || m_copyType == COPY_TYPE.BATTLE_35_2 || m_copyType == COPY_TYPE.BATTLE_35_4)
                {
                    // A null result means the player is in no team, which the else branch handles.
                    TeamMemberInfo myTeamInfo = ApplicationControllerCenter.getInstance().teamController.getMyTeamMember(GameCommonInfo.MY_UID);
                    if (myTeamInfo != null)
                    {
                        List<TeamMemberInfo> teamMemberList = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList();
                        for (int j = 0, length1 = teamMemberList.Count; j < length1; j++)
                        {
                            // Members sharing the player's groupid go to the own side and all
                            // others to the enemy side; for example, members in groups 1, 1 and 2
                            // with the player in group 1 give two own members and one enemy.
                            if (teamMemberList[j].groupid == myTeamInfo.groupid)
                            {
                                m_teamMembers.Add(teamMemberList[j].charid);
                            }
                            else
                            {
                                m_enemyTeamMembers.Add(teamMemberList[j].charid);
                            }
                        }                        
                    }
                    else
                    {
                        // Outside a team the player forms the whole side alone.
                        m_teamMembers.Add(GameCommonInfo.MY_UID);
                    }
                }
                else if (m_copyType == COPY_TYPE.GANG_MATCH_F)
                {
                    // Every band member goes to the own side, with no group test.
                    List<ClientGangMemberInfo> teamInfo = ApplicationControllerCenter.getInstance().gangController.getBandMemeberList();
                    int len = teamInfo.Count;
                    for (int i = 0; i < len; i++)
                    {
                        m_teamMembers.Add(teamInfo[i].role_id);
                    }

                    // 地下城帮派
                    m_pkBandID = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.PK_SCORE_TARGET_BAND_ID);
                    // A negative band ID marks an NPC band: its config is looked up by the negated
                    // ID, and its NPC IDs are stored negated.
                    if (m_pkBandID < 0)
                    {
                        PkScoreBandNpcConfigData pkNpcBandConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.TYPE_PK_SCORE_BAND_NPC, -m_pkBandID) as PkScoreBandNpcConfigData;
                        if (pkNpcBandConfig != null)
                        {
                            len = pkNpcBandConfig.getNpcList().Count;
                            for (int i = 0; i < len; i++)
                            {
                                m_enemyTeamMembers.Add(-pkNpcBandConfig.getNpcList()[i]);
                            }
                        }
                    }
                    else
                    {
                        // A zero or positive band ID takes the enemy list from the match helper; a
                        // null result leaves the enemy side empty.
                        List<ClientBandRoleInfo> enemyTeamInfo = PkMatchProxy.getPkScoreFightMemberListHelper(m_pkBandID);
                        if (enemyTeamInfo != null)
                        {
                            len = enemyTeamInfo.Count;
                            for (int i = 0; i < len; i++)
                            {
                                m_enemyTeamMembers.Add(enemyTeamInfo[i].charid);
                            }
                        }
                    }
                }
            }
        }

        public int getPkBandID()
        {
            return m_pkBandID;
        }

        public int getFirstTeamPlayerID()
        {
            // Returns 0 when the own side is empty.
            if (m_teamMembers.Count > 0)
            {
                return m_teamMembers[0];
            }
            return 0;
        }

        public int getFirstEnemyTeamPlayerID()
        {
            // Returns 0 when the enemy side is empty.
            if (m_enemyTeamMembers.Count > 0)
            {
                return m_enemyTeamMembers[0];
            }
            return 0;
        }

        /// <summary>
        /// 一个人死亡，检查队伍情况
        /// </summary>
        public void checkTeamMembers()
        {
            // Rebuilds the lists first, so members who have left no longer count.
            updateTeamMembers();
            
            // 我方队伍全部死亡
            if (isMemberAllDead(m_teamMembers, m_deadTeamMembers))
            {
                notiFailed();
            }
            // 敌方队伍全部死亡
            else if (isMemberAllDead(m_enemyTeamMembers, m_deadEnemyTeamMembers))
            {
                // Success is tested only when the own side is not all dead, so when both sides are
                // dead the result is failure.
                notiSuccess();
            }
        }

        protected void updateTeamMembers()
        {
            // Guild-match lists are fixed at entry and are never rebuilt.
            if (m_copyType == COPY_TYPE.NONE || m_copyType == COPY_TYPE.GANG_MATCH_F)
            {
                return;
            }

            // Only the member lists are rebuilt; dead IDs of members who are no longer listed stop
            // counting.
            m_teamMembers.Clear();
            m_enemyTeamMembers.Clear();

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
                    else
                    {
                        m_enemyTeamMembers.Add(teamMemberList[j].charid);
                    }
                }
            }
            else
            {
                m_teamMembers.Add(GameCommonInfo.MY_UID);
            }
        }

        /// <summary>
        /// An empty list counts as all dead, because 0 &gt;= 0.
        /// </summary>
        protected bool isMemberAllDead(List<int> members, List<int> deadMembers)
        {
            int deadCount = 0;
            for (int j = 0, length = members.Count; j < length; j++)
            {
                if (deadMembers.Contains(members[j]))
                {
                    ++deadCount;
                }
            }

            // For members [A, B] and dead [B], 1 >= 2 is false; dead IDs that are not members add
            // nothing to the count.
            return deadCount >= members.Count;
        }

        protected override void initCopyPart(CopyPartConfigData part)
        {
            base.initCopyPart(part);

            // Kill parts end through the kill logic, and other parts end through the timer or the
            // action result.
            m_isKillEnd = part.passConditionType == CopyPartConfigData.PassCondition.KILL;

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

			m_isKillEnd = true;

            // After release getPkBandID returns 0 until a guild match is entered again.
            m_pkBandID = 0;

            m_teamMembers.Clear();
            m_deadTeamMembers.Clear();
            m_enemyTeamMembers.Clear();
            m_deadEnemyTeamMembers.Clear();
        }

        public override void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
        {
            // A death is recorded once, so each check runs only on a new death; the own side is
            // checked before the enemy side.
            base.notifyRemoveFighter(id, type, pos);

            // An ID found on both lists is handled only as own side.
            if (m_teamMembers.Contains(id))
            {
                if (!m_deadTeamMembers.Contains(id))
                {
                    m_deadTeamMembers.Add(id);

                    if (isMemberAllDead(m_teamMembers, m_deadTeamMembers))
                    {
                        notiFailed();
                    }
                }                
            }
            else if (m_enemyTeamMembers.Contains(id))
            {
                if (!m_deadEnemyTeamMembers.Contains(id))
                {
                    m_deadEnemyTeamMembers.Add(id);
                    if (isMemberAllDead(m_enemyTeamMembers, m_deadEnemyTeamMembers))
                    {
                        notiSuccess();
                    }
                }
            }
        }

        public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
        {
            base.notifyFighterDeadImmediately(id, type);
        }

        /// <summary>
        /// Returning false lets every death through to the immediate kill bookkeeping.
        /// </summary>
        protected override bool judgeMyStateImmediately(int removeID)
        {
            return false;
        }

        protected override void onActionEnd(bool success)
        {
            base.onActionEnd(success);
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

            // True only on the frame the countdown crosses zero; the early return above blocks
            // later frames.
            if (m_haveTime <= 0)
            {
                onTimeOut();
            }
        }

        /// <summary>
        /// The AI is switched off before the time-out result is reported.
        /// </summary>
        protected override void onTimeOut()
        {
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
            base.onTimeOut();
        }
    }
}

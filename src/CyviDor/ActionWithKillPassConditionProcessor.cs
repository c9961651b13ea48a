/*
 * Adds kill tracking to the trigger-action conditions. initCopyPart fills a set of monster ids
 * that must die and a set of alive monster ids, each kept twice: once for removal notices and once
 * for immediate death notices. notifyRemoveFighter strikes ids from the first pair; if
 * setKillEndSuccess(true) was called and none remain, it can kill the monsters still alive and
 * then reports success. notifyFighterDeadImmediately strikes from the second pair and only tells
 * the listener to wait for a result. Time-out fails the part.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class ActionWithKillPassConditionProcessor : ActionPassConditionProcessor
    {

        /// <summary>
        /// Updated by removal notices. The Immediately twins are updated only by immediate death
        /// notices, so the two paths never change each other's counts.
        /// </summary>
        protected List<int> m_needKillMonsterID;
        protected List<int> m_allAliveMonsterID;
        protected List<int> m_needKillMonsterIDImmediately;
        protected List<int> m_allAliveMonsterIDImmediately;
        protected List<int> m_friendPlayerIDList;
        /// <summary>
        /// Both flags start false. While m_killEndSuccess is false, killing every needed monster
        /// ends nothing in this class.
        /// </summary>
        protected bool m_killAllOnEnd;
        protected bool m_killEndSuccess;

        public ActionWithKillPassConditionProcessor()
        {
            m_needKillMonsterID = new List<int>();
            m_allAliveMonsterID = new List<int>();
            m_needKillMonsterIDImmediately = new List<int>();
            m_allAliveMonsterIDImmediately = new List<int>();
            m_friendPlayerIDList = new List<int>();
        }

        public void setKillAllOnEnd(bool value)
        {
            m_killAllOnEnd = value;
        }

        public void setKillEndSuccess(bool value)
        {
            m_killEndSuccess = value;
        }

        /// <summary>
        /// Kill lists are cleared before the base clears the action lists.
        /// </summary>
        protected override void releaseCopyPart(CopyPartConfigData part)
        {
            m_needKillMonsterID.Clear();
            m_allAliveMonsterID.Clear();
            m_needKillMonsterIDImmediately.Clear();
            m_allAliveMonsterIDImmediately.Clear();
            base.releaseCopyPart(part);
        }

        protected override void initCopyPart(CopyPartConfigData part)
        {
            base.initCopyPart(part);
            // Without a KILL type or kill ids, every monster of the part must die. Example:
            // monsters 101 (SPRITE), 102 (boss) and 103 of another subType give need [101, 102,
            // 103] but alive [101, 102], because addAliveMonster(RoleSpriteConfig) drops other
            // subtypes.
            if (part.passConditionType != CopyPartConfigData.PassCondition.KILL
                || part.passConditionValues.Count <= 0)
            {
                int npcCount = part.copyCharacterData.monsterList.Count;
                for (int i = 0; i < npcCount; i++)
                {
                    addNeedKillMonster(part.copyCharacterData.monsterList[i].uniqueID);
                    addAliveMonster(part.copyCharacterData.monsterList[i]);
                }
            }
            else
            {
                // Otherwise only the listed ids must die, while the alive set still covers the
                // SPRITE and boss monsters of the whole part.
                int needMonsterCount = part.passConditionValues.Count;
                for (int i = 0; i < needMonsterCount; i++)
                {
                    addNeedKillMonster(part.passConditionValues[i]);
                }
                int npcCount = part.copyCharacterData.monsterList.Count;
                for (int i = 0; i < npcCount; i++)
                {
                    addAliveMonster(part.copyCharacterData.monsterList[i]);
                }
            }
        }

        protected void addNeedKillMonster(int id)
        {
            if (!m_needKillMonsterID.Contains(id))
            {
                m_needKillMonsterID.Add(id);
            }
            if (!m_needKillMonsterIDImmediately.Contains(id))
            {
                m_needKillMonsterIDImmediately.Add(id);
            }
        }

        protected void removeNeedKillMonster(int monsterId)
        {
            if (m_needKillMonsterID.Contains(monsterId))
            {
                m_needKillMonsterID.Remove(monsterId);
            }
        }

        protected void removeNeedKillMonsterImmediately(int monsterId)
        {
            if (m_needKillMonsterIDImmediately.Contains(monsterId))
            {
                m_needKillMonsterIDImmediately.Remove(monsterId);
            }
        }

        protected void addAliveMonster(RoleSpriteConfig monster)
        {
            if (monster.subType != CopyItemConfig.ItemSubType.SPRITE
                && monster.subType != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_BOSS)
            {
                return;
            }
            addAliveMonster(monster.uniqueID);
        }

        protected void addAliveMonster(int monsterId)
        {
            if (!m_allAliveMonsterID.Contains(monsterId))
            {
                m_allAliveMonsterID.Add(monsterId);
            }
            if (!m_allAliveMonsterIDImmediately.Contains(monsterId))
            {
                m_allAliveMonsterIDImmediately.Add(monsterId);
            }
        }

        protected void removeAliveMonster(int monsterId)
        {
            if (m_allAliveMonsterID.Contains(monsterId))
            {
                m_allAliveMonsterID.Remove(monsterId);
            }
        }

        protected void removeAliveMonsterImmediately(int monsterId)
        {
            if (m_allAliveMonsterIDImmediately.Contains(monsterId))
            {
                m_allAliveMonsterIDImmediately.Remove(monsterId);
            }
        }

        /// <summary>
        /// A true judgeMyState, which BasePassConditionProcessor's version returns for
        /// GameCommonInfo.MY_UID, skips the kill bookkeeping. Removing an id that is not needed is
        /// harmless, because both removals test Contains first.
        /// </summary>
        public override void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
        {
            if (!judgeMyState(id))
            {
                removeNeedKillMonster(id);
                removeAliveMonster(id);
                if (m_killEndSuccess && m_needKillMonsterID.Count <= 0)
                {
                    // Monsters still alive when the needed ones are gone are killed through the
                    // battle controller before success; the alive list is cleared either way.
                    if (m_killAllOnEnd)
                    {
                        for(int i = 0; i < m_allAliveMonsterID.Count; i++)
                        {
                            ApplicationControllerCenter.getInstance().battleApplicationController().killPlayer(m_allAliveMonsterID[i], false, false);
                        }
                    }
                    m_allAliveMonsterID.Clear();
                    notiSuccess();
                }
            }
        }

        public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
        {
            // Mirrors notifyRemoveFighter on the immediate lists but ends nothing. It only tells
            // the listener to wait for the result, leaving notiSuccess to the later removal
            // notice.
            if (!judgeMyStateImmediately(id))
            {
                removeNeedKillMonsterImmediately(id);
                removeAliveMonsterImmediately(id);
                if (m_killEndSuccess && m_needKillMonsterIDImmediately.Count <= 0)
                {
                    m_allAliveMonsterIDImmediately.Clear();
                    notifyListenerWaitResult();
                }
            }
        }

        protected override bool judgeMyState(int removeID)
        {
            return base.judgeMyState(removeID);
        }

        /// <summary>
        /// Ends the part as failed. DayCopyPassConditionProcessor extends this through its own
        /// override.
        /// </summary>
        protected override void onTimeOut()
        {
            notiFailed();
        }
    }
}

/*
 * Decides a kill part's result from which monster IDs have died. initCopyPart fills a target list
 * and an alive list, each kept in two copies, with either every monster of the part or the
 * configured targets plus the part's monsters. notifyFighterDeadImmediately drains the immediate
 * copies and, once no targets remain, tells listeners to wait for the result. notifyRemoveFighter
 * drains the main copies and, once they are empty, kills the remaining tracked monsters and
 * reports success. Running out of time fails the part.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// 杀怪结束条件
    /// 杀死指定的怪物完成挑战，传递的通过杀死怪物使部件继续
    /// 不传递，则杀死副本中所有的怪物
    /// </summary>
    public class KillPassConditionProcessor : TimePassConditionProcessor
    {
        /// <summary>
        /// Kill targets and living monsters are tracked twice: once for removal and once for
        /// immediate death, which only signals waiting for the result.
        /// </summary>
        protected List<int> m_needKillMonsterID;
        /// <summary>
        /// Monsters still on the field that are killed off once every target is gone.
        /// </summary>
        protected List<int> m_allAliveMonsterID;

        protected List<int> m_needKillMonsterIDImmediately;
        protected List<int> m_allAliveMonsterIDImmediately;

        protected List<int> m_friendPlayerIDList;

        /// <summary>
        /// Fixes the pass condition handled by the base timer processor to KILL.
        /// </summary>
        public KillPassConditionProcessor():base(CopyPartConfigData.PassCondition.KILL)
        {
            m_needKillMonsterID = new List<int>();
            m_allAliveMonsterID = new List<int>();

            m_needKillMonsterIDImmediately = new List<int>();
            m_allAliveMonsterIDImmediately = new List<int>();

            m_friendPlayerIDList = new List<int>();
        }

        protected override void releaseCopyPart(CopyPartConfigData part)
        {
            // The lists are cleared before the base release runs.
            m_needKillMonsterID.Clear();
            m_allAliveMonsterID.Clear();

            m_needKillMonsterIDImmediately.Clear();
            m_allAliveMonsterIDImmediately.Clear();

            base.releaseCopyPart(part);
        }

        protected override void initCopyPart(CopyPartConfigData part)
        {
            // The base setup runs first; the target and alive lists are filled after it.
            base.initCopyPart(part);

            // With no kill targets set, every monster in the part must be killed.
            if (part.passConditionType != CopyPartConfigData.PassCondition.KILL || part.passConditionValues.Count <= 0)
            {
                // 没有监听任何杀死动作，假定需要杀死所有的怪物
                int length = part.copyCharacterData.monsterList.Count;
                for (int i = 0; i < length; i++)
                {
                    // Each monster of the part becomes a target; it is also tracked as alive only
                    // when addAliveMonster accepts its sub type.
                    addNeedKillMonster(part.copyCharacterData.monsterList[i].uniqueID);
                    addAliveMonster(part.copyCharacterData.monsterList[i]);
                }
            }
            else
            {
                // 需要监听特定怪物
                int length = part.passConditionValues.Count;
                for (int i = 0; i < length; i++)
                {
                    // Target IDs are taken from passConditionValues as given, and
                    // addNeedKillMonster drops repeated IDs.
                    addNeedKillMonster(part.passConditionValues[i]);
                }
                length = part.copyCharacterData.monsterList.Count;
                for (int i = 0; i < length; i++)
                {
                    // Every accepted monster of the part is tracked as alive, whether or not it is
                    // a target, so it can be killed once the targets are done.
                    addAliveMonster(part.copyCharacterData.monsterList[i]);
                }
            }
        }

        /// <summary>
        /// Adds the ID to both target copies and skips it where it is already present, so each ID
        /// appears at most once per list.
        /// </summary>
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
        /// <summary>
        /// Touches only the main copy; the immediate copy is drained separately by
        /// removeNeedKillMonsterImmediately.
        /// </summary>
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

        /// <summary>
        /// Only static or untyped monsters are tracked as alive, not dynamically spawned ones.
        /// </summary>
        protected void addAliveMonster(RoleSpriteConfig monster)
        {
            if (monster.subType != CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON && monster.subType != CopyItemConfig.ItemSubType.STATIC)
            {
                // 动态生成的怪物不在此记录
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
        public override void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
        {
            // A removal for which judgeMyState returns true is ignored by the kill bookkeeping.
            if (judgeMyState(id))
            {
                return;
            }

            // 杀死战场上所有的怪物
            removeNeedKillMonster(id);
            // An ID that is in neither list leaves both unchanged; for targets [A, B], removing A
            // leaves [B], and removing B empties the list and leads to success.
            removeAliveMonster(id);
            // Once all targets are gone, the remaining tracked monsters are killed before success
            // is reported.
            if (m_needKillMonsterID.Count <= 0)
            {
                // 杀死剩余的怪物
                for (int i = 0; i < m_allAliveMonsterID.Count; i++)
                {
                    // Kills each monster still tracked as alive, including non-targets, before the
                    // list is cleared.
                    ApplicationControllerCenter.getInstance().battleApplicationController().killPlayer(m_allAliveMonsterID[i], false, false);
                }
                m_allAliveMonsterID.Clear();

                notiSuccess();
            }
        }

        public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
        {
            // Subclasses that return false here let every death reach the bookkeeping below.
            if (judgeMyStateImmediately(id))
            {
                return;
            }

            // 杀死战场上所有的怪物
            removeNeedKillMonsterImmediately(id);
            removeAliveMonsterImmediately(id);
            // This only moves into waiting for the result, while notifyRemoveFighter reports
            // success.
            if (m_needKillMonsterIDImmediately.Count <= 0)
            {
                // Only the immediate alive copy is cleared; the main alive list stays for
                // notifyRemoveFighter to kill off.
                m_allAliveMonsterIDImmediately.Clear();

                // 直接进入等待胜利，防止小怪与屏幕特效的错位出现
                notifyListenerWaitResult();
            }
        }

        protected override bool judgeMyState(int removeID)
        {
            // Passes the decision straight to the base class.
            return base.judgeMyState(removeID);
        }


        /// <summary>
        /// Running out of time always fails a kill part.
        /// </summary>
        protected override void onTimeOut()
        {
            notiFailed();
        }
    }
}

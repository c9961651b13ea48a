/*
 * Runs a kill condition whose target ids are added and removed at run time rather than taken from
 * the part config, and which counts deaths only between activeKill and deactiveKill.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CyviDor
{
    public class DynamicKillPassConditionProcessor : KillPassConditionProcessor
    {
        private bool m_killActivated;

        public DynamicKillPassConditionProcessor() : base()
        {
            // Replaces the pass type set by the base constructor.
            m_canProcessType = CopyPartConfigData.PassCondition.DYNAMIC_KILL;
        }

        public void addDynamicKill(int uid)
        {
            addAliveMonster(uid);
            addNeedKillMonster(uid);
        }

        public void removeDynamicKill(int uid)
        {
            removeAliveMonster(uid);
            removeNeedKillMonster(uid);
        }

        public void clearDynamicKills()
        {
            // Clears the outcome flags along with the alive and needed lists, so a new set of
            // kills can report again after an earlier result.
            m_imDeadRightNow = false;
            m_imDead = false;
            m_finished = false;
            m_allAliveMonsterID.Clear();
            m_needKillMonsterID.Clear();
        }

        public void activeKill()
        {
            m_killActivated = true;
        }

        public void deactiveKill()
        {
            m_killActivated = false;
        }

        /// <summary>
        /// Does not call the base, so no config ids are loaded and the outcome flags are not reset;
        /// starting a part only disarms counting.
        /// </summary>
        protected override void initCopyPart(CopyPartConfigData part)
        {
            //我们副本不用它的倒数计时规则，我们自行处理
            m_killActivated = false;
        }

        protected override void releaseCopyPart(CopyPartConfigData part)
        {
            m_killActivated = false;
            base.releaseCopyPart(part);
        }

        public override void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
        {
            if (m_killActivated)
            {
                base.notifyRemoveFighter(id, type, pos);
            }
        }

        public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
        {
            if (m_killActivated)
            {
                base.notifyFighterDeadImmediately(id, type);
            }
        }

        /// <summary>
        /// Time-out does nothing, so this condition never fails by the timer.
        /// </summary>
        protected override void onTimeOut()
        {
        }
    }
}

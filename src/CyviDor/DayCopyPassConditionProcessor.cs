/*
 * Tracks pass progress for copy types 19, 20 and 21 on top of the action and kill conditions.
 * enterCopyInner picks, per copy type, whether a finished action counts toward progress (type 19)
 * or killing every needed monster ends the part (20 and 21). Kill removals, action successes and
 * the per-frame countdown all update the progress pair sent to the day-copy listener. When time
 * runs out, the part passes only if progress has reached its total. Self-death is handled here
 * rather than in the base.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CyviDor
{
    public class DayCopyPassConditionProcessor : ActionWithKillPassConditionProcessor
    {
        private IDayCopyPassConditionProcessorEventListener m_dayCopyListner;
        private int m_killed;
        private int m_killTotal;
        private int m_actionCount;
        private bool m_isActionProgress;
        /// <summary>
        /// Defaults leave kill-end on and action progress off for any copy type outside 19 to 21.
        /// </summary>
        private bool m_isKillEnd = true;

        public DayCopyPassConditionProcessor()
        {
            this.addCanProcessCopyType(19);
            this.addCanProcessCopyType(20);
            this.addCanProcessCopyType(21);
            this.setSelfDeadEnd(false);
        }

        public void setDayCopyPassConditionProcessorEventListener(IDayCopyPassConditionProcessorEventListener listener)
        {
            m_dayCopyListner = listener;
        }

        public int getProgressPass()
        {
            if (m_isActionProgress)
            {
                return m_killed + m_actionCount;
            }
            return m_killed;
        }

        public int getProgressTotal()
        {
            if (m_isActionProgress)
            {
                // Action progress counts as one extra step. With 3 needed monsters in a type 19
                // copy the total is 4, and 3 kills plus one finished action give a pass of 4.
                return m_killTotal + 1;
            }
            return m_killTotal;
        }

        protected override void enterCopyInner(BaseCopyConfigData config)
        {
            base.enterCopyInner(config);
            if (config is CopyConfigData)
            {
                if ((config as CopyConfigData).getCopyType() == 19
                   || (config as CopyConfigData).getCopyType() == 20
                   || (config as CopyConfigData).getCopyType() == 21)
                {
                    m_isKillEnd = (config as CopyConfigData).getCopyType() != 19;
                    m_isActionProgress = (config as CopyConfigData).getCopyType() == 19;
                }
            }
        }

        protected override void initCopyPart(CopyPartConfigData part)
        {
            base.initCopyPart(part);
            if (part.partTotalTime > 0)
            {
                // A positive partTotalTime replaces the countdown; with 0 the timer keeps whatever
                // m_totalHaveTime and m_haveTime already hold.
                m_totalHaveTime = part.partTotalTime;
                m_haveTime = m_totalHaveTime;
            }
            m_killed = 0;
            // Read after base.initCopyPart has filled m_needKillMonsterID for this part. The day
            // listener must be set before startCopyPart to receive this first progress report.
            m_killTotal = m_needKillMonsterID.Count;
            m_actionCount = 0;
            notiProgress(Vector3.zero);
        }

        protected override void releaseCopyPart(CopyPartConfigData part)
        {
            base.releaseCopyPart(part);
            // The day listener is dropped with each part, so it has to be set again for the next
            // one.
            m_dayCopyListner = null;
        }

        protected override void releaseCopyInner()
        {
            base.releaseCopyInner();
            m_isKillEnd = true;
            m_isActionProgress = false;
            m_actionCount = 0;
        }

        public override void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
        {
            if (judgeMyState(id))
            {
                // setSelfDeadEnd(false) keeps the base from failing the part, so failure comes
                // from here, and only on the first death since the flags were last cleared.
                if (m_imDeadRightNow)
                {
                    onPlayerDead();
                }
            }
            else
            {
                base.notifyRemoveFighter(id, type, pos);
                if (m_finished)
                {
                    return;
                }
                // Kills are derived from what is left: 5 needed with 2 remaining gives 3, clamped
                // at 0.
                m_killed = Mathf.Max(0, m_killTotal - m_needKillMonsterID.Count);
                notiProgress(pos);
                // On a kill-end copy the part passes once every needed monster is gone,
                // independent of m_killEndSuccess.
                if (m_isKillEnd && m_killed >= m_killTotal)
                {
                    notiSuccess();
                }
            }
        }

        public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
        {
            base.notifyFighterDeadImmediately(id, type);
        }

        protected override void onActionEnd(bool success)
        {
            // Progress is counted before the base reports success, so the listener sees the new
            // count. Failures and calls after the end add nothing.
            if(!m_finished && success && m_isActionProgress)
            {
                ++m_actionCount;
                notiProgress(Vector3.zero);
            }
            base.onActionEnd(success);
        }

        public override void update(float deltaTime)
        {
            if (m_haveTime <= 0)
            {
                return;
            }
            if (m_finished)
            {
                return;
            }
            // Whole seconds before and after the decrement go to the UI controller. Example: 0.5 s
            // left and a 0.6 s step leave -0.1, and the part is judged on that same frame.
            ApplicationControllerCenter.getInstance().uiController.judgeCopySecsWrong((int)m_haveTime);
            m_haveTime -= deltaTime;
            ApplicationControllerCenter.getInstance().uiController.decodeCopySecs((int)m_haveTime);
            notifyTimeLeft();
            if (m_haveTime <= 0)
            {
                if (getProgressPass() >= getProgressTotal())
                {
                    notiSuccess();
                }
                else
                {
                    onTimeOut();
                }
            }
        }

        protected override void onTimeOut()
        {
            // AI is switched off before the part is failed.
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
            base.onTimeOut();
        }

        protected void onPlayerDead()
        {
            notiFailed();
        }

        protected void notiProgress(Vector3 pos)
        {
            if (m_dayCopyListner != null)
            {
                m_dayCopyListner.onDayCopyProgress(getProgressPass(), getProgressTotal(), pos);
            }
        }
    }
}

/*
 * Gives every pass-condition processor its shared state and lifecycle. A listener is set;
 * enterCopy records the copy and restarts the random draw index; startCopyPart stores the part and
 * calls initCopyPart; battle notifications arrive; and endCurrentCopyPart calls releaseCopyPart
 * before dropping the part. Subclasses override the protected hooks and report through notiSuccess
 * or notiFailed, which share m_finished, so at most one outcome reaches the listener per part
 * until initCopyPart or reset clears it. Listener reports pass m_copyPartConfigData, so they
 * belong between startCopyPart and endCurrentCopyPart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CyviDor
{
    public class BasePassConditionProcessor : ICopyGatePassConditionProcessor
    {
        protected CopyPartConfigData m_copyPartConfigData;
        protected ICopyGatePassConditionProcessorEventListener m_listener;
        protected CopyPartConfigData.PassCondition m_canProcessType;
        protected BaseCopyConfigData m_currentCopyConfigData;
        /// <summary>
        /// When true, judgeMyState fails the part on the local player's removal.
        /// </summary>
        protected Boolean m_selfDeadEnd;
        protected List<int> m_canProcessCopyTypes;
        /// <summary>
        /// Index-aligned with m_canProcessBattleCopyTypes: entry i of both lists forms one
        /// battle-type and copy-type pair.
        /// </summary>
        protected List<BattleStateDefine.BattleType> m_canProcessBattleTypes;
        protected List<int> m_canProcessBattleCopyTypes;

        /// <summary>
        /// m_imDead records that the local player has been removed; m_imDeadRightNow is true only
        /// for the first such removal since the last reset.
        /// </summary>
        protected bool m_finished;
        protected bool m_imDead;
        protected bool m_imDeadRightNow;
        /// <summary>
        /// Number of random draws made since enterCopy. Each draw reads the battle random sequence
        /// at this index and then advances it.
        /// </summary>
        protected int m_randomIndexCount;

        public BasePassConditionProcessor(CopyPartConfigData.PassCondition canProcessType)
        {
            this.m_canProcessType = canProcessType;
            this.m_canProcessCopyTypes = new List<int>();
            this.m_canProcessBattleTypes = new List<BattleStateDefine.BattleType>();
            this.m_canProcessBattleCopyTypes = new List<int>();
        }

        protected void addCanProcessCopyType(int type)
        {
            if (!this.m_canProcessCopyTypes.Contains(type))
            {
                this.m_canProcessCopyTypes.Add(type);
            }
        }

        /// <summary>
        /// Appends a pair only when the battle type is new or its first entry holds another copy
        /// type. Both lists always grow together.
        /// </summary>
        protected void addCanProcessBattleCopyType(BattleStateDefine.BattleType type, int copyType)
        {
            int index = m_canProcessBattleTypes.IndexOf(type);
            if (index == -1 || m_canProcessBattleCopyTypes[index] != copyType)
            {
                m_canProcessBattleTypes.Add(type);
                m_canProcessBattleCopyTypes.Add(copyType);
            }
        }

        protected void setSelfDeadEnd(bool value)
        {
            m_selfDeadEnd = value;
        }

        public void start()
        {
            startCopyInner();
        }

        public void end()
        {
            releaseCopyInner();
        }

        /// <summary>
        /// Clears the same three flags as initCopyPart without touching the part or the lists.
        /// </summary>
        public void reset()
        {
            this.m_finished = false;
            this.m_imDead = false;
            this.m_imDeadRightNow = false;
        }

        public void startTime()
        {
            startTimeInner();
        }

        public void enterCopy(BaseCopyConfigData copy)
        {
            m_currentCopyConfigData = copy;
            m_randomIndexCount = 0;
            enterCopyInner(copy);
        }

        public Boolean canProcessCopyTypes(int type)
        {
            if (m_canProcessCopyTypes.Contains(type))
            {
                return true;
            }
            return false;
        }

        public Boolean canProcessBattleCopyTypes(BattleStateDefine.BattleType battleType, int copyType)
        {
            // Only the first entry for battleType is compared; an unregistered battle type gives
            // false.
            int index = m_canProcessBattleTypes.IndexOf(battleType);
            if (index == -1)
            {
                return false;
            }
            return m_canProcessBattleCopyTypes[index] == copyType;
        }

        public CopyPartConfigData.PassCondition getCanProcessPassType()
        {
            return this.m_canProcessType;
        }

        public void startCopyPart(CopyPartConfigData part)
        {
            m_copyPartConfigData = part;
            initCopyPart(part);
        }

        public void endCurrentCopyPart()
        {
            // The hook receives the part before the field is nulled, so releaseCopyPart overrides
            // can still read it.
            releaseCopyPart(m_copyPartConfigData);
            m_copyPartConfigData = null;
        }

        /// <summary>
        /// The default handlers run the self-judgement and discard its result.
        /// </summary>
        public virtual void notifyRemoveFighter(int id, RoleData.RoleType type, Vector3 pos)
        {
            judgeMyState(id);
        }

        public virtual void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
        {
            judgeMyStateImmediately(id);
        }

        public virtual void notifyUpdateFighter(RoleData roleData)
        {

        }

        public virtual void update(float deltaTime)
        {

        }
        public virtual void stillUpdate(float deltaTime)
        {

        }

        public virtual void notifyTriggerAction(int playerGroup, int id)
        {

        }

        public virtual void notifyOnceAttack(IFightPlayer fighter, List<IFightPlayer> destFighters)
        {

        }

        public void setCopyGatePassConditionProcessorEventListener(ICopyGatePassConditionProcessorEventListener listener)
        {
            m_listener = listener;
        }

        protected IFightPlayer getFighterByID(int id)
        {
            IPlayer player = getPlayerByID(id);
            if (player != null)
            {
                return player.getFighter();
            }
            return null;
        }

        protected IPlayer getPlayerByID(int id)
        {
            IPlayer player = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(id);
            if (player != null)
            {
                return player;
            }
            return null;
        }

        protected void notifyListenerFailed()
        {
            if (m_listener != null)
            {
                m_listener.onCopyGatePassFailed(m_copyPartConfigData);
            }
        }

        protected void notifyListenerSuccess(int groupID = -1)
        {
            if (m_listener != null)
            {
                m_listener.onCopyGatePassSuccess(m_copyPartConfigData, groupID);
            }
        }

        protected void notifyListenerWaitResult(int groupID = -1)
        {
            if (m_listener != null)
            {
                m_listener.onNotifyWaitResult();
            }
        }

        protected virtual void initCopyPart(CopyPartConfigData part)
        {
            this.m_finished = false;
            this.m_imDead = false;
            this.m_imDeadRightNow = false;
        }

        protected virtual void releaseCopyPart(CopyPartConfigData part)
        {

        }

        protected virtual void enterCopyInner(BaseCopyConfigData config)
        {

        }

        protected virtual void startCopyInner()
        {

        }

        protected virtual void releaseCopyInner()
        {

        }

        protected virtual void startTimeInner()
        {

        }

        /// <summary>
        /// For GameCommonInfo.MY_UID, asks the listener to wait for a result and returns true;
        /// every other id returns false with no side effects.
        /// </summary>
        protected virtual bool judgeMyStateImmediately(int removeID)
        {
            if (GameCommonInfo.MY_UID == removeID)
            {
                notifyListenerWaitResult();
                return true;
            }
            return false;
        }

        protected virtual bool judgeMyState(int removeID)
        {
            // Example: the first removal of the local player sets both m_imDeadRightNow and
            // m_imDead true. A second removal before reset finds m_imDead already true and sets
            // m_imDeadRightNow false. The return value says only that the id was the local player,
            // whatever m_selfDeadEnd holds.
            if (GameCommonInfo.MY_UID == removeID)
            {
                this.m_imDeadRightNow = !this.m_imDead;
                this.m_imDead = true;
                if (this.m_selfDeadEnd)
                {
                    notiFailed();
                }
                return true;
            }
            return false;
        }

        protected void notiSuccess()
        {
            // After the first outcome both notiSuccess and notiFailed return early, so a success
            // followed by a failure reports only the success.
            if (this.m_finished)
            {
                return;
            }
            this.m_finished = true;
            notifyListenerSuccess();
        }

        protected void notiFailed()
        {
            if (this.m_finished)
            {
                return;
            }
            this.m_finished = true;
            notifyListenerFailed();
        }

        protected int getRandomIn(int min, int max)
        {
            // The first call after enterCopy reads index 0, the next reads index 1, and so on;
            // getRandom shares the same counter.
            int result = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomInByIndex(m_randomIndexCount, min, max);
            ++m_randomIndexCount;
            return result;
        }

        protected int getRandom()
        {
            int result = ApplicationControllerCenter.getInstance().battleApplicationController().getRandomByIndex(m_randomIndexCount);
            ++m_randomIndexCount;
            return result;
        }
    }
}

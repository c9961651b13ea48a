/*
 * Decides pass and fail for a tower copy part on top of the kill-based checks it inherits.
 * initCopyPart loads two lists of action point IDs from the part config, one for passing and one
 * for failing, each with its own PassActionType; notifyTriggerAction removes IDs as actions fire
 * and calls notiSuccess or notiFailed when the type's rule is met. When a fighter accepted by
 * judgeMyState is removed, or time runs out, it pauses battle time, turns AI off and disables key
 * control before telling the tower listener. rescue undoes that freeze and then revives the player
 * or adds time. releaseCopyPart drops the listener, so it must be set again for each part.
 */
namespace CyviDor
{
    using System.Collections.Generic;
    /// <summary>
    /// 爬塔副本通关条件监测类
    /// </summary>
    public class TowerPassConditionProcessor : KillPassConditionProcessor
    {
        /// <summary>
        /// 需要触发的行为点ID
        /// </summary>
        protected List<int> m_needTriggerActionID;
        /// <summary>
        /// 需要触发的失败行为点ID
        /// </summary>
        protected List<int> m_needTriggerFailedActionID;
        /// <summary>
        /// 行为类型
        /// </summary>
        protected CopyPartConfigData.PassActionType m_actionType = CopyPartConfigData.PassActionType.FriendAll;
        /// <summary>
        /// 失败行为类型
        /// </summary>
        protected CopyPartConfigData.PassActionType m_failedActionType = CopyPartConfigData.PassActionType.FriendAll;
        /// <summary>
        /// 爬塔副本通关条件监听
        /// </summary>
        private ITowerPassConditionProcessorEventListener m_towerPassConditionEventListener;

        /// <summary>
        /// Registers copy type 2 with the base class and creates both ID lists; removals accepted
        /// by judgeMyState are handled in notifyRemoveFighter below.
        /// </summary>
        public TowerPassConditionProcessor()
        {
            addCanProcessCopyType(2);
            m_needTriggerActionID = new List<int>();
            m_needTriggerFailedActionID = new List<int>();
            setSelfDeadEnd(false);
        }

        /// <summary>
        /// 设置爬塔副本通关条件监听
        /// </summary>
        /// <param name="listener">ITowerPassConditionProcessorEventListener</param>
        public void setTowerPassConditionProcessorEventListener(ITowerPassConditionProcessorEventListener listener)
        {
            // Replaces any earlier listener; while it is null, player removal and timeout are
            // ignored rather than freezing the battle.
            m_towerPassConditionEventListener = listener;
        }

        /// <summary>
        /// 释放次副本Part
        /// </summary>
        /// <param name="part"></param>
        protected override void releaseCopyPart(CopyPartConfigData part)
        {
            // Cleared before the base release, so a listener set for one part receives no events
            // from the next part until it is set again.
            m_towerPassConditionEventListener = null;
            m_needTriggerActionID.Clear();
            m_needTriggerFailedActionID.Clear();
            base.releaseCopyPart(part);
        }

        /// <summary>
        /// 初始化次副本Part通关条件
        /// </summary>
        /// <param name="part"></param>
        protected override void initCopyPart(CopyPartConfigData part)
        {
            // Base setup runs first; the lists are then cleared and refilled from this part's
            // config. The action type changes only when the part lists IDs, so a part with no pass
            // IDs keeps m_actionType from before and leaves the list empty.
            base.initCopyPart(part);
            m_needTriggerActionID.Clear();
            if (part.passConditionValues.Count > 0)
            {
                m_actionType = (CopyPartConfigData.PassActionType)part.passConditionParam;
                // Duplicates collapse: values [5, 5, 7] give the list [5, 7], so an All type needs
                // 5 and 7 once each.
                for (int i = 0, imax = part.passConditionValues.Count; i < imax; ++i) {
                    addNeedTriggerActionID(part.passConditionValues[i]);
                }
            }
            m_needTriggerFailedActionID.Clear();
            // An empty failed list disables the fail check in notifyTriggerAction, which only runs
            // while this list has entries.
            if (part.passFailedConditionValues.Count > 0)
            {
                m_failedActionType = (CopyPartConfigData.PassActionType)part.passFailedConditionParam;
                for (int i = 0, imax = part.passFailedConditionValues.Count; i < imax; ++i)
                {
                    addNeedTriggerFailedActionID(part.passFailedConditionValues[i]);
                }
            }
        }

        /// <summary>
        /// 添加需要触发的行为点ID
        /// </summary>
        /// <param name="id"></param>
        protected void addNeedTriggerActionID(int id)
        {
            // Keeps IDs unique, which removeNeedTriggerActionID relies on: a single Remove then
            // clears the ID entirely.
            if (!m_needTriggerActionID.Contains(id))
            {
                m_needTriggerActionID.Add(id);
            }
        }

        /// <summary>
        /// 已经到达某一个行为点ID
        /// </summary>
        /// <param name="pointId"></param>
        protected bool removeNeedTriggerActionID(int pointId)
        {
            // Returns true only when the ID was still pending; a repeated or unknown ID returns
            // false and leaves the list unchanged. The One rules use this result to pass on the
            // first pending hit.
            if (m_needTriggerActionID.Contains(pointId))
            {
                m_needTriggerActionID.Remove(pointId);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 添加需要触发的失败行为点ID
        /// </summary>
        /// <param name="id"></param>
        protected void addNeedTriggerFailedActionID(int id)
        {
            // Same uniqueness rule as the pass list.
            if (!m_needTriggerFailedActionID.Contains(id))
            {
                m_needTriggerFailedActionID.Add(id);
            }
        }

        /// <summary>
        /// 已经到达某一个失败行为点ID
        /// </summary>
        /// <param name="pointId"></param>
        protected bool removeNeedTriggerFailedActionID(int pointId)
        {
            if (m_needTriggerFailedActionID.Contains(pointId))
            {
                m_needTriggerFailedActionID.Remove(pointId);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 通知角色死亡了
        /// </summary>
        /// <param name="id">角色ID</param>
        /// <param name="type">类型</param>
        /// <param name="pos">位置</param>
        public override void notifyRemoveFighter(int id, RoleData.RoleType type, UnityEngine.Vector3 pos)
        {
            // When judgeMyState accepts the ID, the base class never sees this removal, and
            // nothing happens if the part is finished or no tower listener is set. Otherwise
            // battle time is paused, AI switched off and key control disabled before
            // onTowerCopyPlayerDead; rescue reverses these three steps.
            if (judgeMyState(id))
            {
                if (m_finished)
                {
                    return;
                }
                if (m_towerPassConditionEventListener != null)
                {
                    ApplicationControllerCenter.getInstance().battleApplicationController().pauseTime();
                    ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                    m_towerPassConditionEventListener.onTowerCopyPlayerDead();
                }
            }
            else
            {
                base.notifyRemoveFighter(id, type, pos);
            }
        }

        /// <summary>
        /// 通知角色死亡了(立即)
        /// </summary>
        /// <param name="id">角色ID</param>
        /// <param name="type">类型</param>
        public override void notifyFighterDeadImmediately(int id, RoleData.RoleType type)
        {
            // IDs that judgeMyStateImmediately accepts stop here and never reach the base class.
            if (!judgeMyStateImmediately(id))
            {
                base.notifyFighterDeadImmediately(id, type);
            }
        }

        /// <summary>
        /// 通知执行了行为
        /// </summary>
        /// <param name="playerGroup">执行者队伍 1己方 2敌方</param>
        /// <param name="id">行为ID</param>
        public override void notifyTriggerAction(int playerGroup, int id)
        {
            // Any types ignore playerGroup, Friend types act only on 1 and Enemy types only on 2.
            // All types pass once the pending list is empty; One types pass when one pending ID is
            // removed. Example: FriendAll with [5, 7]: (1, 5) leaves [7], (2, 7) is ignored, (1,
            // 7) empties the list and calls notiSuccess. An empty list under an All type passes on
            // the first call whose group matches, even with an ID that was never listed.
            switch (m_actionType)
            {
                case CopyPartConfigData.PassActionType.AnyAll:
                    {
                        removeNeedTriggerActionID(id);
                        if (m_needTriggerActionID.Count <= 0)
                        {
                            notiSuccess();
                        }
                    }
                    break;
                // With [5, 7], trigger 7 from either side removes 7 and passes at once, while 5
                // stays pending.
                case CopyPartConfigData.PassActionType.AnyOne:
                    {
                        if (removeNeedTriggerActionID(id))
                        {
                            notiSuccess();
                        }
                    }
                    break;
                case CopyPartConfigData.PassActionType.FriendAll:
                    {
                        if (1 == playerGroup)
                        {
                            removeNeedTriggerActionID(id);
                            if (m_needTriggerActionID.Count <= 0)
                            {
                                notiSuccess();
                            }
                        }
                    }
                    break;
                case CopyPartConfigData.PassActionType.FriendOne:
                    {
                        if (1 == playerGroup)
                        {
                            if (removeNeedTriggerActionID(id))
                            {
                                notiSuccess();
                            }
                        }
                    }
                    break;
                case CopyPartConfigData.PassActionType.EnemyAll:
                    {
                        if (2 == playerGroup)
                        {
                            removeNeedTriggerActionID(id);
                            if (m_needTriggerActionID.Count <= 0)
                            {
                                notiSuccess();
                            }
                        }
                    }
                    break;
                case CopyPartConfigData.PassActionType.EnemyOne:
                    {
                        if (2 == playerGroup)
                        {
                            if (removeNeedTriggerActionID(id))
                            {
                                notiSuccess();
                            }
                        }
                    }
                    break;
            }
            
            // Uses the same group and All/One rules as the pass check, but calls notiFailed.
            // m_finished is read after the pass switch, so if that switch marks the part finished
            // the same trigger is not tested for failure.
            if(!m_finished && m_needTriggerFailedActionID.Count > 0) {
                switch(m_failedActionType) {
                    case CopyPartConfigData.PassActionType.AnyAll:
                        {
                            removeNeedTriggerFailedActionID(id);
                            if (m_needTriggerFailedActionID.Count <= 0)
                            {
                                notiFailed();
                            }
                        }
                        break;
                    case CopyPartConfigData.PassActionType.AnyOne:
                        {
                            if (removeNeedTriggerFailedActionID(id))
                            {
                                notiFailed();
                            }
                        }
                        break;
                    case CopyPartConfigData.PassActionType.FriendAll:
                        {
                            if (1 == playerGroup)
                            {
                                removeNeedTriggerFailedActionID(id);
                                if (m_needTriggerFailedActionID.Count <= 0)
                                {
                                    notiFailed();
                                }
                            }
                        }
                        break;
                    case CopyPartConfigData.PassActionType.FriendOne:
                        {
                            if (1 == playerGroup)
                            {
                                if (removeNeedTriggerFailedActionID(id))
                                {
                                    notiFailed();
                                }
                            }
                        }
                        break;
                    case CopyPartConfigData.PassActionType.EnemyAll:
                        {
                            if (2 == playerGroup)
                            {
                                removeNeedTriggerFailedActionID(id);
                                if (m_needTriggerFailedActionID.Count <= 0)
                                {
                                    notiFailed();
                                }
                            }
                        }
                        break;
                    case CopyPartConfigData.PassActionType.EnemyOne:
                        {
                            if (2 == playerGroup)
                            {
                                if (removeNeedTriggerFailedActionID(id))
                                {
                                    notiFailed();
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 超时
        /// </summary>
        protected override void onTimeOut()
        {
            // Ignored once the part is finished, and has no effect while there is no tower
            // listener; otherwise the same freeze as in notifyRemoveFighter comes before
            // onTowerCopyTimesOut.
            if (m_finished)
            {
                return;
            }
            if (m_towerPassConditionEventListener != null)
            {
                ApplicationControllerCenter.getInstance().battleApplicationController().pauseTime();
                ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
                m_towerPassConditionEventListener.onTowerCopyTimesOut();
            }
        }

        /// <summary>
        /// For every rescueType it first reverses the freeze: AI on, battle time resumed and key
        /// control enabled. Type 1 then revives the player identified by GameCommonInfo.MY_UID with
        /// a value from const config 11, and type 2 adds time from const config 12; any other type
        /// only unfreezes. In both cases reInForce picks getValueBy(3) over getValueBy(1).
        /// </summary>
        public void  rescue(int rescueType,bool reInForce)
        {
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
            ApplicationControllerCenter.getInstance().battleApplicationController().resumeTime();
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
            if (rescueType == 1)
            {
                ConstConfigData data = ConfigDataManagerCenter.getConstConfig(11);
                float value = reInForce?data.getValueBy(3):data.getValueBy(1);
                ApplicationControllerCenter.getInstance().battleApplicationController().revivePlayer(GameCommonInfo.MY_UID, (RoleConfigData.ProtecType)2, value);
            }
            
            if (rescueType == 2)
            {
                ConstConfigData data = ConfigDataManagerCenter.getConstConfig(12);
                float value = reInForce ? data.getValueBy(3) : data.getValueBy(1);
                addTime(value);
            }
        }


    }
}

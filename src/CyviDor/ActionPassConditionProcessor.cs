/*
 * Ends a copy part when configured trigger actions fire. initCopyPart loads one id set that means
 * success and one that means failure. notifyTriggerAction strikes ids off as they arrive, filtered
 * by player group and by the part's PassActionType. An All type ends once every id of its set is
 * struck, and a One type ends on the first struck id; Any types accept both groups, Friend only
 * group 1 and Enemy only group 2. Success is checked before failure on every call, and both
 * outcomes go through onActionEnd, which subclasses override to add progress before the base
 * notiSuccess or notiFailed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class ActionPassConditionProcessor : TimePassConditionProcessor
    {
        /// <summary>
        /// Gates the failure check in notifyTriggerAction; it is a separate flag from the base
        /// m_finished that notiSuccess and notiFailed guard on.
        /// </summary>
        protected bool finish;
        /// <summary>
        /// Ids still waiting to fire for success; entries leave as they fire. The m_all lists keep
        /// every configured id, so isPassTriggerComplete can tell fired ids from ids that were
        /// never configured.
        /// </summary>
        protected List<int> m_needTriggerActionID;
        protected List<int> m_needTriggerFailedActionID;
        protected List<int> m_allTriggerActionID;
        protected List<int> m_allTriggerFailedActionID;
        /// <summary>
        /// Both modes start as FriendAll and keep their previous value when a part brings no ids
        /// for them.
        /// </summary>
        protected CopyPartConfigData.PassActionType m_actionType = CopyPartConfigData.PassActionType.FriendAll;
        protected CopyPartConfigData.PassActionType m_failedActionType = CopyPartConfigData.PassActionType.FriendAll;

        public ActionPassConditionProcessor() : base(CopyPartConfigData.PassCondition.ACTION)
        {
            m_needTriggerActionID = new List<int>();
            m_needTriggerFailedActionID = new List<int>();
            m_allTriggerActionID = new List<int>();
            m_allTriggerFailedActionID = new List<int>();
            // Turns on m_selfDeadEnd, which BasePassConditionProcessor.judgeMyState reads to fail
            // the part when the local player's id is removed.
            setSelfDeadEnd(true);
        }

        protected override void releaseCopyPart(CopyPartConfigData part)
        {
            // Base cleanup runs first; then all four id lists are emptied so that no ids carry
            // into the next part.
            base.releaseCopyPart(part);
            m_needTriggerActionID.Clear();
            m_needTriggerFailedActionID.Clear();
            m_allTriggerActionID.Clear();
            m_allTriggerFailedActionID.Clear();
        }

        protected override void initCopyPart(CopyPartConfigData part)
        {
            base.initCopyPart(part);
            m_needTriggerActionID.Clear();
            m_allTriggerActionID.Clear();
            // The success mode is read only when there are ids. With none, the success switch can
            // never end the part, because removeNeedTriggerActionID returns false for every id.
            if (part.passConditionValues.Count > 0)
            {
                m_actionType = (CopyPartConfigData.PassActionType)part.passConditionParam;
                for (int i = 0; i < part.passConditionValues.Count; i++)
                {
                    // Duplicates in the config collapse because addNeedTriggerActionID skips ids
                    // already pending. Under an All mode, values [4, 4, 9] need just two
                    // notifications, 4 and 9.
                    addNeedTriggerActionID(part.passConditionValues[i]);
                }
            }

            m_needTriggerFailedActionID.Clear();
            m_allTriggerFailedActionID.Clear();
            if (part.passFailedConditionValues.Count > 0)
            {
                m_failedActionType = (CopyPartConfigData.PassActionType)part.passFailedConditionParam;
                for (int i = 0; i < part.passFailedConditionValues.Count; i++)
                {
                    addNeedTriggerFailedActionID(part.passFailedConditionValues[i]);
                }
            }
        }

        protected void addNeedTriggerActionID(int id)
        {
            if (!m_needTriggerActionID.Contains(id))
            {
                m_needTriggerActionID.Add(id);
                m_allTriggerActionID.Add(id);
            }
        }

        /// <summary>
        /// Returns true only for the first notification of a pending id; repeats and unknown ids
        /// return false, which keeps the One and All checks from firing twice for the same id.
        /// </summary>
        protected bool removeNeedTriggerActionID(int pointId)
        {
            if (m_needTriggerActionID.Contains(pointId))
            {
                m_needTriggerActionID.Remove(pointId);
                return true;
            }
            return false;
        }

        protected void addNeedTriggerFailedActionID(int id)
        {
            if (!m_needTriggerFailedActionID.Contains(id))
            {
                m_needTriggerFailedActionID.Add(id);
                m_allTriggerFailedActionID.Add(id);
            }
        }

        protected bool removeNeedTriggerFailedActionID(int pointId)
        {
            if (m_needTriggerFailedActionID.Contains(pointId))
            {
                m_needTriggerFailedActionID.Remove(pointId);
                return true;
            }
            return false;
        }

        protected override bool judgeMyState(int removeID)
        {
            return base.judgeMyState(removeID);
        }

        /// <summary>
        /// True once a configured success id has fired. With ids [3, 8] and only 3 notified, 3
        /// gives true, 8 gives false (still pending) and 5 gives false (never configured).
        /// </summary>
        public bool isPassTriggerComplete(int id)
        {
            if (m_allTriggerActionID.Contains(id) && !m_needTriggerActionID.Contains(id))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Example with AnyAll over ids [5, 7]: id 5 from any group leaves [7] and nothing else
        /// happens; id 7 then empties the list and ends with success. Under FriendAll the same
        /// calls from group 2 leave the list untouched, because the group test comes first and
        /// short-circuits the removal.
        /// </summary>
        public override void notifyTriggerAction(int playerGroup, int id)
        {
            switch (m_actionType)
            {
                case CopyPartConfigData.PassActionType.AnyAll:
                {
                    if (removeNeedTriggerActionID(id) && m_needTriggerActionID.Count <= 0)
                    {
                        onActionEnd(true);
                    }
                }
                    break;
                case CopyPartConfigData.PassActionType.AnyOne:
                {
                    if (removeNeedTriggerActionID(id))
                    {
                        onActionEnd(true);
                    }

                }
                    break;
                case CopyPartConfigData.PassActionType.FriendAll:
                {
                    if (playerGroup == 1 && removeNeedTriggerActionID(id) && m_needTriggerActionID.Count <= 0)
                    {
                        onActionEnd(true);
                    }
                }
                    break;
                case CopyPartConfigData.PassActionType.FriendOne:
                {
                    if (playerGroup == 1 && removeNeedTriggerActionID(id))
                    {
                        onActionEnd(true);
                    }
                }
                    break;
                case CopyPartConfigData.PassActionType.EnemyAll:
                {
                    if (playerGroup == 2 && removeNeedTriggerActionID(id) && m_needTriggerActionID.Count <= 0)
                    {
                        onActionEnd(true);
                    }
                }
                    break;
                case CopyPartConfigData.PassActionType.EnemyOne:
                {
                    if (playerGroup == 2 && removeNeedTriggerActionID(id))
                    {
                        onActionEnd(true);
                    }
                }
                    break;
            }

            // When one id both completes the success set and is a failure id, onActionEnd(false)
            // is still reached, but notiFailed returns because the success already set m_finished.
            if (!finish)
            {
                switch (m_failedActionType)
                {
                    case CopyPartConfigData.PassActionType.AnyAll:
                    {
                        if (removeNeedTriggerFailedActionID(id) && m_needTriggerFailedActionID.Count <= 0)
                        {
                            onActionEnd(false);
                        }
                    }
                        break;
                    case CopyPartConfigData.PassActionType.AnyOne:
                    {
                        if (removeNeedTriggerFailedActionID(id))
                        {
                            onActionEnd(false);
                        }

                    }
                        break;
                    case CopyPartConfigData.PassActionType.FriendAll:
                    {
                        if (playerGroup == 1 && removeNeedTriggerFailedActionID(id) && m_needTriggerFailedActionID.Count <= 0)
                        {
                            onActionEnd(false);
                        }
                    }
                        break;
                    case CopyPartConfigData.PassActionType.FriendOne:
                    {
                        if (playerGroup == 1 && removeNeedTriggerFailedActionID(id))
                        {
                            onActionEnd(false);
                        }
                    }
                        break;
                    case CopyPartConfigData.PassActionType.EnemyAll:
                    {
                        if (playerGroup == 2 && removeNeedTriggerFailedActionID(id) && m_needTriggerFailedActionID.Count <= 0)
                        {
                            onActionEnd(false);
                        }
                    }
                        break;
                    case CopyPartConfigData.PassActionType.EnemyOne:
                    {
                        if (playerGroup == 2 && removeNeedTriggerFailedActionID(id))
                        {
                            onActionEnd(false);
                        }
                    }
                        break;
                }
            }
        }

        /// <summary>
        /// Single exit for both sets. The base notiSuccess and notiFailed report at most once per
        /// part, so any outcome after the first is dropped.
        /// </summary>
        protected virtual void onActionEnd(bool success)
        {
            if (success)
            {
                notiSuccess();
            }
            else
            {
                notiFailed();
            }
        }

    }
}

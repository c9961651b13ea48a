/*
 * Keeps id-keyed registries of action and camera trigger points, along with ordered id lists of
 * pending action triggers (normal, immediate and append queues) and of camera triggers. Every add
 * and remove is idempotent: adding an existing id or removing a missing one returns quietly, and
 * each list keeps insertion order with no duplicates. The action-queue getters copy the live list
 * into a reused buffer, so callers can iterate while the live queue changes, but they return null
 * when the queue is empty. clear empties every registry and queue, while clearAppendTriggers
 * resets only the append queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class SceneTriggerManageHelper
    {
        /// <summary>
        /// Keyed by each trigger point's own id; the first point registered for an id is the one
        /// kept.
        /// </summary>
        private Dictionary<int, SceneActionTriggerPoint> m_actionTriggerMap = null;
        private Dictionary<int, SceneCameraTriggerPoint> m_cameraTriggerMap = null;
        /// <summary>
        /// Ids in insertion order; the Contains checks make each add and remove a linear scan.
        /// </summary>
        private List<int> m_actionTriggerQueue = null;
        /// <summary>
        /// Reused output buffer for getActionTriggerQueueCopy; the same instance is returned on
        /// every call and overwritten by the next one.
        /// </summary>
        private List<int> m_actionTriggerQueueCopy = null;
        private List<int> m_cameraTriggerQueue = null;
        private List<int> m_actionTriggerImmediateQueue = null;
        private List<int> m_actionTriggerImmediateQueueCopy = null;
        private List<int> m_actionTriggerAppendQueue = null;
        private List<int> m_actionTriggerAppendQueueCopy = null;

        public SceneTriggerManageHelper()
        {
            m_actionTriggerMap = new Dictionary<int, SceneActionTriggerPoint>();
            m_cameraTriggerMap = new Dictionary<int, SceneCameraTriggerPoint>();
            m_actionTriggerQueue = new List<int>();
            m_actionTriggerQueueCopy = new List<int>();
            m_cameraTriggerQueue = new List<int>();
            m_actionTriggerImmediateQueue = new List<int>();
            m_actionTriggerImmediateQueueCopy = new List<int>();
            m_actionTriggerAppendQueue = new List<int>();
            m_actionTriggerAppendQueueCopy = new List<int>();
        }

        #region action trigger

        /// <summary>
        /// 添加动作triggerpoint到缓存
        /// </summary>
        /// <param name="trigger"></param>
        public void addActionTriggerToCache(SceneActionTriggerPoint trigger)
        {
            // A second point with the same id is ignored rather than replacing the first; a null
            // trigger fails when its id is read.
            if (m_actionTriggerMap.ContainsKey(trigger.id))
            {
                return;
            }

            m_actionTriggerMap.Add(trigger.id, trigger);
        }

        /// <summary>
        /// 从缓存中移除动作triggerpoint
        /// </summary>
        /// <param name="id"></param>
        public void removeActionTriggerFromCache(int id)
        {
            if (!m_actionTriggerMap.ContainsKey(id))
            {
                return;
            }

            m_actionTriggerMap.Remove(id);
        }

        /// <summary>
        /// 判断缓存中是否已经存在动作trigger
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool containsActionTriggerCache(int id)
        {
            return m_actionTriggerMap.ContainsKey(id);
        }

        /// <summary>
        /// 从缓存中获取动作triggerpoint
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public SceneActionTriggerPoint getActionTriggerFromCache(int id)
        {
            // Returns null for an unknown id, where the indexer alone would throw.
            if (m_actionTriggerMap.ContainsKey(id))
            {
                return m_actionTriggerMap[id];
            }

            return null;
        }

        /// <summary>
        /// 添加动作trigger到队列中
        /// </summary>
        /// <param name="id"></param>
        public void addActionTriggerToQueue(int id)
        {
            if (m_actionTriggerQueue.Contains(id))
            {
                return;
            }

            m_actionTriggerQueue.Add(id);
        }

        /// <summary>
        /// 移除动作trigger从队列中
        /// </summary>
        /// <param name="id"></param>
        public void removeActionTriggerFromQueue(int id)
        {
            if (!m_actionTriggerQueue.Contains(id))
            {
                return;
            }

            m_actionTriggerQueue.Remove(id);
        }

        /// <summary>
        /// 获取动作trigger队列
        /// </summary>
        /// <returns></returns>
        public List<int> getActionTriggerQueueCopy()
        {
            // Returns null, not an empty list, when the queue is empty, so callers must check for
            // null. A list returned earlier is overwritten by the next call, but not by adds or
            // removes on the live queue.
            if(m_actionTriggerQueue.Count>0)
            {
                m_actionTriggerQueueCopy.Clear();
                m_actionTriggerQueueCopy.AddRange(m_actionTriggerQueue);
                return m_actionTriggerQueueCopy;
            }

            return null;
        }

        /// <summary>
        /// 添加动作立即触发
        /// </summary>
        /// <param name="id"></param>
        public void addActionTriggerToImmediateQueue(int id)
        {
            if(m_actionTriggerImmediateQueue.Contains(id))
            {
                return;
            }

            m_actionTriggerImmediateQueue.Add(id);
        }

        /// <summary>
        /// 移除动作立即触发
        /// </summary>
        /// <param name="id"></param>
        public void removeActionTriggerFromImmediateQueue(int id)
        {
            if (!m_actionTriggerImmediateQueue.Contains(id))
            {
                return;
            }

            m_actionTriggerImmediateQueue.Remove(id);
        }

        /// <summary>
        /// 获取立即触发动作队列
        /// </summary>
        /// <returns></returns>
        public List<int> getActionTriggerImmediateQueueCopy()
        {
            // Same reused buffer and null-when-empty behavior as getActionTriggerQueueCopy.
            if (m_actionTriggerImmediateQueue.Count > 0)
            {
                m_actionTriggerImmediateQueueCopy.Clear();
                m_actionTriggerImmediateQueueCopy.AddRange(m_actionTriggerImmediateQueue);
                return m_actionTriggerImmediateQueueCopy;
            }

            return null;
        }

        /// <summary>
        /// 添加待追加动作行为
        /// </summary>
        /// <param name="id"></param>
        public void addActionTriggerToAppend(int id)
        {
            if (m_actionTriggerAppendQueue.Contains(id))
            {
                return;
            }

            m_actionTriggerAppendQueue.Add(id);
        }

        /// <summary>
        /// 移除待追加动作行为
        /// </summary>
        /// <param name="id"></param>
        public void removeActionTriggerFromAppend(int id)
        {
            if (!m_actionTriggerAppendQueue.Contains(id))
            {
                return;
            }

            m_actionTriggerAppendQueue.Remove(id);
        }

        /// <summary>
        /// 获取追加动作行为队列
        /// </summary>
        /// <returns></returns>
        public List<int> getActionTriggerAppendQueueCopy()
        {
            // Same reused buffer and null-when-empty behavior as the other copy getters.
            if (m_actionTriggerAppendQueue.Count > 0)
            {
                m_actionTriggerAppendQueueCopy.Clear();
                m_actionTriggerAppendQueueCopy.AddRange(m_actionTriggerAppendQueue);
                return m_actionTriggerAppendQueueCopy;
            }

            return null;
        }

        #endregion

        #region camera trigger
        /// <summary>
        /// 添加摄像机triggerpoint到缓存
        /// </summary>
        /// <param name="trigger"></param>
        public void addCameraTriggerToCache(SceneCameraTriggerPoint trigger)
        {
            // Same first-wins rule as the action registry.
            if (m_cameraTriggerMap.ContainsKey(trigger.id))
            {
                return;
            }

            m_cameraTriggerMap.Add(trigger.id, trigger);
        }

        /// <summary>
        /// 从缓存中移除摄像机triggerpoint
        /// </summary>
        /// <param name="id"></param>
        public void removeCameraTriggerFromCache(int id)
        {
            if (!m_cameraTriggerMap.ContainsKey(id))
            {
                return;
            }

            m_cameraTriggerMap.Remove(id);
        }

        /// <summary>
        /// 添加摄像机trigger到队列中
        /// </summary>
        /// <param name="id"></param>
        public void addCameraTriggerToQueue(int id)
        {
            if (m_cameraTriggerQueue.Contains(id))
            {
                return;
            }

            m_cameraTriggerQueue.Add(id);
        }

        /// <summary>
        /// 移除摄像机trigger从队列中
        /// </summary>
        /// <param name="id"></param>
        public void removeCameraTriggerFromQueue(int id)
        {
            if (!m_cameraTriggerQueue.Contains(id))
            {
                return;
            }

            m_cameraTriggerQueue.Remove(id);
        }

        #endregion

        /// <summary>
        /// Leaves the registries and the other queues untouched.
        /// </summary>
        public void clearAppendTriggers()
        {
            m_actionTriggerAppendQueue.Clear();
        }

        /// <summary>
        /// The copy buffers are not cleared, so a list returned earlier keeps its old ids; the next
        /// getter call returns null because the live queues are now empty.
        /// </summary>
        public void clear()
        {
            m_actionTriggerMap.Clear();
            m_cameraTriggerMap.Clear();
            m_actionTriggerQueue.Clear();
            m_cameraTriggerQueue.Clear();
            m_actionTriggerImmediateQueue.Clear();
            m_actionTriggerAppendQueue.Clear();
        }
    }
}

/*
 * Runs a frame-driven queue of load jobs. update is called with the frame time and waits out an
 * interval, then either polls a locked job through doLockProcess or dequeues the next job or jobs
 * into doProcess, which subclasses override. A subclass locks the thread while a job is in flight
 * and unlocks it when done, so the queue stalls until then. Jobs carry the runtime id current at
 * their creation; deactive bumps that id, so jobs created earlier fail isRuntimeData and are
 * dropped.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class DynamicThreadData
    {
        public int runtimeId;
        public bool finish;

        public DynamicThreadData(int rId)
        {
            runtimeId = rId;
        }
    }

    public class DynamicProcessThread<T> : IDynamicProcessThread
    {
        protected List<T> m_dataQueue = new List<T>();
        private int m_priority;
        private float m_interval;
        private float m_intervalCounter = 0;
        private bool m_lock = false;
        private int m_runtimeId;
        private bool m_activated;

        private int m_abreastCount = 1;

        public DynamicProcessThread(float interval, int priority = 0, int abreastCount = 1)
        {
            m_interval = interval;
            m_priority = priority;
            m_abreastCount = abreastCount;

            m_runtimeId = 1;
        }

        public void active()
        {
            m_activated = true;
        }

        public void deactive()
        {
            if (m_activated)
            {
                // Bumping the id before clear means any job or load callback still in flight
                // compares unequal in isRuntimeData and is discarded.
                m_runtimeId++;
                m_activated = false;
                clear();
            }
        }

        protected bool isActivated()
        {
            return m_activated;
        }

        protected bool isRuntimeData(DynamicThreadData data)
        {
            // An inactive thread treats every job as stale, so nothing is processed between
            // deactive and active.
            if (m_activated && data != null)
            {
                return m_runtimeId == data.runtimeId;
            }

            return false;
        }

        protected int getRuntimeId()
        {
            return m_runtimeId;
        }

        public int getPriority()
        {
            return m_priority;
        }

        public void addData(T data)
        {
            // Contains uses the item's equality, so adding the same job object twice queues it
            // only once.
            if (!m_dataQueue.Contains(data))
            {
                m_dataQueue.Add(data);
            }
        }

        public bool update(float deltaTime)
        {
            // Example with interval 0.5 and frames of 0.2: the counter runs 0.5, 0.3, 0.1, -0.1,
            // and work happens on the following call, so the gap is the interval plus up to one
            // frame.
            if (m_intervalCounter > 0)
            {
                m_intervalCounter -= deltaTime;
                return false;
            }

            m_intervalCounter = m_interval;

            // While locked, nothing is dequeued; the subclass's doLockProcess decides when to
            // unlock.
            if (m_lock)
            {
                return doLockProcess();
            }

            if (m_dataQueue.Count <= 0)
            {
                return false;
            }

            if (m_abreastCount > 1)
            {
                for (int i = 0; i < m_abreastCount; i++)
                {
                    if (!doProcessNext())
                    {
                        break;
                    }
                }
            }
            else
            {
                doProcessNext();
            }

            return true;
        }

        protected bool doProcessNext()
        {
            if (m_dataQueue.Count > 0)
            {
                T data = m_dataQueue[0];
                m_dataQueue.RemoveAt(0);
                doProcess(data);
                return true;
            }
            return false;
        }

        protected virtual void doProcess(T data)
        {

        }

        protected virtual bool doLockProcess()
        {
            return false;
        }

        protected void lockThread()
        {
            m_lock = true;
        }

        protected void unlockThread()
        {
            m_lock = false;
        }

        public virtual void clear()
        {
            m_dataQueue.Clear();
            unlockThread();
        }
    }
}

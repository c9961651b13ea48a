/*
 * Keeps an ordered list of listeners of type T that can be changed while callers iterate over it.
 * While the manager is locked, adds and removals are queued in pending lists instead of touching
 * m_listeners; getListenersList locks by default. unlockListeners then applies queued removals
 * first and additions second through flush. In sort mode each listener's priority is kept in a
 * map, and insertion keeps the list in ascending priority order. Callers that fetch the list with
 * locking must call unlockListeners afterwards, or queued changes are never applied.
 */
using System.Collections.Generic;
namespace CyviDor
{
    /// <summary>
    /// 监听列表管理
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ListenersManager<T>
    {
        /// <summary>
        /// 是否需要进行优先级排序，只有需要的时候才打开来对后续新增的进行排序
        /// </summary>
        protected bool m_sort;
        /// <summary>
        /// 实际的监听对象列表，会根据优先级进行排序，一个隐患是排序需要销耗性能，因为排序是越靠前处理越快
        /// </summary>
        protected List<T> m_listeners;
        /// <summary>
        /// 用于处理回调处理时删除的监听对象，处理完就删除了
        /// </summary>
        protected List<T> m_deleteAppendList;
        /// <summary>
        /// 用于处理回调处理时新增的监听对象
        /// </summary>
        protected List<T> m_addAppendList;
        /// <summary>
        /// 各个监听对象的优先级Map
        /// </summary>
        protected Dictionary<T, int> m_priorityMap;
        /// <summary>
        /// 用于处理回调处理时重新需要排序的监听对象,主要是处理回调预计可能改变新增监听对象的优先级而导致需要在停止处理后重新排序
        /// </summary>
        protected List<T> m_resortList;
        /// <summary>
        /// 是否已经是处理监听回调的状态,一旦处理监听回调的状态时全部都是push到列表，等处理完再进行清理和增加处理
        /// </summary>
        protected bool m_locked;

        /// <summary>
        /// The priority map and resort list exist only when sort is true. Other members check
        /// m_sort, or check the map for null, before touching them.
        /// </summary>
        public ListenersManager(bool sort = false)
        {
            m_sort = sort;
            m_listeners = new List<T>();
            m_deleteAppendList = new List<T>();
            m_addAppendList = new List<T>();
            if (m_sort)
            {
                m_priorityMap = new Dictionary<T, int>();
                m_resortList = new List<T>();
            }
        }

        /// <summary>
        /// 新增监听
        /// </summary>
        /// <param name="listener"></param>
        /// <param name="priority"></param>
        /// <returns></returns>
        public bool addListenerObject(T listener, int priority = 0)
        {
            // The priority is stored before the lock check. Re-adding an existing listener
            // therefore updates its stored value even when the call returns false.
            // removeListenerObject never removes this entry; only removeAllListenerObject clears
            // the map.
            if (m_sort)
            {
                int _pri = 0;
                if (!m_priorityMap.TryGetValue(listener, out _pri))
                {
                    m_priorityMap.Add(listener, priority);
                }
                else
                {
                    m_priorityMap[listener] = priority;
                }
            }

            if (!m_locked)
            {
                if (!m_listeners.Contains(listener))
                {
                    addListenerToList(m_listeners, listener, m_sort);
                    return true;
                }
            }
            else
            {
                // While locked, a new listener is queued once and reported as added. A listener
                // already in the list but queued for deletion has that deletion cancelled and, in
                // sort mode, is queued for resorting; the call still returns false in that case.
                if (!m_listeners.Contains(listener))
                {
                    if (!m_addAppendList.Contains(listener))
                    {
                        m_addAppendList.Add(listener);
                        return true;
                    }
                }
                else
                {
                    if (m_deleteAppendList.Contains(listener))
                    {
                        m_deleteAppendList.Remove(listener);

                        if (m_sort)
                        {
                            addListenerToList(m_resortList, listener, false);
                        }
                    }
                }
            }

            // False means nothing was added or queued, for example a duplicate listener while
            // unlocked.
            return false;
        }

        /// <summary>
        /// 删除监听
        /// </summary>
        /// <param name="listener"></param>
        public void removeListenerObject(T listener)
        {
            // Unlocked removal takes effect immediately and also drops the listener from any
            // pending add list and, in sort mode, from the resort list.
            if (!m_locked)
            {
                if (m_listeners.Contains(listener))
                {
                    m_listeners.Remove(listener);
                }

                if (m_addAppendList.Contains(listener))
                {
                    m_addAppendList.Remove(listener);
                }

                if (m_sort)
                {
                    removeListenerFromList(m_resortList, listener);
                }
            }
            else
            {
                // While locked, any pending add is cancelled and the removal is queued once.
                // Queuing a listener that is not in m_listeners does no harm, because List.Remove
                // in flush ignores missing items.
                m_addAppendList.Remove(listener);
                if (!m_deleteAppendList.Contains(listener))
                {
                    m_deleteAppendList.Add(listener);
                }
            }
        }

        /// <summary>
        /// 删除全部的监听
        /// </summary>
        public void removeAllListenerObject()
        {
            // Clears every list at once whatever the lock state, and leaves m_locked unchanged.
            m_listeners.Clear();
            m_deleteAppendList.Clear();
            m_addAppendList.Clear();

            if (m_sort)
            {
                m_priorityMap.Clear();
                m_resortList.Clear();
            }
        }

        /// <summary>
        /// 获取监听列表
        /// </summary>
        /// <param name="needLock"></param>
        /// <returns></returns>
        public List<T> getListenersList(bool needLock = true)
        {
            // Returns the live list, not a copy. With needLock set, the caller must call
            // unlockListeners after iterating so that queued changes are applied.
            if (needLock)
            {
                lockListeners();
            }

            return m_listeners;
        }

        public List<T> getListenersListFast(bool needLock = true)
        {
            return getListenersList(needLock);
        }

        /// <summary>
        /// 将不在m_listeners，但在m_deleteAppendList和m_addAppendList的监听对象进行相应的增加或删除，
        /// 和重新对排好序的进行resort
        /// </summary>
        protected void flush()
        {
            // Removals are applied before additions. A listener that was removed and then re-added
            // while locked sits in both queues and therefore ends up present.
            if (m_deleteAppendList.Count > 0)
            {
                int _num = m_deleteAppendList.Count;
                for (int i = 0; i < _num; ++i)
                {
                    m_listeners.Remove(m_deleteAppendList[i]);
                }
                m_deleteAppendList.Clear();
            }

            if (m_addAppendList.Count > 0)
            {
                int _num = m_addAppendList.Count;
                for (int i = 0; i < _num; ++i)
                {
                    // Additions go through addListenerToList, so in sort mode each one is placed
                    // by its current priority and duplicates are skipped.
                    addListenerToList(m_listeners, m_addAppendList[i], m_sort);
                }
                m_addAppendList.Clear();
            }

            if (m_sort)
            {
                if (m_resortList.Count > 0)
                {
                    int _num = m_resortList.Count;
                    for (int i = 0; i < _num; ++i)
                    {
                        sortListenerInList(m_resortList, m_resortList[i]);
                    }
                    m_resortList.Clear();
                }
            }
        }

        /// <summary>
        /// Returns 0 when sorting is off (no map exists) or when the listener has no stored
        /// priority.
        /// </summary>
        protected int getListenerPriority(T listener)
        {
            if (null == m_priorityMap)
            {
                return 0;
            }

            int _pri = 0;
            if (m_priorityMap.TryGetValue(listener, out _pri))
            {
                return _pri;
            }

            return 0;
        }

        /// <summary>
        /// Inserts before the first element with a strictly greater priority, so the list stays
        /// ascending and a newcomer goes after any existing equals. For example, with priorities
        /// [0, 2, 5], adding priority 2 inserts at index 2, giving [0, 2, 2, 5]. A listener that is
        /// already present is left untouched.
        /// </summary>
        protected void addListenerToList(List<T> list, T listener, bool bSort)
        {
            if (list.Count <= 0)
            {
                list.Add(listener);
            }
            else
            {
                if (list.IndexOf(listener) != -1)
                {
                    return;
                }

                if (!bSort)
                {
                    list.Add(listener);
                }
                else
                {
                    int _pri = getListenerPriority(listener);
                    int _cpri = 0;

                    int _num = list.Count;
                    for (int i = 0; i < _num; ++i)
                    {
                        _cpri = getListenerPriority(list[i]);
                        if (_pri < _cpri)
                        {
                            list.Insert(i, listener);
                            return;
                        }
                    }
                    list.Add(listener);
                }
            }
        }

        protected void removeListenerFromList(List<T> list, T listener)
        {
            int index = list.IndexOf(listener);
            if (index != -1)
            {
                list.RemoveAt(index);
            }
        }

        /// <summary>
        /// Counts how far the listener's index could step left past higher-priority neighbours. It
        /// tries right steps past lower-priority neighbours only when no left step was possible.
        /// For example, with priorities [1, 3, 2] and the priority-2 listener at index 2, the index
        /// steps once to 1 and then stops at the 1.
        /// </summary>
        protected void sortListenerInList(List<T> list, T listener)
        {
            int pri = getListenerPriority(listener);
            int index = list.IndexOf(listener);
            if (index == -1)
            {
                return;
            }

            int _cnt = 0;

            //尝试右往左移动
            int rnidx = index;
            while (sortListenerInListR2L(list, listener, pri, ref rnidx))
            {
                ++_cnt;
            }

            //如果右往左移动失败，再尝试左往右移动
            if (_cnt <= 0)
            {
                int lnidx = index;
                while (sortListenerInListL2R(list, listener, pri, ref lnidx))
                {
                }
            }
        }

        /// <summary>
        /// Moves the ref index one step left when the left neighbour has a greater priority. It
        /// returns false at the first slot, or when the neighbour is not greater, which ends the
        /// caller's loop.
        /// </summary>
        protected bool sortListenerInListR2L(List<T> list, T listener, int priority, ref int index)
        {
            if (index <= 0)
            {
                return false;
            }

            int lp = getListenerPriority(list[index - 1]);
            if (lp > priority)
            {
                index = index - 1;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Mirror of the left step: advances the ref index while the right neighbour has a smaller
        /// priority, and stops at the last slot.
        /// </summary>
        protected bool sortListenerInListL2R(List<T> list, T listener, int priority, ref int index)
        {
            if (index >= (list.Count - 1))
            {
                return false;
            }

            int rp = getListenerPriority(list[index + 1]);
            if (rp < priority)
            {
                index = index + 1;
                return true;
            }

            return false;
        }


        /// <summary>
        /// 锁住监听列表，不允许数据在通知过程中出现变化
        /// </summary>
        /// <returns></returns>
        public void lockListeners() 
        {
            m_locked = true;
        }
        /// <summary>
        /// 打开监听列表，出现变化的数据做统一的更改处理
        /// </summary>
        /// <returns></returns>
        public void unlockListeners() 
        {
            // An early return when not locked means flush runs only after a lock, so repeated
            // unlock calls do nothing.
            if (!m_locked)
            {
                return;
            }
            m_locked = false;

            flush();
        }
    }
}

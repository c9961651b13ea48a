/*
 * Records key events into an insertion-ordered list and a code-to-entry map, and mirrors each
 * code's latest down or up state in two bitmasks. addActivityKeyStateBy takes an entry from the
 * free list or creates one, stamps it with a fresh order number and zero keep time, appends it,
 * and updates the masks; setActivityKeyState changes an existing entry's state in place.
 * updateKeyStateObjectsKeepTime ages every entry, and removeStateObjectBeyondTime frees entries
 * past a limit. Queries read the masks for quick checks, the map for per-code lookups, and the
 * list tail for combo matching in ifMatchKeys.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using CyviDor;

namespace CyviDor
{
	/// <summary>
	/// Keeps a time-ordered history of key states, at most one live entry per key code, plus
	/// bitmasks of currently pressed and released codes. Entries are pooled and reused, never
	/// discarded.
	/// </summary>
	public class ActivityKeyStateObjectManager : IActivityKeyStateObjectManager
	{
		/// <summary>
		/// Oldest event first. It can hold several entries for one code, because a newer event for
		/// that code only unmaps the older entry and leaves it in the list.
		/// </summary>
		protected List<ActivityKeyStateObject> m_stateObjectArray;
		/// <summary>
		/// Maps each code to its most recent entry; older entries for the same code remain only in
		/// the list.
		/// </summary>
		protected Dictionary<int, ActivityKeyStateObject> m_stateObjectMap;
		/// <summary>
		/// Used as a stack: getFreeKeyStateObject takes the last freed entry first.
		/// </summary>
		protected List<ActivityKeyStateObject> m_freeStateObjectList;
		/// <summary>
		/// Key codes are bit flags; each mask holds the OR of codes whose latest state is down or
		/// up.
		/// </summary>
		protected int m_pressedKeyCodes;
		protected int m_releasedKeyCodes;
		/// <summary>
		/// Eviction only removes released entries, so when none are released nothing is evicted and
		/// the list grows past this size.
		/// </summary>
		protected int m_poolCapacity;
		/// <summary>
		/// Increases on every added key event, giving each entry an order number for
		/// compareTwoKeyStateObjectDeep.
		/// </summary>
		protected int m_keyDeepCount;
				
		public ActivityKeyStateObjectManager()
		{
			this.m_pressedKeyCodes = 0;
			this.m_releasedKeyCodes = 0;
			this.m_poolCapacity = 10;
			this.m_keyDeepCount = 0;
			
			m_stateObjectMap = new Dictionary<int, ActivityKeyStateObject>();
			m_stateObjectArray = new List<ActivityKeyStateObject>();
			m_freeStateObjectList = new List<ActivityKeyStateObject>();
		}
		
		public int getUserKeyDownCodes()
		{
			return this.m_pressedKeyCodes;
		}
		
		public int getUserKeyUpCodes()
		{
			return this.m_releasedKeyCodes;
		}

        private void removeObjectFromVector(List<ActivityKeyStateObject> stateArray, ActivityKeyStateObject pObj)
		{
            stateArray.Remove(pObj);
		}

        private void removeObjectFromList(List<ActivityKeyStateObject> stateList, ActivityKeyStateObject pObj)
		{
            stateList.Remove(pObj);
		}
		
		/// <summary>
		/// When the free list is empty, a new entry is made; pooled entries are not otherwise
		/// created ahead of time.
		/// </summary>
		private ActivityKeyStateObject getFreeKeyStateObject()
		{
			ActivityKeyStateObject temp = null;
			if(m_freeStateObjectList.Count == 0)
			{
				temp = new ActivityKeyStateObject(0);
			}else {
                temp = m_freeStateObjectList[m_freeStateObjectList.Count - 1];
                m_freeStateObjectList.RemoveAt(m_freeStateObjectList.Count-1);
			}
			return temp;
		}

		/// <summary>
		/// Clears the code from both masks so a freed key reads as neither pressed nor released.
		/// </summary>
		private void cancelCodeState(int keyCode)
		{
			m_releasedKeyCodes &= ~keyCode;
			m_pressedKeyCodes &= ~keyCode;
		}

		/// <summary>
		/// Down and up are exclusive per code: setting one clears the other. Other states leave
		/// both masks untouched.
		/// </summary>
		private void setCodeState(int keyCode, int state)
		{
			if(state == (int)ActivityState.AS_DOWM)
			{
				m_releasedKeyCodes &= ~keyCode;
				m_pressedKeyCodes |= keyCode;
			}
			else if(state == (int)ActivityState.AS_UP)
			{
				m_pressedKeyCodes &= ~keyCode;
				m_releasedKeyCodes |= keyCode;
			}
		}
		
		/// <summary>
		/// Returns the entry to the free list and resets it; the free list never holds duplicates.
		/// </summary>
		private void freeKeyStateObject(ActivityKeyStateObject pStateObject)
		{
			// The code is read first because the entry is reset below and the mask bits must still
			// be cleared for this code.
			int keyCode = pStateObject.getKeyCode();
			removeObjectFromVector(m_stateObjectArray, pStateObject);
			m_stateObjectMap.Remove(keyCode);
            if (!m_freeStateObjectList.Contains(pStateObject))
            {
                m_freeStateObjectList.Add(pStateObject);
            }
			pStateObject.setKeyState((int)ActivityState.AS_DEFAULT); 
			cancelCodeState(keyCode);
		}
		
		/**
		 * 基于代码逻辑的一种检查
		 * @param pStateObject
		 */
		private void freeKeyStateObjectWithCheck(ActivityKeyStateObject pStateObject)
		{
            // The entry is freed in full only when the map still points at it. An older entry that
            // a newer event for the same code has replaced is only taken out of the list and
            // pooled, so the newer entry's map slot and mask bits stay intact.
            if (m_stateObjectMap.ContainsKey(pStateObject.getKeyCode()) && m_stateObjectMap[pStateObject.getKeyCode()] == pStateObject)
            {
				ActivityKeyStateObject temp = m_stateObjectMap[pStateObject.getKeyCode()];
				if(pStateObject != null) {
					freeKeyStateObject(temp);
				}
			}else {
				removeObjectFromVector(m_stateObjectArray, pStateObject);
                if (!m_freeStateObjectList.Contains(pStateObject))
                {
                    m_freeStateObjectList.Add(pStateObject);
                }
				pStateObject.setKeyState((int)ActivityState.AS_DEFAULT);
			}
		}

        /**
         * 从池底部弹出一个抬起状态的keystateObject对象。
         */
        private void popBottomActivityKeyReleasedStateObject()
        {
            // Scans from the oldest entry and frees only the first released one; e.g. [A down, B
            // up, C up] frees B and keeps C.
            if (m_stateObjectArray.Count != 0)
            {
                for (int n = m_stateObjectArray.Count, i = 0; i < n; i++)
                {
                    ActivityKeyStateObject pTempStateObject = m_stateObjectArray[i];
                    if (pTempStateObject.getKeyState() == (int)ActivityState.AS_UP)
                    {
                        freeKeyStateObjectWithCheck(pTempStateObject);
                        break;
                    }
                }
            }
        }
        /**
         * 清除所有持续超过指定时间的key状态历史记录。
         */
        public void removeStateObjectBeyondTime(double time, int state = (int)ActivityState.AS_MAX)
        {
            ActivityKeyStateObject stateObject = null;
            int n = m_stateObjectArray.Count;

            // Walks backwards so that entries removed during the loop do not shift the ones still
            // to be visited.
            for (int i = n - 1; i >= 0; i--)
            {
                stateObject = m_stateObjectArray[i];
                // The default AS_MAX matches every state, so the call then frees any entry whose
                // keep time is at least the limit.
                if (state == (int)ActivityState.AS_MAX || stateObject.getKeyState() == state)
                    {
                    if (stateObject.getKeepTime() >= time)
                    {
                        freeKeyStateObjectWithCheck(stateObject);
                    }
                }
            }
        }
        /**
         * 更新所有keyStateObject的持续时间，以保证在键盘按下时，该持续时间仍然在更新。
         */
        public void updateKeyStateObjectsKeepTime(double fDeltaTime)
        {
            // Released entries age too, which lets removeStateObjectBeyondTime expire them by
            // time.
            for (int i = 0; i < m_stateObjectArray.Count; i++)
            {
                ActivityKeyStateObject pTemp = m_stateObjectArray[i];
                pTemp.addDeltaKeepTime(fDeltaTime);
            }
        }

        /*
         * 从我们缓存池中增加一个状态的key事件。
         */
        public void addActivityKeyStateBy(int keyCode, int state , float dir)
        {
			ActivityKeyStateObject pTempStateObject = null;
            // The previous entry for this code loses its map slot and mask bits but stays in the
            // list as history; it is not reused for the new event.
            if (m_stateObjectMap.ContainsKey(keyCode))
            {
				pTempStateObject = m_stateObjectMap[keyCode];
				cancelCodeState(keyCode);
				m_stateObjectMap.Remove(keyCode);
			}
			
			// Capacity is checked before adding, so with capacity 10 the eleventh event evicts the
			// oldest released entry first.
			if(m_stateObjectArray.Count >= m_poolCapacity) {
				popBottomActivityKeyReleasedStateObject();
			}
			
			pTempStateObject = getFreeKeyStateObject();
			
			m_stateObjectMap[keyCode] = pTempStateObject;
			m_stateObjectArray.Add(pTempStateObject);
			
			// Pre-increment, so the first event gets order 1 and later events always get higher
			// numbers.
			pTempStateObject.setKeyDeep(++m_keyDeepCount);
			pTempStateObject.setKeyCode(keyCode);
			pTempStateObject.setKeepTime(0);
			// -1 means no key-down time is recorded yet; in ifMatchKeys a pattern limit of 0 or
			// more is never below -1, so such an entry passes that check.
			pTempStateObject.setKeyDownKeepTime(-1);
			pTempStateObject.setKeyState(state);
            pTempStateObject.setKeyDirection(dir);

			setCodeState(keyCode, state);
        }
        /*
         * 判断当前这个key有没有按下，如果存在则修改对应keyCode的key的状态为新状态
         */
        public bool setActivityKeyState(int keyCode, int state)
        {
            // Updates the state in place, keeping the entry's order number and keep time; returns
            // false when the code has no mapped entry.
            if (m_stateObjectMap.ContainsKey(keyCode))
            {
				ActivityKeyStateObject pTempStateObject = m_stateObjectMap[keyCode];
				if(pTempStateObject != null) {
					pTempStateObject.setKeyState(state);
					
					setCodeState(keyCode, state);
					return true;
				}
			}
			return false;
        }
        /*
         * 取消指定的key事件,整个过程会销毁我们的对象.
         */
        public bool removeActivityKeyState(int keyCode)
        {
            if (m_stateObjectMap.ContainsKey(keyCode))
            {
				ActivityKeyStateObject pTempStateObject = m_stateObjectMap[keyCode];
				if(pTempStateObject != null) {
					freeKeyStateObject(pTempStateObject);
					return true;
				}
			}
			return false;
        }
        /*
         * 获取我们当前的key 事件数目.
         */
        public int getActivityKeyStateObjectCount()
        {
            return m_stateObjectArray.Count;
        }
        /*
         * 根据索引获取我们的key事件对象.
         */
        public ActivityKeyStateObject getActivityKeyStateObjectByIndex(int index)
        {
            // An out-of-range index returns null instead of throwing.
            if (index < 0 || index >= m_stateObjectArray.Count)
                return null;
            return m_stateObjectArray[index];
        }
        /*
         * 判断当前是否有指定的key按下了.
         */
        public bool isKeyPressed(int keyCode, bool justRightNow = false)
        {
            // keyCode may combine several bits; the result is true if any of them is pressed, e.g.
            // mask 0b0101 with keyCode 0b0110 gives true.
            bool result = !(0 == (m_pressedKeyCodes & keyCode));
            if (!justRightNow)
            {
                return result;
            }
            // With justRightNow, a pressed key counts only while its entry's keep time is still
            // exactly 0, that is, before any delta has been added since the event. With no mapped
            // entry, the mask result stands.
            if (result && justRightNow)
            {
                ActivityKeyStateObject pStateObject = getKeyStateObjectByCode(keyCode);
                if (pStateObject != null)
                {
                    if (pStateObject.getKeepTime() == 0.0f)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            return result;
        }
        /*
         * 判断当前是否有指定的key抬起了.
         */
        public bool isKeyReleased(int keyCode, bool justRightNow = false)
        {
            bool result = !(0 == (m_releasedKeyCodes & keyCode));
            if (!justRightNow)
            {
                return result;
            }
            if (result && justRightNow)
            {
                // Here the test reads getKeyDownKeepTime, so the result stays true only when that
                // value is exactly 0.
                ActivityKeyStateObject pStateObject = getKeyStateObjectByCode(keyCode);
                if (pStateObject != null)
                {
                    if (pStateObject.getKeyDownKeepTime() == 0.0f)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            return result;
        }
        /*
         * 获取指定key的对象
         */
        public ActivityKeyStateObject getKeyStateObjectByCode(int keyCode)
        {
            if (m_stateObjectMap.ContainsKey(keyCode))
            {
                return m_stateObjectMap[keyCode];
            }
            return null;
        }
        /*
         * 比较两个key,判断哪一个先发生
         */
        public int compareTwoKeyStateObjectDeep(int keyCodeA, int keyCodeB)
        {
            // A missing A returns -1 even when B is also missing. With both present, a tie or a
            // later A returns 1; e.g. A at order 7 and B at order 5 gives 1.
            ActivityKeyStateObject pStateObjectA = getKeyStateObjectByCode(keyCodeA);
            if (pStateObjectA == null)
            {
                return -1;
            }

            ActivityKeyStateObject pStateObjectB = getKeyStateObjectByCode(keyCodeB);
            if (pStateObjectB == null)
            {
                return 1;
            }

            if (pStateObjectA.getKeyDeep() >= pStateObjectB.getKeyDeep())
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
        /*
         * 判断我们所给定的按键是否已经存在.
         * @param keyStateObjects 是历史顺序
         */
        public bool ifMatchKeys(List<ActivityKeyStateObject> keyStateObjects)
        {
            // Aligns the pattern's last element with the newest history entry and walks backwards;
            // e.g. a two-key pattern is checked against the last two events only.
            int keyCount = keyStateObjects.Count;
            if (keyCount > m_stateObjectArray.Count)
            {
                return false;
            }
            if (keyCount <= 0)
            {
                return false;
            }
            for (int i = 0; i < keyCount; i++)
            {
                ActivityKeyStateObject temp1 = keyStateObjects[keyCount - 1 - i];
                ActivityKeyStateObject temp2 = m_stateObjectArray[m_stateObjectArray.Count - 1 - i];

                // A pattern state of AS_MAX matches any stored state; the key code must always
                // match.
                if (temp1.getKeyCode() != temp2.getKeyCode() || ( temp1.getKeyState() != (int)ActivityState.AS_MAX && temp1.getKeyState() != temp2.getKeyState()))
                {
                    return false;
                }

                // A pattern key-down time of 0 or more is an upper bound: pattern 0.3 against a
                // stored 0.5 fails, while a negative pattern value skips the check.
                if (temp1.getKeyDownKeepTime() >= 0 && temp1.getKeyDownKeepTime() < temp2.getKeyDownKeepTime())
                {
                    return false;
                }
            }

            return true;
        }
        /*
         * 重置我们的数组.
         */
        public void reset()
        {
            // Copies first because freeKeyStateObject removes from the array being iterated.
            List<ActivityKeyStateObject> snapshot = new List<ActivityKeyStateObject>();
            for (int i = 0; i < m_stateObjectArray.Count; i++)
            {
				snapshot.Add(m_stateObjectArray[i]);
            }

            for (int i = 0; i < snapshot.Count; i++)
            {
                freeKeyStateObject(snapshot[i]);
            }
        }


        /*
         * 获取我们所有正在使用的列表。
         */
        public List<ActivityKeyStateObject> getStateObjectArray()
        {
            // Returns the live list itself, so a caller that changes it also changes the manager's
            // history.
            return m_stateObjectArray;
        }
		/*
		 * 是否有保持按下的key
		 */
		public bool existKeyPressedState()
		{
			// Nonzero means at least one code's latest recorded state is down.
			return !(m_pressedKeyCodes == 0);
		}
	}
}

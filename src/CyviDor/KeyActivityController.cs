/*
 * Coordinates a set of state controllers keyed by state ID and feeds them buffered key input once
 * per frame. syncKeyDownEvent records new key presses in the key-state manager and raises a flag.
 * update then activates the default controller, ages and trims key records, and dispatches key
 * events to key-capable controllers if enabled. It then updates every state controller and finally
 * runs the late key handlers. Registration gives each controller this coordinator, the shared
 * visual controller, the data mediator and the key index. The mark methods track at most one
 * currently active controller.
 */
using System.Collections.Generic;

using CyviDor;

namespace CyviDor
{
	public class KeyActivityController : IActivityController
	{
		/// <summary>
		/// m_stateControllerList keeps registration order. m_aStateControllerLists is an array copy
		/// of it, rebuilt in update only when m_bStateControlerChange is set.
		/// </summary>
		public List<IActivityStateController> m_stateControllerList;
		public List<IActivityStateController> m_usefulStateControllerList;
		protected IActivityStateController[] m_aStateControllerLists;
		
		/// <summary>
		/// Starts true so the first update builds the array copy.
		/// </summary>
		protected bool m_bStateControlerChange;

        /// <summary>
        /// Key-capable controllers are placed in these lists at registration, according to their
        /// canProcessKeyState and canProcessKeyStateLately answers at that time.
        /// </summary>
        public List<IActivityKeyControlAbility> m_keyStateControllerList;

        public List<IActivityKeyControlAbility> m_keyStateLateControllerList;

        /// <summary>
        /// Holds one controller per state ID; registering a second controller with the same ID
        /// replaces the first.
        /// </summary>
        public Dictionary<uint, IActivityStateController> m_stateControllerMap;

        public IActivityVisualController m_activityVisualController;

        public IActivityDataMediator m_activityDataMediator;

        public ActivityKeyStateObjectManager m_activityKeyStateObjectManger;

        public bool m_newKeyEventHappened;

        /// <summary>
        /// Key records created by syncKeyDownEvent since the last update; update resets their keep
        /// time and empties the list.
        /// </summary>
        public List<ActivityKeyStateObject> m_newKeyStateObjectArray;

        public IActivityStateController m_defaultStateController;

		public IActivityStateController m_currentActiveStateController;

		/// <summary>
		/// Starts false, so key events are not dispatched until enable() is called.
		/// </summary>
		protected bool m_enable;

        protected int m_keyIndex;
        

		public KeyActivityController()
		{
            m_activityKeyStateObjectManger = new ActivityKeyStateObjectManager();
            m_newKeyEventHappened = false;
            m_stateControllerList = new List<IActivityStateController>();
			m_usefulStateControllerList = new List<IActivityStateController>();
            m_keyStateControllerList = new List<IActivityKeyControlAbility>();
            m_keyStateLateControllerList = new List<IActivityKeyControlAbility>();
            m_stateControllerMap = new Dictionary<uint, IActivityStateController>();
            m_newKeyStateObjectArray = new List<ActivityKeyStateObject>();
            m_activityVisualController = null;
            m_activityDataMediator = null;
            m_defaultStateController = null;
			m_currentActiveStateController = null;
	
			m_bStateControlerChange = true;
		}

        /// <summary>
        /// Returns early when the value is unchanged. Otherwise it pushes the new index to every
        /// registered controller. Controllers registered later receive it during registration, and
        /// unregistering resets a controller's index to 0.
        /// </summary>
        public void setKeyIndex(int value)
        {
            if( m_keyIndex == value)
                return;
            
            m_keyIndex = value;
            foreach(IActivityStateController state in m_stateControllerMap.Values)
                state.setKeyIndex(m_keyIndex);
        }

        public virtual void notifyKeyDirectly()
        {
        }

        public virtual void resetKeyState()
        {
            m_activityKeyStateObjectManger.reset();
        }

        public virtual int getUserKeyDownCodes()
        {
            return m_activityKeyStateObjectManger.getUserKeyDownCodes();
        }

        public int getUserKeyUpCodes()
        {
            return m_activityKeyStateObjectManger.getUserKeyUpCodes();
        }


        /// <summary>
        /// List.Remove removes the first matching entry and does nothing if the entry is absent;
        /// the other two helpers behave the same way.
        /// </summary>
        private void removeKeyStateObjectFromVector(List<ActivityKeyStateObject> stateList, ActivityKeyStateObject pObj)
		{
            stateList.Remove(pObj);
		}

        private void removeStateControllerObjectFromList(List<IActivityStateController> stateList, IActivityStateController pObj)
		{
            stateList.Remove(pObj);
		}

        private void removeKeyStateControllerObjectFromList(List<IActivityKeyControlAbility> stateList, IActivityKeyControlAbility pObj)
		{
            stateList.Remove(pObj);
		}

        /// <summary>
        /// Pushes the given visual controller to every controller in the map; assignDataGetter does
        /// the same for the data mediator.
        /// </summary>
        private void assignVisualController(IActivityVisualController pVisualController)
		{
            foreach(IActivityStateController state in m_stateControllerMap.Values)
            {
                state.setActivityVisualController(pVisualController);
            }
		}
		
		private void assignDataGetter(IActivityDataMediator pDateGetter)
		{
            foreach (IActivityStateController state in m_stateControllerMap.Values)
            {
                state.setActivityDataMediator(pDateGetter);
            }
		}
		
		
		/// <summary>
		/// The default controller is activated on every update, and its result is ignored. A
		/// previous default stays registered unless it shares the new one's state ID.
		/// </summary>
		public virtual void setDefaultActivityStateController(IActivityStateController pController)
		{
			m_defaultStateController = pController;
			
			registerActivityStateController(m_defaultStateController);
		}

		//
		//  激活状态控制器时，会先取消当前已经激活的状态控制器，然后激活该状态控制器，取代之前的状态
		//	此方法会在激活状态控制器是马上设置要激活的那个控制器
		//
		
		public void markActiveStateController(IActivityStateController controller)
		{
			// Marking the controller that is already current does not deactivate it.
			if(m_currentActiveStateController != null && m_currentActiveStateController != controller) {
				m_currentActiveStateController.deactiveImmediately();
			}
			
			m_currentActiveStateController = controller;
		}

		/// <summary>
		/// Clears the current active controller whichever controller is passed in.
		/// </summary>
		public void markDeactiveStateController(IActivityStateController controller)
		{
			m_currentActiveStateController = null;
		}
		
		/// <summary>
		/// Unlike cleanCurrentActveStateController, this also tells the current controller to
		/// deactivate before forgetting it.
		/// </summary>
		public void deactiveCurrentActveStateController()
		{
			if(m_currentActiveStateController != null) {
				m_currentActiveStateController.deactiveImmediately();
			}
			m_currentActiveStateController = null;
		}
		
		public void cleanCurrentActveStateController()
		{
			m_currentActiveStateController = null;
		}

		/// <summary>
		/// Returns false for an unknown ID or a null entry; otherwise returns the controller's own
		/// activation result.
		/// </summary>
		public bool activeStateImmediately(uint nStateID, BaseParamsObject param = null)
		{
            if(!m_stateControllerMap.ContainsKey(nStateID))
            {
				return false;
			}
            IActivityStateController pController = m_stateControllerMap[nStateID];
			if(pController != null) {
				return pController.activeImmediately(param);
			}
			return false;
		}

		public void deactiveStateImmediately(uint nStateID, BaseParamsObject param = null)
		{
            if (!m_stateControllerMap.ContainsKey(nStateID))
            {
                return;
            }
            IActivityStateController pController = m_stateControllerMap[nStateID];
            if (pController != null)
            {
                pController.deactiveImmediately(param);
            }	
		}

        public void registerActivityStateController(IActivityStateController pController)
		{
            // An existing controller with the same ID is fully unregistered first, which detaches
            // its links and removes it from every list.
            if (m_stateControllerMap.ContainsKey(pController.getStateID()))
            {
                unregisterActivityStateController(m_stateControllerMap[pController.getStateID()]);
            }

			m_stateControllerMap[pController.getStateID()] = pController;

			pController.setActivityVisualController(this.m_activityVisualController);
			pController.setActivityDataMediator(this.m_activityDataMediator);

			if(pController is IActivityKeyControlAbility)
			{
				if(pController.canProcessKeyState())
				{
					IActivityKeyControlAbility pKeyController = (IActivityKeyControlAbility)pController;
					m_keyStateControllerList.Add(pKeyController);
				}
                if (pController.canProcessKeyStateLately())
				{
					IActivityKeyControlAbility pLateKeyController = (IActivityKeyControlAbility)pController;
					m_keyStateLateControllerList.Add(pLateKeyController);
                }
			}

			m_stateControllerList.Add(pController);
			
			m_bStateControlerChange = true;
			
			// The controller is linked to this coordinator and given the key index only after it
			// is in the map and lists.
			pController.setActivityController(this);

			pController.setKeyIndex(m_keyIndex);
		}

		public void unregisterActivityStateController(IActivityStateController pController)
		{
			if(!m_stateControllerMap.ContainsKey(pController.getStateID())) {
				return;
			}
            IActivityStateController pTempStateController = m_stateControllerMap[pController.getStateID()];
            // Removal only happens when the map entry is this exact instance; a different
            // controller holding the same ID is left in place.
            if (pTempStateController != null && pTempStateController == pController)
			{
                m_stateControllerMap.Remove(pController.getStateID());
				
                if (pController is IActivityKeyControlAbility)
				{
					if(pController.canProcessKeyState()) {
						IActivityKeyControlAbility pKeyController = (IActivityKeyControlAbility)pController;
						removeKeyStateControllerObjectFromList(m_keyStateControllerList,pKeyController);
					}

                    if (pController.canProcessKeyStateLately()) {
						IActivityKeyControlAbility pLateKeyController = (IActivityKeyControlAbility)pController;
						removeKeyStateControllerObjectFromList(m_keyStateLateControllerList,pLateKeyController);
					}
				}

                removeStateControllerObjectFromList(m_stateControllerList, pController);
				
				m_bStateControlerChange = true;
				
				pController.setActivityVisualController(null);
				pController.setActivityDataMediator(null);
				pController.setActivityController(null);

				pController.setKeyIndex(0);
			}
		}

		public void setActivityVisualController(IActivityVisualController pVisualController)
		{
			// Assigning the same reference again does nothing. A new one is pushed to all
			// registered controllers, and later registrations pick it up when they register.
			// setActivityDataMediator follows the same rule.
			if(m_activityVisualController == pVisualController)
			{
				return;
			}
			
			m_activityVisualController = pVisualController;
			
			assignVisualController(m_activityVisualController);
		}

		public void setActivityDataMediator(IActivityDataMediator pDataGatter)
		{
			if(m_activityDataMediator == pDataGatter)
			{ 
				return;
			}
			
			m_activityDataMediator = pDataGatter;
			
			assignDataGetter(m_activityDataMediator);
		}


		public void enable()
		{
			m_enable = true;
		}
	
		public void disable()
		{
			m_enable = false;
		}

        public virtual void update(float fDeltaTime)
        {
            if (m_defaultStateController != null)
            {
                m_defaultStateController.activeImmediately();
            }

            // Keep times are advanced before new keys are handled, so the reset below stops a key
            // pressed this frame from counting the elapsed time.
            m_activityKeyStateObjectManger.updateKeyStateObjectsKeepTime(fDeltaTime);
            IActivityStateController pStateController = null;
            IActivityKeyControlAbility pKeyController = null;

            ActivityKeyStateObject pKeyStatObject = null;
            int i=0;
            if(m_newKeyStateObjectArray.Count!=0)
            {
                for (i = 0; i < m_newKeyStateObjectArray.Count; i++)
                {
                    pKeyStatObject = m_newKeyStateObjectArray[i];
                    pKeyStatObject.setKeepTime(0);
                }
                m_newKeyStateObjectArray.Clear();
            }
            bool taskForUp = false;
            // Only the newest key record is checked. Once its keep time reaches ms_keyResetTime,
            // the manager removes records past that time, passing AS_UP, and taskForUp tells the
            // late handlers this happened.
            ActivityKeyStateObject pTailKeyObject = m_activityKeyStateObjectManger.getActivityKeyStateObjectByIndex(m_activityKeyStateObjectManger.getActivityKeyStateObjectCount() - 1);
            if (pTailKeyObject != null && pTailKeyObject.getKeepTime() >= ActivityCommonSetting.ms_keyResetTime())
            {
                taskForUp = true;
                m_activityKeyStateObjectManger.removeStateObjectBeyondTime(ActivityCommonSetting.ms_keyResetTime(), (int)ActivityState.AS_UP);
            }

			// Early key handlers run only when a key down arrived since the last update and the
			// controller is enabled. State updates and late handlers run either way.
			if (m_newKeyEventHappened && m_enable) {
				for(i=0;i<m_keyStateControllerList.Count;i++) {
						pKeyController = m_keyStateControllerList[i];
                        pKeyController.onKeyStateEvent(m_activityKeyStateObjectManger);
                }
			}

            // The array is copied only after registrations change, so frames without changes reuse
            // the existing copy.
            if (m_bStateControlerChange)
            {
                m_aStateControllerLists = m_stateControllerList.ToArray();
                m_bStateControlerChange = false;
            }

            int size = m_stateControllerList.Count;
            for (i = 0; i < size; i++)
            {
                pStateController = m_aStateControllerLists[i];
                pStateController.updateState(fDeltaTime);
            }
            size = m_keyStateLateControllerList.Count;
            for (i = 0; i < size; i++)
            {
                pKeyController = m_keyStateLateControllerList[i];
                // Late handlers run after every state update in the same frame and receive the
                // reset flag computed above.
                pKeyController.onKeyStateLateEvent(m_activityKeyStateObjectManger, taskForUp);
            }
            
            // Clearing the flag here means the next frame dispatches early key events only if
            // another key down arrives.
            m_newKeyEventHappened = false;
		}

        /**
         * Sync key down event, return false if event was skiped
         */
        public virtual bool syncKeyDownEvent(int userKeyCode, float dir)
        {
			// Key code 0 is ignored, and so is a key already pressed, so a held key produces one
			// down record. The method returns true in every case, including when the key is
			// skipped.
			if(userKeyCode != 0 && !m_activityKeyStateObjectManger.isKeyPressed(userKeyCode)) {
                m_activityKeyStateObjectManger.addActivityKeyStateBy(userKeyCode, (int)ActivityState.AS_DOWM, dir);
				m_newKeyEventHappened = true;
                m_newKeyStateObjectArray.Add(m_activityKeyStateObjectManger.getKeyStateObjectByCode(userKeyCode));
			}

            return true;
        }
        /// <summary>
        /// The base version records nothing and returns true.
        /// </summary>
        public virtual bool syncKeyUpEvent(int userKeyCode)
        {
            return true;
        }
	}
}

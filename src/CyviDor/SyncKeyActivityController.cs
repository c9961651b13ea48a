/*
 * Feeds key presses and releases into a shared key state manager, then runs a fixed pipeline once
 * per update: key listeners, then state controllers, then the visual move, then late state updates
 * and late key listeners. A key queued by setAppendKey is injected at the start of the next
 * update. When no new key arrived and the activity state allows it, the newest recorded key is
 * pressed again for that one frame. notifyKeyDirectly can run the same pipeline early, and a flag
 * makes the following update skip its own pass once. Scratch fields such as i, len and controller
 * are shared by both methods.
 */
using System.Collections.Generic;
using UnityEngine;
using CyviDor;

namespace CyviDor
{
	public class SyncKeyActivityController : KeyActivityController {
		private ISyncKeyActivityControllerEventListener m_syncKeyActivityControllerEventListener;
		/// <summary>
		/// Only the keys are consulted, through ContainsKey; each value is 1. Membership decides
		/// which key can be pressed again by the replay in update.
		/// </summary>
		private Dictionary<int, int> m_recordKeyCodeDict;
		private List<int> m_onceKeyCodeList;
		private WalkStateController m_walkStateController;
		private VelocityMoveStateController m_velocityMoveStateController;
		/// <summary>
		/// Mediator state saved at the end of the previous update; the start value 0 is one of the
		/// previous states that allow replay.
		/// </summary>
		private uint m_lastState;
		public	SyncKeyActivityController() {
			m_onceKeyCodeList = new List<int>();
			m_recordKeyCodeDict = new Dictionary<int, int> ();
			m_recordKeyCodeDict [(int)NetCmdType.EC_MOVE_FORWARD] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.MC_MOVE_BACKWARD] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.EC_MOVE_RIGHT] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.EC_MOVE_LEFT] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.EC_BSAI_SW_RIGHT] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.EC_BSAI_SW_LEFT] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.EC_QUEST_NEXT] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.EC_QUEST_LASTLY] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.EC_TALK_WITH_NEXT] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.EC_TALK_WITH_LASTLY] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.EC_TALK_WITH_CHOOSE_NEXT] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.MC_MOVE_STOP] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.EC_ESC] = 1;
			m_recordKeyCodeDict [(int)NetCmdType.EC_ENTER] = 1;
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_MOVE_FORWARD);
			m_onceKeyCodeList.Add ((int)NetCmdType.MC_MOVE_BACKWARD);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_MOVE_RIGHT);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_MOVE_LEFT);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_BSAI_SW_RIGHT);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_BSAI_SW_LEFT);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_QUEST_NEXT);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_QUEST_LASTLY);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_TALK_WITH_NEXT);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_TALK_WITH_LASTLY);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_TALK_WITH_CHOOSE_NEXT);
			m_onceKeyCodeList.Add ((int)NetCmdType.MC_MOVE_STOP);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_MOVE_STOP);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_ESC);
			m_onceKeyCodeList.Add ((int)NetCmdType.EC_ENTER);
			m_lastState = 0;
		}
		
		/// <summary>
		/// A nonzero key that is not yet pressed is added as pressed, flagged as a new event and
		/// queued so update zeroes its keep time. A key that is already pressed only has its
		/// direction updated. It returns false only when the key is unpressed and its code is 0.
		/// </summary>
		public override bool syncKeyDownEvent (int userKeyCode, float dir) {
			if(userKeyCode != 0 && !m_activityKeyStateObjectManger.isKeyPressed(userKeyCode, false)) {
				m_activityKeyStateObjectManger.addActivityKeyStateBy(userKeyCode, ActivityKeyStateDefine.KEYSTATE_PRESSED, dir);
				m_newKeyEventHappened = true;
				m_newKeyStateObjectArray.Add(m_activityKeyStateObjectManger.getKeyStateObjectByCode(userKeyCode));
				return true;
			}
			if(m_activityKeyStateObjectManger.isKeyPressed(userKeyCode, false)) {
				ActivityKeyStateObject acsobj = m_activityKeyStateObjectManger.getKeyStateObjectByCode(userKeyCode);
				acsobj.setKeyDirection(dir);
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Releases only a nonzero key that is currently pressed, and queues it like a press so
		/// update resets its keep time.
		/// </summary>
		public override bool syncKeyUpEvent(int userKeyCode) {
			if(userKeyCode != 0 && m_activityKeyStateObjectManger.isKeyPressed(userKeyCode, false)) {
				m_activityKeyStateObjectManger.setActivityKeyState(userKeyCode, ActivityKeyStateDefine.KEYSTATE_RELEASED);
				m_newKeyEventHappened = true;
				m_newKeyStateObjectArray.Add(m_activityKeyStateObjectManger.getKeyStateObjectByCode(userKeyCode));
				return true;
			}
			
			return false;
		}		
		
		/// <summary>
		/// Shared scratch fields, reused by both pipelines, that keep their last values between
		/// calls.
		/// </summary>
		private IActivityStateController controller;
		private IActivityKeyControlAbility keyController;
		private ActivityKeyStateObject stateObject;
		private int i;
		
		/// <summary>
		/// Runs the full pipeline outside update when the net-notice key is down and the controller
		/// is enabled. It sets m_hasProcessedByKeyDirectly so the next update skips key listeners
		/// and controllers once. Late listeners get false for reset because no keep-time check has
		/// run.
		/// </summary>
		public override void notifyKeyDirectly() {
			if(EasyJoystick.existKeyPressed((int)NetCmdType.EC_NETNOTICE_KEYDOWN) && m_enable) {
					
					len = m_keyStateControllerList.Count;
					for (i = 0; i < len; ++i) {
						keyController = m_keyStateControllerList[i];
						keyController.onKeyStateEvent(m_activityKeyStateObjectManger);
					}
					
					float deltaTime = GlobalTimer.getInstance().getTimerParam().deltaTime;
					//控制器+ 附加控制控制
					for (i = 0; i < nStateControlCount; ++i) {
						controller = m_aStateControllerLists[i];
						controller.updateState(deltaTime);
					}
					if(m_activityVisualController != null){
						m_activityVisualController.updateMove();
					}
					
					for (i = 0; i < nStateControlCount; ++i) {
						controller = m_aStateControllerLists[i];
						controller.lateUpdateState(deltaTime);
					}
					
					len = m_keyStateLateControllerList.Count;
					for (i = 0; i < len; ++i) {
						keyController = m_keyStateLateControllerList[i];
						keyController.onKeyStateLateEvent(m_activityKeyStateObjectManger, false);
					}
					m_hasProcessedByKeyDirectly = true;
			}		
			
		}
		
		private bool tryProcessKeyRecord;
		private ActivityKeyStateObject tryRecordKeyObject;
		private ActivityKeyStateObject record;
		private int ind;
		private int len;
		private int nStateControlCount;
		
		public override void update(float deltaTime) {
			// The default controller is activated every frame, before any key handling.
			if(m_defaultStateController != null) {
				m_defaultStateController.activeImmediately(null);
			}
			
			tryProcessKeyRecord = false;
			tryRecordKeyObject = null;
			
			// Keep times advance first, so the reset and replay checks below read this frame's
			// values.
			m_activityKeyStateObjectManger.updateKeyStateObjectsKeepTime(deltaTime);
			
			bAppendKey = false;
			// If setAppendKey found the key unpressed, m_nAppendKeyUp is set and the key is
			// pressed now. m_nAppendKeyUp is not cleared here, so the next update takes the
			// else-if branch and releases it. If the key was already pressed, only its keep time
			// is zeroed. In both cases bAppendKey blocks queue handling and replay for this frame.
			if(m_nAppendKeyDown != 0) {
				if(m_nAppendKeyUp != 0) {
					syncKeyDownEvent(m_nAppendKeyDown, 0);
				}
				else {
					ActivityKeyStateObject acsobj = m_activityKeyStateObjectManger.getKeyStateObjectByCode(m_nAppendKeyDown);
					if(acsobj != null) {
						acsobj.setKeepTime(0);
					}
					else {
						if(DebugInfo.DEBUG) {
							Debug.LogError (string.Format("Key {0} 's ActivityKeyStateObject doesn't exist.", m_nAppendKeyDown));
						}
					}
					m_newKeyEventHappened = true;
				}
				bAppendKey = true;
				m_nAppendKeyDown = 0;
			}
			else if(m_nAppendKeyUp != 0) {
				syncKeyUpEvent(m_nAppendKeyUp);
				m_nAppendKeyUp = 0;
			}
			
			controller = null;
			keyController = null;
			stateObject = null;
			
			// Queued key objects get their keep time zeroed and the queue is emptied; replay is
			// considered only when the queue is empty.
			if(!bAppendKey) {
				if(m_newKeyStateObjectArray.Count != 0) {
					len = m_newKeyStateObjectArray.Count;
					for (i = 0; i < len; ++i) {
						stateObject = m_newKeyStateObjectArray[i];
						stateObject.setKeepTime(0);
					}
					m_newKeyStateObjectArray.Clear();
				}
				else if((m_defaultStateController != null && m_activityDataMediator.getState() == m_defaultStateController.getStateID()) || m_activityDataMediator.getState() == 2u || m_activityDataMediator.getState() == 536870912u) {
					if(m_lastState == 512u || 
						m_lastState == 1024u ||
						m_lastState == 128u || m_lastState == 64u || m_lastState == 16u || m_lastState == 32u ||
						
						m_lastState == 0u) {
						
						tryProcessKeyRecord = true;
						
						// Only the newest key object is checked. It must be a recordable key, and
						// its key-down time must not exceed ms_keyResetTime. It is then marked
						// pressed and both of its timers are zeroed.
						len = m_activityKeyStateObjectManger.getActivityKeyStateObjectCount();
						if(len > 0) {
							record = m_activityKeyStateObjectManger.getActivityKeyStateObjectByIndex(len - 1);
							if(m_recordKeyCodeDict.ContainsKey(record.getKeyCode()) && record.getKeyDownKeepTime() <= ActivityCommonSetting.ms_keyResetTime()) {
								m_activityKeyStateObjectManger.setActivityKeyState(record.getKeyCode(), ActivityKeyStateDefine.KEYSTATE_PRESSED);
								tryRecordKeyObject = record;
								tryRecordKeyObject.setKeepTime(0);
								tryRecordKeyObject.setKeyDownKeepTime(0);
							}
						}
						
					}
				}
			}
			
			// The controller array and its count are rebuilt only when the list-changed flag is
			// set.
			if(m_bStateControlerChange) {
				m_aStateControllerLists = m_stateControllerList.ToArray();
				nStateControlCount = m_stateControllerList.Count;
				m_bStateControlerChange = false;
			}
			
			// Key listeners run for a new event, a replayed key or any held key, unless the
			// controller is disabled or the key was already handled directly.
			if(m_newKeyEventHappened || tryRecordKeyObject != null || m_activityKeyStateObjectManger.existKeyPressedState()) {
				
				if(m_enable && !m_hasProcessedByKeyDirectly) {
					len = m_keyStateControllerList.Count;
					for (i = 0; i < len; ++i) {
						keyController = m_keyStateControllerList[i];
						keyController.onKeyStateEvent(m_activityKeyStateObjectManger);
					}
				}
			}
			
			bool bResetKeyState = false;
			stateObject = m_activityKeyStateObjectManger.getActivityKeyStateObjectByIndex(m_activityKeyStateObjectManger.getActivityKeyStateObjectCount() - 1);
			// When the newest object has been kept at least ms_keyResetTime, expired objects are
			// removed and bResetKeyState passes the reset to the late listeners.
			if(stateObject != null && stateObject.getKeepTime() >= ActivityCommonSetting.ms_keyResetTime()) {
				bResetKeyState = true;
				m_activityKeyStateObjectManger.removeStateObjectBeyondTime(ActivityCommonSetting.ms_keyResetTime(), 1);
			}
			
			// The replayed key is released and removed after the listeners saw it pressed, so a
			// replay lasts this single frame.
			if(tryRecordKeyObject != null) {
				m_activityKeyStateObjectManger.setActivityKeyState(tryRecordKeyObject.getKeyCode(), ActivityKeyStateDefine.KEYSTATE_RELEASED);
				m_activityKeyStateObjectManger.removeActivityKeyState(tryRecordKeyObject.getKeyCode());
				m_activityKeyStateObjectManger.removeStateObjectBeyondTime(ActivityCommonSetting.ms_keyResetTime(), 1);
			}
			
			// When notifyKeyDirectly already ran the pipeline, this pass is skipped and the flag
			// is cleared, so the next frame runs normally.
			if(!m_hasProcessedByKeyDirectly) {
				//控制器 + 附加控制控制
				for (i = 0; i < nStateControlCount; ++i) {
					controller = m_aStateControllerLists[i];
					controller.updateState(deltaTime);
				}
				if(m_activityVisualController != null){
					m_activityVisualController.updateMove();
				}
				for (i = 0; i < nStateControlCount; ++i) {
					controller = m_aStateControllerLists[i];
					controller.lateUpdateState(deltaTime);
				}
				
				len = m_keyStateLateControllerList.Count;
				for (i = 0; i < len; ++i) {
					keyController = m_keyStateLateControllerList[i];
					keyController.onKeyStateLateEvent(m_activityKeyStateObjectManger, bResetKeyState);
				}
			}
			else {
				m_hasProcessedByKeyDirectly = false;
			}
			// Saved state feeds the replay check of the next update.
			m_lastState = m_activityDataMediator.getState();
			m_newKeyEventHappened = false;
		}
		
		public void setSyncKeyActivityKeyControllerEventListener(ISyncKeyActivityControllerEventListener listener) {
			m_syncKeyActivityControllerEventListener = listener;
		}
		
		private bool bAppendKey = false;
		/// <summary>
		/// Example: setAppendKey(5) with key 5 unpressed sets both the down and up fields to 5. The
		/// next update presses 5 and clears the down field, and the update after that releases 5.
		/// If key 5 is already held, the next update only zeroes its keep time.
		/// </summary>
		public void setAppendKey(int nKey) {
			m_nAppendKeyDown = nKey;
			if(!m_activityKeyStateObjectManger.isKeyPressed(nKey, false))
				m_nAppendKeyUp = nKey;
		}
		
		private int m_nAppendKeyDown = 0;
		private int m_nAppendKeyUp = 0;
		protected bool m_hasProcessedByKeyDirectly = false;
	}
}

/*
 * Provides one shared clock that game code reads through static properties and subscribes to
 * through four listener groups. The engine's per-frame hooks drive it. update runs queued
 * callbacks, fires local listeners every frame and, outside sync mode, fires event listeners;
 * lateUpdate fires late listeners. fixedUpdate either forwards the fixed step or, in sync mode,
 * advances a lockstep clock in fixed 33 ms frames toward a target frame set by setSyncFrameTo. In
 * sync mode the frame count, milliseconds and seconds come from that lockstep clock. The timer
 * controller's sync time scale is raised to catch up, set to 0 to halt at the target, or reset to
 * 1.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using com.bridano.v2.scene;

namespace CyviDor
{
	public class GlobalTimer
	{
		/// <summary>
		/// Created lazily by getInstance; while it is null, the static properties below read
		/// Unity's Time directly.
		/// </summary>
		protected static GlobalTimer m_instance = null;

		/// <summary>
		/// Seconds of unscaled time between ping polls in sync mode; zero or less stops polling,
		/// and the last polled value is kept.
		/// </summary>
		public static float PingDelta = 5;
		public static int SyncConnectBaseRetry = 3;
		public static int SyncConnectAppRetry = 1;
		/// <summary>
		/// Copied into m_needLockTimeOnEnd by turnOnSyncMode, so a change takes effect on the next
		/// switch into sync mode; LockSyncTimeOnStart then picks whether that switch halts (true)
		/// or releases (false) the time scale.
		/// </summary>
		public static bool LockSyncTime = false;
		public static bool LockSyncTimeOnStart = false;
		public static int LogLevel = 0;
		public static int SyncConnectCD = 0;
		
		protected GlobalTimerParam m_timerParam;
		protected GlobalTimerParam m_fixedTimerParam;
		protected bool m_syncTimeMode = false;
		protected int m_lastSyncTime = 0;
		protected bool m_stopTime = false;
		/// <summary>
		/// Seconds accumulated from update's delta; only its whole-second part reaches listeners.
		/// </summary>
		protected float m_currentTime;
		protected ListenersManager<IGlobalTimerEventListener> m_listeners;
		protected ListenersManager<IGlobalTimerLocalListener> m_localListeners;
		protected ListenersManager<IGlobalTimerLateListener> m_lateListeners;
		protected ListenersManager<IGlobalTimerSyncListener> m_syncListeners;
		protected bool m_executing;
		protected List<EventDelegate.Callback> m_nextFrameExecutes;
		/// <summary>
		/// Milliseconds carried between sync-mode fixedUpdate calls that have not yet made a full
		/// 33 ms frame.
		/// </summary>
		protected int m_fixedUpdateMSRest = 0;
		protected bool m_needLockFrameOnEnd = false;
		protected bool m_needLockTimeOnEnd = false;
		/// <summary>
		/// Lockstep frame counter: in sync mode it advances once per 33 ms frame, outside sync mode
		/// once per fixedUpdate.
		/// </summary>
		protected int m_syncFrameCount = 0;
		protected int m_syncTimeMS = 0;
		protected float m_syncTimeSec = 0;
		/// <summary>
		/// Target frame: in sync mode fixedUpdate does nothing while it is 0 or less, and a
		/// non-host stops stepping once the counter reaches it.
		/// </summary>
		protected int m_syncFrameTo = 0;
		
		/// <summary>
		/// False while a lockstep frame's listeners are running and true once its dispatch is
		/// complete; read through isSyncFrameEnd.
		/// </summary>
		protected bool m_isCurrentSyncFrameEnd = false;
		
		protected bool m_syncHostMode = false;
		protected bool m_isSyncHost = false;
		protected int m_currentSyncFrameOffset = 0;
		/// <summary>
		/// Lag in frames tolerated before catch-up speeds time up; set by setSyncTraceFrameOffset.
		/// </summary>
		protected int m_syncFrameTrackOffset = 0;
		
		protected int m_ping = 0;
		protected float m_pingDeltaCount = 0;
		

		#region 静态工具
		/// <summary>
		/// Each static property defers to the instance, which returns lockstep values in sync mode,
		/// and falls back to Unity's Time when no instance exists.
		/// </summary>
		public static float deltaTime
		{
			get
			{
				if (m_instance != null)
				{
					return m_instance.getDeltaTime();
				}

				return UnityEngine.Time.deltaTime;
			}
		}

		public static int deltaMS
		{
			get
			{
				if (m_instance != null)
				{
					return m_instance.getDeltaMS();
				}

				return toMS(UnityEngine.Time.deltaTime);
			}
		}

		public static float time
		{
			get
			{
				if (m_instance != null)
				{
					return m_instance.getCurrentTime();
				}

				return UnityEngine.Time.time;
			}
		}

		public static int millisecond
		{
			get
			{
				if (m_instance != null)
				{
					return m_instance.getCurrentMS();
				}

				return toMS(UnityEngine.Time.time);
			}
		}
		
		
		public static int frameCount
		{
			get
			{
				if (m_instance != null)
				{
					return m_instance.getFrameCount();
				}

				return UnityEngine.Time.frameCount;
			}
		}
		

		/// <summary>
		/// -1 means no instance exists; an instance reports 0 until its first ping poll in sync
		/// mode.
		/// </summary>
		public static int ping
		{
			get
			{
				if (m_instance != null)
				{
					return m_instance.getPing();
				}

				return -1;
			}
		}
		#endregion
		
		#region 静态
		/// <summary>
		/// Converts seconds to whole milliseconds: 0.0166 s gives 16.6 before
		/// GameFunction.roundToInt turns it into an int.
		/// </summary>
		public static int toMS(float time)
		{
			return GameFunction.roundToInt(time * 1000);
		}

		public static GlobalTimer getInstance()
		{
			if (m_instance == null)
			{
				m_instance = new GlobalTimer();
			}

			return m_instance;
		}
		#endregion

		/// <summary>
		/// Protected so the shared instance comes from getInstance; only the late listener manager
		/// is built with a true flag.
		/// </summary>
		protected GlobalTimer()
		{
			m_listeners = new ListenersManager<IGlobalTimerEventListener>(false);
			m_localListeners = new ListenersManager<IGlobalTimerLocalListener>(false);
			m_lateListeners = new ListenersManager<IGlobalTimerLateListener>(true);
			m_syncListeners = new ListenersManager<IGlobalTimerSyncListener>(false);

			m_timerParam = new GlobalTimerParam();
			m_fixedTimerParam = new GlobalTimerParam();

			m_nextFrameExecutes = new List<EventDelegate.Callback>();
		}

		#region 公开方法
		/// <summary>
		/// The order of steps matters: next-frame callbacks run before the clock advances, local
		/// listeners fire even while stopped or in sync mode, and event listeners fire only when
		/// neither applies.
		/// </summary>
		public void update(float delta)
		{
			updateNextFrameExecutes();

			m_currentTime += delta;

			
			// currentTimer holds whole seconds, so interval is usually 0 and becomes 1 on the
			// frame a second boundary is crossed, e.g. going from 1.98 s to 2.01 s gives
			// currentTimer 2 and interval 1.
			int time = (int)m_currentTime;
			m_timerParam.interval = time - m_timerParam.currentTimer;
			m_timerParam.deltaTime = delta;
			m_timerParam.currentTimer = time;

			notifyListenersTimerLocal(m_timerParam);

			if (m_stopTime)
			{
				return;
			}

			if (m_syncTimeMode)
			{
				//ping
				if (PingDelta > 0)
				{
					// Polls the relay server's ping when the countdown runs out, then restarts the
					// countdown; it counts unscaled time so that a zeroed time scale does not
					// stall polling.
					if (m_pingDeltaCount <= 0)
					{
						m_ping = ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().ping();
						m_pingDeltaCount = PingDelta;
					}
					else
					{
						m_pingDeltaCount -= UnityEngine.Time.unscaledDeltaTime;
					}
				}

				// With time locking on and the scale at 0, this tries each frame to release it;
				// lockOrUnlockSyncTime does so only once the counter is behind the target.
				if (m_needLockTimeOnEnd)
				{
					if (ApplicationControllerCenter.getInstance().timerController.getSyncTimeScale() <= 0)
					{
						lockOrUnlockSyncTime(false);
					}
				}
				
				// In sync mode, event listeners are driven by fixedUpdatePerSyncDelta instead of
				// here.
				return;
			}

			notifyListenersTimerEvent(m_timerParam);
		}

		public void lateUpdate(float delta)
		{
			// Sync mode dispatches late listeners per lockstep frame, so the per-frame pass is
			// skipped.
			if (m_stopTime || m_syncTimeMode)
			{
				return;
			}

			notifyListenersTimerLate(m_timerParam);
		}

		public void fixedUpdate(float deltaTime)
		{
			if (m_stopTime)
			{
				return;
			}

			if (m_syncTimeMode)
			{
				if (m_syncFrameTo <= 0)
				{
					return;
				}

				// Checked both before and inside the loop so that stepping never passes the
				// target.
				if (lockOrUnlockSyncFrame())
				{
					return;
				}
				
				// Adds the carry to this step's milliseconds and spends them in 33 ms frames. With
				// 20 ms steps the first call keeps 20; the second has 40, runs one frame and keeps
				// 7. The loop needs more than 33, so exactly 33 waits for the next call, and on
				// break the unspent remainder is kept.
				int ms = toMS(deltaTime);
				ms += m_fixedUpdateMSRest;
				while (ms > 33)
				{
					if (lockOrUnlockSyncFrame())
					{
						break;
					}
					
					ms -= 33;
					fixedUpdatePerSyncDelta(33, 0.033f);
				}

				m_fixedUpdateMSRest = ms;
				// Keeps the carry from going negative.
				if (m_fixedUpdateMSRest < 0)
				{
					m_fixedUpdateMSRest = 0;
				}
			}
			else
			{
				// Outside sync mode each fixed step counts as one frame and goes to event and late
				// listeners, with only deltaTime updated in the param.
				m_syncFrameCount++;
				m_fixedTimerParam.deltaTime = deltaTime;

				notifyListenersTimerEvent(m_fixedTimerParam);
				notifyListenersTimerLate(m_fixedTimerParam);
			}
		}

		/// <summary>
		/// Runs one lockstep frame. It advances the counter and clock, then notifies sync, event
		/// and late listeners in that order. When this peer is the sync host it reports the frame,
		/// and finally it adjusts the time scale to catch up or halt.
		/// </summary>
		protected void fixedUpdatePerSyncDelta(int deltaMS, float deltaTime)
		{
			m_isCurrentSyncFrameEnd = false;

			m_syncFrameCount++;
			m_fixedTimerParam.deltaTime = deltaTime;
			m_fixedTimerParam.deltaMS = deltaMS;

			m_syncTimeMS+=deltaMS;
			m_fixedTimerParam.currentTimer = m_syncTimeMS;

			// Seconds are derived from the integer milliseconds rather than summed as floats;
			// after 100 frames, 3300 ms gives 3.3.
			m_syncTimeSec = GameFunction.roundFloat(m_syncTimeMS * 0.001f);

			notifyListenersTimerSync(m_fixedTimerParam);

			notifyListenersTimerEvent(m_fixedTimerParam);
			notifyListenersTimerLate(m_fixedTimerParam);

			// Only the host sends its frame count, through the SYNC_PLAYER_MOVE notification.
			if (m_syncHostMode && m_isSyncHost)
			{
				EntityMove entitymove = new EntityMove();
				entitymove.entity_id = GameCommonInfo.MY_UID;
				entitymove.move_type = 19;
				entitymove.framecount = m_syncFrameCount;
				ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", entitymove);
			}

			m_isCurrentSyncFrameEnd = true;

			//加速
			if(m_syncFrameCount < m_syncFrameTo - m_syncFrameTrackOffset)
			{
				// When the counter is behind the target by more than the tracked offset, time
				// speeds up by the gap: counter 100, target 110 and offset 0 give a gap of 10 and
				// scale 1.33. Once caught up, a scale above 1 goes back to 1.
				m_currentSyncFrameOffset = m_syncFrameTo - m_syncFrameCount;
				ApplicationControllerCenter.getInstance().timerController.setSyncTimeScale(getSyncFrameScale(m_currentSyncFrameOffset), true);
			}
			else if (ApplicationControllerCenter.getInstance().timerController.getSyncTimeScale() > 1)
			{
				ApplicationControllerCenter.getInstance().timerController.setSyncTimeScale(1, true);
			}

			// Afterwards, time halts at scale 0 if the target has been reached and time locking is
			// on.
			lockOrUnlockSyncTime(true);
		}

		/// <summary>
		/// Returns 1 plus 0.033 per frame behind, for up to 33 frames (about 2.09); any larger gap
		/// jumps straight to 100.
		/// </summary>
		protected float getSyncFrameScale(int offset)
		{
			if (offset <= 33)
			{
				return GameFunction.roundFloat(1 + offset * 0.033f);
			}

			return 100;
		}

		/// <summary>
		/// Returns true when stepping must stop, which means frame locking is on and the counter
		/// has reached the target; a sync host never stops here.
		/// </summary>
		protected bool lockOrUnlockSyncFrame()
		{
			if (!m_needLockFrameOnEnd)
			{
				return false;
			}
			
			if (m_syncHostMode)
			{
				if (!m_isSyncHost && m_syncFrameCount >= m_syncFrameTo)
				{
					return true;
				}
			}
			else
			{
				if (m_syncFrameCount >= m_syncFrameTo)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Sets the sync time scale to 0 to lock or 1 to unlock, and only when time locking is on.
		/// Locking needs the counter at or past the target, unlocking needs it behind, and directly
		/// skips both checks. A sync host's scale is never changed here.
		/// </summary>
		protected void lockOrUnlockSyncTime(bool lockOrNot, bool directly = false)
		{
			if (!m_needLockTimeOnEnd)
			{
				return;
			}
			
			if (m_syncHostMode)
			{
				if (!m_isSyncHost)
				{
					if (lockOrNot)
					{
						if(m_syncFrameCount >= m_syncFrameTo || directly)
						{
							ApplicationControllerCenter.getInstance().timerController.setSyncTimeScale(0, true);
						}
					}
					else
					{
						if(m_syncFrameCount < m_syncFrameTo || directly)
						{
							ApplicationControllerCenter.getInstance().timerController.setSyncTimeScale(1, true);
						}
					}
				}
			}
			else
			{
				if (lockOrNot)
				{
					if(m_syncFrameCount >= m_syncFrameTo || directly)
					{
						ApplicationControllerCenter.getInstance().timerController.setSyncTimeScale(0, true);
					}
				}
				else
				{
					if(m_syncFrameCount < m_syncFrameTo || directly)
					{
						ApplicationControllerCenter.getInstance().timerController.setSyncTimeScale(1, true);
					}
				}
			}
		}

		/// <summary>
		/// 将时间停帧在framecount
		/// 小于当前帧则无效
		/// </summary>
		public void setSyncFrameTo(int framecount, bool bigSet)
		{
			// With bigSet, a target at or below the current count is ignored; without it, any
			// value, even a lower one, replaces the target.
			if (bigSet && m_syncFrameCount >= framecount)
			{
				return;
			}
			
			m_syncFrameTo = framecount;
		}

		public void setSyncTraceFrameOffset(int value)
		{
			m_syncFrameTrackOffset = value;
		}

		public GlobalTimerParam getTimerParam()
		{
			return m_timerParam;
		}

		/// <summary>
		/// In sync mode the deltas are the fixed frame size, 33 ms or 0.033 s, however long the
		/// real frame took.
		/// </summary>
		public int getDeltaMS()
		{
			if (m_syncTimeMode)
			{
				return 33;
			}
			return toMS(UnityEngine.Time.deltaTime);
		}

		public float getDeltaTime()
		{
			if (m_syncTimeMode)
			{
				return 0.033f;
			}
			return UnityEngine.Time.deltaTime;
		}

		public int getCurrentMS()
		{
			if (m_syncTimeMode)
			{
				return m_syncTimeMS;
			}
			return toMS(UnityEngine.Time.time);
		}

		public float getCurrentTime()
		{
			if (m_syncTimeMode)
			{
				return m_syncTimeSec;
			}
			return UnityEngine.Time.time;
		}

		public int getFrameCount()
		{
			if (m_syncTimeMode)
			{
				return m_syncFrameCount;
			}
			return UnityEngine.Time.frameCount;
		}

		public int getSyncFrameTo()
		{
			return m_syncFrameTo;
		}

		public bool isSyncFrameEnd()
		{
			return m_isCurrentSyncFrameEnd;
		}

		public int getPing()
		{
			return m_ping;
		}
		
		public void run()
		{
			m_stopTime = false;
		}
		
		public void stop()
		{
			m_stopTime = true;
		}
		
		public void resume()
		{
			m_stopTime = false;
		}

		public bool isSyncMode()
		{
			return m_syncTimeMode;
		}

		/// <summary>
		/// Counters are not reset here; turnOffSyncMode and the host-mode switches do that. Zeroing
		/// the ping countdown makes the first update in sync mode poll at once.
		/// </summary>
		public void turnOnSyncMode()
		{
			m_syncTimeMode = true;
			m_needLockFrameOnEnd = true;
			m_needLockTimeOnEnd = LockSyncTime;
			m_fixedUpdateMSRest = 0;
			
			m_ping = 0;
			m_pingDeltaCount = 0;
			
			if(m_needLockTimeOnEnd)
			{
				lockOrUnlockSyncTime(LockSyncTimeOnStart, true);
			}
		}

		/// <summary>
		/// Returns to real time by clearing all sync state. The lock helper returns at once because
		/// the time-lock flag is already cleared, so the explicit setSyncTimeScale(1) is what
		/// restores the scale.
		/// </summary>
		public void turnOffSyncMode()
		{
			m_syncTimeMode = false;
			m_syncHostMode = false;
			m_isSyncHost = false;

			m_needLockFrameOnEnd = false;
			m_needLockTimeOnEnd = false;
			m_syncFrameTo = 0;
			m_syncTimeMS = 0;
			m_syncTimeSec = 0;
			m_syncFrameCount = 0;
			m_fixedUpdateMSRest = 0;
			
			m_ping = 0;
			m_pingDeltaCount = 0;
			
			lockOrUnlockSyncTime(false, true);
			ApplicationControllerCenter.getInstance().timerController.setSyncTimeScale(1, true);
		}

		/// <summary>
		/// Restarts the lockstep clock from frame 0. With time locking on, a non-host is halted at
		/// once and stays halted until setSyncFrameTo gives a target ahead of it.
		/// </summary>
		public void turnOnSyncHostMode(bool isHost)
		{
			m_syncHostMode = true;
			m_isSyncHost = isHost;
			m_syncFrameTo = 0;
			m_syncTimeMS = 0;
			m_syncTimeSec = 0;
			m_syncFrameCount = 0;
			lockOrUnlockSyncTime(true, true);
		}

		public void turnOffSyncHostMode()
		{
			m_syncHostMode = false;
			m_isSyncHost = false;
			m_syncFrameTo = 0;
			m_syncTimeMS = 0;
			m_syncTimeSec = 0;
			m_syncFrameCount = 0;
		}
		#endregion

		/// <summary>
		/// Switches sync mode on if needed and sends event listeners the given delta through the
		/// frame param; both branches dispatch the same way.
		/// </summary>
		protected void syncTimeByDelta(float delta)
		{
			if (!m_syncTimeMode)
			{
				m_syncTimeMode = true;

				m_timerParam.deltaTime = delta;
				notifyListenersTimerEvent(m_timerParam);
			}
			else
			{
				m_timerParam.deltaTime = delta;
				notifyListenersTimerEvent(m_timerParam);
			}
		}

		#region 监听接口
		public void addGlobalTimerEventListener(IGlobalTimerEventListener listener)
		{
			m_listeners.addListenerObject(listener, 0);
		}

		public void removeGlobalTimerEventListener(IGlobalTimerEventListener listener)
		{
			m_listeners.removeListenerObject(listener);
		}

		public void addGlobalTimerLocalListener(IGlobalTimerLocalListener listener)
		{
			m_localListeners.addListenerObject(listener, 0);
		}

		public void removeGlobalTimerLocalListener(IGlobalTimerLocalListener listener)
		{
			m_localListeners.removeListenerObject(listener);
		}

		/// <summary>
		/// Only late listeners take a priority; the other groups always register with 0.
		/// </summary>
		public void addGlobalTimerLateListener(IGlobalTimerLateListener listener, int priority = 0)
		{
			m_lateListeners.addListenerObject(listener, priority);
		}

		public void removeGlobalTimerLateListener(IGlobalTimerLateListener listener)
		{
			m_lateListeners.removeListenerObject(listener);
		}

		public void addGlobalTimerSyncListener(IGlobalTimerSyncListener listener)
		{
			m_syncListeners.addListenerObject(listener, 0);
		}

		public void removeGlobalTimerSyncListener(IGlobalTimerSyncListener listener)
		{
			m_syncListeners.removeListenerObject(listener);
		}

		public void addNextFrameExecute(EventDelegate.Callback executeDelegate)
		{
			m_nextFrameExecutes.Add(executeDelegate);
		}

		public void clearNextFrameExecutes()
		{
			m_nextFrameExecutes.Clear();
		}


		/// <summary>
		/// Each notify method gets its manager's list with getListenersListFast(true) and calls
		/// unlockListeners after the loop, so keep the two paired; null entries are skipped.
		/// </summary>
		protected bool notifyListenersTimerEvent(GlobalTimerParam param)
		{
			bool handled = false;
			var listeners = m_listeners.getListenersListFast(true);
			for (int i = 0, cnt = listeners.Count; i < cnt; ++i)
			{
				if (listeners[i] != null)
				{
					listeners[i].onGlobalTimerEvent(param);
				}
			}
			m_listeners.unlockListeners();
			return handled;
		}

		protected bool notifyListenersTimerLocal(GlobalTimerParam param)
		{
			bool handled = false;
			var listeners = m_localListeners.getListenersListFast(true);
			for (int i = 0, cnt = listeners.Count; i < cnt; ++i)
			{
				if (listeners[i] != null)
				{
					listeners[i].onGlobalTimerLocal(param);
				}
			}
			m_localListeners.unlockListeners();
			return handled;
		}

		protected bool notifyListenersTimerLate(GlobalTimerParam param)
		{
			bool handled = false;
			var listeners = m_lateListeners.getListenersListFast(true);
			for (int i = 0, cnt = listeners.Count; i < cnt; ++i)
			{
				if (listeners[i] != null)
				{
					listeners[i].onGlobalTimerLate(param);
				}
			}
			m_lateListeners.unlockListeners();
			return handled;
		}

		protected bool notifyListenersTimerSync(GlobalTimerParam param)
		{
			bool handled = false;
			var listeners = m_syncListeners.getListenersListFast(true);
			for (int i = 0, cnt = listeners.Count; i < cnt; ++i)
			{
				if (listeners[i] != null)
				{
					listeners[i].onGlobalTimerSync(param);
				}
			}
			m_syncListeners.unlockListeners();
			return handled;
		}

		/// <summary>
		/// The count is read once, so callbacks queued while these run are kept for the next
		/// update, and RemoveRange removes only the ones just run.
		/// </summary>
		protected void updateNextFrameExecutes()
		{
			m_executing = true;

			if (m_nextFrameExecutes.Count > 0)
			{
				int count = m_nextFrameExecutes.Count;
				for (int i = 0; i < count; ++i)
				{
					m_nextFrameExecutes[i]();
				}

				m_nextFrameExecutes.RemoveRange(0, count);
			}

			m_executing = false;
		}
		#endregion
	}


	/// <summary>
	/// Data handed to listeners: update fills currentTimer with whole seconds and lockstep frames
	/// fill it with milliseconds, so its unit depends on which dispatch sent it.
	/// </summary>
	public class GlobalTimerParam
	{
		public float deltaTime;
		public int deltaMS;
		public int currentTimer;
		public int interval;
	}
}

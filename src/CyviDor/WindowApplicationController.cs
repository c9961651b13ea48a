/*
 * Coordinates the game's UI windows, which are identified by mediator name strings. It records
 * which windows are shown or full-screen, queues WindowStepData steps for opening full-screen
 * windows, closing groups of windows and switching scenes, and counts hidden windows down until
 * they are destroyed. Mediators call requestWindowShow or requestWindowHide before acting and
 * processWindowShow or processWindowHide once done; the latter pass through tryExecuteNextStep,
 * which strikes the reported name off the current step and starts the next step when none remain.
 * Steps run one at a time from m_stepList via executeNextStep and executeStep. doInitialize must
 * run before any other member, because it creates the collections and fills the name tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class WindowApplicationController : IApplicationController, IWindowApplicationController 
	{
		public const float DEFAULT_DESTROY_TIME = 600f;

		/// <summary>
		/// Fallback countdown that getWindowLifeTime returns for windows with no entry in
		/// m_windowLifeTimeMap. It is static, so every controller instance shares it.
		/// </summary>
		public static float CurrentDestroyTime = 600f;

		/// <summary>
		/// One listener per window name; a later addWindowListener for the same name replaces the
		/// earlier one. Only ApplyShow and ApplyHide steps call these listeners.
		/// </summary>
		private Dictionary<string, IWindowApplicationControllerEventListener> m_windowListnerMap;
		/// <summary>
		/// Persistent windows. Window and WindowAndFullScreen closes skip them, and a non-block
		/// full-screen show leaves them up. A block window instead hides them and parks them in
		/// m_fixedCacheList.
		/// </summary>
		private List<string> m_fixedWindowList;
		/// <summary>
		/// Fixed windows that were hidden on purpose and are waiting to be re-shown by a Show step
		/// or by switchAllWindows(true).
		/// </summary>
		private List<string> m_fixedCacheList;
		/// <summary>
		/// Opening one of these full-screen also hides and caches the fixed windows. While one is
		/// shown, isNPCEventCanShow returns false.
		/// </summary>
		private List<string> m_blockWindowList;
		/// <summary>
		/// For these windows, opening queues an immediate UnBlur step instead of Blur, and
		/// full-screen hiding queues no UnBlur.
		/// </summary>
		private List<string> m_ignoreBlurWindowList;
		/// <summary>
		/// Windows under which the control panel may stay visible. Showing any other window hides
		/// the panel.
		/// </summary>
		private List<string> m_needControlList;
		/// <summary>
		/// Names reported shown by processWindowShow, in report order and without duplicates. Names
		/// are removed by processWindowHide or cancelWindowShow.
		/// </summary>
		private List<string> m_shownWindowList;
		/// <summary>
		/// Subset of the shown names that were reported with the fullscreen flag set.
		/// </summary>
		private List<string> m_shownFullScreenList;
		/// <summary>
		/// Windows the controller never tracks. Requests for them succeed at once, and process
		/// calls return before touching any list.
		/// </summary>
		private List<string> m_ignoreWindowList;
		/// <summary>
		/// Exempt from the hide countdown. destroyWindows only hides these windows instead of
		/// destroying them.
		/// </summary>
		private List<string> m_alwaysAliveWindowList;
		private List<string> m_ignoreAliveWindowList;
		private List<string> m_globalAliveWindowList;
		/// <summary>
		/// Also exempt from the countdown. This covers the HUD windows even on LOW memory, where
		/// they are left out of m_alwaysAliveWindowList.
		/// </summary>
		private List<string> m_ignoreTimeWindowList;
		/// <summary>
		/// Set by activeFullScreenProtect while a step runs. deactiveFullScreenProtect acts only
		/// when it is set, so it undoes the protection once per sequence.
		/// </summary>
		private bool m_fullScreenNow;
		/// <summary>
		/// Default windows per scene type. It is consulted in showSceneWindows and hideSceneWindows
		/// when no building, copy or city entry applies.
		/// </summary>
		private Dictionary<int, List<string>> m_sceneDefaultWindowMap;
		private Dictionary<int, List<string>> m_cityDefaultWindowMap;
		private Dictionary<int, List<string>> m_copyDefaultWindowMap;
		private Dictionary<int, List<string>> m_buildingDefaultWindowMap;
		/// <summary>
		/// Extra windows to show on the next scene switch. createSceneWindowSteps turns them into
		/// one Append step and then empties the list.
		/// </summary>
		private List<string> m_sceneAppendWindowList;
		private List<AppendNoti> m_sceneAppendNotificationList;
		/// <summary>
		/// Pending steps in first-in, first-out order. executeNextStep always takes index 0.
		/// </summary>
		private List<WindowStepData> m_stepList;
		/// <summary>
		/// Step now in progress. It is recycled when the next step starts, and it is null when the
		/// queue is idle.
		/// </summary>
		private WindowStepData m_currentStep;
		private Dictionary<string, float> m_windowLifeTimeMap;
		/// <summary>
		/// Windows registered through addAliveWindow, which uses m_windowAliveStateMap only to
		/// avoid duplicates. destroyWindows walks this list.
		/// </summary>
		private List<string> m_aliveWindowList;
		/// <summary>
		/// Countdown order, oldest entry first. Entries whose map entry is gone are stale and are
		/// dropped lazily in updateWindowCountDown; eviction takes index 0.
		/// </summary>
		private List<string> m_aliveCountDownWindowList;
		/// <summary>
		/// Remaining lifetime per counting-down window. Removing a key here stops that window's
		/// countdown.
		/// </summary>
		private Dictionary<string, float> m_aliveCountDownWindowMap;
		/// <summary>
		/// Latches getPreloadWindows so that it builds a list only once.
		/// </summary>
		private bool m_preload;
		private Dictionary<string, bool> m_windowAliveStateMap = new Dictionary<string, bool>();

		public WindowApplicationController()
		{
		}

		/// <summary>
		/// True on LOW and MID memory levels; this relies on the enum ordering of MachineLevel. It
		/// enables the alive-count cap in updateWindowCountDown.
		/// </summary>
		public static bool NeedLimitAliveWindow
		{
			get
			{
				return GameCommonInfo.nMemoryLevel <= GameCommonInfo.MachineLevel.MID;
			}
		}

		/// <summary>
		/// Cap on countdown entries: 5 on LOW and 10 otherwise. It is only consulted when
		/// NeedLimitAliveWindow holds, so in practice MID gets 10.
		/// </summary>
		public static int MaxWindowAliveCount
		{
			get
			{
				if (GameCommonInfo.nMemoryLevel == GameCommonInfo.MachineLevel.LOW)
				{
					return 5;
				}
				return 10;
			}
		}

		/// <summary>
		/// Every collection except m_windowAliveStateMap is null until this runs, so any other call
		/// made earlier throws. Calling it again drops all tracked state and rebuilds the tables.
		/// It always returns true.
		/// </summary>
		public bool doInitialize()
		{
			m_windowListnerMap = new Dictionary<string, IWindowApplicationControllerEventListener>();
			m_fixedWindowList = new List<string>();
			m_fixedCacheList = new List<string>();
			m_blockWindowList = new List<string>();
			m_ignoreBlurWindowList = new List<string>();
			m_needControlList = new List<string>();
			m_shownWindowList = new List<string>();
			m_shownFullScreenList = new List<string>();
			m_ignoreWindowList = new List<string>();
			m_alwaysAliveWindowList = new List<string>();
			m_ignoreAliveWindowList = new List<string>();
			m_globalAliveWindowList = new List<string>();
			m_ignoreTimeWindowList = new List<string>();
			m_sceneDefaultWindowMap = new Dictionary<int, List<string>>();
			m_cityDefaultWindowMap = new Dictionary<int, List<string>>();
			m_copyDefaultWindowMap = new Dictionary<int, List<string>>();
			m_buildingDefaultWindowMap = new Dictionary<int, List<string>>();
			m_sceneAppendWindowList = new List<string>();
			m_sceneAppendNotificationList = new List<AppendNoti>();
			m_stepList = new List<WindowStepData>();
			m_windowLifeTimeMap = new Dictionary<string, float>();
			m_windowAliveStateMap = new Dictionary<string, bool>();
			m_aliveWindowList = new List<string>();
			m_aliveCountDownWindowList = new List<string>();
			m_aliveCountDownWindowMap = new Dictionary<string, float>();
			initWindowConnections();
			return true;
		}

		/// <summary>
		/// Only the pending append windows and notifications are discarded. Shown lists, queued
		/// steps and countdowns are kept.
		/// </summary>
		public void doResetController()
		{
			clearSceneAppendWindows();
			clearSceneAppendNotifications();
		}

		/// <summary>
		/// Fills the name tables. Some entries depend on GameCommonInfo.nMemoryLevel or
		/// bGameEditor, so those two values must be settled before doInitialize runs.
		/// </summary>
		protected void initWindowConnections()
		{
			m_fixedWindowList.Add("CONTROL_PANEL_MEDIATOR");
			m_fixedWindowList.Add("OFFICIAL_MAIN_NAVIGATION_MEDIATOR");
			m_fixedWindowList.Add("TOP_MEDIATOR");
			m_fixedWindowList.Add("ROLE_HEAD_MEDIATOR");
			m_fixedWindowList.Add("MAP_MEDIATOR");
			m_fixedWindowList.Add("BATTLE_MEDIATOR");
			m_fixedWindowList.Add("CAMPUS_ENTRY_MEDIATOR");
			m_fixedWindowList.Add("EXPEDITION_ENTRY_MEDIATOR");
			m_fixedWindowList.Add("NPC_EVENT_MEDIATOR");
			m_fixedWindowList.Add("PK_MATCH_MEDIATOR");
			m_fixedWindowList.Add("ELITE_MEDIATOR");
			m_fixedWindowList.Add("SHIP_SEA_MEDIATOR");
			m_fixedWindowList.Add("GANG_ENTRY_MEDIATOR");
			m_fixedWindowList.Add("WORLD_BOSS_MEDIATOR");
			m_fixedWindowList.Add("DA_TI_MEDIATOR");
			m_fixedWindowList.Add("CHAT_MEDIATOR");
			m_fixedWindowList.Add("FLOOR_100_MEDIATOR");
			m_fixedWindowList.Add("METER_100_MEDIATOR");

			m_ignoreWindowList.Add("LOAD_MEDIATOR");
			m_ignoreWindowList.Add("UPDATE_MEDIATOR");
			m_ignoreWindowList.Add("NEW_LOGIN_MEDIATOR");
			m_ignoreWindowList.Add("CREATE_ROLE_MEDIATOR");
			m_ignoreWindowList.Add("PROMPT_MEDIATOR");
			m_ignoreWindowList.Add("GUIDE_MEDIATOR");
			m_ignoreWindowList.Add("ST_POP_MEDIATOR");
			m_ignoreWindowList.Add("PAO_MA_DENG_MEDIATOR");
			m_ignoreWindowList.Add("TASK_PROMPT_MEDIATOR");
			m_ignoreWindowList.Add("NPC_FIND_MEDIATOR");

			m_blockWindowList.Add("NPC_TALK_MEDIATOR");
			m_blockWindowList.Add("GUIDE_TALK_MEDIATOR");
			m_blockWindowList.Add("CAMPUS_SMALLGAME_MEDIATOR");
			m_blockWindowList.Add("WEAPON_MEDIATOR");
			m_blockWindowList.Add("AVATAR_MEDIATOR");
			m_blockWindowList.Add("WEAPON_GAMBLE_MEDIATOR");
			m_blockWindowList.Add("BOAT_MEDIATOR");
			m_blockWindowList.Add("JIANCE_MEDIATOR");
			m_blockWindowList.Add("NPET_GAMBLE_MEDIATOR");
			m_blockWindowList.Add("NEW_AVATAR_MEDIATOR");

			m_ignoreBlurWindowList.Add("NPC_TALK_MEDIATOR");
			m_ignoreBlurWindowList.Add("BATTLE_MEDIATOR");
			m_ignoreBlurWindowList.Add("CAMPUS_SMALLGAME_MEDIATOR");
			m_ignoreBlurWindowList.Add("WEAPON_MEDIATOR");
			m_ignoreBlurWindowList.Add("AVATAR_MEDIATOR");
			m_ignoreBlurWindowList.Add("WEAPON_GAMBLE_MEDIATOR");
			m_ignoreBlurWindowList.Add("BOAT_MEDIATOR");
			m_ignoreBlurWindowList.Add("CHAT_MEDIATOR");
			m_ignoreBlurWindowList.Add("JIANCE_MEDIATOR");
			m_ignoreBlurWindowList.Add("NPET_GAMBLE_MEDIATOR");
			m_ignoreBlurWindowList.Add("NEW_AVATAR_MEDIATOR");

			// AddRange copies the fixed list as it stands at this point, so it must come after the
			// fixed-window Adds above; CHAT_MEDIATOR is already among them, so it ends up listed
			// twice.
			m_needControlList.AddRange(m_fixedWindowList);
			m_needControlList.Add("CHAT_MEDIATOR");

			m_alwaysAliveWindowList.Add("LOAD_MEDIATOR");
			m_alwaysAliveWindowList.Add("UPDATE_MEDIATOR");
			m_alwaysAliveWindowList.Add("PROMPT_MEDIATOR");
			m_alwaysAliveWindowList.Add("GUIDE_MEDIATOR");
			m_alwaysAliveWindowList.Add("CONTROL_PANEL_MEDIATOR");
			// On LOW memory the HUD windows are not always-alive. They still escape the countdown
			// through m_ignoreTimeWindowList, but destroyWindows destroys them instead of hiding
			// them.
			if (GameCommonInfo.nMemoryLevel > GameCommonInfo.MachineLevel.LOW)
			{
				m_alwaysAliveWindowList.Add("OFFICIAL_MAIN_NAVIGATION_MEDIATOR");
				m_alwaysAliveWindowList.Add("TOP_MEDIATOR");
				m_alwaysAliveWindowList.Add("ROLE_HEAD_MEDIATOR");
				m_alwaysAliveWindowList.Add("MAP_MEDIATOR");
				m_alwaysAliveWindowList.Add("BATTLE_MEDIATOR");
			}
			m_alwaysAliveWindowList.Add("NPC_FIND_MEDIATOR");
			m_alwaysAliveWindowList.Add("NPC_EVENT_MEDIATOR");
			if (GameCommonInfo.nMemoryLevel > GameCommonInfo.MachineLevel.MID)
			{
				m_alwaysAliveWindowList.Add("ROLE_MEDIATOR");
				m_alwaysAliveWindowList.Add("SKILL_MEDIATOR");
				m_alwaysAliveWindowList.Add("MAGIC_DRAW_MEDIATOR");
				m_alwaysAliveWindowList.Add("COPY_DETAILS_MEDIATOR");
				m_alwaysAliveWindowList.Add("DECORATE_TIPS_MEDIATOR");
			}

			m_ignoreAliveWindowList.Add("ELITE_MEDIATOR");

			m_globalAliveWindowList.Add("LOAD_MEDIATOR");
			m_globalAliveWindowList.Add("UPDATE_MEDIATOR");
			m_globalAliveWindowList.Add("PROMPT_MEDIATOR");
			m_globalAliveWindowList.Add("GUIDE_MEDIATOR");
			m_globalAliveWindowList.Add("CONTROL_PANEL_MEDIATOR");

			m_ignoreTimeWindowList.Add("OFFICIAL_MAIN_NAVIGATION_MEDIATOR");
			m_ignoreTimeWindowList.Add("TOP_MEDIATOR");
			m_ignoreTimeWindowList.Add("ROLE_HEAD_MEDIATOR");
			m_ignoreTimeWindowList.Add("MAP_MEDIATOR");
			m_ignoreTimeWindowList.Add("BATTLE_MEDIATOR");

			// Building type 2 maps to an empty list. In showSceneWindows a mapped building makes
			// the current shown list the "old" side, so entering that building queues a Hide for
			// every shown window and shows nothing.
			List<string> windows = new List<string>();
			windows.Add("SECRET_FIGHT_MEDIATOR");
			m_buildingDefaultWindowMap.Add(3, windows);

			windows = new List<string>();
			m_buildingDefaultWindowMap.Add(2, windows);

			windows = new List<string>();
			m_sceneDefaultWindowMap.Add(2, windows);

			windows = new List<string>();
			// In the game editor the navigation, top, role head and map windows are left out,
			// leaving only the control panel for city type 1.
			if (!GameCommonInfo.bGameEditor)
			{
				windows.Add("OFFICIAL_MAIN_NAVIGATION_MEDIATOR");
				windows.Add("TOP_MEDIATOR");
				windows.Add("ROLE_HEAD_MEDIATOR");
				windows.Add("MAP_MEDIATOR");
			}
			windows.Add("CONTROL_PANEL_MEDIATOR");
			m_cityDefaultWindowMap.Add(1, windows);

			windows = new List<string>();
			// Empty lists for copy types 10 and 18 still count as a match in showSceneWindows.
			// They stop the fallback to the scene-type map, and with nothing old or new, no steps
			// are queued.
			m_copyDefaultWindowMap.Add(10, windows);

			windows = new List<string>();
			if (!GameCommonInfo.bGameEditor)
			{
				windows.Add("OFFICIAL_MAIN_NAVIGATION_MEDIATOR");
				windows.Add("TOP_MEDIATOR");
				windows.Add("ROLE_HEAD_MEDIATOR");
				windows.Add("MAP_MEDIATOR");
			}
			windows.Add("CONTROL_PANEL_MEDIATOR");
			m_sceneDefaultWindowMap.Add(1, windows);

			windows = new List<string>();
			if (!GameCommonInfo.bGameEditor)
			{
				windows.Add("OFFICIAL_MAIN_NAVIGATION_MEDIATOR");
				windows.Add("ROLE_HEAD_MEDIATOR");
				windows.Add("TOP_MEDIATOR");
				windows.Add("MAP_MEDIATOR");
			}
			m_sceneDefaultWindowMap.Add(3, windows);

			windows = new List<string>();
			if (!GameCommonInfo.bGameEditor)
			{
				windows.Add("OFFICIAL_MAIN_NAVIGATION_MEDIATOR");
				windows.Add("MAP_MEDIATOR");
				windows.Add("ROLE_HEAD_MEDIATOR");
				windows.Add("TOP_MEDIATOR");
			}
			windows.Add("CONTROL_PANEL_MEDIATOR");
			m_sceneDefaultWindowMap.Add(4, windows);

			windows = new List<string>();
			windows.Add("CAMPUS_ENTRY_MEDIATOR");
			windows.Add("CONTROL_PANEL_MEDIATOR");
			windows.Add("TOP_MEDIATOR");
			m_sceneDefaultWindowMap.Add(5, windows);

			windows = new List<string>();
			windows.Add("SHIP_SEA_MEDIATOR");
			m_sceneDefaultWindowMap.Add(9, windows);

			windows = new List<string>();
			m_copyDefaultWindowMap.Add(18, windows);

			windows = new List<string>();
			windows.Add("CONTROL_PANEL_MEDIATOR");
			windows.Add("OFFICIAL_MAIN_NAVIGATION_MEDIATOR");
			windows.Add("TOP_MEDIATOR");
			windows.Add("ROLE_HEAD_MEDIATOR");
			windows.Add("MAP_MEDIATOR");
			m_sceneDefaultWindowMap.Add(11, windows);
		}

		/// <summary>
		/// Names in neither the fixed nor the ignore list count as common, unknown names included.
		/// </summary>
		public bool isCommonWindow(string window)
		{
			if (m_fixedWindowList.Contains(window))
			{
				return false;
			}
			if (m_ignoreWindowList.Contains(window))
			{
				return false;
			}
			return true;
		}

		public bool isIgnoreWindow(string window)
		{
			return m_ignoreWindowList.Contains(window);
		}

		public void hideAllWindow(EventDelegate.Callback callback = null)
		{
			closeWindows(CloseType.Window, callback);
		}

		public void hideAllFullScreen(EventDelegate.Callback callback = null)
		{
			closeWindows(CloseType.FullScreen, callback);
		}

		public void hideAllWindowAndFullScreen(EventDelegate.Callback callback = null)
		{
			closeWindows(CloseType.WindowAndFullScreen, callback);
		}

		/// <summary>
		/// While a Show step is running, that step's window list goes to requestStepData as the
		/// extra list for the All hide step. closeWindowsWith clears only the queue, not
		/// m_currentStep, so the list is still live at that point.
		/// </summary>
		public void hideAllWindows(EventDelegate.Callback callback = null)
		{
			if (m_currentStep != null && m_currentStep.stepType == WindowStepData.StepType.Show)
			{
				closeWindowsWith(m_currentStep.windows, CloseType.All, callback);
				return;
			}
			closeWindows(CloseType.All, callback);
		}

		/// <summary>
		/// Last registration wins.
		/// </summary>
		public void addWindowListener(string window, IWindowApplicationControllerEventListener listener)
		{
			if (!m_windowListnerMap.ContainsKey(window))
			{
				m_windowListnerMap.Add(window, listener);
			}
			else
			{
				m_windowListnerMap[window] = listener;
			}
		}

		/// <summary>
		/// Returns true when the caller may show the window itself, and false when steps were
		/// queued and the window will be shown through its listener's onApplyWindowShowSuccess. The
		/// countdown stops first, so reopening a hidden window keeps it from being destroyed. A
		/// name already in the running Show or ApplyShow step returns true, because the controller
		/// itself is showing it.
		/// </summary>
		public bool requestWindowShow(string window, bool fullscreen = false)
		{
			removeCountDownWindow(window);
			if (m_ignoreWindowList.Contains(window))
			{
				return true;
			}
			if (m_currentStep != null
				&& (m_currentStep.stepType == WindowStepData.StepType.Show || m_currentStep.stepType == WindowStepData.StepType.ApplyShow)
				&& m_currentStep.windows.Contains(window))
			{
				return true;
			}
			processControlStateWith(window, true);
			if (fullscreen)
			{
				// While LOADING, full-screen windows open without hiding others or blurring.
				if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING))
				{
					return true;
				}
				int stepCount = m_stepList.Count;
				createWindowSteps(window, fullscreen, true, CloseType.None, null, m_stepList, null);
				// With an empty queue the new steps start now. Otherwise they wait behind the
				// running sequence, and tryExecuteNextStep only acts if the current step is
				// waiting on this same window.
				if (m_stepList.Count > stepCount)
				{
					if (stepCount <= 0)
					{
						executeNextStep();
					}
					else
					{
						tryExecuteNextStep(window, true);
					}
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Mirror of requestWindowShow for hiding, without a LOADING check and without touching the
		/// countdown. Non-full-screen hides always return true immediately. A false result means
		/// the listener's onApplyWindowHideSuccess will do the hide later.
		/// </summary>
		public bool requestWindowHide(string window, bool fullscreen = false)
		{
			if (m_ignoreWindowList.Contains(window))
			{
				return true;
			}
			if (m_currentStep != null
				&& (m_currentStep.stepType == WindowStepData.StepType.Hide || m_currentStep.stepType == WindowStepData.StepType.ApplyHide)
				&& m_currentStep.windows.Contains(window))
			{
				return true;
			}
			if (fullscreen)
			{
				int stepCount = m_stepList.Count;
				createWindowSteps(window, fullscreen, false, CloseType.None, null, m_stepList, null);
				if (m_stepList.Count > stepCount)
				{
					if (stepCount <= 0)
					{
						executeNextStep();
					}
					else
					{
						tryExecuteNextStep(window, false);
					}
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Called after a window has actually appeared. It records the name, without duplicates,
		/// and reports the show to the running step so the sequence can advance.
		/// </summary>
		public void processWindowShow(string window, bool fullscreen = false)
		{
			if (m_ignoreWindowList.Contains(window))
			{
				return;
			}
			if (fullscreen && !m_shownFullScreenList.Contains(window))
			{
				m_shownFullScreenList.Add(window);
			}
			if (!m_shownWindowList.Contains(window))
			{
				m_shownWindowList.Add(window);
			}
			tryExecuteNextStep(window, true);
		}

		/// <summary>
		/// Called after a window has actually disappeared. The full-screen entry is removed only
		/// when fullscreen is true, so it should match the flag used on show. The window then
		/// starts its destroy countdown before the step is advanced.
		/// </summary>
		public void processWindowHide(string window, bool fullscreen = false)
		{
			if (m_ignoreWindowList.Contains(window))
			{
				return;
			}
			if (fullscreen && m_shownFullScreenList.Contains(window))
			{
				m_shownFullScreenList.Remove(window);
			}
			if (m_shownWindowList.Contains(window))
			{
				m_shownWindowList.Remove(window);
			}
			addCountDownWindow(window);
			tryExecuteNextStep(window, false);
		}

		protected void onCameraBlurComplete()
		{
			executeNextStep();
		}

		protected void onCameraUnBlurComplete()
		{
			executeNextStep();
		}

		/// <summary>
		/// Runs each time executeNextStep starts a step. Outside the editor it clears navigation
		/// and blocks global UI input while a sequence is running.
		/// </summary>
		protected void activeFullScreenProtect()
		{
			m_fullScreenNow = true;
			if (!GameCommonInfo.bGameEditor)
			{
				NavigationButton.clearCurrentNavigation();
				UIRootWrapper.instance.disableGlobalEvent(this);
			}
		}

		/// <summary>
		/// Undoes activeFullScreenProtect once per sequence: it re-evaluates the control panel,
		/// asks the registered window controller whether an NPC event may appear, and re-enables
		/// global input.
		/// </summary>
		protected void deactiveFullScreenProtect()
		{
			if (!m_fullScreenNow)
			{
				return;
			}
			m_fullScreenNow = false;
			processControlState();
			if (ApplicationControllerCenter.getInstance().windowApplicationController().isNPCEventCanShow())
			{
				ApplicationFacade.getInstance().SendNotification("SHOW_NPC_EVENT");
			}
			if (!GameCommonInfo.bGameEditor)
			{
				UIRootWrapper.instance.enableGlobalEvent(this);
			}
		}

		/// <summary>
		/// Sends SHOW_CONTROLPANEL or HIDE_CONTROLPANEL from the full isControlCanShow check, and
		/// clears player key state when hiding.
		/// </summary>
		protected void processControlState()
		{
			if (isControlCanShow())
			{
				ApplicationFacade.getInstance().SendNotification("SHOW_CONTROLPANEL");
			}
			else
			{
				ApplicationFacade.getInstance().SendNotification("HIDE_CONTROLPANEL");
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();
			}
		}

		/// <summary>
		/// Only the show case acts, hiding the panel as soon as a window outside m_needControlList
		/// opens. Hides are re-evaluated later through processControlState.
		/// </summary>
		protected void processControlStateWith(string window, bool showOrHide)
		{
			if (string.IsNullOrEmpty(window))
			{
				return;
			}
			if (showOrHide && !m_needControlList.Contains(window))
			{
				ApplicationFacade.getInstance().SendNotification("HIDE_CONTROLPANEL");
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();
			}
		}

		/// <summary>
		/// Undoes a pending show without starting a countdown. It reports as a show, so a Show,
		/// ApplyShow or Append step waiting on this name stops waiting. Unlike processWindowShow,
		/// it does not check the ignore list.
		/// </summary>
		public void cancelWindowShow(string window, bool fullscreen = false)
		{
			if (fullscreen && m_shownFullScreenList.Contains(window))
			{
				m_shownFullScreenList.Remove(window);
			}
			if (m_shownWindowList.Contains(window))
			{
				m_shownWindowList.Remove(window);
			}
			tryExecuteNextStep(window, true);
		}

		public void closeShownWindows(EventDelegate.Callback callback)
		{
			closeWindows(CloseType.All, callback);
		}

		protected void closeWindows(CloseType closeType, EventDelegate.Callback callback)
		{
			closeWindowsWith(null, closeType, callback);
		}

		/// <summary>
		/// clearSteps empties the queue first, so stepCount is always 0 and any new steps start
		/// immediately. The previous current step is abandoned when executeNextStep recycles it.
		/// </summary>
		protected void closeWindowsWith(List<string> list, CloseType closeType, EventDelegate.Callback callback)
		{
			clearSteps();
			int stepCount = m_stepList.Count;
			createWindowSteps(string.Empty, false, false, closeType, callback, m_stepList, list);
			if (m_stepList.Count > stepCount)
			{
				if (stepCount <= 0)
				{
					executeNextStep();
				}
			}
			else
			{
				tryNotifyAllWindowClosed(callback);
			}
		}

		/// <summary>
		/// The callback is deferred to the next frame through GlobalTimer rather than called
		/// inline.
		/// </summary>
		protected void tryNotifyAllWindowClosed(EventDelegate.Callback callback)
		{
			deactiveFullScreenProtect();
			if (callback != null)
			{
				GlobalTimer.getInstance().addNextFrameExecute(callback);
			}
		}

		/// <summary>
		/// Forgets what is shown without sending any hide notification. The windows themselves are
		/// not changed.
		/// </summary>
		public void clearShownWindows()
		{
			m_shownFullScreenList.Clear();
			m_shownWindowList.Clear();
			m_fixedCacheList.Clear();
		}

		public void clearCacheWindows()
		{
			m_fixedCacheList.Clear();
		}

		/// <summary>
		/// Chooses the windows for a scene, trying in order: building type, then copy type (scene
		/// type 2), sea handling (scene type 9) or city type (scene type 1), then scene type. For
		/// scene type 1 with city type 1, the five city windows are shown, followed by
		/// SCENE_WINDOW_SHOWN. While LOADING nothing happens and the callback is not called.
		/// sceneId must resolve to a SceneConfigData, because sceneConfig is dereferenced without a
		/// check.
		/// </summary>
		public void showSceneWindows(int sceneId, int buildingType, EventDelegate.Callback callback = null, bool bAdditive = false)
		{
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING))
			{
				return;
			}
			List<string> oldWindows = null;
			List<string> newWindows = null;
			if (m_buildingDefaultWindowMap.ContainsKey(buildingType))
			{
				oldWindows = m_shownWindowList;
				newWindows = m_buildingDefaultWindowMap[buildingType];
			}
			string endNotification = string.Empty;
			SceneConfigData sceneConfig = ConfigDataManagerCenter.getInstance().getData(10, sceneId) as SceneConfigData;
			if (newWindows == null)
			{
				if (sceneConfig.getSceneType() == 2)
				{
					CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9, sceneConfig.getSceneValue()) as CopyConfigData;
					if (copyConfig != null && m_copyDefaultWindowMap.ContainsKey(copyConfig.getCopyType()))
					{
						newWindows = m_copyDefaultWindowMap[copyConfig.getCopyType()];
					}
				}
				else if (sceneConfig.getSceneType() == 9)
				{
					// In a city, newWindows stays null and the scene-type map later supplies
					// SHIP_SEA_MEDIATOR. Outside a city, the empty copy-type 18 list is used, so
					// no steps are queued and the callback runs directly.
					if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
					{
						endNotification = "SCENE_WINDOW_SHOWN";
					}
					else if (m_copyDefaultWindowMap.ContainsKey(18))
					{
						newWindows = m_copyDefaultWindowMap[18];
					}
				}
				else
				{
					endNotification = "SCENE_WINDOW_SHOWN";
					if (sceneConfig.getSceneType() == 1)
					{
						CityConfigData cityConfig = ConfigDataManagerCenter.getInstance().getData(31, sceneConfig.getSceneValue()) as CityConfigData;
						if (cityConfig != null && m_cityDefaultWindowMap.ContainsKey(cityConfig.getCityType()))
						{
							newWindows = m_cityDefaultWindowMap[cityConfig.getCityType()];
						}
					}
				}
			}
			if (newWindows == null && m_sceneDefaultWindowMap.ContainsKey(sceneConfig.getSceneType()))
			{
				newWindows = m_sceneDefaultWindowMap[sceneConfig.getSceneType()];
			}
			// When bAdditive is set, queued steps are kept and the new ones run after them.
			// createSceneWindowSteps always appends at least two steps, so once inside this block
			// the method returns here, and the end notification and callback travel through the
			// queue.
			if ((newWindows != null && newWindows.Count > 0) || (oldWindows != null && oldWindows.Count > 0))
			{
				if (!bAdditive)
				{
					clearSteps();
				}
				int stepCount = m_stepList.Count;
				createSceneWindowSteps(oldWindows, newWindows, true, true, m_stepList, endNotification, callback);
				if (m_stepList.Count > stepCount)
				{
					if (stepCount <= 0)
					{
						executeNextStep();
					}
					return;
				}
			}
			// Reached only when there is nothing old or new to show, so the end notification and
			// callback are delivered immediately.
			if (!string.IsNullOrEmpty(endNotification))
			{
				ApplicationFacade.getInstance().SendNotification(endNotification);
			}
			if (callback != null)
			{
				callback();
			}
		}

		/// <summary>
		/// When a building type is mapped, its list becomes the old side and the copy or city list,
		/// which may be null, becomes the new side. Otherwise the copy or city list, falling back
		/// to the scene-type list, is the old side. Queued steps are always discarded. If nothing
		/// applies, the callback is not called. sceneId must resolve to a SceneConfigData.
		/// </summary>
		public void hideSceneWindows(int sceneId, int buildingType, EventDelegate.Callback callback = null)
		{
			List<string> oldWindows = null;
			List<string> newWindows = null;
			if (m_buildingDefaultWindowMap.ContainsKey(buildingType))
			{
				oldWindows = m_buildingDefaultWindowMap[buildingType];
			}
			SceneConfigData sceneConfig = ConfigDataManagerCenter.getInstance().getData(10, sceneId) as SceneConfigData;
			List<string> sceneWindows = null;
			if (sceneConfig.getSceneType() == 2)
			{
				CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData(9, sceneConfig.getSceneValue()) as CopyConfigData;
				if (copyConfig != null && m_copyDefaultWindowMap.ContainsKey(copyConfig.getCopyType()))
				{
					sceneWindows = m_copyDefaultWindowMap[copyConfig.getCopyType()];
				}
			}
			else if (sceneConfig.getSceneType() == 1)
			{
				CityConfigData cityConfig = ConfigDataManagerCenter.getInstance().getData(31, sceneConfig.getSceneValue()) as CityConfigData;
				if (cityConfig != null && m_cityDefaultWindowMap.ContainsKey(cityConfig.getCityType()))
				{
					sceneWindows = m_cityDefaultWindowMap[cityConfig.getCityType()];
				}
			}
			if (oldWindows != null)
			{
				newWindows = sceneWindows;
			}
			else
			{
				oldWindows = sceneWindows;
			}
			if (oldWindows == null)
			{
				if (!m_sceneDefaultWindowMap.ContainsKey(sceneConfig.getSceneType()))
				{
					return;
				}
				oldWindows = m_sceneDefaultWindowMap[sceneConfig.getSceneType()];
			}
			if ((newWindows != null && newWindows.Count > 0) || (oldWindows != null && oldWindows.Count > 0))
			{
				clearSteps();
				int stepCount = m_stepList.Count;
				// With showOrHide false, createSceneWindowSteps makes the first step a Show and
				// the second a Hide.
				createSceneWindowSteps(oldWindows, newWindows, false, false, m_stepList, string.Empty, callback);
				if (m_stepList.Count > stepCount && stepCount <= 0)
				{
					executeNextStep();
				}
			}
		}

		/// <summary>
		/// Duplicates are ignored.
		/// </summary>
		public void addSceneAppendWindow(string name)
		{
			if (!m_sceneAppendWindowList.Contains(name))
			{
				m_sceneAppendWindowList.Add(name);
			}
		}

		public void removeSceneAppendWindow(string name)
		{
			if (m_sceneAppendWindowList.Contains(name))
			{
				m_sceneAppendWindowList.Remove(name);
			}
		}

		public void clearSceneAppendWindows()
		{
			m_sceneAppendWindowList.Clear();
		}

		/// <summary>
		/// Names act as keys. A second add with the same name is ignored, even with a different
		/// body or response.
		/// </summary>
		public void addSceneAppendNotification(string name, string response, object body)
		{
			if (indexOfSceneAppendNotification(name) != -1)
			{
				return;
			}
			m_sceneAppendNotificationList.Add(new AppendNoti(name, body, response));
		}

		public void removeSceneAppendNotification(string name)
		{
			int index = indexOfSceneAppendNotification(name);
			if (index != -1)
			{
				m_sceneAppendNotificationList.RemoveAt(index);
			}
		}

		public void clearSceneAppendNotifications()
		{
			m_sceneAppendNotificationList.Clear();
		}

		/// <summary>
		/// Linear search by exact name. It returns -1 when the name is absent.
		/// </summary>
		protected int indexOfSceneAppendNotification(string name)
		{
			for (int i = 0; i < m_sceneAppendNotificationList.Count; i++)
			{
				if (m_sceneAppendNotificationList[i].name.Equals(name))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// False during big-skill mode or a function guide, or while a prompt other than Max or
		/// ComplexAuto is up and does not auto-disappear. It is also false if any shown window is
		/// outside m_needControlList. An empty shown list passes that last check.
		/// </summary>
		public bool isControlCanShow()
		{
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.BIG_SKILL_MODE))
			{
				return false;
			}
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FUNCTION_GUIDE_NOW))
			{
				return false;
			}
			if (PromptMediator.CurrentPrompt != PromptDefine.DisplayType.Max
				&& PromptMediator.CurrentPrompt != PromptDefine.DisplayType.ComplexAuto
				&& !PromptMediator.AutoDisappear)
			{
				return false;
			}
			foreach (string window in m_shownWindowList)
			{
				if (!m_needControlList.Contains(window))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Stricter than isControlCanShow about prompts, which block regardless of AutoDisappear.
		/// An empty shown list returns true before the full-screen check; otherwise any full-screen
		/// window or any block window prevents the NPC event.
		/// </summary>
		public bool isNPCEventCanShow()
		{
			if (PromptMediator.CurrentPrompt != PromptDefine.DisplayType.Max
				&& PromptMediator.CurrentPrompt != PromptDefine.DisplayType.ComplexAuto)
			{
				return false;
			}
			if (m_shownWindowList.Count <= 0)
			{
				return true;
			}
			if (m_shownFullScreenList.Count > 0)
			{
				return false;
			}
			foreach (string window in m_shownWindowList)
			{
				if (m_blockWindowList.Contains(window))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Fixed windows alone do not count as shown, but any full-screen window does.
		/// </summary>
		public bool hasWindowShown()
		{
			if (m_shownFullScreenList.Count > 0)
			{
				return true;
			}
			foreach (string window in m_shownWindowList)
			{
				if (!m_fixedWindowList.Contains(window))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Hiding sends WINDOW_DO_HIDE for every shown window and caches the fixed ones, but it
		/// does not edit m_shownWindowList itself; processWindowHide does that. The backward loop
		/// keeps indices valid if a hide reports back inside SendNotification. Showing only brings
		/// back the cached fixed windows, because others are not remembered.
		/// </summary>
		public void switchAllWindows(bool showOrHide)
		{
			if (!showOrHide)
			{
				for (int i = m_shownWindowList.Count - 1; i >= 0; i--)
				{
					string window = m_shownWindowList[i];
					if (m_fixedWindowList.Contains(window) && !m_fixedCacheList.Contains(window))
					{
						m_fixedCacheList.Add(window);
					}
					WindowNotificationVO vo = new WindowNotificationVO();
					vo.windowName = window;
					ApplicationFacade.getInstance().SendNotification("WINDOW_DO_HIDE", vo);
				}
			}
			else
			{
				if (m_fixedCacheList.Count <= 0)
				{
					return;
				}
				for (int i = m_fixedCacheList.Count - 1; i >= 0; i--)
				{
					WindowNotificationVO vo = new WindowNotificationVO();
					vo.windowName = m_fixedCacheList[i];
					ApplicationFacade.getInstance().SendNotification("WINDOW_DO_SHOW", vo);
				}
				m_fixedCacheList.Clear();
			}
		}

		private static string getPreloadPath(string mediatorName)
		{
			return ResourcePath.getUIPath(WindowMediatorNameDefine.getMediatorResByName(mediatorName));
		}

		/// <summary>
		/// Returns null on every call after the first. A new character counts as first-guide when
		/// experience is 0, level is at most 1 and guide 1 is incomplete; that sets
		/// FIRST_GUIDE_MODE and returns the guide list, whose entries, except the map, carry an
		/// "@@" prefix. Otherwise, a level 5 player on MID memory gets seven paths: NPC event, the
		/// five HUD windows and LEVEL_UP. On LOW memory only the NPC event path is returned.
		/// </summary>
		public List<string> getPreloadWindows()
		{
			if (m_preload)
			{
				return null;
			}
			m_preload = true;
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			bool isFirstGuide = !(roleData.getCurExp() > 0L
				|| roleData.getLevel() > 1
				|| ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(1));
			bool isLowLevel = roleData.getLevel() < 10;
			if (isFirstGuide)
			{
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FIRST_GUIDE_MODE, true);
				List<string> guideList = new List<string>();
				guideList.Add(string.Format("{0}{1}", "@@", getPreloadPath("CONTROL_PANEL_MEDIATOR")));
				guideList.Add(string.Format("{0}{1}", "@@", getPreloadPath("OFFICIAL_MAIN_NAVIGATION_MEDIATOR")));
				guideList.Add(string.Format("{0}{1}", "@@", getPreloadPath("ROLE_HEAD_MEDIATOR")));
				guideList.Add(string.Format("{0}{1}", "@@", getPreloadPath("TOP_MEDIATOR")));
				guideList.Add(string.Format("{0}{1}", "@@", getPreloadPath("NPC_TALK_MEDIATOR")));
				guideList.Add(string.Format("{0}{1}", "@@", getPreloadPath("GUIDE_TALK_MEDIATOR")));
				guideList.Add(string.Format("{0}{1}", "@@", getPreloadPath("LEVEL_UP_MEDIATOR")));
				if (GameCommonInfo.nMemoryLevel != GameCommonInfo.MachineLevel.LOW)
				{
					guideList.Add(getPreloadPath("MAP_MEDIATOR"));
				}
				return guideList;
			}
			List<string> preloadList = new List<string>();
			preloadList.Add(getPreloadPath("NPC_EVENT_MEDIATOR"));
			if (GameCommonInfo.nMemoryLevel != GameCommonInfo.MachineLevel.LOW)
			{
				preloadList.Add(getPreloadPath("CONTROL_PANEL_MEDIATOR"));
				preloadList.Add(getPreloadPath("OFFICIAL_MAIN_NAVIGATION_MEDIATOR"));
				preloadList.Add(getPreloadPath("ROLE_HEAD_MEDIATOR"));
				preloadList.Add(getPreloadPath("MAP_MEDIATOR"));
				preloadList.Add(getPreloadPath("TOP_MEDIATOR"));
				if (isLowLevel)
				{
					preloadList.Add(getPreloadPath("LEVEL_UP_MEDIATOR"));
				}
			}
			return preloadList;
		}

		/// <summary>
		/// Counterpart of tryExecuteNextStep for Notify steps. Each matching name is crossed off,
		/// and the queue advances once none remain.
		/// </summary>
		public void notifyExecuteNextStep(string notify)
		{
			if (m_currentStep != null
				&& m_currentStep.stepType == WindowStepData.StepType.Notify
				&& m_currentStep.windows.Contains(notify))
			{
				m_currentStep.windows.Remove(notify);
				if (m_currentStep.windows.Count <= 0)
				{
					executeNextStep();
				}
			}
		}

		/// <summary>
		/// Takes effect for countdowns started afterwards. Running countdowns keep their current
		/// remaining time.
		/// </summary>
		public void addWindowLifeTime(string window, float lifeTime)
		{
			m_windowLifeTimeMap[window] = lifeTime;
		}

		/// <summary>
		/// Duplicates are ignored via m_windowAliveStateMap, which destroyWindows and
		/// destroyAllWindows clear.
		/// </summary>
		public void addAliveWindow(string window)
		{
			if (m_windowAliveStateMap.ContainsKey(window))
			{
				return;
			}
			m_windowAliveStateMap.Add(window, true);
			m_aliveWindowList.Add(window);
		}

		public float getWindowLifeTime(string window)
		{
			if (m_windowLifeTimeMap.ContainsKey(window))
			{
				return m_windowLifeTimeMap[window];
			}
			return CurrentDestroyTime;
		}

		private bool isCountDownExcluded(string window)
		{
			return m_alwaysAliveWindowList.Contains(window)
				|| m_ignoreAliveWindowList.Contains(window)
				|| m_ignoreTimeWindowList.Contains(window);
		}

		/// <summary>
		/// A first hide adds the window to the end of the list with its full lifetime. A repeat
		/// hide resets the remaining time. On LOW and MID memory it also toggles the list entry,
		/// removing it when present and appending it when absent.
		/// </summary>
		public void addCountDownWindow(string window)
		{
			if (isCountDownExcluded(window))
			{
				return;
			}
			float lifeTime = getWindowLifeTime(window);
			if (!m_aliveCountDownWindowMap.ContainsKey(window))
			{
				m_aliveCountDownWindowMap.Add(window, lifeTime);
				m_aliveCountDownWindowList.Add(window);
			}
			else
			{
				m_aliveCountDownWindowMap[window] = lifeTime;
				if (NeedLimitAliveWindow)
				{
					int index = m_aliveCountDownWindowList.IndexOf(window);
					if (index != -1)
					{
						m_aliveCountDownWindowList.RemoveAt(index);
					}
					else
					{
						m_aliveCountDownWindowList.Add(window);
					}
				}
			}
		}

		/// <summary>
		/// Only the map entry is removed. The list entry becomes stale and is purged on the next
		/// updateWindowCountDown.
		/// </summary>
		public void removeCountDownWindow(string window)
		{
			if (isCountDownExcluded(window))
			{
				return;
			}
			if (m_aliveCountDownWindowMap.ContainsKey(window))
			{
				m_aliveCountDownWindowMap.Remove(window);
			}
		}

		/// <summary>
		/// deltaTime comes from the caller and is in the same units as the lifetimes. The backward
		/// loop lets RemoveAt run during iteration. Expired windows are destroyed immediately.
		/// </summary>
		public void updateWindowCountDown(float deltaTime)
		{
			if (m_aliveCountDownWindowList.Count <= 0)
			{
				return;
			}
			string window = string.Empty;
			for (int i = m_aliveCountDownWindowList.Count - 1; i >= 0; i--)
			{
				window = m_aliveCountDownWindowList[i];
				if (!m_aliveCountDownWindowMap.ContainsKey(window))
				{
					m_aliveCountDownWindowList.RemoveAt(i);
					continue;
				}
				m_aliveCountDownWindowMap[window] -= deltaTime;
				if (m_aliveCountDownWindowMap[window] <= 0f)
				{
					removeCountDownWindow(window);
					destroyWindow(window, true);
					m_aliveCountDownWindowList.RemoveAt(i);
				}
			}
			// At most one window is evicted per call: the entry at index 0. With the LOW cap of 5
			// and 7 entries, it takes two calls to get back down to 5.
			if (NeedLimitAliveWindow && m_aliveCountDownWindowList.Count > MaxWindowAliveCount)
			{
				window = m_aliveCountDownWindowList[0];
				m_aliveCountDownWindowList.RemoveAt(0);
				removeCountDownWindow(window);
				destroyWindow(window, true);
			}
		}

		/// <summary>
		/// The immediate flag travels in vo.data.
		/// </summary>
		public void destroyWindow(string window, bool destroyImmediately)
		{
			WindowNotificationVO vo = new WindowNotificationVO();
			vo.windowName = window;
			vo.data = destroyImmediately;
			ApplicationFacade.getInstance().SendNotification("WINDOW_DO_DESTROY", vo);
		}

		public void hideWindow(string window)
		{
			WindowNotificationVO vo = new WindowNotificationVO();
			vo.windowName = window;
			ApplicationFacade.getInstance().SendNotification("WINDOW_JUST_HIDE", vo);
		}

		/// <summary>
		/// If m_aliveWindowList is empty it returns before clearing the countdown state. Otherwise
		/// countdowns are dropped. Always-alive windows are hidden, except those in the ignore
		/// list, and every other window is destroyed without the immediate flag.
		/// </summary>
		public void destroyWindows()
		{
			if (m_aliveWindowList.Count <= 0)
			{
				return;
			}
			m_aliveCountDownWindowList.Clear();
			m_aliveCountDownWindowMap.Clear();
			m_windowAliveStateMap.Clear();
			for (int i = m_aliveWindowList.Count - 1; i >= 0; i--)
			{
				string window = m_aliveWindowList[i];
				if (m_alwaysAliveWindowList.Contains(window))
				{
					if (!m_ignoreWindowList.Contains(window))
					{
						hideWindow(window);
					}
				}
				else
				{
					destroyWindow(window, false);
				}
				m_aliveWindowList.RemoveAt(i);
			}
		}

		/// <summary>
		/// Queued steps are discarded, but m_currentStep and the shown lists are left alone. Alive,
		/// always-alive and ignore-alive names are merged without duplicates, minus the
		/// global-alive names, and destroyed in reverse order.
		/// </summary>
		public void destroyAllWindows()
		{
			clearSteps();
			List<string> destroyList = new List<string>();
			addDestroyWindow(m_aliveWindowList, destroyList);
			addDestroyWindow(m_alwaysAliveWindowList, destroyList);
			addDestroyWindow(m_ignoreAliveWindowList, destroyList);
			m_aliveWindowList.Clear();
			m_aliveCountDownWindowList.Clear();
			m_aliveCountDownWindowMap.Clear();
			m_windowAliveStateMap.Clear();
			for (int i = destroyList.Count - 1; i >= 0; i--)
			{
				destroyWindow(destroyList[i], false);
			}
			destroyList.Clear();
		}

		/// <summary>
		/// Skips global-alive names and names already queued for destruction.
		/// </summary>
		protected void addDestroyWindow(List<string> srcList, List<string> destroyList)
		{
			foreach (string window in srcList)
			{
				if (m_globalAliveWindowList.Contains(window) || destroyList.Contains(window))
				{
					continue;
				}
				destroyList.Add(window);
			}
		}

		/// <summary>
		/// Builds two steps from the old and new lists, at least one of which must be non-null,
		/// then adds optional append, notification and callback steps. For example, old [A,B,C] and
		/// new [B,D] with showOrHide true give Hide [A,C] then Show [B,D]. B is included in the
		/// Show even though it is already shown; collectWindowNotifications later drops it.
		/// </summary>
		protected void createSceneWindowSteps(List<string> oldWindows, List<string> newWindows, bool showOrHide, bool withAppend, List<WindowStepData> stepList, string endNotification, EventDelegate.Callback endCallback)
		{
			WindowStepData oldStep;
			WindowStepData newStep;
			if (showOrHide)
			{
				oldStep = WindowStepData.requestStepData(WindowStepData.StepType.Hide);
				newStep = WindowStepData.requestStepData(WindowStepData.StepType.Show);
			}
			else
			{
				oldStep = WindowStepData.requestStepData(WindowStepData.StepType.Show);
				newStep = WindowStepData.requestStepData(WindowStepData.StepType.Hide);
			}
			stepList.Add(oldStep);
			stepList.Add(newStep);
			if (oldWindows == null)
			{
				newStep.windows.AddRange(newWindows);
			}
			else if (newWindows == null)
			{
				oldStep.windows.AddRange(oldWindows);
			}
			else
			{
				int count = Mathf.Max(oldWindows.Count, newWindows.Count);
				for (int i = 0; i < count; i++)
				{
					if (i < oldWindows.Count)
					{
						string oldWindow = oldWindows[i];
						if (newWindows.Contains(oldWindow))
						{
							if (!newStep.windows.Contains(oldWindow))
							{
								newStep.windows.Add(oldWindow);
							}
						}
						else if (!oldStep.windows.Contains(oldWindow))
						{
							oldStep.windows.Add(oldWindow);
						}
					}
					if (i < newWindows.Count)
					{
						string newWindow = newWindows[i];
						if (!oldWindows.Contains(newWindow) && !newStep.windows.Contains(newWindow))
						{
							newStep.windows.Add(newWindow);
						}
					}
				}
			}
			// The append lists are emptied once queued, so they apply to a single scene switch.
			if (withAppend)
			{
				if (m_sceneAppendWindowList.Count > 0)
				{
					stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.Append, m_sceneAppendWindowList));
					m_sceneAppendWindowList.Clear();
				}
				if (m_sceneAppendNotificationList.Count > 0)
				{
					foreach (AppendNoti noti in m_sceneAppendNotificationList)
					{
						stepList.Add(WindowStepData.requestStepData(noti.name, noti.body, noti.response));
					}
					m_sceneAppendNotificationList.Clear();
				}
			}
			if (!string.IsNullOrEmpty(endNotification))
			{
				stepList.Add(WindowStepData.requestStepData(endNotification, null, string.Empty));
			}
			if (endCallback != null)
			{
				stepList.Add(WindowStepData.requestStepData(endCallback));
			}
		}

		/// <summary>
		/// Three modes. A full-screen show hides other full-screen and ordinary windows, blurs and
		/// then applies the show. A close type hides a group, unblurs and ends with a Close step
		/// carrying the callback. Anything else applies a hide. For a non-block window with only
		/// fixed windows shown, the show mode yields an empty Hide, Blur and ApplyShow; the empty
		/// Hide advances at once.
		/// </summary>
		protected void createWindowSteps(string window, bool isFullScreen, bool showOrHide, CloseType closeType, EventDelegate.Callback closeCallback, List<WindowStepData> stepList, List<string> closeList = null)
		{
			if (showOrHide)
			{
				if (!isFullScreen)
				{
					return;
				}
				// A block window also hides the fixed windows and caches them for later
				// restoration. A non-block window instead first re-shows any previously cached
				// fixed windows.
				bool isBlock = m_blockWindowList.Contains(window);
				if (m_shownFullScreenList.Count > 0)
				{
					stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.Hide, m_shownFullScreenList));
				}
				if (!isBlock)
				{
					if (m_fixedCacheList.Count > 0)
					{
						stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.Show, m_fixedCacheList));
					}
					m_fixedCacheList.Clear();
				}
				List<string> hideList = new List<string>();
				foreach (string shown in m_shownWindowList)
				{
					if (m_shownFullScreenList.Contains(shown))
					{
						continue;
					}
					if (m_fixedWindowList.Contains(shown))
					{
						if (!isBlock)
						{
							continue;
						}
						if (!m_fixedCacheList.Contains(shown))
						{
							m_fixedCacheList.Add(shown);
						}
					}
					hideList.Add(shown);
				}
				stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.Hide, hideList));
				if (!m_ignoreBlurWindowList.Contains(window))
				{
					stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.Blur));
				}
				else
				{
					stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.UnBlur, true));
				}
				stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.ApplyShow, new string[] { window }));
			}
			else if (closeType != CloseType.None)
			{
				// All hides every shown window, FullScreen only the full-screen ones, Window the
				// non-fixed, non-full-screen ones, and WindowAndFullScreen every non-fixed one.
				// Only Window keeps the blur.
				if (closeType == CloseType.All)
				{
					stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.Hide, m_shownWindowList, closeList));
				}
				else if (closeType == CloseType.FullScreen)
				{
					stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.Hide, m_shownFullScreenList));
				}
				else if (m_shownWindowList.Count > 0)
				{
					List<string> hideList = new List<string>();
					foreach (string shown in m_shownWindowList)
					{
						if (m_fixedWindowList.Contains(shown))
						{
							continue;
						}
						if (closeType == CloseType.Window && m_shownFullScreenList.Contains(shown))
						{
							continue;
						}
						hideList.Add(shown);
					}
					if (hideList.Count > 0)
					{
						stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.Hide, hideList));
					}
				}
				if (closeType != CloseType.Window)
				{
					stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.UnBlur, true));
				}
				if ((closeType == CloseType.FullScreen || closeType == CloseType.WindowAndFullScreen) && m_fixedCacheList.Count > 0)
				{
					stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.Show, m_fixedCacheList));
				}
				stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.Close, (object)closeCallback));
			}
			else
			{
				// Hide mode, used when closeType is None. Full-screen windows are then unblurred,
				// unless exempt, and the cached fixed windows are re-shown.
				stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.ApplyHide, new string[] { window }));
				if (isFullScreen)
				{
					if (!m_ignoreBlurWindowList.Contains(window))
					{
						stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.UnBlur));
					}
					if (m_fixedCacheList.Count > 0)
					{
						stepList.Add(WindowStepData.requestStepData(WindowStepData.StepType.Show, m_fixedCacheList));
					}
				}
			}
		}

		/// <summary>
		/// Recycles only the queued steps. m_currentStep stays in place until executeNextStep or
		/// onExecuteCloseComplete releases it.
		/// </summary>
		protected void clearSteps()
		{
			while (m_stepList.Count > 0)
			{
				WindowStepData step = m_stepList[m_stepList.Count - 1];
				m_stepList.RemoveAt(m_stepList.Count - 1);
				WindowStepData.recycleStepData(step);
			}
		}

		/// <summary>
		/// Hide reports match Hide and ApplyHide steps, while show reports match Show, ApplyShow
		/// and Append steps. Other step types ignore reports. With no sequence running, a hide
		/// re-evaluates the control panel, which may now be allowed back.
		/// </summary>
		protected void tryExecuteNextStep(string window, bool showOrHide)
		{
			if (m_currentStep == null)
			{
				if (!showOrHide)
				{
					processControlState();
				}
				return;
			}
			WindowStepData.StepType stepType = m_currentStep.stepType;
			bool showStep = (stepType == WindowStepData.StepType.Show || stepType == WindowStepData.StepType.ApplyShow) && showOrHide;
			bool hideStep = (stepType == WindowStepData.StepType.Hide || stepType == WindowStepData.StepType.ApplyHide) && !showOrHide;
			bool appendStep = stepType == WindowStepData.StepType.Append && showOrHide;
			if ((showStep || hideStep || appendStep) && m_currentStep.windows.Contains(window))
			{
				m_currentStep.windows.Remove(window);
				if (m_currentStep.windows.Count <= 0)
				{
					executeNextStep();
				}
			}
		}

		/// <summary>
		/// Steps that finish synchronously, such as an empty Hide or a Callback step, call back
		/// into this method. A run of instant steps therefore completes through nested calls. When
		/// the queue empties, the full-screen protection is lifted.
		/// </summary>
		protected void executeNextStep()
		{
			if (m_currentStep != null)
			{
				WindowStepData.recycleStepData(m_currentStep);
				m_currentStep = null;
			}
			if (m_stepList.Count > 0)
			{
				activeFullScreenProtect();
				m_currentStep = m_stepList[0];
				m_stepList.RemoveAt(0);
				executeStep(m_currentStep);
			}
			else
			{
				m_currentStep = null;
				onExecuteComplete();
			}
		}

		/// <summary>
		/// Drops names that are already in the wanted state: visible for a show, or hidden and not
		/// about to become visible for a hide. A name with no registered mediator is kept and
		/// notified. The backward loop allows RemoveAt.
		/// </summary>
		private List<WindowNotificationVO> collectWindowNotifications(WindowStepData step, bool showOrHide)
		{
			List<WindowNotificationVO> result = new List<WindowNotificationVO>();
			for (int i = step.windows.Count - 1; i >= 0; i--)
			{
				BaseAbstractWindowApplicationViewMediator mediator = ApplicationFacade.getInstance().RetrieveMediator(step.windows[i]) as BaseAbstractWindowApplicationViewMediator;
				bool alreadyDone;
				if (showOrHide)
				{
					alreadyDone = mediator != null && mediator.isWindowVisibled();
				}
				else
				{
					alreadyDone = mediator != null && !mediator.isWindowVisibled() && !mediator.isWindowWillBecomeVisible();
				}
				if (alreadyDone)
				{
					step.windows.RemoveAt(i);
				}
				else
				{
					WindowNotificationVO vo = new WindowNotificationVO();
					vo.windowName = step.windows[i];
					result.Add(vo);
				}
			}
			return result;
		}

		/// <summary>
		/// Names with no registered listener are removed from the step, so only windows with
		/// listeners can hold an Apply step open.
		/// </summary>
		private List<IWindowApplicationControllerEventListener> collectWindowListeners(WindowStepData step)
		{
			List<IWindowApplicationControllerEventListener> result = new List<IWindowApplicationControllerEventListener>();
			for (int i = step.windows.Count - 1; i >= 0; i--)
			{
				if (!m_windowListnerMap.ContainsKey(step.windows[i]))
				{
					step.windows.RemoveAt(i);
				}
				else
				{
					result.Add(m_windowListnerMap[step.windows[i]]);
				}
			}
			return result;
		}

		/// <summary>
		/// Each case either waits for an external report (a window process call, a blur callback or
		/// notifyExecuteNextStep) or advances immediately when nothing is left to wait for.
		/// </summary>
		protected void executeStep(WindowStepData step)
		{
			switch (step.stepType)
			{
			case WindowStepData.StepType.Show:
			case WindowStepData.StepType.Append:
			case WindowStepData.StepType.Hide:
				if (step.windows.Count > 0)
				{
					bool isShow = step.stepType != WindowStepData.StepType.Hide;
					List<WindowNotificationVO> notifications = collectWindowNotifications(step, isShow);
					if (notifications.Count > 0)
					{
						string notification = isShow ? "WINDOW_DO_SHOW" : "WINDOW_DO_HIDE";
						foreach (WindowNotificationVO vo in notifications)
						{
							ApplicationFacade.getInstance().SendNotification(notification, vo);
						}
						notifications.Clear();
						return;
					}
				}
				executeNextStep();
				break;
			case WindowStepData.StepType.ApplyShow:
			case WindowStepData.StepType.ApplyHide:
				if (step.windows.Count > 0)
				{
					bool isApplyShow = step.stepType == WindowStepData.StepType.ApplyShow;
					List<IWindowApplicationControllerEventListener> listeners = collectWindowListeners(step);
					if (listeners.Count > 0)
					{
						foreach (IWindowApplicationControllerEventListener listener in listeners)
						{
							if (isApplyShow)
							{
								listener.onApplyWindowShowSuccess();
							}
							else
							{
								listener.onApplyWindowHideSuccess();
							}
						}
						listeners.Clear();
						return;
					}
				}
				executeNextStep();
				break;
			case WindowStepData.StepType.Blur:
				if (GameCommonInfo.bGameEditor)
				{
					executeNextStep();
				}
				else
				{
					UIRootWrapper.instance.startUIBlur(new EventDelegate.Callback(onCameraBlurComplete));
				}
				break;
			case WindowStepData.StepType.UnBlur:
				if (GameCommonInfo.bGameEditor)
				{
					executeNextStep();
				}
				else
				{
					UIRootWrapper.instance.startUIUnBlur(new EventDelegate.Callback(onCameraUnBlurComplete), step.rightNow);
				}
				break;
			case WindowStepData.StepType.Close:
				// Close lifts the full-screen protection and runs the callback, but does not call
				// executeNextStep. When Close is the last step the current step is released; any
				// steps queued after it wait for another call to executeNextStep.
				tryNotifyAllWindowClosed(step.param as EventDelegate.Callback);
				onExecuteCloseComplete();
				break;
			case WindowStepData.StepType.Notify:
				// With names to wait for, the step stays current until notifyExecuteNextStep has
				// crossed off all of them.
				ApplicationFacade.getInstance().SendNotification(step.notification, step.param);
				if (step.windows.Count <= 0)
				{
					executeNextStep();
				}
				break;
			case WindowStepData.StepType.Callback:
				step.callback();
				executeNextStep();
				break;
			}
		}

		protected void onExecuteComplete()
		{
			deactiveFullScreenProtect();
		}

		/// <summary>
		/// Releases the Close step only if nothing else is queued, leaving the controller idle for
		/// the next request.
		/// </summary>
		protected void onExecuteCloseComplete()
		{
			if (m_stepList.Count <= 0)
			{
				if (m_currentStep != null)
				{
					WindowStepData.recycleStepData(m_currentStep);
				}
				m_currentStep = null;
			}
		}

		/// <summary>
		/// Pending scene notification; name is the key used for de-duplication, and body and
		/// response are passed to the Notify step.
		/// </summary>
		public class AppendNoti
		{
			public object body;
			public string name = string.Empty;
			public string response = string.Empty;

			public AppendNoti(string vName, object vBody, string vResponse)
			{
				name = vName;
				body = vBody;
				response = vResponse;
			}
		}

		/// <summary>
		/// None is not a close. In createWindowSteps it selects the single-window show or hide
		/// path.
		/// </summary>
		public enum CloseType
		{
			None = 0,
			Window = 1,
			FullScreen = 2,
			All = 3,
			WindowAndFullScreen = 4,
		}
	}
}

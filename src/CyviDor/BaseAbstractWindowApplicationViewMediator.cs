/*
 * Drives one PureMVC window mediator through a state machine (UNINIT, SHOW_WAIT, SHOW, HIDE_WAIT,
 * HIDE) in response to window notifications. It loads the window prefab on first show, attaches it
 * under the UI root and plays its open and close tween queues. A show goes from showWindow either
 * to a first-time package load (onInitPreFirstLoad, onLoadAssetComplete) or to reuse of the
 * existing GameObject, then waits for window controller permission through requestWindowShow or
 * onApplyWindowShowSuccess, then initialises through doInitShowWindowOnLoad and
 * onWindowInitialized, and ends in doStartUITweenIn; SHOW is set either inline or in
 * onUITweenerWrapperQueueComplete. Hiding mirrors this through hideWindowInner and
 * doStartUITweenOut. Requests that arrive mid-transition are parked in m_hideOnShown and
 * m_showOnHiden and replayed when the transition finishes, and subclasses customise each stage
 * through empty virtual hooks while the base keeps the order.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace CyviDor
{
	/// <summary>
	/// 抽象窗口界面类
	/// </summary>
	public class BaseAbstractWindowApplicationViewMediator : BaseApplicationViewMediator, IUITweenerWrapperQueuePlayerEventListener, ILoadAssetEventListener, IWindowApplicationControllerEventListener
	{
		#region 成员变量定义
		/// <summary>
		/// Asset path of the window prefab; when it is empty the load and initialisation paths skip
		/// every GameObject step and go straight to onWindowInitialized.
		/// </summary>
		protected string  m_viewType;							//界面类型
		/// <summary>
		/// Key of this window's queues in UITweenerWrapperManager, derived from m_viewType in the
		/// constructor; queue 0 is played to open the window and queue 1 to close it.
		/// </summary>
		protected string  m_tweenKey;							//TweenKey

		/// <summary>
		/// Current lifecycle state; SHOW_WAIT and HIDE_WAIT mark a transition in progress, and the
		/// completion paths set SHOW or HIDE once the tween is done or skipped.
		/// </summary>
		protected CommonEnumDefine.WindowState m_windowState;	//窗口状态
		protected GameObject m_window;							//窗口控制器
		protected UIWrapper m_windowWrapper;					//窗口包装器
		protected UIWindowAudio m_windowAudio;					//窗口音频

		protected GuideTargetContainer m_guideContainer;		//新手引导目标容器

		/// <summary>
		/// -1 means the window is not gated by a player system; see isWindowCanOpen.
		/// </summary>
		protected int m_openSystemID;							//窗口开启系统ID
		protected CommonEnumDefine.WindowLayerIndex m_layerIndex;		//窗口所在层级
		protected bool m_isFullScreen;							//是否是全屏窗口
		protected bool m_modeWindow;							//是否是模态窗口
		protected float m_modeAlpha;							//模态窗口透明度
		protected bool m_ignoreTweenInOut;						//忽略打开关闭动画
		protected bool m_initLayout;							//初始化UI布局
		protected bool m_tweenIgnoreUILock;						//动画忽略UILock

		protected UITweenerWrapperContainer m_tweener;			//动画控制器

		/// <summary>
		/// Set when showWindow was refused because the system is not open yet; GUIDE_COMPLETE_NOTI
		/// retries the show while it is set.
		/// </summary>
		protected bool m_waitShowForSystemOpen;					//等待系统打开时显示
		/// <summary>
		/// Deferred hide: set when WINDOW_DO_HIDE arrives during SHOW_WAIT and consumed by
		/// tryHideOnShown once the show completes.
		/// </summary>
		protected bool m_hideOnShown;							//界面显示时点击隐藏按钮
		/// <summary>
		/// Deferred show: set when WINDOW_DO_SHOW arrives during HIDE_WAIT and consumed by
		/// tryShowOnHiden once the hide completes.
		/// </summary>
		protected bool m_showOnHiden;							//界面隐藏时点击显示按钮
		/// <summary>
		/// True from the first showWindow without a window until onFirstTweenComplete runs, so a
		/// second show during the load does not start another load; destroyWindow clears it.
		/// </summary>
		protected bool m_firstLoadOn;							//是否需要首次加载界面资源
		protected bool m_showLoadUI;							//是否显示加载界面
		protected bool m_bgmVolumeDown;							//是否降低背景音乐声音
		/// <summary>
		/// Set after doInitUIs has run; lets isWindowVisibled report a SHOW_WAIT window that is
		/// already initialised.
		/// </summary>
		protected bool m_alreadyDoInitUIs;						//是否已经执行了界面初始化逻辑
		protected bool m_dontDestroyUIIfAlive;					//如果界面销毁前，重启程序，不清除界面

		/// <summary>
		/// Package load id from activePackageLoad; -1 when no load was started, and destroyWindow
		/// resets it after deactivating the load.
		/// </summary>
		protected int m_loadId = -1;							//加载类型
		/// <summary>
		/// Extra value handed to the open guide trigger; doInitGuide sends it once and resets it to
		/// 0.
		/// </summary>
		protected int m_openGuideTriggerValue = 0;				//界面打开引导时传递的参数
		
		/// <summary>
		/// Recorded when the window is first attached; the window sits at m_outPosition while it
		/// initialises and is moved back here one frame after it is prepared.
		/// </summary>
		protected Vector3 m_originPosition = Vector3.zero;	//界面原来位置
		protected Vector3 m_outPosition = Vector3.zero;		//界面出屏位置

		protected string m_openGuideKey = string.Empty;			//引导
		protected string m_closeGuideKey = string.Empty;		//引导

		private static Dictionary<string, int> s_mediatorValueMap;
		#endregion

		#region 初始化
		/// <summary>
		/// Registers this instance with the window controller under mediatorName, so controller
		/// callbacks reach it. Background music is lowered only for windows the controller reports
		/// as common and only when ignoreVolumeDown is false.
		/// </summary>
		public BaseAbstractWindowApplicationViewMediator(string mediatorName = "Mediator", string viewType = "", CommonEnumDefine.WindowLayerIndex layerIndex = CommonEnumDefine.WindowLayerIndex.UI,
			int openSystemID = -1, bool isFullScreen = false, bool modeWindow = false, float modeAlpha = 0f, bool ignoreTweenInOut = false, bool initLayout = false,
			bool showLoadUI = false, bool ignoreVolumeDown = false, bool tweenIgnoreLock = false)
			: base(mediatorName)
		{
			m_viewType = viewType;
			m_openSystemID = openSystemID;
			m_layerIndex = layerIndex;
			m_isFullScreen = isFullScreen;
			m_modeWindow = modeWindow;
			m_modeAlpha = modeAlpha;
			m_ignoreTweenInOut = ignoreTweenInOut;
			m_initLayout = initLayout;
			m_showLoadUI = showLoadUI;
			m_bgmVolumeDown = !ignoreVolumeDown && ApplicationControllerCenter.getInstance().windowApplicationController().isCommonWindow(mediatorName);
			m_tweenIgnoreUILock = tweenIgnoreLock;

			ApplicationControllerCenter.getInstance().windowApplicationController().addWindowListener(mediatorName, this);
			// Example: viewType "asset/ui_bag.kassetbundle" gives tweenKey "ui_bag", since each
			// Replace removes every occurrence; a viewType without "kassetbundle" is used
			// unchanged as the key.
			if(m_viewType.Contains("kassetbundle"))
			{
				m_tweenKey = m_viewType.Replace("asset/", string.Empty);
				m_tweenKey = m_tweenKey.Replace(".kassetbundle", string.Empty);
			}
			else
			{
				m_tweenKey = m_viewType;
			}

			// These keys pair with doInitGuide and doNotifyGuideOnClose; a mediator named BAG gets
			// OPEN__BAG and CLOSE__BAG.
			m_openGuideKey = string.Format("OPEN__{0}", m_mediatorName);
			m_closeGuideKey = string.Format("CLOSE__{0}", m_mediatorName);
		}
		#endregion

		#region 消息处理
		/// <summary>
		/// 初始化消息感兴趣通知
		/// </summary>
		protected override void initInterestsNotificationNameList ()
		{
			// Keeps the base class interests and adds the window lifecycle, guide, visual-toggle
			// and resize names; PureMVC only routes listed names to HandleNotification.
			base.initInterestsNotificationNameList ();
            m_interestNotificationNameList.Add ("WINDOW_JUST_SHOW");
            m_interestNotificationNameList.Add ("WINDOW_DO_SHOW");
            m_interestNotificationNameList.Add ("WINDOW_DO_DESTROY");
            m_interestNotificationNameList.Add ("WINDOW_DO_HIDE");
            m_interestNotificationNameList.Add ("WINDOW_JUST_HIDE");
			m_interestNotificationNameList.Add ("GUIDE_COMPLETE_NOTI");
            m_interestNotificationNameList.Add("WINDOW_DO_SHOW_VISUAL");
            m_interestNotificationNameList.Add("WINDOW_DO_HIDE_VISUAL");
            m_interestNotificationNameList.Add("SCREEN_RESIZE_NOTI");
		}
        
		/// <summary>
		/// 注意：处理接受的感兴趣消息通知
		/// </summary>
		/// <param name="notification">PureMVC消息实体</param>
		public override void HandleNotification (INotification notification)
		{
			// The four notifications checked first apply to this window whatever the body is, and
			// each returns without reaching handleNotificationInner.
			if (notification.Name.Equals ("GUIDE_COMPLETE_NOTI"))
			{
				// Retries a show that showWindow refused because the system was closed; the flag
				// is cleared only once isWindowCanOpen passes.
				if (m_waitShowForSystemOpen)
				{
					if (isWindowCanOpen ())
					{
						m_waitShowForSystemOpen = false;
						showWindow (false);
					}
				}
				return;
            }
            else if (notification.Name.Equals("WINDOW_DO_SHOW_VISUAL"))
            {
                // Visual toggles only flip the GameObject's active flag of a visible window that
                // the controller does not ignore; m_windowState is unchanged, so the window still
                // counts as shown.
                if (m_window != null && !ApplicationControllerCenter.getInstance().windowApplicationController().isIgnoreWindow(MediatorName) && isWindowVisibled())
                    m_window.gameObject.SetActive(true);
                return;
            }
            else if (notification.Name.Equals("WINDOW_DO_HIDE_VISUAL"))
            {
                if (m_window != null && !ApplicationControllerCenter.getInstance().windowApplicationController().isIgnoreWindow(MediatorName) && isWindowVisibled())
                    m_window.gameObject.SetActive(false);
                return;
            }
            else if (notification.Name.Equals("SCREEN_RESIZE_NOTI"))
            {
                onScreenResize();
                return;
            }

			// 解析传入参数
			object body = notification.Body;
			string type = notification.Name;
			
			// Lifecycle notifications target one window by name in a WindowNotificationVO; any
			// other body, or a VO for another window, goes to handleNotificationInner.
			WindowNotificationVO vo = null;
			if (body is WindowNotificationVO)
			{
				vo = body as WindowNotificationVO;
			}
			
			if (null != vo &&  vo.windowName == m_mediatorName)
			{
				switch (type)
				{
				case "WINDOW_JUST_SHOW":
					break;
					
				case "WINDOW_DO_SHOW":
					// A null GameObject forces UNINIT, so the show takes the load path whatever
					// the stored state says.
					if (m_window == null)
					{
						m_windowState = CommonEnumDefine.WindowState.UNINIT;
					}
					m_hideOnShown = false;
					// From HIDE or UNINIT the show starts now; during HIDE_WAIT it is deferred
					// until the close finishes; in SHOW or SHOW_WAIT only a pending hide is
					// cleared. Opening any window other than MAP_MEDIATOR from the first two cases
					// also sends HIDE_BIG_MAP.
					if (m_windowState == CommonEnumDefine.WindowState.HIDE || m_windowState == CommonEnumDefine.WindowState.UNINIT)
					{
                        if (!vo.windowName.Equals("MAP_MEDIATOR"))
                        {
                            ApplicationFacade.getInstance().SendNotification("HIDE_BIG_MAP");
                        }
						showWindow (false);
					}
					else if (m_windowState == CommonEnumDefine.WindowState.HIDE_WAIT)
					{
                        if (!vo.windowName.Equals("MAP_MEDIATOR"))
                        {
                            ApplicationFacade.getInstance().SendNotification("HIDE_BIG_MAP");
                        }
						m_showOnHiden = true;
					}
					break;
					
				case "WINDOW_DO_DESTROY":
					m_showOnHiden = false;
					// vo.data must hold a boxed bool here, otherwise the unboxing cast throws.
					destroyWindow ((bool)vo.data);
					break;
					
				case "WINDOW_DO_HIDE":
					m_showOnHiden = false;
					// A hide during SHOW_WAIT is remembered and run by tryHideOnShown when the
					// open completes; in HIDE, HIDE_WAIT or UNINIT it is ignored.
					if (m_windowState == CommonEnumDefine.WindowState.SHOW)
					{
						hideWindowInner (false);
					}
					else if (m_windowState == CommonEnumDefine.WindowState.SHOW_WAIT)
					{
						m_hideOnShown = true;
					}
					break;
					
				case "WINDOW_JUST_HIDE":
					m_showOnHiden = false;
					m_hideOnShown = false;
					// Forced hide: skips the controller request and the close tween, and also cuts
					// short an open or close already in progress.
					if (m_windowState == CommonEnumDefine.WindowState.SHOW || m_windowState == CommonEnumDefine.WindowState.SHOW_WAIT || m_windowState == CommonEnumDefine.WindowState.HIDE_WAIT)
					{
						hideWindowInner (true);
					}
					break;
					
				default:
					handleNotificationInner (notification);
					break;
				}
				
			}
			else
			{
				handleNotificationInner (notification);
			}
		}
		
		/// <summary>
		/// 设置窗口在系统打开时是否自动打开
		/// </summary>
		protected virtual void onNewSystemOpen(int systemId, bool guideMode)
		{
		}
		#endregion

		#region UI方法
		//--------------------------------------------------------------------------------------------------
		//						 辅助方法
		//--------------------------------------------------------------------------------------------------
		protected void setDontDestroyUIIfAlive(bool value)
		{
			m_dontDestroyUIIfAlive = value;
		}

		protected void modifyDontDestroyOnDisable(bool value)
		{
			// Sets the flag on the window GameObject through UIWrapperHelper; attach sets it and
			// detach clears it when m_dontDestroyUIIfAlive is set.
			UIWrapperHelper.instance.setDontDestroyOnDisable(m_window, value);
		}

		/// <summary>
		/// 窗口是否已经显示
		/// </summary>
		public bool isWindowVisibled()
		{
			// Visible means SHOW, or SHOW_WAIT once doInitUIs has run while the open tween may
			// still be playing; false whenever there is no window.
			if (null != m_window)
			{
				if(m_windowState == CommonEnumDefine.WindowState.SHOW)
				{
					return true;
				}
				else if(m_windowState == CommonEnumDefine.WindowState.SHOW_WAIT && m_alreadyDoInitUIs)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 窗口是否即将被显示
		/// </summary>
		public bool isWindowWillBecomeVisible()
		{
			if (m_windowState == CommonEnumDefine.WindowState.SHOW_WAIT)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 窗口是否即将被隐藏
		/// </summary>
		public bool isWindowWillBecomeInvisible()
		{
			if (m_windowState == CommonEnumDefine.WindowState.HIDE_WAIT)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 窗口是否显示完成
		/// </summary>
		public bool isWindowCompleteShown()
		{
			return CommonEnumDefine.WindowState.SHOW == m_windowState;
		}

		/// <summary>
		/// 窗口是否隐藏完成
		/// </summary>
		public bool isWindowCompleteHiden()
		{
			return CommonEnumDefine.WindowState.HIDE == m_windowState;
		}

		protected virtual bool isWindowCanOpen()
		{
			// Gating applies only in game, after login and for a window with a system id; in the
			// editor, before login or with id -1 the window may open. Otherwise the system must be
			// both open and allowed to show.
			if (!GameCommonInfo.bGameEditor && GameCommonInfo.bLoginSuccess && m_openSystemID != -1)
			{
				if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(m_openSystemID) ||
				    !ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysCanShow(m_openSystemID))
				{
					return false;
				}
			}
			return true;
		}

		protected virtual bool isWindowCanShow()
		{
			return true;
		}

		protected virtual bool showPromptIfSystenClosed()
		{
			return false;
		}

		public void showWindow(bool justShow = false)
		{
			// A refusal is reported with cancelWindowShow; only a refusal by isWindowCanOpen sets
			// m_waitShowForSystemOpen, so a later GUIDE_COMPLETE_NOTI can retry it, while a
			// refusal by isWindowCanShow is not retried.
			bool canOpen = isWindowCanOpen();
			if (!canOpen && showPromptIfSystenClosed())
			{
				string prompt = ConfigDataManagerCenter.getOpenStrWithoutSystemName(m_openSystemID);
				CyviDor.AppCC.instance.promptController.showPromptGuideBox(prompt, false, PromptDefine.AudioStyle.Common);
			}
			if ( !canOpen || !isWindowCanShow())
			{
				m_waitShowForSystemOpen = !canOpen;
				ApplicationControllerCenter.getInstance().windowApplicationController().cancelWindowShow(m_mediatorName, m_isFullScreen);
				return;
			}

			// Already opening: a second request must not restart the load or the tween.
			if (m_windowState == CommonEnumDefine.WindowState.SHOW_WAIT)
				return;

			ApplicationControllerCenter.getInstance().windowApplicationController().addAliveWindow(m_mediatorName);
			// No GameObject yet: the first call starts the package load, and later calls while
			// m_firstLoadOn is set only keep SHOW_WAIT. When onInitPreFirstLoad has nothing to
			// load, onPreFirstLoadComplete runs at once.
			if (null == m_window)
			{
				// 切换到显示中
				m_windowState = CommonEnumDefine.WindowState.SHOW_WAIT;
				
				// 第一次加载界面
				if (!m_firstLoadOn)
				{
					m_firstLoadOn = true;
					if (!onInitPreFirstLoad())
					{
						onPreFirstLoadComplete();
					}
				}
			}
			else
			{
				// 直接切换到显示中
				m_windowState = CommonEnumDefine.WindowState.SHOW_WAIT;

				// Reusing the existing window: with immediate permission the open sequence runs
				// here; the same sequence is in onApplyWindowShowSuccess.
				if (ApplicationControllerCenter.getInstance().windowApplicationController().requestWindowShow(m_mediatorName, m_isFullScreen))
				{
					doAddDisplayChildToParent ();				
					doInitUITween ();
					doVolumeDown ();
					doPrepareWindow ();
					doStartUITweenIn ();
				}
			}
		}
		
		public void hideWindow (bool forced = false)
		{
			// The public entry ignores repeated hides; hideWindowInner has no such guard, so
			// internal callers can force a hide from HIDE_WAIT.
			if (m_windowState == CommonEnumDefine.WindowState.HIDE || m_windowState == CommonEnumDefine.WindowState.HIDE_WAIT)
			{
				return;
			}

			hideWindowInner(forced);
		}

		protected void hideWindowInner (bool forced = false)
		{
			// A window that may not open is left as it is, apart from dropping a pending
			// system-open wait.
			if (!isWindowCanOpen ())
			{
				m_waitShowForSystemOpen = false;
				return;
			}

			// A normal hide needs the controller's permission, here or in
			// onApplyWindowHideSuccess; a forced hide skips both the permission and HIDE_WAIT and
			// finishes synchronously through skip=true.
			if (!forced)
			{
				// 切换到隐藏中
				m_windowState = CommonEnumDefine.WindowState.HIDE_WAIT;
				if (ApplicationControllerCenter.getInstance().windowApplicationController().requestWindowHide(m_mediatorName, m_isFullScreen))
				{
					removeEvent ();
					doPrepareHideWindow ();
					doStartUITweenOut ();
				}
			}
			else
			{
				removeEvent ();
				doPrepareHideWindow ();
				doStartUITweenOut (true);		
			}
		}
		
		/// <summary>
		/// 销毁界面
		/// </summary>
		public void destroyWindow (bool immediately)
		{
			// The pending package load is deactivated by id before teardown; m_loadId is -1 when
			// none was started.
			ApplicationControllerCenter.getInstance().loadApplicationController().deactivePackageLoad(m_loadId);
			// Only states in which the window may be attached are detached from the UI root; HIDE
			// and UNINIT windows are already removed.
			if (m_windowState == CommonEnumDefine.WindowState.SHOW || 
			    m_windowState == CommonEnumDefine.WindowState.SHOW_WAIT ||
			    m_windowState == CommonEnumDefine.WindowState.HIDE_WAIT)
			{
				doRemoveDisplayChildFromParent ();
			}

			// 切换当前界面状态: 还未显示
			m_windowState = CommonEnumDefine.WindowState.UNINIT;
			
			if(null != m_window)
			{
				// Teardown order: subclass cleanup while the GameObject still exists, then the
				// tween queues under m_tweenKey, then the GameObject itself.
				doDestroyWindowInner ();
				UITweenerWrapperManager.instance.clearTweenerQueues (m_tweenKey);
				UIWrapperHelper.instance.destroy(m_window, true);
				m_window = null;
			}
			m_windowWrapper = null;
			m_windowAudio = null;
			m_tweener = null;
			m_guideContainer = null;
			
			// Per-show flags return to their initial values so the next showWindow starts a fresh
			// first load; the prefab asset is released last.
			m_waitShowForSystemOpen = false;
			
			m_loadId = -1;
			m_alreadyDoInitUIs = false;
			m_firstLoadOn = false;
			m_showOnHiden = false;
			m_hideOnShown = false;
			m_openGuideTriggerValue = 0;
			onUnInitLoadAssets();
		}
		#endregion

		#region UI资源方法
		protected virtual void doDestroyWindowInner()
		{
		}

		protected void onUnInitLoadAssets()
		{
			// 卸载资源
			ApplicationControllerCenter.getInstance().loadApplicationController().destroyAsset(LoadApplicationController.LoadAssetType.GameObject, 
			                                                                                   ResourcePath.getUIPath(m_viewType));
			onUnInitLoadAssetsInner();
		}

		protected virtual void onUnInitLoadAssetsInner()
		{
		}
		#endregion

		#region UI功能方法
		//--------------------------------------------------------------------------------------------------
		//						 UI功能
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// 初始化第一次加载
		/// </summary>
		/// <returns><c>true</c>, if init pre first load was oned, <c>false</c> otherwise.</returns>
		protected bool onInitPreFirstLoad()
		{
			if (!string.IsNullOrEmpty(m_viewType))
			{
				// With a prefab: opens a package load, calls onInitPreFirstLoadInner after
				// m_loadId is set (its result is ignored here), adds the prefab and starts the
				// load with this as listener, so the result arrives in onLoadAssetComplete.
				// Returning true tells showWindow to wait.
				m_loadId = ApplicationControllerCenter.getInstance().loadApplicationController().activePackageLoad(m_mediatorName, m_showLoadUI);
				onInitPreFirstLoadInner();
				ApplicationControllerCenter.getInstance().loadApplicationController().addPackageLoadAsset(m_loadId, LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getUIPath(m_viewType), m_viewType, null, false, false);
				ApplicationControllerCenter.getInstance().loadApplicationController().startPackageLoad(m_loadId, m_mediatorName, this);
				
				return true;
			}
			else
			{
				// Without a prefab, a load runs only if the override returns true, and it is
				// started with m_loadId as the override left it, -1 unless it assigned one; false
				// tells showWindow to continue at once.
				if(onInitPreFirstLoadInner())
				{
					ApplicationControllerCenter.getInstance().loadApplicationController().startPackageLoad(m_loadId, m_mediatorName, this);				
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		protected virtual bool onInitPreFirstLoadInner()
		{
			return false;
		}

		/// <summary>
		/// 当界面资源预加载完成时
		/// </summary>
		protected void onPreFirstLoadComplete()
		{
			// 通知窗口控制器
			if (ApplicationControllerCenter.getInstance().windowApplicationController().requestWindowShow(m_mediatorName, m_isFullScreen))
			{
				// Runs only when the controller grants the show here; onApplyWindowShowSuccess
				// also reaches onFirstTweenComplete while m_firstLoadOn is still true.
				onFirstTweenComplete();
			}
		}

		/// <summary>
		/// 初始化第一次打开界面
		/// </summary>
		protected void doInitShowWindow()
		{
			// Windows without a prefab skip the GameObject setup and go straight to
			// onWindowInitialized.
			if (string.IsNullOrEmpty(m_viewType))
			{
				onWindowInitialized();
			}
			else
			{
				doInitShowWindowOnLoad(m_window);
			}
		}
		
		protected void doInitShowWindowOnLoad(GameObject view)
		{
			// Components are read before the window is attached; layout and tween init run after
			// attach, and the local position is recorded after doInitUIsFirst.
			m_window = view;
			if (null != m_window)
			{
				m_windowWrapper = view.GetComponent<UIWrapper>();
				if(!GameCommonInfo.bGameEditor)
				{
					UIRootWrapper.instance.resetWindowPriority(m_window, m_windowWrapper, m_layerIndex);
				}
				// Prefabs arrive deactivated from onLoadAssetComplete, so the window is activated
				// before its components are read.
				if(!m_window.gameObject.activeSelf)
				{
					m_window.SetActive(true);
				}
				m_windowAudio = view.GetComponent<UIWindowAudio>();
				m_tweener = m_window.GetComponent<UITweenerWrapperContainer>();
				if (null != m_tweener)
				{
					m_tweener.alwaysIgnoreUILock = m_tweenIgnoreUILock;	
				}
				m_guideContainer = m_window.GetComponent<GuideTargetContainer>();
				doAddDisplayChildToParent ();
				onInitAddedDisplayChild();
				doInitUITween ();
				doInitUIsFirst(m_window);
					
				m_originPosition = m_window.transform.localPosition;
				// The window stays active but off-screen while it initialises: origin (0, 50, 0)
				// gives (-10000, 50, 0), and onWindowInitializedLater moves it back.
				m_outPosition = m_originPosition + new Vector3(-10000f, 0f, 0f);
				doMoveWindow(true);
				// With a UIWrapper, initialisation continues from its callback; without one it
				// continues on the next frame.
				if (null != m_windowWrapper)
				{
					m_windowWrapper.setInitializeCallback(onWindowInitialized);
				}
				else
				{
					GlobalTimer.getInstance().addNextFrameExecute (onWindowInitialized);
				}
			}
			else
			{
				// Null view: initialisation and the open tween run without a GameObject and
				// without the off-screen step.
				doInitUIs(m_window);
				m_alreadyDoInitUIs = true;
				doVolumeDown();
				doPrepareWindow ();
				doStartUITweenIn ();
			}
		}
		
		protected void onWindowInitialized()
		{
			// doInitUIs runs before m_alreadyDoInitUIs is set; the open queue is prepared now but
			// started one frame later in onWindowInitializedLater.
			doInitUIs (m_window);
			m_alreadyDoInitUIs = true;
			doVolumeDown();
			doPrepareWindow ();
			doPrepareUITweenIn ();
			GlobalTimer.getInstance().addNextFrameExecute(onWindowInitializedLater);
		}

		protected void onWindowInitializedLater()
		{
			// Puts the window back at m_originPosition, then starts the open sequence, which ends
			// in SHOW either inline or through the tween callback.
			doMoveWindow(false);
			doStartUITweenIn();
		}

		/// <summary>
		/// Overload matching the UIWrapper initialise callback; the wrapper argument is not used.
		/// </summary>
		protected void onWindowInitialized(UIWrapper wrapper)
		{
			onWindowInitialized ();
		}
		
		/// <summary>
		/// 移动窗口界面
		/// </summary>
		protected void doMoveWindow(bool outofScreen)
		{
			// Does nothing before the window exists; both stored positions are only set by
			// doInitShowWindowOnLoad.
			if(null == m_window)
			{
				return;
			}
			
			if(outofScreen)
			{
				m_window.transform.localPosition = m_outPosition;
			}
			else
			{
				m_window.transform.localPosition = m_originPosition;
			}
		}

		
		/// <summary>
		/// 初始化引导相关信息
		/// </summary>
		protected void doInitGuide ()
		{
			// Each non-null guide target reports its position and its creation under the container
			// name before the open guide key is completed and started again.
			if (null != m_guideContainer && m_guideContainer.targets.Count > 0)
			{
				for (int i = 0, max = m_guideContainer.targets.Count; i < max; i++)
				{
					if (null == m_guideContainer.targets[i])
						continue;
					
					m_guideContainer.targets[i].notifyPositionChange(); // 通知更新位置
					m_guideContainer.targets[i].notifyCreateComplete(m_guideContainer.containerName); // 通知创建成功
				}
			}

			// 开始后面的引导
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(m_openGuideKey);
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart(m_openGuideKey);
			// The trigger carries this window's name and m_openGuideTriggerValue, which is then
			// reset to 0 so the value is sent only once.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(500, new object[]{m_mediatorName, m_openGuideTriggerValue});
			m_openGuideTriggerValue = 0;
		}

		protected void doNotifyGuideOnClose()
		{
			// Close counterpart of doInitGuide; its trigger carries the window name and the
			// current scene from the terrain controller.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(m_closeGuideKey);
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart(m_closeGuideKey);
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(499, new object[]{m_mediatorName, ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene()});
		}
		
		/// <summary> 
		/// 打开界面
		/// </summary>
		protected void tryShowOnHiden()
		{
			// Replays a show deferred during HIDE_WAIT; each hide completion path calls it last,
			// and the flag is cleared first so the replay cannot repeat.
			if (m_showOnHiden)
			{
				m_showOnHiden = false;
				showWindow (false);
			}
		}
		
		/// <summary> 
		/// 隐藏界面
		/// </summary>
		protected void tryHideOnShown()
		{
			// Replays a hide deferred during SHOW_WAIT; each show completion path calls it last,
			// with the flag cleared first.
			if (m_hideOnShown)
			{
				m_hideOnShown = false;
				hideWindowInner (false);
			}
		}
		
		protected void onFirstTweenComplete()
		{
			// Guarded by m_firstLoadOn, so first-load initialisation runs once even when both
			// onPreFirstLoadComplete and onApplyWindowShowSuccess reach it; the flag is cleared
			// before initialising.
			if (m_firstLoadOn)
			{
				m_firstLoadOn = false;
				if (string.IsNullOrEmpty(m_viewType))
				{
					onWindowInitialized();
				}
				else
				{
					doInitShowWindowOnLoad (m_window);
				}
			}
		}

		protected void doInitLayoutChildren(Transform go)
		{
			// Walks the descendants depth-first, not the node passed in. A child with a UIWrapper
			// is checked only for full-screen layout; otherwise a UISpriteWrapper may get layout
			// and full-screen extend; otherwise a UILabelWrapper may get layout. A child that
			// received any of these is not descended into, and every other child is searched
			// recursively.
			int childCount = go.transform.childCount;
			UIWrapper wrapper = null;
			UISpriteWrapper spriteWrapper = null;
			UILabelWrapper labelWrapper = null;
			Transform child = null;
			for(int i = 0; i < childCount; i++)
			{
				child = go.transform.GetChild(i);
				wrapper = child.GetComponent<UIWrapper>();
				if(null != wrapper)
				{
					if(wrapper.enableFullScreenLayout)
					{
						wrapper.initScreenLayoutInfos();
						UIWrapperLayout.instance.setUIFullScreenLayout(wrapper.gameObject, wrapper.fullScreenLayout, wrapper.getOriginGlobalPosition());
						continue;
					}
				}
				else
				{
					spriteWrapper = child.GetComponent<UISpriteWrapper>();
					if(null != spriteWrapper)
					{
						bool specWrapper = false;
						if(spriteWrapper.enableFullScreenLayout)
						{
							spriteWrapper.initScreenLayoutInfos();
							UIWrapperLayout.instance.setUIFullScreenLayout(spriteWrapper.gameObject, spriteWrapper.fullScreenLayout, spriteWrapper.getOriginGlobalPosition());
							specWrapper = true;
						}
						if (spriteWrapper.enableFullScreenExtend)
						{
							UIWrapperLayout.instance.setUIFullScreenExtend(spriteWrapper, spriteWrapper.fullScreenExtendDirection, spriteWrapper.fullScreenExtendPadding, spriteWrapper.fullScreenExtendReverse);
							specWrapper = true;
						}
						if(specWrapper)
						{
							continue;
						}
					}
					else
					{
						labelWrapper = child.GetComponent<UILabelWrapper>();
						if(null != labelWrapper && labelWrapper.enableFullScreenLayout)
						{
							labelWrapper.initScreenLayoutInfos();
							UIWrapperLayout.instance.setUIFullScreenLayout(labelWrapper.gameObject, labelWrapper.fullScreenLayout, labelWrapper.getOriginGlobalPosition());
							continue;
						}
					}
				}
				
				doInitLayoutChildren(child);
			}
		}
        
        protected virtual void onScreenResize()
        {
            // Resize reaches the wrapper only while the window counts as visible.
            if (isWindowVisibled() && null != m_windowWrapper)
                m_windowWrapper.resize();
        }
        #endregion

        #region UI动态加载方法 & UI动画设置
        //--------------------------------------------------------------------------------------------------
        //						 UI动态加载根节点
        //--------------------------------------------------------------------------------------------------
        protected void doAddDisplayChildToParent()
		{
			// Attaches under the UI root (or the editor root), applies the dont-destroy flag in
			// game, and resets scale to one after the parent change.
			if(null == m_window)
			{
				return;
			}

			if(!GameCommonInfo.bGameEditor)
			{
				doAddDisplayChildInGame();
				if (m_dontDestroyUIIfAlive)
				{
					modifyDontDestroyOnDisable(true);
				}
			}
			else
			{
				doAddDisplayChildInEditor();
			}
			m_window.transform.localScale = Vector3.one;
		}
		
		protected void doRemoveDisplayChildFromParent()
		{
			if(null == m_window)
			{
				return;
			}
			
			// Detach reverses attach: the dont-destroy flag is cleared before the window leaves
			// the root.
			if(!GameCommonInfo.bGameEditor)
			{
				if (m_dontDestroyUIIfAlive)
				{
					modifyDontDestroyOnDisable(false);
				}
				doRemoveDisplayChildInGame();
			}
			else
			{
				doRemoveDisplayChildInEditor();
			}
		}

		protected virtual void doAddDisplayChildInEditor()
		{
			// In the editor the window is parented to an existing UIRoot, on its layer and at the
			// origin; when none exists NGUITools creates one, but the window is not parented to
			// it. Whichever root is found gets constrained scaling with the default height.
			UIRoot root = GameObject.FindObjectOfType<UIRoot>();
			if (null != root)
			{
				m_window.layer = root.gameObject.layer;
				m_window.transform.parent = root.transform;
				m_window.transform.localScale = Vector3.one;
				m_window.transform.localPosition = Vector3.zero;
			}
			else
			{
				UIPanel panel = NGUITools.CreateUI (false);
				root = panel.GetComponent<UIRoot>();
			}
			
			if (null != root)
			{
				// 自动比例
				root.scalingStyle = UIRoot.Scaling.Constrained;
				root.manualHeight = GameCommonInfo.DEFAULT_GAME_WINDOW_HEIGHT;
			}
			
			m_window.SetActive(true);
		}
		
		protected virtual void doAddDisplayChildInGame()
		{
			// The wrapper overload is used when the prefab carries a UIWrapper; both pass the
			// pivot, layer and modal settings from the constructor.
			if (null != m_windowWrapper)
			{
				UIRootWrapper.instance.showWindow(m_windowWrapper, UIWidget.Pivot.Center, m_layerIndex, m_modeWindow, m_modeAlpha);
			}
			else
			{
				UIRootWrapper.instance.showWindow(m_window, UIWidget.Pivot.Center, m_layerIndex, m_modeWindow, m_modeAlpha);
			}
		}
		
		protected virtual void doRemoveDisplayChildInEditor()
		{
			m_window.SetActive(false);
		}
		
		protected virtual void doRemoveDisplayChildInGame()
		{
			// Without a UIRootWrapper instance the window is only deactivated.
			if (null != UIRootWrapper.instance)
			{
				if (null != m_windowWrapper)
				{
					UIRootWrapper.instance.hideWindow(m_windowWrapper, m_layerIndex, m_modeWindow);
				}
				else
				{
					UIRootWrapper.instance.hideWindow(m_window, m_layerIndex, m_modeWindow);
				}
			}
			else
			{
				m_window.SetActive(false);
			}
		}

		protected void doVolumeDown()
		{
			// Lowers background music by passing this mediator, as the matching unVolumeDown in
			// doVolumeRestore does, then plays the window's own BGM. A UIWindowWrapper's id takes
			// precedence over a UIWindowAudio component, and an id of 0 plays nothing.
			if(m_bgmVolumeDown)
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().volumeDown(this);
            }

            if (m_windowWrapper is UIWindowWrapper)
            {
                if ((m_windowWrapper as UIWindowWrapper).audioId_bgm != 0)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByUI((m_windowWrapper as UIWindowWrapper).audioId_bgm);
                }
            }
            else if (m_windowAudio != null && m_windowAudio.audioId_bgm != 0)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByUI(m_windowAudio.audioId_bgm);
            }
        }
        protected void doVolumeRestore()
        {
			// Undoes doVolumeDown with the same choice of source, so both must see the same
			// m_windowWrapper and m_windowAudio.
			if(m_bgmVolumeDown)
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().unVolumeDown(this);
            }

            if (m_windowWrapper is UIWindowWrapper)
            {
                if ((m_windowWrapper as UIWindowWrapper).audioId_bgm != 0)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByUI((m_windowWrapper as UIWindowWrapper).audioId_bgm);
                }
            }
            else if (m_windowAudio != null && m_windowAudio.audioId_bgm != 0)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByUI(m_windowAudio.audioId_bgm);
            }
		}
		
		//--------------------------------------------------------------------------------------------------
		//						 UI动画
		//--------------------------------------------------------------------------------------------------
		protected void doInitUITween()
		{
			// Calls init on every non-null tweener; runs on each attach before the open tween.
			if(null != m_tweener)
			{
				for (int i = 0, max = m_tweener.tweeners.Count; i < max; i++)
				{
					if (null == m_tweener.tweeners[i])
						continue;
					
					m_tweener.tweeners[i].init ();
				}
			}
		}

		protected void doPrepareUITweenIn()
		{
			// Prepares queue 0 under m_tweenKey one frame before doStartUITweenIn plays it.
			UITweenerWrapperManager.instance.prepareTweenerQueue (m_tweenKey, 0);
		}
		
		protected void doStartUITweenIn()
		{
            // The open sound comes from a UIWindowWrapper when the prefab has one, otherwise from
            // UIWindowAudio.
            if (m_windowWrapper is UIWindowWrapper)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound((m_windowWrapper as UIWindowWrapper).audioId_open);
            }
            else if (m_windowAudio != null)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(m_windowAudio.audioId_open);
            }

            // If tweens are disabled or queue 0 does not play, each tweener on an active, really
            // visible object is snapped to its end state and the SHOW completion runs inline;
            // otherwise it runs in onUITweenerWrapperQueueComplete with SHOW as the parameter, so
            // both paths must stay in step.
            if (m_ignoreTweenInOut || !UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 0, null, false, this, CommonEnumDefine.WindowState.SHOW))
            {
                if (null != m_tweener)
                {
                    int max = m_tweener.tweeners.Count;
                    UIWrapper wrapper = null;
                    for (int i = 0; i < max; i++)
                    {
                        if (null == m_tweener.tweeners[i])
                            continue;
                        if (!m_tweener.tweeners[i].gameObject.activeSelf)
                            continue;
                        if (!m_tweener.tweeners[i].gameObject.activeInHierarchy)
                            continue;

                        wrapper = m_tweener.tweeners[i].gameObject.GetComponent<UIWrapper>();
                        if (null != wrapper && !wrapper.getRealVisible())
                            continue;

                        m_tweener.tweeners[i].completeTweenerState(false);
                    }
                }
				
                // Completion order: the controller learns of the show, the state becomes SHOW,
                // events are added, subclasses react, guides fire, and a hide deferred during
                // SHOW_WAIT runs last.
                ApplicationControllerCenter.getInstance().windowApplicationController().processWindowShow(m_mediatorName, m_isFullScreen);
                m_windowState = CommonEnumDefine.WindowState.SHOW;
                addEvent();
                doShowWindowInner();
                doInitGuide();
                tryHideOnShown();
            }
        }

        protected void doStartUITweenOut(bool skip = false)
        {
            // Stops whatever queue is running under the key, such as an unfinished open tween,
            // before queue 1 is played.
            doStopUITween();
            if (m_windowWrapper is UIWindowWrapper)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound((m_windowWrapper as UIWindowWrapper).audioId_close);
            }
            else if (m_windowAudio != null)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(m_windowAudio.audioId_close);
            }

            // skip is set by a forced hide. The inline HIDE completion matches the callback:
            // detach, restore music, notify the controller, set HIDE, run the close guide, then
            // replay a deferred show.
            if (m_ignoreTweenInOut || skip || !UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 1, null, false, this, CommonEnumDefine.WindowState.HIDE))
            {
                doHideWindowInner();
                doRemoveDisplayChildFromParent();
                doVolumeRestore();
                ApplicationControllerCenter.getInstance().windowApplicationController().processWindowHide(m_mediatorName, m_isFullScreen);
                m_windowState = CommonEnumDefine.WindowState.HIDE;
                doNotifyGuideOnClose();
                tryShowOnHiden();
            }
        }
        
        protected void doStopUITween()
        {
			UITweenerWrapperManager.instance.stopTweenerQueue (m_tweenKey);
		}
		#endregion

		#region 侦听方法
		/// <summary>
		/// Receives every notification not consumed above, including lifecycle notifications
		/// addressed to other windows.
		/// </summary>
		protected virtual void handleNotificationInner (INotification notification)
		{
		}
		
		protected virtual void onInitAddedDisplayChild ()
		{
			// Full-screen layout runs after the first attach of a loaded window, only when
			// initLayout was set in the constructor.
			if (m_initLayout)
			{
				doInitLayoutChildren(m_window.transform);
			}
		}
		
        /// <summary>
        /// doInitUIsFirst runs once per loaded GameObject while it is off-screen; doInitUIs runs at
        /// the end of initialisation.
        /// </summary>
        protected virtual void doInitUIsFirst(GameObject view)
        {
        }

        protected virtual void doInitUIs(GameObject view)
        {
        }

        /// <summary>
        /// Called on every open before the open tween; doShowWindowInner runs after SHOW is
        /// reached.
        /// </summary>
        protected virtual void doPrepareWindow ()
        {
        }

        protected virtual void doShowWindowInner ()
        {
        }

        /// <summary>
        /// doPrepareHideWindow runs before the close tween, doHideWindowInner after it and before
        /// the window is detached.
        /// </summary>
        protected virtual void doPrepareHideWindow ()
        {
        }

        protected virtual void doHideWindowInner ()
        {
        }
		
		/// <summary>
		/// addEvent runs on reaching SHOW; removeEvent runs when a hide starts.
		/// </summary>
		protected virtual void addEvent ()
		{
		}

		protected virtual void removeEvent ()
		{
		}
		#endregion

		#region 动画回调方法
		public virtual void onUITweenerWrapperQueueComplete (IUITWeenerWrapperQueuePlayer player, object param)
		{
			// param is the state passed to playTweenerQueue; null and other values are ignored.
			if (param == null)
			{
				return;
			}
			
			if (param.Equals(CommonEnumDefine.WindowState.SHOW))
			{
				ApplicationControllerCenter.getInstance().windowApplicationController().processWindowShow(m_mediatorName, m_isFullScreen);
				m_windowState = CommonEnumDefine.WindowState.SHOW;
				addEvent ();
				doShowWindowInner ();
				doInitGuide ();
				tryHideOnShown();
			}
			else if (param.Equals(CommonEnumDefine.WindowState.HIDE))
			{
				doHideWindowInner ();
				doRemoveDisplayChildFromParent ();
                doVolumeRestore();
				ApplicationControllerCenter.getInstance().windowApplicationController().processWindowHide(m_mediatorName, m_isFullScreen);
				m_windowState = CommonEnumDefine.WindowState.HIDE;
				doNotifyGuideOnClose();
				tryShowOnHiden();
			}
		}
		#endregion

		#region 窗口管理器侦听方法
		/// <summary>
		/// Controller callback granting the show: during a first load it goes to
		/// onFirstTweenComplete, without a window it starts initialisation, and otherwise it
		/// repeats the reuse sequence of showWindow.
		/// </summary>
		public void onApplyWindowShowSuccess()
		{
			// 有足够权限
			if (m_firstLoadOn)
			{
				onFirstTweenComplete();
				return;
			}
			
			if (null == m_window)
			{
				doInitShowWindow();
			}
			else
			{
				doAddDisplayChildToParent ();
				doInitUITween ();
				doVolumeDown();
				doPrepareWindow ();
				doStartUITweenIn ();
			}
		}
		
		/// <summary>
		/// Controller callback granting a hide; runs the same steps as a non-forced hide granted at
		/// once.
		/// </summary>
		public void onApplyWindowHideSuccess()
		{
			// 有足够权限
			removeEvent ();
			doPrepareHideWindow ();
			doStartUITweenOut ();
		}
		#endregion

		#region ApplicationCommand实现方法
		public virtual void onLoadAssetStart (ILoadAsset asset)
		{
		}
		
		public virtual void onLoadAssetProgress (ILoadAsset asset, float progress)
		{
		}
		
		public virtual void onLoadAssetError (ILoadAsset asset)
		{
		}

		public virtual void onLoadAssetComplete (ILoadAsset asset)
		{
			// Only package results are handled. The entry named m_viewType becomes the window,
			// deactivated until doInitShowWindowOnLoad activates it, and only when no window
			// exists yet; every other asset goes to onAssetLoaded, and the show then continues
			// through onPreFirstLoadComplete.
			LoadAssetPackage package = asset as LoadAssetPackage;
			if(null != package)
			{
				List<ILoadAsset> assets = package.getAssetList();
				for (int i = 0, max = assets.Count; i < max; i++)
				{
					if (assets[i].name.Equals(m_viewType))
					{
						if(null == m_window)
						{
							m_window = (assets[i] as LoadAssetItem).getAssetData<GameObject>();
							if(null != m_window)
							{
								m_window.SetActive(false);
							}
						}
					}
					else
					{
						onAssetLoaded(assets[i]);
					}
				}
                onPreFirstLoadComplete();
            }
		}

		protected virtual void onAssetLoaded(ILoadAsset asset)
		{
		}
		#endregion
	}
}

///<summary>
///新的登录界面。</summary>
using System.Collections;
using System.Collections.Generic;
using com.bridano.v2.character;
using PureMVC.Interfaces;
using UnityEngine;
using CyviDor;

namespace CyviDor
{
	/// <summary>
	/// Drives the login screen. It reacts to SDK login, logout and relogin notifications, picks a
	/// server from the downloaded list, and connects with a timeout counted on the global timer.
	/// After that it loads the login scene and preloads configs, UI assets and character models,
	/// then hands over to the login scene once data, scene and preload are all ready.
	/// </summary>
	internal class NewLoginMediator : BaseFullScreenApplicationViewMediator, IPromptEventListener, IKeepConnectionStateEventListener, IMessageSendEventListener, ILoadAssetEventListener, IUIButtonWrapperEventListener, IGlobalTimerLocalListener
	{
		/// <summary>
		/// Name given to the login preload package; onLoadAssetProgress and onLoadAssetComplete
		/// compare each asset's name with it to tell the package apart from assets handled by the
		/// base class.
		/// </summary>
		public const string LOGIN_PRELOAD_KEY = "LOGIN_PRELOAD";
		/// <summary>
		/// Serves both as the key of the effect bundle load and as the UI path name and key of a
		/// second asset in doPreloadLoginContents.
		/// </summary>
		public const string HEADER_LOAD_KEY = "RoleHeaderSprite";
		
		private LoginView m_view;
		/// <summary>
		/// Server chosen for the next connection; setCurServer writes it, and connectServer and the
		/// login button handler read it.
		/// </summary>
		protected ServerItemData m_curServer;

		/// <summary>
		/// Set on the first FIRST_SCENE_PREPARED so that later ones are ignored; only
		/// doDestroyWindowInner clears it.
		/// </summary>
		private bool m_firstScenePrepared;
		private FirstSceneSimple m_firstSceneSimple;

		private bool m_firstSceneAniPrepared;
		/// <summary>
		/// Non-null while the additive storm opening level is loading; doLoadFirstSceneAni checks
		/// it to avoid a second load, and onFirstAniComplete clears it.
		/// </summary>
		private AsyncOperation m_firstSceneAniLoader;

		private LoginScene m_loginScene;
		private HostCameraBase m_loginCamera;
		/// <summary>
		/// Placeholder object that is non-null once the login level load has been requested, so
		/// doLoadLoginScene starts that load at most once per window lifetime.
		/// </summary>
		private object m_loginSceneLoader;
		/// <summary>
		/// moveToLogin checks three readiness flags together. The first is set when the scene
		/// object has arrived, the next when the data side (black fade, opening animation or movie)
		/// has finished, and the last when the preload package has completed.
		/// </summary>
		private bool m_loginScenePrepared;
		private bool m_loginSceneDataPrepared;
		private bool m_loginScenePreloaded;
		/// <summary>
		/// Package id from activePackageLoad, or -1 when no preload package has been started;
		/// doLeaveLoginScene and doDestroyWindowInner put it back to -1.
		/// </summary>
		private int m_loginScenePreloadPkg = -1;

		/// <summary>
		/// Mirrors whether this object is registered as a global timer listener, so repeated listen
		/// and unlisten calls do nothing.
		/// </summary>
		private bool m_listening;

		/// <summary>
		/// Assets of the finished preload package, searched by model id in doPreloadChars to find
		/// each character's prefab.
		/// </summary>
		private List<ILoadAsset> m_preloadAssetList = new List<ILoadAsset>();
		/// <summary>
		/// Characters still to create, stored in reverse order and consumed from the end.
		/// </summary>
		private List<CharInfo> m_preloadCharList = new List<CharInfo>();
		private int m_preloadTotal;
		private bool m_preloadComplete;
		/// <summary>
		/// Timer ticks to skip before the next character is created.
		/// </summary>
		private int m_preloadWait;

		private int m_preloadConfigTotal;
		private bool m_preloadConfigComplete;
		/// <summary>
		/// Config ids still to load; it stays null until PreloadConfigsByCoroutine fetches them,
		/// and doInitUIs treats a non-null list as preloading already begun.
		/// </summary>
		private List<int> m_preloadConfigList;

		/// <summary>
		/// Set when the first opening movie is skipped; onFirstScenePrepared and the
		/// STARTUP_UPDATE_COMPLETE branch reset it.
		/// </summary>
		private bool m_skipMovieNext;
		/// <summary>
		/// While m_connecting is true, onGlobalTimerLocal adds each frame's time to m_connectTimer
		/// and calls recoverConnectState once the sum passes the configured limit.
		/// </summary>
		private bool m_connecting;
		private float m_connectTimer;
		
		/// <summary>
		/// SDK login result from the last success notification; the Quick platform paths need it
		/// before connecting, and doServerLogin forwards it.
		/// </summary>
		private FtSdkLoginVo m_loginVo;

		/// <summary>
		/// Registers under the same name that getCurServer looks up, with the prefab name, the
		/// full-screen layer and fixed values for the other base settings.
		/// </summary>
		public NewLoginMediator() : base("NEW_LOGIN_MEDIATOR", "Login2PF", CommonEnumDefine.WindowLayerIndex.FullScreen, 0, false, 0.0f, false, false) { }
		
		protected void CheckAntiAddictionState()
		{
        }
		public ServerItemData getLoginServer()
		{
			return m_curServer;
		}
		public static ServerItemData getCurServer()
		{
			// This assumes the mediator is registered; otherwise p is null and the call throws.
			var p = ApplicationFacade.getInstance().RetrieveMediator("NEW_LOGIN_MEDIATOR") as NewLoginMediator;
			return p.getLoginServer();
		}
		/// <summary>
		/// Caches the LoginView, resets hint and button state, sends the login screen statistics
		/// and starts config preloading in the background. A null view leaves everything untouched,
		/// including m_view.
		/// </summary>
		protected override void doInitUIs(GameObject view)
		{

			if (null == view)
			{

				return;
			}

			m_view = view.GetComponent<LoginView>();

			m_view.hideHintLabel();
			m_view.hideHintProgress();



			// Placeholder text of the account field; onUIButtonWrapperClick compares the typed
			// text against this default to detect an empty account.
			m_view.m_nameInputTxt.getUIInput().defaultText = LanguageConfig.instance.getCommonString(189);


			// The change-server button stays hidden until a server list is loaded or an SDK login
			// succeeds.
			m_view.m_btnChangeServer.hide();



			if (m_view.m_btnBindAccount != null)
			{

				m_view.m_btnBindAccount.hide();
			}

			if (GameCommonInfo.bGameFirstEnter)
			{
				
				// The first-entry statistic goes out only while bGameFirstEnter is set; the
				// every-time type below is sent on each init.
				StatisticsVo.sendOnce(StatisticsVo.StatisticsTypeLoginUI, 0, string.Empty, 0, 0);
			}

			StatisticsVo.sendOnce(StatisticsVo.StatisticsTypeLoginUIEveryTime, 0, string.Empty, 0, 0);

			// Config preloading starts only once; the null list check stops doInitUIs from
			// starting it again.
			if (!(m_loginScenePreloaded) && m_preloadConfigList == null)
			{

				// Started on TimerMono.instance; its progress goes into m_nPreloadConfigProgress,
				// which PreloadLoginContents displays while it waits for completion.
				TimerMono.instance.StartCoroutine(PreloadConfigsByCoroutine());
			}
		}
		
		/// <summary>
		/// Each name added here is routed to handleNotificationInner, which matches it with a
		/// branch of its if-else chain.
		/// </summary>
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.LOAD_SCENE_PREPARED);
			listInnerNotifies.Add(ApplicationNotificationCenter.GET_SERVER_ROLE_LIST_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.FETCH_SERVER_ZONEINFO_FAILED);
			listInnerNotifies.Add(ApplicationNotificationCenter.CHANGE_SELECT_SERVER);
			listInnerNotifies.Add(ApplicationNotificationCenter.NOTI_SERVER_CONNECT_FAILED);
			listInnerNotifies.Add(ApplicationNotificationCenter.ALREADY_GET_SERVER_LIST);
			listInnerNotifies.Add(ApplicationNotificationCenter.FIRST_SCENE_PREPARED);
			listInnerNotifies.Add(ApplicationNotificationCenter.FIRST_SCENE_RETURN);
			listInnerNotifies.Add(ApplicationNotificationCenter.LOGIN_SCENE_PREPARED);
			listInnerNotifies.Add(ApplicationNotificationCenter.OPENING_CG_PREPARED);
			listInnerNotifies.Add(ApplicationNotificationCenter.OPENING_CG_COMPLETE);
			listInnerNotifies.Add(ApplicationNotificationCenter.OPENING_CG_SKIP);
			listInnerNotifies.Add(ApplicationNotificationCenter.STARTUP_UPDATE_COMPLETE);
			listInnerNotifies.Add(ApplicationNotificationCenter.FT_LOGIN_SERVER_SUCCESS);
			listInnerNotifies.Add(ApplicationNotificationCenter.SDK_VIVO_LOGIN_SERVER_SUCCESS);
			listInnerNotifies.Add(ApplicationNotificationCenter.LOGIN_NAME_INPUT_SHOW);
			listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS);
			listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
			listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT);
			listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_SWITCH_ACCOUNT);
			listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_SUCCESS);
			listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_BACK_SUCCESS);
			listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_INIT_SUCCESS);
			listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_GUEST_BIND_SUCCESS);
			listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_GUEST_BIND_FAILED);
		}

		/// <summary>
		/// Dispatches by notification name through one if-else chain, so only the first matching
		/// branch runs. Several branches return early while the window is hidden. The SDK success,
		/// failure and logout branches reset the whole game once a login or connection exists,
		/// instead of updating the view.
		/// </summary>
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name == ApplicationNotificationCenter.LOAD_SCENE_PREPARED)
			{
				// These configs are requested by numeric id before the level switch, followed by
				// the guide configs and the audio presetup.
				ConfigDataManagerCenter.getInstance().tryConfig(113);
				ConfigDataManagerCenter.getInstance().tryConfig(81);

				ConfigDataManagerCenter.getInstance().tryConfig(107);
				ConfigDataManagerCenter.getInstance().tryConfig(108);

				ApplicationControllerCenter.getInstance().guideApplicationcontroller().initConfigs();

				ApplicationControllerCenter.getInstance().audioApplicationController().presetup();

				UIRootWrapper.instance.disableGlobalEvent(WindowMediatorNameDefine.NEW_LOGIN_MEDIATOR);
				
				// Global UI events for this mediator are disabled before the FirstScene level is
				// loaded.
				Application.LoadLevel("FirstScene");
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.LOGIN_NAME_INPUT_SHOW))
			{
				//显示输入框的时候
				if (!m_loginScenePreloaded)
				{
				}
			}
			else if (notification.Name == ApplicationNotificationCenter.ALREADY_GET_SERVER_LIST)
			{
				// Server list results are ignored while the login window is hidden.
				if (!isWindowVisibled())
				{
					return;
				}
				if (m_view != null)
				{
					
					m_view.hideHintLabel();
				}
				onLoadServerListComplete();
			}
			else if (notification.Name == ApplicationNotificationCenter.FETCH_SERVER_ZONEINFO_FAILED)
			{
				StatisticsVo.send(StatisticsVo.StatisticsTypeServerListError);

				// The key FETCH_SERVER_ZONEINFO_FAILED comes back to onPromptResponse, which shows
				// the hint again and retries the server list download.
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox("獲取伺服器列表失敗，請重試", string.Empty, "FETCH_SERVER_ZONEINFO_FAILED", PromptDefine.ButtonStyle.Ok, this, PromptDefine.AudioStyle.Confirm);

				if (m_view != null)
				{
					
					m_view.hideHintLabel();
				}

			}
			else if (notification.Name == ApplicationNotificationCenter.NOTI_SERVER_CONNECT_FAILED)
			{
				if (!isWindowVisibled())
				{
					return;
				}
				// Re-enables the login button that onUIButtonWrapperClick disabled when the
				// attempt started.
				m_view.m_btnLogin.isEnabled = true;
			}
			else if (notification.Name == ApplicationNotificationCenter.GET_SERVER_ROLE_LIST_END)
			{

				if (DebugInfo.DEBUG)
				{
					DebugInfo.Log("+++++++++++++++++++get list end noti ");
				}
				// The connected flag and the server-time listener are set even when the window is
				// hidden, because the early return comes after them.
				GameCommonInfo.bGameConnected = true;
				GlobalTimer.getInstance().addGlobalTimerEventListener(ServerTimeInfo.getInstance());

				if (!isWindowVisibled())
				{
					if (DebugInfo.DEBUG)
					{
						DebugInfo.Log(" 30395 +++++++++++++++++++get list end noti ");
					}
					return;
				}

				if (DebugInfo.DEBUG)
				{
					DebugInfo.Log("------------+++++++++++++++++++get list end noti ");
				}

				// Login music fades out here; doActiveLoginScene later starts the music for role
				// creation or selection.
				ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByScene(GameCommonRes.instance.audioId_bgmLogin, AudioPlayer.StopMode.FadeOut, true, 1.5f);

				m_view.hideHintLabel();
				m_view.showLoopEffect(false);

				// Button and connection-state listeners are dropped so that no further clicks or
				// state changes reach this mediator during the transition.
				removeEvent();
				// Players who have characters go through the black fade, whose completion calls
				// onBlackComplete; new players load the opening animation instead.
				if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().hasChar())
				{
					// Tween queue 4 is played with the parameter "black";
					// onUITweenerWrapperQueueComplete matches that string to hide the login UI and
					// mark the data as prepared.
					UITweenerWrapperManager.instance.playTweenerQueue(m_tweenKey, 4, null, false, this, "black", false, false);
				}
				else
				{
					if (m_view.m_black != null)
					{
						m_view.m_black.hide();
					}
					// If the opening animation is turned off, only m_firstSceneAniPrepared is set.
					// Otherwise the storm level loads additively, and its OPENING_CG_PREPARED and
					// OPENING_CG_COMPLETE notifications carry the flow on.
					doLoadFirstSceneAni();

				}


			}
			else if (notification.Name == ApplicationNotificationCenter.CHANGE_SELECT_SERVER)
			{
				if (!isWindowVisibled())
				{
					return;
				}

				var curServer = notification.Body as ServerItemData;
				setCurServer(curServer);


			}
			else if (notification.Name == ApplicationNotificationCenter.FIRST_SCENE_PREPARED)
			{


				onFirstScenePrepared(notification.Body);

			}
			else if (notification.Name == ApplicationNotificationCenter.FIRST_SCENE_RETURN)
			{

				// bGameConnected tells a return after a server connection, which reports a logout
				// statistic, from a return made before connecting.
				if (GameCommonInfo.bGameConnected)
				{
					//联网后退出到这个界面
					ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.POST_STATISTICS_LOGOUT_ACCOUNT, true);

				}
				// The order matters: the login scene's readiness is reset and the scene
				// deactivated first, then the first scene is reactivated, the connection dropped
				// and the character list cleared, and only then is the login window shown again.
				doLeaveLoginScene();

				doActiveFirstScene();

				ApplicationControllerCenter.getInstance().keepConnectionApplicationController().disconnectServer();

				ApplicationControllerCenter.getInstance().myPlayerApplicationController().clearCharList();

				GameCommonInfo.bLoginSuccess = false;

				GameFunction.showMediator(WindowMediatorNameDefine.NEW_LOGIN_MEDIATOR);

				ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger((int)GuideTriggerDefine.Type.FirstSceneFirstPlay, null, null);

			}
			else if (notification.Name == ApplicationNotificationCenter.LOGIN_SCENE_PREPARED)
			{

				onLoginScenePrepared(notification.Body as LoginScene);

			}
			else if (notification.Name == ApplicationNotificationCenter.OPENING_CG_PREPARED)
			{
				UIRootWrapper.instance.hideSimpleLoading();

				string aniLevelName = (string)notification.Body;
				// The first opening level needs nothing on preparation; the storm level hides the
				// login window and marks the animation prepared.
				if (aniLevelName.Equals(GameCommonInfo.LvAniNameOpen))
				{
				}
				else if (aniLevelName.Equals(GameCommonInfo.LvAniNameStormOpen))
				{
					onMoveToLoginStart();

					onFirstSceneAniPrepared();
				}
			}
			else if (notification.Name == ApplicationNotificationCenter.OPENING_CG_COMPLETE)
			{
				string aniLevelName = (string)notification.Body;
				if (aniLevelName.Equals(GameCommonInfo.LvAniNameOpen))
				{
					// Finishing the first opening level starts the startup update, whose
					// STARTUP_UPDATE_COMPLETE later calls onMovieComplete("enter").
					sendNotification(ApplicationNotificationCenter.STARTUP_UPDATE_BEGIN);

				}
				else if (aniLevelName.Equals(GameCommonInfo.LvAniNameStormOpen))
				{

					//整个淡出效果
					sendNotification(ApplicationNotificationCenter.LOADING_SHOW, true);

					sendNotification(ApplicationNotificationCenter.RESOURCE_UPDATE_CHANGE_LOADING_BG);
					sendNotification(ApplicationNotificationCenter.RESOURCE_UPDATE_CHANGE_LOADING_TIPS);

					// Completion is deferred one frame after the loading notifications;
					// onFirstAniComplete then clears the loader and sets the data-ready flag.
					GlobalTimer.getInstance().addNextFrameExecute(onFirstAniCompleteNextFrame);
				}
			}
			else if (notification.Name == ApplicationNotificationCenter.OPENING_CG_SKIP)
			{
				//播放暴风雪的时候点了返回

				string aniLevelName = (string)notification.Body;
				if (aniLevelName.Equals(GameCommonInfo.LvAniNameOpen))
				{
					// Only recorded here; the flag has no other effect in this mediator.
					m_skipMovieNext = true;

				}
				else if (aniLevelName.Equals(GameCommonInfo.LvAniNameStormOpen))
				{


				}
			}
			else if (notification.Name == ApplicationNotificationCenter.STARTUP_UPDATE_COMPLETE)
			{
				// Full audio setup follows the presetup done on LOAD_SCENE_PREPARED, and the guide
				// window is skipped in editor mode.
				ApplicationControllerCenter.getInstance().audioApplicationController().setup();
				ApplicationControllerCenter.getInstance().uiController.initCenterNotice();
				if (!GameCommonInfo.bGameEditor)
				{
					GameFunction.showMediator(WindowMediatorNameDefine.GUIDE_MEDIATOR);
				}
				m_skipMovieNext = false;
				// The name "enter" reactivates the first scene, then either initialises the SDK or
				// shows the login window if the SDK is already initialised.
				onMovieComplete("enter");

			}
			else if (notification.Name == ApplicationNotificationCenter.FT_LOGIN_SDK_SUCCESS || notification.Name == ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS)
			{
				// A switch or relogin while the player is already logged in or connected resets
				// the whole game instead of updating the login screen.
				if (GameCommonInfo.bGameSDKReLoginInWait)
				{
					// The wait flag is consumed here, so only the first success after a switch or
					// relogin goes through the reset checks.
					GameCommonInfo.bGameSDKReLoginInWait = false;

					if (GameCommonInfo.bLoginSuccess && GameCommonInfo.MY_UID > 0)
					{
						sendNotification(ApplicationNotificationCenter.RESET_GAME);
						return;
					}

					if (GameCommonInfo.bGameConnected)
					{
						sendNotification(ApplicationNotificationCenter.RESET_GAME);
						return;
					}
					
				}
				else
				{
					// The first-login SDK statistic is sent only for a fresh login, not for one
					// that follows a switch or relogin.
					doSendFirstLoginSDKSuccessStatistics();
				}

				string pid = string.Empty;
				// When the body is missing, the name field is set to an empty string.
				m_loginVo = notification.Body as FtSdkLoginVo;
				if (m_loginVo == null)
				{
					Debug.LogError("COMMON_SDK_LOGIN_SUCCESS，没有loginVO，有问题");
				}
				else
				{
					// Display name is the username when present; otherwise it is common string
					// 1798 joined with the pid.
					pid = string.IsNullOrEmpty(m_loginVo.username) ? StringUtils.combine(LanguageConfig.instance.getCommonString(1798), m_loginVo.pid) : m_loginVo.username;
				}
				if (m_view.m_nameInputTxt != null)
				{
					m_view.m_nameInputTxt.setText(pid);
				}
				else
				{
					Debug.LogError("COMMON_SDK_LOGIN_SUCCESS，没有m_nameInputTxt，有问题");					
				}
				
				if (m_view.m_btnLoginSDK != null)
				{
					m_view.m_btnLoginSDK.hide();
				}
				if (m_view.m_serverLabel != null)
				{
					
					m_view.m_serverLabel.show();
				}
				if (m_view.m_btnChangeServer != null)
				{
					m_view.m_btnChangeServer.show();
				}
				// doLoginOnShown and initData read this flag to skip the SDK login call and hide
				// the SDK button on later shows.
				GameCommonInfo.bGameSDKLoginIn = true;

				// QuickSdk platforms wait for the player to pick a server; other platforms connect
				// on the next frame.
				if(GameCommonInfo.PLATFORM_MODE == (int)SdkName.QuickSdk || GameCommonInfo.PLATFORM_MODE == (int)SdkName.QuickAppStore)
				{
					// Here showServerList only starts the list download; connecting then waits for
					// the player to press the login button.
					showServerList();
				}
				else
				{
					// connectServer is queued for the next frame, so it uses whatever m_curServer
					// holds at that time.
					GlobalTimer.getInstance().addNextFrameExecute(connectServer);
				}
				


			}
			else if (notification.Name == ApplicationNotificationCenter.FT_LOGIN_SDK_FAILED || notification.Name == ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED)
			{
				// A failure also consumes a pending switch or relogin wait, and the same session
				// checks as on success then decide whether to reset.
				if (GameCommonInfo.bGameSDKReLoginInWait)
				{
					GameCommonInfo.bGameSDKReLoginInWait = false;
				}

				if (GameCommonInfo.bLoginSuccess && GameCommonInfo.MY_UID > 0)
				{
					sendNotification(ApplicationNotificationCenter.RESET_GAME);

					return;
				}

				if (GameCommonInfo.bGameConnected)
				{
					sendNotification(ApplicationNotificationCenter.RESET_GAME);
					return;
				}
				
				// With no session, a guide prompt is shown and the view returns to its state
				// before login. The SDK button is enabled, the account text and server label are
				// cleared, and the server buttons are hidden.
				string message = LanguageConfig.instance.getCommonString(2302);
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox( message, false, PromptDefine.AudioStyle.Common);
				
				doSendLoginSDKFailedStatistics();
				GameCommonInfo.bGameSDKLoginIn = false;
				m_loginVo = null;
				m_view.m_nameInputTxt.clearText();
				m_view.m_btnLogin.hide();
				m_view.hideHintLabel();
				if (m_view.m_btnLoginSDK != null)
				{
					m_view.m_btnLoginSDK.show();
					m_view.m_btnLoginSDK.isEnabled = true;
				}

				if (m_view.m_serverLabel != null)
				{

					m_view.m_serverLabel.hide();
					m_view.m_serverLabel.m_content.text = string.Empty;
				}
				if (m_view.m_btnChangeServer != null)
				{
					m_view.m_btnChangeServer.hide();
				}
				if (m_view.m_btnBindAccount != null)
				{

					m_view.m_btnBindAccount.hide();
				}
			}
			else if (notification.Name == ApplicationNotificationCenter.FT_LOGOUT_SUCCESS)
			{

				// SDK login state and the stored result are cleared before the session checks,
				// whichever path follows.
				GameCommonInfo.bGameSDKLoginIn = false;
				m_loginVo = null;

				if (GameCommonInfo.bLoginSuccess && GameCommonInfo.MY_UID > 0)
				{
					sendNotification(ApplicationNotificationCenter.RESET_GAME);
				}
				else if (GameCommonInfo.bGameConnected)
				{
					sendNotification(ApplicationNotificationCenter.RESET_GAME);
				}
				else
				{
					m_view.m_nameInputTxt.clearText();
					m_view.m_btnLogin.hide();
					m_view.hideHintLabel();

					// With no session, the view is cleared and a new SDK login is requested
					// through FT_LOGIN_DO.
					sendNotification(ApplicationNotificationCenter.FT_LOGIN_DO);
				}

			}
			else if (ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT.Equals(notification.Name))
			{
				// Unlike FT_LOGOUT_SUCCESS, m_loginVo is kept here and no new login is requested;
				// the SDK button is shown so the player can retry.
				GameCommonInfo.bGameSDKLoginIn = false;
				
				if (GameCommonInfo.bLoginSuccess && GameCommonInfo.MY_UID > 0)
				{
					sendNotification(ApplicationNotificationCenter.RESET_GAME);
				}
				else if (GameCommonInfo.bGameConnected)
				{
					sendNotification(ApplicationNotificationCenter.RESET_GAME);
				}
				else
				{
					if (m_view.m_btnLoginSDK != null)
					{
						m_view.m_btnLoginSDK.show();
						m_view.m_btnLoginSDK.isEnabled = true;
					}

					if (m_view.m_btnLogin != null)
					{

						m_view.m_btnLogin.hide();
					}
					if (m_view.m_serverLabel != null)
					{

						m_view.m_serverLabel.hide();
						m_view.m_serverLabel.m_content.text = string.Empty;
					}
					if (m_view.m_btnChangeServer != null)
					{
						m_view.m_btnChangeServer.hide();
					}
					if (m_view.m_btnBindAccount != null)
					{

						m_view.m_btnBindAccount.hide();
					}
				}
			}
			else if (ApplicationNotificationCenter.COMMON_SDK_SWITCH_ACCOUNT.Equals(notification.Name))
			{
				// The next SDK success or failure sees this flag and resets the game if a login or
				// connection already exists.
				GameCommonInfo.bGameSDKReLoginInWait = true;

			}
			else if (ApplicationNotificationCenter.COMMON_SDK_RELOGIN_SUCCESS.Equals(notification.Name))
			{
				var loginVo = notification.Body as FtSdkLoginVo;
				if (loginVo == null)
				{
					Debug.LogError("COMMON_SDK_RELOGIN_SUCCESS，没有loginVO");
				}
				else
				{
					// Setting the wait flag makes the re-sent success notification go down the
					// reset path when a session already exists.
					GameCommonInfo.bGameSDKReLoginInWait = true;
					sendNotification(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS, loginVo);
				}

			}
			else if (ApplicationNotificationCenter.COMMON_SDK_RELOGIN_BACK_SUCCESS.Equals(notification.Name))
			{
			}
			else if (notification.Name == ApplicationNotificationCenter.MI_LOGIN_SDK_CANCEL)
			{
			}
			else if (notification.Name == ApplicationNotificationCenter.FT_LOGIN_SERVER_SUCCESS || notification.Name == ApplicationNotificationCenter.SDK_VIVO_LOGIN_SERVER_SUCCESS)
			{
				// The role list request waits one frame after the server login success.
				GlobalTimer.getInstance().addNextFrameExecute(doGetServerRoleList);
			}
			else if (notification.Name == ApplicationNotificationCenter.COMMON_SDK_INIT_SUCCESS)
			{
				// Marks the SDK as ready, so onMovieComplete shows this window instead of
				// initialising the SDK again.
				GameCommonInfo.bGameSDKInitialized = true;
				GameFunction.showMediator(WindowMediatorNameDefine.NEW_LOGIN_MEDIATOR);
			}
			else if (notification.Name == ApplicationNotificationCenter.COMMON_SDK_GUEST_BIND_SUCCESS)
			{
				if (m_view != null && m_view.m_btnBindAccount != null)
				{
					m_view.m_btnBindAccount.hide();
				}
			}
			else if (notification.Name == ApplicationNotificationCenter.COMMON_SDK_GUEST_BIND_FAILED)
			{
			}

		}
		
		/// <summary>
		/// Starts the storm opening level additively, at most once while a load is pending. When
		/// first animations are turned off, it only marks the animation as prepared.
		/// </summary>
		protected void doLoadFirstSceneAni()
		{

			if (!GameCommonInfo.bPlayFirstAni)
			{
				m_firstSceneAniPrepared = true;
				onFirstSceneAniPrepared();
			}
			else
			{
				if (m_firstSceneAniLoader == null)
				{

					// The AsyncOperation is only kept as a started marker; it is checked against
					// null and cleared, never polled.
					m_firstSceneAniLoader = Application.LoadLevelAdditiveAsync(GameCommonInfo.LvAniNameStormOpen);
				}
			}
		}
		
		protected void onFirstSceneAniPrepared()
		{
			m_firstSceneAniPrepared = true;
		}
		
		/// <summary>
		/// Called when the "black" tween queue ends; it only marks the login data as prepared.
		/// </summary>
		protected void onBlackComplete()
		{
			onLoginSceneDataPrepared();
		}
		/// <summary>
		/// Wrapper with no arguments for addNextFrameExecute; onFirstAniComplete does not read the
		/// point or the param.
		/// </summary>
		protected void onFirstAniCompleteNextFrame()
		{
			onFirstAniComplete(null, null);
		}
		protected void onFirstAniComplete(SceneTriggerPoint point, object param)
		{
			m_firstSceneAniLoader = null;

			onLoginSceneDataPrepared();

		}
		/// <summary>
		/// "enter" comes from STARTUP_UPDATE_COMPLETE, and "first" marks the login data as
		/// prepared; any other name does nothing.
		/// </summary>
		protected void onMovieComplete(string name)
		{
			if (name.Equals("enter"))
			{
				UIRootWrapper.instance.showSimpleLoading();
				
				doActiveFirstScene();

				// The SDK is initialised only while bGameSDKInitialized is false;
				// COMMON_SDK_INIT_SUCCESS then sets the flag and shows this window.
				if (!GameCommonInfo.bGameSDKInitialized)
				{
					SdkHelperNorvefen.instance.InitSdk();
				}
				else
				{
					GameFunction.showMediator(WindowMediatorNameDefine.NEW_LOGIN_MEDIATOR);
				}


			}
			else if (name.Equals("first"))
			{
				onLoginSceneDataPrepared();

			}

		}


		/// <summary>
		/// Runs before the window is shown. It resets buttons for the platform through initData,
		/// hides the title labels, requests the login level once and starts the login music.
		/// </summary>
		protected override void doPrepareWindow()
		{


			initData();

			if (m_view.m_gameLabel != null)
			{
				m_view.m_gameLabel.hide();
			}
			if (m_view.m_subLabel != null)
			{
				m_view.m_subLabel.hide();
			}
			m_view.showLoopEffect(true);


			doLoadLoginScene();
			UIRootWrapper.instance.hideSimpleLoading();
			ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByScene(GameCommonRes.instance.audioId_bgmLogin, AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode.FadeOut);
			
		}

		/// <summary>
		/// Clears pending scene notifications and re-enables the global UI events that
		/// LOAD_SCENE_PREPARED disabled, then starts or resumes the login.
		/// </summary>
		protected override void doShowWindowInner()
		{
			AppCC.instance.windowApplicationController().clearSceneAppendNotifications();

			UIRootWrapper.instance.enableGlobalEvent(WindowMediatorNameDefine.NEW_LOGIN_MEDIATOR);

			m_view.m_btnLogin.isEnabled = true;
			doLoginOnShown();
		}
		/// <summary>
		/// Without an SDK login, it asks the SDK to log in and waits for a success notification.
		/// With one, it fills the account name from the stored ids and downloads the server list.
		/// </summary>
		protected void doLoginOnShown()
		{
			if (!GameCommonInfo.bGameSDKLoginIn)
			{
				SdkHelperNorvefen.instance.Login();
			}
			else
			{
				// The same display rule as the success branch: USER_ID if present, else common
				// string 1798 joined with ACCOUNT_ID.
				m_view.m_nameInputTxt.setText(string.IsNullOrEmpty(GameCommonInfo.USER_ID) ? StringUtils.combine(LanguageConfig.instance.getCommonString(1798), GameCommonInfo.ACCOUNT_ID) : GameCommonInfo.USER_ID);

				showServerList();

			}
		}
		/// <summary>
		/// Only the server name text is cleared; the tap and id labels keep their earlier text.
		/// </summary>
		private void resetServerList()
		{
			m_view.m_serverLabel.m_content.text = string.Empty;
		}
		private void setServerList()
		{
			resetServerList();
			showServerList();
		}

		/// <summary>
		/// Outside the bForBanShu mode no server is chosen here; onLoadServerListComplete chooses
		/// one when ALREADY_GET_SERVER_LIST arrives.
		/// </summary>
		protected void showServerList()
		{
			// In this mode a fixed server entry is built locally and the server list request is
			// skipped.
			if(GameCommonInfo.bForBanShu)
			{
				ServerItemData test = new ServerItemData();
				test.serverName = "测试";
				test.serverip = "203.0.113.10";
				test.serverport = "8078";
				m_curServer = test;
				setCurServer(test);
				m_view.m_btnLogin.show();
				return;
			}

			if (m_view != null)
			{
				m_view.showHintLabel("獲取伺服器列表");
			}
			updater.GetInstance().TryLoadServerListXml();
		}
		/// <summary>
		/// When a notice is due and a newer game version is found, server selection stops at the
		/// update dialog; otherwise the notice window opens and selection goes on. A null or empty
		/// list leaves the login and change-server buttons as they were.
		/// </summary>
		protected void onLoadServerListComplete()
		{
			//显示通知界面
			if (LoginNoticeMediator.needNotice)
			{
				// When a new game version is found, the dialog returns early and no server is
				// chosen; its response is handled under the "newapk" key.
				if (updater.GetInstance().checkUpdateGame())
				{
					ApplicationControllerCenter.getInstance().promptApplicationController().setButtonLabel(PromptDefine.ButtonStyle.Ok, "前往下載");
					ApplicationControllerCenter.getInstance().promptApplicationController().setButtonLabel(PromptDefine.ButtonStyle.Cancel, "退出遊戲");

					if(GameCommonInfo.PLATFORM_MODE == (int)SdkName.QuickSdk || GameCommonInfo.PLATFORM_MODE == (int)SdkName.QuickAppStore)
					{
						ApplicationControllerCenter.getInstance().promptApplicationController().showFreePromptMessageBox(StringUtils.combine("檢測到新的遊戲版本，是否更新新", "\n"), "（需前往應用商店下載）", string.Empty, "newapk", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, NGUIText.Alignment.Center, UILabel.Overflow.ResizeFreely, this, PromptDefine.AudioStyle.Confirm, true);
					}
					else
					{
						ApplicationControllerCenter.getInstance().promptApplicationController().showFreePromptMessageBox("檢測到新的遊戲版本，是否更新新", string.Empty, string.Empty, "newapk", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, NGUIText.Alignment.Center, UILabel.Overflow.ResizeFreely, this, PromptDefine.AudioStyle.Confirm, true);
					}
					return;
				}
				else
				{
					GameFunction.showMediator(WindowMediatorNameDefine.LOGIN_NOTICE_MEDIATOR);
				}
			}
			List<ServerItemData> listServers = updater.GetInstance().getServerList();
			if (listServers == null || listServers.Count <= 0)
			{
				return;
			}


			ServerItemData lastLoginItem = null;
			ServerItemData recommandItem = null;
			ServerItemData forExamItem = null;
			int len = listServers.Count;
			ServerItemData item;
			// When several servers qualify, the last one in the list wins for each category. If
			// none qualify, the first server is used.
			for (int i = 0; i < len; i++)
			{
				item = listServers[i];
				if (item.recommand > 0)
				{
					recommandItem = item;
				}
				if (item.lastlogin > 0)
				{
					lastLoginItem = item;
				}
				// This fixed address and port picks a server used when there is no internet
				// connection; that choice comes before the last-login and recommended servers.
				if (item.serverip.Equals("192.168.10.12") && item.serverport.Equals("8088"))
				{
					forExamItem = item;
				}
			}
			// Priority is the fixed server when offline, then the last login, then the recommended
			// one, then the first entry. For example, online with A recommended, B last-login and
			// C recommended, B is chosen; with no flags set, A is.
			if (!GameCommonInfo.bUsingInternet && forExamItem != null)
			{
				setCurServer(forExamItem);
			}
			else
			{
				if (lastLoginItem != null)
				{
					setCurServer(lastLoginItem);
				}
				else if (recommandItem != null)
				{
					setCurServer(recommandItem);
				}
				else
				{
					setCurServer(listServers[0]);
				}
			}
			// Both buttons appear only after a server has been chosen.
			m_view.m_btnChangeServer.show();
			m_view.m_btnLogin.show();
		}
		/// <summary>
		/// 根据平台走不同初始化流程
		/// </summary>
		protected void initData()
		{

			// The login button and the m_btnWX and m_btnQQ buttons start hidden; the login button
			// comes back once a server is chosen.
			m_view.m_btnLogin.hide();


			if (m_view.m_btnWX != null)
			{

				m_view.m_btnWX.hide();
			}

			if (m_view.m_btnQQ != null)
			{

				m_view.m_btnQQ.hide();
			}

			// The SDK button is shown only before an SDK login.
			if (GameCommonInfo.bGameSDKLoginIn)
			{
				if (m_view.m_btnLoginSDK != null)
				{
					m_view.m_btnLoginSDK.hide();
				}
			}
			else
			{
				if (m_view.m_btnLoginSDK != null)
				{
					m_view.m_btnLoginSDK.show();
				}
			}
			if (m_view.m_serverLabel != null)
			{
				m_view.m_serverLabel.show();
			}  
			// Both Quick modes hide the account field and show the server label only after SDK
			// login. They clear the server name but do not download the list here; that waits for
			// the SDK login success.
			if (GameCommonInfo.PLATFORM_MODE == (int)SdkName.QuickSdk)
			{

				m_view.m_nameInputTxt.hide();

				if (m_view.m_serverLabel != null)
				{
					if (GameCommonInfo.bGameSDKLoginIn)
					{
						m_view.m_serverLabel.show();
					}
					else
					{
						m_view.m_serverLabel.hide();
					}
				}
				resetServerList();
			}
			else if(GameCommonInfo.PLATFORM_MODE == (int)SdkName.QuickAppStore)
			{
				m_view.m_nameInputTxt.hide();

				if (m_view.m_serverLabel != null)
				{
					if (GameCommonInfo.bGameSDKLoginIn)
					{
						m_view.m_serverLabel.show();
					}
					else
					{
						m_view.m_serverLabel.hide();
					}
				}
				resetServerList();

			}
			else
			{
				// Other modes download the server list right away, after clearing the server name
				// text.
				setServerList();
			}


		}

		/// <summary>
		/// Registers this mediator for socket state changes and for clicks on the login,
		/// change-server and SDK buttons; removeEvent undoes the same set.
		/// </summary>
		protected override void addEvent()
		{
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().setSocketConnectionStateEventListener(this);
			m_view.m_btnLogin.addListener(this);
			m_view.m_btnChangeServer.addListener(this);


			if (m_view.m_btnLoginSDK != null)
			{
				m_view.m_btnLoginSDK.addListener(this);
			}

		}

		protected override void removeEvent()
		{
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().setSocketConnectionStateEventListener(null);

			m_view.m_btnLogin.removeListener(this);
			m_view.m_btnChangeServer.removeListener(this);
			if (m_view.m_btnLoginSDK != null)
			{

				m_view.m_btnLoginSDK.removeListener(this);
			}

		}

		/// <summary>
		/// Restores buttons and labels to visible and enabled, whatever the SDK and platform
		/// branches hid, so the next show starts usable until initData runs again.
		/// </summary>
		protected override void doHideWindowInner()
		{
			m_view.m_btnLogin.isEnabled = true;

			if (m_view.m_btnLoginSDK != null)
			{
				m_view.m_btnLoginSDK.isEnabled = true;
			}
			if (m_view.m_serverLabel != null)
			{

				m_view.m_serverLabel.show();
			}
			if (m_view.m_btnChangeServer != null)
			{
				m_view.m_btnChangeServer.show();
			}
			if (m_view.m_nameInputTxt != null)
			{
				m_view.m_nameInputTxt.show();
			}
			m_view.showLoginUIs();
		}
		/// <summary>
		/// Disposes the login camera and scene and returns the fields to their initial values, so a
		/// recreated window repeats the scene load and both preloads from the start. A message send
		/// listener for id 4608 is also unregistered.
		/// </summary>
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();

			UIWrapperHelper.instance.dispose(m_loginCamera, false, true);
			UIWrapperHelper.instance.dispose(m_loginScene, false, true);


			m_preloadAssetList.Clear();
			m_preloadCharList.Clear();
			// A null list lets doInitUIs start config preloading again.
			m_preloadConfigList = null;

			m_view = null;
			m_firstSceneSimple = null;
			m_firstSceneAniLoader = null;
			m_loginScene = null;
			m_loginCamera = null;
			m_loginSceneLoader = null;
			m_curServer = null;

			m_firstScenePrepared = false;
			m_firstSceneAniPrepared = false;
			m_loginScenePrepared = false;
			m_loginSceneDataPrepared = false;
			m_loginScenePreloaded = false;
			m_loginScenePreloadPkg = -1;
			m_listening = false;

			m_preloadTotal = 0;
			m_preloadComplete = false;
			m_preloadWait = 0;

			m_preloadConfigTotal = 0;
			m_preloadConfigComplete = false;

			m_skipMovieNext = false;

			m_connecting = false;
			m_connectTimer = 0.0f;

			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener(4608, this);

		}
		/// <summary>
		/// Updates the three server label texts and reports the choice to the SDK, with common
		/// string 2436 in the three text slots.
		/// </summary>
		private void setCurServer(ServerItemData server)
		{
			m_curServer = server;
			m_view.m_serverLabel.m_content.text = m_curServer.serverName;
			// Server tap labels are common strings starting at 1800. For example, tap 2 reads
			// string 1802.
			int STagetStrIndex = 1800 + m_curServer.serverTap;
			m_view.m_serverLabel.m_content2.text = LanguageConfig.instance.getCommonString(STagetStrIndex);
			// Common string 1809 is formatted with the server's showServerid.
			m_view.m_serverLabel.m_label.text = LanguageConfig.instance.getCommonString(1809, m_curServer.showServerid);

			var createRoleString = LanguageConfig.instance.getCommonString(2436);
			// CommitGameInfo gets type 1, the server id as text, the server name and a trailing 0.
			SdkHelperNorvefen.instance.CommitGameInfo(1,
				m_curServer.serverid.ToString(),
				m_curServer.serverName,
				createRoleString,
				createRoleString,
				createRoleString,
				0);
		}

		/// <summary>
		/// Tells the login, change-server and SDK login buttons apart by comparing the wrapper with
		/// the view's button fields.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{

			if (wrapper.Equals(m_view.m_btnLogin))
			{

				string acct = m_view.m_nameInputTxt.getText();
				// QuickSdk platforms hide the name input, so the account text is not checked for
				// them.
				if (GameCommonInfo.PLATFORM_MODE == (int)SdkName.QuickSdk || GameCommonInfo.PLATFORM_MODE == (int)SdkName.QuickAppStore)
				{

				}
				else if (string.IsNullOrEmpty(acct) || acct.Equals(m_view.m_nameInputTxt.getDefaultText()))
				{
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(LanguageConfig.instance.getCommonString(1852), false, PromptDefine.AudioStyle.Common);
					return;
				}

				// The server list object supplies both the white list check and the maintenance
				// text.
				var serverListData = updater.GetInstance().getServerListObject();
				// Servers with tap 0 are refused unless the account is on the white list, and in
				// that case the maintenance message is shown instead of connecting.
				if (m_curServer.serverTap == 0 && !serverListData.isInWhilteList())
				{
					ApplicationControllerCenter.getInstance().promptApplicationController().showSimplePromptMessageBox(serverListData.maintainMsg, PromptDefine.AudioStyle.None);
				}
				else
				{


					if (GameCommonInfo.PLATFORM_MODE == (int)SdkName.QuickSdk || GameCommonInfo.PLATFORM_MODE == (int)SdkName.QuickAppStore)
					{
						// The Quick platforms connect only once an SDK login result is stored.
						if (m_loginVo == null)
						{
							Debug.LogError("没有loginVO，有问题");
						}
						else
						{
							connectServer();
						}
					}
					else
					{
						connectServer();
					}

					
					// The button stays disabled until a failure, a timeout or hiding the window
					// enables it again.
					wrapper.isEnabled = false;

					m_view.showHintLabel("正在連接伺服器…");
				}

			}
			else if (wrapper.Equals(m_view.m_btnChangeServer))
			{
				// A server picked in that window comes back as CHANGE_SELECT_SERVER, which is
				// handled only while this window is visible.
				GameFunction.showMediator(WindowMediatorNameDefine.SERVER_SELECT_MEDIATOR);
			}
			else if (wrapper.Equals(m_view.m_btnBindAccount))
			{
			}
			else if (wrapper.Equals(m_view.m_btnLoginSDK))
			{
				// The SDK button stays enabled so the player can retry the SDK login.
				wrapper.isEnabled = true;
				doLoginOnShown();
			}
		}

		/// <summary>
		/// Copies the chosen server into GameCommonInfo, then starts the connection and its
		/// timeout. Without a chosen server nothing is copied, and the earlier SERVER_* values are
		/// left as they were.
		/// </summary>
		private void connectServer()
		{
			Debug.Log("connectServer");
			GameCommonInfo.bGameStarted = true;
			if (GameCommonInfo.PLATFORM_MODE == (int) SdkName.None)
			{
				// Only the mode without an SDK takes the account id from the typed name, trimmed.
				GameCommonInfo.ACCOUNT_ID = m_view.m_nameInputTxt.getText().Trim();
			}

			
			if (m_curServer != null)
			{
				GameCommonInfo.SERVER_IP = m_curServer.serverip;
				// int.Parse throws if the port text is not numeric.
				GameCommonInfo.SERVER_PORT = int.Parse(m_curServer.serverport);
				GameCommonInfo.SERVER_NAME = m_curServer.serverName;
				GameCommonInfo.SERVER_ID = m_curServer.serverid;
				GameCommonInfo.SHOW_SERVER_ID = m_curServer.showServerid;
				GameCommonInfo.SHOW_SERVER_TITLE = m_curServer.showServerTitle;
				// Only the value 1 sets FORBIT_RECHARGE; any other value clears it.
				GameCommonInfo.FORBIT_RECHARGE = m_curServer.forbitRecharge == 1 ? true : false;

				// The server item's parent is cast to ServerListData; a locally built entry has no
				// parent list, so its fields are read only when it exists.
				ServerListData serverListData = m_curServer.parent as ServerListData;

				if (serverListData != null)
				{
					// Both flags are inverted, so showGongGao false sets NOT_SHOW_GONGGAO and
					// showGuangGao false sets NOT_SHOW_POPIMAGE.
					GameCommonInfo.NOT_SHOW_GONGGAO = !serverListData.showGongGao;
					GameCommonInfo.NOT_SHOW_POPIMAGE = !serverListData.showGuangGao;
					GameCommonInfo.IS_CHECK_WAI_GUA = serverListData.checkWaiGua;
					GameCommonInfo.GM_INFO = serverListData.gm_info;
				}
			}
			else
			{

			}

			// The connection timeout is tracked through the global timer, so the listener must be
			// registered before the connection starts.
			m_connecting = true;
			m_connectTimer = 0.0f;
			listen();
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().connectServer();


		}
		/// <summary>
		/// Timeout path: it stops the attempt and the timer, restores the hint and the login
		/// button, marks the game as disconnected and shows a prompt.
		/// </summary>
		protected void recoverConnectState()
		{
			m_connecting = false;
			m_connectTimer = 0.0f;
			unlisten();
			m_view.hideHintLabel();
			m_view.m_btnLogin.isEnabled = true;

			GameCommonInfo.bGameConnected = false;
			// The version label is shown while disconnected.
			UIRootWrapper.instance.showVersionLabel(!GameCommonInfo.bGameConnected);

			ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox("連接伺服器超時，請重試", false, PromptDefine.AudioStyle.Common);
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		public void onConnectStateChange(int oldState, IKeepConnectionApplicationController controller)
		{
			Debug.Log("Newloginmedaitor onConnectStateChange " + oldState);
			// Only states 1, 2, 3 and 5 are acted on. State 2 continues the login, while 3 and 5
			// report a failure. Each follow-up is deferred to the next frame.
			switch (oldState)
			{
				case 2:
					{
						//连接上了。
							if (DebugInfo.DEBUG)
						{
							DebugInfo.Log("連接伺服器成功！");
						}

						if(GameCommonInfo.PLATFORM_MODE == (int) SdkName.QuickSdk || GameCommonInfo.PLATFORM_MODE == (int)SdkName.QuickAppStore)
						{
							// Quick platforms first forward the SDK result as a server login
							// notification. Other platforms request the role list directly and
							// send the first-login success statistic.
							GlobalTimer.getInstance().addNextFrameExecute(doServerLogin);
						}
						else{
							GlobalTimer.getInstance().addNextFrameExecute(doGetServerRoleList);
							GlobalTimer.getInstance().addNextFrameExecute(doSendFirstLoginSuccessStatistics);
						}
						
					}

					break;

				case 1:
					{
						if (DebugInfo.DEBUG)
						{
							DebugInfo.Log("正在連接伺服器…");
						}
					}
					break;
				case 3:
				case 5:
					{
						GlobalTimer.getInstance().addNextFrameExecute(doNotiConnectFiled);
						GlobalTimer.getInstance().addNextFrameExecute(doSendLoginFailedStatistics);
					}
					break;
			}
		}
		/// <summary>
		/// Next-frame wrapper around the controller's connectServer; unlike connectServer above, it
		/// copies no server fields and starts no timeout.
		/// </summary>
		protected void doConnectServer()
		{
			GlobalTimer.getInstance().addNextFrameExecute(doConnectServerNext);
		}
		protected void doConnectServerNext()
		{
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().connectServer();
		}
		
		/// <summary>
		/// Used only for the QuickSdk platforms: it forwards the stored SDK login result as
		/// FT_LOGIN_SERVER_SUCCESS, and that handler then requests the role list on the next frame.
		/// </summary>
		protected void doServerLogin()
		{
			// With no stored SDK result nothing is sent, so the role list is not requested on this
			// path.
			if (m_loginVo != null)
			{
				doSendFirstLoginSuccessStatistics();

				
				Debug.Log(string.Format("DO SERVER LOGIN {0} {1}",m_loginVo.pid,m_loginVo.username));

				ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.FT_LOGIN_SERVER_SUCCESS, m_loginVo);
			}
		}
		
		/// <summary>
		/// This clears m_connecting, so the timeout in onGlobalTimerLocal stops once the role list
		/// request is sent. Failure to send the request comes back to onMessageSendFailed, which
		/// calls this again.
		/// </summary>
		protected void doGetServerRoleList()
		{
			doSendCommonLoginStatistics();
			sendNotification(ApplicationNotificationCenter.POST_STATISTICS_LOGIN_ACCOUNT);
			UIRootWrapper.instance.showVersionLabel(!GameCommonInfo.bGameConnected);

			m_connecting = false;

			m_view.showHintLabel("獲取角色列表");

			// The local info gets server id 0 when no server has been chosen.
			ApplicationControllerCenter.getInstance().localinfoController.updateLocalInfo(m_curServer != null ? m_curServer.serverid : 0);//记录本次登录的服务器id
			// Listening for the send result of the character list message lets onMessageSendFailed
			// repeat the request.
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener((int)com.bridano.v2.character.kChar.kMessageChar_GetCharList_C, this);

			sendNotification(ApplicationNotificationCenter.GET_SERVER_ROLE_LIST_DO);
		}

		/// <summary>
		/// Ends the attempt and restores the login button, then picks a message. A non-empty
		/// maintenance text gets a prompt whose response quits the game through onPromptResponse;
		/// otherwise a generic failure box is shown.
		/// </summary>
		protected void doNotiConnectFiled()
		{
			string retMsg = string.Empty;
			// RequestMaintenanceNotice fills retMsg through ref, and its result decides whether
			// that text is used at all.
			bool showMsg = updater.GetInstance().RequestMaintenanceNotice(ref retMsg);
			m_connecting = false;
			m_view.hideHintLabel();
			m_view.m_btnLogin.isEnabled = true;

			if (showMsg)
			{
				retMsg = retMsg.Trim();
				if (string.IsNullOrEmpty(retMsg))
				{
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox("連接伺服器失敗！", string.Empty, null, PromptDefine.ButtonStyle.Ok, null, PromptDefine.AudioStyle.Confirm);
				}
				else
				{
					ApplicationControllerCenter.getInstance().promptApplicationController().showFreePromptMessageBox(retMsg, string.Empty, "MAINTENANCE_NOTI", PromptDefine.ButtonStyle.Ok, NGUIText.Alignment.Left, UILabel.Overflow.ResizeFreely, this, PromptDefine.AudioStyle.Confirm);
				}
			}
			else
			{
				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox("連接伺服器失敗！", string.Empty, null, PromptDefine.ButtonStyle.Ok, null, PromptDefine.AudioStyle.Confirm);
			}
		}

		/// <summary>
		/// The first-entry login statistic is sent with value 0 at SDK login;
		/// doSendFirstLoginSuccessStatistics sends the same type with value 1 after the server
		/// connection.
		/// </summary>
		protected void doSendFirstLoginSDKSuccessStatistics()
		{
			if (GameCommonInfo.bGameFirstEnter)
			{
				StatisticsVo.sendOnce(StatisticsVo.StatisticsTypeLogin, 0, string.Empty, 0, 0);
			}
		}
		protected void doSendLoginSDKFailedStatistics()
		{
			StatisticsVo.sendOnce(StatisticsVo.StatisticsTypeLoginSDKFailedEveryTime, 0, string.Empty, 0, 0);
		}
		
		protected void doSendFirstLoginSuccessStatistics()
		{
			if (GameCommonInfo.bGameFirstEnter)
			{
				StatisticsVo.sendOnce(StatisticsVo.StatisticsTypeLogin, 1, string.Empty, 0, 0);
			}
		}
		protected void doSendLoginFailedStatistics()
		{
			StatisticsVo.sendOnce(StatisticsVo.StatisticsTypeLoginFailedEveryTime, 0, string.Empty, 0, 0);
		}
		
		protected void doSendCommonLoginStatistics()
		{
			StatisticsVo.sendOnce(StatisticsVo.StatisticsTypeLoginEveryTime, 0, string.Empty, 0, 0);
		}

		/// <summary>
		/// Only the first FIRST_SCENE_PREPARED is handled. When movies are skipped, the
		/// opening-movie completion is sent straight away so the startup update still begins.
		/// </summary>
		protected void onFirstScenePrepared(object obj)
		{

			if (m_firstScenePrepared)
			{
				return;
			}
			m_firstScenePrepared = true;
			m_firstSceneSimple = obj as FirstSceneSimple;

			m_skipMovieNext = false;

			//显示暴风雪的动作

			if (!GameCommonInfo.bSkipMovies)
			{

				UIRootWrapper.instance.showSimpleLoading();

				// The first opening level loads additively; OPENING_CG_PREPARED and
				// OPENING_CG_COMPLETE carry its name back to this mediator.
				Application.LoadLevelAdditive(GameCommonInfo.LvAniNameOpen);
			}
			else
			{
				UIRootWrapper.instance.hideSimpleLoading();
				sendNotification(ApplicationNotificationCenter.OPENING_CG_COMPLETE, GameCommonInfo.LvAniNameOpen);
			}
		}
		/// <summary>
		/// Activates the whole first scene object; this and doDeactiveFirstScene do nothing before
		/// FIRST_SCENE_PREPARED supplies it.
		/// </summary>
		protected void doActiveFirstScene()
		{
			if (m_firstSceneSimple != null)
			{

				m_firstSceneSimple.gameObject.SetActive(true);
			}
		}
		protected void doDeactiveFirstScene()
		{
			if (m_firstSceneSimple != null)
			{

				m_firstSceneSimple.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// The placeholder object only marks that loading has started, so repeated window
		/// preparations do not load the level twice.
		/// </summary>
		protected void doLoadLoginScene()
		{
			if (m_loginSceneLoader == null)
			{
				m_loginSceneLoader = new object();
				// The load controller performs the level load, and LOGIN_SCENE_PREPARED is the
				// notification handled for the loaded scene.
				ApplicationControllerCenter.getInstance().loadApplicationController().startLoadLevel(GameCommonInfo.LvNameLogin);
			}
		}
		/// <summary>
		/// When the notification carries no scene, it falls back to searching the loaded objects.
		/// The scene is expected to be found, because the camera is read from it without a null
		/// check.
		/// </summary>
		protected void doInitLoginScene(LoginScene loginScene)
		{
			// Runs only once per window lifetime; later calls keep the first scene and camera they
			// found.
			if (m_loginScene == null)
			{

				if (loginScene != null)
				{
					m_loginScene = loginScene;
				}
				else
				{

					m_loginScene = Object.FindObjectOfType<LoginScene>();
				}


				m_loginCamera = m_loginScene.loginCamera;
			}

		}

		/// <summary>
		/// Scene loading and data readiness can finish in either order; preloading starts only once
		/// both are true. Until then the scene and its camera are kept inactive.
		/// </summary>
		protected void onLoginScenePrepared(LoginScene loginScene)
		{
			if (m_loginScenePrepared)
			{
				return;
			}

			m_loginScenePrepared = true;

			doInitLoginScene(loginScene);

			if (m_loginSceneDataPrepared)
			{
				tryPreloadLoginContents();
			}
			else
			{


				if (m_loginCamera != null)
				{
					m_loginCamera.gameObject.SetActive(false);
				}
				if (m_loginScene != null)
				{
					m_loginScene.gameObject.SetActive(false);
				}


			}
		}
		/// <summary>
		/// Guarded so that the black tween, the animation end and the "first" movie path together
		/// start preloading only once.
		/// </summary>
		protected void onLoginSceneDataPrepared()
		{
			if (m_loginSceneDataPrepared)
			{
				return;
			}
			m_loginSceneDataPrepared = true;

			if (m_loginScenePrepared)
			{
				tryPreloadLoginContents();
			}
		}
		/// <summary>
		/// Turns on the camera and the scene body, then picks the role music by character count.
		/// For example, getCharTotal 0 plays the create-role music and any higher count plays the
		/// select-role music.
		/// </summary>
		protected void doActiveLoginScene()
		{
			if (m_loginScene != null)
			{

				m_loginCamera.gameObject.SetActive(true);
				m_loginScene.loginSceneBody.SetActive(true);

				if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCharTotal() > 0)
				{
					ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByScene(GameCommonRes.instance.audioId_bgmCreateSelectRole, AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode.FadeOut);
				}
				else
				{
					ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByScene(GameCommonRes.instance.audioId_bgmCreateRole, AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode.FadeOut);
				}


				// The scene's lighting and fog values replace the global RenderSettings only when
				// replaceRenderSettings is set.
				if (m_loginScene.replaceRenderSettings)
				{
					RenderSettings.ambientLight = m_loginScene.ambientLight;
					RenderSettings.flareFadeSpeed = m_loginScene.flareFadeSpeed;
					RenderSettings.flareStrength = m_loginScene.flareStrength;
					RenderSettings.fog = m_loginScene.fog;
					RenderSettings.fogColor = m_loginScene.fogColor;
					RenderSettings.fogDensity = m_loginScene.fogDensity;
					RenderSettings.fogEndDistance = m_loginScene.fogEndDistance;
					RenderSettings.fogMode = m_loginScene.fogMode;
					RenderSettings.fogStartDistance = m_loginScene.fogStartDistance;
					RenderSettings.haloStrength = m_loginScene.haloStrength;
				}

			}
		}
		/// <summary>
		/// Deactivates the scene root and its body; the camera is left unchanged.
		/// </summary>
		protected void doDeactiveLoginScene()
		{
			if (m_loginScene != null)
			{

				m_loginScene.gameObject.SetActive(false);
				m_loginScene.loginSceneBody.SetActive(false);
			}
		}
		/// <summary>
		/// Resets data and preload readiness but keeps m_loginScenePrepared and the scene objects,
		/// so a later visit reuses the loaded scene and runs the preload package again.
		/// </summary>
		protected void doLeaveLoginScene()
		{
			m_loginSceneDataPrepared = false;
			m_loginScenePreloadPkg = -1;
			m_loginScenePreloaded = false;

			doDeactiveLoginScene();
		}
		/// <summary>
		/// All three flags must be set: data ready, scene loaded and preload finished. Each
		/// completion path calls this, so whichever finishes last is the one that proceeds.
		/// </summary>
		protected void moveToLogin()
		{
			if (!m_loginSceneDataPrepared)
			{
				return;
			}
			if (!m_loginScenePrepared)
			{
				return;
			}
			if (!m_loginScenePreloaded)
			{
				return;
			}
			// Players with characters go through the RecoverFromLogin guide trigger, which calls
			// onMoveToLoginComplete when done; others hide the loading screen and complete at
			// once.
			if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().hasChar())
			{
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger((int)GuideTriggerDefine.Type.RecoverFromLogin, null, onMoveToLoginComplete);
			}
			else
			{
				sendNotification(ApplicationNotificationCenter.LOADING_HIDE);

				onMoveToLoginComplete(null);
			}
		}
		protected void onMoveToLoginStart()
		{
			doDeactiveFirstScene();
			m_view.hideHintLabel();
			m_view.hideHintProgress();
			// Hides this mediator's own window once the first scene is off.
			GameFunction.hideMediator(WindowMediatorNameDefine.NEW_LOGIN_MEDIATOR);
		}
		protected void onMoveToLoginComplete(object param)
		{
			UIRootWrapper.instance.hideSimpleLoading();
			onMoveToLoginStart();
			ConstConfigData constConfig32 = ConfigDataManagerCenter.getConstConfig(32);
			if (constConfig32 != null)
			{
				// The const value is scaled by 0.001; for example, 3000 gives a destroy time of
				// 3.0.
				WindowApplicationController.CurrentDestroyTime = (float)constConfig32.getFirstIntValue() * 0.001f;
			}
			if (m_loginScene != null)
			{
				doActiveLoginScene();
				UIRootWrapper.instance.hideSimpleLoading();
				//notification for login scene shown
				sendNotification(ApplicationNotificationCenter.LOGIN_SCENE_ENTER);
			}
		}

		/// <summary>
		/// Deactivates the first scene, shows the progress bar at 0 and leaves the real work to the
		/// next frame.
		/// </summary>
		protected void tryPreloadLoginContents()
		{
			doDeactiveFirstScene();

			m_view.showHintProgress("資源載入中，不消耗流量…", 0);
			GlobalTimer.getInstance().addNextFrameExecute(tryPreloadLoginContentsInner);
		}

		protected void tryPreloadLoginContentsInner()
		{
			// Each attempt first sends the scene for initialisation, then clears the character
			// queue and the preload counters.
			sendNotification(ApplicationNotificationCenter.LOGIN_SCENE_INIT_NOTI, m_loginScene);
			if (m_preloadCharList != null)
			{
				m_preloadCharList.Clear();
			}
			m_preloadTotal = 0;
			m_preloadComplete = false;
			m_preloadWait = 0;

			// There are three cases here: everything is already preloaded, so move on at once; a
			// package was started but its assets are not tracked, so resume with an empty asset
			// list; or nothing has started yet.
			if (m_loginScenePreloaded)
			{
				onLoginScenePreloadComplete();
			}
			else if (m_loginScenePreloadPkg != -1)
			{
				onPreloadLoginContentsComplete(null);
			}
			else
			{
				TimerMono.instance.StartCoroutine(PreloadLoginContents());
			}
		}

		IEnumerator PreloadLoginContents()
		{
			// The package load is not started until the config preload coroutine sets its
			// completion flag. Until then the bar shows config progress each frame.
			while (!m_preloadConfigComplete)
			{
				m_view.showHintProgress("資源載入中，不消耗流量…", m_nPreloadConfigProgress);

				yield return null;
			}
			m_view.showHintProgress("資源載入中，不消耗流量…", m_nPreloadConfigProgress);
			doPreloadLoginContents();
		}

		protected void doPreloadLoginContents()
		{
			// The returned package id stays -1 until a load is started here;
			// tryPreloadLoginContentsInner and the timer read it to tell whether preloading has
			// begun.
			m_loginScenePreloadPkg = ApplicationControllerCenter.getInstance().loadApplicationController().activePackageLoad("LoginPreload", false);

			// Three fixed assets are added first: the effect bundle, the create-role window prefab
			// and the UI asset named by HEADER_LOAD_KEY.
			ApplicationControllerCenter.getInstance().loadApplicationController().addPackageLoadAsset(m_loginScenePreloadPkg, LoadApplicationController.LoadAssetType.GameObject, string.Format("{0}.kassetbundle", "effect_CommonRes"), HEADER_LOAD_KEY, null, true);
			ApplicationControllerCenter.getInstance().loadApplicationController().addPackageLoadAsset(m_loginScenePreloadPkg, LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getUIPath(WindowMediatorNameDefine.getMediatorResByName(WindowMediatorNameDefine.CREATE_ROLE_MEDIATOR)), WindowMediatorNameDefine.getMediatorResByName(WindowMediatorNameDefine.CREATE_ROLE_MEDIATOR));
			ApplicationControllerCenter.getInstance().loadApplicationController().addPackageLoadAsset(m_loginScenePreloadPkg, LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getUIPath(HEADER_LOAD_KEY), HEADER_LOAD_KEY);


			List<CharInfo> charList = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCharList();
			if (charList.Count > 0)
			{
				//如果有模型的话
				UIRootWrapper.instance.hideSimpleLoading();

				
				m_view.showHintProgress("資源載入中，不消耗流量…", 0);

				// The initial wait delays the first character creation by two timer ticks once
				// preloading has finished.
				m_preloadWait = 2;
				m_preloadTotal = charList.Count;
				int i = 0;
				int totalI = charList.Count;
				int charModelId = -1;
				List<int> charAvatarIdAllList = new List<int>();
				// The list is walked backwards so that doPreloadChars, which pops from the end,
				// handles characters first-to-last. Model ids that are zero or below, or already
				// queued, are not loaded a second time.
				for (i = totalI - 1; i >= 0; i--)
				{
					m_preloadCharList.Add(charList[i]);
					charModelId = charList[i].modelid;
					getAvatarModel(charList[i], ref charModelId);

					if (charModelId <= 0)
					{
						continue;
					}

					if (charAvatarIdAllList.Contains(charModelId))
					{
						continue;
					}

					charAvatarIdAllList.Add(charModelId);

					// The model id goes in as the asset parameter so doPreloadChars can match
					// characters to prefabs. For example, characters with model ids 5, 5 and 0 are
					// all queued, but only one model asset is added.
					ApplicationControllerCenter.getInstance().loadApplicationController().addPackageLoadAsset(m_loginScenePreloadPkg, LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getModelPath(charModelId), string.Empty, charModelId);
				}

			}


			// Progress and completion come back through onLoadAssetProgress and
			// onLoadAssetComplete, which both check the asset name against LOGIN_PRELOAD_KEY.
			ApplicationControllerCenter.getInstance().loadApplicationController().startPackageLoad(m_loginScenePreloadPkg, LOGIN_PRELOAD_KEY, this);
		}

		protected void getAvatarModel(CharInfo charInfo, ref int modelId)
		{
			// A costume entry whose avatar type is 1 replaces the base model id. Only the first
			// such entry counts; if none matches, modelId is left unchanged.
			if (charInfo.avatarids != null && charInfo.avatarids.Count > 0)
			{
				RoleClothConfigData roleCloth = null;
				int max = charInfo.avatarids.Count;
				for (int i = 0; i < max; i++)
				{
					roleCloth = ConfigDataManagerCenter.getRoleClothConfig(charInfo.avatarids[i]);
					if (roleCloth == null)
					{
						continue;
					}
					if (roleCloth.getAvatarType() != 1)
					{
						continue;
					}
					modelId = roleCloth.getAvatarID();

					break;
				}
			}
		}

		/// <summary>
		/// Keeps the finished package's assets for model lookup and starts the timer that drives
		/// character creation. A null package, from the resume path, leaves the asset list empty,
		/// so characters are created without prefabs.
		/// </summary>
		protected void onPreloadLoginContentsComplete(LoadAssetPackage pkg)
		{
			m_preloadAssetList.Clear();
			if (pkg != null)
			{
				List<ILoadAsset> assetList = pkg.getAssetList();
				if (assetList != null && assetList.Count > 0)
				{
					m_preloadAssetList.AddRange(assetList);
				}
			}
			listen();
		}
		protected void onLoginScenePreloadComplete()
		{
			moveToLogin();
		}


		/// <summary>
		/// Package progress is shown as a whole percent, so 0.42 appears as 42; other assets go to
		/// the base class.
		/// </summary>
		public override void onLoadAssetProgress(ILoadAsset asset, float progress)
		{
			if (LOGIN_PRELOAD_KEY.Equals(asset.name))
			{
				if (m_view != null)
				{					
					m_view.showHintProgress("資源載入中，不消耗流量…", (int)(progress * 100));
				}
			}
			else
			{
				base.onLoadAssetProgress(asset, progress);
			}
		}

		public override void onLoadAssetComplete(ILoadAsset asset)
		{
			if (LOGIN_PRELOAD_KEY.Equals(asset.name))
			{
				// Set before the asset list is copied, so a later tryPreloadLoginContentsInner
				// goes straight to moveToLogin.
				m_loginScenePreloaded = true;
				
				onPreloadLoginContentsComplete(asset as LoadAssetPackage);
			}
			else
			{
				base.onLoadAssetComplete(asset);
			}
		}
		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			// While a connection attempt is pending, the timer only counts the timeout; preload
			// steps wait until the attempt ends, because this branch always returns early.
			if (m_connecting)
			{
				m_connectTimer += param.deltaTime;

				// TRY_CONNECT_TIME is compared against summed frame delta times, so it is in the
				// same unit as param.deltaTime.
				if (m_connectTimer > GameCommonInfo.TRY_CONNECT_TIME)
				{
					// For example, with a limit of 10 and frames of 0.5, twenty frames sum to
					// exactly 10, which is not over, and the 21st frame reaches 10.5 and triggers
					// the timeout.
					recoverConnectState();
				}
				return false;
			}
			// Entering character selection needs both the config preload and the per-character
			// model creation to be finished; the timer listener is dropped first so this branch
			// runs only once.
			if (m_preloadConfigComplete && m_preloadComplete)
			{
				unlisten();
				onLoginScenePreloadComplete();
			}
			else if (m_loginScenePreloadPkg != -1)
			{
				doPreloadChars();
			}
			return false;
		}

		protected void doPreloadChars()
		{
			if (m_preloadCharList == null || m_preloadCharList.Count <= 0)
			{
				m_preloadComplete = true;

				// Reached with an empty or null list; when the list is null the Count read throws
				// before progress is computed, and with a total of zero the division yields NaN.
				float progress = (float)(m_preloadTotal - m_preloadCharList.Count) / (float)m_preloadTotal;
				m_view.showHintProgress("資源載入中，不消耗流量…", (int)(progress * 100));
				
				return;
			}
			// Two idle ticks separate each character creation, spreading model instantiation over
			// several frames. doPreloadLoginContents and the end of each creation both set this
			// count to 2.
			if (m_preloadWait > 0)
			{
				m_preloadWait--;
				return;
			}

			// For example, with 4 characters and 3 still queued, progress is (4-3)/4 = 0.25, shown
			// as 25, before the next character is taken.
			float progress1 = (float)(m_preloadTotal - m_preloadCharList.Count) / (float)m_preloadTotal;
			m_view.showHintProgress("資源載入中，不消耗流量…", (int)(progress1 * 100));

			// Characters are taken from the tail, and doPreloadLoginContents filled this list in
			// reverse, so creation follows the original character list order.
			CharInfo charInfo = m_preloadCharList[m_preloadCharList.Count - 1];
			m_preloadCharList.RemoveAt(m_preloadCharList.Count - 1);

			CharCreateVO vo = new CharCreateVO();
			vo.charInfo = charInfo;
			int charModeId = charInfo.modelid;
			getAvatarModel(charInfo, ref charModeId);
			// With no preloaded assets, vo.go stays null and the notification still goes out.
			if (m_preloadAssetList != null && m_preloadAssetList.Count > 0)
			{
				int modelId = -1;
				int max = m_preloadAssetList.Count;
				for (int i = 0; i < max; i++)
				{
					if (m_preloadAssetList[i].getParam() == null)
					{
						continue;
					}
					// Only model assets carry a boxed int model id as their parameter; the UI and
					// effect assets were added without one and are skipped by the null check.
					modelId = (int)m_preloadAssetList[i].getParam();
					// The first asset whose parameter equals the character's model id is used;
					// since duplicates were not loaded twice, characters sharing a model share
					// that one asset.
					if (charModeId == modelId)
					{
						// The prefab is looked up with the negated model id, while the character's
						// own model id is passed alongside it.
						UnityEngine.Object go = ApplicationControllerCenter.getInstance().playerApplicationController().getModelPrefab(-modelId, charInfo.modelid, CacheManager.CacheLevel.None);
						if (null != go)
						{
							// Each character gets its own instance of the shared prefab.
							vo.go = Object.Instantiate(go) as GameObject;
						}
						break;
					}
				}
			}
			// Sent whether or not a model instance was created; the wait of 2 then holds off the
			// next character for two ticks.
			sendNotification(ApplicationNotificationCenter.LOGIN_SCENE_CREATE_NOTI, vo);
			m_preloadWait = 2;
		}
		protected void doPreloadConfigs()
		{

			if (m_preloadConfigList == null || m_preloadConfigList.Count <= 0)
			{
				m_preloadConfigComplete = true;
				return;
			}
			// Up to five ids are popped from the end per call. For example, with 7 left, one call
			// loads 5 and the next loads 2, and the call after that finds the list empty and sets
			// completion.
			int batchCount = 5;
			int configId = 0;
			for (int i = 0; i < batchCount; ++i)
			{
				if (m_preloadConfigList.Count > 0)
				{
					configId = m_preloadConfigList[m_preloadConfigList.Count - 1];
					m_preloadConfigList.RemoveAt(m_preloadConfigList.Count - 1);
					ConfigDataManagerCenter.getInstance().tryConfig(configId);
				}
			}
			// Progress is shown only for players with characters.
			if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().hasChar())
			{
				// Config progress fills the upper half of the bar. For example, with 40 configs
				// and 10 left, progress is (40-10)/40 = 0.75, which maps to 0.5 + 0.375 = 0.875,
				// shown as 87.
				float progress = (float)(m_preloadConfigTotal - m_preloadConfigList.Count) / (float)m_preloadConfigTotal;
				progress = 0.5f + progress * 0.5f;
				m_view.showHintProgress("資源載入中，不消耗流量…", (int)(progress * 100));
			}
		}

		IEnumerator PreloadConfigsByCoroutine()
		{
			// Config loading starts 2.2 seconds after the view is initialised;
			// PreloadLoginContents waits on m_preloadConfigComplete until this coroutine finishes.
			yield return new WaitForSeconds(2.2f);
			m_preloadConfigComplete = false;
			// getPreloadFiles may return null; the total is then 0, the loop is skipped, and the
			// coroutine still ends by marking completion.
			m_preloadConfigList = ConfigDataManagerCenter.getInstance().getPreloadFiles();
			ConfigDataManagerCenter.getInstance().flagPreload();
			m_preloadConfigTotal = m_preloadConfigList != null ? m_preloadConfigList.Count : 0;

			int nCount = m_preloadConfigTotal;
			
			for (int i = 0; i < nCount; i++)
			{
				// Integer math: 100 * i is computed before the division. For example, with i = 3
				// and 40 configs, 300/40 = 7. A total of zero never reaches this line because the
				// loop is skipped.
				m_nPreloadConfigProgress = (int) 100 * i / m_preloadConfigTotal;
				// Each config is awaited before the next one starts, so progress advances by one
				// id per finished load.
				yield return TimerMono.instance.StartCoroutine(ConfigDataManagerCenter.getInstance().tryConfigCoroutine(m_preloadConfigList[i],TimerMono.instance));
			}

			if (m_preloadConfigList != null)
			{
				m_preloadConfigList.Clear();
			}

			m_nPreloadConfigProgress = 100;
			m_preloadConfigComplete = true;
		}

		/// <summary>
		/// Percent from 0 to 100 of config loading, written by PreloadConfigsByCoroutine and shown
		/// by PreloadLoginContents.
		/// </summary>
		private int m_nPreloadConfigProgress = 0;
		int GetPreloadConfigProgress()
		{
			return m_nPreloadConfigProgress;
		}

		/// <summary>
		/// Blocking variant that loads every preload config in one call with tryConfig and sets
		/// completion before returning.
		/// </summary>
		void PreloadConfigs()
		{
			m_preloadConfigComplete = false;
			m_preloadConfigList = ConfigDataManagerCenter.getInstance().getPreloadFiles();
			ConfigDataManagerCenter.getInstance().flagPreload();
			m_preloadConfigTotal = m_preloadConfigList != null ? m_preloadConfigList.Count : 0;
			
			for (int i = 0, max = m_preloadConfigTotal; i < max; i++)
			{
				ConfigDataManagerCenter.getInstance().tryConfig(m_preloadConfigList[i]);
			}

			if (m_preloadConfigList != null)
			{
				m_preloadConfigList.Clear();
			}
			m_preloadConfigComplete = true;
		}
		/// <summary>
		/// Adds this mediator as a global timer listener at most once; onGlobalTimerLocal then
		/// handles both the connection timeout and character preloading.
		/// </summary>
		protected void listen()
		{
			if (m_listening)
			{
				return;
			}
			m_listening = true;
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
		}
		protected void unlisten()
		{
			if (!m_listening)
			{
				return;
			}
			m_listening = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}

		/// <summary>
		/// Only the "black" queue is handled here. Any other string parameter is consumed without
		/// calling the base class, and parameters that are not strings go to the base class.
		/// </summary>
		public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
		{
			if (param is string)
			{
				if (((string)param).Equals("black"))
				{
					// The login UI is hidden and the progress bar reset to 0 before the data-ready
					// step can start preloading.
					m_view.hideLoginUIs();
					m_view.showHintProgress(string.Empty, 0);
					
					onBlackComplete();
				}
				return;
			}
			base.onUITweenerWrapperQueueComplete(player, param);
		}

		public void onMessageSendSuccess(int msgId)
		{
		}
		public void onMessageSendFailed(int msgId)
		{
			// Only a failed send of the character list message leads to a retry; other message ids
			// are ignored.
			if (msgId == (int)com.bridano.v2.character.kChar.kMessageChar_GetCharList_C)
			{
				doGetServerRoleList();
			}
		}

		/// <summary>
		/// 提示框的回调
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			// The key given when the prompt was opened picks the branch; buttonStyle is not read.
			if (param is string)
			{

				if ("FETCH_SERVER_ZONEINFO_FAILED".Equals((string)param))
				{
					m_view.showHintLabel("獲取伺服器列表");
					updater.GetInstance().TryLoadServerListXml();
				}
				else if ("MAINTENANCE_NOTI".Equals((string)param))
				{
					// The maintenance prompt ends the application.
					Application.Quit();
					return;
				}
				else if ("newapk".Equals((string)param))
				{
					// The custom button labels set in onLoadServerListComplete are cleared before
					// the app market request is sent.
					ApplicationControllerCenter.getInstance().promptApplicationController().clearButtonLabel(PromptDefine.ButtonStyle.Ok);
					ApplicationControllerCenter.getInstance().promptApplicationController().clearButtonLabel(PromptDefine.ButtonStyle.Cancel);

					sendNotification(ApplicationNotificationCenter.COMMON_SDK_OPEN_APP_MARKET_DO);
				}
			}
		}

	}
}

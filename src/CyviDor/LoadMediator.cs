/*
 * Runs the full-screen loading screen as a staged state machine and reacts to app-wide
 * notifications around it. A LOADING_REQUEST (or a pre-enter-scene list) calls doStart, which
 * registers the mediator with the global timer. From then on doUpdateLoading runs every frame,
 * starting each stage and then waiting. Completion notifications and load-controller callbacks
 * move each stage from Now to End, until doDeactiveLoading unregisters and sends LOADING_END. The
 * same mediator also drives the busy indicator, the quit window, the disconnect, reconnect and
 * kick prompts, the frame-by-frame game reset, volume changes, anti-addiction prompts and team
 * loading progress. These all share m_loadData, m_loadingState and a lazily created full loader
 * view.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.copy;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
    //进出门屏
    public class LoadMediator : BaseFullScreenApplicationViewMediator,IUITweenWrapperEventListener,IPromptEventListener,ILoadApplicationControllerEventListener, IQuitViewEventListener,IGlobalTimerLocalListener
    {
        /// <summary>
        /// Each stage has a Wait, Now and End value. Wait means the stage's action has not started,
        /// Now means it is running and waits for a callback or an animation timer, and End means
        /// doUpdateLoading may move on to the next stage's Wait. Stages run in the declared order:
        /// Active, Prepare, Load, LoadData, LoadLateData, Finish.
        /// </summary>
        public enum LoadingState : int
        {
            /// <summary>
            /// Idle value set by doDeactiveLoading; doUpdateLoading's switch has no case for it, so
            /// timer ticks do nothing while idle.
            /// </summary>
            None,

            /// <summary>
            /// Set by doStart; doActiveLoading refuses to run from any other state, so it is the
            /// only entry into a new load.
            /// </summary>
            ActiveWait,
            ActiveNow,
            ActiveEnd,

            /// <summary>
            /// PrepareWait is also where a run started without a LoadSceneVo parks, because its
            /// case only calls doPrepareLoading when m_loadData is set.
            /// </summary>
            PrepareWait,
            PrepareNow,
            PrepareEnd,

            /// <summary>
            /// LoadNow is left only through completion paths: onLevelLoadComplete,
            /// onLoadAssetComplete, SCENE_PART_LOAD_COMPLETE, BUILDING_LOAD_COMPLETE, or directly
            /// by doStartLoading when there is nothing to fetch.
            /// </summary>
            LoadWait,
            LoadNow,
            LoadEnd,

            /// <summary>
            /// LoadDataNow ends only in onLoadingDataPrepared, reached from
            /// LOADING_LOCAL_DATA_PREPARE_END or BUILDING_DATA_PREPARED.
            /// </summary>
            LoadDataWait,
            LoadDataNow,
            LoadDataEnd,

            /// <summary>
            /// LoadLateDataNow ends only in onLoadingLateDataPrepared, reached from
            /// LOADING_LATE_DATA_PREPARE_END.
            /// </summary>
            LoadLateDataWait,
            LoadLateDataNow,
            LoadLateDataEnd,

            /// <summary>
            /// FinishNow ends when the hide animation countdown reaches zero, or through
            /// onFullLoaderEndPrepared or a tween callback carrying PARAM_BUILDING_LOAD_END.
            /// </summary>
            FinishWait,
            FinishNow,
            FinishEnd,
        }

        /// <summary>
        /// Prefix of the full-screen package built for a manual level-part load.
        /// onLoadAssetComplete treats any finished package whose name starts with it as the end of
        /// the load stage. For example, partIndex 3 gives the package "Part_3".
        /// </summary>
        public const string PART_LOADING_KEY = "Part_";
        public const byte LOADING_STATE_NONE = 0;
        public const byte LOADING_STATE_DOING = 1;
        public const byte LOADING_STATE_COMPLETE = 2;
        
        /// <summary>
        /// Integer tween parameters checked in onUITweenWrapperComplete: START forces ActiveEnd and
        /// END forces FinishEnd.
        /// </summary>
        private const int PARAM_BUILDING_LOAD_START = 0;
        private const int PARAM_BUILDING_LOAD_END = 1;
        /// <summary>
        /// Share of the full progress bar reserved for pre-enter-scene steps; the real load then
        /// fills the remaining 0.7. For example, 3 steps give each step 0.1, and the load maps onto
        /// 0.3 to 1.0.
        /// </summary>
        private const float FULL_PRE_PERCENT = 0.3f;
        private const float ANIMATION_DEFAULT_DURATION = 0.5f;
        private const float ANIMATION_CLOUD_DURATION = 1f;

        //加载状态中的logo背景图列表
        public static List<string> loadingBgs = new List<string>();

        /// <summary>
        /// The request being processed. It is null between loads and during a run started only by a
        /// pre-enter-scene list. Stage methods after activation dereference it without checking, so
        /// they depend on a LOADING_REQUEST having set it.
        /// </summary>
        private LoadSceneVo m_loadData;
        /// <summary>
        /// Block animation pattern chosen when the loader is shown (random, or forced to 0), reused
        /// by the Black hide animation so that it plays the same pattern back. It is -1 until the
        /// first show.
        /// </summary>
        private int m_currentAnimationIndex = -1;
        private FullScreenLoaderView m_fullLoaderView;
        private NormalLoaderView m_normalLoaderView;
        /// <summary>
        /// Steps to run before the real scene load, null when there are none. The LOADING_REQUEST
        /// handler clears it through processPreLoadingComplete.
        /// </summary>
        private List<PreEnterSceneVO> m_preLoadingList;
        /// <summary>
        /// Progress mapping used by onFullScrennLoadProgress: shown value = m_fullBasePercent +
        /// progress * m_fullPercent. Without pre-enter steps this is 0 + p * 1; with them it is 0.3
        /// + p * 0.7.
        /// </summary>
        private float m_fullBasePercent = 0f;
        private float m_fullPreCellPercent = 0f;
        private float m_fullPercent = 0f;
        /// <summary>
        /// Pre-enter entry that is paused in processFirstPreload; onProcessFirstPreloadEnd resumes
        /// after it and clears it.
        /// </summary>
        private PreEnterSceneVO m_preloadingLoadVO;
        private LoadingState m_loadingState = LoadingState.None;
        /// <summary>
        /// Set by LOADING_REMOTE_DATA_PREPARE_END, or directly for load types that need no remote
        /// data. LoadEnd waits on this flag, so the remote data may arrive before or after the
        /// assets finish. doDeactiveLoading clears it.
        /// </summary>
        private bool m_loadingRemoteDataPrepared = false;
        /// <summary>
        /// When true, ActiveNow and FinishNow count m_loadingAnimationDuration down by frame deltas
        /// and advance once it is no longer positive. When false, those states wait for other
        /// callbacks instead.
        /// </summary>
        private bool m_loadingAnimationCheck;
        private float m_loadingAnimationDuration;
        /// <summary>
        /// Component playing the hide animation; FinishNow closes it when its countdown ends.
        /// </summary>
        private IUIAnimationAssist m_currentAnimationAssist;
        /// <summary>
        /// Blocks a second quit window while one is open; onQuitCallback clears it.
        /// </summary>
        private bool m_quitReady;
		/// <summary>
		/// Id of the busy message on screen. HIDE_BUSY_UI resets it to 0, so the next message with
		/// any nonzero id relabels the view.
		/// </summary>
		private int m_busyMsgId;
        private BusyView m_busyView;

        /// <summary>
        /// Set when a reconnect starts a character re-login. CHAR_RELOGIN_SUCCESS does its resume
        /// work only while this is set.
        /// </summary>
        private bool m_reconnecting = false;
        private QuitView m_quitView;
        // 组队进度
        private TeamLoadView m_teamLoadView;
        /// <summary>
        /// Last team progress percentage broadcast. A new broadcast goes out only when progress is
        /// at least 10 points higher; doStart resets it to 0.
        /// </summary>
        private int m_teamLoadProgress;
        /// <summary>
        /// Time.time of the last accepted TRY_QUIT_GAME. Requests less than one second after it are
        /// dropped.
        /// </summary>
        private float fLastExitTime;

        /// <summary>
        /// Registers with the load controller so that its full-screen, package, level and asset
        /// callbacks reach this mediator. The window layer places it in the Loading layer.
        /// </summary>
        public LoadMediator()
             : base("LOAD_MEDIATOR", string.Empty, CommonEnumDefine.WindowLayerIndex.Loading)
        {
            ApplicationControllerCenter.getInstance().loadApplicationController().addListener(this);
        }

        /// <summary>
        /// HandleNotification only receives the names added here, so a new branch there also needs
        /// its name added to this list.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.PRE_ENTER_SCENE_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.PRE_ENTER_SCENE_BACK_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.SCENE_PART_LOAD_COMPLETE);
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_QUIT_GAME);
            listInnerNotifies.Add(ApplicationNotificationCenter.ENTER_BUILDING_REQUEST);
            listInnerNotifies.Add(ApplicationNotificationCenter.LEAVE_BUILDING_REQUEST);
            listInnerNotifies.Add(ApplicationNotificationCenter.BUILDING_DATA_PREPARED);
            listInnerNotifies.Add(ApplicationNotificationCenter.BUILDING_LOAD_COMPLETE);
            listInnerNotifies.Add(ApplicationNotificationCenter.LOADING_REQUEST);
            listInnerNotifies.Add(ApplicationNotificationCenter.LOADING_LOCAL_DATA_PREPARE_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.LOADING_REMOTE_DATA_PREPARE_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.EMPTY_SCENE_PREPARED);
            listInnerNotifies.Add(ApplicationNotificationCenter.LOADING_HIDE);
            listInnerNotifies.Add(ApplicationNotificationCenter.LOADING_SHOW);
            listInnerNotifies.Add(ApplicationNotificationCenter.SHOW_BUSY_UI);
            listInnerNotifies.Add(ApplicationNotificationCenter.HIDE_BUSY_UI);
            listInnerNotifies.Add(ApplicationNotificationCenter.LOADING_ADD_APPEND_RES);
            
            listInnerNotifies.Add(ApplicationNotificationCenter.NOTI_SERVER_CONNECT_FAILED);
            listInnerNotifies.Add(ApplicationNotificationCenter.NOTI_SERVER_DISCONNECT);
            listInnerNotifies.Add(ApplicationNotificationCenter.NOTI_SERVER_RECONNECTED);
            listInnerNotifies.Add(ApplicationNotificationCenter.NOTI_KICKED_OUT);

            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_RELOGIN_SUCCESS);
            listInnerNotifies.Add(ApplicationNotificationCenter.RESET_GAME);
            listInnerNotifies.Add(ApplicationNotificationCenter.SYSTEM_MUSIC_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.SYSTEM_VOLUME_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.ADD_PREENTERSCENE);
            listInnerNotifies.Add(ApplicationNotificationCenter.RESOURCE_UPDATE_CHANGE_LOADING_BG);
            listInnerNotifies.Add(ApplicationNotificationCenter.RESOURCE_UPDATE_CHANGE_LOADING_TIPS);

            listInnerNotifies.Add(ApplicationNotificationCenter.SDK_EXIT_GAME);
            listInnerNotifies.Add(ApplicationNotificationCenter.SDK_USE_GAME_EXIT);
            listInnerNotifies.Add(ApplicationNotificationCenter.SDK_COMMON_PAY_CANCEL);
            listInnerNotifies.Add(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED);
            listInnerNotifies.Add(ApplicationNotificationCenter.SDK_COMMON_PAY_SUCCESS);
            listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS);
            listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED);
            listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT);
            listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT_FAILED);
            listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_SUCCESS);
            listInnerNotifies.Add(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_BACK_SUCCESS);
            listInnerNotifies.Add(ApplicationNotificationCenter.ANTI_ADDICTION_STATE_CHANGE);

            listInnerNotifies.Add(ApplicationNotificationCenter.TEAM_COPY_LOADING_PROGRESS_NOTI);
        }
		
        /// <summary>
        /// A single if/else chain on the notification name: the first matching branch runs, and
        /// several of them return early.
        /// </summary>
        public override void HandleNotification(INotification notification)
        {
            if (notification.Name == ApplicationNotificationCenter.PRE_ENTER_SCENE_NOTI)
            {
                // The "as" cast turns a body that is not a list into null, which takes the
                // no-pre-enter path below.
                m_preLoadingList = notification.Body as List<PreEnterSceneVO>;

                // Defaults restore the plain 0..1 mapping, so a null or empty list leaves the
                // later load filling the whole bar.
                m_fullBasePercent = 0f;
                m_fullPreCellPercent = 0f;
                m_fullPercent = 1f;

                if (m_preLoadingList != null && m_preLoadingList.Count > 0)
                {
                    // A null LoadSceneVo shows the loader in Normal style without a request. The
                    // state machine then stops at PrepareWait until a LOADING_REQUEST calls
                    // doStart again.
                    doStart(null, string.Empty, null);

                    int i = m_preLoadingList.Count;

                    // Example: 4 steps give a cell of 0.075, a base of 0.3 and a load scale of
                    // 0.7.
                    m_fullPreCellPercent = FULL_PRE_PERCENT / i;
                    m_fullBasePercent = FULL_PRE_PERCENT;
                    m_fullPercent = 0.7f;
                    // -1 means starting from the first entry rather than continuing after a
                    // finished one.
                    processPreLoadingProgress(-1);
                }
            }
            else if (notification.Name == ApplicationNotificationCenter.PRE_ENTER_SCENE_BACK_NOTI)
            {
                // The body is the notificationName of the step that just finished. Its index is
                // found and processing continues with the entry after it. An unknown name, or no
                // active list, is ignored.
                if (m_preLoadingList != null)
                {

					object nm = (object)notification.Body;
					string fnm = (string)nm;
					int i = -1;
                    for (int maxI = m_preLoadingList.Count, j = 0; j < maxI; j++)
                    {
						if (m_preLoadingList[j].notificationName == fnm)
                        {
                            i = j;
                            break;
                        }
                    }
                    if (i != -1)
                    {
                        processPreLoadingProgress(i);
                    }
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.LOADING_REQUEST))
            {
                // With no pre-enter steps, the load gets the full bar. With steps, the loader is
                // already up, so ignoreLoadingShow skips the show animation. The list is dropped
                // but the 0.3/0.7 mapping is kept, so load progress continues after the pre-enter
                // share.
                LoadSceneVo vo = notification.Body as LoadSceneVo;
                if (m_preLoadingList == null || m_preLoadingList.Count <= 0)
                {
                    m_fullBasePercent = 0f;
                    m_fullPreCellPercent = 0f;
                    m_fullPercent = 1f;
                }
                else
                {
                    vo.ignoreLoadingShow = true;
                    processPreLoadingComplete();
                }
                // Building requests use sceneResId -1 for leaving and any other value for
                // entering. doStart sends the chosen start notification, with vo.config as its
                // body, after the loader has been activated.
                if (vo.loadingType == LoadSceneVo.LoadingType.Building)
                {
                    if (vo.sceneResId == -1)
                    {
                        doStart(vo, ApplicationNotificationCenter.LEAVE_BUILDING_START, vo.config);
                    }
                    else
                    {
                        doStart(vo, ApplicationNotificationCenter.ENTER_BUILDING_START, vo.config);
                    }
                }
                else
                {
                    doStart(vo, ApplicationNotificationCenter.LOADING_START, vo.config);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.LOADING_REMOTE_DATA_PREPARE_END))
            {
                // Only sets the flag; the LoadEnd case checks it on later ticks, so the order of
                // remote data and asset completion does not matter.
                m_loadingRemoteDataPrepared = true;
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.LOADING_LOCAL_DATA_PREPARE_END))
            {
                // Ignored by onLoadingDataPrepared unless the state is LoadDataNow.
                onLoadingDataPrepared();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_END))
            {
                onLoadingLateDataPrepared();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SCENE_PART_LOAD_COMPLETE))
            {
                // The part is initialised and the terrain is moved to partIndex + 1 even when no
                // load is running. Only during LoadNow does this also end the load stage.
                ScenePartCharacterData data = notification.Body as ScenePartCharacterData;
                if (data != null && ApplicationControllerCenter.getInstance().terrainApplicationController().tryInitScenePart(null, data))
                {
                    ApplicationControllerCenter.getInstance().terrainApplicationController().gotoCurrentPartOnLoad(data.partIndex + 1, false);
                    if (m_loadingState != LoadingState.LoadNow)
                    {
                        return;
                    }
                    m_loadingState = LoadingState.LoadEnd;
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.BUILDING_LOAD_COMPLETE))
            {
                // Handled only while the current request is a Building load. The terrain
                // controller is told first, then the load stage ends if it is in LoadNow.
                SceneBuildingConfig building = notification.Body as SceneBuildingConfig;
                if (building != null && m_loadData != null && m_loadData.loadingType == LoadSceneVo.LoadingType.Building)
                {
                    ApplicationControllerCenter.getInstance().terrainApplicationController().onLoadBuildingSuccess(building);
                    if (m_loadingState != LoadingState.LoadNow)
                    {
                        return;
                    }
                    m_loadingState = LoadingState.LoadEnd;
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.TRY_QUIT_GAME))
            {
                // Debounce. With the last accepted request at 10.2 s, one at 10.9 s is dropped
                // without updating the timestamp, while one at 11.3 s is accepted.
                float lNow = Time.time;
                if (lNow - fLastExitTime < 1.0f)
                {
                    return;
                }
                fLastExitTime = lNow;

                // 统计上报
                RoleData myRoleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                // With no role data, a common placeholder string fills the uid, name and level
                // fields and 0 fills the gold field of the report sent through the SDK helper.
                if (myRoleData == null)
                {
                    string empty = LanguageConfig.instance.getCommonString(2436);
                    SdkHelperNorvefen.instance.CommitGameInfo(1, GameCommonInfo.SERVER_ID.ToString(), GameCommonInfo.SERVER_NAME, empty, empty, empty, 0);
                }
                else
                {
                    SdkHelperNorvefen.instance.CommitGameInfo(1, GameCommonInfo.SERVER_ID.ToString(), GameCommonInfo.SERVER_NAME, GameCommonInfo.MY_UID.ToString(), myRoleData.getName(), myRoleData.getLevel().ToString(), (int)myRoleData.getGold());
                }

                showQuitWindow();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.BUILDING_DATA_PREPARED))
            {
                onLoadingDataPrepared();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.EMPTY_SCENE_PREPARED))
            {
                // After a reset, bGameConnected is false, so the empty scene is the point where
                // the client tears down and loads "FirstScene". In a normal Level load it only
                // ends the Prepare stage that doPrepareLoading began.
                if (!GameCommonInfo.bGameConnected)
                {
                    UIRootWrapper.instance.resetGlobalEventState();
                    GameDistanceInfo.reset();
                    GlobalStateCenter.getInstance().reset();
                    CombinSkinnedMesh.instance.gcSkinMeshes();

                    FullScreenLoaderView v = m_fullLoaderView;
                    // Global state, skinned meshes and assets are released before the scene
                    // change, with an explicit unload and collection in between.
                    disposeAssets();
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();

                    // Relies on the full loader existing, as it does on the reset path, where
                    // onCloseAllWindowOnResetGame creates it. The blocks are cleared, printed at
                    // their end frame and closed, the view switches to its Black end contents, and
                    // then it is hidden.
                    v.comBlocks.setSnapshot(null, GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                    v.comBlocks.printEnd(0, true, true, false);
                    v.comBlocks.close();
                    v.updateContentsOnEndBy(FullScreenLoaderView.LoaderStyle.Black);

                    hideFullLoader();

                    Application.LoadLevel("FirstScene");
                }
                else
                    m_loadingState = LoadingState.PrepareEnd;
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SHOW_BUSY_UI))
            {
				// Created once from the "BusyPF" prefab. It uses panel priority 9 like the full
				// loader, with local depth 10 against the loader's 0.
				if(m_busyView == null)
				{
                    GameObject readyPrefab = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(
                    LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getUIPath("BusyPF"), "BusyPF", true, false);
                    if (readyPrefab != null)
                    {
                        m_busyView = readyPrefab.GetComponent<BusyView>();
                        m_busyView.busyPanel.usePanelPriority = true;
                        m_busyView.busyPanel.localDepthDynamicSort = false;
                        m_busyView.busyPanel.panelPriority = 9;
                        m_busyView.busyPanel.localDepth = 10;
                        UIRootWrapper.instance.showStaticUI(m_busyView.gameObject, 0, 0);
                    }
				}
				if (m_busyView != null)
				{
					// A hidden view is only shown. Later requests while it is visible update the
					// label and colours when the message id changes, and always advance the
					// countdown by busyDeltaTime.
					if(!m_busyView.visible)
					{
						m_busyView.show();
					}
					else
                    {
                        BusyVO vo = notification.Body as BusyVO;
                        if (vo != null)
                        {
                            if (m_busyMsgId != vo.busyMsgId)
                            {
                                m_busyMsgId = vo.busyMsgId;
                                m_busyView.reset();
                                m_busyView.setLabel(getBusyLanguage(m_busyMsgId));
                                setBusyBottomColor(m_busyMsgId, m_busyView);
                                m_busyView.resort();
                            }
                            m_busyView.update(vo.busyDeltaTime);
                        }
					}
				}
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.HIDE_BUSY_UI))
            {
				// Clearing the id makes the next SHOW_BUSY_UI with a message relabel the view even
				// if it carries the same id as before.
				m_busyMsgId = 0;
				if (m_busyView!=null)
				{
					m_busyView.hide();
				}
                   
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.LOADING_HIDE))
            {
                hideFullLoader();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.LOADING_SHOW))
            {
                // A null body means no logo; any other body must be a bool, or the unboxing
                // throws.
                bool showLogo = (notification.Body == null) ? false : (bool)notification.Body;
                showFullLoader(showLogo);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.LOADING_ADD_APPEND_RES))
            {
                // Extra resources are appended to the current request, duplicates included. They
                // take effect only if they arrive before doStartLoading reads appendRes. Without a
                // current request the message is ignored.
                if (m_loadData != null)
                {
                    List<string> resList = (List<string>)notification.Body;
                    if (resList != null && resList.Count > 0)
                    {
                        if (m_loadData.appendRes == null)
                        {
                            m_loadData.appendRes = new List<string>();
                        }
                        for (int i = 0; i < resList.Count; i++)
                        {
                            m_loadData.appendRes.Add(resList[i]);
                        }
                    }
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.NOTI_SERVER_CONNECT_FAILED))
            {
                // 防止断线重连时发生状态切换
                if (GameCommonInfo.bGameConnected)
                {
                    // RequestMaintenanceNotice fills url by ref. A true status with a url shows
                    // that text in a free box tagged "MAINTENANCE_NOTI", whose response quits. Any
                    // other outcome shows the Ok/Cancel retry prompt tagged
                    // NOTI_SERVER_CONNECT_FAILED.
                    string url = string.Empty;
                    bool status = updater.GetInstance().RequestMaintenanceNotice(ref url);

                    // The battle is paused and other prompts are cleared before the box opens, so
                    // it appears alone over a halted game.
                    sendNotification(ApplicationNotificationCenter.PAUSE_BATTLE);
                    ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();

                    if (status)
                    {
                        if (string.IsNullOrEmpty(url))
                        {
                            StatisticsVo.send(29);
                            ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(692),
                                string.Empty, ApplicationNotificationCenter.NOTI_SERVER_CONNECT_FAILED, PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
                        }
                        else
                        {
                            ApplicationControllerCenter.getInstance().promptApplicationController().showFreePromptMessageBox(url,
                                string.Empty, "MAINTENANCE_NOTI", PromptDefine.ButtonStyle.Ok, NGUIText.Alignment.Left, UILabel.Overflow.ResizeFreely, this, PromptDefine.AudioStyle.Confirm);
                        }
                    }
                    else
                    {
                        StatisticsVo.send(29);
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(692),
                            string.Empty, ApplicationNotificationCenter.NOTI_SERVER_CONNECT_FAILED, PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
                    }
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.NOTI_SERVER_DISCONNECT))
            {
                // A disconnect posts statistics, pauses the battle and replaces all prompts with a
                // blocking guide box until a reconnect outcome arrives.
                this.SendNotification(ApplicationNotificationCenter.POST_STATISTICS_PAUSE_ACCOUNT);
                StatisticsVo.send(26);

                sendNotification(ApplicationNotificationCenter.PAUSE_BATTLE);
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBoxBlock(LanguageConfig.instance.getCommonString(690), PromptDefine.AudioStyle.Common);
                sendNotification(ApplicationNotificationCenter.DISCONNEST_ONLINE_NOTI, null);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.NOTI_SERVER_RECONNECTED))
            {
                this.SendNotification("POST_STATISTICS_LOGIN_ACCOUNT");
                // A logged-in character with a uid that was not kicked is re-logged in, and
                // CHAR_RELOGIN_SUCCESS finishes the work. Otherwise the reconnect completes at
                // once, and the battle resumes only if the game is connected and not kicked.
                if (GameCommonInfo.bLoginSuccess &&
                    GameCommonInfo.MY_UID > 0 &&
                    !ApplicationControllerCenter.getInstance().keepConnectionApplicationController().bKicked())
                {
                    StatisticsVo.send(27, 1);
                    m_reconnecting = true;
                    sendNotification(ApplicationNotificationCenter.CHAR_LOGIN_IN_DO, null, string.Empty);
                }
                else
                {
                    StatisticsVo.send(27, 0);

                    ApplicationControllerCenter.getInstance().keepConnectionApplicationController().completeReconnectServer();
                    if (GameCommonInfo.bGameConnected && !ApplicationControllerCenter.getInstance().keepConnectionApplicationController().bKicked())
                    {
                        sendNotification(ApplicationNotificationCenter.RESUME_BATTLE);
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBoxImmediately(LanguageConfig.instance.getCommonString(689), false, PromptDefine.AudioStyle.Common);
                        sendNotification(ApplicationNotificationCenter.NOTI_SERVER_RECONNECTED_ON_ROLE_SELECT);
                    }
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.NOTI_KICKED_OUT))
            {
                if (GameCommonInfo.bGameConnected)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.POST_STATISTICS_LOGOUT_ACCOUNT, true);
                }

                // The body must be an int reason. Reason 1 selects one message and any other value
                // selects another. The Ok response, tagged NOTI_KICKED_OUT, resets the game.
                int reason = (int)notification.Body;
                sendNotification(ApplicationNotificationCenter.PAUSE_BATTLE);
                ApplicationControllerCenter.getInstance().promptApplicationController().clearAllPrompts();

                int msgId = (reason == 1) ? 688 : 691;
                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(msgId),
                    string.Empty, ApplicationNotificationCenter.NOTI_KICKED_OUT, PromptDefine.ButtonStyle.Ok, this, PromptDefine.AudioStyle.Confirm);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CHAR_RELOGIN_SUCCESS))
            {
                // Acts only on a re-login that the reconnect path started, and clears the flag
                // first so a repeat has no effect. A kick noticed meanwhile skips the resume.
                if (m_reconnecting)
                {
					m_reconnecting = false;
                    
                    if (!ApplicationControllerCenter.getInstance().keepConnectionApplicationController().bKicked())
                    {
                        sendNotification(ApplicationNotificationCenter.RESUME_BATTLE);
                        ApplicationControllerCenter.getInstance().keepConnectionApplicationController().completeReconnectServer();
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBoxImmediately(LanguageConfig.instance.getCommonString(689), false, PromptDefine.AudioStyle.Common);

                        ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryReShowCurrentGuide();

                        ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().closeConnection();
                        sendNotification(ApplicationNotificationCenter.BACK_ONLINE_NOTI, null);
                    }
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.RESET_GAME))
            {
                // Starts a chain spread over frames: windows close, onCloseAllWindowOnResetGame
                // runs, then doShowLoadingBeforeResetGame on the next frame and
                // doResetGameOnNextFrame on the frame after. Pending next-frame callbacks are
                // dropped first so that none of them run in the middle of the reset.
                if (GameCommonInfo.bGameConnected)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.POST_STATISTICS_LOGOUT_ACCOUNT, true);
                }
                GlobalTimer.getInstance().clearNextFrameExecutes();
                ApplicationControllerCenter.getInstance().windowApplicationController().closeShownWindows(onCloseAllWindowOnResetGame);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SYSTEM_MUSIC_CHANGE))
            {
                // The body must be a float. The music setting scales only the "bgm" player, while
                // the sound setting below scales "env", "ui" and "effect" together.
                float value = (float)notification.Body;
                ApplicationControllerCenter.getInstance().audioApplicationController().setPlayerVolumeScale("bgm", value);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SYSTEM_VOLUME_CHANGE))
            {
                float value = (float)notification.Body;
                ApplicationControllerCenter.getInstance().audioApplicationController().setPlayerVolumeScale("env", value);
				ApplicationControllerCenter.getInstance().audioApplicationController().setPlayerVolumeScale("ui", value);
				ApplicationControllerCenter.getInstance().audioApplicationController().setPlayerVolumeScale("effect", value);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ADD_PREENTERSCENE))
            {
                // The new entry is dropped if its notificationName is already listed. Otherwise it
                // goes in before the last entry, so the last step stays last. For example, [A, B,
                // C] plus D gives [A, B, D, C].
                int count = m_preLoadingList.Count;
                if (count > 0)
                {
                    PreEnterSceneVO vo = (PreEnterSceneVO)notification.Body;
                    for (int i = 0; i < count; i++)
                    {
                        if (vo.notificationName.Equals(m_preLoadingList[i].notificationName))
                        {
                            return;
                        }
                    }
                    m_preLoadingList.Insert(count - 1, vo);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.RESOURCE_UPDATE_CHANGE_LOADING_BG))
            {
                // Background and tips are refreshed only while the full loader exists and is
                // active.
                if (m_fullLoaderView == null)
                {
                    return;
                }

                if (!m_fullLoaderView.gameObject.activeSelf)
                {
                    return;
                }

                m_fullLoaderView.randomImageBackground();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.RESOURCE_UPDATE_CHANGE_LOADING_TIPS))
            {
                if (m_fullLoaderView == null)
                {
                    return;
                }

                if (!m_fullLoaderView.gameObject.activeSelf)
                {
                    return;
                }

                m_fullLoaderView.randomTips();
             }
             else if(notification.Name.Equals(ApplicationNotificationCenter.SDK_EXIT_GAME))
             {
                  Application.Quit();
             }
             else if (notification.Name.Equals(ApplicationNotificationCenter.SDK_USE_GAME_EXIT))
             {
                 showQuitWindow();
             }
             else if (notification.Name.Equals(ApplicationNotificationCenter.SDK_COMMON_PAY_CANCEL)||
                 notification.Name.Equals(ApplicationNotificationCenter.SDK_COMMON_PAY_FAILED) || 
                 notification.Name.Equals(ApplicationNotificationCenter.SDK_COMMON_PAY_SUCCESS)||
                 notification.Name.Equals(ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS)||
                 notification.Name.Equals(ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED)||
                 notification.Name.Equals(ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT)||
                 notification.Name.Equals(ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT_FAILED)||
                 notification.Name.Equals(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_SUCCESS)||
                 notification.Name.Equals(ApplicationNotificationCenter.COMMON_SDK_RELOGIN_BACK_SUCCESS))
             {
                 // All SDK pay and login outcomes flag a screen-size refresh.
                 UIRootWrapper.instance.flagRefreshScreenSize();   
             }
             else if (notification.Name == ApplicationNotificationCenter.ANTI_ADDICTION_STATE_CHANGE)
             {
                 // Only states 1, 3 and 4 show a message, and other values are ignored. State 4's
                 // box is tagged "MAINTENANCE_NOTI" with this mediator as listener, so confirming
                 // it quits. States 1 and 3 have no listener.
                 if(!GameCommonInfo.AntiAddictionIsOpen)
                     return;
                 int state = (int)notification.Body;
                 if (state == 1)
                 {
                     // 显示欢迎
                     string ts = LanguageConfig.instance.getCommonString(2370);
                     ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(ts, string.Empty, null, PromptDefine.ButtonStyle.Ok, null, PromptDefine.AudioStyle.Confirm);
                 }
                 else if (state == 3)
                 {
                     // 显示三小时疲劳游戏
                     string ts = LanguageConfig.instance.getCommonString(2368);
                     ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(ts, string.Empty, null, PromptDefine.ButtonStyle.Ok, null, PromptDefine.AudioStyle.Confirm);
                 }
                 else if (state == 4)
                 {
                     // 显示防沉迷退出游戏
                     string ts = LanguageConfig.instance.getCommonString(2369);
                     ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(
                         ts, string.Empty, "MAINTENANCE_NOTI", PromptDefine.ButtonStyle.Ok, this, PromptDefine.AudioStyle.Confirm);
                 } 
             }
            else if (notification.Name == ApplicationNotificationCenter.TEAM_COPY_LOADING_PROGRESS_NOTI)
            {
                if (m_teamLoadView == null)
                    return;
                
                // An int body is this client's own progress, sent by onFullScrennLoadProgress. A
                // server message about this client's own uid is skipped because that progress was
                // already applied through the int path.
                if (notification.Body is int)
                {
                    m_teamLoadView.updateMemberProgress(GameCommonInfo.MY_UID, (int)notification.Body);
                }
                else
                {
                    MessageLoadingProgressNoti noti = notification.Body as MessageLoadingProgressNoti;
                    if (noti != null && noti.charid != GameCommonInfo.MY_UID)
                    {
                        m_teamLoadView.updateMemberProgress(noti.charid,noti.progress);
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads "QuitPF" on first use at panel priority 12, above the loaders' 9. Every call
        /// re-registers this mediator as the view's listener after showing it.
        /// </summary>
        private void showQuitWindow()
        {
            if (m_quitReady)
            {
                return;
            }
            m_quitReady = true;

            if (m_quitView == null)
            {
                GameObject prefab = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(
                    LoadApplicationController.LoadAssetType.GameObject,
					ResourcePath.getUIPath("QuitPF"), "QuitPF", true, false);
                if (prefab != null)
                {
                    m_quitView = prefab.GetComponent<QuitView>();
                    m_quitView.init();
                    m_quitView.quitPanel.usePanelPriority = true;
                    m_quitView.quitPanel.localDepthDynamicSort = false;
                    m_quitView.quitPanel.panelPriority = 12;
                    m_quitView.quitPanel.localDepth = 0;
                    UIRootWrapper.instance.showStaticUI(m_quitView.gameObject, 0, 0);
                }
            }
            if (m_quitView != null)
            {
                m_quitView.show();
                doResetQuitViewButtonState();
                m_quitView.setListener(this);
            }
        }

		private string m_busyLanDefault = string.Empty;
		/// <summary>
		/// Loads common string 507 on the first call and returns that cached text for every msgID.
		/// </summary>
		protected string getBusyLanguage(int msgID)
        {
			if(string.IsNullOrEmpty(m_busyLanDefault))
			{
				m_busyLanDefault = LanguageConfig.instance.getCommonString(507);
			}
			return m_busyLanDefault;
        }

		/// <summary>
		/// Sets the countdown colour pair for a set of busy message ids; other ids leave the view's
		/// colours as they were. The returned value is Color.white in every case.
		/// </summary>
		protected Color setBusyBottomColor(int msgID,BusyView view)
		{
			if(msgID==4866)
			{
				view.setCountDownColors(Color.white,Color.red);
			}
			else if (msgID == 4642)
			{
				view.setCountDownColors(Color.cyan,Color.white);
			}
			else if (msgID == 4641)
			{
				view.setCountDownColors(Color.red,Color.white);
			}
			else if (msgID == 7170)
			{
				view.setCountDownColors(Color.green,Color.white);
			}
			else if (msgID == 7171)
			{
				view.setCountDownColors(Color.blue,Color.white);
			}
			else if (msgID == 5460)
			{
				view.setCountDownColors(Color.yellow,Color.white);
			}
			else if (msgID == 6145)
			{
				view.setCountDownColors(Color.white,Color.yellow);
			}
			else if (msgID == 6146)
			{
				view.setCountDownColors(Color.white,Color.magenta);
			}
			else if (msgID == 6147)
			{
				view.setCountDownColors(Color.white,Color.gray);
			}
			else if (msgID == 5125)
			{
				view.setCountDownColors(Color.white,Color.green);
			}
			else if (msgID == 5461)
			{
				view.setCountDownColors(Color.magenta,Color.white);
			}
			else if (msgID == 4608)
			{
				view.setCountDownColors(Color.white,Color.cyan);
			}
			return Color.white;
		}

        /// <summary>
        /// Forwards the resize to each loader or quit view that has been created.
        /// </summary>
        protected override void onScreenResize()
        {
            base.onScreenResize();
            if (m_fullLoaderView != null)
            {
                m_fullLoaderView.onScreenResize();
            }
            if (m_normalLoaderView != null)
            {
                m_normalLoaderView.onScreenResize();
            }
            if (m_quitView != null)
            {
                m_quitView.onScreenResize();
            }
        }

        /// <summary>
        /// Runs once all windows have closed. The loader is created if needed and set to Black
        /// contents, and the blocks show a snapshot of the current screen at their final frame, so
        /// the last image stays covered while the reset proceeds.
        /// </summary>
        protected void onCloseAllWindowOnResetGame()
        {
            if (m_fullLoaderView == null)
            {
                initFullLoader();
            }
            m_fullLoaderView.updateContentsOnStartBy(FullScreenLoaderView.LoaderStyle.Black);
            m_fullLoaderView.comBlocks.setSnapshot(UIRootWrapper.instance.getScreenSnapShot(false), GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
            m_fullLoaderView.comBlocks.printEnd(0, false, true, false);
            // Deferred by one frame so the snapshot cover is rendered before the logo loader
            // appears.
            GlobalTimer.getInstance().addNextFrameExecute(doShowLoadingBeforeResetGame);
        }

        protected void doShowLoadingBeforeResetGame()
        {
            // Shows the loader with its logo, then defers the actual teardown one more frame so
            // this screen is drawn first.
            showFullLoader(true);
            GlobalTimer.getInstance().addNextFrameExecute(doResetGameOnNextFrame);
        }

        protected void doResetGameOnNextFrame()
        {
            // RESET_GAME_NOTI goes out first so other parts can reset. Then the team view is
            // released, scene state is cleared (windows are destroyed by destroyAllWindows below),
            // models are reset, the client logs out, and the session flags are cleared. Loading
            // "EmptyScene" leads to EMPTY_SCENE_PREPARED, which now sees a disconnected game and
            // moves on to "FirstScene".
            ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.RESET_GAME_NOTI);

            if (m_teamLoadView != null)
            {
                m_teamLoadView.uninit();
                m_teamLoadView = null;
            }

            doClearOnPrepareLoading(true);
            ApplicationControllerCenter.getInstance().windowApplicationController().destroyAllWindows();
            resetData();

            m_reconnecting = false;
            ApplicationControllerCenter.getInstance().keepConnectionApplicationController().logout();

            GameCommonInfo.bGameStarted = false;
            GameCommonInfo.bGameConnected = false;
            GameCommonInfo.bLoginSuccess = false;
            GameCommonInfo.MY_UID = 0;
            // bGameConnected was just set false, so this always passes true here.
            UIRootWrapper.instance.showVersionLabel(!GameCommonInfo.bGameConnected);

            Application.LoadLevel("EmptyScene");
        }

        /// <summary>
        /// Each proxy is looked up by name and reset only if it exists and implements
        /// IApplicationModel; missing ones are skipped. After the models, shop and magic data are
        /// cleared, controllers are reset, both virtual-key listeners are detached and key control
        /// is re-enabled.
        /// </summary>
        protected void resetData()
        {
            // 切换账号或角色必需要操作的数据
            IApplicationModel model = null;
            model = Facade.RetrieveProxy(UserInfoProxy.NAME) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy(ProxyNameDefine.SCENE_INFO_PROXY) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy(ItemProxy.NAME) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy(ChatProxy.NAME) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy(CopyProxy.NAME) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy(SkillProxy.NAME) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy(TaskProxy.NAME) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy("FRIEND_PROXY") as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy(TowerProxy.NAME) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }
            
            model = Facade.RetrieveProxy(PkMatchProxy.NAME) as IApplicationModel;
            if (model!= null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy("SHOP_PROXY") as IApplicationModel;
            if (model !=null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy(MailProxy.NAME) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy(CampusProxy.NAME) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }

            model = Facade.RetrieveProxy(ProxyNameDefine.SERVERTIME_PROXY) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
			}

            model = Facade.RetrieveProxy(GangProxy.NAME) as IApplicationModel;
            if (model != null)
            {
                model.doResetModel();
            }
            model = Facade.RetrieveProxy("OPRATING_PROXY") as IApplicationModel;
            if (model != null)
                model.doResetModel();

            model = Facade.RetrieveProxy(ProxyNameDefine.BAND_PROXY) as IApplicationModel;
            if (model != null)
                model.doResetModel();

            model = Facade.RetrieveProxy(SdkProxy.NAME) as IApplicationModel;
            if (model != null)
                model.doResetModel();

            model = Facade.RetrieveProxy(ProxyNameDefine.RELAY_PROXY) as IApplicationModel;
            if (model != null)
                model.doResetModel();

            AppCC.instance.itemController.clearAllShopData();
            AppCC.instance.myPlayerController.clearMagicUseTimes();

            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_JOYSTICK_STATE, false);
            ApplicationControllerCenter.getInstance().resetAllControllers();
            ApplicationControllerCenter.getInstance().virtualKeyApplicationController().setSecondVirtualKeyEventListener(null);
            ApplicationControllerCenter.getInstance().virtualKeyApplicationController().setVirtualKeyEventListener(null);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();

            //确认开启控制台
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENABLE_CONTROLPANEL);
        }

        /// <summary>
        /// Returns an empty string for every style; doStart passes the result to playUISound.
        /// </summary>
        protected string getAudioByLoaderStyle(FullScreenLoaderView.LoaderStyle style)
        {
            return string.Empty;
        }

        /// <summary>
        /// Has an empty body; doStart, doDeactiveLoading and showQuitWindow call it whenever the
        /// quit view's state should follow loading.
        /// </summary>
        protected void doResetQuitViewButtonState()
        {
        }

        /// <summary>
        /// True only for an active request whose player has a team id above 0 and whose copy type
        /// is one of the listed values. Configs that are not copies give type 0 and therefore
        /// false.
        /// </summary>
        protected bool needTeamLoad()
        {
            if (m_loadData == null)
                return  false;
            if (ApplicationControllerCenter.getInstance().teamController.getMyTeamID() <= 0)
                return false;
            int type = getLoadCopyType();
            if (type == 1 || type == 23 || type == 8 || type == 6 || type == 7 ||
                type == 34 || type == 26 || type == 36 || type == 35)
                return true;
            return false;
        }

        /// <summary>
        /// Expects m_loadData to be set. It returns 0 when the config is not CopyConfigData.
        /// </summary>
        protected int getLoadCopyType()
        {
            if (m_loadData.config is CopyConfigData)
                return (m_loadData.config as CopyConfigData).getCopyType();
            return 0;
        }

        /// <summary>
        /// Forces the state back to ActiveWait, discarding any stage in progress, stores the
        /// request and activates the loader. It then prepares team progress, sends the given
        /// notification if there is one, and registers for timer ticks that drive doUpdateLoading.
        /// </summary>
        protected void doStart(LoadSceneVo vo, string notification, object param)
        {
            m_loadingState = LoadingState.ActiveWait;
            m_loadData = vo;

            if (m_loadData != null)
            {
                string loaderAudio = getAudioByLoaderStyle(m_loadData.loaderStyle);
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(loaderAudio, false, false);
                // A missing request is shown in Normal style with no skip flags.
                doActiveLoading(m_loadData.loaderStyle, m_loadData);
            }
            else
            {
                doActiveLoading(FullScreenLoaderView.LoaderStyle.Normal, null);
            }

            if (m_quitView != null)
            {
                doResetQuitViewButtonState();
            }

            // 开始组队加载时的进度提示
            m_teamLoadProgress = 0;
            // The team view is created once and survives later loads. Only the game reset path
            // releases it.
            if (needTeamLoad() &&  m_teamLoadView == null)
            {
                m_teamLoadView = new TeamLoadView();
                m_teamLoadView.init();
            }

            if (!string.IsNullOrEmpty(notification))
            {
                sendNotification(notification, param);
            }

            GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
        }

        /// <summary>
        /// Ignored outside LoadDataNow. A Level load announces LOAD_SCENE_SUCCESS, and a manual
        /// LevelPart tells the terrain controller that part partIndex + 1 is loaded. The immediate
        /// doUpdateLoading(0) then moves through LoadDataEnd into LoadLateDataWait and sends the
        /// late-data request in the same call.
        /// </summary>
        protected void onLoadingDataPrepared()
        {
            if (m_loadingState != LoadingState.LoadDataNow)
            {
                return;
            }

            if (m_loadData.loadingType == LoadSceneVo.LoadingType.Level)
            {
                sendNotification(ApplicationNotificationCenter.LOAD_SCENE_SUCCESS);
            }
            else
            {
                if (m_loadData.loadingType == LoadSceneVo.LoadingType.LevelPart && m_loadData.manually)
                {
                    ApplicationControllerCenter.getInstance().terrainApplicationController().onLoadTerrainPartSuccess(m_loadData.partIndex + 1);
                }
            }

            m_loadingState = LoadingState.LoadDataEnd;
			profileInfo();
            doUpdateLoading(0f);
        }

        /// <summary>
        /// Ignored outside LoadLateDataNow. The immediate update falls through LoadLateDataEnd and
        /// FinishWait into doFinishLoading.
        /// </summary>
        protected void onLoadingLateDataPrepared()
        {
            if (m_loadingState != LoadingState.LoadLateDataNow)
            {
                return;
            }

            m_loadingState = LoadingState.LoadLateDataEnd;
			profileInfo();
            doUpdateLoading(0f);
        }

        /// <summary>
        /// Called each frame with the frame delta from onGlobalTimerLocal, and recursively with 0
        /// so that pass-through states advance in a single call. Wait cases start work, Now cases
        /// wait, and most End cases move to the next Wait at once. ActiveEnd waits for the next
        /// tick, and LoadEnd waits for the remote data flag.
        /// </summary>
        protected void doUpdateLoading(float deltaTime)
        {
			if (DebugInfo.DEBUG && nLogState != m_loadingState)
			{
                nLogState = m_loadingState;
			}
            switch (m_loadingState)
            {
                case LoadingState.ActiveWait:
                    // Nothing To Do
                    break;
                case LoadingState.ActiveNow:
                    // The countdown does not wrap. With 0.5 s and 0.2 s frames it goes 0.3, 0.1,
                    // -0.1 and advances on the fourth tick. The 0 duration of the static print
                    // styles advances on the first tick.
                    if (m_loadingAnimationCheck)
                    {
                        if (m_loadingAnimationDuration > 0)
                        {
                            m_loadingAnimationDuration -= deltaTime;
                        }
                        else
                        {
                            // Switches the loader from its intro contents to the progress display
                            // before preparation begins.
                            m_fullLoaderView.updateContentsOnProgress();
                            m_loadingState = LoadingState.ActiveEnd;
                        }
                    }
                    break;
                case LoadingState.ActiveEnd:
                    // LOADING_ACTIVATED carries the request's config, or null, and preparation
                    // starts on the following tick.
                    m_loadingState = LoadingState.PrepareWait;
                    sendNotification(ApplicationNotificationCenter.LOADING_ACTIVATED, ((m_loadData != null) ? m_loadData.config : null));
                    break;
                case LoadingState.PrepareWait:
                    if (m_loadData != null)
                    {
                        doPrepareLoading();
                    }
                    break;
                case LoadingState.PrepareNow:
                    // Nothing To Do
                    break;
                case LoadingState.PrepareEnd:
                    // PrepareEnd comes either straight from doPrepareLoading for non-Level loads
                    // or from EMPTY_SCENE_PREPARED for Level loads.
                    m_loadingState = LoadingState.LoadWait;
                    doUpdateLoading(0f);
                    break;
                case LoadingState.LoadWait:
                    // The remote request goes first because it may set the flag at once.
                    // doStartLoading then sets LoadNow, or LoadEnd when there is nothing to fetch.
                    doPrepareRemoteData();
                    doStartLoading();
                    break;
                case LoadingState.LoadNow:
                    // Nothing To Do
                    break;
                case LoadingState.LoadEnd:
                    // Re-checked every tick until the remote data flag is set.
                    if (m_loadingRemoteDataPrepared)
                    {
                        m_loadingState = LoadingState.LoadDataWait;
                        doUpdateLoading(0f);
                    }
                    break;
                case LoadingState.LoadDataWait:
                    doPrepareLocalData();
                    break;
                case LoadingState.LoadDataNow:
                    // Nothing To Do
                    break;
                case LoadingState.LoadDataEnd:
                    m_loadingState = LoadingState.LoadLateDataWait;
                    doUpdateLoading(0f);
                    break;
                case LoadingState.LoadLateDataWait:
                    doPrepareLateData();
                    break;
                case LoadingState.LoadLateDataNow:
                    // Nothing To Do
                    break;
                case LoadingState.LoadLateDataEnd:
                    m_loadingState = LoadingState.FinishWait;
                    doUpdateLoading(0f);
                    break;
                case LoadingState.FinishWait:
                    doFinishLoading();
                    break;
                case LoadingState.FinishNow:
                    // Same countdown as ActiveNow. On expiry the hide animation component is
                    // closed and the state falls through FinishEnd into doDeactiveLoading.
                    if (m_loadingAnimationCheck)
                    {
                        if (m_loadingAnimationDuration > 0)
                        {
                            m_loadingAnimationDuration -= deltaTime;
                        }
                        else
                        {
                            if (m_currentAnimationAssist != null)
                            {
                                m_currentAnimationAssist.close();
                                m_currentAnimationAssist = null;
                            }
                            m_loadingState = LoadingState.FinishEnd;
    						profileInfo();
                            doUpdateLoading(0f);
                        }
                    }
                    break;
                case LoadingState.FinishEnd:
                    // Assets are disposed at the end only for full Level loads.
                    doDeactiveLoading(m_loadData.loadingType == LoadSceneVo.LoadingType.Level);
                    break;
            }
        }

		private void profileInfo()
		{
		}

		LoadingState nLogState;
		/// <summary>
		/// 激活进度显示
		/// </summary>
        protected void doActiveLoading(FullScreenLoaderView.LoaderStyle loaderStyle, LoadSceneVo loadData)
        {
            if (m_loadingState != LoadingState.ActiveWait)
            {
                return;
            }

            m_loadingState = LoadingState.ActiveNow;

            if (m_fullLoaderView == null)
            {
                initFullLoader();
            }

            m_fullLoaderView.setLoaderStyle(loaderStyle);

            GameCommonInfo.fLoadInitEnd = DateTime.Now;

            if (loadData != null)
            {
                doLoadingAnimation(loadData.loaderStyle, loadData.ignoreLoadingShow, (loadData.buildingType > 0) , false);
            }
            else
            {
                doLoadingAnimation(FullScreenLoaderView.LoaderStyle.Normal, false, false, false);
            }
        }

        /// <summary>
        /// An alternative exit from ActiveNow; calls in any other state are ignored.
        /// </summary>
        protected void onFullLoaderStartPrepared()
        {
            if (m_loadingState != LoadingState.ActiveNow)
            {
                return;
            }
            m_loadingState = LoadingState.ActiveEnd;
        }

        /// <summary>
        /// Runs only from PrepareWait and ends pending NPC events. A Level load sets global locks,
        /// clears the current scene state and either preloads the target or loads "EmptyScene",
        /// then waits for EMPTY_SCENE_PREPARED. Any other load type is prepared at once.
        /// </summary>
        protected void doPrepareLoading()
        {
            if (m_loadingState != LoadingState.PrepareWait)
            {
                return;
            }

            m_loadingState = LoadingState.PrepareNow;

            sendNotification(ApplicationNotificationCenter.NPC_EVENT_ALL_END);

            if (m_loadData.loadingType == LoadSceneVo.LoadingType.Level)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_CAMERA_RESET, false);
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_SCENE_EVENT, true);
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_JOYSTICK_STATE, false);
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SKIP_CURRENT_GUIDE, false);

                doClearOnPrepareLoading(false);

                if (m_loadData.preloadScene)
                {
                    ApplicationControllerCenter.getInstance().loadApplicationController().startPreloadLevel(m_loadData.sceneResId);
                }
                else
                {
                    Application.LoadLevel("EmptyScene");
                }
            }
            else
            {
                m_loadingState = LoadingState.PrepareEnd;
            }

            // The team view is shown and filled with the copy type, captain and members once
            // preparation has started.
            if (m_teamLoadView != null && needTeamLoad())
            {
                m_teamLoadView.show();
                m_teamLoadView.setMembers(getLoadCopyType(),ApplicationControllerCenter.getInstance().teamController.getTeamCaptain(),ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList());
            }
        }

        /// <summary>
        /// forResetGame skips destroyWindows because the reset path calls destroyAllWindows
        /// afterwards. Shown windows are cleared before any are destroyed, and the time scale is
        /// set back to 1.
        /// </summary>
        protected void doClearOnPrepareLoading(bool forResetGame)
        {            
            ApplicationControllerCenter.getInstance().loadApplicationController().deactiveLazyLoad();
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().clearAll();
            DistanceViewerManagerCenter.instance.clearDistanceViewers();
            GameCommonRes.instance.clearPromptCache();
            UITweenerWrapperManager.instance.stopAllTweenerQueues();
            ApplicationControllerCenter.getInstance().windowApplicationController().clearShownWindows();

            if (!forResetGame)
            {
                ApplicationControllerCenter.getInstance().windowApplicationController().destroyWindows();
            }

            ApplicationControllerCenter.getInstance().textureRenderApplicationController().releaseRender();
            UIRootWrapper.instance.clearUIs();

            ApplicationControllerCenter.getInstance().promptApplicationController().clearPrompt();
            ApplicationControllerCenter.getInstance().playerApplicationController().clearPlayersPool();
            ApplicationControllerCenter.getInstance().loadApplicationController().disposeAssets();
            ApplicationControllerCenter.getInstance().aiApplicationController().clearAI();
            SceneEnvironmentManager.instance.clearEnvironment();
            ApplicationControllerCenter.getInstance().timerController.setTimeScale(1.0f, true);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetPlayerControlUsers();
            PlayerBehaviorDefine.clearDynamicAnimations();
            UIVariablePool.instance.clearGlobalMap();
            PrefabPoolManager.instance.clearPools();
        }

        /// <summary>
        /// reverse false plays the show animation at activation, and reverse true plays the hide
        /// animation at finish. Check flag, duration and component are cleared first, so styles
        /// without a timed animation leave the state for the timer to act on, or set it directly.
        /// </summary>
        protected void doLoadingAnimation(FullScreenLoaderView.LoaderStyle loaderStyle, bool ignoreShow, bool ignoreHide, bool reverse)
        {
            m_loadingAnimationCheck = false;
            m_loadingAnimationDuration = 0f;
            m_currentAnimationAssist = null;

            if (reverse)
            {
                m_fullLoaderView.updateContentsOnEnd();

                // Empty style finishes at once, whatever ignoreHide says.
                if (loaderStyle == FullScreenLoaderView.LoaderStyle.Empty)
                {
                    m_loadingState = LoadingState.FinishEnd;
                }
                else if (loaderStyle == FullScreenLoaderView.LoaderStyle.Black)
                {
                    // ignoreHide (a building switch or a pending scene CG) skips the animation.
                    // doDeactiveLoading then also keeps the loader visible for building switches
                    // or a pending CG.
                    if (ignoreHide)
                    {
                        m_loadingState = LoadingState.FinishEnd;
                    }
                    else
                    {
                        m_loadingAnimationCheck = true;
                        m_currentAnimationAssist = m_fullLoaderView.comBlocks;
                        m_fullLoaderView.comBlocks.setSnapshot(null, GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                        // The blocks play the stored pattern in reverse from a cleared snapshot;
                        // play returns the duration to count down.
                        m_loadingAnimationDuration = m_fullLoaderView.comBlocks.play(m_currentAnimationIndex, true, false, false);
                    }
                }
                else if (loaderStyle == FullScreenLoaderView.LoaderStyle.Cloud)
                {
                    if (ignoreHide)
                    {
                        m_loadingState = LoadingState.FinishEnd;
                    }
                    else
                    {
                        m_currentAnimationIndex = 0;
                        m_loadingAnimationCheck = true;
                        m_fullLoaderView.comClouds.close();
                        m_currentAnimationAssist = m_fullLoaderView.comClouds;
                        m_loadingAnimationDuration = m_fullLoaderView.comClouds.play(true, false);
                    }
                }
                else if (loaderStyle == FullScreenLoaderView.LoaderStyle.Whirlpool)
                {
                    if (ignoreHide)
                    {
                        m_loadingState = LoadingState.FinishEnd;
                    }
                    else
                    {
                        m_currentAnimationIndex = 0;
                        m_loadingAnimationCheck = true;
                        m_fullLoaderView.comWhirlpool.close();
                        m_fullLoaderView.comClouds.setSnapshot(null, GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                        m_currentAnimationAssist = m_fullLoaderView.comWhirlpool;
                        m_loadingAnimationDuration = m_fullLoaderView.comWhirlpool.play(false, false);
                    }
                }
                else if (loaderStyle == FullScreenLoaderView.LoaderStyle.Glasses)
                {
                    if (ignoreHide)
                    {
                        m_loadingState = LoadingState.FinishEnd;
                    }
                    else
                    {
                        m_currentAnimationIndex = 0;
                        m_loadingAnimationCheck = true;
                        m_fullLoaderView.comGlasses.close();
                        m_currentAnimationAssist = m_fullLoaderView.comGlasses;
                        m_loadingAnimationDuration = m_fullLoaderView.comGlasses.play(false, false);
                    }
                }
                else if (loaderStyle == FullScreenLoaderView.LoaderStyle.Absorb)
                {
                    if (ignoreHide)
                    {
                        m_loadingState = LoadingState.FinishEnd;
                    }
                    else
                    {
                        m_currentAnimationIndex = 0;
                        m_loadingAnimationCheck = true;
                        m_fullLoaderView.comAbsorb.close();
                        m_currentAnimationAssist = m_fullLoaderView.comAbsorb;
                        m_loadingAnimationDuration = m_fullLoaderView.comAbsorb.play(false, false);
                    }
                }
                else
                {
                    if (ignoreHide)
                    {
                        m_loadingState = LoadingState.FinishEnd;
                    }
                    else
                    {
                        m_loadingAnimationCheck = true;
                        m_currentAnimationAssist = m_fullLoaderView.comBlocks;
                        m_fullLoaderView.comBlocks.setSnapshot(UIRootWrapper.instance.getUISnapShot(), GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                        // Styles without their own case play the blocks over a snapshot of the UI,
                        // fading to clear, with the stored pattern.
                        m_loadingAnimationDuration = m_fullLoaderView.comBlocks.play(m_currentAnimationIndex, Color.clear, false, false, false);
                    }
                }
            }
            else
            {
                // Skipping the show leaves the loader as it is, for example after pre-enter steps
                // already showed it, and goes straight to ActiveEnd.
                if (ignoreShow)
                {
                    m_loadingState = LoadingState.ActiveEnd;
                    return;
                }

                m_fullLoaderView.updateContentsOnStart();
                // A random pattern is picked here; Black and Cloud overwrite it with 0.
                m_currentAnimationIndex = UIBlocks.randomAnimation();

                if (loaderStyle == FullScreenLoaderView.LoaderStyle.Empty)
                {
                    m_loadingState = LoadingState.ActiveEnd;
                }
                else if (loaderStyle == FullScreenLoaderView.LoaderStyle.Black)
                {
                    m_currentAnimationIndex = 0;
                    m_loadingAnimationCheck = true;
                    m_currentAnimationAssist = m_fullLoaderView.comBlocks;
                    m_fullLoaderView.comBlocks.setSnapshot(null, GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                    m_loadingAnimationDuration = m_fullLoaderView.comBlocks.play(m_currentAnimationIndex, false, false, false);
                }
                else if (loaderStyle == FullScreenLoaderView.LoaderStyle.Cloud)
                {
                    m_currentAnimationIndex = 0;
                    m_loadingAnimationCheck = true;
                    m_fullLoaderView.comClouds.setSnapshot(null, GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                    m_currentAnimationAssist = m_fullLoaderView.comClouds;
                    m_loadingAnimationDuration = m_fullLoaderView.comClouds.play(false, false);
                }
                else if (loaderStyle == FullScreenLoaderView.LoaderStyle.Whirlpool)
                {
                    // Whirlpool, Glasses and Absorb only print a still snapshot, so their 0
                    // duration ends ActiveNow on the next tick.
                    m_loadingAnimationCheck = true;
                    m_currentAnimationAssist = m_fullLoaderView.comWhirlpool;
                    m_fullLoaderView.comWhirlpool.setSnapshot(UIRootWrapper.instance.getScreenSnapShot(false), GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                    m_fullLoaderView.comWhirlpool.print();
                    m_loadingAnimationDuration = 0f;
                }

                else if (loaderStyle == FullScreenLoaderView.LoaderStyle.Glasses)
                {
                    m_loadingAnimationCheck = true;
                    m_currentAnimationAssist = m_fullLoaderView.comGlasses;
                    m_fullLoaderView.comGlasses.setSnapshot(UIRootWrapper.instance.getScreenSnapShot(false), GameCommonInfo.GAME_UI_WIDTH, GameCommonInfo.GAME_UI_HEIGHT);
                    m_fullLoaderView.comGlasses.print();
                    m_loadingAnimationDuration = 0f;
                }
                else if (loaderStyle == FullScreenLoaderView.LoaderStyle.Absorb)
                {
                    m_loadingAnimationCheck = true;
                    m_currentAnimationAssist = m_fullLoaderView.comAbsorb;
                    m_fullLoaderView.comAbsorb.setSnapshot(UIRootWrapper.instance.getScreenSnapShot(false), GameCommonInfo.GAME_UI_WIDTH, GameCommonInfo.GAME_UI_HEIGHT);
                    m_fullLoaderView.comAbsorb.print();
                    m_loadingAnimationDuration = 0f;
                }
                else
                {
                    m_loadingAnimationCheck = true;
                    m_currentAnimationAssist = m_fullLoaderView.comBlocks;
                    m_fullLoaderView.comBlocks.setSnapshot(UIRootWrapper.instance.getScreenSnapShot(false), GameCommonInfo.GAME_UI_WIDTH_PROTECT, GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
                    m_loadingAnimationDuration = m_fullLoaderView.comBlocks.play(m_currentAnimationIndex, false, false, false);
                }
            }
        }

        /// <summary>
        /// Runs only from LoadWait and chooses the loader by request type. A Building with an empty
        /// url succeeds with a null building at once. Otherwise it starts a background load tagged
        /// with the url, and BUILDING_LOAD_COMPLETE ends the stage.
        /// </summary>
        protected void doStartLoading()
        {
            if (m_loadingState != LoadingState.LoadWait)
            {
                return;
            }

            m_loadingState = LoadingState.LoadNow;
            if (m_loadData.loadingType == LoadSceneVo.LoadingType.Building)
            {
                if (string.IsNullOrEmpty(m_loadData.url))
                {
                    ApplicationControllerCenter.getInstance().terrainApplicationController().onLoadBuildingSuccess(null);
                    m_loadingState = LoadingState.LoadEnd;
                }
                else
                {
                    ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(
                        LoadApplicationController.LoadAssetType.LevelPart,
						m_loadData.url, m_loadData.url, this, m_loadData.url);
                }
            }
            else if (m_loadData.loadingType == LoadSceneVo.LoadingType.Prefab)
            {
                // A Prefab with neither url nor urlFormat reports an empty success. With a format,
                // sceneResId is formatted into it; for example, "ui/{0}" and 12 give "ui/12".
                if (string.IsNullOrEmpty(m_loadData.url))
                {
                    if (string.IsNullOrEmpty(m_loadData.urlFormat))
                    {
                        ApplicationControllerCenter.getInstance().terrainApplicationController().onLoadPrefabSuccess(null, null, true);
                        m_loadingState = LoadingState.LoadEnd;
                    }
                    else
                    {
						string path = string.Format(m_loadData.urlFormat, m_loadData.sceneResId);
                        ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(
                            LoadApplicationController.LoadAssetType.GameObject,
						path, path, this, m_loadData.url);
                    }
                }
                else
                {
                    // The id is appended to the url; for example, "prefab/" and 7 give "prefab/7".
                    // The tag stays m_loadData.url so onLoadAssetComplete can match the
                    // completion.
                    string url = m_loadData.url + m_loadData.sceneResId;
                    ApplicationControllerCenter.getInstance().loadApplicationController().startBackgroundLoad(
                        LoadApplicationController.LoadAssetType.GameObject,
                        url, url, this, m_loadData.url);
                }
            }
            else if (m_loadData.loadingType == LoadSceneVo.LoadingType.LevelPart)
            {
                // Automatic parts finish through SCENE_PART_LOAD_COMPLETE. Manual parts with extra
                // resources load them in order as package "Part_<index>", which
                // onLoadAssetComplete recognises. Manual parts without extra resources finish at
                // once.
                if (!m_loadData.manually)
                {
                    ApplicationControllerCenter.getInstance().loadApplicationController().startLevelPartLoad(m_loadData.sceneResId,
                        m_loadData.subSceneId, m_loadData.partIndex);
                }
                else
                {
                    if (m_loadData.appendRes != null && m_loadData.appendRes.Count > 0)
                    {
                        string packageName = string.Format("{0}{1}", PART_LOADING_KEY, m_loadData.partIndex);
                        ApplicationControllerCenter.getInstance().loadApplicationController().activeFullScreenLoad(packageName,
                            LoadAssetPackage.PackageType.Common, LoadAssetPackage.PackageLoadType.Order);
                        ApplicationControllerCenter.getInstance().loadApplicationController().addAppendResToFullScreenPackage(packageName, m_loadData.appendRes);
                        ApplicationControllerCenter.getInstance().loadApplicationController().startFullScreenLoad(this);
                    }
                    else
                    {
                        m_loadingState = LoadingState.LoadEnd;
                    }
                }
            }
            else
            {
                // A full Level load stamps fLoadStart; onLevelLoadComplete(false) ends it.
                GameCommonInfo.fLoadStart = DateTime.Now;
                ApplicationControllerCenter.getInstance().loadApplicationController().startLevelLoad(
					m_loadData.sceneResId, m_loadData.appendRes, m_loadData.additiveLoad);
            }
        }

        /// <summary>
        /// Automatic level parts and Prefabs need no remote data and set the flag directly. Other
        /// types request it with the config and wait for LOADING_REMOTE_DATA_PREPARE_END.
        /// </summary>
        protected void doPrepareRemoteData()
        {
            if (m_loadingState != LoadingState.LoadWait)
            {
                return;
            }

            if (m_loadData.loadingType == LoadSceneVo.LoadingType.LevelPart)
            {
                if (!m_loadData.manually)
                {
                    m_loadingRemoteDataPrepared = true;
                }
                else
                {
                    sendNotification(ApplicationNotificationCenter.LOADING_REMOTE_DATA_PREPARE_REQUEST, m_loadData.config);
                }
            }
            else if (m_loadData.loadingType == LoadSceneVo.LoadingType.Prefab)
            {
                m_loadingRemoteDataPrepared = true;
            }
            else
            {
                sendNotification(ApplicationNotificationCenter.LOADING_REMOTE_DATA_PREPARE_REQUEST, m_loadData.config);
            }
        }

        /// <summary>
        /// Runs only from LoadDataWait, and then waits in LoadDataNow for the local data reply.
        /// </summary>
        protected void doPrepareLocalData()
        {
            if (m_loadingState != LoadingState.LoadDataWait)
            {
                return;
            }
            m_loadingState = LoadingState.LoadDataNow;
			profileInfo();          
            sendNotification(ApplicationNotificationCenter.LOADING_LOCAL_DATA_PREPARE_REQUEST, m_loadData.config);
        }

        /// <summary>
        /// Runs only from LoadLateDataWait, and then waits in LoadLateDataNow for the late data
        /// reply.
        /// </summary>
        protected void doPrepareLateData()
        {
            if (m_loadingState != LoadingState.LoadLateDataWait)
            {
                return;
            }
            m_loadingState = LoadingState.LoadLateDataNow;
			profileInfo();
            sendNotification(ApplicationNotificationCenter.LOADING_LATE_DATA_PREPARE_REQUEST, m_loadData.config);
        }

        /// <summary>
        /// Runs only from FinishWait. It stamps fLoadEnd, hides the team view and picks the
        /// background music from the current copy or scene before starting the hide animation.
        /// </summary>
        protected void doFinishLoading(bool forced = false)
        {
            if (m_loadingState != LoadingState.FinishWait)
            {
                return;
            }

            GameCommonInfo.fLoadEnd = DateTime.Now;
            m_loadingState = LoadingState.FinishNow;
			profileInfo();

            if (m_teamLoadView != null)
            {
                m_teamLoadView.disposeMembers();
                m_teamLoadView.hide();                
            }

            // Current copy type 13 plays music keyed by the stored secret copy scene id. Otherwise
            // a copy config plays by copy id, and a scene config after a last scene type of 2
            // plays by scene id, adding the landing id for scene type 4.
            if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentCopyType() == 13) 
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(
                    GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.CURRENT_SECRET_COPY_SCENE_ID), 0, 0, 0, AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode.Immediate,-1f,-1f,false);
            }
            else
            if (m_loadData.config is CopyConfigData)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(
                    (m_loadData.config as CopyConfigData).getId(), 0, 0, 0, AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode.Immediate, -1f, -1f, true);
            }
            else if ((m_loadData.config as SceneConfigData) != null
                && ApplicationControllerCenter.getInstance().terrainApplicationController().getLastSceneType() == 2)
            {
                if ((m_loadData.config as SceneConfigData).getType() == 4)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playBGM((m_loadData.config as SceneConfigData).getId(), 0, 0,
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId(), AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode.Immediate,-1f,-1f,false);
                }
                else
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playBGM((m_loadData.config as SceneConfigData).getId(), 0, 0, 0,
                               AudioPlayer.StartMode.Immediate, AudioPlayer.StopMode.Immediate, -1f, -1f, false);
                }
            }

            // A building switch or a pending scene CG skips the hide. Check is then forced on, and
            // the immediate update either deactivates at once (FinishEnd) or starts counting down
            // on the next tick.
            doLoadingAnimation(m_loadData.loaderStyle, m_loadData.ignoreLoadingShow, m_loadData.buildingType > 0 || GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.NEXT_SCENE_CG) > 0, true);
            m_loadingAnimationCheck = true;
            doUpdateLoading(0f);
        }

        /// <summary>
        /// An alternative exit from FinishNow; calls in any other state are ignored.
        /// </summary>
        protected void onFullLoaderEndPrepared()
        {
            if (m_loadingState != LoadingState.FinishNow)
            {
                return;
            }
            m_loadingState = LoadingState.FinishEnd;
        }

        /// <summary>
        /// The timer listener is removed first so no tick runs on cleared state. Type and config
        /// are captured before m_loadData is nulled, the state returns to None, and the progress
        /// mapping is zeroed.
        /// </summary>
        protected void doDeactiveLoading(bool vDispose = true)
        {
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);

            // -1 when there is no request counts as a non-building load, so the loader is hidden.
            int buildingType = (m_loadData != null) ? m_loadData.buildingType : -1;
            object loadConfig = (m_loadData != null) ? m_loadData.config : null;
            m_loadingState = LoadingState.None;
            m_loadingRemoteDataPrepared = false;
            m_loadData = null;
                
            m_fullBasePercent = 0f;
            m_fullPreCellPercent = 0f;
            m_fullPercent = 0f;

            // At memory level 1 or below the background texture is released.
            if ((int)GameCommonInfo.nMemoryLevel <= 1 && m_fullLoaderView != null && m_fullLoaderView.m_imageBackground != null)
            {
                m_fullLoaderView.m_imageBackground.clearTexture();
            }

            if (vDispose)
            {
                disposeAssets();
            }

            // 建筑切换是不隐藏
            if (buildingType <= 0)
            {
			    int cgState = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.NEXT_SCENE_CG);
			    if (cgState <= 0)
			    {
			        hideFullLoader();
			    }

				UIRootWrapper.instance.resetGlobalEventState();

				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOADING, false);
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NEXT_SCENE_BUILDING, 0);
			}

            if (m_quitView != null)
            {
                doResetQuitViewButtonState();
            }

            // LOADING_END carries the config captured above, or null.
            sendNotification(ApplicationNotificationCenter.LOADING_END, loadConfig);

            GameCommonInfo.fLoadAllEnd = DateTime.Now;
            // Logs elapsed milliseconds between timestamps stamped across the load: before load,
            // scene load, load stage, after load and total.
            Debug.Log(string.Format("BeforeLoad:{0}  LoadScene:{1}  Load:{2}  AfterLoad:{3}  LoadTotal:{4}",
                (GameCommonInfo.fLoadInitEnd - GameCommonInfo.fLoadInit).TotalMilliseconds,
                (GameCommonInfo.fLoadFinish - GameCommonInfo.fLoadStart).TotalMilliseconds,
                (GameCommonInfo.fLoadEnd - GameCommonInfo.fLoadInitEnd).TotalMilliseconds,
                (GameCommonInfo.fLoadAllEnd - GameCommonInfo.fLoadEnd).TotalMilliseconds,
                (GameCommonInfo.fLoadAllEnd - GameCommonInfo.fLoadInit).TotalMilliseconds));            
        }

        /// <summary>
        /// Labels and progress are reset on hide so the next show starts from empty values.
        /// </summary>
        protected void hideFullLoader()
        {
            if (m_fullLoaderView != null)
            {
                m_fullLoaderView.gameObject.SetActive(false);
                m_fullLoaderView.clearLabel();
                m_fullLoaderView.setProgress(0f);
                m_fullLoaderView.setDetailLabel(string.Empty);
                m_fullLoaderView.setDetailProgress(0f);
                if (m_fullLoaderView.m_logoBackgroundContainer != null)
                {
                    m_fullLoaderView.m_logoBackgroundContainer.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Creates the loader if needed and shows it with Empty start contents, a visible logo icon
        /// and progress bar, the logo background set by withLogo, a random tip and zeroed progress.
        /// </summary>
        protected void showFullLoader(bool withLogo)
        {
            if (m_fullLoaderView == null)
            {
                initFullLoader();
            }            
            if (m_fullLoaderView != null)
            {          
                m_fullLoaderView.gameObject.SetActive(true);
                m_fullLoaderView.clearLabel();
                m_fullLoaderView.updateContentsOnStartBy(FullScreenLoaderView.LoaderStyle.Empty);
                if (m_fullLoaderView.m_logoIconSpt != null)
                {
                    m_fullLoaderView.m_logoIconSpt.gameObject.SetActive(true);
                }
                if (m_fullLoaderView.m_logoBackgroundContainer != null)
                {
                    m_fullLoaderView.m_logoBackgroundContainer.SetActive(withLogo);
                }
                if (m_fullLoaderView.m_progress != null)
                {
                    m_fullLoaderView.m_progress.gameObject.SetActive(true);
                }
                if (m_fullLoaderView.m_logoLabel != null)
                {
                    m_fullLoaderView.m_logoLabel.setText(m_fullLoaderView.randomTipsContent());
                }
                m_fullLoaderView.setProgress(0);
                m_fullLoaderView.setDetailLabel(string.Empty);
                m_fullLoaderView.setDetailProgress(0);

            }
            
        }

        /// <summary>
        /// The full-screen asset package is recycled and materials are cleared in every case. At
        /// memory level 1 or below, unused assets are also unloaded and a collection is forced.
        /// </summary>
        protected void disposeAssets()
        {
            ApplicationControllerCenter.getInstance().loadApplicationController().recycleFullScreenAssetPackage();

            MeshUIMaterialCenter.instance.clearMaterials();
            if ((int)GameCommonInfo.nMemoryLevel <= 1)
            {
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
        }

        /// <summary>
        /// Expects initNormalLoader to have produced the view; it is shown again at each package
        /// start.
        /// </summary>
        protected void onNormalLoadStart()
        {
            if (m_normalLoaderView == null)
            {
                initNormalLoader();
            }
            UIRootWrapper.instance.showStaticUI(m_normalLoaderView.gameObject, 0, 0);
        }

        protected void onNormalLoadEnd()
        {
            UIRootWrapper.instance.hideUI(m_normalLoaderView.gameObject);
        }

        /// <summary>
        /// Loads "LoadPF" synchronously at panel priority 9 and local depth 0, and hides all its
        /// parts until a show. If the prefab fails to load, m_fullLoaderView stays null, so callers
        /// must check it again.
        /// </summary>
        protected void initFullLoader()
        {
            GameObject prefab = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(
                LoadApplicationController.LoadAssetType.GameObject,
                ResourcePath.getUIPath("LoadPF"), "LoadPF", false, false);

            if (prefab != null)
            {
                prefab.transform.position = Vector3.zero;
                prefab.transform.localScale = Vector3.one;
                m_fullLoaderView = prefab.GetComponent<FullScreenLoaderView>();
                m_fullLoaderView.m_panel.usePanelPriority = true;
                m_fullLoaderView.m_panel.localDepthDynamicSort = false;
                m_fullLoaderView.m_panel.panelPriority = 9;
                m_fullLoaderView.m_panel.localDepth = 0;
                m_fullLoaderView.hideAll();

                if (m_fullLoaderView.comClouds != null)
                {
                    // The cloud start and finish hooks drive the trigger focus below.
                    m_fullLoaderView.comClouds.setCloudsStartCallback(onCloudsStartCallback);
                    m_fullLoaderView.comClouds.setCloudsCompleteCallback(onCloudsCompleteCallback);
                }

                UIRootWrapper.instance.showStaticUI(m_fullLoaderView.gameObject, 0, 0);
                doInitLayoutChildren(m_fullLoaderView.transform);
            }
        }

        /// <summary>
        /// Loads "SmallLoadPF" at priority 9 and local depth 2; it stays off screen until
        /// onNormalLoadStart.
        /// </summary>
        protected void initNormalLoader()
        {
            GameObject prefab = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(
                LoadApplicationController.LoadAssetType.GameObject,
                ResourcePath.getUIPath("SmallLoadPF"), "SmallLoadPF", false, false);

            if (prefab != null)
            {
                prefab.transform.position = Vector3.zero;
                prefab.transform.localScale = Vector3.one;
                m_normalLoaderView = prefab.GetComponent<NormalLoaderView>();
                m_normalLoaderView.m_panel.usePanelPriority = true;
                m_normalLoaderView.m_panel.localDepthDynamicSort = false;
                m_normalLoaderView.m_panel.panelPriority = 9;
                m_normalLoaderView.m_panel.localDepth = 2;
            }
        }

        /// <summary>
        /// With a cloud trigger present, focuses triggers at the host position with the player's
        /// height and starts trigger 9 on it. The finish callback below stops them again.
        /// </summary>
        protected void onCloudsStartCallback()
        {
            if (m_fullLoaderView.comCloudsTrigger != null)
            {
                TriggerManager.instance.activeFocusAgnet(GameDistanceInfo.m_hostPos, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getPlayerHeight());
                TriggerManager.instance.startTrigger(9, m_fullLoaderView.comCloudsTrigger, null, null);
            }
        }

        protected void onCloudsCompleteCallback()
        {
            if (m_fullLoaderView.comCloudsTrigger != null)
            {
                TriggerManager.instance.stopAll();
                TriggerManager.instance.deactiveFocusAgent();
            }
        }

        /// <summary>
        /// -1 starts at entry 0 with progress 0. A step with a scene id enters the main city with
        /// it. Otherwise processFirstPreload may pause the list. A nonnegative index is the step
        /// that just finished, so processing continues after it.
        /// </summary>
        protected void processPreLoadingProgress(int preloadIndex)
        {
            if (m_fullLoaderView == null)
            {
                initFullLoader();
            }

            if (preloadIndex < 0)
            {
                PreEnterSceneVO vo = m_preLoadingList[0];
                float f = 0;
                m_fullLoaderView.setLabel(vo.progressShowName, string.Empty);
                m_fullLoaderView.setProgress(f);
                m_fullLoaderView.setDetailLabel(string.Empty);
                m_fullLoaderView.setDetailProgress(0f);

                // For a first enter, result 0 only marks the story mode as ready, while result 1
                // changes the target to scene 2 and enters story mode now.
                if (vo.sceneId > 0)
                {
                    // 如果是仙童的进游戏主角第一次进场景
                    if (vo.firstEnter)
                    {
                        int re = ApplicationControllerCenter.getInstance().taskController.isAlwayEnterJingLingGongDian();
                        if (re == 0)
                        {
                            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.STORY_FAIRY_READY, true);
                        }
                        else if (re == 1)
                        {
                            vo.sceneId = 2;
                            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.STORY_FAIRY_READY, false);
                            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.STORY_FAIRY_ON, true);
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().enterStoryFairyMode();
                        }
                    }

                    preloadIndex++;
                    sendNotification(ApplicationNotificationCenter.ENTER_MAIN_CITY, vo.sceneId);
                }
                else
                {
                    processFirstPreload(vo, preloadIndex);
                }
            }
            else
            {
                preloadIndex++;
                processPreLoadingProgressInner(preloadIndex);
            }
        }

        /// <summary>
        /// An index past the end completes the list. Otherwise the step either enters a scene,
        /// pauses, or shows its label with progress of cell * index; for example, cell 0.1 and
        /// index 2 give 0.2.
        /// </summary>
        protected void processPreLoadingProgressInner(int preloadIndex)
        {
            if (preloadIndex >= m_preLoadingList.Count)
            {
                processPreLoadingComplete();
            }
            else
            {
                PreEnterSceneVO vo = m_preLoadingList[preloadIndex];
                if (vo.sceneId > 0)
                {
                    // 如果是仙童的进游戏主角第一次进场景
                    if (vo.firstEnter)
                    {
                        int re = ApplicationControllerCenter.getInstance().taskController.isAlwayEnterJingLingGongDian();
                        if (re == 0)// 只是满足了打开条件，还不能打开，留待主城出现时（ui和模型一起）
                        {
                            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.STORY_FAIRY_READY, true);
                        }
                        else if (re == 1)
                        {
                            vo.sceneId = 2;
                            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.STORY_FAIRY_READY, false);
                            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.STORY_FAIRY_ON, true);
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().enterStoryFairyMode();
                        }
                    }

                    preloadIndex++;
                    sendNotification(ApplicationNotificationCenter.ENTER_MAIN_CITY, vo.sceneId);
                }
                else
                {
                    if (processFirstPreload(vo, preloadIndex))
                    {
                        return;
                    }
                    else
                    {
                        float f = m_fullPreCellPercent * preloadIndex;
                        m_fullLoaderView.setLabel(vo.progressShowName, string.Empty);
                        m_fullLoaderView.setProgress(f);
                        m_fullLoaderView.setDetailLabel(string.Empty);
                        m_fullLoaderView.setDetailProgress(0f);
                    }
                }
            }
        }

        /// <summary>
        /// A first-preload step is stored with its index and shown under common label 187. It
        /// returns true so the caller stops, and onProcessFirstPreloadEnd resumes at the next
        /// index.
        /// </summary>
        protected bool processFirstPreload(PreEnterSceneVO vo, int preloadIndex)
        {
            if (vo.firstPreload)
            {
				m_preloadingLoadVO = vo;
                m_preloadingLoadVO.firstPreloadIndex = preloadIndex;
                float f = m_fullPreCellPercent * preloadIndex;
                m_fullLoaderView.setLabel(LanguageConfig.instance.getCommonString(187), string.Empty);
                m_fullLoaderView.setProgress(f);
                m_fullLoaderView.setDetailLabel(string.Empty);
                m_fullLoaderView.setDetailProgress(0f);
                return true;

            }
            return false;
        }

        /// <summary>
        /// Does nothing when no step is paused. Otherwise it clears the paused step before
        /// continuing, so a repeat call has no effect.
        /// </summary>
        protected void onProcessFirstPreloadEnd()
        {
            if (m_preloadingLoadVO != null)
            {
                int nextIndex = m_preloadingLoadVO.firstPreloadIndex + 1;
                m_preloadingLoadVO = null;
                processPreLoadingProgressInner(nextIndex);
            }
        }

        /// <summary>
        /// Only drops the list; the progress mapping set for it stays in effect for the load.
        /// </summary>
        protected void processPreLoadingComplete()
        {
            m_preLoadingList = null;
        }

        /// <summary>
        /// Packages named "LoginScene" are ignored. The bar starts at m_fullBasePercent, for
        /// example 0.3 after pre-enter steps.
        /// </summary>
        public void onFullScreenLoadPrepare(string name)
        {
            if (name.Equals("LoginScene"))
            {
                return;
            }

            if (m_fullLoaderView == null)
            {
                initFullLoader();
                if (m_fullLoaderView == null)
                {
                    return;
                }
            }
            m_fullLoaderView.setLabel(name, string.Empty);
            m_fullLoaderView.setProgress(m_fullBasePercent);
            m_fullLoaderView.setDetailLabel(string.Empty);
            m_fullLoaderView.setDetailProgress(0f);
        }

        public void onFullScreenLoadStart(string name)
        {
            if (m_fullLoaderView == null)
            {
                return;
            }
            m_fullLoaderView.setLabel(name, string.Empty);
            m_fullLoaderView.setProgress(0f);
            m_fullLoaderView.setDetailLabel(string.Empty);
            m_fullLoaderView.setDetailProgress(0f);
        }

        /// <summary>
        /// With a detail name, the loaded/total count goes into the main label; without one, it
        /// goes into the count label. The bar shows the mapped value; for example, base 0.3, scale
        /// 0.7 and progress 0.5 give 0.65.
        /// </summary>
        public void onFullScrennLoadProgress(string name, string detailName, float progress, float detailProgress, int loaded, int loadTotal)
        {
            if (m_fullLoaderView == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(detailName))
            {
                m_fullLoaderView.setLabel(name, StringUtils.combine(loaded.ToString(), "/", loadTotal.ToString()));
            }
            else
            {
                m_fullLoaderView.setCountLabel(StringUtils.combine(loaded.ToString(), "/", loadTotal.ToString()));
            }
            float progressAll = m_fullBasePercent + progress * m_fullPercent;
            m_fullLoaderView.setProgress(progressAll);
            m_fullLoaderView.setDetailLabel(detailName);
            m_fullLoaderView.setDetailProgress(detailProgress);
               
			// 组队进度信息到达
            if (needTeamLoad())
            {
                // 根据进入门的百分比推送更新
                int percent = (int)(progressAll*100);
                // The percentage is truncated, for example 0.659 becomes 65. With 50 last sent, 65
                // is broadcast but 58 is not.
                if (percent >= m_teamLoadProgress + 10)
                {
                    m_teamLoadProgress = percent;
                    // 推送加载进度
                    sendNotification(ApplicationNotificationCenter.TEAM_COPY_LOADING_PROGRESS_DO, m_teamLoadProgress);
                    // 加载组队进度UI显示
                    sendNotification(ApplicationNotificationCenter.TEAM_COPY_LOADING_PROGRESS_NOTI, m_teamLoadProgress);
                }
            }
        }

        /// <summary>
        /// Completion fills the bar to 1 and always broadcasts 100 for team loads, whatever the
        /// last step was.
        /// </summary>
        public void onFullScreenLoadComplete(int loadTotal)
        {
            if (m_fullLoaderView == null)
            {
                return;
            }
            m_fullLoaderView.setCountLabel(StringUtils.combine(loadTotal.ToString(), "/", loadTotal.ToString()));
            m_fullLoaderView.setProgress(1f);
            m_fullLoaderView.setDetailLabel(string.Empty);
            m_fullLoaderView.setDetailProgress(1f);
			// 组队进度信息到达
			if (needTeamLoad())
            {
                // 根据进入门的百分比推送更新
                m_teamLoadProgress = 100;
                sendNotification(ApplicationNotificationCenter.TEAM_COPY_LOADING_PROGRESS_DO, m_teamLoadProgress);
                sendNotification(ApplicationNotificationCenter.TEAM_COPY_LOADING_PROGRESS_NOTI, m_teamLoadProgress);
            }
        }

        /// <summary>
        /// Creates the small loader on first use; if it still fails to load, the package callbacks
        /// below do nothing.
        /// </summary>
        public void onPackageLoadStart(string name)
        {
            if (m_normalLoaderView == null)
            {
                initNormalLoader();
                if (m_normalLoaderView == null)
                {
                    return;
                }
            }
            onNormalLoadStart();
            m_normalLoaderView.setLabel(name, string.Empty);
            m_normalLoaderView.setProgress(0f);
        }

        public void onPackageLoadProgress(string name, float progress, int loaded, int loadTotal)
        {
            if (m_normalLoaderView == null)
            {
                return;
            }
            // The count appears as "(loaded/total)", for example "(3/10)".
            m_normalLoaderView.setLabel(name, StringUtils.combine("(", loaded, "/", loadTotal, ")"));
            m_normalLoaderView.setProgress(progress);
        }

        public void onPackageLoadComplete(string name, int loadTotal)
        {
            if (m_normalLoaderView == null)
            {
                return;
            }
            onNormalLoadEnd();
            m_normalLoaderView.setLabel(name, StringUtils.combine("(", loadTotal, "/", loadTotal, ")"));
            m_normalLoaderView.setProgress(1f);
        }

        /// <summary>
        /// Only a full level finishing in LoadNow ends the stage and stamps fLoadFinish; part
        /// completions are ignored here.
        /// </summary>
        public void onLevelLoadComplete(bool part)
        {
            if (m_loadingState != LoadingState.LoadNow)
            {
                return;
            }

            if (!part)
            {
                GameCommonInfo.fLoadFinish = DateTime.Now;
                m_loadingState = LoadingState.LoadEnd;
            }
        }

        /// <summary>
        /// The detail label follows individual assets only while a pre-enter list is active, and
        /// expects the full loader to exist.
        /// </summary>
        public override void onLoadAssetStart(ILoadAsset asset)
        {
            if (m_preLoadingList != null && m_preLoadingList.Count > 0)
            {
                m_fullLoaderView.setDetailLabel(asset.name);
            }
        }

        public override void onLoadAssetProgress(ILoadAsset asset, float progress)
        {
            if (m_preLoadingList != null && m_preLoadingList.Count > 0)
            {
                // The bar uses asset.progress, and on reaching 1 the asset's name is shown again.
                m_fullLoaderView.setDetailProgress(asset.progress);
                if (asset.progress == 1f) {
                    m_fullLoaderView.setDetailLabel(asset.name);
                }
            }
        }

        public override void onLoadAssetError(ILoadAsset asset)
        {

        }

        public override void onLoadAssetComplete(ILoadAsset asset)
        {
            // Any finished package with the part prefix ends the load stage, whatever the current
            // state.
            if ((asset is ILoadAssetPackage) && (asset as ILoadAssetPackage).name.IndexOf(PART_LOADING_KEY) == 0)
            {
                m_loadingState = LoadingState.LoadEnd;
                return;
            }

            // Other assets count only when their tag equals the request's url. Buildings return
            // here because BUILDING_LOAD_COMPLETE ends that stage.
            if (m_loadData != null && asset.getParam() != null && m_loadData.url.Equals(asset.getParam()))
            {
                if (m_loadData.loadingType == LoadSceneVo.LoadingType.Building)
                {
                    // nothing
                    return;
                }
                else if (m_loadData.loadingType == LoadSceneVo.LoadingType.Prefab)
                {
                    GameObject go = (asset as LoadAssetItem).getAssetData<GameObject>(true);
                    // A loaded Prefab with a camera gets the main camera's depth. Otherwise its UI
                    // panel, if any, drops panel priority and is shown as dynamic UI at depth 0.
                    // In both cases the terrain controller receives it before the stage ends.
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null)
                    {
                        camera.depth = Camera.main.depth;
                    }
                    else
                    {
                        UIPanel panel = go.GetComponent<UIPanel>();
                        if (panel != null)
                        {
                            panel.usePanelPriority = false;
                            panel.panelPriority = -1;
                            panel.depth = 0;
                            UIRootWrapper.instance.showDynamicUI(panel.gameObject, 0, 0);
                        }
                    }
                    ApplicationControllerCenter.getInstance().terrainApplicationController().onLoadPrefabSuccess(go, camera, false);
                }

                if (m_loadingState != LoadingState.LoadNow)
                {
                    return;
                }
                m_loadingState = LoadingState.LoadEnd;
            }
        }

        /// <summary>
        /// Timer hook registered in doStart and removed in doDeactiveLoading; each tick advances
        /// the state machine by the frame delta.
        /// </summary>
        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            doUpdateLoading(param.deltaTime);
            return false;
        }

        /// <summary>
        /// param is the tag given when the box was shown, and untagged boxes are ignored. A kick
        /// resets on Ok. A connection failure retries on Ok and resets on any other button.
        /// RESET_GAME resets, and "MAINTENANCE_NOTI" quits whatever the button.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (param == null)
            {
                return;
            }

            string notification = (string)param;
            if (notification.Equals(ApplicationNotificationCenter.NOTI_KICKED_OUT))
            {
                if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                {
                    sendNotification(ApplicationNotificationCenter.RESET_GAME, null);
                }
            }
            else if (notification.Equals(ApplicationNotificationCenter.NOTI_SERVER_CONNECT_FAILED))
            {
                if (buttonStyle == PromptDefine.ButtonStyle.Ok)
                {
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBoxBlock(LanguageConfig.instance.getCommonString(693), PromptDefine.AudioStyle.Common);
                    ApplicationControllerCenter.getInstance().keepConnectionApplicationController().reconnectServer();
                }
                else
                {
                    sendNotification(ApplicationNotificationCenter.RESET_GAME);
                }
            }
            else if (notification.Equals(ApplicationNotificationCenter.RESET_GAME))
            {
                sendNotification(ApplicationNotificationCenter.RESET_GAME);
            }
            else if (notification.Equals("MAINTENANCE_NOTI"))
            {
                Application.Quit();
            }
        }

        /// <summary>
        /// A tween carrying a parameter forces ActiveEnd for 0 or FinishEnd for 1, without checking
        /// the current state.
        /// </summary>
        public void onUITweenWrapperComplete(IUITweenWrapper tween)
        {
            if (tween.getParam() != null)
            {
                if (tween.getParamInt() == PARAM_BUILDING_LOAD_START)
                {
                    m_loadingState = LoadingState.ActiveEnd;
                }
                else if (tween.getParamInt() == PARAM_BUILDING_LOAD_END)
                {
                    m_loadingState = LoadingState.FinishEnd;
                }
            }
        }

        #region  IQuitViewEventListener

        /// <summary>
        /// Clears the open flag and hides the view before acting. "save_self" resumes play, "quit"
        /// exits and "back" only closes.
        /// </summary>
        public void onQuitCallback(string key)
        {
			m_quitReady = false;
			m_quitView.hide();

			if ("save_self".Equals(key))
            {
				// With an active guide, only the guide is shown again. Otherwise joystick control
				// comes back except in scene type 3, or in scene type 2 during a dummy battle.
				if (ApplicationControllerCenter.getInstance().guideApplicationcontroller().hasGuide())
				{
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryReShowCurrentGuide();
				}
				else
				{
					int type = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
					bool auto = !(type == 3);
					if (type == 2 && ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_DUMMY)
					{
						auto = false;
					}
					if (auto)
					{
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOCK_JOYSTICK_STATE, false);
						if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isEnableKeyControl())
						{
							// With key control enabled and no virtual-key listener, the player's
							// fighter is attached, so input works again after the window closes.
							IVirtualKeyEventListener listener = ApplicationControllerCenter.getInstance().virtualKeyApplicationController().getVirtualKeyEventListener();
							if (listener == null)
							{
								IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
								if (player != null)
								{
									ApplicationControllerCenter.getInstance().virtualKeyApplicationController().setVirtualKeyEventListener((player.getFighter() as IVirtualKeyEventListener));
								}
							}
						}
					}
				}
            }
            else if ("quit".Equals(key))
            {
				Application.Quit();
            }
			else if("back".Equals(key))
			{
				// nothing to do.
			}
        }

        #endregion
    }
}

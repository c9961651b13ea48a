/*
 * Runs the small-map corner widget: it moves the player's marker on the minimap, decides which
 * navigation sub-buttons are shown, masked or hidden, and routes their clicks to other windows or
 * notifications. Setup follows the base-class lifecycle. doInitUIs grabs the view and the
 * alive-show config table, doShowWindowInner calls initData to load the scene, map and button
 * layout and request server data, and doHideWindowInner clears the map. handleNotificationInner
 * turns many notifications into view refresh calls. judgeSysOpen is the central pass that
 * recomputes every button's visibility, and the system-open paths feed into it. m_curSceneConfig
 * is written during show and read later by the map button click.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.gang;
using com.bridano.v2.daily;
using PureMVC.Patterns;


namespace CyviDor
{
    /// <summary>
    /// Mediator registered as "MAP_MEDIATOR" over the "StSmallMapPF" prefab, anchored top-right;
    /// the numeric constructor arguments go to the base unchanged. It listens to its own buttons
    /// through IUIButtonWrapperEventListener.
    /// </summary>
    public class NewSmallMapMediator : BaseNavigationApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Set in doInitUIs and nulled in doDestroyWindowInner; onNewSystemOpen and setOffBtnState
        /// test it for null, while the other methods assume it is set.
        /// </summary>
        private NewSmallMapView m_view;

        /// <summary>
        /// Scene config for the player's current scene, reloaded on every show; the map-button
        /// click casts it to BaseCopyConfigData, so initData must have run first.
        /// </summary>
        private SceneConfigData m_curSceneConfig;

        /// <summary>
        /// ALIVE_SHOW_TYPE config entries keyed by int; onNewSystemOpen casts each value to
        /// AliveShowConfigData while iterating, so an entry of another type would throw there.
        /// </summary>
        Dictionary<int, BaseConfigData> m_aliveDic;

        #region INITIALIZE
        public NewSmallMapMediator() :
            base("MAP_MEDIATOR", "StSmallMapPF", UIWidget.Pivot.TopRight, 56, -90, -90)
        {
        }

        /// <summary>
        /// Once the state of task 10000 is above 2, m_openSystemID is cleared to -1 before the base
        /// check runs, so the base sees the cleared value; the task is only queried while the id is
        /// not already -1.
        /// </summary>
        protected override bool isWindowCanOpen()
        {
            if (m_openSystemID != -1 && ApplicationControllerCenter.getInstance().taskController.getTaskState(10000) > 2)
            {
                m_openSystemID = -1;
            }
            return base.isWindowCanOpen();
        }

        /// <summary>
        /// The view component must be on the instantiated prefab; m_aliveDic ends up holding the
        /// config manager's table.
        /// </summary>
        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<NewSmallMapView>();
            this.m_aliveDic = new Dictionary<int, BaseConfigData>();
            this.m_aliveDic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataManagerCenter.CONFIG_DATA_TYPE.ALIVE_SHOW_TYPE);
        }

        /// <summary>
        /// Only names added here reach handleNotificationInner; a new branch there also needs its
        /// name registered in this list.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.MY_PLAYER_MOVE);
            listInnerNotifies.Add(ApplicationNotificationCenter.ON_CLICK_MAP_NPC);
            listInnerNotifies.Add(ApplicationNotificationCenter.ON_CLICK_SEA_TAP_NPC);

            listInnerNotifies.Add(ApplicationNotificationCenter.MAGIC_BOX_LIST_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_MAGIC_BOX_END);

            listInnerNotifies.Add(ApplicationNotificationCenter.USE_MAGIC_END);
            
            listInnerNotifies.Add(ApplicationNotificationCenter.TASK_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.ALIVE_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.GROW_FUND_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.MY_GANG_DESTORY_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.NEW_SYS_OPEN_NOTI);

            listInnerNotifies.Add(ApplicationNotificationCenter.PLAYER_FIND_PATH_RUN_START);

            listInnerNotifies.Add(ApplicationNotificationCenter.DAY_LIMIT_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.POP_SYSTEM_ICON);
            
            listInnerNotifies.Add(ApplicationNotificationCenter.ACITIVITY_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.ONLINE_AWARD_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.MONTH_CARD_NOTI);

            listInnerNotifies.Add(ApplicationNotificationCenter.MONTH_CARD_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.END_CD_COUNT_DONW);
            listInnerNotifies.Add(ApplicationNotificationCenter.CD_COUNT_DONW);

            listInnerNotifies.Add(ApplicationNotificationCenter.MG_SHOP_BUY_JUDGE_NOTI);

            listInnerNotifies.Add(ApplicationNotificationCenter.ACT_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.ACT_COUNT_DOWN);
            listInnerNotifies.Add(ApplicationNotificationCenter.ACT_COUNT_END);

            listInnerNotifies.Add(ApplicationNotificationCenter.MAIL_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.READ_MAIL_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.READ_MAIL_NOTI);

            listInnerNotifies.Add(ApplicationNotificationCenter.LOGIN_AWARD_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.SIGN_INFO_NOTI);

            listInnerNotifies.Add(ApplicationNotificationCenter.AWARD_ENTERY_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.GAIN_AWARD_ENTERY_END);

        }

        /// <summary>
        /// Dispatches on notification name in one if/else chain, so each notification runs at most
        /// one branch. Player movement is gated on isWindowCompleteShown, most refreshes on
        /// isWindowVisibled, and the NPC clicks, sea-tap click and gang destruction run even while
        /// the window is hidden.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.MY_PLAYER_MOVE))
            {
                if (!this.isWindowCompleteShown())
                {
                    return;
                }
                // Body must be a PositionNotiVO; only z is filled with the horizontal angle of the
                // movement direction, and x and y stay zero.
                var moveData = (PositionNotiVO)notification.Body;
                var deginVector2 = Vector3.zero;
                deginVector2.z = UtilityFunction.getHorizonAngle(moveData.direction);
                this.m_view.updateMyPlayerMapPostion(moveData.position, deginVector2);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ON_CLICK_MAP_NPC))
            {
                var config = (MapNpcConfigData)notification.Body;
                this.onClickMapNpc(config);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.AWARD_ENTERY_INFO_NOTI) ||
                notification.Name.Equals(ApplicationNotificationCenter.GAIN_AWARD_ENTERY_END))
            {
                if(!this.isWindowVisibled())
                {
                    return;
                }
                m_view.judegeHasActNotice();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.MAIL_NOTI)||
                notification.Name.Equals(ApplicationNotificationCenter.READ_MAIL_NOTI)||
                notification.Name.Equals(ApplicationNotificationCenter.READ_MAIL_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                m_view.setFirstPayState();
                m_view.setAliveState();
                m_view.judegeHasActNotice();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ACT_NOTI) ||
                notification.Name.Equals(ApplicationNotificationCenter.MONTH_CARD_NOTI) ||
                notification.Name.Equals(ApplicationNotificationCenter.ONLINE_AWARD_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                m_view.setFirstPayState();
                m_view.setAliveState();
                m_view.judegeHasActNotice();
                m_view.setRiskState();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ACT_COUNT_DOWN) ||
                notification.Name.Equals(ApplicationNotificationCenter.ACT_COUNT_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Body must be a boxed int; only the activity id the view keeps in m_riskActID
                // refreshes the risk button, and other ids are ignored.
                int upID = (int)notification.Body;
                if (upID == m_view.m_riskActID)
                {
                    m_view.setRiskState();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.END_CD_COUNT_DONW))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                ClientCDInfo info = (ClientCDInfo)notification.Body;
                // Only a CD of type 1002 ending re-evaluates the activity notice.
                if (info.cdtype == 1002)
                {
                    m_view.judegeHasActNotice();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.MG_SHOP_BUY_JUDGE_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                m_view.setDiamonShopState();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.LOGIN_AWARD_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                m_view.set7DayState();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SIGN_INFO_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                bool canSign = m_view.setSignState();
    
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ON_CLICK_SEA_TAP_NPC))
            {
                var config = (MapNpcConfigData)notification.Body;
                this.onClickSeaMapTap(config);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.MAGIC_BOX_LIST_NOTI)||
                notification.Name.Equals(ApplicationNotificationCenter.OPEN_MAGIC_BOX_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                this.setMagicBoxList();
            }
            else if (notification.Name == ApplicationNotificationCenter.USE_MAGIC_END)
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Body must be a MessageConjureRequest; only the treasure-hunt magic refreshes the
                // magic box list.
                MessageConjureRequest request = (MessageConjureRequest)notification.Body;
                if (request.magicId == MagicConfigData.mg_treasure_hunt)
                {
                    //magicbox
                    this.setMagicBoxList();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ACITIVITY_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                this.m_view.setActState();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.DAY_LIMIT_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                m_view.setRiskLimit();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.TASK_INFO_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                m_view.setAliveState();
                m_view.judegeHasActNotice();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.MY_GANG_DESTORY_NOTI))
            {
                // Runs without a visibility check; when the current scene type is 11,
                // GO_BACK_LAST_SCENE is sent with true, and in any other scene nothing happens.
                int curType = AppCC.instance.terrainApplicationController().getCurrentSceneType();
                if ( curType== 11)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE, true);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ALIVE_INFO_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                m_view.setAliveState();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.GROW_FUND_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                m_view.setAliveState();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.NEW_SYS_OPEN_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Ids 108, 10 and 58 only refresh button state, with 58 first running a
                // judgeSysOpen pass in non-guide mode; any other id goes through onNewSystemOpen
                // without guide mode.
                var sysId = (int)notification.Body;
                //蛋蛋玲珑
                if (sysId == 108 || sysId == 10
                    || sysId == 58)
                {
                    if (sysId == 58)
                    {
                        this.judgeSysOpen(sysId);
                    }
                    m_view.setBtnState();
                }
                else
                {
                    this.onNewSystemOpen(sysId);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.POP_SYSTEM_ICON))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Same split as NEW_SYS_OPEN_NOTI, except other ids pass guideMode true, so
                // guide-opened buttons take part in the visibility pass and the matching button
                // plays its show effect.
                var sysId = (int)notification.Body;
                //蛋蛋玲珑
                if (sysId == 108 || sysId == 10
                    || sysId == 58)
                {
                    if (sysId == 58)
                    {
                        this.judgeSysOpen(sysId);
                    }
                    m_view.setBtnState();
                }
                else
                {
                    this.onNewSystemOpen(sysId, true);
                }
                
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.PLAYER_FIND_PATH_RUN_START))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Runs the base handling first, then returns if the view is destroyed. Otherwise
        /// newSysOpen updates the buttons, the alive table may trigger an alive refresh, and ids
        /// 22, 162 and 23 add a follow-up: a sign request, an activity-notice check, or a magic
        /// shop request with argument 4.
        /// </summary>
        protected override void onNewSystemOpen(int systemId, bool guideMode = false)
        {
            base.onNewSystemOpen(systemId, guideMode);
            if (m_view == null)
            {
                return;
            }
            this.newSysOpen(systemId, guideMode);
            // The alive state is refreshed only when systemId is 36 and some alive-show entry
            // lists that system; the break stops after the first match, so the refresh happens at
            // most once.
            foreach (AliveShowConfigData config in this.m_aliveDic.Values)
            {
                int sys = config.getSys();
                 if (sys == systemId)
                 {
                     if (sys == 36)
                     {
                         this.m_view.setAliveState();
                         break;
                     }
                }        
            }

            if (systemId == 22)
            {
                this.SendNotification(ApplicationNotificationCenter.GET_SIGN_DO);
            }
            else if (systemId == 162)
            {
                this.m_view.judegeHasActNotice();
            }
            else if (systemId == 23)
            {
                this.SendNotification(ApplicationNotificationCenter.GET_MG_SHOP_DO, 4);
            }
        }

        /// <summary>
        /// Decides whether the visibility pass must run for sysID: a button in m_btnList bound to
        /// that system triggers judgeSysOpen, while setBtnState runs in every case.
        /// </summary>
        private void newSysOpen(int sysID, bool guideMode = false)
        {
            var state = false;
            var beforeState = m_view.m_cityContainer.visible;
          
            foreach (var subButton in m_view.m_btnList)
            {
                if (subButton.systemId == sysID)
                {
                    state = true;
                    break;
                }
            }
            if (!state)
            {
                state = !(beforeState == m_view.m_cityContainer.visible);
            }


            if (state)
            {
                this.judgeSysOpen(sysID, guideMode);
            }
            this.m_view.setBtnState();
            
        }

        /// <summary>
        /// 判断小功能模块开启问题
        /// Function module open 
        /// </summary>
        /// <param name="sysID"></param>
        /// <param name="guideMode"></param>
        private void judgeSysOpen(int sysID, bool guideMode = false, 
            bool shrink = false,bool init = false)
        {
            // With the city container hidden the pass returns before touching any button, so
            // button visibility only changes while it is visible.
            if (!m_view.m_cityContainer.visible)
            {
                return;
            }
            // The first-pay, 7-day and risk refreshes run before the loop, which then reads
            // m_firstPaySP, m_7DaySP and m_showRisk from the view.
            var viewBtnCount = this.m_view.m_btnList.Count;
            var i = 0;
            NavigationAdvSubButton btn = null;
            NavigationAdvSubButton showPopBtn = null;
            m_view.set7DayState();
            m_view.setFirstPayState();
            m_view.setRiskState();
            for (i = 0; i < viewBtnCount; i++)
            {
                btn = this.m_view.m_btnList[i];
                btn.resetShowState();
                
                // Buttons flagged guideOpen are reset and then left alone unless this is the
                // initial pass or guide mode; they also cannot become showPopBtn.
                if (!init && !guideMode && btn.guideOpen)
                {
                    continue;
                }
                if (btn.systemId == sysID)
                {
                    showPopBtn = btn;
                }
                var forceShow = false;
                //judge是否强制开启  check icon can show but have mask or not
                OpenSysConfigData config = ConfigDataManagerCenter.getOpenSysConfig(btn.systemId);
                if (config != null)
                {
                    forceShow = config.isShowNotOpenIcon();
                }

                //judge open state
                var sysOpen = btn.systemId <= 0  || AppCC.instance.myPlayerController.isSysOpen(btn.systemId);
                //特殊judge state 首充 and 六天
                if (btn.buttonKey.Equals("firstpay"))
                {
                    // The parameter is cast to int; a count of 0 forces the first-pay button
                    // closed even if its system is open, and the 7-day button below follows the
                    // same rule.
                    var count = (int)m_view.m_firstPaySP.getParam();
                    if(count ==0)
                    {
                        sysOpen = false;
                    }
                }
                else if (btn.buttonKey.Equals("7day"))
                {
                    var count = (int)m_view.m_7DaySP.getParam();
                    if (count == 0)
                    {
                        sysOpen = false;
                    }
                }
                else if (btn.buttonKey.Equals("risk"))
                {
                    // The risk button ignores isSysOpen and follows only the view's m_showRisk
                    // flag.
                    bool showRisk = m_view.m_showRisk;
                    sysOpen = showRisk;
                }
                // Three outcomes: open shows the button at scale 1 with the overlay hidden; closed
                // and not force-shown hides it and marks it unavailable; closed but force-shown
                // displays it with the overlay and leaves it available. For example, a closed
                // system whose config allows its icon gets the third branch, and a click on it
                // reaches onUIButtonWrapperClick, where keys in the checked list get an
                // open-requirement prompt.
                if (sysOpen)
                {
                    btn.show();
                    btn.transform.localScale = Vector3.one;
                    btn.m_userWrapper.hide();
                    btn.available = true;
                }
                else if (!forceShow)
                {
                    btn.hide();
                    btn.available = false;
                }
                else
                {
                    btn.show();
                    btn.transform.localScale = Vector3.one;
                    btn.m_userWrapper.show();
                    btn.available = true;
                }
            }
            // Relayout runs after every button's final visibility is set, so the layout only
            // counts shown buttons.
            m_view.relayout();
            // In shrink mode every button is hidden again and the switch collapses, but each
            // button keeps the available flag computed above; otherwise the switch extends and is
            // selected.
            if (!shrink)
            {
                this.m_view.m_btnSwitch.extendAtOnce();
                this.m_view.m_btnSwitch.notifySelectButton();
            }
            else
            {
                for (i = 0; i < viewBtnCount; i++)
                {
                    btn = this.m_view.m_btnList[i];
                    btn.hide();
                }
                this.m_view.m_btnSwitch.shrinkAtOnce();
                this.m_view.m_btnSwitch.notifyUnSelectButton();
            }
            // The show effect plays only in guide mode and only on the button whose systemId
            // equals sysID.
            if (guideMode && null != showPopBtn)
            {
                showPopBtn.playShowEffect();
            }
        }

        /// <summary>
        /// 点击海图上的大世界的某个陷阱
        /// </summary>
        /// <param name="config"></param>
        private void onClickSeaMapTap(MapNpcConfigData config)
        {
            // Always requests path finding to the path id of the tapped sea-map entry.
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(config.getPathID()));
        }

        private void onClickMapNpc(MapNpcConfigData config)
        {
            // Only NPCs whose trigger type is FIND_PATH start path finding; other trigger types
            // are ignored.
            if (config.getTriggerType() == MapNpcConfigData.FIND_PATH)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(config.getPathID()));
            }

        }

        #endregion


        /// <summary>
        /// Opens at most one popup per call, in priority order notice, pop image, sign, and returns
        /// true when one was opened. After the notice and image checks their global "popped yet"
        /// flags are set to true whether or not they showed, so each of them gets at most one
        /// chance while the flag stays set. The notice and image steps also require the day of week
        /// stored in the player's client setting to differ from today's.
        /// </summary>
        public static bool judgeFirstPop()
        {
            var isNoticePopsYet = GlobalStateCenter.getInstance().getGlobalStateBool((GlobalStateCenter.StateType.IS_NOTICE_POP_YET));
            var isPopsImagesYet = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IS_IMAGE_POP_YET);

            var noticeArr = XMLNoticeVO.noticeList;
            var popImageArr = CDMC.instance.getDataArray(ConfigDataManagerCenter.CONFIG_DATA_TYPE.POP_IMAGE_TYPE);
            // Holds the role data object; it is read below for the stored client setting values.
            var passDay = AppCC.instance.myPlayerController.getRoleData();
            var isTodayOpen = AppCC.instance.myPlayerController.isSysOpen(170);

            var dayOfWeek = UtilityFunction.getDayOfWeek();
            var oldDayOfWeek = passDay.getClientSysSetValue((int)SharedDefine.PLAYER_SYS_SET.XMLNoticeShow);

            //先弹公告 再弹图片block!
            if (oldDayOfWeek != dayOfWeek && isTodayOpen && !isNoticePopsYet &&
                noticeArr.Count > 0 && !GameCommonInfo.NOT_SHOW_GONGGAO)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IS_NOTICE_POP_YET, true);
                GameFunction.showMediator("NOTICE_MEDIATOR");
                return true;
            }

            // Set even when the notice was not shown, so later calls skip straight to the image
            // step.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IS_NOTICE_POP_YET, true);
            //是否弹图片
            isTodayOpen = AppCC.instance.myPlayerController.isSysOpen(171);
            dayOfWeek = UtilityFunction.getDayOfWeek();
            oldDayOfWeek = passDay.getClientSysSetValue((int)SharedDefine.PLAYER_SYS_SET.ImageMsgShow);
            // Same test as the notice, using the ImageMsgShow setting, system 171, the pop-image
            // table and NOT_SHOW_POPIMAGE.
            if (oldDayOfWeek != dayOfWeek && isTodayOpen && popImageArr.Count > 0 && !isPopsImagesYet 
                && !GameCommonInfo.NOT_SHOW_POPIMAGE)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IS_IMAGE_POP_YET, true);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_POP_IMAGE);
                return true;
            }
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IS_IMAGE_POP_YET, true);

            //是否弹签到
            isTodayOpen = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_Sign);
            var isShowSign = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IS_SIGN_SHOW);
            var signData = AppCC.instance.friendController.getSignInfo();
            // The sign window needs the sign-show flag unset, the sign system open and sign info
            // loaded, then today not yet signed and the role level at least the first int of const
            // 122. Example: threshold 10 and level 12 opens it, while level 9 returns false.
            if (!isShowSign && isTodayOpen && signData != null)
            {
                var today = AppCC.instance.friendController.isDaySign(signData.curday);
                if (!today)
                {
                    var constConfmData = CDMC.instance.getData(ConfigDataManagerCenter.CONFIG_DATA_TYPE.CONST_TYPE, 122) as ConstConfigData;
                    var sl = constConfmData.getFirstIntValue();
                    var lv = AppCC.instance.myPlayerController.getRoleData().getLevel();
                    if (lv >= sl)
                    {
                        GameFunction.showMediator("SIGN_MEDIATOR");
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Every show rebuilds the widget through initData; hide runs the base first and then
        /// clears the map data.
        /// </summary>
        protected override void doShowWindowInner()
        {
            initData();
        }
        protected override void doHideWindowInner()
        {
            base.doHideWindowInner();
            this.clearData();
        }

        /// <summary>
        /// Reloads m_curSceneConfig for the current scene and refreshes button state; it returns
        /// early without refreshing when the view is gone or the scene has no config.
        /// </summary>
        private void setOffBtnState()
        {
            if (this.m_view == null)
            {
                return;
            }
            int curSceneID = AppCC.instance.myPlayerApplicationController().getRoleData().getCurrentScene();
            m_curSceneConfig = ConfigDataManagerCenter.getInstance().getData(
                ConfigDataManagerCenter.CONFIG_DATA_TYPE.SCENE_TYPE,
                curSceneID) as SceneConfigData;
            if (this.m_curSceneConfig == null)
            {
                return;
            }
            int sceneType = this.m_curSceneConfig.getSceneType();
            m_view.setBtnState();
        }



        /// <summary>
        /// Order matters: the view is reset before any state is applied, and the scene config must
        /// be loaded before the map resource and the visibility pass. The pass uses sysID -1 with
        /// init true, so guide-opened buttons are included, and scene type 4 starts it shrunk.
        /// </summary>
        protected void initData()
        {
            m_view.reset();
            this.setOffBtnState();
            m_view.setActState();
            m_view.setRiskLimit();

            int curSceneID = AppCC.instance.myPlayerApplicationController().getRoleData().getCurrentScene();
            m_curSceneConfig = ConfigDataManagerCenter.getInstance().getData(
                ConfigDataManagerCenter.CONFIG_DATA_TYPE.SCENE_TYPE,
                curSceneID) as SceneConfigData;
            int sceneType = this.m_curSceneConfig.getSceneType();
            int curMapResNum = ((BaseCopyConfigData)this.m_curSceneConfig).resID();
            m_view.setMapData(curMapResNum);
            judgeSysOpen(-1, false, sceneType == 4,true);

            IPlayer player = (IPlayer)AppCC.instance.myPlayerApplicationController().getPlayer();
            Vector3 position = player.getPosition3();
            var direction = player.getDirection();
            // A zero direction vector means no heading, so the fighter's facing picks right or
            // left instead; for example a left-facing fighter uses Vector3.left and its horizontal
            // angle.
            if (UtilityFunction.isVector3Zero(direction))
            {
                var fighter = player.getFighter();
                if (fighter.isFaceRight())
                {
                    direction = Vector3.right;
                }
                else
                {
                    direction = Vector3.left;
                }
            }
            var deginVector3 = Vector3.zero;
            deginVector3.z = UtilityFunction.getHorizonAngle(direction);

            this.m_view.updateMyPlayerMapPostion(position, deginVector3);

            // Server requests for alive info, sign data and magic shop data (argument 4) are sent
            // only for systems the player has open.
            this.setMagicBoxList();

            bool alive = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_AliveTask);
            if (alive)
            {
                this.SendNotification(ApplicationNotificationCenter.GET_ALIVE_INFO_DO);
            }
            //发送消息如果有签到信息则签到
            bool bIsSysOpen = AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_Sign);
            if (bIsSysOpen)
            {
                this.SendNotification(ApplicationNotificationCenter.GET_SIGN_DO);
            }

            bIsSysOpen = AppCC.instance.myPlayerController.isSysOpen(23);
            if (bIsSysOpen)
            {
                this.SendNotification(ApplicationNotificationCenter.GET_MG_SHOP_DO, 4);
            }
            m_view.judgeCloseCanDoState();
        }

        /// <summary>
        /// Called on hide; removes the map loaded by setMapData during initData.
        /// </summary>
        public void clearData()
        {
            this.m_view.clearMapData();
        }

        #region 魔箱
        /// <summary>
        /// Shared refresh for the magic box list, used on show and by the magic-box and
        /// treasure-hunt notifications.
        /// </summary>
        private void setMagicBoxList()
        {
            //魔箱
            m_view.setMagicBoxListState();
        }
        #endregion





        #region EVENT_HANDLE

        /// <summary>
        /// Registers this mediator on the map button and every sub-button, so all their clicks
        /// arrive in onUIButtonWrapperClick.
        /// </summary>
        protected override void addEvent()
        {
            this.m_view.m_btnMap.addListener(this);

            foreach (var subButton in this.m_view.m_btnList)
            {
                subButton.addListener(this);
            }
            
        }

        /// <summary>
        /// The base teardown runs before m_view is cleared; afterwards the null checks on m_view
        /// make onNewSystemOpen and setOffBtnState return early.
        /// </summary>
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_view = null;
        }

        /// <summary>
        /// Unregisters the map button listener.
        /// </summary>
        protected override void removeEvent()
        {
            this.m_view.m_btnMap.removeListener(this);
        }

        /// <summary>
        /// Works in two stages. Keys in the first list belong to system-gated sub-buttons: if the
        /// player has not opened that system, a prompt with the open requirement is shown and the
        /// click stops there, which covers buttons kept visible by a config setting. Then the map
        /// button is matched by reference before any key check, and the remaining keys each open
        /// one mediator or send one notification; unknown keys do nothing.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("active") ||
                wrapper.buttonKey.Equals("gang")||
                wrapper.buttonKey.Equals("shop")||
                wrapper.buttonKey.Equals("rank") ||
                wrapper.buttonKey.Equals("shop") ||
                wrapper.buttonKey.Equals("act") ||
                wrapper.buttonKey.Equals("laba") ||
                wrapper.buttonKey.Equals("sign") ||
                wrapper.buttonKey.Equals("avatar") ||
                wrapper.buttonKey.Equals("doll") 
                )
            {
                // The cast assumes every button with these keys is a NavigationAdvSubButton.
                var button = (NavigationAdvSubButton)wrapper;
                bool isOpen = AppCC.instance.myPlayerController.isSysOpen(button.systemId);
                if(!isOpen)
                {
                    var strTarget = ConfigDataManagerCenter.getOpenStrWithoutSystemName(button.systemId);
                    AppCC.instance.promptController.showPromptGuideBox(strTarget);
                    return;
                }
            }
            
            if (this.m_view.m_btnMap.Equals(wrapper))
            {
                //信号切换地图开关信号
                int curMapResNum = ((BaseCopyConfigData)this.m_curSceneConfig).resID();
                MapConfigData curMapConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_DATA_TYPE.MAP_TYPE, curMapResNum) as MapConfigData;
                if (curMapConfig == null)
                {
                    return;
                }
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete(GuideNotifications.DO_OPEN_MAP);
                // Toggles the full map: it is shown when hidden and hidden when visible, assuming
                // NEW_MAP_MEDIATOR is registered.
                var mapMediator = (NewMapMediator)this.Facade.RetrieveMediator("NEW_MAP_MEDIATOR");
                if (!mapMediator.isWindowVisibled())
                {
                    GameFunction.showMediator("NEW_MAP_MEDIATOR");
                }
                else
                {
                    GameFunction.hideMediator("NEW_MAP_MEDIATOR");
                }
            }
            else if (wrapper.buttonKey.Equals("act")) //充值 Recharge
            {
                GameFunction.showMediator("RECHARGE_ACT_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("shop")) //钻石供销社  Diamond 
            {
                GameFunction.showMediator("DIAMOND_SHOP_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("sign"))  //签到  sign
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_SIGN);
            }
            else if (wrapper.buttonKey.Equals("rank")) //排行榜   rank
            {
                // Opens the ranking with argument 12.
                ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.OPEN_RANK,
                    12);
            }
            else if (wrapper.buttonKey.Equals("active"))//活动  active
            {
                GameFunction.showMediator("ACT_SHOW_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("facebook"))
            {
                this.SendNotification(ApplicationNotificationCenter.FT_FB_SHOW_GIFT_DO);
            }
            else if (wrapper.buttonKey.Equals("avatar"))  //时装  avatar
            {
                GameFunction.showMediator("NEW_AVATAR_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("compose"))//合成
            {
                GameFunction.showMediator("COMPOSE_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("firstpay"))  //首充
            {
                this.SendNotification(ApplicationNotificationCenter.OPEN_FIRST);
            }
            else if(wrapper.buttonKey.Equals("7day"))  //7day  七日活动
            {
                GameFunction.showMediator("DAY_7_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("risk"))
            {
                GameFunction.showMediator("RISK_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("doll"))
            {
                GameFunction.showMediator("POCKET_WIPE_MEDIATOR");
            }
        }

        /// <summary>
        /// Double clicks do nothing; only single clicks are handled.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        /// <summary>
        /// Press and release events are ignored as well.
        /// </summary>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }





        #endregion
    }
}

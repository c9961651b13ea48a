/*
 * Draws a minimap in the HUD. It turns world positions (x, z) into UI coordinates over the scene's
 * map image and scrolls that image so the local player marker stays centred until a map edge is
 * reached. Markers for other players, NPCs and magic boxes are clones of hidden templates, kept in
 * lists and reused by index, and reset returns them to the pool. The same window lays out a row of
 * navigation sub-buttons and sets their red-dot sprites from system-open flags and controller
 * state. setMapData has to run before any position update, because it sets the scale rates, the
 * map origin and the scroll borders that every conversion reads.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.daily;
using com.bridano.v2.gmactivity;
using com.bridano.v2.mail;
using com.bridano.v2.activity;

namespace CyviDor
{
    /// <summary>
    /// Handles clicks on the city and sea buttons through the button listener interface. Also
    /// updates the map, the player markers and the button notices when outside code calls its
    /// public methods.
    /// </summary>
    class NewSmallMapView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        public UIWrapper m_mapContainer;
        public UIImageButtonWrapper m_btnMap;
        /// <summary>
        /// Holds the map image. It is hidden and m_fengSP is shown when the scene has no map
        /// config.
        /// </summary>
        public UIWrapper m_mapInnerContainer;
        public UISpriteWrapper m_fengSP;

        /// <summary>
        /// Debug marker placed at the UI centre (0,0). Hidden in onInitWrapper.
        /// </summary>
        public UISpriteWrapper m_UIZeroSP;
        /// <summary>
        /// Debug marker placed at the UI position of the world origin. Hidden in onInitWrapper.
        /// </summary>
        public UISpriteWrapper m_uiToMapSP;
        /// <summary>
        /// Holds the map picture. Its x/y move opposite to the player so the map scrolls under the
        /// panel.
        /// </summary>
        public UIHookWrapper m_MapHookSP;
        /// <summary>
        /// Visible clip area. Half its width and height set the scroll borders and the player
        /// marker's clamp.
        /// </summary>
        public UIPanel m_mapPanel;
        public UIWrapper m_playerContainer;

        /// <summary>
        /// Hidden template cloned into m_playerContainer for every other-player marker.
        /// </summary>
        public MapPlayerWrapper m_spTemplate;
        /// <summary>
        /// Marker pool. Only the first m_totlePlayerNum entries are in use since the last reset.
        /// </summary>
        protected List<MapPlayerWrapper> m_playerSPList;

        /// <summary>
        /// Local player's marker. It stays at (0,0) unless the map has hit a border.
        /// </summary>
        public MapPlayerWrapper m_myPlayer;

        public UIWrapper m_npcContainer;

        public MapNpcWrapper m_npcTemplate;

        protected List<MapNpcWrapper> m_npcSPList;

        /// <summary>
        /// Magic box markers. The list can be longer than the current map needs after visiting a
        /// bigger map.
        /// </summary>
        protected List<MapNpcWrapper> m_magicBoxList;

        /// <summary>
        /// Number of leading entries in m_magicBoxList set up for the current map. Used by
        /// setMagicBoxListState.
        /// </summary>
        private int m_magicBoxCount;

        /// <summary>
        /// Map config of the current scene, or null when the scene has none.
        /// </summary>
        private MapConfigData m_mapConfig;

        /// <summary>
        /// UI position of world coordinate (0,0), set by setMapData and added in transferPostion.
        /// </summary>
        private Vector2 m_uiToMapZeroVec2;
        /// <summary>
        /// World units per UI pixel along x. For example, a 2048-wide scene on a 512-wide image
        /// gives 4.
        /// </summary>
        private float m_xRate;

        /// <summary>
        /// World units per UI pixel along the world z axis, which maps to UI y.
        /// </summary>
        private float m_yRate;
        /// <summary>
        /// Next free slot index in m_playerSPList. Increased by addOnePlayer and set back to 0 by
        /// reset.
        /// </summary>
        private int m_totlePlayerNum;

        public UIWrapper m_seaContainer;
        public UIWrapper m_cityContainer;
        public UIWrapper m_btnPotionCon;
        public LayoutWrapper m_btnLayoutWrapper;
        public List<NavigationAdvSubButton> m_btnList;
        public NavigationAdvButton m_btnSwitch;
        public UIWrapper m_outCon;
        public NavigationButton m_btnCity;
        public NavigationButton m_btnSea;
        /// <summary>
        /// Width at the left of the switch's extension that holds no sub-button. It is added in
        /// relayout and subtracted in onSwitchExtendProgress.
        /// </summary>
        public int m_bgLeftOffsetWidth;

        /// <summary>
        /// Position of m_btnPotionCon in every scene type except 4.
        /// </summary>
        public Vector2 normalBtnOffest = new Vector2(0, 0);
        /// <summary>
        /// Position of m_btnPotionCon when the scene type is 4, where the map container is shown.
        /// </summary>
        public Vector2 seaBtnOffest = new Vector2(-120, 0);
        /// <summary>
        /// Width of one sub-button. onInitWrapper copies it from the layout's cell height.
        /// </summary>
        protected int m_oneBtnWidht;
        /// <summary>
        /// Gap between sub-buttons. onInitWrapper overwrites the initial 5 with the layout's gap
        /// width.
        /// </summary>
        protected int m_oneBtnGap = 5;
        public UISpriteWrapper m_btnActTaskDoingSp;
        public UISpriteWrapper m_noticeSP;
        public UISpriteWrapper m_firstPaySP;
        public UISpriteWrapper m_7DaySP;
        public UISpriteWrapper m_signSP;
        public UISpriteWrapper m_actNoticeSP;
        public UISpriteWrapper m_btnShopBuySp;
        /// <summary>
        /// Set by setRiskState. True only while the configured activity has time left.
        /// </summary>
        public bool m_showRisk;
        public UILabelWrapper m_riskCDTxt;
        public UISpriteWrapper m_riskNoticeSp;

        private Dictionary<int, BaseConfigData> m_aliveDic;
        /// <summary>
        /// Constant config 43/128, loaded lazily by setRiskState and then cached.
        /// </summary>
        private ConstConfigData m_configConst;
        [HideInInspector]
        public int m_riskActID;

        /// <summary>
        /// Visible sub-buttons in reverse m_btnList order. relayout rebuilds it, and
        /// onSwitchExtendProgress and setBtnState read it.
        /// </summary>
        List<NavigationAdvSubButton> m_shownBtnList = new List<NavigationAdvSubButton>();
        /// <summary>
        /// Releases every wrapper and list through UIWrapperHelper with the same destroy flag, then
        /// nulls each field. m_mapConfig is only nulled because it is config data, not a scene
        /// object.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_riskNoticeSp, false, destroy);
            m_riskNoticeSp = null;

            UIWrapperHelper.instance.dispose(m_riskCDTxt, false, destroy);
            m_riskCDTxt = null;

            UIWrapperHelper.instance.dispose(m_playerSPList, false, destroy);
            m_playerSPList = null;

            UIWrapperHelper.instance.dispose(m_npcSPList, false, destroy);
            m_npcSPList = null;

            UIWrapperHelper.instance.dispose(m_magicBoxList, false, destroy);
            m_magicBoxList = null;

            UIWrapperHelper.instance.dispose(m_riskCDTxt, false, destroy);
            m_riskCDTxt = null;

            UIWrapperHelper.instance.dispose(m_mapContainer, false, destroy);
            m_mapContainer = null;

            UIWrapperHelper.instance.dispose(m_btnMap, false, destroy);
            m_btnMap = null;

            UIWrapperHelper.instance.dispose(m_UIZeroSP, false, destroy);
            m_UIZeroSP = null;

            UIWrapperHelper.instance.dispose(m_uiToMapSP, false, destroy);
            m_uiToMapSP = null;

            UIWrapperHelper.instance.dispose(m_MapHookSP, false, destroy);
            m_MapHookSP = null;

            UIWrapperHelper.instance.dispose(m_playerContainer, false, destroy);
            m_playerContainer = null;

            UIWrapperHelper.instance.dispose(m_spTemplate, false, destroy);
            m_spTemplate = null;

            UIWrapperHelper.instance.dispose(m_myPlayer, false, destroy);
            m_myPlayer = null;

            UIWrapperHelper.instance.dispose(m_npcContainer, false, destroy);
            m_npcContainer = null;

            UIWrapperHelper.instance.dispose(m_npcTemplate, false, destroy);
            m_npcTemplate = null;

            UIWrapperHelper.instance.dispose(m_btnActTaskDoingSp, false, destroy);
            m_btnActTaskDoingSp = null;
            UIWrapperHelper.instance.dispose(m_noticeSP, false, destroy);
            m_noticeSP = null;
            UIWrapperHelper.instance.dispose(m_firstPaySP, false, destroy);
            m_firstPaySP = null;
            UIWrapperHelper.instance.dispose(m_7DaySP, false, destroy);
            m_7DaySP = null;
            UIWrapperHelper.instance.dispose(m_signSP, false, destroy);
            m_signSP = null;
            UIWrapperHelper.instance.dispose(m_fengSP, false, destroy);
            m_fengSP = null;
            UIWrapperHelper.instance.dispose(m_mapInnerContainer, false, destroy);
            m_mapInnerContainer = null;
            UIWrapperHelper.instance.dispose(m_mapPanel, false, destroy);
            m_mapPanel = null;
            UIWrapperHelper.instance.dispose(m_btnPotionCon, false, destroy);
            m_btnPotionCon = null;
            UIWrapperHelper.instance.dispose(m_btnLayoutWrapper, false, destroy);
            m_btnLayoutWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnList, false, destroy);
            m_btnList = null;
            UIWrapperHelper.instance.dispose(m_btnSwitch, false, destroy);
            m_btnSwitch = null;
            UIWrapperHelper.instance.dispose(m_btnCity, false, destroy);
            m_btnCity = null;
            UIWrapperHelper.instance.dispose(m_btnSea, false, destroy);
            m_btnSea = null;
            UIWrapperHelper.instance.dispose(m_outCon, false, destroy);
            m_outCon = null;
            UIWrapperHelper.instance.dispose(m_actNoticeSP, false, destroy);
            m_actNoticeSP = null;
            UIWrapperHelper.instance.dispose(m_btnShopBuySp, false, destroy);
            m_btnShopBuySp = null;
            UIWrapperHelper.instance.dispose(m_shownBtnList, false, destroy);
            m_shownBtnList = null;
            UIWrapperHelper.instance.dispose(m_seaContainer, false, destroy);
            m_seaContainer = null;
            UIWrapperHelper.instance.dispose(m_cityContainer, false, destroy);
            m_cityContainer = null;
            m_mapConfig = null; 
        }

        /// <summary>
        /// Sets up the window before first use. The marker lists have to exist before setMapData or
        /// addOnePlayer fills them.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_playerSPList = new List<MapPlayerWrapper>();
            m_npcSPList = new List<MapNpcWrapper>();
            m_magicBoxList = new List<MapNpcWrapper>();

            // Templates are only cloned, never shown, so hide them here.
            m_spTemplate.hide();
            m_npcTemplate.hide();

            m_uiToMapZeroVec2 = new Vector2();

            m_btnCity.addListener(this);
            m_btnSea.addListener(this);
            m_UIZeroSP.hide();
            m_uiToMapSP.hide();

            // The local marker starts at world (0,0) until updateMyPlayerMapPostion moves it.
            m_myPlayer.initPlayer(GameCommonInfo.MY_UID, 0, 0);

            // The layout's cell height is used as the button width.
            m_oneBtnWidht = m_btnLayoutWrapper.m_orginCellHeight;
            m_oneBtnGap = (int)m_btnLayoutWrapper.m_gapWidth;
            // Registers each sub-button as a child of the switch. Keys containing "path" get a
            // numeric parameter.
            for (int i = 0, max = m_btnList.Count; i < max; i++)
            {
                m_btnSwitch.addChildButton(m_btnList[i]);
                if (m_btnList[i].buttonKey.Contains("path"))
                {
                    // Cuts off the first four characters, so "path3" gives "3" and the parameter
                    // 3. Any other prefix or suffix makes int.Parse throw FormatException.
                    string skillIndx = m_btnList[i].buttonKey.Substring("path".Length);
                    int pathId = int.Parse(skillIndx);
                    m_btnList[i].setParam(pathId);
                }
            }
            // The switch reports its current extension width here while it animates open or
            // closed.
            m_btnSwitch.onExtendProgress = onSwitchExtendProgress;
            m_aliveDic = new Dictionary<int, BaseConfigData>();
            m_aliveDic = ConfigDataManagerCenter.getInstance().getDataArray(156);
        }


        /// <summary>
        /// Shows the activity-task dot and returns true when system 12 is open and a grow-fund
        /// level award, an alive award or a finished achievement is available. When it returns true
        /// it also fires guide trigger 800.
        /// </summary>
        public bool setAliveState()
        {
            bool result = false;
            bool acjv = AppCC.instance.myPlayerController.isSysOpen(12); //成就
            bool hasAliveopen =
                          AppCC.instance.myPlayerController.isSysOpen(137);
            bool growfund_gain = false;
            // hasAliveAward is only queried when system 137 is open. Otherwise that input stays
            // false.
            if (hasAliveopen)
            {
                growfund_gain = AppCC.instance.uiController.hasAliveAward();
            }


            // Hidden first so a dot from an earlier call is cleared when nothing qualifies now.
            m_btnActTaskDoingSp.hide();
            bool growfund_level_award = AppCC.instance.uiController.canGrowFundGain();
            bool hasAchieveFinish = AppCC.instance.uiController.hasFinishAchieve();
            if (acjv)
            {
                if (growfund_level_award || growfund_gain
                    || hasAchieveFinish)
                {
                    result = true;
                    m_btnActTaskDoingSp.show();
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryTriggerGuide(800, GuideTriggerConfigData.TRIGGER_VALUE_OP_SYS_ACTIVITY_REACH);
                }
            }
            return result;
        }

        /// <summary>
        /// Shows the sign-in dot and returns true when today is unsigned or a cumulative sign-in
        /// reward is reachable but unclaimed. Returns false with the dot hidden when system 22 is
        /// closed or there is no sign data.
        /// </summary>
        public bool setSignState()
        {
            m_signSP.hide();
            bool isShowSign = AppCC.instance.myPlayerController.isSysOpen(22);
            if (isShowSign == false)
            {
                return false;
            }
            bool shouldShowRedPoint = false;
            SignConfigData listConfig = CDMC.instance.getData(207, 1) as SignConfigData;
            MessageSignInDataNoti signData = AppCC.instance.friendController.getSignInfo();
            if (signData == null)
            {
                return false;
            }
            int todayIndex = signData.curday;
            bool isChecked = AppCC.instance.friendController.isDaySign(todayIndex);
            if (!isChecked)
            {
                shouldShowRedPoint = true;
            }

            bool isShowAward = false;
            int currentNumShow = signData.signedid.Count;
            // Each entry's m_key is the number of signed days a reward needs. Example: 5 days
            // signed and rewards at 3 and 7 with 3 already in award_list: 3 is skipped, 7 exceeds
            // 5, so no award dot. If 3 is unclaimed, 5 >= 3 turns the dot on.
            List<KeyValueVO> signDropAward = listConfig.getRisitList();
            foreach (KeyValueVO staticInfo in signDropAward)
            {
                bool hasGotAwardAhead = signData.award_list.Contains(staticInfo.m_key);
                if (hasGotAwardAhead == true)
                {
                    continue;
                }
                if (signData.signedid.Count >= staticInfo.m_key)
                {
                    isShowAward = true;
                    break;
                }
            }
            if (isShowAward == true)
            {
                shouldShowRedPoint = true;
            }

            if (shouldShowRedPoint)
            {
                m_signSP.show();
            }
            return shouldShowRedPoint;

        }
        /// <summary>
        /// Shows the risk dot while attempts remain. When system 114 is closed, the sprite is left
        /// as it was.
        /// </summary>
        public void setRiskLimit()
        {
            bool isShowRisk =
             AppCC.instance.myPlayerController.isSysOpen(114);
            if (!isShowRisk)
            {
                return;
            }
            LimitInfo lfSingle = AppCC.instance.myPlayerController.getDayLimitInfo(29);
            LimitInfo lfDouble = AppCC.instance.myPlayerController.getDayLimitInfo(30);
            // Remaining count = done double attempts + (single total - single done). Example:
            // single total 3, single done 1, double done 2 gives 4, so the dot is shown.
            int couldGainCount = lfDouble.doneCount + lfSingle.totleCount - lfSingle.doneCount;
            if (couldGainCount > 0)
            {
                m_riskNoticeSp.show();
            }
            else
            {
                m_riskNoticeSp.hide();
            }
        }
        /// <summary>
        /// Refreshes the risk countdown text and m_showRisk from the activity whose id is the first
        /// value of constant config 43/128.
        /// </summary>
        public void setRiskState()
        {

            // Cleared first so every early return leaves it false.
            m_showRisk = false;
            bool isShowRisk =
              AppCC.instance.myPlayerController.isSysOpen(114);
            if (!isShowRisk)
            {
                return;
            }
            // Loaded only once. The second check covers a failed lookup, which is retried on the
            // next call.
            if (m_configConst == null)
            {
                m_configConst = CDMC.instance.getData(43, 128) as ConstConfigData;
            }
            if (m_configConst == null)
            {
                return;
            }

            int invenstID = m_configConst.getFirstIntValue();
            m_riskActID = invenstID;
            ActivityInfo activityinfo = AppCC.instance.mailController.getGMActivity(invenstID);
            if (activityinfo != null && activityinfo.lefttime > 0)
            {
                m_showRisk = true;
                string showStrCD = GameFunction.getCountDownStr(activityinfo.lefttime, false);
                m_riskCDTxt.text = showStrCD;
            }
            // No activity or no time left clears the countdown text.
            if (activityinfo == null || activityinfo.lefttime <= 0)
            {
                m_riskCDTxt.text = string.Empty;
            }
        }



        /// <summary>
        /// Sets the seven-day login sprite and returns whether any day's award is claimable, with
        /// the result gated by system 175.
        /// </summary>
        public bool set7DayState()
        {
            // Parameter 1 is the default. It becomes 0 below only when every day is already taken
            // and a "7day" button exists.
            m_7DaySP.setParam(1);
            bool haveRedPoint = false;
            bool everyGained = false;
            bool allGained = true;
            Dictionary<int, BaseConfigData> map = ConfigDataManagerCenter.getInstance().getDataArray(210);
            // Looks up keys 1..Count, so table 210 must use consecutive ids from 1. A gap throws
            // KeyNotFoundException.
            for (int i = 0; i < map.Count; i++)
            {
                int currentDay = i + 1;
                LoginAwardConfigData info = map[currentDay] as LoginAwardConfigData;
                int state = AppCC.instance.mailController.getLoginStaate(info.getId());
                // State 1 means at least one day can be claimed, which shows the sprite. Any state
                // other than 2 means not every day is taken.
                if (state == 1)
                {
                    everyGained = true;
                }
                if (state != 2)
                {
                    allGained = false;
                }

            }
            if (everyGained)
            {
                m_7DaySP.show();
            }
            else
            {
                m_7DaySP.hide();
            }
            if (allGained == true)
            {
                int maxBtnCount = m_btnList.Count;
                NavigationAdvSubButton advBtn = null;
                for (int i = 0; i < maxBtnCount; i++)
                {
                    advBtn = m_btnList[i];
                    if (advBtn.buttonKey.Equals("7day"))
                    {
                        m_7DaySP.setParam(0);
                        haveRedPoint = true;
                        break;
                    }
                }
            }

            // The sprite has already been updated above. Only the return value depends on system
            // 175.
            bool isShow7Day = AppCC.instance.myPlayerController.isSysOpen(175);
            if (!isShow7Day)
            {
                return false;
            }
            return everyGained;
        }

        /// <summary>
        /// Always hides the shop sprite and returns false, so it never adds to the summary dot.
        /// </summary>
        public bool setDiamonShopState()
        {
            m_btnShopBuySp.hide();

            return false;
        }


        /// <summary>
        /// Shows the activity dot and returns true when system 162 is open and a recharge-activity
        /// award can be taken.
        /// </summary>
        public bool judegeHasActNotice()
        {
            bool isShowAct =
                  AppCC.instance.myPlayerController.isSysOpen(162);
            if (!isShowAct)
            {
                m_actNoticeSP.hide();
                return false;
            }
            bool activityNotice = AppCC.instance.uiController.canRechargeActGainAward();
            if (activityNotice)
            {
                m_actNoticeSP.show();
            }
            else
            {
                m_actNoticeSP.hide();
            }
            return activityNotice;
        }
        /// <summary>
        /// Sets the first-pay sprite from mails of config 204/1's mail type, one per drop entry,
        /// with day numbers starting at 1.
        /// </summary>
        public bool setFirstPayState()
        {
            m_firstPaySP.setParam(1);
            bool haveRedPoint = false;
            bool getSomeOne = false;
            bool allGained = true;
            FirstPayConfigData config = CDMC.instance.getData(204, 1) as FirstPayConfigData;
            for (int i = 0; i < config.getDropList().Count; i++)
            {
                int currentDay = i + 1;
                // Any existing mail for a day shows the sprite. Any unread one clears allGained.
                ClientMailInfo mailInfo = AppCC.instance.mailController.getActMailBy(config.getMailType(), currentDay);
                bool hasMailNow = mailInfo != null;
                if (hasMailNow)
                {
                    getSomeOne = true;
                }
                bool state = AppCC.instance.mailController.isActMailRead(config.getMailType(), currentDay);

                if (state == false)
                {
                    allGained = false;
                }
            }
            if (getSomeOne)
            {
                m_firstPaySP.show();
            }
            else
            {
                m_firstPaySP.hide();
            }
            // With every day read, parameter 0 is set on the sprite when a "firstpay" button
            // exists.
            if (allGained == true)
            {
                int maxBtnCount = m_btnList.Count;
                NavigationAdvSubButton advBtn = null;
                for (int i = 0; i < maxBtnCount; i++)
                {
                    advBtn = m_btnList[i];
                    if (advBtn.buttonKey.Equals("firstpay"))
                    {
                        m_firstPaySP.setParam(0);
                        haveRedPoint = true;
                        break;
                    }
                }
            }

            // Only the return value is gated by system 167. The sprite has already been set above.
            bool isShow7Day = AppCC.instance.myPlayerController.isSysOpen(167);
            if (!isShow7Day)
            {
                return false;
            }
            return getSomeOne;

        }
        /// <summary>
        /// Runs every notice check and shows the summary dot when any of them returns true and
        /// m_btnSwitch is not selected.
        /// </summary>
        public void judgeCloseCanDoState()
        {
            // Each call is made into a local first so every sprite is refreshed. A
            // short-circuiting || would skip the later checks.
            bool hasShopState = setDiamonShopState();
            bool hasAct = judegeHasActNotice();
            bool hasDay7Gain = set7DayState();
            bool hasAlive = setAliveState();
            bool hasSign = setSignState();
            bool hasFirstPay = setFirstPayState();
            if (hasDay7Gain || hasAlive || hasSign || hasFirstPay || hasAct || hasShopState)
            {
                bool hasOpen = !(m_btnSwitch.isSelected);
                if (hasOpen)
                {
                    m_noticeSP.show();
                }
                else
                {
                    m_noticeSP.hide();
                }
            }
            else
            {
                m_noticeSP.hide();
            }
        }
        /// <summary>
        /// The city button always asks to go to the current main city or sea. The sea button goes
        /// back to the previous scene from scene type 11, and otherwise sends the same request as
        /// the city button.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnCity))
            {
                ApplicationFacade.getInstance().SendNotification("GOTO_CURRENT_MAIN_CITY_OR_SEA");
            }
            else if (wrapper.Equals(m_btnSea))
            {
                int currentSceneType = AppCC.instance.terrainApplicationController().getCurrentSceneType();
                if (currentSceneType == 11)
                {
                    ApplicationFacade.getInstance().SendNotification("GO_BACK_LAST_SCENE", true);
                }
                else
                {
                    ApplicationFacade.getInstance().SendNotification("GOTO_CURRENT_MAIN_CITY_OR_SEA");

                }
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        /// <summary>
        /// Animation callback. It shows as many sub-buttons as fit in the current extension width
        /// and hides the rest.
        /// </summary>
        protected void onSwitchExtendProgress(float vw)
        {
            vw = vw - m_bgLeftOffsetWidth;
            // Buttons that fit = floor((width + gap) / (button + gap)). Example: width 190, button
            // 60, gap 5 gives 195 / 65 = 3.
            int maxShowNormalCount = (int)((vw + m_oneBtnGap) / (m_oneBtnWidht + m_oneBtnGap));
            for (int i = m_shownBtnList.Count, j = 0; j < i; j++)
            {
                // Shows the last maxShowNormalCount entries of m_shownBtnList. Because that list
                // is reversed, these are the earliest visible buttons in m_btnList order.
                if ((i - 1 - j) < maxShowNormalCount)
                {
                    m_shownBtnList[j].playShow();
                    continue;
                }
                m_shownBtnList[j].playHide();
            }
            // The summary dot depends on m_btnSwitch.isSelected, so it is rechecked on every
            // progress step.
            judgeCloseCanDoState();
        }

        /// <summary>
        /// Rebuilds m_shownBtnList from the visible buttons and sets the switch's extension to fit
        /// them. Call it after button visibility changes and before setBtnState.
        /// </summary>
        public void relayout()
        {
            m_shownBtnList.Clear();
            int maxShowCount = 0;
            int maxBtnCount = m_btnList.Count;
            for (int i = maxBtnCount - 1; i >= 0; i--)
            {
                if (m_btnList[i].visible)
                {
                    maxShowCount++;
                    m_shownBtnList.Add(m_btnList[i]);
                }
            }

            // Length = n * width + (n - 1) * gap. Example: 4 buttons of 60 with gap 5 gives 240 +
            // 15 = 255, plus m_bgLeftOffsetWidth. With no visible button only the offset remains.
            int totalLen = maxShowCount * m_oneBtnWidht;
            int normalShownGap = 0;
            if (maxShowCount > 0)
            {
                normalShownGap = (maxShowCount - 1) * m_oneBtnGap;
                totalLen = totalLen + normalShownGap;
            }
            m_btnSwitch.setExtendLength(m_bgLeftOffsetWidth + totalLen);

            m_btnLayoutWrapper.relayoutByGapWidth(m_oneBtnGap, UIWidget.Pivot.TopRight);
        }



        /// <summary>
        /// Shows the user wrapper of the button with systemId 174 when any listed activity is in
        /// state 1 or 2. When system 174 is closed it returns and changes nothing.
        /// </summary>
        public void setActState()
        {
            bool isShowAct = AppCC.instance.myPlayerController.isSysOpen(174);
            if (!isShowAct)
            {
                return;
            }

            bool showactProt = false;
            Dictionary<int, BaseConfigData> activityTable = CDMC.instance.getDataArray(187);
            foreach (ActivityConfigData configdata in activityTable.Values)
            {
                if (configdata.showInList() == false)
                {
                    continue;
                }
                ClientActivityInfo info = AppCC.instance.mailController.getActivity(configdata.getId());
                // An activity with no client info counts as state 0 and does not show the wrapper.
                int state = 0;
                if (info != null)
                {
                    state = info.state;
                }
                if (state == 1 || state == 2)
                {
                    showactProt = true;
                    break;
                }
            }
            NavigationAdvSubButton hasActView = null;
            foreach (NavigationAdvSubButton advSubBtn in m_btnList)
            {
                int btnSysID = advSubBtn.systemId;
                if (btnSysID == 174)//activity
                {
                    hasActView = advSubBtn;
                    break;
                }
            }
            if (hasActView != null)
            {
                if (showactProt)
                {
                    hasActView.m_userWrapper.show();
                }
                else
                {
                    hasActView.m_userWrapper.hide();
                }
            }
        }
        /// <summary>
        /// Hides every container and scene button, then shows the ones for the current scene type.
        /// Type 4 gets the sea button, the map and a shifted button container. Every other type
        /// gets the city button, and type 1 also gets the sea container.
        /// </summary>
        public void setBtnState()
        {

            int curSeceneType = AppCC.instance.terrainApplicationController().getCurrentSceneType();
            m_mapContainer.hide();
            m_seaContainer.hide();
            m_cityContainer.hide();
            m_btnSea.hide();
            m_btnCity.hide();
            if (curSeceneType == 4)
            {
                m_btnSea.show();
            }
            else
            {
                m_btnCity.show();
            }
            bool couldShowReturnSea = AppCC.instance.myPlayerController.isSysOpen(m_btnCity.systemId);
            if (couldShowReturnSea)
            {
                m_outCon.show();
            }
            else
            {
                m_outCon.hide();
            }
            // Read from m_shownBtnList, so it reflects the most recent relayout.
            int maxSubBtnShowShowCount = m_shownBtnList.Count;
            if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(136))//是否出现过引导系统
            {
                m_cityContainer.show();
            }
            m_btnPotionCon.x = normalBtnOffest.x;
            m_btnPotionCon.y = normalBtnOffest.y;
            // In scene type 1, the city container appears when system 136 is open or at least one
            // sub-button is visible.
            if (curSeceneType == 1)
            {
                m_seaContainer.show();
                if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(136) ||
                    maxSubBtnShowShowCount > 0)
                {
                    m_cityContainer.show();
                }
            }
            else if (curSeceneType == 4)
            {
                m_mapContainer.show();

                m_btnPotionCon.x = seaBtnOffest.x;
                m_btnPotionCon.y = seaBtnOffest.y;
            }
        }
        /// <summary>
        /// Loads the map config for a scene and computes the world-to-UI transform. It then places
        /// NPC and magic box markers and sets the scroll borders. Those three steps need the rates
        /// and origin set here. With no config, the image is hidden and the earlier transform and
        /// markers are kept.
        /// </summary>
        public void setMapData(int sceneResID)
        {
            m_mapConfig = ConfigDataManagerCenter.getInstance().getData(85, sceneResID) as MapConfigData;
            if (m_mapConfig == null)
            {
                m_mapInnerContainer.hide();
                m_fengSP.show();
                return;
            }
            m_mapInnerContainer.show();
            m_fengSP.hide();
            string path = ResourcePath.getUIMapPath(sceneResID);
            m_MapHookSP.setHookData(path, sceneResID.ToString(), 1);
            float picWidth = m_mapConfig.getSceneWidth();
            float picHeight = m_mapConfig.getSceneHeight();
            // Rate = world size / UI image size. It is used as a divisor in transferPostion.
            m_xRate = picWidth / m_mapConfig.getUIWidht();
            m_yRate = picHeight / m_mapConfig.getUIHeight();
            // World position of the image's top-left corner, converted to UI pixels.
            float offsetX = m_mapConfig.getTopLeft().x / m_xRate;
            float offsetY = m_mapConfig.getTopLeft().y / m_yRate;
            //不是由于 panel 左下角和picture 左下角没有对齐  
            //而是由于 图片的坐标系头部问题 图片一般是左上角为坐标原点X向右正方向 Y向下正方向
            //unity的UI坐标问题 UI的坐标是一个空间的概念 在空间里坐标原点是中心点 so
            m_UIZeroSP.x = 0;
            m_UIZeroSP.y = 0;
            // With the UI origin at the image centre, the left edge is at -width/2 and the top
            // edge at +height/2.
            float uiZeroLeftRelPix = -m_mapConfig.getUIWidht() / 2.0f;
            float uiZeroTopRelPix = m_mapConfig.getUIHeight() / 2.0f;



            // Example: a 512x256 image, topLeft (400,200) and both rates 4 give an offset of
            // (100,50) and an origin of (-256-100, 128-50) = (-356, 78).
            float uiToMapZeroLeft = uiZeroLeftRelPix - offsetX;
            float uiToMapZeroTop = uiZeroTopRelPix - offsetY;
            m_uiToMapZeroVec2.x = uiToMapZeroLeft;
            m_uiToMapZeroVec2.y = uiToMapZeroTop;
            m_uiToMapSP.x = uiToMapZeroLeft;
            m_uiToMapSP.y = uiToMapZeroTop;

            initNpcSp();
            initMagicBoxList();
            initTransData();
        }
        /// <summary>
        /// Clears the map image held by m_MapHookSP.
        /// </summary>
        public void clearMapData()
        {
            m_MapHookSP.clearHookData(true);
        }
        /// <summary>
        /// Hides the first visible marker with this charid. The slot stays counted in
        /// m_totlePlayerNum until reset, so addOnePlayer does not reuse it before then.
        /// </summary>
        public void removeOnePlayer(int charid)
        {
            foreach (MapPlayerWrapper mpw in m_playerSPList)
            {
                if (!mpw.visible)
                {
                    continue;
                }
                if (mpw.m_playerData.m_charid == charid)
                {
                    mpw.hide();
                    break;
                }
            }
        }
        /// <summary>
        /// Shows a magic box marker only when the global map flag is on and isBoxNotOpen is true
        /// for its box id. Entries past m_magicBoxCount, left from another map, are hidden.
        /// </summary>
        public void setMagicBoxListState()
        {
            bool isShow = AppCC.instance.myPlayerController.isShowMagicBoxInMap();
            int boxIndex = 0;
            foreach (MapNpcWrapper mpw in m_magicBoxList)
            {
                // Post-increment compares the zero-based index before advancing. With a count of
                // 2, indexes 0 and 1 are handled and index 2 onward is hidden.
                if (boxIndex++ >= m_magicBoxCount)
                {
                    mpw.hide();
                    continue;
                }
                // The parameter holds the magic box id stored by initMagicBoxList.
                int boxId = (int)mpw.getParam();
                bool isOpen = AppCC.instance.myPlayerController.isBoxNotOpen(boxId);
                if (!isShow || !isOpen)
                {
                    mpw.hide();
                }
                else
                {
                    mpw.show();
                }
            }
        }
        /// <summary>
        /// Recentres the local marker and the map, hides every pooled marker, and restarts the
        /// player slot counter so addOnePlayer reuses slots from index 0.
        /// </summary>
        public void reset()
        {
            m_myPlayer.moveToNewPostion(0, 0);
            m_MapHookSP.x = 0;
            m_MapHookSP.y = 0;
            m_totlePlayerNum = 0;
            foreach (MapPlayerWrapper mpw in m_playerSPList)
            {
                mpw.hide();
            }
            foreach (MapNpcWrapper mpw in m_npcSPList)
            {
                mpw.hide();
            }
            foreach (MapNpcWrapper mpw in m_magicBoxList)
            {
                mpw.hide();
            }

            List<XMLNoticeVO> hallList = XMLNoticeVO.noticeList;
        }

        /// <summary>
        /// Fills the magic box pool from the map's box list. It follows each MapNpc config through
        /// its path config to an NPC config that holds the magic box id.
        /// </summary>
        private void initMagicBoxList()
        {
            int currentMagicBoxCount = 0;
            List<int> boxNpcIdList = m_mapConfig.getBoxList();
            foreach (int boxId in boxNpcIdList)
            {
                MapNpcConfigData info = ConfigDataManagerCenter.getInstance().getData(86, boxId) as MapNpcConfigData;
                if (info == null)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.LogWarning("Can't find MapNpcConfigData with id:" + boxId);
                    }
                    continue;
                }

                // Ids whose MapNpc type is not a magic box are skipped without using a slot.
                if (info.getMapNpcType() != MapNpcConfigData.TYPE_MAGIC_BOX)
                {
                    continue;
                }
                MapNpcWrapper mnw = null;
                // Reuses the next pooled marker when one exists. Otherwise it clones the template
                // under m_npcContainer and adds the clone to the list.
                if (currentMagicBoxCount < m_magicBoxList.Count)
                {
                    mnw = m_magicBoxList[currentMagicBoxCount];
                }
                else
                {
                    mnw = UIWrapperHelper.instance.clone(m_npcTemplate.gameObject, m_npcContainer.gameObject).GetComponent<MapNpcWrapper>();
                    mnw.gameObject.SetActive(true);
                    m_magicBoxList.Add(mnw);
                }

                PathConfigData pathConfig = ConfigDataManagerCenter.getInstance().getData(103, info.getPathID()) as PathConfigData;
                // A failed path or NPC lookup leaves currentMagicBoxCount unchanged, so the next
                // box reuses this slot.
                if (pathConfig == null)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.LogWarning("Can't find PathConfigData with id:" + info.getPathID());
                    }
                    continue;
                }
                NPCConfigData npcInfo = ConfigDataManagerCenter.getInstance().getData(8, pathConfig.getParam1()) as NPCConfigData;
                if (npcInfo == null)
                {
                    if (DebugInfo.DEBUG)
                    {
                        Debug.LogWarning("Can't find NPCConfigData with id:" + pathConfig.getParam1());
                    }
                    continue;
                }
                mnw.setParam(npcInfo.getMagicBoxID());
                // Stays hidden here. setMagicBoxListState decides its visibility later.
                mnw.hide();
                mnw.initNpc(boxId);
                float x = mnw.getRealPosX();
                float y = mnw.getRealPosY();
                transferPostion(ref x, ref y);
                mnw.moveToPostion(x, y);
                currentMagicBoxCount++;
            }
            // Only boxes whose three lookups all succeeded are counted.
            m_magicBoxCount = currentMagicBoxCount;
        }

        /// <summary>
        /// Places a marker for each map NPC whose config exists and is marked to show in the map.
        /// Slots are reused by index and clones are made when the pool runs short.
        /// </summary>
        private void initNpcSp()
        {
            List<int> npcIdList = m_mapConfig.getNPCList();
            int currentIndex = 0;
            foreach (int npcId in npcIdList)
            {
                MapNpcWrapper mnw = null;
                MapNpcConfigData info = ConfigDataManagerCenter.getInstance().getData(86, npcId) as MapNpcConfigData;
                // Skipped ids do not use a slot. Pool entries past the last used index keep their
                // previous state until reset hides them.
                if (info == null || info.isIconShowInMap() == false)
                {
                    continue;
                }
                if (currentIndex < m_npcSPList.Count)
                {
                    mnw = m_npcSPList[currentIndex];
                }
                else
                {
                    mnw = UIWrapperHelper.instance.clone(m_npcTemplate.gameObject, m_npcContainer.gameObject).GetComponent<MapNpcWrapper>();
                    mnw.gameObject.SetActive(true);
                    m_npcSPList.Add(mnw);
                }
                mnw.show();
                mnw.initNpc(npcId);
                float x = mnw.getRealPosX();
                float y = mnw.getRealPosY();
                transferPostion(ref x, ref y);
                mnw.moveToPostion(x, y);
                currentIndex++;
            }
        }

        /// <summary>
        /// Takes the next free slot, or clones a new one, for another player, then positions it
        /// from the world x and z. The local uid is ignored because m_myPlayer stands for it.
        /// </summary>
        public void addOnePlayer(int charid, Vector3 vec3)
        {
            if (charid == GameCommonInfo.MY_UID)
            {
                return;
            }
            MapPlayerWrapper mpw = null;
            if (m_totlePlayerNum < m_playerSPList.Count)
            {
                mpw = m_playerSPList[m_totlePlayerNum];
            }
            else
            {
                mpw = UIWrapperHelper.instance.clone(m_spTemplate.gameObject, m_playerContainer.gameObject).GetComponent<MapPlayerWrapper>();

                mpw.gameObject.SetActive(true);
                m_playerSPList.Add(mpw);
            }
            if (charid == GameCommonInfo.MY_UID)
            {
                mpw.m_iconMC.spriteName = "me";
            }
            else
            {
                mpw.m_iconMC.spriteName = "other";
            }
            mpw.m_iconMC.snap();
            mpw.show();
            // The slot count rises before positioning. Adding the same charid twice uses two
            // slots, and later updates move the first visible one.
            m_totlePlayerNum++;
            mpw.initPlayer(charid, vec3.x, vec3.z);
            // Looks the marker up by charid again and applies the same conversion used for
            // updates.
            updatePlayerMapPostion(charid, vec3);
        }

        /// <summary>
        /// Scroll limits of the map image in UI units. They are symmetric around 0 on each axis.
        /// </summary>
        float maxLeftBorderX;
        float maxRightBorderX;

        float maxTopBorderY;
        float maxBottomBorderY;
        /// <summary>
        /// Computes how far the map can move before its edge reaches the panel edge. Example: a
        /// 512-wide image in a 200-wide panel gives 256 - 100 = 156, so x stays within -156..156.
        /// An image narrower than the panel gives 0, so that axis never scrolls.
        /// </summary>
        public void initTransData()
        {
            float halfMapPanleWidth = m_mapPanel.width / 2.0f;

            maxRightBorderX = m_mapConfig.getUIWidht() / 2.0f - halfMapPanleWidth;
            if (maxRightBorderX < 0.0f)
            {
                maxRightBorderX = 0.0f;
            }

            maxLeftBorderX = -maxRightBorderX;

            float halfMapPanleHeight = m_mapPanel.height / 2.0f;

            maxTopBorderY = m_mapConfig.getUIHeight() / 2.0f - halfMapPanleHeight;
            if (maxTopBorderY < 0.0f)
            {
                maxTopBorderY = 0.0f;
            }
            maxBottomBorderY = -maxTopBorderY;
        }
        /// <summary>
        /// Moves the map so the local player stays centred. When the player nears an edge, the map
        /// stops and the marker is offset instead. No update happens for a missing scene config,
        /// scene types 2, 3 and 11, or type 1 whose city is missing or of city type 1.
        /// </summary>
        public void updateMyPlayerMapPostion(Vector3 vec3, Vector3 rotate)
        {
            int cityId = AppCC.instance.myPlayerApplicationController().getRoleData().getCurrentScene();

            SceneConfigData sf = ConfigDataManagerCenter.getInstance().getData(10, cityId) as SceneConfigData;
            if (sf == null)
            {
                return;
            }

            int sceneType = sf.getSceneType();
            if (sceneType == 1)
            {
                CityConfigData cityDF = ConfigDataManagerCenter.getInstance().getData(31, sf.getSceneValue()) as CityConfigData;
                if (cityDF == null)
                {
                    return;
                }
                if (cityDF.getCityType() == 1)
                {
                    return;
                }
            }
            if (sceneType == 11)
            {

                return;
            }
            if (sceneType == 3 || sceneType == 2)
            {

                return;
            }


            // The marker is made fully opaque again each time an update gets this far.
            m_myPlayer.localAlpha = 1;
            m_myPlayer.updateRealPos(vec3.x, vec3.z);
            m_myPlayer.transform.localEulerAngles = rotate;
            float newPosX = vec3.x;
            float newPosY = vec3.z;
            transferPostion(ref newPosX, ref newPosY);
            float panelHalfWidthR = m_mapPanel.width / 2;
            float panelHalfHeightR = m_mapPanel.height / 2;
            //unity的UI 坐标 y正朝上 x正朝右
            if (newPosX < maxLeftBorderX)
            {
                float playerXOffset = newPosX - maxLeftBorderX;
                if (playerXOffset < -panelHalfWidthR)
                {
                    playerXOffset = -panelHalfWidthR;
                }
                m_myPlayer.x = playerXOffset;

                m_MapHookSP.x = -maxLeftBorderX;
            }
            else if (newPosX > maxRightBorderX)
            {
                float playerXOffset = newPosX - maxRightBorderX;
                if (playerXOffset > panelHalfWidthR)
                {
                    playerXOffset = panelHalfWidthR;
                }
                m_myPlayer.x = playerXOffset;
                m_MapHookSP.x = -maxRightBorderX;
            }
            else
            {
                // Inside the borders the marker stays at the centre and the map is shifted by the
                // negative position.
                m_myPlayer.x = 0;

                m_MapHookSP.x = -newPosX;
            }
            if (newPosY > maxTopBorderY)
            {
                float playerYOffset = newPosY - maxTopBorderY;
                if (playerYOffset > panelHalfHeightR)
                {
                    playerYOffset = panelHalfHeightR;
                }
                m_myPlayer.y = playerYOffset;
                m_MapHookSP.y = -maxTopBorderY;
            }
            else if (newPosY < maxBottomBorderY)
            {
                float playerYOffset = newPosY - maxBottomBorderY;
                if (playerYOffset < -panelHalfHeightR)
                {
                    playerYOffset = -panelHalfHeightR;
                }
                m_myPlayer.y = playerYOffset;
                m_MapHookSP.y = -maxBottomBorderY;
            }
            else
            {
                m_myPlayer.y = 0;
                m_MapHookSP.y = -newPosY;
            }

        }
        /// <summary>
        /// Moves the first visible marker with this charid to the converted world x/z. The local
        /// uid is ignored here as well.
        /// </summary>
        public void updatePlayerMapPostion(int charid, Vector3 vec3)
        {

            if (charid == GameCommonInfo.MY_UID)
            {
                return;
            }
            foreach (MapPlayerWrapper mpw in m_playerSPList)
            {
                if (!mpw.visible)
                {
                    continue;
                }
                if (mpw.m_playerData.m_charid == charid)
                {
                    mpw.updateRealPos(vec3.x, vec3.z);
                    float newPosX = vec3.x;
                    float newPosY = vec3.z;
                    transferPostion(ref newPosX, ref newPosY);
                    mpw.moveToNewPostion(newPosX, newPosY);
                    break;
                }
            }
        }
        /// <summary>
        /// Converts world (x, z) in place: divides by the rates, then adds the UI origin. The sign
        /// of y is kept, so larger world z goes up in the UI. This depends on setMapData having set
        /// non-zero rates.
        /// </summary>
        private void transferPostion(ref float x, ref float y)
        {
            float newPosX = x / m_xRate;
            float newPosY = y / m_yRate;
            x = m_uiToMapZeroVec2.x + newPosX;
            y = m_uiToMapZeroVec2.y + newPosY;
            //unity的UI 坐标 y正朝上 x正朝右
        }
    }
}

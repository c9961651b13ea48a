/*
 * Mediates between PureMVC notifications and a RoleHeadView component taken from the loaded
 * "RoleHeadPF" prefab. Incoming notifications turn into view refresh calls or into follow-up
 * notifications. Most refreshes are dropped while the window is hidden, because showing the window
 * runs initData, which repeats nearly all of them and also requests magic-shop and weapon-draw
 * data when those systems are open. The purchase handlers check daily limits and price tiers, then
 * raise OPEN_BUY_ATTRI with a value-type id. Clicks on the view's buttons open other windows.
 * m_view must be set by doInitUIs before any of this runs, and it is cleared on destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2.character;
using com.bridano.v2.enm;
using com.bridano.v2;
using System;

namespace CyviDor
{
    /// <summary>
    /// Acts as a navigation window mediator. It also listens for prompt answers and button clicks,
    /// and it registers itself on the view's buttons in addEvent.
    /// </summary>
    public class RoleHeadMediator : BaseNavigationApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Set in doInitUIs and nulled in doDestroyWindowInner. Every view update goes through it,
        /// but only onNewSystemOpen checks it for null.
        /// </summary>
        private RoleHeadView m_view;

        /// <summary>
        /// Passes the mediator name, the prefab name, a top-left pivot and fixed layout numbers to
        /// the base class. The base class builds the window from these values.
        /// </summary>
        public RoleHeadMediator()
            : base(WindowMediatorNameDefine.ROLE_HEAD_MEDIATOR, "RoleHeadPF", UIWidget.Pivot.TopLeft, 57, 2, -10, false, false)
        {
        }

        /// <summary>
        /// Unity's GetComponent returns null if the prefab root has no RoleHeadView. In that case
        /// every later m_view call in this class fails.
        /// </summary>
        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<RoleHeadView>();
        }

        /// <summary>
        /// Each name added here is one this mediator subscribes to. A name has to be listed here
        /// for its branch in handleNotificationInner to be reached.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.HOST_ATTRI_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.TASK_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.REMOVE_TASK_NEW_NOTICE);
            listInnerNotifies.Add(ApplicationNotificationCenter.ROLE_BUFF_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.ROLE_BUFF_DELETE_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.FLASK_BUFF_ICON);
            listInnerNotifies.Add(ApplicationNotificationCenter.POP_SYSTEM_ICON);
            listInnerNotifies.Add(ApplicationNotificationCenter.GANG_BUSINESS_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.NEW_SYS_OPEN_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.MY_GANG_DESTORY_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.ITEM_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_BUY_ENERGY);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_GET_COIN);
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_BUY_AOYI);
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_BUY_MAGIC);
            listInnerNotifies.Add(ApplicationNotificationCenter.BAG_MEDIATOR_HIDE);
            listInnerNotifies.Add(ApplicationNotificationCenter.PLAYER_LANDING_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.PLAYER_UNLANDING_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.HONG_BAO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.END_CD_COUNT_DONW);
            listInnerNotifies.Add(ApplicationNotificationCenter.CD_COUNT_DONW);
            listInnerNotifies.Add(ApplicationNotificationCenter.LA_BA_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.DISCONNEST_ONLINE_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.WEAPON_DRAW_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.DAY_LIMIT_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.BAG_MEDIATOR_HIDE);
            listInnerNotifies.Add(ApplicationNotificationCenter.AWARD_ENTERY_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.GAIN_AWARD_ENTERY_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.WINE_ATTR_CHANGE_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.MAGIC_BOX_LIST_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_MAGIC_BOX_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.AUTO_DO_MAIN_TASK);
            listInnerNotifies.Add(ApplicationNotificationCenter.VIP_LEVEL_UP);
            listInnerNotifies.Add(ApplicationNotificationCenter.PAY_LIMIT_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.BUY_MG_SHOP_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.MAGIC_USE_TIMES_NOTI);
        }

        /// <summary>
        /// The chain stops at the first name that matches. Branches that only refresh the view
        /// return early when the window is hidden. This is safe for those covered by initData,
        /// which re-runs setTaskState, judgeAwardVip, updateEnergyCD and the other refresh calls on
        /// show. Disconnect, auto-task, system-icon popups and the buy requests run even while the
        /// window is hidden.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            // On disconnect, team and red-packet state are cleared first. HONG_BAO_NOTI then tells
            // listeners that the red-packet list changed.
            if (notification.Name.Equals(ApplicationNotificationCenter.DISCONNEST_ONLINE_NOTI))
            {
                AppCC.instance.teamController.destoryMyTeam();
                AppCC.instance.friendController.removeAllHongBao();
                SendNotification(ApplicationNotificationCenter.HONG_BAO_NOTI);

            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.TASK_INFO_NOTI) || notification.Name.Equals(ApplicationNotificationCenter.REMOVE_TASK_NEW_NOTICE))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.setTaskState();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.VIP_LEVEL_UP) || notification.Name.Equals(ApplicationNotificationCenter.PAY_LIMIT_NOTI) || notification.Name.Equals(ApplicationNotificationCenter.BUY_MG_SHOP_END))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.judgeAwardVip();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.AWARD_ENTERY_INFO_NOTI) || notification.Name.Equals(ApplicationNotificationCenter.GAIN_AWARD_ENTERY_END))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.setAwardEnergyState();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.MAGIC_BOX_LIST_NOTI) || notification.Name.Equals(ApplicationNotificationCenter.OPEN_MAGIC_BOX_END))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.setMgBoxState();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.BAG_MEDIATOR_HIDE))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.tryPlayGetBuffAnimation();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.AUTO_DO_MAIN_TASK))
            {
                // Called statically, so it does not depend on m_view or on the window being
                // visible.
                RoleHeadView.autoTask();
            }
          
            else if (notification.Name.Equals(ApplicationNotificationCenter.CD_COUNT_DONW))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The body must be a ClientCDInfo; any other type makes this cast throw. Only cd
                // types 5, 1004 and 1005 cause a refresh here, and every other cd type is ignored.
                ClientCDInfo cdInfo = (ClientCDInfo)notification.Body;
                if (cdInfo.cdtype == 5)
                {
                    this.m_view.updateEnergyCD();
                }
                else if (cdInfo.cdtype == 1004 || cdInfo.cdtype == 1005)
                {
                    this.m_view.setDrawCDTime();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.END_CD_COUNT_DONW))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // When a countdown ends, the dispatch is wider than the per-tick branch above.
                // Type 5 goes to updateEnergyCD, type 6 does nothing, and 1004 or 1005 go to
                // setDrawCDTime. Any other type goes to judgeMagicBuyCoin; for example, cdtype 7
                // triggers judgeMagicBuyCoin.
                ClientCDInfo cdInfo2 = (ClientCDInfo)notification.Body;
                if (cdInfo2.cdtype == 5)
                {
                    this.m_view.updateEnergyCD();
                }
                else if (cdInfo2.cdtype != 6)
                {
                    if (cdInfo2.cdtype == 1004 || cdInfo2.cdtype == 1005)
                    {
                        this.m_view.setDrawCDTime();
                    }
                    else
                    {
                        this.m_view.judgeMagicBuyCoin();
                    }
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.DAY_LIMIT_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.setPetGamble();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.WEAPON_DRAW_INFO_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.setPetGamble();
            }else
            if (notification.Name.Equals(ApplicationNotificationCenter.ITEM_INFO_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.setDollState();
                this.m_view.setPetGamble();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.HOST_ATTRI_CHANGE))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.updateDetails();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ROLE_BUFF_NOTI) || notification.Name.Equals(ApplicationNotificationCenter.ROLE_BUFF_DELETE_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.updateRoleBuff();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.FLASK_BUFF_ICON))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.updateRuleBuffFlash();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.POP_SYSTEM_ICON))
            {
                // Runs whether or not the window is visible, with guideMode true. The body must be
                // a boxed int system id, or the unboxing cast throws.
                onNewSystemOpen((int)notification.Body, true);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.NEW_SYS_OPEN_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Same path as POP_SYSTEM_ICON, but only while the window is visible and with
                // guideMode false.
                onNewSystemOpen((int)notification.Body, false);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.TRY_BUY_ENERGY))
            {
                tryBuyEnerge();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_GET_COIN))
            {
                tryBuyCoin();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.TRY_BUY_AOYI))
            {
                tryBuyAoyi();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.TRY_BUY_MAGIC))
            {
                tryBuyMagic();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.WINE_ATTR_CHANGE_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.setDollState();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.MAGIC_USE_TIMES_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_view.judgeMagicBuyCoin();
            }

        }

        /// <summary>
        /// Only the Ok button matters. Its param must be a string, and only "buyenergy" leads to
        /// BUY_ENERGY_DO being sent through the facade.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {

            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string str = (string)param;
                if (str.Equals("buyenergy"))
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BUY_ENERGY_DO);
                }
            }
        }

       

        /// <summary>
        /// Daily limit 11 gives the remaining count as total minus done. For example, total 5 and
        /// done 5 gives 0, which shows prompt text 656 and stops. The price tier used is done+1,
        /// the ordinal of the next purchase: done 2 looks up tier 3. If no tier exists, the same
        /// prompt is shown. The request body is the Aoyi value-type id.
        /// </summary>
        private void tryBuyAoyi()
        {
            LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(11);
            int totleCount = limitInfo.totleCount - limitInfo.doneCount;
            if (totleCount <= 0)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(656), true, PromptDefine.AudioStyle.Common);
                return;
            }

            KeyValueVO balanceDataValue = ConfigDataManagerCenter.getBuyConsumeBy(kValueType.enmValueType_Aoyi, limitInfo.doneCount + 1);
            if (balanceDataValue == null)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(656), true, PromptDefine.AudioStyle.Common);
                return;
            }

            ConstConfigData constCofigCost = ConfigDataManagerCenter.getConstConfig(41);
            int vipGrade = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
            VipConfigData vipCofigData = ConfigDataManagerCenter.getInstance().getData(56, vipGrade) as VipConfigData;
            int oneCost = constCofigCost.getFirstIntValue();
            this.SendNotification(ApplicationNotificationCenter.OPEN_BUY_ATTRI, (int)kValueType.enmValueType_Aoyi);
        }

        private void tryBuyMagic()
        {

            // Same daily-limit check as tryBuyAoyi, using limit id 41 and message 655. The tier
            // lookup here is keyed by kValueType.enmValueType_Energy, not MAGIC, so the null check reflects the
            // energy price table.
            LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(41);
            int totleCount = limitInfo.totleCount - limitInfo.doneCount;
            if (totleCount <= 0)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(655), true, PromptDefine.AudioStyle.Common);
                return;
            }
            // Tier index is done+1, so the first purchase of the day (done 0) asks for tier 1.
            KeyValueVO balanceDataValue = ConfigDataManagerCenter.getBuyConsumeBy(kValueType.enmValueType_Energy, limitInfo.doneCount + 1);
            if (balanceDataValue == null)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(655), true, PromptDefine.AudioStyle.Common);
                return;
            }
            ConstConfigData constCofigCost = ConfigDataManagerCenter.getConstConfig(42);
            int vipGrade = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
            VipConfigData vipCofigData = ConfigDataManagerCenter.getInstance().getData(56, vipGrade) as VipConfigData;
            int oneCost = constCofigCost.getFirstIntValue();
            int maxValue = vipCofigData.getMaxMagicValue();
            Int32 magcicValue = ConsumeUtility.getMyCountBy((int)kValueType.enmValueType_MagicPoint, string.Empty);
            // The body is the MagicPoint value-type id. It differs from the Energy key used for
            // the tier lookup above.
            this.SendNotification(ApplicationNotificationCenter.OPEN_BUY_ATTRI, (int)kValueType.enmValueType_MagicPoint);
        }

        /// <summary>
        /// Coin purchases have no limit or tier check. The request is sent straight away with the
        /// Coin value-type id.
        /// </summary>
        private void tryBuyCoin()
        {
            this.SendNotification(ApplicationNotificationCenter.OPEN_BUY_ATTRI, (int)kValueType.enmValueType_Coin);
        }

        /// <summary>
        /// Unlike the Aoyi and magic paths, nothing here branches on the remaining count or on a
        /// missing tier. OPEN_BUY_ATTRI for Energy is sent every time.
        /// </summary>
        private void tryBuyEnerge()
        {
            LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(1);
            int totleCount = limitInfo.totleCount - limitInfo.doneCount;
            KeyValueVO balanceDataValue = ConfigDataManagerCenter.getBuyConsumeBy(kValueType.enmValueType_Energy, limitInfo.doneCount + 1);
            ConstConfigData constCofigCost = ConfigDataManagerCenter.getConstConfig(33);
            this.SendNotification(ApplicationNotificationCenter.OPEN_BUY_ATTRI, (int)kValueType.enmValueType_Energy);    
        }


        /// <summary>
        /// The base handler runs first. The early return covers the time before doInitUIs and after
        /// destroy. For example, systemId 153 requests weapon-draw data, refreshes the open-button
        /// state and then re-evaluates the egg button. systemId 18 requests magic-shop data with
        /// body 6.
        /// </summary>
        protected override void onNewSystemOpen(int systemId, bool guideMode)
        {
            base.onNewSystemOpen(systemId, guideMode);

            if (this.m_view == null)
            {
                return;
            }

            if (systemId == 153)
            {

                SendNotification(ApplicationNotificationCenter.GET_WEAPON_DRAW_DO);
            }
            else if (systemId == 18)
            {
                SendNotification(ApplicationNotificationCenter.GET_MG_SHOP_DO, 6);
            }
            else if (systemId == 66)
            {
                this.m_view.setTaskBtnState();
            }
            else if (systemId == 184)
            {
                this.m_view.setDollState();
            }
            // This is a separate if, not part of the chain above, so 177 is checked for every id.
            // setOpenBtnState below runs for every id that gets past the null check.
            if (systemId == 177)
            {
                this.m_view.judgeStrongOpen();
            }
            this.m_view.setOpenBtnState();
            if (systemId == 60)
            {
                this.m_view.judgeMagicBuyCoin();
            }   
			// The egg button is re-evaluated after setOpenBtnState, so its final visibility comes
			// from judegEgg.
			if (systemId == 153)
			{
				judegEgg();
			}
        }


		/// <summary>
		/// The egg button is shown only when its system is both open and allowed to show. If either
		/// check fails, the button is hidden.
		/// </summary>
		private void judegEgg(){
			int sysId = m_view.m_btnEgg.systemId;
			bool isSysOpen = AppCC.instance.myPlayerController.isSysOpen(sysId);
			bool isCanShow = AppCC.instance.myPlayerController.isSysCanShow(sysId);
			if(isSysOpen && isCanShow){
				this.m_view.m_btnEgg.show();
			}else{
				this.m_view.m_btnEgg.hide();
			}
		}
        /// <summary>
        /// Every show rebuilds the view state from the controllers, which is why notification
        /// branches can skip work while the window is hidden.
        /// </summary>
        protected override void doShowWindowInner()
        {
            initData();
        }



        /// <summary>
        /// 初始化数据
        /// </summary>
        protected void initData()
        {
            // These refresh calls cover the same view state that the visible-only notification
            // branches update, so changes missed while hidden are caught up here.
            this.m_view.setPetGamble();
			judegEgg();
            this.m_view.judgeMagicBuyCoin();
            this.m_view.judgeAwardVip();
            this.m_view.setOpenBtnState();
            this.m_view.updateDetails();
            this.m_view.updateRoleBuff();
            this.m_view.judgeStrongOpen();
            this.m_view.setTaskState();
            this.m_view.updateEnergyCD();
            this.m_view.setDollState();
            this.m_view.setMgBoxState();
            // Magic-shop data (body 6) is requested only when system 18 is open. onNewSystemOpen
            // sends the same request the moment that system opens.
            bool backOpen = AppCC.instance.myPlayerController.isSysOpen(18);
            if (backOpen)
            {
                SendNotification(ApplicationNotificationCenter.GET_MG_SHOP_DO, 6);
            }
            this.m_view.reset();
            int sceneType = AppCC.instance.terrainApplicationController().getCurrentSceneType();
         
           
            // This second read replaces the value from the line above, using the other accessor
            // for the terrain controller.
            sceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
            // Scene type 3 is the only case that hides the city container. Both landing-id
            // branches under type 4, and every other scene type, apply the same layout: city,
            // details and left containers shown.
            if (sceneType == 3)
            {
                this.m_view.m_cityContainer.hide();
                this.m_view.m_detailsContainer.SetActive(true);
                this.m_view.m_leftContain.show();
            }
            else if (sceneType == 4)
            {
                if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() == 0)//在野外
                {
                    this.m_view.m_cityContainer.show();
                    this.m_view.m_detailsContainer.SetActive(true);
                    this.m_view.m_leftContain.show();
                }
                else//在仓里面
                {
                    this.m_view.m_cityContainer.show();
                    this.m_view.m_detailsContainer.SetActive(true);
                    this.m_view.m_leftContain.show();
                }
            }
            else
            {
                this.m_view.m_cityContainer.show();
                this.m_view.m_detailsContainer.SetActive(true);
                this.m_view.m_leftContain.show();
            }
			   
            // Weapon-draw data is requested only when system 153 is open, matching the 153 case in
            // onNewSystemOpen.
            bool drawOpen = AppCC.instance.myPlayerController.isSysOpen(153);
            if (drawOpen)
            {
                SendNotification(ApplicationNotificationCenter.GET_WEAPON_DRAW_DO);
            }
        
            this.m_view.setAwardEnergyState();
            // The flag is cleared before anything is shown, so one setting of NEED_PAO_MA_DENG
            // triggers at most one SHOW_SPE_PAO_MA. Nothing is sent if that mediator's window is
            // already visible.
            bool isNeedPao = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.NEED_PAO_MA_DENG);
            if (isNeedPao)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NEED_PAO_MA_DENG, false);
                PaoMaDengMediator paoMaDengMediator = ApplicationFacade.getInstance().RetrieveMediator(WindowMediatorNameDefine.PAO_MA_DENG_MEDIATOR) as PaoMaDengMediator;
                if (!paoMaDengMediator.isWindowVisibled())
                {
                    SendNotification(ApplicationNotificationCenter.SHOW_SPE_PAO_MA);
                }
            }
        }
 

        /// <summary>
        /// Must stay in step with removeEvent: every button registered here has to be unregistered
        /// there, on the same six wrappers.
        /// </summary>
        protected override void addEvent()
        {
            this.m_view.m_vipBtn.addListener(this);
            this.m_view.m_btnMagic.addListener(this);
            this.m_view.m_TaskBtn.addListener(this);
            this.m_view.m_btnEgg.addListener(this);
            this.m_view.m_btnPay.addListener(this);
            this.m_view.m_btnCoin.addListener(this);
        }

        protected override void removeEvent()
        {
            this.m_view.m_vipBtn.removeListener(this);
            this.m_view.m_btnMagic.removeListener(this);
            this.m_view.m_TaskBtn.removeListener(this);
            this.m_view.m_btnEgg.removeListener(this);
            this.m_view.m_btnPay.removeListener(this);
            this.m_view.m_btnCoin.removeListener(this);
        }

        protected override void doHideWindowInner()
        {
          
        }

        /// <summary>
        /// The base teardown runs before the view is dropped. After this, onNewSystemOpen returns
        /// early, but any other path that reaches m_view has no null check.
        /// </summary>
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_view = null;
        }

        #region  IUIButtonWrapperEventListener Members

        /// <summary>
        /// The first match wins, in this order: VIP button, coin button, buttonKey "laba", magic
        /// button, pay button, buttonKey "task". So a magic button whose key were "laba" would open
        /// the gamble window instead. Other registered buttons act only if their buttonKey is
        /// "laba" or "task".
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_vipBtn))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_VIP_TEQUAN);
            }else if (wrapper.Equals(this.m_view.m_btnCoin))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_ATTR);
            }
            else if (wrapper.buttonKey.Equals("laba"))
            {
                GameFunction.showMediator(WindowMediatorNameDefine.NPET_GAMBLE_MEDIATOR);
            }
            else if (wrapper.Equals(this.m_view.m_btnMagic))
            {
                GameFunction.showMediator(WindowMediatorNameDefine.MAGIC_MEDIATOR);
            }
            else if (wrapper.Equals(this.m_view.m_btnPay))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_VIP);
            }
            else if (wrapper.buttonKey.Equals("task"))
            {
                GameFunction.showMediator(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR);
            }
        }

        /// <summary>
        /// Double clicks and presses are ignored. These methods exist only because
        /// IUIButtonWrapperEventListener requires them.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        #endregion
    }
}

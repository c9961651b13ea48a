/*
 * Shows the local player's invite log as a scrolling grid of InviteLogItemWrapper rows and handles
 * each button on those rows. setDetails resets the scroll and grid, and then setLog reads the log
 * list from the friend controller. It reuses pooled rows by index and creates and wires new ones
 * only when the pool is too short. Accept runs system, level, energy and team checks before
 * sending the answer, refuse sends a refusal and drops the entry, and check opens a popup menu
 * that reports back through onClickPopUpMenu. The refresh methods update visible rows in place.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
    public class InviteLogWrapper : UIWrapper, IUIButtonWrapperEventListener,IPopupEventListener
    {
        public UIImageButtonWrapper m_btnClose;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;


        /// <summary>
        /// Pool of row wrappers in grid order; entry n is the wrapper of grid item n, so rows are
        /// created once and refilled on later passes. It is created in onInitWrapper, which must
        /// run before setLog.
        /// </summary>
        protected List<InviteLogItemWrapper> m_mySelectList;
      
        public InviteLogWrapper()
            : base()
        {
            
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose<InviteLogItemWrapper>(m_mySelectList, false, destroy);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;

            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_mySelectList = new System.Collections.Generic.List<InviteLogItemWrapper>();
        }

        /// <summary>
        /// Type 1 is the menu type this panel opens from the check button, so only that menu's
        /// choices go on to nickname handling.
        /// </summary>
        public void onClickPopUpMenu(PopbtnInfo info)
        {
            if (info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
            }
        }

       /// <summary>
       /// Dispatches on the key set on each row button in setLog; the param is the int the row
       /// stored in its setDetails.
       /// </summary>
       public  void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals(OrderDefine.OPRT_OK))
            {
                int inviteid = (int)wrapper.getParam();

                //判断是否能够打开
                KeyValueVO ackVO = new KeyValueVO(0, 0);
                // The key is the invite id and value 1 marks acceptance; refusal below sends the
                // same notification with value 0.
                ackVO.m_key = inviteid;
                ackVO.m_value = 1;
                com.bridano.v2.social.ClientInviteLog invite = AppCC.instance.friendController.getInviteLog(inviteid);
                // Every accept first checks the invite's own system id; when that system is not
                // open, the open condition is shown and nothing is sent.
                bool isOpen = AppCC.instance.myPlayerController.isSysOpen(invite.systemid);
                if (!isOpen)
                {
                    string tipStr = ConfigDataManagerCenter.getOpenConditonStr(invite.systemid);
                    AppCC.instance.promptController.showPromptGuideBox(tipStr, true, PromptDefine.AudioStyle.Common);

                    return;
                }


                // Campus invites go out through their own notification carrying the whole record,
                // and the ack built above is not sent for them.
                if (invite.type == com.bridano.v2.social.kInviteLogType.InviteLogType_Campus)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_ANSWER_INVITE_CAMPUS, invite);
                }
                else if (invite.type == com.bridano.v2.social.kInviteLogType.InviteLogType_PVE)
                {
                    BattleConfigData battleData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.BATTLE, invite.battle_id) as BattleConfigData;
                    // Plain PVE needs the copy to have started and enough energy for it. For
                    // example, a copy costing 6 with 5 energy left shows the no-energy prompt and
                    // stops.
                    if (battleData.getFightType() == BattleConfigData.FIGHT_TYPE_PVE){
                        int copyState = AppCC.instance.copyController.getCopyState(invite.copy_id);
                        if (copyState == CopyConfigData.NOT_START)
                        {
                            AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(OrderDefine.COMMON_CF_NO_OPEN), true, PromptDefine.AudioStyle.Common);
                            return;
                        }

                        RoleData testrole = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();

                        CopyConfigData copyData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, invite.copy_id) as CopyConfigData;
                        int costEnergy = copyData.needEnergy();
                        int haveEnergy = testrole.getEnergy();
                        if (haveEnergy < costEnergy)
                        {
                            AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(OrderDefine.COMMON_NO_ENERGY), true, PromptDefine.AudioStyle.Common);
                            return;
                        }
                    }
                    else if (battleData.getFightType() == BattleConfigData.FIGHT_TYPE_XIUXING)
                    {
                        // XiuXing invites need the XiuXing system open and the player's level at
                        // least the config level; a missing config entry ends the click with no
                        // prompt.
                        isOpen   = AppCC.instance.myPlayerController.isSysOpen((int)global::com.bridano.v2.enm.kSysID.enmSystemID_XiuXing);
                        string tipStr = ConfigDataManagerCenter.getOpenConditonStr((int)global::com.bridano.v2.enm.kSysID.enmSystemID_XiuXing);
                        if (!isOpen)
                        {
                            AppCC.instance.promptController.showPromptGuideBox(tipStr, true, PromptDefine.AudioStyle.Common);

                            return;
                        }
                        XiuXingInfoConfigData xiuxingData = ConfigDataManagerCenter.getXiuXingConfig(invite.copy_id);
                        if (xiuxingData == null)
                        {
                            return;
                        }
                        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();

                       int roleLv = roleData.getLevel();
                        if (roleLv < xiuxingData.getLevel())
                        {
                            AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(OrderDefine.COMMON_XIUXING_NOT_OPEN), true, PromptDefine.AudioStyle.Common);

                            return;
                        }
                        
                    }
                    else if (battleData.getFightType() == BattleConfigData.FIGHT_TYPE_ELITE_MAIN)
                    {
                        //判断自己是否开启
                        isOpen = AppCC.instance.myPlayerController.isSysOpen((int)global::com.bridano.v2.enm.kSysID.enmSystemID_MainCopyTeam);
                        string tipStr = ConfigDataManagerCenter.getOpenConditonStr((int)global::com.bridano.v2.enm.kSysID.enmSystemID_MainCopyTeam);
                        if (!isOpen)
                        {
                            AppCC.instance.promptController.showPromptGuideBox(tipStr, true, PromptDefine.AudioStyle.Common);

                            return;
                        }
                    }
                    else if (battleData.getFightType() == BattleConfigData.FIGHT_TYPE_TEAM_SECRET)
                    {
                        //判断自己是否开启
                        isOpen = AppCC.instance.myPlayerController.isSysOpen((int)global::com.bridano.v2.enm.kSysID.enmSystemID_TeamSecret);
                        string tipStr = ConfigDataManagerCenter.getOpenConditonStr((int)global::com.bridano.v2.enm.kSysID.enmSystemID_TeamSecret);
                        if (!isOpen)
                        {
                            AppCC.instance.promptController.showPromptGuideBox(tipStr, true, PromptDefine.AudioStyle.Common);

                            return;
                        }


                        //判断当前是否已经组队，是否有可以挑战
                        int id = AppCC.instance.teamController.getCurTeamSecretBattleID();
                        // A current team secret battle id above 0 but below this battle's id
                        // blocks joining. For example, current 3 and invite 5 shows the
                        // team-exists prompt, while 0, or an id equal to or above the battle id,
                        // lets it through.
                        if (id > 0 && id < battleData.getId())
                        {
                            AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(OrderDefine.COMMON_SECRET_TEAM_EXIST), true, PromptDefine.AudioStyle.Common);
                            return;
                        }

                    }
                    // Reached by every PVE fight type that passed its checks, including fight
                    // types with no branch above.
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ANSWER_INVITE_LOG_DO, ackVO);
                }
                else if (invite.type == com.bridano.v2.social.kInviteLogType.InviteLogType_QieCuo)
                {
                    // QieCuo invites need a PK battle config; without one the system-closed prompt
                    // shows and nothing is sent.
                    BattleConfigData pkdata = RoleUtility.getPkBattleConfigData();
                    if (pkdata == null)
                    {
                        string errorStr = LanguageConfig.instance.getCommonString(OrderDefine.COMMON_SYS_CLOSE);
                        AppCC.instance.promptController.showPromptGuideBox(errorStr, true, PromptDefine.AudioStyle.Common);
                        return;
                    }
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ANSWER_INVITE_LOG_DO, (ackVO));
                }
                else {
                    // Other invite types, such as cargo assist, gang and band, are answered
                    // without further checks.
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ANSWER_INVITE_LOG_DO, ackVO);
                }


            }
            else if (wrapper.buttonKey.Equals(OrderDefine.OPRT_NO))
            {
                // Refusal sends value 0 and then removes the log from the friend controller's
                // store; this handler does not rebuild the list itself.
                int inviteid = (int)wrapper.getParam();

                KeyValueVO ackVO = new KeyValueVO(0, 0);
                ackVO.m_key = inviteid;
                ackVO.m_value = 0;
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ANSWER_INVITE_LOG_DO, ackVO);

                //移除
                AppCC.instance.friendController.removeInviteLog(inviteid);

            }
            else if (wrapper.buttonKey.Equals(OrderDefine.OPRT_CHECK))
            {
                // The check button carries the character id; the popup menu gets type 1 and this
                // panel as listener, so the choice returns to onClickPopUpMenu.
                int charid = (int)wrapper.getParam();
                ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, charid.ToString());
            }  
        }

       public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
       {
       }

       public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
       {
          
       }

        public void reset()
        {
            resetScroll();
        }

        /// <summary>
        /// 刷新好友在线离线状态
        /// </summary>
        public void refreshFriendState()
        {
            // Hidden rows are skipped, so only rows on show refresh their online state icon.
            foreach (InviteLogItemWrapper item in m_mySelectList)
            {
                if (!item.visible)
                {
                    continue;
                }
                item.updateState();
            }
        }

        /// <summary>
        /// 刷新请求动态状态
        /// </summary>
        public void refreshLogState()
        {
            // Fetches each visible row's record again by its stored invite id and refills the row,
            // so changes such as has_accept show without rebuilding the grid.
            foreach (InviteLogItemWrapper item in m_mySelectList)
            {
                if (!item.visible)
                {
                    continue;
                }
               com.bridano.v2.social.ClientInviteLog invitelog  = AppCC.instance.friendController.getInviteLog(item.m_inviteid);
                item.setDetails(invitelog);
            }
        }


        /// <summary>
        /// Scrolls to the top and deactivates the grid items; setLog then activates one item per
        /// log entry.
        /// </summary>
        public void resetScroll()
        {
            m_ScrollWrapper.scrollToTop();
            m_MyGrid.deactiveItems();

        }


        public void setDetails()
        {
            resetScroll();
            setLog();
        }

        /// <summary>
        /// Reads the log list, then walks it in order. index always equals i, since both start at 0
        /// and rise once per pass, so pooled row n always shows entry n.
        /// </summary>
        private void setLog()
        {
            List<com.bridano.v2.social.ClientInviteLog> myData = AppCC.instance.friendController.getInviteLogList();

            resetScroll();

            int index = 0;
            int logCount = myData.Count;

            for (int i = 0; i < logCount; i++)
            {
                InviteLogItemWrapper wrapper = null;

                UnityEngine.GameObject parentGo = null;

                // The pool is shorter than the list, so a new grid item is created and its buttons
                // are wired once; reused rows keep the listeners and keys set here.
                if (index >= m_mySelectList.Count)
                {
                    parentGo = m_MyGrid.createItem();



                    wrapper = parentGo.GetComponent<InviteLogItemWrapper>();

                    wrapper.m_btnOK.addListener(this);
                    wrapper.m_btnOK.buttonKey = OrderDefine.OPRT_OK;

                    wrapper.m_btnRefuse.addListener(this);
                    wrapper.m_btnRefuse.buttonKey = OrderDefine.OPRT_NO;

                    wrapper.m_btnCheck.addListener(this);
                    wrapper.m_btnCheck.buttonKey = OrderDefine.OPRT_CHECK;

                    // Records the bottom text's starting colour once per row; setDetails restores
                    // it with setOrignalColor before any branch can start an error flash.
                    wrapper.m_bottomTxt.initOrigianColor();
                    m_mySelectList.Add(wrapper);



                }
                else
                {
                    wrapper = m_mySelectList[index];


                }

                // Even rows get one background and odd rows the other, so entries 0, 2 and 4 share
                // one look and entries 1, 3 and 5 the other.
                if (index % 2 == 0)
                {
                    wrapper.m_bgSp.spriteName = "create-hengB";
                }
                else
                {
                    wrapper.m_bgSp.spriteName = "create-hengA";
                }

                // The grid item is activated before the row is filled.
                m_MyGrid.activeItemAt(i);

                wrapper.setDetails(myData[i]);



                index++;


            }
        }

    }
}

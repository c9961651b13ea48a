/*
 * Runs the popup that posts a team invite for the current campus small game to world chat. Showing
 * refreshes the view, which sets the invite text and the send cooldown. The close button hides the
 * window. The send button builds the chat payload, sends it, stores the send time in global state
 * and restarts the 10-second cooldown. When the chat-send end notification arrives while the
 * window is visible, the send listener is removed and the window hides.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;


namespace CyviDor
{
    class SmallGameInviteWorldMediator:BaseWindowApplicationViewMediator,IUIButtonWrapperEventListener
    {
        private SmallGameInviteWorldView m_view;

        private bool m_needShowAward;

        private bool m_showRank;


        public SmallGameInviteWorldMediator():
            base(WindowMediatorNameDefine.CAMPUS_INVITEWORLD_MEDIATOR, "SmallGameInviteWorldPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true)
        {

        }

        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            m_view = view.GetComponent<SmallGameInviteWorldView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.COPY_TEAM_INVITE_CHATBOX_END);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name == ApplicationNotificationCenter.COPY_TEAM_INVITE_CHATBOX_END)
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // The listener is removed with this mediator as the target.
                m_view.m_btnInviteWorldSend.removeListener(this);
                hideWindow(false);

            }
        }

        protected override void doPrepareWindow()
        {
            m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            initData();
        }


        protected void initData()
        {
            int gameID = AppCC.instance.campusApplicationcontroller().getGameId();
            m_view.updateShow();
        }


        protected override void addEvent()
        {
            // Both listeners are tied to this mediator; removeEvent drops the same two.
            m_view.m_btnInviteWorldSend.addListener(this);
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnInviteWorldSend.removeListener(this);
            m_view.m_btnClose.removeListener(this);
        }

        protected override void doHideWindowInner()
        {
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                hideWindow(false);
            }
            else if (wrapper.Equals(m_view.m_btnInviteWorldSend))
            {
                //1.发送组队邀请时候的聊天信息
                string gameNameLabel = LanguageConfig.instance.getCommonString(844);
               
                string menuInviteText = m_view.m_inviteWorldMsgLabel.getText();
                int gameId = AppCC.instance.campusApplicationcontroller().getGameId();
                // Whether the game is random decides both the name shown and the flag sent in the
                // payload.
                bool isRandomGame = AppCC.instance.campusApplicationcontroller().isRandomGame();
                if (!isRandomGame)
                {
                    CampusGameTempleteConfigData gameTemplete = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ConfigDataTemplateTable, gameId);
                    CampusLangConfigData langData = (CampusLangConfigData)ConfigDataManagerCenter.getInstance().getData(111, gameTemplete.getGameType());
                    gameNameLabel = langData.getValue();
                }

                string worldInviteMeg = LanguageConfig.instance.getCommonString(845,gameNameLabel);

                int entranceId = AppCC.instance.campusApplicationcontroller().getEntranceId();
                int gradeid = AppCC.instance.campusApplicationcontroller().getCurGradeId();
                int isRandom = isRandomGame ? 1 : 0;
                int career = AppCC.instance.myPlayerApplicationController().getRoleData().getCareer();
                int vip = AppCC.instance.myPlayerApplicationController().getRoleData().getVipLevel();

                // The payload joins seven fields with underscores: label text, game id, random
                // flag (1 or 0), entrance, grade, career and VIP. Text T for game 5, not random,
                // entrance 2, grade 3, career 1 and VIP 4 gives T_5_0_2_3_1_4.
                string chatConstructWorldMsg = string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}",
                    menuInviteText,gameId,isRandom,entranceId,gradeid,career,vip);
            
                //发送聊天协议
                ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.COPY_TEAM_INVITE_CHATBOX_DO, chatConstructWorldMsg);
                
                //记录发送邀请世界CD记录时间
                int curSec = UtilityFunction.getLocalTimeSec();
                // The view compares this stored send time against the clock on its next show, so
                // the cooldown lasts across closing and reopening the window.
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CAMPUS_WORLD_INVITE_CD, curSec);
                // Restarts the visible count from 10 right after sending, disabling the button.
                m_view.restartCountDown();
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
             
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
             
        }



    }
}

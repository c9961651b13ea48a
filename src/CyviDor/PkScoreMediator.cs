/*
 * Mediator for the score PK full-screen window, registered as PK_SCORE_MEDIATOR with prefab
 * PkScorePF. Opening takes two steps. OPEN_PK_SCORE checks that the player has a band, clears
 * m_isFetch and requests both the fight list and the rank list. The first PK_SCORE_RANK_NOTI after
 * that stores the ranking and shows the mediator, and doPrepareWindow then fills the whole view.
 * While the window is visible, list, day-limit, count and CD notifications refresh single parts of
 * the view, and losing the band closes it.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using System;
using ProtoBuf;
using com.bridano.v2.pkmatch;
using com.bridano.v2.character;
namespace CyviDor
{
    public class PkScoreMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private PkScoreView m_view;

        /// <summary>
        /// Rank entries from the last accepted PK_SCORE_RANK_NOTI, passed to the view in
        /// doPrepareWindow.
        /// </summary>
        private List<ClientPKScorePlayerInfo> infos;

        /// <summary>
        /// Set by the first rank notification after an open; later rank notifications are ignored
        /// until OPEN_PK_SCORE clears it again.
        /// </summary>
        private bool m_isFetch;

        public PkScoreMediator() : base("PK_SCORE_MEDIATOR", "PkScorePF")
        { }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<PkScoreView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_PK_SCORE");
            listInnerNotifies.Add("PK_SCORE_LIST_NOTI");
            listInnerNotifies.Add("PK_SCORE_RANK_NOTI");
            listInnerNotifies.Add("DAY_LIMIT_NOTI");
            listInnerNotifies.Add("PK_SCORE_COUNT_CHANGE");
            listInnerNotifies.Add("CD_COUNT_DONW");
            listInnerNotifies.Add("END_CD_COUNT_DONW");
            listInnerNotifies.Add("DESTORY_MY_BAND_NOTI");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_PK_SCORE"))
            {
                int bandId = AppCC.instance.myPlayerController.getRoleData().getBandID();
                // A band id of zero or below shows common string 2337, and no list is requested.
                if(bandId <= 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2337), true, PromptDefine.AudioStyle.Common);
                    return;
                }

                m_isFetch = false;
                SendNotification("GET_PK_SCORE_LIST_DO");
                SendNotification("GET_PK_SCORE_RANK_DO");
            }
            else if(notification.Name.Equals("DESTORY_MY_BAND_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                hideWindow(false);
            }
            else if (notification.Name.Equals("PK_SCORE_LIST_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.setMyBandInfo();
            }
            else if (notification.Name == "PK_SCORE_RANK_NOTI")
            {
                // The window is shown from here rather than from OPEN_PK_SCORE, so doPrepareWindow
                // runs with the rank data already stored.
                if (!m_isFetch)
                {
                    infos = (List<ClientPKScorePlayerInfo>)notification.Body;
                    m_isFetch = true;
                    GameFunction.showMediator("PK_SCORE_MEDIATOR");
                }
            }
            else if(notification.Name.Equals("CD_COUNT_DONW") || notification.Name.Equals("END_CD_COUNT_DONW"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                ClientCDInfo cdInfo = (ClientCDInfo)notification.Body;
                // Only CD entries of type 102 update the view.
                if(cdInfo.cdtype != 102)
                {
                    return;
                }
                m_view.updateCD();
            }
            else if (notification.Name.Equals("DAY_LIMIT_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.setLimit();
            }
            else if(notification.Name.Equals("PK_SCORE_COUNT_CHANGE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.setLeftCount();
            }
        }

        /// <summary>
        /// Fills every part of the view in one pass; the notification handlers repeat single steps
        /// of this later while the window stays visible.
        /// </summary>
        protected override void doPrepareWindow()
        {
            m_view.reset();
            m_view.setLeftCount();
            m_view.setLimit();
            m_view.updateCD();
            m_view.setMyBandInfo();
            m_view.setRankList(infos);
        }

        protected override void doShowWindowInner()
        {
            initData();
        }

        protected override void doHideWindowInner()
        {

        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_view = null;
        }

        protected void initData()
        {

        }

        /// <summary>
        /// The close button listener is added here and removed in removeEvent, so the two must stay
        /// paired.
        /// </summary>
        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                hideWindow(false);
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

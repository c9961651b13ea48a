/*
 * Mediates the full-screen single-score window through PureMVC notifications. OPEN_SINGLE_SCORE
 * clears m_isFetch and requests both the fight list and the rank list. The first rank reply stores
 * the ranks and asks for this mediator to be shown, and doPrepareWindow then fills the view from
 * the stored ranks and current data. After that, list, rank, cooldown and day-limit notifications
 * refresh parts of the view, but only while the window is visible. When the cooldown of type 1006
 * ends, both lists are requested again.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
    public class SingleScoreMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// The view component taken from the window's GameObject. It is cleared when the window is
        /// destroyed.
        /// </summary>
        private SingleScoreView m_view;

        /// <summary>
        /// Rank entries from the latest SINGLE_SCORE_RANK_NOTI body. doPrepareWindow passes them to
        /// the view.
        /// </summary>
        private List<ClientSinglePKScorePlayerInfo> infos;
        /// <summary>
        /// False between an OPEN_SINGLE_SCORE and the first rank reply after it. It decides whether
        /// a rank reply opens the window or only refreshes the list.
        /// </summary>
        private bool m_isFetch;

        /// <summary>
        /// Registers under the name "SINGLE_SCORE_MEDIATOR", the name that
        /// GameFunction.showMediator later uses, with the prefab "SingleScorePF" on the full-screen
        /// layer.
        /// </summary>
        public SingleScoreMediator()
            : base("SINGLE_SCORE_MEDIATOR", "SingleScorePF", CommonEnumDefine.WindowLayerIndex.FullScreen,
            0, false, 0f, false, true, false)
        {

        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<SingleScoreView>();
        }

        /// <summary>
        /// CD_COUNT_DONW and END_CD_COUNT_DONW are spelled this way on purpose:
        /// handleNotificationInner compares against the same names.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_SINGLE_SCORE");
            listInnerNotifies.Add("SINGLE_SCORE_LIST_NOTI");
            listInnerNotifies.Add("SINGLE_SCORE_RANK_NOTI");
            listInnerNotifies.Add("DAY_LIMIT_NOTI");
            listInnerNotifies.Add("CD_COUNT_DONW");
            listInnerNotifies.Add("END_CD_COUNT_DONW");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_SINGLE_SCORE"))
            {
                this.m_isFetch = false;
                this.SendNotification("GET_SINGLE_SCORE_LIST_DO");
                this.SendNotification("GET_SINGLE_SCORE_RANK_DO");
            }
            else if (notification.Name.Equals("SINGLE_SCORE_LIST_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                this.m_view.setMySingleInfo();
                this.m_view.updateCD();            

            }
            else if (notification.Name == "SINGLE_SCORE_RANK_NOTI")
            {
                // The first reply after opening shows the window even though it is not yet
                // visible. Later replies are ignored while the window is hidden.
                if (!this.m_isFetch)
                {
                    this.infos = (List<ClientSinglePKScorePlayerInfo>)notification.Body;
                    this.m_isFetch = true;
                    GameFunction.showMediator("SINGLE_SCORE_MEDIATOR");
                }
                else if (isWindowVisibled())
                {
                    this.infos = (List<ClientSinglePKScorePlayerInfo>)notification.Body;
                    this.m_view.setRankList(this.infos);

                }
            }
            else if (notification.Name.Equals("CD_COUNT_DONW") || 
                notification.Name.Equals("END_CD_COUNT_DONW"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // Cooldown notifications of every type arrive here. Only cdtype 1006 updates this
                // view.
                ClientCDInfo cdInfo = (ClientCDInfo)notification.Body;
                if (cdInfo.cdtype != 1006)
                {
                    return;
                }

                this.m_view.updateCD();

                // When the cooldown finishes, both lists are fetched again. m_isFetch is already
                // true, so the rank reply only refreshes the list and does not reopen the window.
                if (notification.Name.Equals("END_CD_COUNT_DONW"))
                {
                    this.SendNotification("GET_SINGLE_SCORE_LIST_DO");
                    this.SendNotification("GET_SINGLE_SCORE_RANK_DO");
                }

            }
            else if (notification.Name.Equals("DAY_LIMIT_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                this.m_view.setLimit();
            }

        }

        /// <summary>
        /// Runs before the window appears. reset hides stale data first, then the limit, the
        /// player's own info, the stored ranks and the cooldown are filled in.
        /// </summary>
        protected override void doPrepareWindow()
        {
            this.m_view.reset();
            this.m_view.setLimit();
            this.m_view.setMySingleInfo();
            this.m_view.setRankList(this.infos);
            this.m_view.updateCD();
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

        #region CustomMethod 自定义方法
        protected void initData()
        {
        }
        #endregion

        /// <summary>
        /// Pairs with removeEvent. The close button is the only listener this mediator attaches.
        /// </summary>
        protected override void addEvent()
        {
            this.m_view.m_btnClose.addListener(this);

        }

        protected override void removeEvent()
        {
            this.m_view.m_btnClose.removeListener(this);
        }

        #region IUIButtonWrapperEventListener 成员

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                // Only the close button is handled. Other buttons that report to this listener are
                // ignored.
                this.hideWindow(false);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        #endregion

    }
}

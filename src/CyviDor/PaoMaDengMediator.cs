/*
 * Listens for notice, broadcast and tween-end notifications, records in m_index which channel to
 * play, and makes sure the banner window is open before passing the work to PaoMaDengView. If the
 * window is already visible, the handler calls initData itself. Otherwise it opens the window, and
 * doShowWindowInner calls initData. doPrepareWindow resets the view, which hides all three
 * channels. Tween-end notifications reach the view only while the window is visible.
 */
using System.Collections.Generic;
using com.bridano.v2.chat;
using PureMVC.Interfaces;

namespace CyviDor
{
    /// <summary>
    /// Drives the announcement banner. m_index picks what initData plays next: queued notices or
    /// the one stored broadcast message.
    /// </summary>
    internal class PaoMaDengMediator : BasePromptApplicationViewMediator, IUIButtonWrapperEventListener,
        INumberFinishEventListener
    {
        public static int INDEX_PAOMA_DENG = 1;

        public static int INDEX_LABA = 2;

        private PaoMaDengView m_view;

        /// <summary>
        /// Starts at 0, which matches neither index, so initData does nothing until a handler sets
        /// it. It is never cleared, so a later doShowWindowInner replays the last chosen channel.
        /// With INDEX_LABA, that re-adds the stored m_labaMsg.
        /// </summary>
        private int m_index;

        /// <summary>
        /// Holds only the latest broadcast and is set only by LA_BA_NOTI. A second broadcast that
        /// arrives before initData runs replaces the first one.
        /// </summary>
        private MessageChat m_labaMsg;

        /// <summary>
        /// The name given here is the one the handlers pass to GameFunction.showMediator. The
        /// "PaoMaDengPF" name is also the tween queue name PaoMaDengView plays and stops.
        /// </summary>
        public PaoMaDengMediator() : base("PAO_MA_DENG_MEDIATOR", "PaoMaDengPF",
            CommonEnumDefine.PromptLevel.Common, -1, false, false, false, false)
        {
        }

        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            m_view = view.GetComponent<PaoMaDengView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("NOTICE_UPDATE");
            listInnerNotifies.Add("LA_BA_NOTI");
            listInnerNotifies.Add("PAO_MA_LABA_END");
            listInnerNotifies.Add("PAO_MA_SPE_END");
            listInnerNotifies.Add("SHOW_SPE_PAO_MA");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("NOTICE_UPDATE"))
            {
                int currentScene = AppCC.instance.terrainApplicationController().getCurrentScene();
                // Outside a scene (0 or below) the notice is not shown now. A global flag is set
                // instead so that it can be shown later.
                if (currentScene <= 0)
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NEED_PAO_MA_DENG, true);
                    return;
                }
                m_index = INDEX_PAOMA_DENG;
                // When the window is already open, initData runs directly, because
                // doShowWindowInner, which also calls initData, only runs when the window opens.
                if (isWindowVisibled())
                {
                    initData();
                }
                else
                {
                    GameFunction.showMediator("PAO_MA_DENG_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("SHOW_SPE_PAO_MA"))
            {
                // Unlike NOTICE_UPDATE, this path has no scene check and leaves the
                // NEED_PAO_MA_DENG flag as it is.
                m_index = INDEX_PAOMA_DENG;
                if (isWindowVisibled())
                {
                    initData();
                }
                else
                {
                    GameFunction.showMediator("PAO_MA_DENG_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("LA_BA_NOTI"))
            {
                var currentScene2 = AppCC.instance.terrainApplicationController().getCurrentScene();
                // Broadcasts that arrive outside a scene are dropped and never stored.
                if (currentScene2 <= 0)
                {
                    return;
                }
                m_index = INDEX_LABA;
                // The body must be a MessageChat, or the cast throws. It is stored before the
                // window opens so that initData can read it from doShowWindowInner.
                m_labaMsg = (MessageChat) notification.Body;
                if (isWindowVisibled())
                {
                    initData();
                }
                else
                {
                    GameFunction.showMediator("PAO_MA_DENG_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("PAO_MA_LABA_END"))
            {
                // A tween end event may come after the window has closed and m_view's parts are
                // hidden. It is ignored then.
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.onTweenLabaComplete();
            }
            else if (notification.Name.Equals("PAO_MA_SPE_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.onTweenAlphaComplete();
            }
        }

        protected override void doPrepareWindow()
        {
            m_view.reset();
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // After this, only the visibility checks in the handlers keep the tween-end branches
            // from reaching the cleared view.
            m_view = null;
        }

        protected override void doShowWindowInner()
        {
            initData();
        }

        protected override void addEvent()
        {
            // Registers the view with its own scroll text, so that onFinshiScrollText pulls the
            // next ticker notice. removeEvent undoes this.
            m_view.addCenterEventListener();
        }

        protected override void removeEvent()
        {
            m_view.removeCenterEventListener();
        }

        protected override void doHideWindowInner()
        {
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public void onNumAnimationFinish(int finishNum, AnimationNumberWrapper wrapper)
        {
        }

        private void showCenterVO()
        {
            m_view.addCenterShowVO();
        }

        protected void initData()
        {
            if (m_index == INDEX_PAOMA_DENG)
            {
                // The view starts only idle channels, so a notice that arrives while both are
                // playing stays queued until a channel finishes.
                showCenterVO();
            }
            else if (m_index == INDEX_LABA)
            {
                // addLaba stops and restarts the broadcast tween queue. Each new message gets the
                // full display time.
                m_view.addLaba(m_labaMsg);
            }
        }
    }
}

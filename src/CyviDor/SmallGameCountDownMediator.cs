/*
 * Drives a popup that counts down before a campus small game starts, then announces the start. An
 * open-request notification shows the window if it is hidden. Preparing resets the view and fills
 * it from the current game's template. Showing sets the count to 4 and registers with the global
 * timer. Each tick passes the elapsed time to onGlobalTimeEventInner, which steps the count once
 * per whole second; once the count has passed 0 it sends the play notification, unregisters and
 * hides. Hiding and destroying also unregister the listener.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace CyviDor
{
    //倒计时界面
    class SmallGameCountDownMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener, IGlobalTimerEventListener
    {
        private SmallGameCountDownView m_view;

        private string m_gameInfo;

        /// <summary>
        /// Seconds still to show; set to 4 on every show and taken down to -1 on the final step.
        /// </summary>
        private int m_countSec;

        /// <summary>
        /// Elapsed seconds summed from timer deltas; only its integer part matters, and it is not
        /// reset between shows.
        /// </summary>
        private float countTime;


        public SmallGameCountDownMediator()
            : base(WindowMediatorNameDefine.CAMPUS_COUNTDOWN_MEDIATOR, "SmallGameCountDownPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true)
        {
            
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<SmallGameCountDownView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.CAMPUS_COUNTDOWN_OPEN_REQUEST);
            
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name == ApplicationNotificationCenter.CAMPUS_COUNTDOWN_OPEN_REQUEST)
            {
                if (!isWindowVisibled())
                {
                    GameFunction.showMediator(WindowMediatorNameDefine.CAMPUS_COUNTDOWN_MEDIATOR);
                }

            }
        }

        protected override void doPrepareWindow()
        {
            m_view.reset();
            initData();
        }

        protected override void addEvent()
        {
            base.addEvent();
        }

        protected override void removeEvent()
        {
            base.removeEvent();
        }

        protected override void doShowWindowInner()
        {
            m_countSec = 4;
            GlobalTimer.getInstance().addGlobalTimerEventListener(this);
            m_view.updateCount(m_countSec);
        }


        protected void initData()
        {
            int gameID = AppCC.instance.campusApplicationcontroller().getGameId();
            CampusGameTempleteConfigData gameTemplete = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(94, gameID);

            int gameType = gameTemplete.getGameType();

            //显示游戏类型
            int langId = gameType + 10;
            CampusLangConfigData langData = (CampusLangConfigData)ConfigDataManagerCenter.getInstance().getData(111, langId);

            //显示通关条件
            int passCount = gameTemplete.getPassCon();
            string passCountStr = LanguageConfig.instance.getCommonString(683, passCount);

            m_view.updateShow(langData.getValue(), passCountStr);
        }


        protected override void doHideWindowInner()
        {
            GlobalTimer.getInstance().removeGlobalTimerEventListener(this);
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

        private void onGlobalTimeEventInner(float deltaTime)
        {
            
            // Compare the integer seconds before and after adding the delta: 0.9 plus 0.2 moves 0
            // to 1 and updates, while 0.5 plus 2.1 jumps by two and updates nothing.
            int passSec = (int)countTime;
            countTime += deltaTime;
            int afterSec = (int)countTime;
            if (afterSec - passSec == 1)//倒计时一秒，才更新界面
            {
                // The check runs before the decrement, so after showing 4, 3, 2, 1 and 0, the
                // fifth whole-second step fires the start; the count then drops to -1, which the
                // view shows as 0.
                if (m_countSec <= 0)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CAMPUS_SMALLGAME_PLAY_NOTI);//倒计时结束，通知开启游戏
                    GlobalTimer.getInstance().removeGlobalTimerEventListener(this);
                    this.hideWindow(false);
                }
                m_countSec--;
                m_view.updateCount(m_countSec);
            }

        }
        
        /// <summary>
        /// Returning false keeps the listener registered; the end of the countdown, hiding or destroying the window removes it.
        /// </summary>
        public bool onGlobalTimerEvent(GlobalTimerParam param)
        {
            onGlobalTimeEventInner(param.deltaTime);
            return false;
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            GlobalTimer.getInstance().removeGlobalTimerEventListener(this);
            m_view = null;
        }
    }
}

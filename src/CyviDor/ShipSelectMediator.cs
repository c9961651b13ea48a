/*
 * Drives a popup that shows either a ship-start panel or a ship-award panel. OPEN_SHIP_START and
 * OPEN_SHIP_AWARD set m_index, then refresh the window if it is visible or ask for it to be shown.
 * doPrepareWindow also runs initData. initData resets the view, shows the chosen panel and plays
 * the tween queue numbered by m_index. For the start panel it passes "sea_select", so when that
 * queue completes the guide is notified instead of the base completion running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using com.bridano.v2.item;
using PureMVC.Interfaces;
using com.bridano.v2.mail;
using com.bridano.v2.social;
using com.bridano.v2.character;

namespace CyviDor
{
    public class ShipSelectMediator : BaseWindowApplicationViewMediator, IUITweenerWrapperQueuePlayerEventListener,
                                                                         IUIButtonWrapperEventListener
    {

        private ShipSelectView m_view;
        /// <summary>
        /// START and AWARD also serve as the tween queue ids passed to playTweenerQueue.
        /// </summary>
        public static int START = 2;
        public static int AWARD = 3;
        /// <summary>
        /// m_index keeps its last value between openings. At its initial 0, neither panel is shown,
        /// but queue 0 is still played.
        /// </summary>
        private int m_index = 0;
        public ShipSelectMediator() : 
            base(WindowMediatorNameDefine.SHIP_SELECT_MEDIATOR, "ShipSelectPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup,
             -1, true, null, 0, 0, false, false, false, true, false)
        {
            
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<ShipSelectView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_SHIP_START);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_SHIP_AWARD);
        }
        
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_SHIP_START))
            {
                m_index = START;
                if (this.isWindowVisibled())
                {
                    this.initData();
                }
                else
                {
                    GameFunction.showMediator(WindowMediatorNameDefine.SHIP_SELECT_MEDIATOR);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_SHIP_AWARD))
            {
                m_index = AWARD;
                if (this.isWindowVisibled())
                {
                    this.initData();
                }
                else
                {
                    GameFunction.showMediator(WindowMediatorNameDefine.SHIP_SELECT_MEDIATOR);
                }
                
            }

        }

        protected override void doPrepareWindow()
        {
            this.initData();
        }
        protected override void doShowWindowInner()
        {
            
        }
        protected override void doHideWindowInner()
        {
            if(m_view != null)
            {
                // The ship avatar is destroyed on hide as well as on destroy, so a reopened window
                // builds it again.
                m_view.destroyShipAvatar();
            }
        }
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            if(m_view != null)
            {
                m_view.destroyShipAvatar();
            }
            m_view = null;
        }

        protected void initData()
        {
            m_view.reset();
            string preFinish = string.Empty;
            if(m_index == START)
            {
                m_view.showStartWrapper();
                preFinish = "sea_select";
            }
            else if(m_index == AWARD)
            {
                m_view.showAwardWrapper();
            }

            // preFinish comes back as the completion param, and it stays empty for the award
            // panel.
            UITweenerWrapperManager.instance.playTweenerQueue("ShipSelectPF",  m_index,  null, false, this, preFinish);
        }

        #region addEvent or removeEvent
        protected override void addEvent()
        {
        }
        protected override void removeEvent()
        {
        }
        #endregion
        #region IUIButtonWrapperEventListener Members

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {


        }

        #endregion
        public override void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            // Only the "sea_select" string returns early, skipping the base handling; any other
            // string or non-string param goes to the base handler.
            if(param is string)
            {
                string prefinish = (string)param;
                if(prefinish.Equals("sea_select"))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart(GuideNotifications.SHIP_SEA_SELECT_UI_PREPARED);
                    return;
                }
            }
            base.onUITweenerWrapperQueueComplete(player, param);
        }
    }
}

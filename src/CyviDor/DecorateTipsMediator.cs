/*
 * Shows one tips window in two modes and keeps it in step with item events. An open request first
 * records the mode in m_index and its payload (the looked-up item or the talent id). It then
 * either asks for the window by its mediator name or, if the window is already visible, refills it
 * through initData. Showing runs doPrepareWindow, which resets the view, and then
 * doShowWindowInner, which fills it, so the payload must be stored before showMediator is called.
 * Wash results, currency changes, equipment changes and transfer ends are handed to whichever
 * accessory panel is visible.
 */
using System;
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Mediator for the shared tips window; m_index chooses between accessory tips (INDEX_DECORATE)
    /// and boat talent tips (INDEX_BOAT).
    /// </summary>
    class DecorateTipsMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Stays 0 until the first open request, and initData draws nothing for 0.
        /// </summary>
        private int m_index;
        private DecorateTipsView m_view;
        private int m_charid;
        /// <summary>
        /// Set by OPEN_DECO_TIPS and read by initData in accessory mode.
        /// </summary>
        private com.bridano.v2.item.ClientItem m_itemInfo;
        /// <summary>
        /// Set by OPEN_BOAT_TALANT_TIPS and read by initData in boat mode.
        /// </summary>
        private int m_talantid;

        /// <summary>
        /// The name passed to the base is the same string given to showMediator and hideMediator
        /// here and in DecorateRecoverWrapper. The prefab is "DecorateTipsPF", centred, on the
        /// popup layer.
        /// </summary>
        public DecorateTipsMediator()
            : base("DECORATE_TIPS_MEDIATOR", "DecorateTipsPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup)
        {
            m_modeAlpha = 0.2f;
        }
        /// <summary>
        /// Mode values stored in m_index; they are compared against it in every handler, in
        /// initData and on hide.
        /// </summary>
        public static int INDEX_DECORATE = 1;
        public static int INDEX_BOAT = 2;
        protected override void doInitUIs(GameObject view)
        {
            // Later handlers use m_view without a null check, so the prefab must carry a
            // DecorateTipsView component.
            m_view = view.GetComponent<DecorateTipsView>();
        }

        public DecorateTipsView getView()
        {
            return m_view;
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            // Only the six notifications added here reach handleNotificationInner.
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_BOAT_TALANT_TIPS);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_DECO_TIPS);
            listInnerNotifies.Add(ApplicationNotificationCenter.DECO_WASH_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.DECO_TRANSFER_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.DECO_EQUIP_CHANGE_NOTI);
            
        }

        /// <summary>
        /// On an open request the window is either shown, which reaches initData through
        /// doShowWindowInner, or refreshed in place when it is already visible.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_DECO_TIPS))
            {
                m_index = INDEX_DECORATE;
                // The body must be a string uid; any other body type makes this cast throw.
                string uid = (string)notification.Body;
                m_itemInfo = AppCC.instance.itemController.getItem(uid);
                // An unknown uid returns early, which leaves m_index set but m_itemInfo null.
                if (m_itemInfo == null)
                {
                    return;
                }
                if (!isWindowVisibled())
                {
                    GameFunction.showMediator("DECORATE_TIPS_MEDIATOR");
                }
                else
                {
                    initData();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_BOAT_TALANT_TIPS))
            {
                m_index = INDEX_BOAT;
                // The body is unboxed to int, so it must be a boxed int talent id.
                m_talantid = (int)notification.Body;
                if (!isWindowVisibled())
                {
                    GameFunction.showMediator("DECORATE_TIPS_MEDIATOR");
                }
                else
                {
                    initData();
                }
            }
            else if (ApplicationNotificationCenter.DECO_WASH_NOTI == notification.Name)
            {
                // Follow-up notifications are ignored unless the window is visible in accessory
                // mode, because only that mode has the wash, transfer and recover panels filled
                // in.
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_index != INDEX_DECORATE)
                {
                    return;
                }
                // Wash results are dropped unless the wash panel is the one currently visible.
                if (m_view.m_washWrapper.visible)
                {
                    // The body is cast to the wash-result message and passed to playAnimation.
                    com.bridano.v2.item.MessageWashDecorationResultNoti temp_Msg = (com.bridano.v2.item.MessageWashDecorationResultNoti)notification.Body;
                    m_view.m_washWrapper.playAnimation(temp_Msg);


                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if(m_index != INDEX_DECORATE)
                {
                    return;
                }
                // Only the first visible panel, in the order wash, transfer, recover, gets its
                // cost state refreshed.
                if(m_view.m_washWrapper.visible)
                {
                    m_view.m_washWrapper.updateBtnState();
                }
                else if (m_view.m_transWrapper.visible)
                {
                    m_view.m_transWrapper.updateBtnState();
                }
                else if (m_view.m_recoverWrapper.visible)
                {
                    m_view.m_recoverWrapper.updateBtnState();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.DECO_EQUIP_CHANGE_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_index != INDEX_DECORATE)
                {
                    return;
                }
                // An equipment change only redraws the transfer panel, through
                // updateDetails(false); the other panels keep their state.
                if (m_view.m_transWrapper.visible)
                {
                    m_view.m_transWrapper.updateDetails(false);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.DECO_TRANSFER_END))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_index != INDEX_DECORATE)
                {
                    return;
                }
                if (m_view.m_transWrapper.visible)
                {
                    // The body of DECO_TRANSFER_END is the uid string handed to onTransEnd.
                    string uid = (string)notification.Body;
                    m_view.m_transWrapper.onTransEnd(uid);
                }
            }
            
        }

        protected override void doPrepareWindow()
        {
            // Runs before doShowWindowInner, so initData always draws on a freshly reset view.
            m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            initData();
        }


        /// <summary>
        /// Shows whichever content matches the current m_index; any other value leaves the view as
        /// it is.
        /// </summary>
        protected void initData()
        {
            if (m_index == INDEX_DECORATE)
            {
                // Draws the accessory from the item found at open time.
                m_view.setDetails(m_itemInfo);
            }
            else if (m_index == INDEX_BOAT)
            {
                // Draws boat talent tips for the stored talent id.
                m_view.setBoatTips(m_talantid);
            }
        }

        protected override void addEvent()
        {
        }

        protected override void removeEvent()
        {
        }

        protected override void doHideWindowInner()
        {
            // HIDE_DECO_TIPS is sent only when accessory tips are closed, not boat tips.
            if (m_index == INDEX_DECORATE)
            {
                SendNotification(ApplicationNotificationCenter.HIDE_DECO_TIPS);
            }
            // Cleared on every hide in either mode.
            m_charid = 0;
            // The cancel sound plays on every hide, whatever the mode.
            AppCC.instance.audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiBtnCancel);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // The view reference is dropped after the base teardown, so doInitUIs must run again
            // before m_view is used.
            m_view = null;
        }

        /// <summary>
        /// The mediator handles no button events itself; all clicks are handled by the view's
        /// wrappers.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }
}

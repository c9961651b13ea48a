/*
 * Opens and refreshes the attribute purchase window in response to notifications. An
 * OPEN_BUY_ATTRI body or the OPEN_BUY_COIN shortcut sets m_attrType and asks for the window, and
 * doPrepareWindow then resets the BuyAttrView, copies the type into it and fills its numbers.
 * While the window is visible, value and daily-limit changes call updateMyNum and the energy award
 * notices call setAwardEnergyState; while it is hidden these notices are ignored. The view's own
 * buttons send the purchase requests, and this mediator listens only to the close button.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
namespace CyviDor
{
    /// <summary>
    /// Prompt window for buying magic, coins, the AO_YI attribute or energy. It stays open to
    /// refresh counts while the player's values change.
    /// </summary>
    public class BuyAttrMediator : BasePromptApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Taken from the prefab's BuyAttrView in doInitUIs and cleared on destroy; the
        /// notification-driven refreshes check visibility before touching it.
        /// </summary>
        private BuyAttrView m_view = null;
        
        /// <summary>
        /// Type from the latest open request. Each request overwrites it, and doPrepareWindow reads
        /// it, so the window always shows the type asked for last.
        /// </summary>
        protected int m_attrType;

        public BuyAttrMediator() : base(WindowMediatorNameDefine.BUY_ATTR_MEDIATOR,
                                                WindowPrefabNameDefine.BUY_ATTR_PF,
                                                CommonEnumDefine.PromptLevel.Common,
                                                -1,
                                                false,
                                                false,
                                                false,
                                                false)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<BuyAttrView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_BUY_COIN);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_BUY_ATTRI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.AWARD_ENTERY_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.GAIN_AWARD_ENTERY_END);
            listInnerNotifies.Add(ApplicationNotificationCenter.DAY_LIMIT_NOTI);
        }

        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_BUY_ATTRI))
            {
                // The body is unboxed as int, so the request must carry a boxed int; any other
                // body throws before the window is touched.
                m_attrType = (int)notification.Body;
                // Type 8 does not open this window; the request is sent on to the VIP screen.
                if (m_attrType == 8)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_VIP);
                    return;
                }


                // View setup is left to doPrepareWindow, which reads the m_attrType stored above.
                GameFunction.showMediator(WindowMediatorNameDefine.BUY_ATTR_MEDIATOR);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_BUY_COIN))
            {
                // The coin shortcut always uses type 9.
                m_attrType = 9;
                GameFunction.showMediator(WindowMediatorNameDefine.BUY_ATTR_MEDIATOR);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE))
            {
                // Value and daily-limit changes only refresh the view while it is shown, because
                // m_view may be null before it is created.
                if (!isWindowVisibled())
                {
                    return;
                }
                
                m_view.updateMyNum();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.DAY_LIMIT_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.updateMyNum();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.AWARD_ENTERY_INFO_NOTI) ||
                notification.Name.Equals(ApplicationNotificationCenter.GAIN_AWARD_ENTERY_END))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Both award notices redraw only the energy reward button and its notice, not the
                // counts or the price.
                m_view.setAwardEnergyState();
            }
        }

        protected override void doPrepareWindow()
        {
            // Reset must come before the type is set and the numbers filled, because reset hides
            // every per-type widget and updateMyNum shows only the ones for this type.
            m_view.reset();

            // The view keeps its own copy of the type, and both updateMyNum and tryBuyAttr branch
            // on it.
            m_view.m_curAttrType = m_attrType;
            initData();
        }

        protected override void doShowWindowInner()
        {
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // After destroy m_view is null, so any later use depends on the visibility checks in
            // handleNotificationInner.
            m_view = null;
        }

        protected override void doHideWindowInner()
        {
            
        }

        protected void initData()
        {
            m_view.updateMyNum();
        }

        protected override void addEvent()
        {
            // Only the close button is wired here; the buy and energy buttons get the view itself
            // as their listener in its onInitWrapper.
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
        }



        #region IUIButtonWrapperEventListener implementation

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Clicks from any other wrapper fall through with no effect.
            if (wrapper.Equals(m_view.m_btnClose))
            {
                hideWindow();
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

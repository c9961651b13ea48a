/*
 * Runs the pet shop popup as a PureMVC mediator. doInitUIs fetches the view, fixes the shop type
 * to 9 and links the view back to this mediator. Preparing the window clears the view and requests
 * shop data for type 9; the list itself arrives later through MG_SHOP_NOTI. Incoming notifications
 * update the view only while the window is visible, and those carrying a shop type must match
 * m_shopType. The close button hides the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;
using com.bridano.v2.character;
using com.bridano.v2.item;
using CyviDor;
namespace CyviDor
{
    public class NPetShopMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private NPetShopView m_view;
        /// <summary>
        /// Set to 9 in doInitUIs; initData sends the literal 9, so the two agree only while this
        /// stays 9.
        /// </summary>
        public int m_shopType;
        /// <summary>
        /// Registers the mediator name, the view prefab type, a centred pivot and the popup layer
        /// with the base window mediator.
        /// </summary>
        public NPetShopMediator()
            : base(
            mediatorName: "NPET_SHOP_MEDIATOR"
            , viewType: "NPetShopPF"
            , winArea: UIWidget.Pivot.Center
            , layerIndex: CommonEnumDefine.WindowLayerIndex.Popup
        )
        {

        }



        #region override methods
        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<NPetShopView>();
            m_shopType = 9;
            m_view.m_mediator = this;
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("MG_SHOP_NOTI");
            listInnerNotifies.Add("MG_SHOP_ITEM_REFREASH_NOTI");
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.DAY_LIMIT_NOTI);
            listInnerNotifies.Add("MG_COUNT_DOWN");
            listInnerNotifies.Add("MG_COUNT_END");
        }


        /// <summary>
        /// Each branch returns early while the window is hidden, so updates arriving then are
        /// dropped; doPrepareWindow reloads the data on the next show.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.DAY_LIMIT_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.setLimit();
            }
            else if (notification.Name.Equals("MG_COUNT_DOWN")
                || notification.Name.Equals("MG_COUNT_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // The body is unboxed to int, so a notification with a non-int body throws here.
                int tType = (int)notification.Body;
                if (tType != m_shopType)
                {
                    return;
                }

                m_view.onTimeCount();
            }
            else if (notification.Name.Equals("MG_SHOP_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                int tType = (int)notification.Body;
                if (tType != m_shopType)
                {
                    return;
                }

                // Pulls the list for this shop type from the item controller, not from the
                // notification body.
                List<AttrKeyValue> l = ApplicationControllerCenter.instance.itemController.getMgShopList(tType);
                m_view.setShopList(l);
            }
            else if (notification.Name.Equals("MG_SHOP_ITEM_REFREASH_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                int tType = (int)notification.Body;
                if (tType != m_shopType)
                {
                    return;
                }

                m_view.refreshList();
            }

            else if (notification.Name.Equals(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.updateMyPoint();
            }

        }

        protected override void doPrepareWindow()
        {
            // Reset comes before initData so that stale entries are gone before the new request
            // goes out.
            m_view.reset();
            initData();
        }

        protected override void doShowWindowInner()
        {

        }

        protected override void doHideWindowInner()
        {
        }

        /// <summary>
        /// 销毁窗口
        /// override by sub
        ///  Destroy window resource
        /// </summary>
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // The view reference is dropped after the base class destroys the window resources.
            m_view = null;
        }


        #endregion
        #region methods
        protected void initData()
        {
            m_view.setLimit();
            m_view.setMyPoint();
            // Asks for shop data; the reply comes back as MG_SHOP_NOTI with the type in its body.
            SendNotification("GET_MG_SHOP_DO", 9);
        }
        #endregion

        #region widget event methods
        protected override void addEvent()
        {
            // Paired with removeEvent; the close button is the only control this mediator listens
            // to.
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }

        #endregion


        #region IUIButtonWrapperEventListener Members

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only the close button is registered, so other wrappers fall through with no effect.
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

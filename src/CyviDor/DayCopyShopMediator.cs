/*
 * Runs a popup shop window over a DayCopyShopView component. Each open resets the view, shows the
 * player's points and sends GET_MG_SHOP_DO with shop type 5. The goods list is filled when
 * MG_SHOP_NOTI comes back with body 5. Currency changes refresh only the points, item changes go
 * through updateMy, and MG_SHOP_ITEM_REFREASH_NOTI refreshes the list already shown. The close
 * button is the only control the mediator listens to, and it hides the window.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;


using UnityEngine;
using PureMVC.Patterns;

namespace CyviDor
{
	/// <summary>
	/// Shop window for the DIBINGSHANGDIAN shop type; it shares the MG_SHOP notifications with
	/// other shops and filters them by type.
	/// </summary>
	public class DayCopyShopMediator : BaseWindowApplicationViewMediator,IUIButtonWrapperEventListener
	{
        private DayCopyShopView m_view;

        protected int m_serverToldCopyID;

        public DayCopyShopMediator()
            : base("DAYCOPY_SHOP_MEDIATOR", "DayCopyShopPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1,true)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            // Every handler and addEvent/removeEvent read this field, so it must be set before any
            // of them run.
            m_view = view.GetComponent<DayCopyShopView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.ITEM_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.MG_SHOP_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.MG_SHOP_ITEM_REFREASH_NOTI);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            // Each branch returns at once while the window is hidden; the fresh request sent on
            // the next open replaces any update missed in the meantime.
            if (notification.Name == ApplicationNotificationCenter.MG_SHOP_ITEM_REFREASH_NOTI)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The body is the shop type as an int; replies meant for other shop windows are
                // ignored.
                int model = (int)notification.Body;
                if (model != (int)5)
                {
                    return;
                }
                m_view.refreshList();
            }
            else if (notification.Name == ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Only the shown points change here; the goods list is left as it is.
                m_view.updateMyPoint();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.MG_SHOP_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                int model = (int)notification.Body;
                // This 5 must match the type that initData sends, or the reply is dropped and the
                // list stays empty.
                if (model != (int)5)
                {
                    return;
                }
                m_view.setShopList();
            }
            else if (notification.Name == ApplicationNotificationCenter.ITEM_INFO_NOTI)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.updateMy();
            }
        }

        protected override void doShowWindowInner()
        {

        }

        /// <summary>
        /// Runs on every open: resets the view, shows the current points, and requests the goods
        /// list again.
        /// </summary>
        protected override void doPrepareWindow()
        {
            initData();
        }

        protected override void doHideWindowInner()
        {

        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // Set to null after the base teardown, so the destroyed view component is no longer
            // held.
            m_view = null;
        }     

        protected void initData()
        {
            // The reset runs before the request, so setShopList fills a freshly reset view when
            // the reply arrives.
            m_view.reset();
            m_view.updateMyPoint();
            // The goods arrive later through MG_SHOP_NOTI, and only while the window is visible.
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_MG_SHOP_DO, 5);
        }

        protected override void addEvent()
        {
            // This mediator is the listener, and removeEvent must remove it from the same button.
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Any wrapper other than the close button falls through and does nothing.
            if(wrapper.Equals(m_view.m_btnClose))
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

	}
}

/*
 * Drives a shop popup window: it binds to a `RiskShopWrapper` view, refreshes that view from four
 * notifications, and hides the window from its close button. When the window is prepared,
 * `initData` resets the view, redraws the point display and sends `GET_MG_SHOP_DO` with body 2.
 * The shop-list notifications are then accepted only when their body is also 2, which keeps this
 * window to that one shop value. Every notification branch does nothing while the window is
 * hidden, so a hidden window is only brought up to date by the next prepare.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;


using UnityEngine;
using PureMVC.Patterns;

namespace CyviDor
{
	public class CampusShopMediator : BaseWindowApplicationViewMediator,IUIButtonWrapperEventListener
	{
        private RiskShopWrapper m_view;

        protected int m_serverToldCopyID;

        public CampusShopMediator()
            : base("CAMPUS_SHOP_MEDIATOR", "RishShopPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1,true)
        {
        }

        /// <summary>
        /// `GetComponent` gives null if the view lacks a `RiskShopWrapper`, and every later method
        /// dereferences `m_view`, so the prefab must carry that component.
        /// </summary>
        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<RiskShopWrapper>();
            
            string buffIconPath = string.Format(ResourcePath.BUFF_ICON_SAMLL_ATLAS);
            // The atlas is loaded synchronously, with the same path passed as both arguments, and
            // handed to the view for its icons.
            m_view.m_atlas = (UIAtlas)ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, buffIconPath, buffIconPath);
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.ITEM_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.MG_SHOP_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.MG_SHOP_ITEM_REFREASH_NOTI);
        }

        /// <summary>
        /// Each branch first returns while the window is hidden, so notifications sent during that
        /// time are dropped rather than queued.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name == ApplicationNotificationCenter.MG_SHOP_ITEM_REFREASH_NOTI)
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The body is unboxed straight to int, so a notification of this name with a
                // non-int body would throw `InvalidCastException`.
                int model = (int)notification.Body;
                if (model != (int)2)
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
                m_view.updateMyPoint();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.MG_SHOP_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                int model = (int)notification.Body;
                if (model != (int)2)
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
            m_view = null;
        }     

        /// <summary>
        /// Order matters: the view is reset before the points are redrawn, and the data request
        /// goes out last, so the list filled by a later `MG_SHOP_NOTI` lands in an already reset
        /// view.
        /// </summary>
        protected void initData()
        {
            m_view.reset();
            m_view.updateMyPoint();
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_MG_SHOP_DO, 2);
        }

        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }

        /// <summary>
        /// Only the close button is handled; clicks from any other wrapper fall through and are
        /// ignored.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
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

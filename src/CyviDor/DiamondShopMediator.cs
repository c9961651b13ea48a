/*
 * Mediator for the diamond shop popup window, wired through PureMVC notifications. An open request
 * sets m_showShopType and shows the window; doPrepareWindow then resets the view to that type, and
 * initData asks for every shop type the view lists. The MG_SHOP_NOTI replies fill the list when
 * the type is one the view handles. Update notifications are dropped while the window is hidden.
 * Hiding records that the window has been opened, sends MG_SHOP_BUY_JUDGE_NOTI and clears the
 * type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

namespace CyviDor
{
    #region Mediator
	public class DiamondShopMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{

		private DiamondShopView m_view;
		/// <summary>
		/// Set once the window has been hidden at least once; read through isOpenOnce.
		/// </summary>
		private bool m_bOpenOnce;
		/// <summary>
		/// Shop type to open with; set by open notifications before showMediator and reset to 0 on
		/// hide.
		/// </summary>
		private int m_showShopType;

		public DiamondShopMediator()
			: base("DIAMOND_SHOP_MEDIATOR", "DiamondShopPF",
				UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup,
				18, true)
		{

		}

		protected override void doInitUIs(GameObject view)
		{

			m_view = view.GetComponent<DiamondShopView>();
			// Back-reference so the view can reach this mediator.
			m_view.m_mediator = this;
		}

		public bool isOpenOnce()
		{
			return m_bOpenOnce;
		}

		public void setOpenOnce(bool open)
		{
			m_bOpenOnce = open;
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("MG_SHOP_NOTI");
			listInnerNotifies.Add("MG_SHOP_ITEM_REFREASH_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");

			listInnerNotifies.Add("MG_COUNT_DOWN");
			listInnerNotifies.Add("MG_COUNT_END");
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
			listInnerNotifies.Add("ACT_COUNT_DOWN");
			listInnerNotifies.Add("ACT_COUNT_END");

			listInnerNotifies.Add("VIP_LEVEL_UP");
			listInnerNotifies.Add("OPEN_D_SHOPBY");
			listInnerNotifies.Add("OPEN_GANG_SHOP");

            listInnerNotifies.Add("OPEN_D_SHOP_1");//装备商城
            listInnerNotifies.Add("OPEN_D_SHOP_3");//公司福利
            listInnerNotifies.Add("OPEN_D_SHOP_5");//公会商店
            listInnerNotifies.Add("OPEN_D_SHOP_6");//PVP商店
            listInnerNotifies.Add("OPEN_D_SHOP_12");//英雄商店
            listInnerNotifies.Add("OPEN_D_SHOP_9");//节时炼金商店
            listInnerNotifies.Add("OPEN_D_SHOP_8");//消耗品商店
		}

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_D_SHOPBY"))
            {
                // The body must be a boxed int shop type; any other body throws on the cast.
                m_showShopType = (int)notification.Body;
                GameFunction.showMediator("DIAMOND_SHOP_MEDIATOR");
            }
            else if (notification.Name.Contains("OPEN_D_SHOP_"))
            {
                var m = notification.Name;
                // The suffix after the prefix is the shop type, so OPEN_D_SHOP_12 gives 12;
                // OPEN_D_SHOPBY is handled above and doesn't contain the underscore prefix.
                // int.Parse throws on a non-numeric suffix.
                string subStr = m.Substring("OPEN_D_SHOP_".Length);
                int key = int.Parse(subStr);
                // Shop types missing from config table 75 leave the window closed.
                MagicShopConfigData config = CDMC.instance.getData(75, key) as MagicShopConfigData;
                if (config == null)
                {
                    return;
                }
                m_showShopType = key;
                GameFunction.showMediator("DIAMOND_SHOP_MEDIATOR");
            }
            else if (notification.Name.Equals("OPEN_GANG_SHOP"))
            {
                // Reroutes as OPEN_D_SHOPBY with type 5, which then takes the first branch.
                SendNotification("OPEN_D_SHOPBY", 5);
            }
            else if (notification.Name.Equals("MG_SHOP_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                int shopKey = (int)notification.Body;

                // Replies for shop types the view doesn't handle are ignored.
                if (m_view.isShopType(shopKey))
                {
                    m_view.setShopList(shopKey);
                }
            }
            else if (notification.Name.Equals("VIP_LEVEL_UP"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.refreshList();
                m_view.setVipState();
            }
            else if (notification.Name.Equals("DAY_LIMIT_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.setLimit();
            }
            else if (notification.Name.Equals("ACT_COUNT_DOWN") || notification.Name.Equals("ACT_COUNT_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                
                int id = (int)notification.Body;

                // Only the activity tied to the Day7ShopWrapper updates its countdown; other
                // activity ids are ignored.
                if (id != m_view.m_day7ShopWrapper.m_actID)
                {
                    return;
                }
                m_view.m_day7ShopWrapper.onTimeCount();
            }
            else if (notification.Name.Equals("MG_COUNT_DOWN") || notification.Name.Equals("MG_COUNT_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }


                int shopKey = (int)notification.Body;

                if (m_view.isShopType(shopKey))
                {
                    // Timer ticks and ends for shown shop types refresh the view's countdown.
                    m_view.onTimeCount();
                }
            }
            else if (notification.Name.Equals("MG_SHOP_ITEM_REFREASH_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                int shopKey = (int)notification.Body;

                if (m_view.isShopType(shopKey))
                {
                    m_view.refreshList();
                }
            }
            else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                //刷新金币钻石值
                m_view.setMyPoint();
                // Currency changes can alter affordability and limits, so the list and the limit
                // display are refreshed after the points.
                m_view.refreshList();
                m_view.setLimit();
            }
        }

        protected override void doPrepareWindow()
        {
            // Runs before the window shows, using the type set by the open notification.
            m_view.reset(m_showShopType);
            initData();
        }

        protected override void doShowWindowInner()
        {

        }

        protected override void doHideWindowInner()
        {
            setOpenOnce(true);

            SendNotification("MG_SHOP_BUY_JUDGE_NOTI");

            // Cleared so that a later open that doesn't set a type prepares the view with 0.
            m_showShopType = 0;
        }

        protected void initData()
        {
            m_view.setLimit();

            m_view.setMyPoint();

            // One GET_MG_SHOP_DO request per listed shop type; the list fills as each MG_SHOP_NOTI
            // reply arrives while the window is visible.
            foreach (int shopType in m_view.m_totleShopTypeList)
            {
                SendNotification("GET_MG_SHOP_DO",shopType);
            }


        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();

            m_view = null;
        }

		protected override void addEvent()
        {

            // Paired with removeEvent so the close button listener is added and removed together.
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
    #endregion
}

/*
 * Mediates a shop popup for the shop type held in m_shopType. On prepare it resets the view, sets
 * the title, day limit and point balance, then requests the goods with "GET_MG_SHOP_DO".
 * Shop-list, refresh and timer notifications carry a shop type in their body. They are applied
 * only while the window is visible and only when that type matches m_shopType. Day-limit and
 * currency changes refresh their parts whatever the type. "OPEN_SHOP_BY" with type 2 opens a
 * different mediator, not this one.
 */
using System.Collections.Generic;
using com.bridano.v2.character;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
	public class PKShopMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private PKShopView m_view;

		/// <summary>
		/// Nothing in this class assigns this field, so it must be set before the window is
		/// prepared. initData sends it as the request type, and the handlers filter by it.
		/// </summary>
		public int m_shopType;

		public PKShopMediator()
			: base("PK_SHOP_MEDIATOR", "PkShopPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null)
		{
		}

		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<PKShopView>();
			// Gives the view a back reference to this mediator.
			m_view.m_mediator = this;
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("OPEN_SHOP_BY");
			listInnerNotifies.Add("MG_SHOP_NOTI");
			listInnerNotifies.Add("MG_SHOP_ITEM_REFREASH_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
			listInnerNotifies.Add("MG_COUNT_DOWN");
			listInnerNotifies.Add("MG_COUNT_END");
		}

		protected override void handleNotificationInner(INotification notification)
		{
			string name = notification.Name;
			if (name == null)
			{
				return;
			}
			if (!(name == "OPEN_SHOP_BY"))
			{
				if (name == "MG_COUNT_DOWN" || name == "MG_COUNT_END")
				{
					if (!isWindowVisibled())
					{
						return;
					}
					// The body must be a boxed int. Countdown ticks for other shops are ignored.
					int shopType = (int)notification.Body;
					if (shopType != m_shopType)
					{
						return;
					}
					m_view.onTimeCount();
				}
				else if (name == "DAY_LIMIT_NOTI")
				{
					if (!isWindowVisibled())
					{
						return;
					}
					m_view.setLimit();
				}
				else if (name == "MG_SHOP_NOTI")
				{
					if (!isWindowVisibled())
					{
						return;
					}
					int shopType = (int)notification.Body;
					if (shopType != m_shopType)
					{
						return;
					}
					// The goods are read from the item controller by type; the notification only
					// signals that they are ready.
					List<AttrKeyValue> mgShopList = ApplicationControllerCenter.instance.itemController.getMgShopList(shopType);
					m_view.setShopList(mgShopList);
				}
				else if (name == "MG_SHOP_ITEM_REFREASH_NOTI")
				{
					if (!isWindowVisibled())
					{
						return;
					}
					int shopType = (int)notification.Body;
					if (shopType != m_shopType)
					{
						return;
					}
					m_view.refreshList();
				}
				else if (name == "CHAR_NUM_VALUE_CHANGE" && isWindowVisibled())
				{
					m_view.updateMyPoint();
				}
			}
			else
			{
				int shopType = (int)notification.Body;
				// Only type 2 is handled here, and it shows "CAMPUS_SHOP_MEDIATOR". Other types do
				// nothing in this handler.
				if (shopType == 2)
				{
					GameFunction.showMediator("CAMPUS_SHOP_MEDIATOR");
				}
			}
		}

		protected override void doPrepareWindow()
		{
			// All setup runs during prepare, and doShowWindowInner adds nothing.
			m_view.reset();
			m_view.setTitle();
			initData();
		}

		protected override void doShowWindowInner()
		{
		}

		protected override void doHideWindowInner()
		{
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			m_view = null;
		}

		protected void initData()
		{
			m_view.setLimit();
			m_view.setMyPoint();
			// The list is filled later by the "MG_SHOP_NOTI" handler, not here, and only if the
			// window is visible when that notification arrives.
			SendNotification("GET_MG_SHOP_DO", m_shopType);
		}

		protected override void addEvent()
		{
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
}

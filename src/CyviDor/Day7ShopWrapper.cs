/*
 * Drives a grid of shop item views for one shop type, paid for with a points currency and tied to
 * one timed activity. onInitWrapperCreate builds five grid rows from container templates, gathers
 * every item view they hold into m_mySelectList and listens for their buy clicks. setShopList
 * hides all views, then fills them in list order and activates their rows; refreshList later
 * rebinds only the visible ones. reset must run before a purchase, since it writes the shop type
 * into m_buyVO, which each buy click completes with the item key.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.gmactivity;
using UnityEngine;


namespace CyviDor
{
	class Day7ShopWrapper : UIWrapper,IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
	{
		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;

		/// <summary>
		/// Flat list of every item view across all rows, in row order; its count caps how many shop
		/// entries can be shown.
		/// </summary>
		protected List<Day7ShopItemWrapper> m_mySelectList;
		public TextFieldWrapper m_myScoreTxt;
		public TextFieldWrapper m_timeCountTxt;


		public UIImageButtonWrapper m_btnGold;


		/// <summary>
		/// Reused purchase payload created in onInitWrapper: m_key holds the shop type set by
		/// reset, m_value the item key written on each click.
		/// </summary>
		private KeyValueVO m_buyVO;
		public int m_shopType = 3;
		public int m_actID = 61000;

		/// <summary>
		/// Item views per grid row; createitem activates a new row at every multiple of this index.
		/// </summary>
		public static int PER_LINE_COUNT = 4;
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy);
			m_mySelectList = null;

			UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
			m_MyGrid = null;

			UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
			m_ScrollWrapper = null;

			UIWrapperHelper.instance.dispose(m_myScoreTxt, false, destroy);
			m_myScoreTxt = null;

			UIWrapperHelper.instance.dispose(m_timeCountTxt, false, destroy);
			m_timeCountTxt = null;


			UIWrapperHelper.instance.dispose(m_btnGold, false, destroy);
			m_btnGold = null;
		}

		protected override void onInitWrapperCreate()
		{
			if (m_mySelectList == null)
			{
				m_mySelectList = new List<Day7ShopItemWrapper>();
			}


			// Five rows are built whatever the shop size; their views stay hidden until createitem
			// fills them.
			for (int i = 0; i < 5; i++)
			{
				Day7ShopContainerTemplete template = null;
				GameObject item = null;

				item = m_MyGrid.createItem();
				template = item.GetComponent<Day7ShopContainerTemplete>();
				foreach (Day7ShopItemWrapper wrapper in template.m_bagList)
				{

					m_mySelectList.Add(wrapper);
					wrapper.m_btnBuy.addListener(this);
					wrapper.m_btnBuy.buttonKey = "buy";
					wrapper.m_orgCostTxt.m_label.initOrigianColor();
					wrapper.m_dragHookWrapper.setParam(wrapper.m_dragHookWrapper.y);
				}
			}
		}


		public void onClickHookWrapper(ButtonHookWrapper wrapper)
		{

		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.buttonKey.Equals("buy"))
			{
				UIImageButtonWrapper btn = (UIImageButtonWrapper)wrapper;
				// When the button's sprite param is 0, the VIP prompt opens instead of a purchase
				// and the button stays visible.
				if (((int)btn.sprite.getParam()) == 0)
				{
					ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
					return;
				}

				// Hiding the button first keeps a second click from sending the same purchase.
				wrapper.hide();
				int key = ((int)btn.getParam());
				m_buyVO.m_value = key;
				ApplicationFacade.getInstance().SendNotification("BUY_MG_SHOP_DO", m_buyVO);
			}
			else if (wrapper.Equals(m_btnGold))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
			}

		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{

		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{

		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();

			if (m_mySelectList == null)
			{
				m_mySelectList = new List<Day7ShopItemWrapper>();
			}

			m_buyVO = new KeyValueVO(0, 0);
			m_btnGold.addListener(this);
		}

		public void setMyPoint()
		{
			int consumeType = 8;
			// The score is the player's count of consume type 8; it is also stored as the text's
			// param.
			int score = ConsumeUtility.getMyCountBy(consumeType);
			m_myScoreTxt.m_label.text = score.ToString();
			m_myScoreTxt.setParam(score);
		}

		public void updateMyPoint()
		{
			setMyPoint();
		}

		public void onTimeCount()
		{
			ActivityInfo info = AppCC.instance.mailController.getGMActivity(m_actID);
			int leftTime = 0;
			// With no activity info the countdown shows zero time left.
			if (info != null)
			{
				leftTime = info.lefttime;
			}
			m_timeCountTxt.m_content.text = GameFunction.getCountDownStr(leftTime);
		}

		private void createitem(List<AttrKeyValue> list)
		{
			int i = 0;
			int line = 0;
			foreach (AttrKeyValue attr in list)
			{
				// Entries beyond the number of views are dropped.
				if (i >= m_mySelectList.Count)
				{
					break;
				}

				Day7ShopItemWrapper view = m_mySelectList[i];
				view.setDetails(attr);
				view.show();
				// With 4 per row, indexes 0, 4 and 8 activate rows 0, 1 and 2, so nine entries
				// open three rows.
				if (i % PER_LINE_COUNT == 0)
				{
					m_MyGrid.activeItemAt(line);
					line++;
				}
				i++;
			}

			m_ScrollWrapper.scrollToTop(true);
		}

		public void reset()
		{
			resetList();

			m_buyVO.m_key = m_shopType;
		}


		private void resetList()
		{
			// All rows are deactivated and all views hidden, so a shorter list leaves no stale
			// items; setShopType gives each view the shop it queries.
			m_MyGrid.deactiveItems();
			m_ScrollWrapper.scrollToTop(true);
			foreach (var view in m_mySelectList)
			{
				view.setShopType(m_shopType);
				view.hide();
			}
		}

		public void refreshList()
		{
			foreach (Day7ShopItemWrapper view in m_mySelectList)
			{
				// Only shown views that already carry an item key are rebound; the current entry
				// comes from the item controller, and a missing entry leaves the view as it was.
				if (!view.visible)
				{
					continue;
				}

				if (view.getParam() == null)
				{
					continue;
				}
				int key = ((int)view.getParam());
				AttrKeyValue attr = ApplicationControllerCenter.instance.itemController.getMgShopItem(m_shopType, key);
				if (attr == null)
				{
					continue;
				}
				view.setDetails(attr);
			}
		}

		private int Compare(AttrKeyValue xConfig, AttrKeyValue yConfig)
		{
			MagicShopItemInfoConfigData xShopConfig = ConfigDataManagerCenter.getInstance().getData(78, xConfig.key) as MagicShopItemInfoConfigData;
			MagicShopItemInfoConfigData yShopConfig = ConfigDataManagerCenter.getInstance().getData(78, yConfig.key) as MagicShopItemInfoConfigData;
			ItemConfigData xItem = ConfigDataManagerCenter.getItemConfig(xShopConfig.getItemID());
			ItemConfigData yItem = ConfigDataManagerCenter.getItemConfig(yShopConfig.getItemID());

			return UtilityFunction.compareInt(yItem.getID(), xItem.getID());
		}

		public void setShopList(List<AttrKeyValue> list)
		{
			resetList();

			createitem(list);
			onTimeCount();
		}
	}
}

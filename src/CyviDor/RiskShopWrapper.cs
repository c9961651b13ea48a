/*
 * Runs a shop window: it fills a scrolling grid of pooled item buttons from a shop list, shows
 * details of the selected entry and sends a purchase notification. onInitWrapperCreate builds ten
 * grid rows and collects their buttons into m_mySelectList, which later methods index into.
 * setShopList sorts the shop list with Compare, clears the grid through resetList, and then
 * createitem binds entries to buttons in order and clicks the first one. A click on a bound button
 * runs setCheck for the selection animation and setBuyState to fill the detail panel and store the
 * entry key on m_btnBuy. onUIButtonWrapperClick reads that key when it sends "BUY_MG_SHOP_DO", and
 * refreshList rebinds buttons in place and reselects that key.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.character;

namespace CyviDor
{
	internal class RiskShopWrapper : UIWindowWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
	{
		/// <summary>
		/// Buttons per grid row. createitem activates the next row each time the button index is a
		/// multiple of this value. For example, 20 entries activate rows 0, 1 and 2, at indexes 0,
		/// 8 and 16.
		/// </summary>
		public  static int PER_LINE_COUNT=8;
		
		public UIImageButtonWrapper m_btnClose;
		
		public UIScrollItemGridWrapper m_MyGrid;
		
		public UIScrollViewWrapper m_ScrollWrapper;
		
		/// <summary>
		/// Every button of every pre-created row, in row order. An entry's position in the sorted
		/// shop list is the index of the button it is bound to.
		/// </summary>
		protected List<ButtonHookWrapper> m_mySelectList;
		
		protected List<BagContainerTemplete> m_LineList;
		
		public TextFieldWrapper m_nameTxt;
		
		public TextFieldWrapper m_needTxt;
		
		public TextFieldWrapper m_myScoreTxt;
		
		public UIImageButtonWrapper m_btnBuy;
		
		public UILabelWrapper m_needGradeTxt;
		
		public TextFieldWrapper m_buffTxt;
		
		public TextFieldWrapper m_buffTimeTxt;
		
		/// <summary>
		/// Reused payload for the purchase notification. reset sets its key to 2, and a buy click
		/// writes the entry key into its value. It is created in onInitWrapper, so that must run
		/// before reset or a buy click.
		/// </summary>
		protected KeyValueVO m_buyVO;
		
		private TweenPosition m_selectedTween;
		
		[UnityEngine.HideInInspector]
		public UIAtlas m_atlas;

		private List<AttrKeyValue> m_tempList;
		private List<AttrKeyValue> m_lockList;
		private List<AttrKeyValue> m_unLockList;
		
		/// <summary>
		/// Disposes each child wrapper through UIWrapperHelper and nulls its field, so the window
		/// no longer references them afterwards.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			
			UIWrapperHelper.instance.dispose(m_buffTimeTxt, false, destroy, true);
			m_buffTimeTxt = null;
			
			UIWrapperHelper.instance.dispose(m_buffTxt, false, destroy, true);
			m_buffTxt = null;
			
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			
			UIWrapperHelper.instance.dispose(m_needGradeTxt, false, destroy, true);
			m_needGradeTxt = null;
			
			UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
			m_MyGrid = null;
			
			UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
			m_ScrollWrapper = null;

			UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
			m_nameTxt = null;
			
			UIWrapperHelper.instance.dispose(m_needTxt, false, destroy, true);
			m_needTxt = null;
			
			UIWrapperHelper.instance.dispose(m_myScoreTxt, false, destroy, true);
			m_myScoreTxt = null;
			
			UIWrapperHelper.instance.dispose(m_btnBuy, false, destroy, true);
			m_btnBuy = null;

			
			m_atlas = null;
		}
		
		protected override void onInitWrapperCreate()
		{
			if(m_mySelectList == null)
			{
				m_mySelectList = new List<ButtonHookWrapper>();
			}
			
			// The button pool is fixed here. createitem stops at m_mySelectList.Count, so shop
			// entries beyond the buttons of these ten rows are not shown.
			for (int i = 0; i < 10; i++) 
			{
				BagContainerTemplete linelist = null;
				UnityEngine.GameObject lineObj = null;
				
				lineObj = m_MyGrid.createItem();
				linelist = lineObj.GetComponent<BagContainerTemplete>();
				
				// Each button reports clicks to this window and starts unselected. Its final
				// buttonKey is "buy", the key onClickHookWrapper checks. Its starting local y is
				// stored as its drag hook's param, so setCheck can return it to that height.
				foreach (ButtonHookWrapper item in linelist.m_bagList) 
				{
					item.addListener(this);
					item.buttonKey = "bagitem";
					item.buttonKey = "buy";
					item.m_selectFilter.hide();
					m_mySelectList.Add(item);
					item.m_dragHookWrapper.setParam(item.m_dragHookWrapper.y);
				}
				
			}
		}
		
		
		/// <summary>
		/// Retargets a tween on every pooled button. The given button shows its filter and
		/// ping-pongs between its stored base y and base y plus BagView.OFFECT. For example, a base
		/// of 0 and an offset of 10 move it from 0 to 10 and back. Every other button hides its
		/// filter and tweens once from its current position back to its base, so a previously
		/// selected button settles.
		/// </summary>
		private void setCheck(ButtonHookWrapper wrapper)
		{
			foreach (ButtonHookWrapper item in m_mySelectList) 
			{
				m_selectedTween = null;
				
				if(m_selectedTween == null)
				{
					// Reuses the drag hook's TweenPosition and adds one only when none exists.
					m_selectedTween = item.m_dragHookWrapper.gameObject.GetComponent<TweenPosition>();
				}
				
				if(m_selectedTween == null)
				{
					m_selectedTween = item.m_dragHookWrapper.gameObject.AddComponent<TweenPosition>();
				}
				
				UnityEngine.Vector3 pos = item.m_dragHookWrapper.transform.localPosition;
				float fromY = (float)item.m_dragHookWrapper.getParam();
				if(wrapper.Equals(item))
				{
					item.m_selectFilter.show();
					pos.y = fromY;
					m_selectedTween.from = pos;
					pos.y = fromY + BagView.OFFECT;
					m_selectedTween.to =pos;
					m_selectedTween.style = UITweener.Style.PingPong;
					m_selectedTween.duration = 1.0f;
				}
				else
				{
					item.m_selectFilter.hide();
					m_selectedTween.from =pos;
					pos.y = fromY ;
					m_selectedTween.to = pos ;
					m_selectedTween.style = UITweener.Style.Once;
					m_selectedTween.duration = BagView.OFFECT_DURATION;
				}
				
				// Real time drives the tween. ResetToBeginning restarts it from the new from
				// position even if an earlier tween was midway.
				m_selectedTween.ignoreTimeScale = true;
				m_selectedTween.ResetToBeginning();
				m_selectedTween.PlayForward();
			}
			
		}

		/// <summary>
		/// Reads the item id that setBuyState stored on m_nameTxt.m_content2 and shows how many of
		/// that item the player holds. reset stores 0 there.
		/// </summary>
		public void updateMy()
		{
			int k = (int)m_nameTxt.m_content2.getParam();
			int count = AppCC.instance.itemController.getTotalItemCount(k);
			
			m_nameTxt.m_content2.text = count.ToString();
		}
		
		/// <summary>
		/// Fills the detail panel for a shop key. It looks up the shop config in table 78 and then
		/// the item that entry sells.
		/// </summary>
		private void setBuyState(int key)
		{
			m_btnBuy.setParam(key);
			m_btnBuy.show();
			
			AttrKeyValue itemInfo = ApplicationControllerCenter.instance.itemController.getMgShopItem(2, key);
			
			MagicShopItemInfoConfigData mgData = ConfigDataManagerCenter.getInstance().getData(78, key) as MagicShopItemInfoConfigData; 
			ItemConfigData itemData = ConfigDataManagerCenter.getItemConfig(mgData.getItemID());
			
			m_buffTxt.hide();
			m_buffTimeTxt.hide();
			
			// Items with function type 9 show a buff row. The buff config is found from the item's
			// first function value, and its icon, description and CD are shown, the CD formatted
			// as an hour countdown.
			if(itemData.getFuncType() == 9)
			{
				m_buffTxt.show();
				m_buffTimeTxt.show();
				
				int buff_id = itemData.getFunValueList()[0];
				BuffConfigData buffData = ConfigDataManagerCenter.getInstance().getData(117, buff_id) as BuffConfigData;
				KeyValueVO descVO = buffData.getAddParamVO();
				
				m_buffTxt.m_content.text = buffData.getDesc();
				m_buffTxt.m_SP.atlas = m_atlas;
				m_buffTxt.m_SP.spriteName = buffData.getIconID().ToString();
				
				string time = GameFunction.getCountDownStrHour(buffData.getCD());
				m_buffTimeTxt.m_content.text = time;
			}
			
			m_nameTxt.m_label.text = itemData.getName();
			m_nameTxt.m_content.text = itemData.getDesc();
			m_nameTxt.m_content2.setParam(itemData.getId());
			
			updateMy();
			
			// The first consume entry gives the displayed price. isConsumeSatisfy over the full
			// consume data decides whether buying is enabled.
			KeyValueVO consumeVO = ConsumeUtility.getComsumeListFirstVO(mgData.getConsume().m_key,mgData.getConsume().m_value);
			
			m_needTxt.m_content.text = consumeVO.m_value.ToString();
			bool isCan = ConsumeUtility.isConsumeSatisfy(mgData.getConsume().m_key, mgData.getConsume().m_value);
			
			if(!isCan)
			{
				m_btnBuy.isEnabled = false;
			}
			else
			{
				m_btnBuy.isEnabled = true;
			}
			m_btnBuy.setParam(key);
			
			int mylevel = AppCC.instance.campusApplicationcontroller().getMaxPlayerGradeId();
			int needLevel = mgData.getCampusGrade();
			// This check comes after the show call above, so it wins. If the player's max grade is
			// below the required grade, the buy button is hidden even when affordable, and a
			// message naming the required grade replaces it.
			if(mylevel < needLevel)
			{
				CampusGradeConfigData vipInfoData = ConfigDataManagerCenter.getInstance().getData(93, needLevel) as CampusGradeConfigData;
				
				m_btnBuy.hide();
				m_needGradeTxt.show();
				m_needGradeTxt.text = LanguageConfig.instance.getCommonString(504, vipInfoData.getName());
			}
			else
			{
				m_btnBuy.show();
				m_needGradeTxt.hide();
			}
			
		}
		
		/// <summary>
		/// Reacts only to buttons keyed "buy" whose m_key is not empty. setCheck runs before
		/// setBuyState, which reads the shop key that setItemData stored as the button param.
		/// </summary>
		public void onClickHookWrapper(ButtonHookWrapper wrapper)
		{
			if(wrapper.buttonKey.Equals("buy"))
			{
				if(wrapper.m_key.Equals(string.Empty))
				{
					return;
				}
				
				setCheck(wrapper);
				
				setBuyState((int)wrapper.getParam());
			}
		}
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals (m_btnBuy)) 
			{
				// The key comes from the param setBuyState put on m_btnBuy.
				int key = (int)((IUIParamWrapper)wrapper).getParam();
				m_buyVO.m_value = key;
				
				ApplicationFacade.getInstance().SendNotification("BUY_MG_SHOP_DO", m_buyVO);
			}
		}
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
			
		}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{

		}
		/// <summary>
		/// Both init methods create m_mySelectList only when it is null, so whichever runs second
		/// keeps the buttons already collected.
		/// </summary>
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			if(m_mySelectList == null)
			{
				m_mySelectList = new List<ButtonHookWrapper>();
			}
			
			m_buyVO  = new KeyValueVO(0,0);
			
			m_btnBuy.addListener(this);

			m_tempList = new List<AttrKeyValue>();
			m_lockList = new List<AttrKeyValue>();
			m_unLockList = new List<AttrKeyValue>();
		}
		public void updateMyPoint()
		{
			RoleData mydata = ApplicationControllerCenter.instance.myPlayerApplicationController().getRoleData();
			m_myScoreTxt.m_content.text = ConsumeUtility.getMyCountBy(26,string.Empty).ToString();
		}
		/// <summary>
		/// Binds entries in list order to pool buttons until the buttons run out. Grid row j is
		/// activated when the index reaches j times PER_LINE_COUNT. For example, 9 entries activate
		/// row 0 at index 0 and row 1 at index 8. With an empty list nothing is clicked, so the
		/// detail panel stays as reset left it.
		/// </summary>
		private void createitem(List<AttrKeyValue> list)
		{
			int i = 0 ;
			int j = 0 ;
			ButtonHookWrapper index0_wrapper = null;
			foreach (AttrKeyValue item in list) 
			{
				if( i>= m_mySelectList.Count)
				{
					break;
				}
				ButtonHookWrapper wrapper = m_mySelectList[i] as ButtonHookWrapper;
				
				setItemData(wrapper,item);
				wrapper.m_selectFilter.hide();
				wrapper.show();
				
				if(index0_wrapper == null)
				{
					index0_wrapper = wrapper;
				}
				
				if(i % PER_LINE_COUNT==0)
				{
					m_MyGrid.activeItemAt(j);
					j++;
				}
				i++;
				
			}
			
			m_ScrollWrapper.scrollToTop(true);
			
			if(index0_wrapper != null)
			{
				// Clicking the first bound button selects it and fills the detail panel for it.
				index0_wrapper.notifyClick(true);
			}
		}
		
		/// <summary>
		/// Sets a button's price from the first consume entry and its icon from the item icon atlas
		/// by item id. It stores the shop key as the param that click handling and refreshList read
		/// back. m_userWrapper is shown when the player's grade is below the entry's required
		/// grade.
		/// </summary>
		private void setItemData(ButtonHookWrapper wrapper , AttrKeyValue itemInfo)
		{
			MagicShopItemInfoConfigData mgData = ConfigDataManagerCenter.getInstance().getData(78, itemInfo.key) as MagicShopItemInfoConfigData;
			ItemConfigData itemData = ConfigDataManagerCenter.getItemConfig(mgData.getItemID());
			
			List<KeyValueVO> consumeVO = ConsumeUtility.getComsumeList(mgData.getConsume().m_key,mgData.getConsume().m_value);
			
			wrapper.m_labelTxt.text = consumeVO[0].m_value.ToString();
			
			string atlas = ResourcePath.ITEM_ICON_ATLAS;
			
			wrapper.setHookData(atlas,mgData.getItemID().ToString(),1);
			
			wrapper.setParam(itemInfo.key);
			
			if(wrapper.m_Txt != null)
			{
				wrapper.m_Txt.show(); 
			}
			
			int mylevel = AppCC.instance.campusApplicationcontroller().getMaxPlayerGradeId();
			int needLevel = mgData.getCampusGrade();
			
			if(mylevel < needLevel)
			{
				wrapper.m_userWrapper.show();
			}
			else
			{
				wrapper.m_userWrapper.hide();
			}
			
		}
		
		/// <summary>
		/// Clears the grid and the detail texts and resets the purchase payload to key 2 and value
		/// 0.
		/// </summary>
		public void reset()
		{
			resetList();
			m_nameTxt.reset();
			m_buyVO.m_key = 2;
			m_buyVO.m_value = 0;
			
			m_nameTxt.m_label.text = string.Empty;
			m_nameTxt.m_content.text = string.Empty;
			m_needTxt.m_content.text = string.Empty;
			
			m_nameTxt.m_content2.setParam(0);			
			
		}
		
		/// <summary>
		/// Hides every grid row and the buy button, then resets every pooled button and hides its
		/// text and grade marker.
		/// </summary>
		private void resetList()
		{
			m_ScrollWrapper.scrollToTop(true);
			m_MyGrid.deactiveItems();			
			
			
			m_btnBuy.hide();
			foreach (ButtonHookWrapper wrapper in m_mySelectList) 
			{
				wrapper.reset();
				
				if(wrapper.m_Txt != null)
				{
					wrapper.m_Txt.hide(); 
				}
				wrapper.m_userWrapper.hide();
			}
		}
		
		/// <summary>
		/// Rebinds each button with a non-empty m_key from fresh shop data for its stored key. It
		/// then clicks the button whose key matches m_btnBuy's param, so the selection and buy
		/// state are recomputed. With no param on m_btnBuy, the key stays 0.
		/// </summary>
		public void refreshList()
		{
			int key = 0;
			
			if(m_btnBuy.getParam()!=null)
			{
				key = (int)m_btnBuy.getParam();
			}
			
			foreach(ButtonHookWrapper wrapper in m_mySelectList)
			{
				if(wrapper.m_key.Equals(string.Empty))
				{
					continue;
				}
				int _mgKey = (int)wrapper.getParam();
				
				AttrKeyValue _itemInfo = ApplicationControllerCenter.instance.itemController.getMgShopItem(2, _mgKey);
				
				setItemData(wrapper,_itemInfo);
				if(_mgKey == key)
				{
					wrapper.notifyClick(true);
				}
			}
		}


		/// <summary>
		/// Orders entries by the function type of the buff behind each item's first function value,
		/// then by that buff's add-param key, then by required grade, each compared with
		/// compareInt. A missing buff config counts as 0 for both buff values. For example, if both
		/// buff types are 1 and the param keys are 3 and 5, the result is compareInt(3, 5).
		/// </summary>
		private int Compare(AttrKeyValue itemX, AttrKeyValue itemY) 
		{
			MagicShopItemInfoConfigData mgDataX = ConfigDataManagerCenter.getInstance().getData(78, itemX.key) as MagicShopItemInfoConfigData; 
			MagicShopItemInfoConfigData mgDataY = ConfigDataManagerCenter.getInstance().getData(78, itemY.key) as MagicShopItemInfoConfigData;
			ItemConfigData itemDataX = ConfigDataManagerCenter.getItemConfig(mgDataX.getItemID());
			ItemConfigData itemDataY = ConfigDataManagerCenter.getItemConfig(mgDataY.getItemID());
			
			BuffConfigData bDataX = ConfigDataManagerCenter.getInstance().getData(117, itemDataX.getFunValueList()[0]) as BuffConfigData;
			BuffConfigData bDataY = ConfigDataManagerCenter.getInstance().getData(117, itemDataY.getFunValueList()[0]) as BuffConfigData;

		   	int x_type = 0;
			int y_type = 0;
			int x_type2 = 0;
			int y_type2 = 0;
			
			if (bDataX != null) 
			{
				x_type = bDataX.getFunType ();
				x_type2 = bDataX.getAddParamVO().m_key;
			}
			if (bDataY != null) 
			{
				y_type = bDataY.getFunType ();
				y_type2 = bDataY.getAddParamVO().m_key;
			}

			int ans = UtilityFunction.compareInt(x_type,y_type);
			if(ans == 0)
			{
				ans = UtilityFunction.compareInt(x_type2,y_type2);
			}
			if(ans == 0)
			{
				ans = UtilityFunction.compareInt(mgDataX.getCampusGrade(),mgDataY.getCampusGrade());
			}
			return ans;
		}

		/// <summary>
		/// Fetches the list for shop 2 and sorts it in place. It then clears the grid before
		/// binding, so stale rows are hidden first.
		/// </summary>
		public void setShopList()
		{
			List<AttrKeyValue> list = ApplicationControllerCenter.instance.itemController.getMgShopList(2);
			
			m_tempList.Clear();
			m_lockList.Clear();
			m_unLockList.Clear();
			
			int maxClassGradeId = AppCC.instance.campusApplicationcontroller().getMaxPlayerGradeId();

			list.Sort(Compare);
			
			resetList();
			
			createitem(list);
		}
		
	}
}

/*
 * Runs a shop window that shows purchasable items in a scrolling grid of reusable item slots,
 * shows details for the selected item, and sends buy, refresh and VIP actions out as
 * notifications. onInitWrapperCreate builds the slots once. setShopList then sorts the entries,
 * hides all slots, fills them in order and auto-selects one. A selection, whether clicked or
 * simulated by defaultSelect, goes through onClickHookWrapper to setCheck, which animates the
 * slot, and then to setBuyState, which fills the detail panel. The buy button's param holds the
 * selected shop key. It is shared by setBuyState, defaultSelect and the buy click. m_mediator must
 * be assigned before reset, setShopList or setMyPoint, since they read its shop type.
 */
namespace CyviDor
{
	using com.bridano.v2.character;

	using UnityEngine;

	using System;
	using System.Collections.Generic;

	class NPetShopView : UIWindowWrapper
		,IPromptEventListener
		,IUIButtonWrapperEventListener
		,IButtonHookWrapperEventListenr
	{
		public UIImageButtonWrapper m_btnClose;

		public UIWrapper m_leftContainer;
		public UIScrollItemGridWrapper m_MyGrid;

		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// Flat list of every item slot across all grid rows, in grid order; createitem maps the
		/// i-th sorted shop entry to the i-th slot.
		/// </summary>
		protected List<PkShopItemWrapper> m_mySelectList;

		public UIImageButtonWrapper m_btnRefresh;

		//details
		public UIWrapper m_detailsWrapper;
		public ButtonHookWrapper m_nameTxt;
		public TextFieldWrapper m_contentTxt;
		public UIImageButtonWrapper m_btnBuy;
		public UISpriteWrapper m_sellOutSP;
		public TextFieldWrapper m_myItemTxt;
		public TextFieldWrapper m_WeaponTxt;
		public List<TextFieldWrapper> m_attriList;
		/// <summary>
		/// Buy request payload: reset sets the key to the shop type, and a buy click sets the value
		/// to the item key; it is created in onInitWrapper, so reset must run after that.
		/// </summary>
		protected KeyValueVO m_buyVO;

		//point
		public UIWrapper m_leftTopContainer;
		public TextFieldWrapper m_myScoreTxt;
		public TextFieldWrapper m_timeCountTxt;
		public TextFieldWrapper m_goldTxt;
		public UIImageButtonWrapper m_btnGold;

		protected int m_countIndex;

		public NPetShopMediator m_mediator;

		TweenPosition m_selectedTween;

		public UISpriteWrapper m_zhezhaoSP;

		public List<UIWrapper> m_diamondList;

		/// <summary>
		/// Reused preview item describing a pet at its initial exp, rank and star, fed to
		/// getNPetAddOnBy to list the attributes the purchased pet would start with.
		/// </summary>
		private com.bridano.v2.item.ClientItem info;

		/// <summary>
		/// Set true by createitem or refreshList when any shown slot reports zero purchases left.
		/// </summary>
		private bool hasLeftZeroItem;

		/// <summary>
		/// Set by setMyPoint from the shop's normal count and passed to every slot's setDetails, so
		/// setMyPoint must run before setShopList for it to take effect.
		/// </summary>
		private bool m_showLimitSP = true;

		public static int PER_LINE_COUNT = 4;

		/// <summary>
		/// Each child wrapper goes through the helper with the caller's destroy flag, and its field
		/// is then nulled.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_btnGold,false,destroy,true);
			this.m_btnGold = null;
			UIWrapperHelper.instance.dispose(this.m_goldTxt, false, destroy, true);
			this.m_goldTxt = null;
			UIWrapperHelper.instance.dispose(this.m_timeCountTxt, false, destroy, true);
			this.m_timeCountTxt = null;
			UIWrapperHelper.instance.dispose(this.m_myScoreTxt, false, destroy, true);
			this.m_myScoreTxt = null;
			UIWrapperHelper.instance.dispose(this.m_leftTopContainer, false, destroy, true);
			this.m_leftTopContainer = null;
			UIWrapperHelper.instance.dispose(this.m_WeaponTxt, false, destroy, true);
			this.m_WeaponTxt = null;
			UIWrapperHelper.instance.dispose(this.m_zhezhaoSP, false, destroy, true);
			this.m_zhezhaoSP = null;
			UIWrapperHelper.instance.dispose<UIWrapper>(this.m_diamondList, false, destroy, true);
			this.m_diamondList = null;
			UIWrapperHelper.instance.dispose<PkShopItemWrapper>(this.m_mySelectList,false,destroy,true);
			this.m_mySelectList = null;
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose(this.m_btnRefresh, false, destroy, true);
			this.m_btnRefresh = null;
			UIWrapperHelper.instance.dispose(this.m_leftContainer, false, destroy, true);
			this.m_leftContainer = null;
			UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
			this.m_MyGrid = null;
			UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
			this.m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_detailsWrapper, false, destroy, true);
			this.m_detailsWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
			this.m_nameTxt = null;
			UIWrapperHelper.instance.dispose(this.m_contentTxt, false, destroy, true);
			this.m_contentTxt = null;
			UIWrapperHelper.instance.dispose(this.m_btnBuy, false, destroy, true);
			this.m_btnBuy = null;
			UIWrapperHelper.instance.dispose(this.m_myItemTxt, false, destroy, true);
			this.m_myItemTxt = null;
			UIWrapperHelper.instance.dispose(this.m_leftTopContainer,false,destroy,true);
			this.m_leftTopContainer = null;
			UIWrapperHelper.instance.dispose(this.m_myScoreTxt,false,destroy,true);
			this.m_myScoreTxt = null;
			UIWrapperHelper.instance.dispose(this.m_timeCountTxt,false,destroy,true);
			this.m_timeCountTxt = null;
			UIWrapperHelper.instance.dispose(this.m_zhezhaoSP,false,destroy,true);
			this.m_zhezhaoSP = null;
		}

		/// <summary>
		/// For each slot, adds a TweenPosition to its drag hook, with duration
		/// BagView.OFFECT_DURATION and ignoring time scale. The clicked slot shows its filter and
		/// tweens from its resting y up by BagView.OFFECT. Every other slot hides its filter and
		/// tweens from wherever it is back to its resting y. Example: with resting y 0 and an
		/// offset of 10, the new pick moves 0→10 and the previously raised one moves 10→0.
		/// </summary>
		void setCheck(ButtonHookWrapper wrapper)
		{
			foreach (PkShopItemWrapper pkWrapper in m_mySelectList)
			{
				m_selectedTween = null;
				if(m_selectedTween==null)
				{
					m_selectedTween = pkWrapper.m_dragHookWrapper.gameObject.AddComponent<TweenPosition>();
				}
				Vector3 pos = pkWrapper.m_dragHookWrapper.transform.localPosition;
				// The param holds the resting y recorded in onInitWrapperCreate, so targets are
				// measured from that rather than from a possibly raised current position.
				float y = (float)pkWrapper.m_dragHookWrapper.getParam();
				m_selectedTween.ignoreTimeScale = true;
				m_selectedTween.duration = BagView.OFFECT_DURATION;
				if(wrapper.Equals(pkWrapper))
				{
					pkWrapper.m_selectFilter.show();
					pos.y = y;
					m_selectedTween.from = pos;
					pos.y = y+BagView.OFFECT;
					m_selectedTween.to = pos;
				}
				else
				{
					pkWrapper.m_selectFilter.hide();
					m_selectedTween.from = pos;
					pos.y = y;
					m_selectedTween.to = pos;
				}
			}
		}

		/// <summary>
		/// Creates 10 grid rows up front. Every slot in each row template's m_bagList is appended
		/// to m_mySelectList and registered with this view. Capacity is therefore 10 rows times the
		/// slots per template, and createitem drops any entries beyond it.
		/// </summary>
		protected override void onInitWrapperCreate()
		{
			if(m_mySelectList==null)
			{
				m_mySelectList = new List<PkShopItemWrapper>();
			}

			for(int i=0;i<10;i++)
			{
				PKShopContainerTemplete container = null;
				GameObject item = null;

				item = m_MyGrid.createItem();
				container = item.GetComponent<PKShopContainerTemplete>();

				foreach (PkShopItemWrapper itemWrapper in container.m_bagList)
				{
					m_mySelectList.Add(itemWrapper);
					itemWrapper.addListener(this);
					itemWrapper.buttonKey = "bagitem";
					// "buy" is the key onClickHookWrapper matches to treat a slot click as a
					// selection.
					itemWrapper.buttonKey = "buy";
					itemWrapper.m_selectFilter.hide();
					// Records the drag hook's starting y before any tween moves it, as the base
					// that setCheck tweens from and to.
					itemWrapper.m_dragHookWrapper.setParam(itemWrapper.m_dragHookWrapper.y);
				}
			}
		}

		/// <summary>
		/// Looks up the cost of the next refresh (doneCount+1; for example, after 2 refreshes the
		/// third is priced). With no cost config the refresh button is hidden. Otherwise the first
		/// consume entry is stored on the button, read back on click and shown in the cost prompt.
		/// </summary>
		public void setLimit()
		{
			LimitInfo info = AppCC.instance.myPlayerController.getDayLimitInfo(52);
			KeyValueVO God = ConfigDataManagerCenter.getMgRefreshConsume(info.doneCount+1,9);
			if(God==null)
			{
				m_btnRefresh.hide();
				return;
			}
			KeyValueVO temp = ConsumeUtility.getComsumeListFirstVO(God.m_key,God.m_value);
			m_btnRefresh.show();
			m_btnRefresh.setParam(temp);
		}

		/// <summary>
		/// Fills the detail panel for one shop key and decides the buy button's state. The key is
		/// stored on the buy button so defaultSelect can reselect it and the buy click can read it.
		/// </summary>
		void setBuyState(int key)
		{
			m_btnBuy.setParam(key);
			m_btnBuy.show();
			AttrKeyValue shopItem = ApplicationControllerCenter.instance.itemController.getMgShopItem(m_mediator.m_shopType, key);
			MagicShopItemInfoConfigData itemInfo = ConfigDataManagerCenter.getInstance().getData(78,key) as MagicShopItemInfoConfigData;
			//name
			ItemConfigData nameInfo = ConfigDataManagerCenter.getItemConfig(itemInfo.getItemID());

			UIUtility.hookLazyObjectWithWords(itemInfo.getItemID(),string.Empty,this.m_nameTxt);
			//my count
			int mycount = ConsumeUtility.getMyCountBy(itemInfo.getItemID(),string.Empty);
			m_myItemTxt.m_content.text = mycount.ToString();
			m_myItemTxt.show();

			m_nameTxt.m_labelTxt.text = nameInfo.getName();
			// The count suffix is cleared here and set again further down only when the item comes
			// in stacks.
			m_nameTxt.m_Txt.text = string.Empty;
			//description
			m_contentTxt.m_content.text = nameInfo.getDesc();

			// The pet section stays hidden unless the item's extra value resolves to a pet config.
			m_WeaponTxt.hide();
			NPetConfigData config = ConfigDataManagerCenter.getInstance().getData(194, nameInfo.getExtra()) as NPetConfigData;
			if(config!=null)
			{
				ItemConfigData itemConfigData = ConfigDataManagerCenter.getItemConfig(config.getId());
				m_WeaponTxt.show();
				m_WeaponTxt.m_content.text = itemConfigData.getPetHtmlName(1);
				if(info==null)
				{
					info = new com.bridano.v2.item.ClientItem();
				}

				int petID = config.getId();

				//get config info
				NPetEnhanceConfigData mEnhanceConfig = ConfigDataManagerCenter.getConfigByExp(config.getEnhanceID(),config.getInitEnhanceExp());

				// Level comes from the enhance config matching the initial exp; luck is zeroed so
				// the preview reflects a fresh pet.
				info.base_id = petID;
				info.pet_exp = config.getInitEnhanceExp();
				info.pet_lv = mEnhanceConfig.getLevel();
				info.pet_rank = config.getInitRank();
				info.pet_star = config.getInitStar();
				info.pet_luck = 0;

				// All attribute rows and stone markers are hidden first so nothing from a
				// previously selected item remains.
				foreach (TextFieldWrapper f in m_attriList)
				{
					f.hide();
				}

				foreach (UIWrapper item  in m_diamondList)
				{
					item.hide();
				}

				// Shows one marker per stone, capped by the marker count; for example, 5 stones
				// with 3 markers shows 3.
				for(int i=0;i<config.getStoneCount();i++)
				{
					if(i>=m_diamondList.Count)
					{
						break;
					}
					UIWrapper stoneMarker = m_diamondList[i];
					stoneMarker.show();
				}
				
				int index = 0;
				
				Dictionary<int,int> addOns = AppCC.instance.itemController.getNPetAddOnBy(info);
				// Attributes fill rows in the dictionary's enumeration order, and any beyond the
				// available rows are not shown.
				foreach (int attrKey in addOns.Keys)
				{
					if(index>=m_attriList.Count)
					{
						break;
					}
					int attrValue = addOns[attrKey];
					TextFieldWrapper attrField = m_attriList[index];
					attrField.m_bgSP.spriteName=StringUtils.combine("icon_pkAttr_",attrKey);
					string valueStr = ConfigDataUtility.getPkAttrValueStrWithouTitle(attrKey,attrValue,"f1");
					attrField.m_content.text = valueStr;
					attrField.show();
					index++;
				}
			}
			// For example, a count of 3 shows "x3" beside the name.
			if(itemInfo.getCount()>1)
			{
				m_nameTxt.m_Txt.text = StringUtils.combine("x",itemInfo.getCount().ToString());
			}
			m_btnBuy.show();
			m_sellOutSP.hide();
			// A negative limit skips the remaining-count check entirely.
			if(itemInfo.getLimitCount()<0)
			{
				m_btnBuy.isEnabled = true;
			}
			else
			{
				int temp = itemInfo.getLimitCount();
				// Remaining equals limit minus purchased, clamped at 0. Example: limit 3 with 3
				// bought gives 0, so the button is replaced by the sold-out sprite; 5 bought gives
				// -2, which is clamped to 0.
				int left = temp-shopItem.value;
				if(left<0)
				{
					left =0;
				}
				if(left==0)
				{
					m_btnBuy.hide();
					m_sellOutSP.show();
				}

				m_btnBuy.isEnabled = true;
			}

			
			// The affordability check runs last, so it overrides the enables above when the player
			// cannot pay.
			bool isSatisfy = ConsumeUtility.isConsumeSatisfy(itemInfo.getConsume().m_key,itemInfo.getConsume().m_value);
			if(!isSatisfy)
			{
				m_btnBuy.isEnabled = false;
			}
			//re-assgin
			m_btnBuy.setParam(key);
		}


		/// <summary>
		/// The slot's param is unboxed as the int shop key, so a slot clicked while its param is
		/// null would throw.
		/// </summary>
		public void onClickHookWrapper(ButtonHookWrapper wrapper)
		{
			if(wrapper.buttonKey.Equals("buy"))
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiItemSelect,false,false);
				setCheck(wrapper);
				this.setBuyState((int)wrapper.getParam());
			}
		}

		/// <summary>
		/// Acts only on Ok with the "refresh" tag that onUIButtonWrapperClick passed to the cost
		/// prompt; the current shop type is sent with it.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			if(buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string temp = (string)param;
				if(temp.Equals("refresh"))
				{
					ApplicationFacade.getInstance().SendNotification("REFRESH_MG_SHOP_DO",m_mediator.m_shopType);
				}
			}
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnBuy))	
			{
				int key =(int)wrapper.getParam();
				// m_buyVO's key already holds the shop type from reset, so only the item key is
				// filled in here.
				m_buyVO.m_value = key;
				ApplicationFacade.getInstance().SendNotification("BUY_MG_SHOP_DO",m_buyVO);
			}
			else if(wrapper.Equals(m_btnGold))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
			}
			else if(wrapper.Equals(m_btnRefresh))
			{
				string des = LanguageConfig.instance.getCommonString(496);
				// This is the cost entry setLimit stored; "refresh" comes back as the param of
				// onPromptResponse.
				KeyValueVO value =(KeyValueVO) wrapper.getParam();
				AppCC.instance.promptController.showPromptCostBox(des,value,"refresh",this,PromptDefine.AudioStyle.Confirm);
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
			// The same null-guard appears in onInitWrapperCreate, so whichever hook runs first
			// creates the list and the other keeps it.
			if(m_mySelectList==null)
			{
				m_mySelectList = new List<PkShopItemWrapper>();
			}

			m_buyVO = new KeyValueVO(0,0);
			m_btnBuy.addListener(this);
			m_btnRefresh.addListener(this);
			m_btnGold.addListener(this);
		}

		/// <summary>
		/// A normal count of 0 turns off the limit sprite on slots. The score label shows the
		/// player's count for consume type 13 and keeps that value as its param, the baseline
		/// updateMyPoint animates from.
		/// </summary>
		public void setMyPoint()
		{
			MagicShopConfigData shopData=ConfigDataManagerCenter.getInstance().getData(75, m_mediator.m_shopType) as MagicShopConfigData;
			int normal = shopData.getNormalCount();
			if(normal==0)
			{
				m_showLimitSP = false;
			}
			else
			{
				m_showLimitSP = true;
			}
			
			int countType = 13;
			m_myScoreTxt.m_bgSP.spriteName = StringUtils.combine("attr",countType);
			int countValue = ConsumeUtility.getMyCountBy(countType,string.Empty);
			m_myScoreTxt.m_label.text = countValue.ToString();
			m_myScoreTxt.setParam(countValue);
			//gold
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			string value = GameFunction.formatNumberText(roleData.getGold());
			m_goldTxt.m_label.text = value;
		}
		
		/// <summary>
		/// Animates the score from the stored old value to the current one over 0.5, then stores
		/// the new value. The int unboxing needs setMyPoint to have run first.
		/// </summary>
		public void updateMyPoint()
		{
			int countType = 13;
			m_myScoreTxt.m_bgSP.spriteName = StringUtils.combine("attr",countType);
			
			int countValue = ConsumeUtility.getMyCountBy(countType,string.Empty);
			
			int pastValue = (int)m_myScoreTxt.getParam();
			
			m_myScoreTxt.m_label.setDynamicNum(pastValue,countValue,0.5f,0,null,null,false);
			
			//refresh
			m_myScoreTxt.setParam(countValue);
			
		}
		
		public void onTimeCount()
		{
			int now = ApplicationControllerCenter.instance.itemController.getMgShopRefreshLeftTime(m_mediator.m_shopType);
			string countDownStr = GameFunction.getCountDownStr(now,true);
			m_timeCountTxt.m_label.text = countDownStr;
		}

		/// <summary>
		/// Binds sorted entries to slots in order until slots run out and activates one grid row
		/// per 4 entries. Example: 9 entries activate rows at counts 0, 4 and 8, giving lineCount
		/// 3. More than 4 active rows shows the m_zhezhaoSP sprite.
		/// </summary>
		void createitem(List<AttrKeyValue> list)
		{
			int count = 0;

			int lineCount = 0;

			hasLeftZeroItem = false;
			
			foreach (AttrKeyValue item in list)
			{
				if(count>=m_mySelectList.Count)
				{
					break;
				}

				PkShopItemWrapper pkWrapper = m_mySelectList[count];
				// setDetails returns the remaining purchase count, and 0 marks the shop as having
				// a zero-left item.
				int left = pkWrapper.setDetails(item,m_showLimitSP);

				if(left==0)
				{
					hasLeftZeroItem = true;
				}

				if(count%4==0)
				{
					m_MyGrid.activeItemAt(lineCount);
					lineCount++;
				}
				pkWrapper.show();
				count++;
			}
			m_ScrollWrapper.scrollToTop(true);

			if(lineCount>4)
			{
				m_zhezhaoSP.show();
			}
			else
			{
				m_zhezhaoSP.hide();
			}
		}

		/// <summary>
		/// Clears the list and the detail panel and stamps the current shop type into m_buyVO's
		/// key.
		/// </summary>
		public void reset()
		{
			resetList();

			m_timeCountTxt.m_label.text = string.Empty;
			m_contentTxt.m_content.text = string.Empty;
			m_timeCountTxt.hide();

			m_myItemTxt.hide();

			m_nameTxt.reset();
			m_buyVO.m_key = m_mediator.m_shopType;

			m_detailsWrapper.hide();
		}

		/// <summary>
		/// Deactivates all rows and hides every slot after passing it the shop type, so createitem
		/// re-shows only the slots it fills.
		/// </summary>
		void resetList()
		{
			m_MyGrid.deactiveItems();
			m_ScrollWrapper.scrollToTop(true);
			m_btnBuy.hide();
			foreach (PkShopItemWrapper pkWrapper in m_mySelectList)
			{
				pkWrapper.setShopType(m_mediator.m_shopType);
				pkWrapper.hide();
			}
		}

		/// <summary>
		/// Updates remaining counts in place on visible, bound slots without rebuilding.
		/// defaultSelect then re-clicks the selection so the detail panel picks up new sold-out
		/// states.
		/// </summary>
		public void refreshList()
		{
			hasLeftZeroItem = false;

			foreach (PkShopItemWrapper temp in m_mySelectList)
			{
				if (!temp.visible)
				{
					continue;
				}
				if (temp.getParam()==null)
				{
					continue;
				}
				int left = temp.updateLeftCount();

				if(left==0)
				{
					hasLeftZeroItem = true;
				}
			}
			defaultSelect();
		}

		/// <summary>
		/// The quality arguments are passed as (y, x), reversing the order compareInt would give
		/// for (x, y).
		/// </summary>
		int Compare(AttrKeyValue xConfig, AttrKeyValue yConfig)
		{
			MagicShopItemInfoConfigData xBase = ConfigDataManagerCenter.getInstance().getData(78,xConfig.key) as MagicShopItemInfoConfigData;
			MagicShopItemInfoConfigData yBase = ConfigDataManagerCenter.getInstance().getData(78,yConfig.key) as MagicShopItemInfoConfigData;
			
			ItemConfigData xAttr = ConfigDataManagerCenter.getItemConfig(xBase.getItemID());
			ItemConfigData yAttr = ConfigDataManagerCenter.getItemConfig(yBase.getItemID());
			
			return UtilityFunction.compareInt(yAttr.getQuality(),xAttr.getQuality());
		}

		public void setShopList(List<AttrKeyValue> list)
		{
			//sort
			list.Sort(Compare);
			resetList();
			createitem(list);

			// This runs after createitem so that the visible slots and their params already exist
			// when a selection is made.
			defaultSelect();

			int now = ApplicationControllerCenter.instance.itemController.getMgShopRefreshLeftTime(m_mediator.m_shopType);
			this.onTimeCount();
		}

		/// <summary>
		/// Prefers the slot whose key matches the one last stored on the buy button. Otherwise it
		/// takes the first visible bound slot, and it then simulates a click on it. Before any
		/// selection the key is 0. If no slot is visible, nothing is selected.
		/// </summary>
		void defaultSelect()
		{
			int key =0;
			if(m_btnBuy.getParam()!=null)
			{
				key = (int)m_btnBuy.getParam();	
			}

			ButtonHookWrapper wrapper = null;

			ButtonHookWrapper firstVisible = null;

			foreach (PkShopItemWrapper pkWrapper in m_mySelectList)
			{
				if(!pkWrapper.visible)
				{
					continue;
				}
				if(pkWrapper.getParam()==null)
				{
					continue;
				}
				int shopKey = (int)pkWrapper.getParam();
				if(shopKey == key)
				{
					wrapper =  pkWrapper;
					break;
				}

				if(firstVisible == null)
				{
					firstVisible = pkWrapper;
				}
			}

			if(wrapper!=null)
			{
				wrapper.notifyClick(true);
			}
			else if(firstVisible!=null)
			{
				firstVisible.notifyClick(true);
			}
		}
	}
}

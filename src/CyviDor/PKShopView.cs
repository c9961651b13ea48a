/*
 * Drives a shop window whose grid of item slots, selection highlight, detail panel, refresh button
 * and point and gold readouts all depend on the shop type held by the mediator.
 * onInitWrapperCreate builds the slot rows once; setShopList then sorts the incoming items, clears
 * the slots with resetList, fills them through createitem and reselects one through defaultSelect.
 * A slot click runs onClickHookWrapper, which moves the highlight with setCheck and fills the
 * detail panel with setBuyState. Buy, refresh and VIP actions go out as facade notifications, and
 * refresh first asks for confirmation through a cost prompt that calls onPromptResponse. reset
 * must follow onInitWrapper, because it writes into m_buyVO.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.pkmatch;
using com.bridano.v2.character;
namespace CyviDor
{
	internal class PKShopView:UIWindowWrapper,IPromptEventListener,IUIButtonWrapperEventListener,IButtonHookWrapperEventListenr
	{
		public UIImageButtonWrapper m_btnClose;
		public UILabelWrapper m_titleTxt;
		public UIWrapper m_leftContainer;
		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// Number of slots in one grid row; createitem starts a new row after this many items and
		/// also compares the row count against it.
		/// </summary>
		public static int PER_LINE_COUNT=4;
		
		/// <summary>
		/// Every slot created in onInitWrapperCreate, in grid order; createitem fills them by index
		/// and the selection loops walk them all.
		/// </summary>
		protected List<PkShopItemWrapper> m_mySelectList;
		
		public UIImageButtonWrapper m_btnRefresh;
		
		public UIWrapper m_detailsWrapper;
		public ButtonHookWrapper m_nameTxt;
		public TextFieldWrapper m_contentTxt;
		
		public UIImageButtonWrapper m_btnBuy;
		
		public UISpriteWrapper m_sellOutSP;
		public TextFieldWrapper m_myItemTxt;
		
		public TextFieldWrapper m_WeaponTxt;
		public List<TextFieldWrapper> m_attriList;
		public TextFieldWrapper m_buffTxt;
		
		/// <summary>
		/// Reused buy request: reset stores the shop type in its key, and the buy click stores the
		/// chosen shop item key in its value before sending.
		/// </summary>
		protected KeyValueVO m_buyVO;
		
		public UIWrapper m_leftTopContainer;
		public TextFieldWrapper m_myScoreTxt;
		public TextFieldWrapper m_timeCountTxt;
		
		public TextFieldWrapper m_goldTxt;
		public UIImageButtonWrapper m_btnGold;
		
		protected int m_countIndex;
		public PKShopMediator m_mediator;
		
		/// <summary>
		/// Holds only the tween most recently handled inside the setCheck loop.
		/// </summary>
		private TweenPosition m_selectedTween;
		public UISpriteWrapper m_zhezhaoSP;
		/// <summary>
		/// Disposes each wrapper field listed here and nulls it, so the view must not be used after
		/// disposal.
		/// </summary>
		protected override void onDispose ( bool destroy)
		{
			base.onDispose (destroy);
			
			UIWrapperHelper.instance.dispose(m_buffTxt, false, destroy, true);
			m_buffTxt=null;
			
			UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
			m_mySelectList=null;
			
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose=null;
			UIWrapperHelper.instance.dispose(m_btnRefresh, false, destroy, true);
			m_btnRefresh=null;
			
			UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy, true);
			m_titleTxt=null;
			
			UIWrapperHelper.instance.dispose(m_leftContainer, false, destroy, true);
			m_leftContainer=null;
			
			UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
			m_MyGrid=null;
			
			UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
			m_ScrollWrapper=null;
			
			UIWrapperHelper.instance.dispose(m_detailsWrapper, false, destroy, true);
			m_detailsWrapper=null;
			UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
			m_nameTxt=null;
			UIWrapperHelper.instance.dispose(m_contentTxt, false, destroy, true);
			m_contentTxt=null;

			UIWrapperHelper.instance.dispose(m_btnBuy, false, destroy, true);
			m_btnBuy=null;
			
			UIWrapperHelper.instance.dispose(m_myItemTxt, false, destroy, true);
			m_myItemTxt=null;
			UIWrapperHelper.instance.dispose(m_leftTopContainer, false, destroy, true);
			m_leftTopContainer=null;
			
			UIWrapperHelper.instance.dispose(m_myScoreTxt, false, destroy, true);
			m_myScoreTxt=null;
			UIWrapperHelper.instance.dispose(m_timeCountTxt, false, destroy, true);
			m_timeCountTxt=null;
			
			UIWrapperHelper.instance.dispose(m_zhezhaoSP, false, destroy, true);
			m_zhezhaoSP=null;
		}
		
		/// <summary>
		/// Moves the clicked slot up and every other slot back to its resting height, and shows the
		/// selection filter only on the clicked slot.
		/// </summary>
		private void setCheck(ButtonHookWrapper wrapper)
		{
			
			foreach(PkShopItemWrapper item in m_mySelectList)
			{
				m_selectedTween = null;
				
				if (m_selectedTween == null) {
					m_selectedTween = item.m_dragHookWrapper.gameObject.AddComponent<TweenPosition>();
				}
							
				Vector3 pos = item.m_dragHookWrapper.transform.localPosition;
				// Resting local y stored in the drag hook's param by onInitWrapperCreate.
				float yOffect = (float)item.m_dragHookWrapper.getParam();
				
				m_selectedTween.ignoreTimeScale = true;
				m_selectedTween.duration = BagView.OFFECT_DURATION;
				
				if (wrapper.Equals(item)) {
					
					item.m_selectFilter.show();
	
					// The selected slot tweens from its resting y to resting y plus
					// BagView.OFFECT, for example 0 to 0 + OFFECT.
					pos.y = yOffect;
					m_selectedTween.from = pos;
					pos.y = yOffect + BagView.OFFECT;
					m_selectedTween.to = pos;
				}
				else {
					
					item.m_selectFilter.hide();
					
					// Unselected slots tween from wherever they are now back to their resting y,
					// so a previously raised slot drops back.
					m_selectedTween.from = pos;
					pos.y = yOffect;
					m_selectedTween.to = pos;
				}
			}
		}
		
		
		/// <summary>
		/// Creates ten grid rows and registers every slot in each row's template as a clickable
		/// shop slot with this view as listener.
		/// </summary>
		protected override void onInitWrapperCreate()
		{
			
			if(m_mySelectList==null){
				m_mySelectList=new List<PkShopItemWrapper>();
			}
			for(int i=0;i<10;i++){
				
				PKShopContainerTemplete gridWrapper=null;
				GameObject row=null;
				
				row = m_MyGrid.createItem();
				gridWrapper = row.GetComponent<PKShopContainerTemplete>();
				
				foreach(PkShopItemWrapper wrapper in gridWrapper.m_bagList){

					//加入到选择列表
					m_mySelectList.Add(wrapper);

					wrapper.addListener(this);
					wrapper.buttonKey="bagitem";
					
					wrapper.buttonKey="buy";
					wrapper.m_selectFilter.hide();
					// Saves the slot's starting y so setCheck can return it to this height later.
					wrapper.m_dragHookWrapper.setParam(wrapper.m_dragHookWrapper.y);
				}
			}
		}
		

		
		
		
		/// <summary>
		/// Shows the refresh button only for shop types 1, 12 and 5, which read daily limits 15, 55
		/// and 26, and stores the next refresh cost on the button.
		/// </summary>
		public void setLimit()
		{
			if(m_mediator.m_shopType == 1){
				LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(15);
				// Looks up the cost of the next refresh: after 2 refreshes today, doneCount + 1
				// asks for the cost of the 3rd.
				KeyValueVO refreshConsume = ConfigDataManagerCenter.getMgRefreshConsume(limitInfo.doneCount+1,1);
				
				// No cost configured for that refresh count hides the button.
				if(refreshConsume==null){
					m_btnRefresh.hide();
					return;
				}
				
				KeyValueVO firstConsume = ConsumeUtility.getComsumeListFirstVO(refreshConsume.m_key, refreshConsume.m_value);
				
				m_btnRefresh.show();
				// onUIButtonWrapperClick reads this KeyValueVO back when building the confirmation
				// prompt.
				m_btnRefresh.setParam(firstConsume);
				
			}else if(m_mediator.m_shopType == 12){
				LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(55);
				KeyValueVO refreshConsume = ConfigDataManagerCenter.getMgRefreshConsume(limitInfo.doneCount+1,12);
				
				if(refreshConsume==null){
					m_btnRefresh.hide();
					return;
				}
				
				KeyValueVO firstConsume = ConsumeUtility.getComsumeListFirstVO(refreshConsume.m_key, refreshConsume.m_value);
				
				m_btnRefresh.show();
				m_btnRefresh.setParam(firstConsume);
			}else if(m_mediator.m_shopType == 5){
				LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(26);
				KeyValueVO refreshConsume = ConfigDataManagerCenter.getMgRefreshConsume(limitInfo.doneCount+1,5);
				
				if(refreshConsume==null){
					m_btnRefresh.hide();
					return;
				}
				
				KeyValueVO firstConsume = ConsumeUtility.getComsumeListFirstVO(refreshConsume.m_key, refreshConsume.m_value);
				
				m_btnRefresh.show();
				m_btnRefresh.setParam(firstConsume);
				
			}else
			{
				// Other shop types have no refresh button.
				m_btnRefresh.hide();
				
			}
		}
		
		
		
		
		
		/// <summary>
		/// Fills the detail panel for one shop item key and decides whether the buy button is
		/// shown, hidden behind the sold-out mark, or disabled.
		/// </summary>
		private void setBuyState(int key)
		{
			m_btnBuy.setParam(key);
			m_btnBuy.show();
			
			// Its value is used as the count already bought; the remaining count is the item's
			// limit minus this value.
			AttrKeyValue attrKeyValue = ApplicationControllerCenter.instance.itemController.getMgShopItem(m_mediator.m_shopType, key);
			MagicShopItemInfoConfigData itemInfoConfigData = ConfigDataManagerCenter.getInstance().getData(78,key) as MagicShopItemInfoConfigData;
			
			ItemConfigData itemConfigData = ConfigDataManagerCenter.getItemConfig(itemInfoConfigData.getItemID());
			
			UIUtility.hookLazyObjectWithWords(itemInfoConfigData.getItemID(),"",m_nameTxt);
			
			int myItemCount = ConsumeUtility.getMyCountBy(itemInfoConfigData.getItemID(),"");
			m_myItemTxt.m_content.text=myItemCount.ToString();
			m_myItemTxt.show();
			// name
			m_nameTxt.m_labelTxt.text=itemConfigData.getName();
			// Cleared here and set again below only when the item is sold in stacks larger than
			// one.
			m_nameTxt.m_Txt.text = string.Empty;
			m_contentTxt.m_content.text = itemConfigData.getDesc();

			// Function type 3 items show weapon details, and the description is replaced with a
			// text built from the weapon's compose cost.
			if(itemConfigData.getFuncType() == 3)
			{
				
				m_WeaponTxt.show();
				
				int weaponId = itemConfigData.getWeaponChipCanMergeWeaponItemID();
				
				WeaponConfigData weaponConfigData = ConfigDataManagerCenter.getInstance().getData(48,weaponId) as WeaponConfigData;
				
				ItemConfigData weaponItemConfigData = ConfigDataManagerCenter.getItemConfig(weaponId);
				
				KeyValueVO weaponChipExchangeConsume = ConsumeUtility.getComsumeListFirstVO(weaponItemConfigData.getDiamondComposeConsume(), 1);
				
				m_contentTxt.m_content.text = LanguageConfig.instance.getCommonString(632,weaponChipExchangeConsume.m_value);
				
				m_WeaponTxt.m_label.text = weaponConfigData.getHtmName();
				m_WeaponTxt.m_SP.spriteName = "quality-"+itemConfigData.getQuality();
				
				// Attribute rows are hidden for this item type.
				foreach(TextFieldWrapper wrapper in m_attriList)
				{
					wrapper.hide();
				}
				
				int weapenBuffID = 0;
				
				WeaponBuffConfigData weaponBuffConfigData = ConfigDataManagerCenter.getInstance().getData(49,weapenBuffID) as WeaponBuffConfigData;

				if(weaponBuffConfigData!=null){
					m_buffTxt.m_SP.spriteName = "weapon-buff"+weaponBuffConfigData.getIcon();
					
					m_buffTxt.m_SP.snap();
					
					
					WeaponBuffLvConfigData weaponBuffLvConfigData = WeaponBuffLvConfigData.getWeaponBuffLvConfigBy(weapenBuffID,1,itemConfigData.getQuality(),weaponId);
					string desc = WeaponDetailsWrapper.getWeaponBuffDesc(weaponBuffConfigData,1,itemConfigData.getQuality(),weaponId);
					
					
					m_buffTxt.m_content.text = weaponBuffConfigData.getName()+":"+desc;
					m_buffTxt.show();
				}
				else {
					m_buffTxt.hide();
				}
			}
			else {
				m_WeaponTxt.hide();
			}
			//count
			
			if(itemInfoConfigData.getCount()>1)
			{
				// A stack of 5 shows as "x5" beside the name.
				m_nameTxt.m_Txt.text = "x"+itemInfoConfigData.getCount().ToString();
			}
			
//			isBuyable
			
			m_btnBuy.show();
			m_sellOutSP.hide();
			// A negative limit means unlimited purchases, so the button stays enabled and the
			// sold-out mark stays hidden.
			if(itemInfoConfigData.getLimitCount()<0){
				
				m_btnBuy.isEnabled = true;
			}
			else {
				int curBuyTotalCount = itemInfoConfigData.getLimitCount();
				// With a limit of 3 and 3 bought, leftCount is 0; if more were recorded than the
				// limit, the negative result is clamped to 0.
				int leftCount = curBuyTotalCount-attrKeyValue.value;
				
				if(leftCount<0)
				{
					leftCount=0;
				}
				
				//剩余次数为0 不显示购买按钮
				if(leftCount == 0)
				{
					// Sold out: the buy button is hidden and the sold-out mark is shown instead.
					m_btnBuy.hide();
					 
					m_sellOutSP.show();
				}
				
				m_btnBuy.isEnabled = true;
			}
			
			// When the player cannot pay the item's consume cost, the button is disabled, even if
			// it is still visible.
			bool isSatisfy = ConsumeUtility.isConsumeSatisfy(itemInfoConfigData.getConsume().m_key,itemInfoConfigData.getConsume().m_value);
			if(!isSatisfy)
			{
				m_btnBuy.isEnabled = false;
			}
			m_btnBuy.setParam(key);
		}
		
		
		/// <summary>
		/// Handles slot clicks; only slots whose buttonKey is "buy" react, and this path is also
		/// reached through notifyClick from defaultSelect.
		/// </summary>
		public void onClickHookWrapper(ButtonHookWrapper wrapper)
		{
			if(wrapper.buttonKey.Equals("buy"))
			{
				int shopItemkey = (int)wrapper.getParam();
				
				// A key of 0 marks a slot that resetList cleared and no item has filled since.
				if(shopItemkey==0){
					return;
				}
				ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiItemSelect);
				
				
				setCheck(wrapper);
				
				setBuyState(shopItemkey);
				
				// Plays tween queue 2 only when the detail panel is hidden, so it runs on the
				// first selection and not on later ones.
				if(!m_detailsWrapper.visible)
				{
					UITweenerWrapperManager.instance.playTweenerQueue("PkShopPF",2,null);
				}
			}
		}
		
		
		
		/// <summary>
		/// Only an Ok answer to the prompt tagged "refresh" sends the refresh request for the
		/// current shop type.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle,object param)
		{
			if(buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				
				string parm = (string)param;
				
				if(parm.Equals("refresh"))
				{
					ApplicationFacade.getInstance().SendNotification("REFRESH_MG_SHOP_DO",m_mediator.m_shopType);
				}
				
			}
		}
		
		
		
		
		
		
		/// <summary>
		/// Routes the three buttons registered in onInitWrapper: buy sends the purchase, gold opens
		/// VIP, and refresh opens a cost confirmation.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnBuy))
			{
				int key =(int)wrapper.getParam();
				
		
				// The key was placed on the button by setBuyState.
				m_buyVO.m_value = key;
				ApplicationFacade.getInstance().SendNotification("BUY_MG_SHOP_DO",m_buyVO);
			}
			else if(wrapper.Equals(m_btnGold))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
			}
			else if(wrapper.Equals(m_btnRefresh))
			{
				string content = LanguageConfig.instance.getCommonString(496);
				KeyValueVO refreshConsume = (KeyValueVO) wrapper.getParam();

				
				// Passes "refresh" as the prompt param and this view as the listener, so the
				// answer arrives in onPromptResponse.
				AppCC.instance.promptController.showPromptCostBox(content,refreshConsume,"refresh",this,PromptDefine.AudioStyle.Confirm);
			}
		}
		
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper,bool pressed)
		{
		}
		/// <summary>
		/// Must run before reset, which writes m_buyVO.m_key.
		/// </summary>
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			
			if(m_mySelectList==null){
				m_mySelectList=new List<PkShopItemWrapper>();
			}
			
			// Key and value start at 0 and are filled by reset and by the buy click.
			m_buyVO=new KeyValueVO(0,0);
			
			m_btnBuy.addListener(this);
			m_btnRefresh.addListener(this);
			m_btnGold.addListener(this);
		}
		
		/// <summary>
		/// Set by setMyPoint from the shop's normal count and passed to every slot's setDetails in
		/// createitem.
		/// </summary>
		bool m_showLimitSP=true;
		public void setMyPoint()
		{
			MagicShopConfigData shopConfigData = ConfigDataManagerCenter.getInstance().getData(75,m_mediator.m_shopType) as MagicShopConfigData;
			
			int normalCount = shopConfigData.getNormalCount();
			if(normalCount==0)
			{
				m_showLimitSP=false;
			}else
			{
				m_showLimitSP=true;
			}
			
			// Attribute id of the shop's point currency: type 1 uses 24, type 12 uses 16, type 5
			// uses 30, and any other type uses 9.
			int attrId =9;
			if(m_mediator.m_shopType == 1){
				attrId = 24;
			}else if(m_mediator.m_shopType == 12){
				attrId = 16;
			}else if(m_mediator.m_shopType == 5){
				attrId = 30;
			}
				

			
			m_myScoreTxt.m_bgSP.spriteName="attr"+attrId;
			int kPoint = ConsumeUtility.getMyCountBy(attrId);

			m_myScoreTxt.m_label.text = kPoint.ToString();
			// Stored as the starting value for the animated count in updateMyPoint.
			m_myScoreTxt.setParam(kPoint);
			
			
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			
			string goldText = GameFunction.formatNumberText( roleData.getGold() );
			
			m_goldTxt.m_label.text = goldText;
		}
		
		/// <summary>
		/// Updates the point and gold readouts after a change and animates the point count from the
		/// old value to the new one.
		/// </summary>
		public void updateMyPoint()
		{

			int attrId =9;
			if(m_mediator.m_shopType == 1){
				attrId = 24;
			}else if(m_mediator.m_shopType == 12){
				attrId = 16;
			}else if(m_mediator.m_shopType == 5){
				attrId = 30;
			}
			
			m_myScoreTxt.m_bgSP.spriteName="attr"+attrId;
			int kPoint = ConsumeUtility.getMyCountBy(attrId);
			
			// Reads the value stored by setMyPoint or by an earlier update; unboxing a null param
			// to int throws, so setMyPoint must run first.
			int oldKPoint = (int) m_myScoreTxt.getParam();
			
			// Counts from the old value to the new one over 0.5 seconds.
			m_myScoreTxt.m_label.setDynamicNum( oldKPoint,kPoint, 0.5f, 0f, null,null, false );

			m_myScoreTxt.setParam(kPoint);
			
			
			
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			
			string goldText = GameFunction.formatNumberText( roleData.getGold() );
			
			m_goldTxt.m_label.text = goldText;
		}
		
		/// <summary>
		/// Writes the remaining seconds until the shop's automatic refresh as a countdown string;
		/// callers repeat it to keep the text current.
		/// </summary>
		public void onTimeCount()
		{
			int leftTimeSecond = ApplicationControllerCenter.instance.itemController.getMgShopRefreshLeftTime(m_mediator.m_shopType);
			
			string timeCountingStr = GameFunction.getCountDownStr(leftTimeSecond, true);
			
			m_timeCountTxt.m_label.text = timeCountingStr;
		}
		
		/// <summary>
		/// Fills slots in list order, activating one grid row per PER_LINE_COUNT items; items
		/// beyond the number of slots are dropped.
		/// </summary>
		private void createitem(List<AttrKeyValue> list)
		{
			int i=0,row=0;
			
			hasLeftZeroItem=false;
			
			foreach(AttrKeyValue attrKeyValue in list)
			{
				// The ten rows limit how many items can be shown.
				if(i>=m_mySelectList.Count)
				{
					break;
				}
				
				PkShopItemWrapper wrapper = m_mySelectList[i];
				
				wrapper.show();
				
				int leftCount = wrapper.setDetails(attrKeyValue,m_showLimitSP);
				if(leftCount==0)
				{
					hasLeftZeroItem=true;
				}
				
				// With 9 items, indexes 0, 4 and 8 activate rows 0, 1 and 2, leaving row at 3.
				if(i%PER_LINE_COUNT==0){
					m_MyGrid.activeItemAt(row);
					
					row++;
				}
				
				i++;
			}
			
			m_ScrollWrapper.scrollToTop();
			
			// The mask shows only when more than four rows are active, which takes at least 17
			// items.
			if(row>PER_LINE_COUNT)
			{
				m_zhezhaoSP.show();
			}else
			{
				m_zhezhaoSP.hide();
			}
		}
		
		/// <summary>
		/// Clears the slots and detail texts for the current shop type; the buy request's key takes
		/// the shop type here.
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
			
			m_titleTxt.text = string.Empty;
			
			m_detailsWrapper.hide();
		}
		
		
		
		/// <summary>
		/// Plays tween queue 4 and sets the title for shop types 1, 12 and 5; other types keep the
		/// empty title from reset.
		/// </summary>
		public void setTitle()
		{
			if(m_mediator.m_shopType == 1)
			{
				UITweenerWrapperManager.instance.playTweenerQueue("PkShopPF",4,null);
				m_titleTxt.text = LanguageConfig.instance.getCommonString(282);
				
			}else if(m_mediator.m_shopType == 12){
				UITweenerWrapperManager.instance.playTweenerQueue("PkShopPF",4,null);
			
				
				m_titleTxt.text = LanguageConfig.instance.getCommonString(2291);
			}else if(m_mediator.m_shopType == 5){
				UITweenerWrapperManager.instance.playTweenerQueue("PkShopPF",4,null);
			
				
				m_titleTxt.text = LanguageConfig.instance.getCommonString(2300);
			}
		}
		
		
		/// <summary>
		/// Hides every row and slot, gives each slot the current shop type, and puts a 0 key on it,
		/// the value onClickHookWrapper ignores.
		/// </summary>
		private void resetList()
		{
			m_MyGrid.deactiveItems();
			m_ScrollWrapper.scrollToTop();
			
			m_btnBuy.hide();
			
			foreach(PkShopItemWrapper wrapper in m_mySelectList)
			{
				
				wrapper.setShopType(m_mediator.m_shopType);
				wrapper.resetWrapper();
				
				// The buy button's param is left as it was, so defaultSelect can still find the
				// last item shown after a reload.
				wrapper.setParam(0);
				wrapper.hide();
			}
		}
		
		/// <summary>
		/// Set true when any filled slot reports 0 remaining purchases; createitem and refreshList
		/// reset it before checking.
		/// </summary>
		bool hasLeftZeroItem=false;
		
		
		/// <summary>
		/// After a purchase or similar change, recomputes the remaining counts on visible filled
		/// slots and reselects so the detail panel matches.
		/// </summary>
		public void refreshList()
		{
			hasLeftZeroItem=false;
			foreach(PkShopItemWrapper wrapper in m_mySelectList)
			{
				if(!wrapper.visible)
				{
					continue;
				}
				
				// Slots without a param are skipped, as are hidden ones.
				if(wrapper.getParam()==null)
				{
					continue;
				}
				
				
				int leftCount = wrapper.updateLeftCount();
				
				if(leftCount==0)
				{
					hasLeftZeroItem=true;
				}
			}
			
			// Reselecting runs setBuyState again, which updates the buy button and sold-out mark.
			defaultSelect();
		}
		
		
		 /// <summary>
		 /// Orders shop items by the quality of their item configs; the arguments are passed as y
		 /// then x, which reverses compareInt's order.
		 /// </summary>
		 int Compare (AttrKeyValue xConfig, AttrKeyValue yConfig)
		{
			MagicShopItemInfoConfigData xShopItemInfoConfigData = ConfigDataManagerCenter.getInstance().getData(78,xConfig.key) as MagicShopItemInfoConfigData;
			
			
			MagicShopItemInfoConfigData yShopItemInfoConfigData = ConfigDataManagerCenter.getInstance().getData(78,yConfig.key) as MagicShopItemInfoConfigData;
			

			ItemConfigData xItemConfig = ConfigDataManagerCenter.getItemConfig(xShopItemInfoConfigData.getItemID());
			
			// A missing item config is logged and the pair is treated as equal.
			if(xItemConfig==null)
			{
				Debug.LogError("Shop Item ID Miss:"+xShopItemInfoConfigData.getItemID());
				return 0;
			}
			
			ItemConfigData yItemConfig = ConfigDataManagerCenter.getItemConfig(yShopItemInfoConfigData.getItemID());
			
			if(yItemConfig==null)
			{
				Debug.LogError("Shop Item ID Miss:"+yShopItemInfoConfigData.getItemID());
				return 0;
			}

			return UtilityFunction.compareInt( yItemConfig.getQuality(),xItemConfig.getQuality() ); 
		}
		
		/// <summary>
		/// Sorts the list in place, so the caller's list order changes.
		/// </summary>
		public void setShopList(List<AttrKeyValue> list)
		{
			
		
			// The sort must run before createitem, because slots are filled in list order.
			list.Sort(new System.Comparison<AttrKeyValue>(Compare));
			
			resetList();
			
			createitem(list);
			
			
			
			
			defaultSelect();
			
			
			int leftTimeSecond = ApplicationControllerCenter.instance.itemController.getMgShopRefreshLeftTime(m_mediator.m_shopType);
			
			onTimeCount();
		}
		
		
		/// <summary>
		/// Reselects the slot whose key matches the buy button's last key, otherwise the first
		/// visible filled slot, otherwise closes the detail panel.
		/// </summary>
		private void defaultSelect()
		{
			int lastBuyShopKey=0;
			// Holds the key setBuyState last put on the buy button, or 0 if none was set yet.
			if(m_btnBuy.getParam()!=null)
			{
				lastBuyShopKey =(int)m_btnBuy.getParam();
			}
			

			ButtonHookWrapper lastBuyWrapper=null;
			ButtonHookWrapper firstWrapper=null;
			
			
			foreach(PkShopItemWrapper sWrapper in m_mySelectList)
			{
				if(!sWrapper.visible)
				{
					continue;
				}
				
				if(sWrapper.getParam()==null)
				{
					continue;
				}
				
				int key = (int)sWrapper.getParam();

				// Breaks early, so the fallback firstWrapper is only used when no match is found.
				if(key==lastBuyShopKey)
				{
					lastBuyWrapper=sWrapper;
					break;
				}
				
				
				if(firstWrapper==null){
					firstWrapper=sWrapper;
				}
				
			}
			
			if(lastBuyWrapper!=null)
			{
				lastBuyWrapper.notifyClick();
			}
			else if(firstWrapper!=null)
			{
				firstWrapper.notifyClick();
			}

			else {
				
				// With nothing to select, tween queue 3 runs only if the detail panel is open.
				if(m_detailsWrapper.visible)
				{
					UITweenerWrapperManager.instance.playTweenerQueue("PkShopPF",3,null);
				}
			}
		}
		
		
	}
	
}

/*
 * Lists avatar suits in a scrolling grid, both owned items and unbought magic shop entries, shows
 * the details of the one clicked, and sends equip or buy requests. updateAvatarTap is the refresh
 * path: initAvatarList builds a list sorted by item ID, createitem fills the grid by reusing or
 * creating items, updateCurWear fills the equipped slot, and then a simulated click re-selects an
 * item. Each click goes through onClickHookWrapper, which runs setCheck and then changeAvatar.
 * changeAvatar sets the mode and param of the shared function button and updates m_curWearKey. The
 * button's click handler either sends the equip request or opens a cost prompt, whose Ok answer
 * sends the purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.item;

namespace CyviDor
{
	/// <summary>
	/// Registers itself as the listener for prompts, the function button and avatar item hooks, so
	/// every click on this view comes back into this class.
	/// </summary>
	class AvatarView : UIWrapper , IPromptEventListener , global::IUIButtonWrapperEventListener , IButtonHookWrapperEventListenr
	{
		////=============================
		// public field
		////============================
		public UIWrapper m_AvatarContainer;
		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// When the number of filled items reaches this value, createitem shows m_maskSP. With the
		/// default of 4, four items show it and three hide it.
		/// </summary>
		public int m_onePageCount =4;
		////=============================
		// private field
		////============================
		protected List<GameObject> m_mySelectList;
		/// <summary>
		/// True before the first createitem and again after reset. While true, createitem activates
		/// each item it fills and scrolls the grid to the top even when the item count has not
		/// changed.
		/// </summary>
		private bool m_bFirstSet = true;
		
		/*--------------------------------------------------------@功能部件-----------------------------------*/
		public UIWrapper m_myContainer;
		public AvatarItemWrapper m_equipAvatarWrapper;
		public UIWrapper m_detailsContainer;
		/// <summary>
		/// One button serves two actions. Its buttonKey is "equip" for owned items and a buy key
		/// otherwise. Its param is then the item's unique item_id (string) or the shop key (int),
		/// and the click and prompt handlers cast it to match.
		/// </summary>
		public UIImageButtonWrapper m_btnFun; // light
		public TextFieldWrapper m_nameTxt;
		public TextFieldWrapper m_countTxt;
		public UISpriteWrapper m_maskSP;// light
		/// <summary>
		/// Per-selection attribute labels. changeAvatar fills them in order and hides the rest.
		/// </summary>
		public List<TextFieldWrapper> m_attrList;
		/// <summary>
		/// Each label's object name is "attri_" followed by an attribute type number. onInitWrapper
		/// parses that number and stores it as the label's param.
		/// </summary>
		public List<TextFieldWrapper> m_totleAttrList;
		public UIAbstractEffectHookWrapper m_equipAnimation;
		/*--------------------------------------------------------@属性部件-----------------------------------*/
		[HideInInspector]
		public int m_curWearKey;

		/*--------------------------------------------------------@动态部件-----------------------------------*/
		public TextFieldWrapper m_countDownTxt;
		/// <summary>
		/// Purchase payload. Its key is fixed to 4 in onInitWrapper, and its value is set to the
		/// shop key just before BUY_MG_SHOP_DO is sent.
		/// </summary>
		protected KeyValueVO m_buyVO;
		
		/// <summary>
		/// Releases the child wrappers and the pooled grid objects, then nulls each field so no
		/// reference to them stays on this view.
		/// </summary>
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose<TextFieldWrapper> (m_attrList, false, destroy, true);
			m_attrList = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper> (m_totleAttrList, false, destroy, true);
			m_totleAttrList = null;
			UIWrapperHelper.instance.dispose (m_equipAnimation, false, destroy, true);
			m_equipAnimation = null;
			UIWrapperHelper.instance.dispose (m_AvatarContainer, false, destroy, true);
			m_AvatarContainer = null;
			UIWrapperHelper.instance.dispose (m_MyGrid, false, destroy, true);
			m_MyGrid = null;
			UIWrapperHelper.instance.dispose (m_ScrollWrapper, false, destroy, true);
			m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose<GameObject> (m_mySelectList, false, destroy, true);
			m_mySelectList = null;
			UIWrapperHelper.instance.dispose (m_myContainer, false, destroy, true);
			m_myContainer = null;
			UIWrapperHelper.instance.dispose (m_equipAvatarWrapper, false, destroy, true);
			m_equipAvatarWrapper = null;
			UIWrapperHelper.instance.dispose (m_detailsContainer, false, destroy, true);
			m_detailsContainer = null;
			UIWrapperHelper.instance.dispose (m_btnFun, false, destroy, true);
			m_btnFun = null;
			UIWrapperHelper.instance.dispose (m_nameTxt, false, destroy, true);
			m_nameTxt = null;
			UIWrapperHelper.instance.dispose (m_maskSP, false, destroy, true);
			m_maskSP = null;
		}
		
		/// <summary>
		/// m_mySelectList must exist before any other method runs, because setCheck, stopTimer,
		/// createitem and the lookups all index it. The grid is pre-filled with 20 items that are
		/// already wired to this listener.
		/// </summary>
		protected override void onInitWrapper ()
		{
			base.onInitWrapper();
			m_mySelectList=new List<GameObject>();
			m_equipAvatarWrapper.addListener(this as IButtonHookWrapperEventListenr);
			m_btnFun.addListener(this as global::IUIButtonWrapperEventListener);
			m_buyVO=new KeyValueVO(0,0);
			m_buyVO.m_key=4;
			foreach(TextFieldWrapper item in m_totleAttrList)
			{
				// An object named "attri_3" yields attribute type 3. A suffix that is not a number
				// makes int.Parse throw.
				string index=item.name.Substring("attri_".Length);
				int attriType = int.Parse(index);
				item.m_content.text=ConfigDataManagerCenter.getPkAttriName(attriType);
				item.setParam(attriType);
			}
			int index2=0;
			for(int i=0;i<20;++i)
			{
				AvatarItemWrapper itemWrapper=null;
				GameObject newObj=null;
				newObj=m_MyGrid.createItem();
				m_mySelectList.Add(newObj);
				itemWrapper=newObj.GetComponent<AvatarItemWrapper>();
				itemWrapper.addListener(this as IButtonHookWrapperEventListenr);
				itemWrapper.buttonKey = StringUtils.combine ("avatar",index2);
				itemWrapper.m_prizeTxt.m_label.initOrigianColor();
			}
		}
		/// <summary>
		/// Clears the highlight on the equipped slot and on every grid item, then highlights the
		/// clicked wrapper, so only one selection shows at a time.
		/// </summary>
		private void setCheck(ButtonHookWrapper wrapper)
		{
			m_equipAvatarWrapper.m_selectFilter.hide();
			int count=m_mySelectList.Count;
			for(int i=0;i<count;i++)
			{
				AvatarItemWrapper item=m_mySelectList[i].GetComponent<AvatarItemWrapper>();
				item.m_selectFilter.hide();				
			}
			wrapper.m_selectFilter.show();
		}
		/// <summary>
		/// Stops the timers of all pooled items, including hidden ones, and of the equipped slot.
		/// </summary>
		public void stopTimer()
		{
			int count=m_mySelectList.Count;
			for(int i=0;i<count;i++)
			{
				AvatarItemWrapper item=m_mySelectList[i].GetComponent<AvatarItemWrapper>();
				item.stopTimer();				
			}
			m_equipAvatarWrapper.stopTimer(); 
		}
		/// <summary>
		/// Counts the suit-type shop entries and how many of them the player holds. Entries with no
		/// cloth config or a non-suit type are skipped. Both counters start at 1, so three suit
		/// entries with one owned display "2" and "/4".
		/// </summary>
		public  void getOwnAndTotle()
		{
			List<AttrKeyValue> l_mgShopList = ApplicationControllerCenter.instance.itemController.getMgShopList(ItemConfigData.FUN_TYPE_AVATAR);//magicShop
			int ownAvatarCount=1;
			int totoalAvatarCount=1;
			foreach (AttrKeyValue item in l_mgShopList) {
				MagicShopItemInfoConfigData l_configData = ConfigDataManagerCenter.getInstance().getData(78, item.key) as MagicShopItemInfoConfigData;
				RoleClothConfigData l_configData2 = ConfigDataManagerCenter.getInstance().getData(57, l_configData.getItemID()) as RoleClothConfigData;
				if(l_configData2 == null)
				{
					continue;
				}
				if( l_configData2.getAvatarType() !=(int)kAvatarType.enmAvatar_Suit)
				{
					continue;
				}
				int myCount=AppCC.instance.itemController.getTotalItemCount(l_configData.getItemID());
				if(myCount>0)
				{
					ownAvatarCount++;
				}
				totoalAvatarCount++;
			}
			m_countTxt.m_label.text=ownAvatarCount.ToString();
			m_countTxt.m_content.text=StringUtils.combine("/",totoalAvatarCount);
		}
		/// <summary>
		/// Sums each attribute type over all owned suits. For example, two suits giving type 3 a
		/// value of 10 and 5 make the type-3 label read 15. Labels whose type no suit provides read
		/// 0.
		/// </summary>
		public  void updateTotleAttr()
		{
			//需要增加已经获得的Avatar的属性
			List<ClientItem> attrList = AppCC.instance.itemController.getItemListByFuncType(ItemConfigData.FUN_TYPE_AVATAR);//clothes
			Dictionary<int,int> attriList=new Dictionary<int, int>();
			foreach (ClientItem item in attrList) {
				ItemConfigData l_configData = ConfigDataManagerCenter.getItemConfig(item.base_id);
				RoleClothConfigData l_configData2 = ConfigDataManagerCenter.getInstance().getData(57, item.base_id) as RoleClothConfigData;
				if(l_configData2.getAvatarType() !=(int)kAvatarType.enmAvatar_Suit)
				{
					continue;
				}
				int attAvatarID = l_configData.getAvatarAttrID ();
				// Items without a positive attribute ID add nothing to the totals.
				if(attAvatarID<=0)
				{
					continue;
				}
				AvatarAttrConfigData  avatarData=ConfigDataManagerCenter.getInstance().getData(163,attAvatarID) as AvatarAttrConfigData;
				if(avatarData == null)
				{
					continue;
				}
				List<KeyValueVO> avatarKV=avatarData.getAttrList();
				foreach (KeyValueVO kv in avatarKV) {
					int prevValue=0;
					if(attriList.ContainsKey(kv.m_key))
					{
						prevValue=attriList[kv.m_key];						
					}
					int totleValue=prevValue+kv.m_value;
					attriList[kv.m_key]=totleValue;					
				}				
			}
			foreach (TextFieldWrapper label in m_totleAttrList) {
				int attr=(int)label.getParam();
				int value=0;
				if(attriList.ContainsKey(attr))
				{
					value=attriList[attr];
				}
				label.m_label.text=value.ToString();
				
			}
		}
		
		/// <summary>
		/// Shows the details of one item and sets the function button for it. For an unowned item,
		/// the param is the shop AttrKeyValue, the button becomes a buy button that is enabled only
		/// when the cost can be paid, and the button param is the shop key. For an owned item, the
		/// param is a ClientItem, the button is hidden if that item is already equipped, and the
		/// button param is its unique item_id. In both cases m_curWearKey becomes the item's base
		/// ID, which updateAvatarTap later uses to re-select it.
		/// </summary>
		private void changeAvatar(AvatarItemWrapper avatarWrapper)
		{		
			ItemConfigData configData=null;
			if(avatarWrapper.m_isOwn==false)
			{
				AttrKeyValue kv=avatarWrapper.getParam()as AttrKeyValue;
				MagicShopItemInfoConfigData l_configData = ConfigDataManagerCenter.getInstance().getData(78,kv.key) as MagicShopItemInfoConfigData;
				configData=ConfigDataManagerCenter.getItemConfig(l_configData.getItemID());		
				m_btnFun.show();
				m_btnFun.buttonKey="buy'";
				m_btnFun.m_imageLabel.text=LanguageConfig.instance.getCommonString(582);
				bool isEnough=ConsumeUtility.isConsumeSatisfy(l_configData.getConsume().m_key,l_configData.getConsume().m_value);
				if(!isEnough)
				{
					m_btnFun.isEnabled=false;
				}
				else
				{
					m_btnFun.isEnabled=true;
				}
				m_btnFun.setParam(kv.key);//key
				m_curWearKey=l_configData.getItemID();
			}
			else
			{
				ClientItem item=avatarWrapper.getParam()as ClientItem;
				RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
				bool isEquip=roleData.isAvatarEquip(item.item_id);
				if(isEquip)
				{
					m_btnFun.hide();
				}
				else
				{
					m_btnFun.show();
				}
				m_btnFun.buttonKey="equip";
				m_btnFun.m_imageLabel.text=LanguageConfig.instance.getCommonString(581);
				m_btnFun.isEnabled=true;
				m_curWearKey=item.base_id;
				configData=ConfigDataManagerCenter.getItemConfig(item.base_id);
				m_btnFun.setParam(item.item_id);
			}
			m_nameTxt.m_label.text=configData.getName();
			m_nameTxt.m_content.text=configData.getDesc();
			// The countdown line appears only for items with a positive time limit. The text is
			// set once here and does not tick in this class.
			if(configData.getTimeLimit()>0)
			{
				m_countDownTxt.show();
				setCountDown(configData.getTimeLimit());
			}
			else
			{
				m_countDownTxt.hide();
			}

			/// 属性显示
			int attAvatarID = configData.getAvatarAttrID ();
			AvatarAttrConfigData  avatarData=ConfigDataManagerCenter.getInstance().getData(163,attAvatarID) as AvatarAttrConfigData;
			// Hides every label first so that labels from an earlier selection with more
			// attributes do not stay visible.
			foreach (TextFieldWrapper label in m_attrList) {
				label.hide();
			}
			if(avatarData!=null)
			{
				int counter=0;
				foreach (KeyValueVO item in avatarData.getAttrList()) {
					// Attributes beyond the number of available labels are not shown.
					if(counter>=m_attrList.Count)
					{
						break;
					}
					TextFieldWrapper attAvatarWrapper=m_attrList[counter];
					attAvatarWrapper.m_bgSP.spriteName=StringUtils.combine("icon_pkAttr_",item.m_key);
					attAvatarWrapper.m_label.text=StringUtils.combine("+",item.m_value);
					attAvatarWrapper.m_content.text=ConfigDataManagerCenter.getPkAttriName(item.m_key);
					attAvatarWrapper.show();
					counter++;
				}
			}
			// Lets other parts of the app preview the selected avatar by its item config ID,
			// whether or not it is owned.
			ApplicationFacade.getInstance().SendNotification("CLIENT_TRY_AVATAR",configData.getID());

		}
		
		/////=============================
		//// interface function
		////=============================
		//提示框回调
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			// Only the Ok button with param "buy" (the param passed when the cost prompt was
			// opened) sends a purchase. It reads the shop key back from m_btnFun, so the button's
			// param must not change while the prompt is open.
			if(buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string key=(string)param;
				if(key.Equals("buy"))
				{
					int buyKey=(int)m_btnFun.getParam();
					m_buyVO.m_value=buyKey;
					ApplicationFacade.getInstance().SendNotification("BUY_MG_SHOP_DO",m_buyVO);					
				}
			}	
		}
		/// <summary>
		/// In "equip" mode the param is the string item_id set by changeAvatar. In any other mode
		/// it is the int shop key, which is used to look up the cost and item name for the
		/// confirmation prompt.
		/// </summary>
		public  void onUIButtonWrapperClick(global::IUIButtonWrapper wrapper)
		{	
			if(wrapper.Equals(m_btnFun))
			{
				if(wrapper.buttonKey.Equals("equip"))
				{
					string key=(string)m_btnFun.getParam();
					KeyValueVO kvo=new KeyValueVO(0,0);
					kvo.m_key=1;
					kvo.m_param=key;
					// The equip request carries the selected item's unique ID in m_param.
					ApplicationFacade.getInstance().SendNotification("AVATAR_REQ_DO",kvo);
				}
				else
				{
					int key=(int)(wrapper as IUIParamWrapper).getParam();//key
					MagicShopItemInfoConfigData config=ConfigDataManagerCenter.getInstance().getData(78, key) as MagicShopItemInfoConfigData;
					
					KeyValueVO consumeVO =ConsumeUtility.getComsumeListFirstVO(config.getConsume().m_key,config.getConsume().m_value);
					ItemConfigData itemConfig=ConfigDataManagerCenter.getItemConfig(config.getItemID());
					AppCC.instance.promptController.showPromptCostBox(LanguageConfig.instance.getCommonString(583,itemConfig.getName()),consumeVO,"buy",this,PromptDefine.AudioStyle.Confirm);
					
				}
			}
			
		}
		
		public  void onUIButtonWrapperDoubleClick(global::IUIButtonWrapper wrapper)
		{
		}
		public  void onUIButtonWrapperPress(global::IUIButtonWrapper wrapper,bool pressed)
		{
			
		}
		/// <summary>
		/// Handles clicks from grid items and from the equipped slot alike. It highlights the
		/// clicked item and then shows its details.
		/// </summary>
		public void onClickHookWrapper(ButtonHookWrapper wrapper)
		{
			this.setCheck(wrapper);
			this.changeAvatar(wrapper as AvatarItemWrapper);
		}
		
		/////=============================
		//// function
		////=============================
		public void createitem(List<AvatarVO> list)
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();

			int index=0;
			AvatarVO vo;
			int count=list.Count;
			// When the list size differs from the number of pooled items, every item is
			// deactivated and the grid scrolls to the top, then items are reused by index. For
			// example, with 20 pooled items and a list of 25, the first 20 are reused and 5 new
			// ones are created.
			if(m_mySelectList.Count!=count)
			{
				resetList();
			}
			for(int i=0; i<count; ++i)
			{
				vo= list[i];
				AvatarItemWrapper itemWrapper=null;
				GameObject newObj=null;
				// Items created here get the same listener and setup that onInitWrapper applies to
				// the pre-created ones.
				if(index>=m_mySelectList.Count)
				{
					newObj=m_MyGrid.createItem();
					m_mySelectList.Add(newObj);
					itemWrapper=newObj.GetComponent<AvatarItemWrapper>();
					itemWrapper.addListener(this as IButtonHookWrapperEventListenr);
					itemWrapper.buttonKey = StringUtils.combine ("avatar",index);
					itemWrapper.m_prizeTxt.m_label.initOrigianColor();
					
				}
				else
				{
					newObj=m_mySelectList[index];					
					itemWrapper=newObj.GetComponent<AvatarItemWrapper>();
				}
				// An entry with an owned item uses the owned display. Otherwise it uses the shop
				// entry display.
				if(vo.ownAvatar!=null)
				{
					itemWrapper.setEquipDetails(vo.ownAvatar);
				}
				else
				{
					itemWrapper.setAvatarDetails(vo.shopKv);
				}				
				// Items are activated only when the size changed or this is the first fill.
				// Otherwise they keep their active state from the previous fill.
				if(m_mySelectList.Count != count || m_bFirstSet)
				{
					// newObj 项初始化active
					m_MyGrid.activeItemAt(index);
				}
				index++;
				
				
			}
			// 从无到有或数量发生变化，滑动到顶部
			if(m_mySelectList.Count!=count || m_bFirstSet)
			{
				m_ScrollWrapper.scrollToTop(true);
			}
			// index equals the number of filled entries, so the mask depends only on the list
			// length.
			if(index>=m_onePageCount)
			{
				m_maskSP.show();
			}
			else
			{
				m_maskSP.hide();
			}
			// Later calls with the same item count keep the current activation state and scroll
			// position.
			m_bFirstSet = false;
		}
		/// <summary>
		/// Returns the view to its empty state and sets m_bFirstSet again, so the next createitem
		/// activates every item and scrolls to the top.
		/// </summary>
		public void reset()
		{
			resetList();
			m_curWearKey=0;
			m_btnFun.hide();
			m_nameTxt.reset();
			m_bFirstSet = true;
			m_equipAvatarWrapper.resetWrapper();
			foreach(TextFieldWrapper item in m_attrList)
			{
				item.hide();
			}
			m_countDownTxt.hide();
		}

		/// <summary>
		/// leftSec is a number of seconds, formatted by GameFunction.getCountDownStr.
		/// </summary>
		protected void setCountDown(int leftSec)
		{
			string countDownStr = GameFunction.getCountDownStr (leftSec, true);
			m_countDownTxt.m_label.text = countDownStr;
		}

		private void resetList()
		{
			m_MyGrid.deactiveItems();
			m_ScrollWrapper.scrollToTop(true);
		}
		/// <summary>
		/// Clears the equipped slot, then walks the IDs of the role's worn avatars. It skips IDs
		/// with no matching item or with a missing or non-suit cloth config, and shows the first
		/// suit it finds. If there is none, the slot stays empty.
		/// </summary>
		private  void updateCurWear()
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			List<string> curWearUniqueIDs = roleData.getAvatarUniqueIDList();					
			m_equipAvatarWrapper.reset();
			if(curWearUniqueIDs.Count==0)
			{
				return;
			}
			ClientItem clientItem=null;
			RoleClothConfigData clothConfig=null;
			int count=curWearUniqueIDs.Count;
			for(int i=0; i<count; ++i)
			{
				clientItem = AppCC.instance.itemController.getItem(curWearUniqueIDs[i]);
				if(clientItem==null)
				{
					continue;
				}
				
				clothConfig=ConfigDataManagerCenter.getInstance().getData(57, clientItem.base_id) as RoleClothConfigData;
				if(clothConfig == null )
				{
					continue;// 配错了,可能配成换装
				}
				if(clothConfig.getAvatarType()!=(int)kAvatarType.enmAvatar_Suit)
				{
					continue;
				}
				m_equipAvatarWrapper.reset();
				m_equipAvatarWrapper.setEquipDetails(clientItem);
				break;
			}
			
		}
		/// <summary>
		/// Reused across refreshes and cleared at the start of each one.
		/// </summary>
		private List<AvatarVO> m_sortList;
		/// <summary>
		/// Adds shop entries only when the player holds none of that item and it is a suit, then
		/// adds every owned suit item. This way an owned suit appears once, as an owned entry. The
		/// combined list is sorted by item ID.
		/// </summary>
		private void initAvatarList()
		{
			if(m_sortList == null)
			{
				m_sortList = new List<AvatarVO>();
			}
			else
			{
				m_sortList.Clear();
			}
			List<AttrKeyValue> l_mgShopList = ApplicationControllerCenter.instance.itemController.getMgShopList(ItemConfigData.FUN_TYPE_AVATAR);//magicShop
			List<ClientItem> attrList = ApplicationControllerCenter.instance.itemController.getItemListByFuncType(ItemConfigData.FUN_TYPE_AVATAR);//clothes

			foreach (AttrKeyValue item in l_mgShopList) {
				MagicShopItemInfoConfigData l_configData = ConfigDataManagerCenter.getInstance().getData(78, item.key) as MagicShopItemInfoConfigData;
				int myCount=AppCC.instance.itemController.getTotalItemCount(l_configData.getItemID());
				if(myCount>0)
				{
					continue;
				}
				RoleClothConfigData l_configData2 = ConfigDataManagerCenter.getInstance().getData(57, l_configData.getItemID()) as RoleClothConfigData;
				if(l_configData2 == null)
				{
					continue;
				}
				if( l_configData2.getAvatarType() !=(int)kAvatarType.enmAvatar_Suit)
				{
					continue;
				}
				AvatarVO vo=new AvatarVO();
				vo.itemID=l_configData.getItemID();
				vo.shopKv=item;
				m_sortList.Add(vo);
			}
			foreach (ClientItem item in attrList) {
				AvatarVO vo=new AvatarVO();
				vo.itemID=item.base_id;
				RoleClothConfigData l_configData2 = ConfigDataManagerCenter.getInstance().getData(57,vo.itemID) as RoleClothConfigData;
				if(l_configData2 == null)
				{
					continue;
				}
				if( l_configData2.getAvatarType() !=(int)kAvatarType.enmAvatar_Suit)
				{
					continue;
				}
				vo.ownAvatar=item;
				m_sortList.Add(vo);
			}	
			m_sortList.Sort(Compare);
		}		
		/// <summary>
		/// Orders entries by itemID using UtilityFunction.compareInt.
		/// </summary>
		private int Compare(AvatarVO itemX,AvatarVO itemY)
		{
			return UtilityFunction.compareInt(itemX.itemID,itemY.itemID);
		}
		/// <summary>
		/// Rebuilds the grid and then looks for the visible item whose base ID equals m_curWearKey,
		/// which is the previous selection, so the same item is selected again after a refresh.
		/// updateCurWear runs before the simulated click, so if nothing matches (for example when
		/// m_curWearKey is 0 after reset), the click on the equipped slot shows its fresh details.
		/// </summary>
		public void updateAvatarTap()
		{
			initAvatarList();
			createitem(m_sortList);
			AvatarItemWrapper curWrapper=null;
			int count=m_mySelectList.Count;
			for(int i=0;i<count;++i)
			{
				AvatarItemWrapper item=m_mySelectList[i].GetComponent<AvatarItemWrapper>();
				// Hidden pooled items can still hold params from an earlier, longer list, so they
				// are skipped.
				if(!item.visible)
				{
					continue;
				}
				int key=0;
				if(item.m_isOwn==true)
				{
					ClientItem roleItem = (ClientItem)item.getParam();
					key=roleItem.base_id;
				}
				else
				{
					AttrKeyValue kv=item.getParam()as AttrKeyValue;
					MagicShopItemInfoConfigData l_configData = ConfigDataManagerCenter.getInstance().getData(78,kv.key) as MagicShopItemInfoConfigData;
					key=l_configData.getItemID();
					
				}
				if(key.Equals(m_curWearKey))
				{
					curWrapper=item;
					break;
				}
				
			}
			
			updateCurWear();
			if(curWrapper!=null)
			{
				curWrapper.notifyClick(true);
			}
			else
			{
				m_equipAvatarWrapper.notifyClick(true);
			}
		}
		
		/// <summary>
		/// Returns the object of the first visible owned item whose base ID differs from
		/// m_curWearKey, or null when no such item exists. Unowned shop entries are never returned.
		/// </summary>
		public GameObject getFirstCanEquipAvatarItem()
		{
			AvatarItemWrapper item =null;
			int count=m_mySelectList.Count;
			for(int i=0;i<count;++i)
			{
				item=m_mySelectList[i].GetComponent<AvatarItemWrapper>();
				if(!item.visible)
				{
					continue;
				}
				if(item.m_isOwn==false)
				{
					continue;
				}
				ClientItem roleItem = (ClientItem)item.getParam();
				
				if(roleItem.base_id.Equals(m_curWearKey))
				{
					continue;
				}
				return m_mySelectList[i];
			}
			return null;
		}
	}
}

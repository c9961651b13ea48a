/*
 * Runs a pet collection window. It builds a grid of selectable cells from the type-1 entries of
 * config table 194, filters and sorts those cells by the selected attribute tab, and fills a
 * details panel, with enhance and rank-up subpanels, for the chosen pet. Methods share the tab
 * filter (m_curAttrType), the selection (m_curBaseID, m_curPetUID) and the panel mode
 * (m_curShowType). onInitWrapper must run first, because it creates every cell once. reset then
 * picks the tab and selection, setPetList fills the cells and simulates a click on one, and
 * updateWrapper refreshes after data changes. Actions such as compose, eat, equip and follow are
 * sent as facade notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.bridano.v2.item;
namespace CyviDor
{
	/// <summary>
	/// Listens to its own buttons and cells, prompt answers and tween-queue completions, and routes
	/// all of them through the callbacks below.
	/// </summary>
	public class NPetView: UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr 
	{
		/// <summary>
		/// Panel modes held in m_curShowType: base details, enhance panel, rank-up panel.
		/// </summary>
		public const int EQ_BASE = 1;
		public const int EQ_ENHANCE = 2;
		public const int EQ_RANKUP = 3;
		public string m_clickPetItemAudio;
		/// <summary>
		/// Set to string.Empty when the selected pet is not owned, because selectPet then builds a
		/// placeholder item with an empty item_id.
		/// </summary>
		protected string m_curPetUID = string.Empty;
		protected int m_curShowType = EQ_BASE;
		
		public UIImageButtonWrapper m_btnClose;
		
		public UIWrapper m_baseLeftWrapper;
		
		/// <summary>
		/// Each toggle's GameObject name is parsed as its attribute type; 0 is the tab that shows
		/// every pet.
		/// </summary>
		public List<UIImageButtonWrapper> m_toggleList;
		public UIScrollItemGridWrapper m_MyGrid;
		/// <summary>
		/// Used only to work out how many rows onInitWrapper creates; the cells per row come from
		/// each row template's m_bagList.
		/// </summary>
		public static int PER_LINE_COUNT = 4;
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// Flat list of all cells across all rows in creation order; setPetList fills cell i from
		/// m_sortList[i].
		/// </summary>
		protected List<NPetItemSelectWrapper> m_mySelectList;
		public UILabelWrapper m_listTitleTxt;
		public UILabelWrapper m_listCountTxt;
		public UISpriteWrapper m_maskSP;
		public NPetDetailsWrapper m_detailsWrapper;
		public NPetEnhanceWrapper m_enhanceWrapper;
		public NPetRankUpWrapper m_rankUpWrapper;
		
		public UIWrapper m_petContain;
		public UIRenderHookWrapper m_petAvatar;
		public UISpriteWrapper m_noticeFoster;
		public UISpriteWrapper m_noticeRank;
		public UIEffectHookWrapper m_composeEffect;
		protected int m_curBaseID;
		/// <summary>
		/// Built once in onInitWrapper from table 194, keeping only entries whose getPetType is 1.
		/// </summary>
		protected List<NPetConfigData> m_configList;
		/// <summary>
		/// 0 means no attribute filter; setPetList then sorts with compareAll instead of compare.
		/// </summary>
		private int m_curAttrType = 0;
		
		/// <summary>
		/// Reused between calls; holds the filtered and sorted configs currently shown in the
		/// cells.
		/// </summary>
		private List<NPetConfigData> m_sortList;
		/// <summary>
		/// Reused list carrying the single pet uid sent with EAT_PET_DO.
		/// </summary>
		private List<string> m_eatListID;
		/// <summary>
		/// Reused payload for EQUIP_PET_DO from the details panel; key is the slot, param the pet
		/// uid.
		/// </summary>
		private KeyValueVO m_equipPetVO;
		/// <summary>
		/// Calls the base first, then disposes each listed child through the helper, passing
		/// destroy through, and nulls the field.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_composeEffect, false, destroy);
			m_composeEffect = null;
			UIWrapperHelper.instance.dispose(m_noticeFoster, false, destroy);
			m_noticeFoster = null;
			UIWrapperHelper.instance.dispose(m_noticeRank, false, destroy);
			m_noticeRank = null;
			UIWrapperHelper.instance.dispose(m_listTitleTxt, false, destroy);
			m_listTitleTxt = null;
			UIWrapperHelper.instance.dispose(m_listCountTxt, false, destroy);
			m_listCountTxt = null;
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_baseLeftWrapper, false, destroy);
			m_baseLeftWrapper = null;
			UIWrapperHelper.instance.dispose(m_enhanceWrapper, false, destroy);
			m_enhanceWrapper = null;
			UIWrapperHelper.instance.dispose(m_rankUpWrapper, false, destroy);
			m_rankUpWrapper = null;
			UIWrapperHelper.instance.dispose(m_petContain, false, destroy);
			m_petContain = null;
			UIWrapperHelper.instance.dispose(m_petAvatar, false, destroy);
			m_petAvatar = null;
		}
		
		protected override void onInitWrapper()
		{
			
			base.onInitWrapper();
			m_mySelectList = new List<NPetItemSelectWrapper>();
			m_configList = new List<NPetConfigData>();
			Dictionary<int,BaseConfigData> dic = CDMC.instance.getDataArray(194);
			// If the table is missing, this returns before any cells are created or listeners
			// attached, leaving the window empty and unresponsive.
			if (dic == null)
				return;
			foreach (NPetConfigData item in dic.Values)
			{
				if(item.getPetType() == 1)
					m_configList.Add(item);
			}
			int total = m_configList.Count;
			// Ceiling division. With 10 pets, 10/4+1 gives 3 rows. With 8 pets the remainder is 0,
			// so the count is corrected to 2. With 0 pets no row is made.
			int lineCount = total / PER_LINE_COUNT + 1;
			if (total % PER_LINE_COUNT == 0)
				lineCount = total / PER_LINE_COUNT;
			for (int k = 0; k < lineCount; k++)
			{					
				createSingleLine();
			}
			m_detailsWrapper.m_btnLevelUp.addListener(this);
			m_detailsWrapper.m_btnCompose.addListener(this);
			m_detailsWrapper.m_btnFollow.addListener(this);
			m_detailsWrapper.m_btnEat.addListener(this);
			m_detailsWrapper.m_btnEquip.addListener(this);
			m_detailsWrapper.m_btnAddBtn.addListener(this);
			m_detailsWrapper.m_btnRankNotEnoughUp.addListener(this);
			m_detailsWrapper.m_btnRankUp.addListener(this);
			
			m_enhanceWrapper.m_btnClose.addListener(this);
			m_rankUpWrapper.m_btnClose.addListener(this);
			foreach (UIImageButtonWrapper item in m_toggleList)
			{
				// int.Parse throws FormatException if a toggle's name is not numeric.
				int id = int.Parse(item.name);
				item.setParam(id);
				item.addListener(this);
				item.buttonKey = "toggle";
				item.m_noticeSP.hide();
				// The all-pets tab (id 0) keeps its existing icon; the other tabs get an icon
				// sprite built from their id.
				if(id > 0)
					item.m_btnIconSP.spriteName = "peticon_"+id;
			}	
		}
		
		/// <summary>
		/// Sort order for the all-pets tab. Equipped pets are grouped apart from the others, and
		/// the config sort value only breaks ties. Only the first owned item per base id is
		/// checked, and a pet counts as worn when getEquipPetSlot returns 0 or more. Both
		/// compareInt calls take y's value before x's.
		/// </summary>
		private int compareAll(NPetConfigData configx, NPetConfigData configy)
		{
			int xWear = 0;
			int yWear = 0;
			List<ClientItem> listx = AppCC.instance.itemController.getItemListBy(kPackageType.kPackageType_Pet, configx.getId());
			ClientItem itemx=null;
			if(listx.Count>0)
				itemx = listx[0];
			List<ClientItem> listy = AppCC.instance.itemController.getItemListBy(kPackageType.kPackageType_Pet, configy.getId());
			ClientItem itemy=null;
			if(listy.Count>0)
				itemy = listy[0];
			
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			if(itemx!=null)
			{
				int xIndex = roleData.getEquipPetSlot(itemx.item_id);
				if(xIndex>=0)
				{
					xWear = 1;
				}
			}
			if(itemy!=null)
			{
				int yIndex = roleData.getEquipPetSlot(itemy.item_id);
				if(yIndex>=0)
				{
				
					yWear = 1;
				}
			}
			int wearResult = UtilityFunction.compareInt(yWear, xWear);
			if (wearResult!= 0)
			{
				return wearResult;
			}
			
			return UtilityFunction.compareInt(configy.getSort(),configx.getSort());
		}
		
		/// <summary>
		/// Sort order for a single attribute tab: the config sort value only, with the same
		/// y-before-x argument order, and no wear check.
		/// </summary>
		private int compare(NPetConfigData configx, NPetConfigData configy)
		{
			return UtilityFunction.compareInt(configy.getSort(),configx.getSort());
		}
			
		/// <summary>
		/// Creates one grid row and appends every cell in its template to m_mySelectList. Each cell
		/// is tagged "pet" so onUIButtonWrapperClick can tell cell clicks from toggle clicks.
		/// </summary>
		protected void createSingleLine()
		{
			GameObject cell = m_MyGrid.createItem();
			PetContainerTemplete templete = cell.GetComponent<PetContainerTemplete>();
			NPetItemSelectWrapper wrapper = null;
			
			// j holds the cell count and jlen is the running index.
			for (int j = templete.m_bagList.Count,jlen = 0; jlen < j; jlen++)
			{
				wrapper = templete.m_bagList[jlen];
				wrapper.addListener(this);
				wrapper.buttonKey = "pet";
				m_mySelectList.Add(wrapper);
			}
			m_MyGrid.resetPosition();
		}
		
		public int getCurShowType()
		{
			return m_curShowType;
		}
		
		/// <summary>
		/// Shows the notice sprite only on the toggle whose param equals the given attribute type,
		/// and sets the list title to that type's tab name.
		/// </summary>
		private void setCheck(int toggle)
		{
			foreach (UIImageButtonWrapper item in m_toggleList)
			{
				int param = (int)item.getParam();
				if (param == toggle)
				{
					item.m_noticeSP.show();
				}
				else
				{
					item.m_noticeSP.hide();
				}
			}
			
			string name = ConfigDataManagerCenter.getTypeTapName(toggle);
			m_listTitleTxt.text = name;
		}
		
		/// <summary>
		/// Prepares the window for a new opening. It stops the compose effect, hides every panel
		/// and returns to base mode. The tab is taken from the given pet's config. An unknown uid
		/// falls back to tab 0 and base id 0, so setPetList will click the first filled cell
		/// instead.
		/// </summary>
		public void reset(string selectPetUID)
		{
			m_composeEffect.stop(false);
		 	m_composeEffect.hide();
			hideAllWrapper(); 
			
			m_curAttrType = 0;
			m_curPetUID = selectPetUID;
			ClientItem item = AppCC.instance.itemController.getItem(m_curPetUID);
			if(item!=null)
			{
				NPetConfigData itemConfig = CDMC.instance.getData(194,item.base_id) as NPetConfigData;
				m_curAttrType = itemConfig.getAttrType();
				m_curBaseID = item.base_id;
			}
			else
			{
				m_curBaseID = 0;
			}
			setCheck(m_curAttrType);
			
			m_curShowType = EQ_BASE;
			// Clears the cached model id so the next selectPet sees a mismatch and reloads the
			// render texture, unless that config id is also 0.
			m_petAvatar.setParam(0);
		}
		
		/// <summary>
		/// Only hides the enhance and rank-up notice sprites; the cells are refilled by setPetList.
		/// </summary>
		public void resetList()
		{
			m_noticeFoster.hide();
			m_noticeRank.hide();
			
		}
		
		/// <summary>
		/// Refreshes each filled cell from its config in place, without re-sorting; empty cells
		/// (base id 0) are skipped.
		/// </summary>
		public void updatePetList()
		{
		
			foreach (NPetItemSelectWrapper item in m_mySelectList)
			{
				if(item.m_baseid == 0)
					continue;
				NPetConfigData tempItemConfig = CDMC.instance.getData(194,item.m_baseid) as NPetConfigData;
				item.setConfigDetails(tempItemConfig);
			}
		}
		
		/// <summary>
		/// Shows each tab's m_userWrapper marker when the UI controller reports that a pet of that
		/// attribute type can be composed.
		/// </summary>
		public void judgeCanComposeTap()
		{
			foreach (UIImageButtonWrapper item in m_toggleList)
			{
				int param = (int)item.getParam();
				bool result = AppCC.instance.uiController.canNPetComposeByAttrType(param);
				if (result)
				{
					item.m_userWrapper.show();
				}
				else
				{
					item.m_userWrapper.hide();
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the list for the current tab and mode. Configs are copied or filtered into
		/// m_sortList and sorted. Cell i gets config i, and cells past the end get null, which
		/// empties them. The cell whose config matches m_curBaseID is then clicked, or else the
		/// first cell if it holds a pet. For example, 3 owned pets out of 10 shown sets the counter
		/// to "3/10".
		/// </summary>
		public void setPetList()
		{
			resetList();
			if(m_sortList == null)
				m_sortList = new List<NPetConfigData>();
			else
				m_sortList.Clear();
			int ownCount = 0;
			if(m_curAttrType == 0)
			{
				m_sortList.AddRange(m_configList);
				m_sortList.Sort(compareAll);
			}
			else
			{
				foreach (NPetConfigData conf in m_configList)
				{
					if(conf.getAttrType() == m_curAttrType)
						m_sortList.Add(conf);
				}
				m_sortList.Sort(compare);
			}
			int total = m_sortList.Count;
			RoleData myData = AppCC.instance.myPlayerController.getRoleData();
			int focusWrapper = -1;
			for (int j = m_mySelectList.Count,jlen = 0; jlen < j; jlen++)
			{
				NPetItemSelectWrapper wrapper = m_mySelectList[jlen];
				NPetConfigData configData = null;
				if(jlen<m_sortList.Count)
				{
					configData = m_sortList[jlen];
					// A pet counts as owned when the item controller reports at least one item
					// with its config id.
					int count = AppCC.instance.itemController.getTotalItemCount(configData.getId());
					if(count>0)
					{
						ownCount++;
					}
				}
				wrapper.setConfigDetails(configData);
				if(configData!=null && configData.getId() == m_curBaseID)
				{
					focusWrapper  = jlen;
				}
			}
			// Scrolls back to the top before the simulated click, which goes through
			// onUIButtonWrapperClick to selectPet.
			m_ScrollWrapper.scrollToTop(true);
			if(focusWrapper >= 0)
			{
				NPetItemSelectWrapper wrapper = m_mySelectList[focusWrapper];
				wrapper.notifyClickButton(true);
			}
			else if(m_mySelectList.Count > 0)
			{
				NPetItemSelectWrapper wrapper = m_mySelectList[0];
				if(wrapper.m_baseid>0)
				{
					wrapper.notifyClickButton(true);
				}
			}
			m_listCountTxt.text = ownCount+"/"+total;
			m_detailsWrapper.updateTotlePercent();
		}
		
		/// <summary>
		/// Shows one pet in the details panel. If the player owns none of it, a placeholder item is
		/// built from the config's initial exp, rank and star at level 1 with an empty item_id, so
		/// unowned pets can still be previewed. It also updates the model, the follow button key,
		/// and the enhance and rank-up notices, then records the selection.
		/// </summary>
		private void selectPet(int baseid)
		{
			m_noticeFoster.hide();
			m_noticeRank.hide();
			NPetConfigData petData = ConfigDataManagerCenter.getInstance().getData(194,baseid) as NPetConfigData;
			List<ClientItem> itemList = AppCC.instance.itemController.getItemListBy(kPackageType.kPackageType_Pet, baseid);
			ClientItem item=null;
			if(itemList.Count>0)
				item = itemList[0];
			bool isOnwer = true;
			if(item == null)
			{
				item = new ClientItem();
				item.item_id = string.Empty;
				item.base_id = petData.getId();
				item.pet_exp = petData.getInitEnhanceExp();
				item.pet_lv = 1;
				item.pet_rank = petData.getInitRank();
				item.pet_star = petData.getInitStar();
				item.pet_luck = 0;
				isOnwer = false;
			}
			// The avatar param holds the model config id last loaded; reset stores 0, so the
			// unboxing cast to int works on first use.
			int curConfigID = (int)m_petAvatar.getParam();
			// The model is reloaded only when the config id for the item's rank changes. Owned
			// pets use the default material and placeholders the replacement material.
			if(curConfigID != petData.getConfigID(item.pet_rank))
			{
				AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(petData.getConfigID(item.pet_rank),m_petAvatar,917);
				curConfigID = petData.getConfigID(item.pet_rank);
				m_petAvatar.setParam(curConfigID);
				if(isOnwer)
					m_petAvatar.applyDefaultMaterial();
				else
					m_petAvatar.applyReplaceMaterial();
			}
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			string followPetuID = roleData.getMyFollowPetUID();
			if(followPetuID.Equals(item.item_id))
			{
				m_detailsWrapper.m_btnFollow.m_noticeSP.show();
				m_detailsWrapper.m_btnFollow.buttonKey = "unfollow";
			}
			else
			{
				m_detailsWrapper.m_btnFollow.m_noticeSP.hide();
				m_detailsWrapper.m_btnFollow.buttonKey = "follow";
			}
			bool result = AppCC.instance.uiController.canNPetEnhanceBy(item.item_id);
			if (result)
			{
				m_noticeFoster.show();
			}
			
			result = AppCC.instance.uiController.canNPetRankUpBy(item.item_id);
			if (result)
			{
				m_noticeRank.show();
			}
			m_curPetUID = item.item_id;
			m_curBaseID = item.base_id;
			m_detailsWrapper.setDetails(item);
			// In enhance mode the enhance panel takes the pet, and the base-mode buttons and
			// labels in the details panel are hidden.
			if(m_curShowType == EQ_ENHANCE)
			{
				m_enhanceWrapper.onSelectPet(item);
				int targetExp = m_enhanceWrapper.getTargetExp();
				m_detailsWrapper.m_rankNeedCon.hide();
				m_detailsWrapper.m_composeCon.hide();
				m_detailsWrapper.m_btnFollow.hide();
				m_detailsWrapper.m_btnCompose.hide();
				m_detailsWrapper.m_btnEat.hide();
				m_detailsWrapper.m_btnEquip.hide();
				m_detailsWrapper.m_equipTxt.hide();
				m_detailsWrapper.m_noneGetTxt.hide();
			}
			
		}
		
		/// <summary>
		/// Shows the selection marker on the one filled cell whose item base id matches and hides
		/// it on the rest; each cell's param is its ClientItem.
		/// </summary>
		private void setPetCheck(int itemid)
		{
			foreach (NPetItemSelectWrapper wrapper in m_mySelectList)
			{
				if(wrapper.m_baseid == 0)
					continue;
				ClientItem item = (ClientItem)wrapper.getParam();
				if (item.base_id.Equals(itemid))
				{
					wrapper.m_userWrapper.show();
				}
				else
				{
					wrapper.m_userWrapper.hide();
				}
			}
		}
		
		protected void hideAllWrapper()
		{	
			m_detailsWrapper.hide();
			m_baseLeftWrapper.hide();
			m_enhanceWrapper.hide();
			m_rankUpWrapper.hide();
			m_petContain.hide();
		}
		
		/// <summary>
		/// Called after pet data changes. In enhance or rank-up mode it does a full rebuild, which
		/// re-clicks the focused cell. Otherwise it refreshes cells in place and re-selects the
		/// current base id.
		/// </summary>
		public void updateWrapper()
		{
			if(m_curShowType == EQ_ENHANCE || m_curShowType == EQ_RANKUP)
			{
				setPetList();
			}
			else
			{
				updatePetList();
				selectPet(m_curBaseID);
			}
		}
		
		/// <summary>
		/// Answer to the prompt opened by the eat button, whose param is "eat". Only Ok is acted
		/// on. If the cost from const config 145 can't be met, a VIP request is sent instead.
		/// Otherwise EAT_PET_DO is sent with a one-item list holding the current pet uid.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{	
			string paramStr = (string)param;
			if(buttonStyle == PromptDefine.ButtonStyle.Ok && paramStr.Contains("eat"))
			{
				ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(145);
				int vipLimit = constData.getFirstIntValue();
				bool vipLimitResult = ConsumeUtility.isConsumeSatisfy(vipLimit,1);
				if(!vipLimitResult)
				{
					ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
					return;
				}
				if(m_eatListID == null)
				{
					m_eatListID = new List<string>();
				}
				else
				{
					m_eatListID.Clear();
				}
				m_eatListID.Add(m_curPetUID);
				ApplicationFacade.getInstance().SendNotification("EAT_PET_DO",m_eatListID);
			}
		}
		
		/// <summary>
		/// State strings come from the playTweenerQueue calls in this class. "enhanceIn" fires a
		/// guide event. "rankclose" hides the rank-up panel only after its closing tween.
		/// "rankshow" shows it and fires a guide event. Any other string, such as "detailsIn", is
		/// ignored.
		/// </summary>
		public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
		{
			if(param == null)
				return;
			if(param is string)
			{
				string state = (string)param;
				if("enhanceIn".Equals(state))
				{
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("NPET_ENHANCE_UI_PREPARED");
				}
				else if("rankclose".Equals(state))
				{
					m_rankUpWrapper.hide();
				}
				else if("rankshow".Equals(state))
				{
					m_rankUpWrapper.show();
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("NPET_RANKUP_UI_PREPARED");
				}
			}
		}

		/// <summary>
		/// Switches panel mode and does nothing if the mode is unchanged. Queue 3 plays when
		/// entering enhance, and queue 2 only when going from enhance back to base. The mode is
		/// stored before setPetList because selectPet reads it to decide whether to hide the
		/// base-mode widgets.
		/// </summary>
		public void showWrapper(int targetShowType)
		{
			if(targetShowType == m_curShowType)
				return;
			if(targetShowType == EQ_BASE)
			{
				if(m_curShowType == EQ_ENHANCE)
				{
					UITweenerWrapperManager.instance.playTweenerQueue("NPetPF", 2, null, false, this, "detailsIn");
				}
			}
			else if(targetShowType == EQ_ENHANCE)
			{
				UITweenerWrapperManager.instance.playTweenerQueue("NPetPF", 3, null, false, this, "enhanceIn");
			}
			else if(targetShowType == EQ_RANKUP)
			{
			}
			m_curShowType = targetShowType;
			setPetList();
		}
		
		public void onClickHookWrapper(ButtonHookWrapper wrapper)
		{
			
		}
		
		/// <summary>
		/// A cell's param is its ClientItem; selection and the marker both key on its base id.
		/// </summary>
		protected void onSelectPet(NPetItemSelectWrapper wrapper)
		{
			ClientItem item = (ClientItem)wrapper.getParam();
			selectPet(item.base_id);
			setPetCheck(item.base_id);
		}
		
		/// <summary>
		/// Equips a pet by uid. It scans slot configs from table 198, skipping slots whose open
		/// level is above the player's level. With no slot given, the first open empty slot is
		/// chosen. Occupied slots are checked for a different pet of the same attribute type. For
		/// example, at a level that opens slots 0 and 1, both holding other types, targetSlot stays
		/// -1 and prompt 945 is shown with 2.
		/// </summary>
		public static void tryEquip(string uid,int slot=-1)
		{
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			int lv = roleData.getLevel();
			int aboveLv=0;
			int targetSlot = slot;
			ClientItem showItem = AppCC.instance.itemController.getItem(uid);
			string samePet = string.Empty;
			int samePetSlot = -1;
			for (int i = 0; i < NPetSlotConfigData.MAX_SLOT; i++) 
			{
				NPetSlotConfigData configData = CDMC.instance.getData(198,i) as NPetSlotConfigData;
				int lvlimit = configData.getOpenLv();
				if(lv< lvlimit)
				{
					continue;
				}
				string petUID = roleData.getEquipPetUID(i);
				if(petUID.Equals(string.Empty) && targetSlot == -1)
				{
					targetSlot = i;
				}
				else{
					ClientItem petItem = AppCC.instance.itemController.getItem(petUID);
					if(petItem!=null && showItem!=null)
					{
						NPetConfigData petBase =CDMC.instance.getData(194,petItem.base_id) as NPetConfigData;
						NPetConfigData showPetBase =CDMC.instance.getData(194,showItem.base_id) as NPetConfigData;
						if(petBase.getAttrType() == showPetBase.getAttrType())
						{
							samePet = petUID;
							samePetSlot = i;
						}
					}
				}
				// Counts the slots open at the player's level; this is the number passed to the
				// no-free-slot prompt.
				aboveLv++;
			}
			// Refuses when another pet of the same attribute type is already equipped in a slot
			// other than the target.
			if(!samePet.Equals(uid) && !samePet.Equals(string.Empty) && samePetSlot!= targetSlot)
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(957), true, PromptDefine.AudioStyle.Common);
				return;
			}
			if(targetSlot>=0)
			{
				KeyValueVO equipVO = new KeyValueVO(0,0);
				equipVO.m_key = targetSlot;
				equipVO.m_param = uid;
				ApplicationFacade.getInstance().SendNotification("EQUIP_PET_DO",equipVO);
				return;
			}
			else
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(945,aboveLv), true, PromptDefine.AudioStyle.Common);
			}
		}
		
		/// <summary>
		/// Same follow-button logic as in selectPet, but applied to the stored m_curPetUID without
		/// reselecting.
		/// </summary>
		public void updateFollowState()
		{
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			string followPetuID = roleData.getMyFollowPetUID();
			if(followPetuID.Equals(m_curPetUID))
			{
				m_detailsWrapper.m_btnFollow.m_noticeSP.show();
				m_detailsWrapper.m_btnFollow.buttonKey = "unfollow";
			}
			else
			{
				m_detailsWrapper.m_btnFollow.m_noticeSP.hide();
				m_detailsWrapper.m_btnFollow.buttonKey = "follow";
			}
		}
		private void onPlayEnd(UIAbstractEffectHookWrapper wrapper)
		{
			
		}		
		/// <summary>
		/// Dispatch order matters. Specific buttons are matched by identity first, and only then
		/// are the shared "toggle" and "pet" keys checked. Compose with a label param of 0 opens
		/// the acquire view for pet pieces. Otherwise it plays the effect, sends the compose
		/// notification and disables the button's collider. The follow button's key picks between
		/// sending the uid and an empty string.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_enhanceWrapper.m_btnClose))
			{
				
				showWrapper(EQ_BASE);
			}
			else if(wrapper.Equals(m_detailsWrapper.m_btnCompose))
			{
				UIImageButtonWrapper btn = (UIImageButtonWrapper)wrapper;
				int compose = (int)btn.m_imageLabel.getParam();
				if (compose == 0)
				{
					ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET",AttrGetView.ATTR_PET_PIECE);
					return;
				}
				m_composeEffect.play(string.Empty,onPlayEnd, false);
				m_petAvatar.applyDefaultMaterial();
				int itemID = (int)((IUIParamWrapper)wrapper).getParam();
				ApplicationFacade.getInstance().SendNotification("ITEM_COMPOSE_DO",itemID);
				m_detailsWrapper.m_btnCompose.isCollideEnabled = false;
			}
			else if(wrapper.Equals(m_detailsWrapper.m_btnLevelUp))
			{
				showWrapper(EQ_ENHANCE);
			}
			else if(wrapper.Equals(m_rankUpWrapper.m_btnClose))
			{
				UITweenerWrapperManager.instance.playTweenerQueue("NPetPF", 9, null, false, this, "rankclose");
			}
			else if(wrapper.buttonKey.Equals("toggle"))
			{
				m_curAttrType = (int)((IUIParamWrapper)wrapper).getParam();
				setCheck(m_curAttrType);
				setPetList();
			}
			else if(wrapper.buttonKey.Equals("pet"))
			{
				NPetItemSelectWrapper npetWrapper = (NPetItemSelectWrapper)wrapper;
				// Empty cells (base id 0 or below) ignore clicks, with no sound.
				if(npetWrapper.m_baseid <=0 )
					return;
				AppCC.instance.audioApplicationController().playUISound(m_clickPetItemAudio,false);
				onSelectPet((NPetItemSelectWrapper)wrapper);
			}
			else if(wrapper.Equals(m_detailsWrapper.m_btnEat))
			{
				ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(145);
				int vipLimit = constData.getFirstIntValue();
				KeyValueVO itemComsumeVO = ConsumeUtility.getComsumeListFirstVO(vipLimit,1);
				// Opens a cost confirmation tagged "eat"; the action happens in onPromptResponse.
				AppCC.instance.promptController.showPromptCostBox(LanguageConfig.instance.getCommonString(2152),itemComsumeVO,"eat",this, PromptDefine.AudioStyle.Confirm);
			}
			else if(wrapper.Equals(m_detailsWrapper.m_btnRankUp) || wrapper.Equals(m_detailsWrapper.m_btnAddBtn)
				|| wrapper.Equals(m_detailsWrapper.m_btnRankNotEnoughUp))
			{
				UITweenerWrapperManager.instance.playTweenerQueue("NPetPF", 8, null, false, this, "rankshow");
				m_rankUpWrapper.setDetails(m_curPetUID);
			}
			else if(wrapper.Equals(m_detailsWrapper.m_btnEquip))
			{
				if(m_equipPetVO == null)
				{
					m_equipPetVO = new KeyValueVO(0,0);
				}
				ClientItem item = AppCC.instance.itemController.getItem(m_curPetUID);
				if(item == null)
					return;
				NPetConfigData petData = CDMC.instance.getData(194,item.base_id) as NPetConfigData;
				// The slot comes from the pet config's equip slot, not from the search in
				// tryEquip; the button is hidden once the request is sent.
				m_equipPetVO.m_key = petData.getEquipSlot();
				m_equipPetVO.m_param = m_curPetUID;
				ApplicationFacade.getInstance().SendNotification("EQUIP_PET_DO",m_equipPetVO);
				wrapper.hide();
			}
			else if(wrapper.Equals(m_detailsWrapper.m_btnFollow))
			{
				string key = wrapper.buttonKey;
				if(key.Equals("follow"))
				{
					ApplicationFacade.getInstance().SendNotification("FOLLOW_PET_DO",m_curPetUID);
				}
				else
				{
					ApplicationFacade.getInstance().SendNotification("FOLLOW_PET_DO",string.Empty);
				}
			}
		}
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
			
		}
		
		/// <summary>
		/// Finds the first filled cell whose item config has the given quality. It scrolls the grid
		/// to that cell and returns its GameObject, or null if none matches.
		/// </summary>
		public GameObject getNPetItemByQuality(int quality)
		{
			if(m_mySelectList != null && m_mySelectList.Count>0)
			{
				ClientItem item = null;
				ItemConfigData configdata = null;
				for (int j = m_mySelectList.Count,jlen = 0; jlen < j; jlen++)
				{
					if(m_mySelectList[jlen].m_baseid == 0)
						continue;
					item =(ClientItem)m_mySelectList[jlen].getParam();
					if(item == null)
						continue;
					configdata = ConfigDataManagerCenter.getItemConfig(item.base_id);
					if(configdata.getQuality() == quality)
					{
						m_MyGrid.lookAt(jlen);
						return m_mySelectList[jlen].gameObject;
					}
				}
			}
			return null;
		}
		public GameObject getNPetItemByIndex(int index)
		{	
			// The index is bounds-checked against the cell list; out-of-range gives null with no
			// scrolling.
			if(m_mySelectList != null && m_mySelectList.Count>0&&index >=0&&index<m_mySelectList.Count)
			{
				m_MyGrid.lookAt(index);
				return m_mySelectList[index].gameObject;
			}
			return null;
		}
		/// <summary>
		/// Same as the quality search but matches the item's base id.
		/// </summary>
		public GameObject getNPetItemByItemID(int itemID)
		{
			if(m_mySelectList!=null&&m_mySelectList.Count>0)
			{
				ClientItem item = null;
				for(int i = 0,len=m_mySelectList.Count;i<len;i++)
				{
					if(m_mySelectList[i].m_baseid == 0)
						continue;
					item = m_mySelectList[i].getParam() as ClientItem;
					if(item == null)
						continue;
					if(item.base_id == itemID)
					{
						m_MyGrid.lookAt(i);
						return m_mySelectList[i].gameObject;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// True when the cell's item level is at or above the player's level. False for an
		/// out-of-range index or a cell whose param is not a ClientItem.
		/// </summary>
		public bool isNPetItemLevelFull(int index)
		{
			if(m_mySelectList!=null&&index >= 0&&index<m_mySelectList.Count)
			{
				ClientItem item = m_mySelectList[index].getParam() as ClientItem;
				if(item!=null)
				{
					return item.pet_lv >= ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLevel();
				}
			}
			return false;
		}
	}
}

/*
 * Runs the decoration panel of the role window. It shows the equipped decoration slots with their
 * unlock levels, a scrolling bag grid of unequipped decorations sorted by quality, template type
 * and own attribute, and the summed attribute totals with an optional preview difference.
 * onInitWrapper builds the slot buttons, attribute rows and bag lines once, and the update methods
 * then refill them from role data and the item controller. Cells keep their state in params: slot
 * and bag buttons hold an item uid string, and a slot's m_SP param holds its unlock level, which
 * click handling reads back. One-key selling works from the list last built by updateBagState.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.enm;
using com.bridano.v2.item;
using com.bridano.v2.utils;
using UnityEngine;


namespace CyviDor
{
	internal class DecorateView : UIWindowWrapper, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
	{

		/// <summary>
		/// Number of bag cells per grid line; onInitWrapper divides the bag capacity by it to get
		/// the line count.
		/// </summary>
		public static int PER_LINE_COUNT = 5;

		public UIImageButtonWrapper m_btnClose;

		public UIWrapper m_bagContain;

		public UIScrollItemGridWrapper m_MyGrid;

		public UIScrollViewWrapper m_ScrollWrapper;

		/// <summary>
		/// Bag cells from every created line, flattened in creation order; after updateBagState,
		/// cell j shows m_sortList[j].
		/// </summary>
		protected List<ButtonHookWrapper> m_mySelectList;

		public UIImageButtonWrapper m_btnOneKey;

		public UIWrapper m_petContain;

		/// <summary>
		/// Slot buttons; each GameObject name must parse as an integer slot index, as onInitWrapper
		/// reads it.
		/// </summary>
		public List<ButtonHookWrapper> m_equipList;

		/// <summary>
		/// Equip effects indexed by slot number in onEquipPet, so their order must match the slot
		/// indices.
		/// </summary>
		public List<UIEffectHookWrapper> m_effectList;

		public UIWrapper m_TotleWrapper;

		/// <summary>
		/// Attribute rows; each GameObject name must parse as an integer attribute id.
		/// </summary>
		public List<TextFieldWrapper> m_attriList;

		public UISpriteWrapper m_roleHook;

		private int m_careerID;

		public RoleMediator m_mediator;

		/// <summary>
		/// Career atlas loaded once in onInitWrapperCreate and reused on later calls.
		/// </summary>
		private UIAtlas m_skillIconAtlas;

		/// <summary>
		/// Unequipped decorations in display order, rebuilt by updateBagState and read by
		/// oneKeyDel; null until the first bag update.
		/// </summary>
		private List<ClientItem> m_sortList;

		protected override void onDispose(bool destroy)
		{
			// Base disposal runs first, then each child wrapper is disposed and its reference
			// cleared so the view holds none of them after teardown.
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_bagContain, false, destroy, true);
			this.m_bagContain = null;
			UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
			this.m_MyGrid = null;
			UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
			this.m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_mySelectList, false, destroy, true);
			this.m_mySelectList = null;
			UIWrapperHelper.instance.dispose(this.m_btnOneKey, false, destroy, true);
			this.m_btnOneKey = null;
			UIWrapperHelper.instance.dispose(this.m_petContain, false, destroy, true);
			this.m_petContain = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_equipList, false, destroy, true);
			this.m_equipList = null;
			UIWrapperHelper.instance.dispose<UIEffectHookWrapper>(this.m_effectList, false, destroy, true);
			this.m_effectList = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_attriList, false, destroy, true);
			this.m_attriList = null;
			UIWrapperHelper.instance.dispose(this.m_TotleWrapper, false, destroy, true);
			this.m_TotleWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_roleHook, false, destroy, true);
			this.m_roleHook = null;
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			this.m_mediator = null;
			this.m_skillIconAtlas = null;
		}

		protected override void onInitWrapperCreate()
		{
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			// Without role data the career ID is unknown, so the atlas and role sprite are left
			// untouched.
			if (roleData == null)
			{
				return;
			}
			this.m_careerID = roleData.getConfigID();
			// Loads the career atlas only when none is cached; the asset name passed is the career
			// ID as text.
			if (this.m_skillIconAtlas == null)
			{
				string uICareerTotlePath = ResourcePath.getUICareerTotlePath(this.m_careerID);
				this.m_skillIconAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, uICareerTotlePath, this.m_careerID.ToString(), false, false, false);
			}
			// When the load yields no atlas, the role sprite keeps its previous look.
			if (this.m_skillIconAtlas != null)
			{
				this.m_roleHook.atlas = this.m_skillIconAtlas;
				this.m_roleHook.spriteName = this.m_careerID.ToString();
				this.m_roleHook.snap();
			}
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			foreach (ButtonHookWrapper buttonHookWrapper in this.m_equipList)
			{
				// The slot index comes from the object name, e.g. an object named "3" becomes slot
				// 3, and int.Parse throws on any other form of name. The index is stored on the
				// label param, where updateEquipState reads it back.
				int slotIndex = int.Parse(buttonHookWrapper.name);
				buttonHookWrapper.m_labelTxt.text = string.Empty;
				buttonHookWrapper.m_labelTxt.setParam(slotIndex);
				buttonHookWrapper.addListener(this);
                buttonHookWrapper.buttonKey = "slot";
			}
			for (int i = 0; i < this.m_attriList.Count; i++)
			{
				TextFieldWrapper textFieldWrapper = this.m_attriList[i];
				// Same naming rule for attribute rows: the name gives the attribute id, stored as
				// the row param; the label param starts at 0 and later holds the current total.
				int attrId = int.Parse(textFieldWrapper.name);
				string pkAttriName = ConfigDataManagerCenter.getPkAttriName(attrId);
				textFieldWrapper.m_content.text = pkAttriName;
				textFieldWrapper.setParam(attrId);
				textFieldWrapper.m_label.setParam(0);
				textFieldWrapper.m_label.text = string.Empty;
			}
			this.m_mySelectList = new List<ButtonHookWrapper>();
			PackageConfigData packageConfigData = (PackageConfigData)CDMC.instance.getData(37, 9);
			// Bag cells are the package capacity minus the decoration slot count, and integer
			// division gives whole lines: e.g. 52 cells at 5 per line gives 10 lines, so a
			// remainder of 2 gets no line. The cells per line come from each line template.
			int bagCellCount = packageConfigData.getMaxSize() - DecorateTempleteConfigData.MAX_SLOT;
			int lineCount = bagCellCount / DecorateView.PER_LINE_COUNT;
			for (int j = 0; j < lineCount; j++)
			{
				this.createSingleLine();
			}
			// Resets the scroll grid to its start once all lines are added.
			this.m_MyGrid.resetPosition();
			this.m_btnOneKey.addListener(this);
		}

		protected void createSingleLine()
		{
			// Each grid item is a line template whose buttons are appended to m_mySelectList; they
			// are tagged "bagitem" so clicks take the bag branch, and start with the marker hidden
			// and the button reset.
			GameObject lineObject = this.m_MyGrid.createItem();
			BagContainerTemplete lineTemplete = lineObject.GetComponent<BagContainerTemplete>();
			ButtonHookWrapper buttonHookWrapper = null;
			int count = lineTemplete.m_bagList.Count;
			for (int i = 0; i < count; i++)
			{
				buttonHookWrapper = lineTemplete.m_bagList[i];
				this.m_mySelectList.Add(buttonHookWrapper);
				buttonHookWrapper.addListener(this);
                buttonHookWrapper.buttonKey = "bagitem";
				buttonHookWrapper.m_SP.hide();
				buttonHookWrapper.reset();
			}
		}

		public static string getSlotName(int slot)
		{
			// Slots 0 to 5 map in order to common strings 1911 to 1916; any other slot gives an
			// empty name.
			if (slot == 0)
			{
				return LanguageConfig.instance.getCommonString(1911, new object[0]);
			}
			if (slot == 1)
			{
				return LanguageConfig.instance.getCommonString(1912, new object[0]);
			}
			if (slot == 2)
			{
				return LanguageConfig.instance.getCommonString(1913, new object[0]);
			}
			if (slot == 3)
			{
				return LanguageConfig.instance.getCommonString(1914, new object[0]);
			}
			if (slot == 4)
			{
				return LanguageConfig.instance.getCommonString(1915, new object[0]);
			}
			if (slot == 5)
			{
				return LanguageConfig.instance.getCommonString(1916, new object[0]);
			}
			return string.Empty;
		}

		public void updateEquipState()
		{
			// Redraws every slot button in one of three states: locked below the slot's open
			// level, filled with the equipped decoration, or empty.
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			int level = roleData.getLevel();
			string slotNameColor = "[726f6f]";
			foreach (ButtonHookWrapper buttonHookWrapper in this.m_equipList)
			{
				int slot = (int)buttonHookWrapper.m_labelTxt.getParam();
				buttonHookWrapper.reset();
				string slotName = DecorateView.getSlotName(slot);
				NPetSlotConfigData nPetSlotConfigData = (NPetSlotConfigData)CDMC.instance.getData(198, slot);
				int decorateOpenLv = nPetSlotConfigData.getDecorateOpenLv();
				// Locked case, e.g. level 30 with open level 40: shows the lock text with 40 and
				// stores 40 on m_SP, which onClickHookWrapper treats as locked. The empty button
				// param keeps tips from opening.
				if (level < decorateOpenLv)
				{
					buttonHookWrapper.m_userWrapper.show();
					buttonHookWrapper.m_SP2.hide();
					buttonHookWrapper.m_SP.show();
					buttonHookWrapper.m_SP.setParam(decorateOpenLv);
					buttonHookWrapper.setParam(string.Empty);
					buttonHookWrapper.m_labelTxt.text = ConfigDataUtility.getColorText(slotName, slotNameColor);
					buttonHookWrapper.m_Txt.text = LanguageConfig.instance.getCommonString(873, new object[]
					{
						decorateOpenLv
					});
				}
				else
				{
					// Unlocked slots store 0 on m_SP so clicks pass the lock check, and the button
					// param takes the equipped uid.
					buttonHookWrapper.m_SP.setParam(0);
					string equipDecorateUID = roleData.getEquipDecorateUID(slot);
					buttonHookWrapper.setParam(equipDecorateUID);
					ClientItem item = AppCC.instance.itemController.getItem(equipDecorateUID);
					if (item != null)
					{
						ItemConfigData itemByID = (ItemConfigData)ConfigDataManagerCenter.getInstance().getData(32, item.base_id);
						DecorateTempleteConfigData decorateTempleteConfigData = (DecorateTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(233, itemByID.getDecorateTemplete());
                        // A filled slot shows the item icon and name plus a marker sprite named
                        // from the template's own attribute key, e.g. key 7 gives "icon_pkAttr_7".
                        UIUtility.hookLazyObjectWithWords(item.base_id, itemByID.getHtmlName(1), buttonHookWrapper);
						buttonHookWrapper.m_SP2.show();
						buttonHookWrapper.m_userWrapper.hide();
						buttonHookWrapper.m_SP.hide();
						int key = decorateTempleteConfigData.getSelfAttr().m_key;
						buttonHookWrapper.m_SP2.spriteName = "icon_pkAttr_" + key;
					}
					else
					{
						// No item for the uid: the slot shows only its greyed name.
						buttonHookWrapper.m_SP2.hide();
						buttonHookWrapper.m_userWrapper.show();
						buttonHookWrapper.m_SP.hide();
						buttonHookWrapper.m_labelTxt.text = ConfigDataUtility.getColorText(slotName, slotNameColor);
					}
				}
			}
		}

		public void updateBagState()
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			int level = roleData.getLevel();
			// The list is reused across refreshes rather than reallocated.
			if (this.m_sortList == null)
			{
				this.m_sortList = new List<ClientItem>();
			}
			else
			{
				this.m_sortList.Clear();
			}
			List<ClientItem> packageItemList = AppCC.instance.itemController.getPackageItemList(kPackageType.kPackageType_DecorationPack);
			int count = packageItemList.Count;
			for (int i = 0; i < count; i++)
			{
				ClientItem clientItem = packageItemList[i];
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(clientItem.base_id);
				if (itemConfig != null)
				{
					// Only decoration-pack items with function type 13 that are not equipped (slot
					// below 0) enter the list; items without config are skipped.
					if (itemConfig.getFuncType() == 13)
					{
						int equipSlot = roleData.getEquipDecorateSlot(clientItem.item_id);
						if (equipSlot < 0)
						{
							this.m_sortList.Add(clientItem);
						}
					}
				}
			}
			// Sorted with compare, then written cell by cell. Cells past the list end get null and
			// are cleared, and items beyond the cell count are not shown.
			this.m_sortList.Sort(new Comparison<ClientItem>(this.compare));
			ButtonHookWrapper buttonHookWrapper = null;
			int cellCount = this.m_mySelectList.Count;
			for (int j = 0; j < cellCount; j++)
			{
				buttonHookWrapper = this.m_mySelectList[j];
				ClientItem item = null;
				if (j < this.m_sortList.Count)
				{
					item = this.m_sortList[j];
				}
				this.setHookDate(buttonHookWrapper, item);
			}
		}

		private void setHookDate(ButtonHookWrapper wrapper, ClientItem item)
		{
			// Clears the cell to its empty state first, so a null item leaves an empty cell with
			// the default background and an empty param.
			wrapper.reset();
			wrapper.m_SP.hide();
			wrapper.setParam(string.Empty);
			wrapper.m_SP2.color = Color.white;
			wrapper.m_SP2.hide();
			wrapper.m_bgSP.show();
			if (item == null)
			{
				return;
			}
			ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(item.base_id);
			Color qualityColor = QualityDefine.getQualityColor32(itemConfig.getQuality());
			// Quality above 1 swaps the default background for a frame named by quality, e.g.
			// quality 3 gives "item_bg_3".
			if (itemConfig.getQuality() > 1)
			{
				int quality = itemConfig.getQuality();
				wrapper.m_SP2.spriteName = "item_bg_" + quality;
				wrapper.m_SP2.show();
				wrapper.m_bgSP.hide();
			}
			else
			{
				wrapper.m_SP2.hide();
				wrapper.m_bgSP.show();
			}
			string colorTap = QualityDefine.getQualityColorTap(2);
			string colorTap2 = QualityDefine.getQualityColorTap(4);
			wrapper.setParam(item.item_id);
            UIUtility.hookLazyObjectWithWords(item.base_id, string.Empty, wrapper);
			// At most one notice marker is shown: the better-decoration marker returns before the
			// refine check, so it takes precedence.
			if (AppCC.instance.itemController.isBetterDecorate(item))
			{
				wrapper.m_labelTxt.text = string.Empty;
				wrapper.m_SP.show();
				wrapper.m_SP.spriteName = "notice_equip";
				wrapper.m_SP.snap();
				return;
			}
			if (AppCC.instance.itemController.canItemBeWash(item))
			{
				wrapper.m_labelTxt.text = string.Empty;
				wrapper.m_SP.show();
				wrapper.m_SP.spriteName = "notice_refine";
				wrapper.m_SP.snap();
				return;
			}
		}

		private int compare(ClientItem itemx, ClientItem itemy)
		{
			ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(itemx.base_id);
			ItemConfigData itemConfig2 = ConfigDataManagerCenter.getItemConfig(itemy.base_id);
			// Orders by quality, then template type, then own attribute value, falling through
			// only on a tie. The quality and value comparisons pass y before x, the reverse of the
			// type comparison, so they sort in the opposite direction to it.
			int qualityOrder = UtilityFunction.compareInt(itemConfig2.getQuality(), itemConfig.getQuality());
			if (qualityOrder != 0)
			{
				return qualityOrder;
			}
			// The template ids come from the first function value of each item's config.
			DecorateTempleteConfigData decorateTempleteConfigData = (DecorateTempleteConfigData)CDMC.instance.getData(233, itemConfig.getFunValueList()[0]);
			DecorateTempleteConfigData decorateTempleteConfigData2 = (DecorateTempleteConfigData)CDMC.instance.getData(233, itemConfig2.getFunValueList()[0]);
			int typeOrder = UtilityFunction.compareInt(decorateTempleteConfigData.getDeType(), decorateTempleteConfigData2.getDeType());
			if (typeOrder != 0)
			{
				return typeOrder;
			}
			return UtilityFunction.compareInt(decorateTempleteConfigData2.getSelfAttr().m_value, decorateTempleteConfigData.getSelfAttr().m_value);
		}

		public void updateAtrrState(ClientItem itemSelect = null)
		{
			// The first pass writes the current equipped totals into each row and stores each
			// total on the label param; an attribute missing from the dictionary shows 0.
			List<ClientItem> equipDecorateList = AppCC.instance.itemController.getEquipDecorateList(null);
			Dictionary<int, int> totleEquipDecorateAttrDic = AppCC.instance.itemController.getTotleEquipDecorateAttrDic(equipDecorateList);
			string norAttriColor = UIUtility.getNorAttriColor();
			foreach (TextFieldWrapper textFieldWrapper in this.m_attriList)
			{
				int key = (int)textFieldWrapper.getParam();
				int attrTotal = 0;
				if (totleEquipDecorateAttrDic.ContainsKey(key))
				{
					attrTotal = totleEquipDecorateAttrDic[key];
				}
				textFieldWrapper.m_label.text = ConfigDataUtility.getColorText(attrTotal.ToString(), norAttriColor);
				textFieldWrapper.m_label.setParam(attrTotal);
			}
			// The preview pass reads the totals stored by the loop above. For example, a current
			// 120 and a preview 150 give a difference of 30, shown with the addon string. A
			// negative difference uses the decrease string, and no change keeps the plain value.
			if (itemSelect != null)
			{
				// Builds a second totals dictionary from the decoration list returned for the
				// selected item, compared row by row with the current totals.
				List<ClientItem> previewDecorateList = AppCC.instance.itemController.getEquipDecorateList(itemSelect);
				Dictionary<int, int> previewAttrDic = AppCC.instance.itemController.getTotleEquipDecorateAttrDic(previewDecorateList);
				foreach (TextFieldWrapper previewField in this.m_attriList)
				{
					int previewKey = (int)previewField.getParam();
					int currentTotal = (int)previewField.m_label.getParam();
					int selectTotal = 0;
					if (previewAttrDic.ContainsKey(previewKey))
					{
						selectTotal = previewAttrDic[previewKey];
					}
					int totalDiff = selectTotal - currentTotal;
					if (totalDiff > 0)
					{
						previewField.m_label.text = UIUtility.getCurAndAddonStr(currentTotal, totalDiff, false, "+");
					}
					else if (totalDiff < 0)
					{
						previewField.m_label.text = UIUtility.getCurAndDescStr(currentTotal, totalDiff, false, string.Empty);
					}
					else
					{
						previewField.m_label.text = ConfigDataUtility.getColorText(currentTotal.ToString(), norAttriColor);
					}
				}
			}
		}

		public void reset()
		{
		}

		public void onEquipPet(int slot)
		{
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			// m_effectList is indexed by slot, and the effect plays only when that slot holds a
			// decoration uid.
			UIEffectHookWrapper uiEffectHookWrapper = this.m_effectList[slot];
			string equipDecorateUID = roleData.getEquipDecorateUID(slot);
			if (!equipDecorateUID.Equals(string.Empty))
			{
				uiEffectHookWrapper.show();
				uiEffectHookWrapper.play(string.Empty, null, false, 0f);
			}
		}

		public void onClickHookWrapper(ButtonHookWrapper wrapper)
		{
			// A bag cell with an empty param is an empty cell and is ignored. If the item still
			// exists, the attribute rows are redrawn without preview before the tip notification
			// is sent with its uid.
			if (wrapper.buttonKey.Equals("bagitem"))
			{
				string itemUid = (string)wrapper.getParam();
				if (itemUid.Equals(string.Empty))
				{
					return;
				}
				ClientItem item = AppCC.instance.itemController.getItem(itemUid);
				if (item != null)
				{
					this.updateAtrrState(null);
				}
                ApplicationFacade.getInstance().SendNotification("OPEN_DECO_TIPS", itemUid);
			}
            else if (wrapper.buttonKey.Equals("slot"))
            {
                // The m_SP param is the open level written by updateEquipState and is nonzero only
                // for a locked slot; a locked click shows prompt 1920 with that level instead of
                // opening tips.
                int nowLevelNum = (int)wrapper.m_SP.getParam();
                if (nowLevelNum > 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1920, new object[]
					{
						nowLevelNum
					}), true, PromptDefine.AudioStyle.Common);
                    return;
                }
				string itemUid = (string)wrapper.getParam();
				if (itemUid.Equals(string.Empty))
				{
					return;
				}

                ApplicationFacade.getInstance().SendNotification("OPEN_DECO_TIPS", itemUid);
			}
		}

		private void judgeShowPet()
		{
			// The pet container is shown only while system 161 is open.
			if (AppCC.instance.myPlayerController.isSysOpen(161))
			{
				this.m_petContain.show();
			}
			else
			{
				this.m_petContain.hide();
			}
		}

		private void oneKeyDel()
		{
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			List<string> sellUids = new List<string>();
			// Uses m_sortList from the last updateBagState and rechecks each item against current
			// role data, so items equipped since then are left out; only quality 4 and below is
			// offered.
			foreach (ClientItem clientItem in this.m_sortList)
			{
				int equipSlot = roleData.getEquipDecorateSlot(clientItem.item_id);
				if (equipSlot >= 0)
				{
					continue;
				}
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(clientItem.base_id);
				if (itemConfig.getQuality() <= 4)
				{
					sellUids.Add(clientItem.item_id);
				}
			}
			// With nothing to sell, prompt 2030 is shown and no notification is sent; otherwise
			// the uid list goes out with OPEN_DECORATE_SELL.
			if (sellUids.Count == 0)
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2030, new object[0]), true, PromptDefine.AudioStyle.Common);
				return;
			}

            ApplicationFacade.getInstance().SendNotification("OPEN_DECORATE_SELL", sellUids);
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Only the one-key button is handled; clicks on other buttons are ignored.
			if (wrapper.Equals(this.m_btnOneKey))
			{
				this.oneKeyDel();
			}
		}

		public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
		{
		}

		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			string promptTag = (string)param;
			if (promptTag.Contains("backDetails"))
			{
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		/// <summary>
		/// Matches by config base id, not by uid. It returns the GameObject of the first bag cell
		/// whose item has a base_id equal to itemID, or null when none matches. Cells whose param
		/// is null, not a string or empty are skipped.
		/// </summary>
		public GameObject getItemByItemID(int itemID)
		{
			object param = null;
			string itemUid = string.Empty;
			ClientItem item = null;
			int count = this.m_mySelectList.Count;
			for (int i = 0; i < count; i++)
			{
				param = this.m_mySelectList[i].getParam();
				if (param != null)
				{
					if (param is string)
					{
						itemUid = (string)param;
						if (!string.IsNullOrEmpty(itemUid))
						{
							item = ApplicationControllerCenter.getInstance().itemController.getItem(itemUid);
							if (item != null)
							{
								if (item.base_id == itemID)
								{
									return this.m_mySelectList[i].gameObject;
								}
							}
						}
					}
				}
			}
			return null;
		}
	}
}

/*
 * Runs a character avatar screen that lists wearable items by category, mixing shop offers the
 * player does not hold with cloth items the player owns, and lets the player preview, buy, equip
 * and unequip them. Each category toggle button's numeric name becomes its category id, and
 * onInitWrapper, which creates the count dictionaries and entry pool, must run before the other
 * methods. A category click builds the list through setAvatarList and createitem, and an entry
 * click fills setAvatarDetails, which also changes the preview model. The title categories
 * TYPE_TITLE and TYPE_DIKUANG go to m_titleWrapper instead. Buy and equip actions leave as facade
 * notifications, and tweener completions turn the global timer listener on or off by category.
 */
using com.bridano.v2.item;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using System.Runtime.CompilerServices;

namespace CyviDor
{
	public class NewAvatarView : UIWindowWrapper, global::IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, global::IUIButtonWrapperEventListener, IGlobalTimerLocalListener
	{
		/// <summary>
		/// Category id of the toggle that opens the TitleConfigData.TYPE_1 title list instead of an
		/// avatar list; it is compared with the number parsed from each toggle button's name.
		/// </summary>
		[HideInInspector]
		public static int TYPE_TITLE = 99;

		/// <summary>
		/// Category id of the toggle that opens the TitleConfigData.TYPE_2 title list.
		/// </summary>
		public static int TYPE_DIKUANG = 100;
		
		public global::UIImageButtonWrapper m_btnClose;
		
		/// <summary>
		/// Category toggles; each GameObject name must parse as an int, which becomes the button
		/// param and a key in both count dictionaries.
		/// </summary>
		public List<global::UIImageButtonWrapper> m_btnList;
		
		public global::UIWrapper m_mainContainer;
		
		public global::UILabelWrapper m_titleTxt;
		
		public global::UIWrapper m_leftContainer;
		
		public global::UIScrollItemGridWrapper m_MyGrid;
		
		public global::UIScrollViewWrapper m_ScrollWrapper;
		
		/// <summary>
		/// Pool of list entry wrappers, grown by createitem when a list is longer than any before
		/// and reused afterwards, so it can hold more wrappers than the current list shows.
		/// </summary>
		protected List<AvatarBuyItemWrapper> m_mySelectList;
		
		public TitleWrapper m_titleWrapper;
		
		public global::UIImageButtonWrapper m_btnBackTitle;
		
		public global::UIWrapper m_titleBtnContain;
		
		public UIRoleRenderHookWrapper m_avatar;
		
		public GameObject m_avatarContainer;
		
		public global::UIWrapper m_detailsContainer;
		
		public global::UIImageButtonWrapper m_btnBuy;
		
		public global::UIImageButtonWrapper m_btnEquiip;
		
		public global::UIImageButtonWrapper m_btnunEquiip;
		
		public global::UIAbstractEffectHookWrapper m_equipAnimation;
		
		public global::UIImageButtonWrapper m_btnBackFromList;
		
		public TextFieldWrapper m_goldTxt;
		
		public global::UIImageButtonWrapper m_btnPay;
		
		public global::UIWrapper m_attrCon;
		
		/// <summary>
		/// Attribute rows for the selected entry; each row's name parses to the attribute id stored
		/// as its param.
		/// </summary>
		public List<TextFieldWrapper> m_attrList;
		
		/// <summary>
		/// Attribute rows for totals over owned avatars and titles, keyed the same way as
		/// m_attrList.
		/// </summary>
		public List<TextFieldWrapper> m_totleAttrList;
		
		/// <summary>
		/// Overwritten in onInitWrapper with the avatar container's local position at that moment.
		/// </summary>
		public Vector3 m_initRolePosition = new Vector3(0f, 0f, 0f);
		
		/// <summary>
		/// Entry most recently passed to setAvatarDetails.
		/// </summary>
		public AvatarVO m_curItemInfo;
		
		/// <summary>
		/// Current category; 0 means no category list is open, and refreshAvatarList does nothing
		/// in that state.
		/// </summary>
		private int m_cuAvatarType;
		
		/// <summary>
		/// Owned count per category; its keys are exactly the toggle ids, the same set as
		/// m_numTotleDic, so avatar types with no toggle are never counted.
		/// </summary>
		private Dictionary<int, int> m_numOwnDic;
		
		private Dictionary<int, int> m_numTotleDic;
		
		/// <summary>
		/// Number of TYPE_1 titles in the title config, plus one added at the end of onInitWrapper.
		/// </summary>
		private int m_totleTitle1Count;
		
		private int m_totleTitle2Count;
		
		private AvatarScene m_SceneScript;
		
		private List<AvatarVO> m_sortList;

		/// <summary>
		/// Purchase request reused for every buy; m_key is fixed to 4 at init and m_value is
		/// overwritten with the shop key before each send.
		/// </summary>
		protected KeyValueVO m_buyVO;

		/// <summary>
		/// Tracks whether this view is registered with GlobalTimer, so add and remove each take
		/// effect at most once in a row.
		/// </summary>
		private bool m_listening;
		
		/// <summary>
		/// Shows the role's gold, formatted by GameFunction.formatNumberText, in the gold text
		/// field.
		/// </summary>
		public void updateMyAttr()
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			string goldText = GameFunction.formatNumberText(roleData.getGold());
			this.m_goldTxt.m_label.text = goldText;
		}
		
		/// <summary>
		/// After the base disposal, each owned wrapper list and widget is released through the
		/// helper with the same destroy flag, and its field is set to null so later code sees it as
		/// gone.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			global::UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_attrList, false, destroy, true);
			this.m_attrList = null;
			global::UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_totleAttrList, false, destroy, true);
			this.m_totleAttrList = null;
			global::UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			global::UIWrapperHelper.instance.dispose<global::UIImageButtonWrapper>(this.m_btnList, false, destroy, true);
			this.m_btnList = null;
			global::UIWrapperHelper.instance.dispose(this.m_avatar, false, destroy, true);
			this.m_avatar = null;
			global::UIWrapperHelper.instance.dispose(this.m_mainContainer, false, destroy, true);
			this.m_mainContainer = null;
			global::UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
			this.m_ScrollWrapper = null;
			global::UIWrapperHelper.instance.dispose<AvatarBuyItemWrapper>(this.m_mySelectList, false, destroy, true);
			this.m_mySelectList = null;
			global::UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
			this.m_MyGrid = null;
			global::UIWrapperHelper.instance.dispose(this.m_detailsContainer, false, destroy, true);
			this.m_detailsContainer = null;
			global::UIWrapperHelper.instance.dispose(this.m_btnBuy, false, destroy, true);
			this.m_btnBuy = null;
			global::UIWrapperHelper.instance.dispose(this.m_btnEquiip, false, destroy, true);
			this.m_btnEquiip = null;
			global::UIWrapperHelper.instance.dispose(this.m_btnunEquiip, false, destroy, true);
			this.m_btnunEquiip = null;
			global::UIWrapperHelper.instance.dispose(this.m_btnBackFromList, false, destroy, true);
			this.m_btnBackFromList = null;
			global::UIWrapperHelper.instance.dispose(this.m_btnBackTitle, false, destroy, true);
			this.m_btnBackTitle = null;
		}
		
		/// <summary>
		/// The scene object supplies the trigger points used by reset and by the title toggles, so
		/// it must be set before either runs.
		/// </summary>
		public void setWeaponScript(AvatarScene script)
		{
			this.m_SceneScript = script;
		}
		
		public AvatarScene getWeaponScript()
		{
			return this.m_SceneScript;
		}
		
		/// <summary>
		/// Registers this view on its buttons, then turns every toggle and attribute row name into
		/// its numeric id; int.Parse throws on a name that is not a number.
		/// </summary>
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_btnBuy.addListener(this);
			this.m_btnEquiip.addListener(this);
			this.m_btnunEquiip.addListener(this);
			this.m_btnBackFromList.addListener(this);
			this.m_btnBackTitle.addListener(this);
			this.m_btnPay.addListener(this);
			this.m_titleWrapper.setAvatar(this.m_avatar);
			this.m_titleWrapper.m_view = this;
			this.m_mySelectList = new List<AvatarBuyItemWrapper>();
			this.m_numOwnDic = new Dictionary<int, int>();
			this.m_numTotleDic = new Dictionary<int, int>();
			using (List<global::UIImageButtonWrapper>.Enumerator enumerator = this.m_btnList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					global::UIImageButtonWrapper toggleButton = enumerator.Current;
					string name = toggleButton.name;
					int categoryId = int.Parse(name);
					toggleButton.setParam(categoryId);
					toggleButton.addListener(this);
					// The "toggle" key is what onUIButtonWrapperClick checks first to send a click
					// to the category branch.
					toggleButton.buttonKey = "toggle";
					// Both dictionaries get a 0 entry for every toggle, which is what lets
					// updateToggleBtnOwnNum index them without a key check for toggle categories.
					this.m_numOwnDic[categoryId] = 0;
					this.m_numTotleDic[categoryId] = 0;
				}
			}
			using (List<TextFieldWrapper>.Enumerator enumerator2 = this.m_totleAttrList.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					TextFieldWrapper totleAttrField = enumerator2.Current;
					int totleAttrId = int.Parse(totleAttrField.name);
					totleAttrField.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", totleAttrId);
					totleAttrField.setParam(totleAttrId);
				}
			}
			using (List<TextFieldWrapper>.Enumerator enumerator3 = this.m_attrList.GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					TextFieldWrapper attrField = enumerator3.Current;
					int attrId = int.Parse(attrField.name);
					attrField.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", attrId);
					attrField.setParam(attrId);
				}
			}
			this.m_buyVO = new KeyValueVO(0, 0);
			this.m_buyVO.m_key = 4;
			// Every entry of this config set is cast to TitleConfigData and counted by title type;
			// other title types are ignored.
			Dictionary<int, BaseConfigData> dataArray = CDMC.instance.getDataArray(214);
			if (dataArray != null)
			{
				using (Dictionary<int, BaseConfigData>.ValueCollection.Enumerator enumerator4 = dataArray.Values.GetEnumerator())
				{
					while (enumerator4.MoveNext())
					{
						TitleConfigData titleConfigData = (TitleConfigData)enumerator4.Current;
						if (titleConfigData.getTitleType() == TitleConfigData.TYPE_1)
						{
							this.m_totleTitle1Count++;
						}
						else
						{
							if (titleConfigData.getTitleType() == TitleConfigData.TYPE_2)
							{
								this.m_totleTitle2Count++;
							}
						}
					}
				}
			}
			// Both totals get one extra, matching the owned counts in updateTitleOwnAndTotle that
			// start at 1: with 10 TYPE_1 titles in config and 3 owned, the toggle shows 4 and
			// "/11".
			this.m_totleTitle1Count++;
			this.m_totleTitle2Count++;
			this.m_initRolePosition = this.m_avatarContainer.transform.localPosition;
		}
		
		/// <summary>
		/// Updates the preview for one item id. For categories 5 and 6, id 0 (the "none" entry)
		/// only replays behavior 917. Otherwise the cloth config decides: avatar type 1 swaps the
		/// model and replays 917, types 5 and 6 play the behavior config named by the avatar id,
		/// and types 2 and 3, other types or a missing config leave the preview unchanged.
		/// </summary>
		private void changeAvatarWithItemID(int avatarID)
		{
			if ((this.m_cuAvatarType == 6 || this.m_cuAvatarType == 5) && avatarID == 0)
			{
				this.m_avatar.playRoleBehavior(917, true);
				return;
			}
			RoleClothConfigData roleClothConfig = ConfigDataManagerCenter.getRoleClothConfig(avatarID);
			if (roleClothConfig != null && roleClothConfig.getAvatarType() == 1)
			{
				this.m_avatar.changeModel(roleClothConfig.getAvatarID());
				this.m_avatar.playRoleBehavior(917, true);
				return;
			}
			if (roleClothConfig != null && roleClothConfig.getAvatarType() == 2)
			{
				return;
			}
			if (roleClothConfig != null && roleClothConfig.getAvatarType() == 3)
			{
				return;
			}
			if (roleClothConfig != null && roleClothConfig.getAvatarType() == 6)
			{
				this.m_avatar.playRoleBehaviorConfig(roleClothConfig.getAvatarID());
				return;
			}
			if (roleClothConfig != null && roleClothConfig.getAvatarType() == 5)
			{
				this.m_avatar.playRoleBehaviorConfig(roleClothConfig.getAvatarID());
				return;
			}
		}
		
		/// <summary>
		/// Returns the screen to its category-choice state: no category, every panel hidden, an
		/// empty buy label, and the fashion trigger started on the scene script, which therefore
		/// must already be set.
		/// </summary>
		public void reset()
		{
			this.m_cuAvatarType = 0;
			this.m_titleWrapper.reset();
			this.m_mainContainer.hide();
			this.m_leftContainer.hide();
			this.m_titleBtnContain.hide();
			this.m_detailsContainer.hide();
			this.m_btnBackFromList.hide();
			this.m_btnBackTitle.hide();
			this.m_btnBuy.m_userLabel.text = string.Empty;
			this.m_titleWrapper.hide();
			this.m_attrCon.hide();
			GameFunction.prepareForLeaveTitleUI(this.m_avatar);
			TriggerManager.instance.startTrigger(9, this.m_SceneScript.m_MyFashionTrigger, new global::UIStatic.UIDelegate<SceneTriggerPoint, object>(this.onTriggerEnd), null, false, false, false);
		}
		
		protected void onTriggerEnd(SceneTriggerPoint point, object param)
		{
		}
		
		/// <summary>
		/// Only categories 1, 5 and 6 set a title text; any other category keeps the text left by
		/// the previous list.
		/// </summary>
		private void setAvatarList(int avatarType)
		{
			if (avatarType == 1)
			{
				this.m_titleTxt.text = LanguageConfig.instance.getCommonString(1029, new object[0]);
			}
			else
			{
				if (avatarType == 5)
				{
					this.m_titleTxt.text = LanguageConfig.instance.getCommonString(1570, new object[0]);
				}
				else
				{
					if (avatarType == 6)
					{
						this.m_titleTxt.text = LanguageConfig.instance.getCommonString(1571, new object[0]);
					}
				}
			}
			// The list object is kept between calls and cleared, not replaced.
			if (this.m_sortList == null)
			{
				this.m_sortList = new List<AvatarVO>();
			}
			else
			{
				this.m_sortList.Clear();
			}
			// Categories 5 and 6 get a synthetic itemID 0 entry, which stands for wearing nothing
			// in that category and sorts to the top.
			if (avatarType == 5 || avatarType == 6)
			{
				AvatarVO avatarVO = new AvatarVO();
				avatarVO.itemID = 0;
				this.m_sortList.Add(avatarVO);
			}
			List<AttrKeyValue> mgShopList = ApplicationControllerCenter.instance.itemController.getMgShopList(4);
			List<ClientItem> itemListByFuncType = ApplicationControllerCenter.instance.itemController.getItemListByFuncType(4);
			using (List<AttrKeyValue>.Enumerator enumerator = mgShopList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					AttrKeyValue shopEntry = enumerator.Current;
					MagicShopItemInfoConfigData magicShopItemInfoConfigData = ConfigDataManagerCenter.getInstance().getData(78, shopEntry.key) as MagicShopItemInfoConfigData;
					int totalItemCount = AppCC.instance.itemController.getTotalItemCount(magicShopItemInfoConfigData.getItemID());
					// Shop offers are listed only while the player holds none of that item, so an
					// item that is both for sale and owned appears once, as an owned entry.
					if (totalItemCount <= 0)
					{
						RoleClothConfigData roleClothConfigData = ConfigDataManagerCenter.getInstance().getData(57, magicShopItemInfoConfigData.getItemID()) as RoleClothConfigData;
						if (roleClothConfigData != null)
						{
							if (roleClothConfigData.getAvatarType() == avatarType)
							{
								AvatarVO shopAvatar = new AvatarVO();
								shopAvatar.itemID = magicShopItemInfoConfigData.getItemID();
								shopAvatar.shopKv = shopEntry;
								this.m_sortList.Add(shopAvatar);
							}
						}
					}
				}
			}
			using (List<ClientItem>.Enumerator enumerator2 = itemListByFuncType.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					ClientItem clothItem = enumerator2.Current;
					AvatarVO ownedAvatar = new AvatarVO();
					ownedAvatar.itemID = clothItem.base_id;
					RoleClothConfigData ownedClothConfig = ConfigDataManagerCenter.getInstance().getData(57, ownedAvatar.itemID) as RoleClothConfigData;
					if (ownedClothConfig != null)
					{
						if (ownedClothConfig.getAvatarType() == avatarType)
						{
							ownedAvatar.ownAvatar = clothItem;
							this.m_sortList.Add(ownedAvatar);
						}
					}
				}
			}
			// Sorted with Compare, then laid into the grid in that order.
			this.m_sortList.Sort(new global::System.Comparison<AvatarVO>(this.Compare));
			this.createitem(this.m_sortList);
			AvatarBuyItemWrapper emptyEntryWrapper = null;
			AvatarBuyItemWrapper equippedWrapper = null;
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			// After the grid is filled, the visible entries are scanned for the equipped item and
			// the itemID 0 entry; if several are equipped, the last in list order wins.
			using (List<AvatarBuyItemWrapper>.Enumerator enumerator3 = this.m_mySelectList.GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					AvatarBuyItemWrapper itemWrapper = enumerator3.Current;
					if (itemWrapper.visible)
					{
						AvatarVO entryAvatar = (AvatarVO)itemWrapper.getParam();
						if (entryAvatar.itemID == 0)
						{
							emptyEntryWrapper = itemWrapper;
						}
						if (entryAvatar.ownAvatar != null)
						{
							if (roleData.isAvatarEquip(entryAvatar.ownAvatar.item_id))
							{
								equippedWrapper = itemWrapper;
							}
						}
					}
				}
			}
			// The equipped entry is selected first, the none entry otherwise; a category 1 list
			// with nothing equipped gets no automatic selection.
			if (equippedWrapper != null)
			{
				equippedWrapper.notifyClickButton(true);
			}
			else
			{
				if (emptyEntryWrapper != null)
				{
					emptyEntryWrapper.notifyClickButton(true);
				}
			}
		}
		
		/// <summary>
		/// Deactivates every grid item and scrolls to the top, so a refill starts from an empty
		/// grid.
		/// </summary>
		private void resetList()
		{
			this.m_MyGrid.deactiveItems();
			this.m_ScrollWrapper.scrollToTop(true);
		}
		
		/// <summary>
		/// Fills the grid from the pool by index. With 3 pooled wrappers and a list of 5, wrappers
		/// 0 to 2 are reused and 3 and 4 are created; a later list of 2 reuses 0 and 1 and leaves 2
		/// to 4 inactive.
		/// </summary>
		private void createitem(List<AvatarVO> list)
		{
			int itemIndex = 0;
			AvatarVO avatarVO = null;
			this.resetList();
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				avatarVO = list[i];
				AvatarBuyItemWrapper avatarBuyItemWrapper = null;
				GameObject itemObject = null;
				// A new wrapper gets its listener and "avatar" key only once, when created, so
				// reused wrappers keep them.
				if (itemIndex >= this.m_mySelectList.Count)
				{
					itemObject = this.m_MyGrid.createItem();
					avatarBuyItemWrapper = itemObject.GetComponent<AvatarBuyItemWrapper>();
					avatarBuyItemWrapper.addListener(this);
					avatarBuyItemWrapper.buttonKey = StringUtils.combine("avatar", new object[0]);
					this.m_mySelectList.Add(avatarBuyItemWrapper);
				}
				else
				{
					avatarBuyItemWrapper = this.m_mySelectList[itemIndex];
				}
				// The selection marker is cleared on each reused wrapper, because it may still
				// show from the previous list.
				avatarBuyItemWrapper.m_noticeSP.hide();
				avatarBuyItemWrapper.setAvatar(avatarVO, this.m_cuAvatarType);
				this.m_MyGrid.activeItemAt(itemIndex);
				itemIndex++;
			}
		}
		
		/// <summary>
		/// Entries with itemID 0 sort first, and the rest sort by itemID, highest first. For
		/// example, 120, 0, 305 sorts to 0, 305, 120, whichever side the itemID 0 entry is on.
		/// </summary>
		private int Compare(AvatarVO itemX, AvatarVO itemY)
		{
			if (itemX.itemID == 0)
			{
				return (itemY.itemID == 0) ? 0 : -1;
			}
			if (itemY.itemID == 0)
			{
				return 1;
			}
			return UtilityFunction.compareInt(itemY.itemID, itemX.itemID);
		}
		
		/// <summary>
		/// Refreshes the shown entries after an ownership change, for example after a purchase. It
		/// stops at the first hidden wrapper, which works because createitem activates pool indices
		/// 0 up to the list length in order.
		/// </summary>
		public void refreshAvatarList()
		{
			if (this.m_cuAvatarType == 0)
			{
				return;
			}
			using (List<AvatarBuyItemWrapper>.Enumerator enumerator = this.m_mySelectList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					AvatarBuyItemWrapper itemWrapper = enumerator.Current;
					if (!itemWrapper.visible)
					{
						break;
					}
					AvatarVO avatarVO = (AvatarVO)itemWrapper.getParam();
					List<ClientItem> itemListBy = AppCC.instance.itemController.getItemListBy(kPackageType.PACK_TYPE_CLOTH, avatarVO.itemID);
					// An entry found in the cloth package becomes owned and loses its shop data,
					// so the next setAvatarDetails offers equip instead of buy. The AvatarVO is
					// changed in place, and it is the same object held in m_sortList.
					if (itemListBy.Count > 0)
					{
						avatarVO.ownAvatar = itemListBy[0];
						avatarVO.shopKv = null;
					}
					itemWrapper.setAvatar(avatarVO, this.m_cuAvatarType);
				}
			}
		}
		
		/// <summary>
		/// Counts owned titles by type, each count starting at 1, and writes "owned" and "/total"
		/// onto the two title toggles only. Title ids with no config are logged and skipped.
		/// </summary>
		public void updateTitleOwnAndTotle()
		{
			List<int> titleList = AppCC.instance.friendController.getTitleList();
			int ownTitle1Count = 1;
			int ownTitle2Count = 1;
			using (List<int>.Enumerator enumerator = titleList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int titleId = enumerator.Current;
					TitleConfigData titleConfigData = CDMC.instance.getData(214, titleId) as TitleConfigData;
					if (titleConfigData == null)
					{
						Debug.LogError("Miss title config id"+ titleId);
					}
					else
					{
						if (titleConfigData.getTitleType() == TitleConfigData.TYPE_1)
						{
							ownTitle1Count++;
						}
						else
						{
							if (titleConfigData.getTitleType() == TitleConfigData.TYPE_2)
							{
								ownTitle2Count++;
							}
						}
					}
				}
			}
			using (List<global::UIImageButtonWrapper>.Enumerator enumerator2 = this.m_btnList.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					global::UIImageButtonWrapper toggleButton = enumerator2.Current;
					int toggleType = (int)toggleButton.getParam();
					if (toggleType == TYPE_TITLE)
					{
						toggleButton.m_userLabel.text = StringUtils.combine("/", this.m_totleTitle1Count);
						toggleButton.m_imageLabel.text = ownTitle1Count.ToString();
					}
					else
					{
						if (toggleType == TYPE_DIKUANG)
						{
							toggleButton.m_userLabel.text = StringUtils.combine("/", this.m_totleTitle2Count);
							toggleButton.m_imageLabel.text = ownTitle2Count.ToString();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the counts for avatar categories only; the title entries in the dictionaries
		/// are not reset or shown here.
		/// </summary>
		public void updateToggleBtnOwnNum()
		{
			using (List<global::UIImageButtonWrapper>.Enumerator enumerator = this.m_btnList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					global::UIImageButtonWrapper toggleButton = enumerator.Current;
					int toggleType = (int)toggleButton.getParam();
					if (toggleType != TYPE_TITLE)
					{
						if (toggleType != TYPE_DIKUANG)
						{
							this.m_numOwnDic[toggleType] = 0;
							this.m_numTotleDic[toggleType] = 0;
						}
					}
				}
			}
			List<AttrKeyValue> mgShopList = ApplicationControllerCenter.instance.itemController.getMgShopList(4);
			List<ClientItem> itemListByFuncType = ApplicationControllerCenter.instance.itemController.getItemListByFuncType(4);
			using (List<AttrKeyValue>.Enumerator enumerator2 = mgShopList.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					AttrKeyValue shopEntry = enumerator2.Current;
					MagicShopItemInfoConfigData magicShopItemInfoConfigData = ConfigDataManagerCenter.getInstance().getData(78, shopEntry.key) as MagicShopItemInfoConfigData;
					int totalItemCount = AppCC.instance.itemController.getTotalItemCount(magicShopItemInfoConfigData.getItemID());
					// Shop offers the player does not hold add to a category's total only, and
					// only when that category has a toggle.
					if (totalItemCount <= 0)
					{
						RoleClothConfigData roleClothConfigData = ConfigDataManagerCenter.getInstance().getData(57, magicShopItemInfoConfigData.getItemID()) as RoleClothConfigData;
						if (roleClothConfigData != null)
						{
							int avatarType = roleClothConfigData.getAvatarType();
							if (this.m_numTotleDic.ContainsKey(avatarType))
							{
								int listedCount = this.m_numTotleDic[avatarType];
								this.m_numTotleDic[avatarType] = listedCount + 1;
							}
						}
					}
				}
			}
			using (List<ClientItem>.Enumerator enumerator3 = itemListByFuncType.GetEnumerator())
			{
				while (enumerator3.MoveNext())
				{
					ClientItem clothItem = enumerator3.Current;
					AvatarVO avatarVO = new AvatarVO();
					avatarVO.itemID = clothItem.base_id;
					RoleClothConfigData ownedClothConfig = ConfigDataManagerCenter.getInstance().getData(57, avatarVO.itemID) as RoleClothConfigData;
					if (ownedClothConfig != null)
					{
						int ownedAvatarType = ownedClothConfig.getAvatarType();
						// Owned items add to both the total and the owned count; the owned lookup
						// needs no key check because both dictionaries share the same keys.
						if (this.m_numTotleDic.ContainsKey(ownedAvatarType))
						{
							int listedCount = this.m_numTotleDic[ownedAvatarType];
							this.m_numTotleDic[ownedAvatarType] = listedCount + 1;
							int ownedCount = this.m_numOwnDic[ownedAvatarType];
							this.m_numOwnDic[ownedAvatarType] = ownedCount + 1;
						}
					}
				}
			}
			using (List<global::UIImageButtonWrapper>.Enumerator enumerator4 = this.m_btnList.GetEnumerator())
			{
				while (enumerator4.MoveNext())
				{
					global::UIImageButtonWrapper toggleButton = enumerator4.Current;
					int toggleType = (int)toggleButton.getParam();
					if (toggleType != TYPE_TITLE)
					{
						if (toggleType != TYPE_DIKUANG)
						{
							int ownedCount = this.m_numOwnDic[toggleType];
							int listedCount = this.m_numTotleDic[toggleType];
							// Categories 5 and 6 count the none entry on both sides: 2 unheld
							// offers and 1 owned item give "2" and "/4".
							if (toggleType == 5 || toggleType == 6)
							{
								ownedCount++;
								listedCount++;
							}
							toggleButton.m_userLabel.text = StringUtils.combine("/", listedCount);
							toggleButton.m_imageLabel.text = ownedCount.ToString();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Hides the marker on every pooled wrapper, including inactive ones, then shows it on the
		/// chosen one.
		/// </summary>
		private void setCheck(AvatarBuyItemWrapper wrapper)
		{
			for (int i = this.m_mySelectList.Count; i > 0; i--)
			{
				this.m_mySelectList[i-1].m_noticeSP.hide();
			}
			wrapper.m_noticeSP.show();
		}
		
		/// <summary>
		/// Each row shows its attribute name and the dictionary's value, or 0 when the id is
		/// missing; dictionary keys with no row are ignored.
		/// </summary>
		public void setAttrDic(Dictionary<int, int> addDic)
		{
			using (List<TextFieldWrapper>.Enumerator enumerator = this.m_attrList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					TextFieldWrapper attrField = enumerator.Current;
					int attrId = (int)attrField.getParam();
					int attrValue = 0;
					if (addDic.ContainsKey(attrId))
					{
						attrValue = addDic[attrId];
					}
					string pkAttriName = ConfigDataManagerCenter.getPkAttriName(attrId);
					attrField.m_content.text = LanguageConfig.instance.getCommonString(1901, new object[]
					{
						pkAttriName,
						attrValue
					});
				}
			}
		}
		
		/// <summary>
		/// Same row formatting as setAttrDic, but the values are the totals the UI controller gives
		/// for owned avatars and titles.
		/// </summary>
		public void updateTotleAttr()
		{
			Dictionary<int, int> ownAvatarAndTitleDic = AppCC.instance.uiController.getOwnAvatarAndTitleDic();
			using (List<TextFieldWrapper>.Enumerator enumerator = this.m_totleAttrList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					TextFieldWrapper attrField = enumerator.Current;
					int attrId = (int)attrField.getParam();
					int attrValue = 0;
					if (ownAvatarAndTitleDic.ContainsKey(attrId))
					{
						attrValue = ownAvatarAndTitleDic[attrId];
					}
					string pkAttriName = ConfigDataManagerCenter.getPkAttriName(attrId);
					attrField.m_content.text = LanguageConfig.instance.getCommonString(1901, new object[]
					{
						pkAttriName,
						attrValue
					});
				}
			}
		}
		
		/// <summary>
		/// Fills the details panel for one entry. A null entry is ignored; otherwise all three
		/// action buttons are hidden first and at most one of equip or buy is shown.
		/// </summary>
		public void setAvatarDetails(AvatarVO itemInfo)
		{
			if (itemInfo == null)
			{
				return;
			}
			this.m_btnBuy.m_userLabel.text = string.Empty;
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			this.m_curItemInfo = itemInfo;
			this.m_btnEquiip.hide();
			this.m_btnunEquiip.hide();
			this.m_btnBuy.hide();
			Dictionary<int, int> avatarAttrDic = AppCC.instance.uiController.getAvatarAttrDic(itemInfo.itemID);
			this.setAttrDic(avatarAttrDic);
			// The UID of the item equipped in this category is parked on the equip button's label,
			// because for the none entry equipping means unequipping that UID.
			string typeEquipAvatarUID = roleData.getTypeEquipAvatarUID(this.m_cuAvatarType);
			this.m_btnEquiip.m_imageLabel.setParam(typeEquipAvatarUID);
			// The none entry offers the button only while the role reports a non-empty equipped
			// UID for the category.
			if (itemInfo.itemID == 0 && !typeEquipAvatarUID.Equals(string.Empty))
			{
				this.m_btnEquiip.show();
			}
			else
			{
				if (itemInfo.ownAvatar != null)
				{
					RoleClothConfigData roleClothConfigData = ConfigDataManagerCenter.getInstance().getData(57, itemInfo.itemID) as RoleClothConfigData;
					if (!roleData.isAvatarEquip(itemInfo.ownAvatar.item_id))
					{
						this.m_btnEquiip.show();
					}
				}
				else
				{
					// A shop entry shows buy. Its sprite param records the state the click handler
					// acts on: 2 when the VIP level is below the need, else 0 when the consume
					// check fails, else 1. The button stays enabled in every state.
					if (itemInfo.shopKv != null)
					{
						MagicShopItemInfoConfigData magicShopItemInfoConfigData = ConfigDataManagerCenter.getInstance().getData(78, itemInfo.shopKv.key) as MagicShopItemInfoConfigData;
						this.m_btnBuy.show();
						bool isConsumeSatisfied = ConsumeUtility.isConsumeSatisfy(magicShopItemInfoConfigData.getConsume().m_key, magicShopItemInfoConfigData.getConsume().m_value);
						int needVip = magicShopItemInfoConfigData.getNeedVip();
						if (roleData.getVipLevel() < needVip)
						{
							this.m_btnBuy.m_userLabel.text = LanguageConfig.instance.getCommonString(58, new object[]
							{
								needVip
							});
							this.m_btnBuy.isEnabled = true;
							this.m_btnBuy.sprite.setParam(2);
							this.m_btnBuy.m_userLabel.setParam(needVip);
						}
						else
						{
							if (!isConsumeSatisfied)
							{
								this.m_btnBuy.sprite.setParam(0);
								this.m_btnBuy.isEnabled = true;
							}
							else
							{
								this.m_btnBuy.sprite.setParam(1);
								this.m_btnBuy.isEnabled = true;
							}
						}
					}
				}
			}
			// The preview is updated last, and the entry is stored on all three buttons so that
			// clicks and the buy prompt can read it back.
			this.changeAvatarWithItemID(itemInfo.itemID);
			this.m_btnBuy.setParam(itemInfo);
			this.m_btnEquiip.setParam(itemInfo);
			this.m_btnunEquiip.setParam(itemInfo);
		}
		
		/// <summary>
		/// Only Ok on the prompt tagged "buy" acts: it sends the purchase with the shop key of the
		/// entry stored on the buy button by setAvatarDetails.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			if (buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string promptTag = (string)param;
				if (promptTag.Equals("buy"))
				{
					AvatarVO avatarVO = (AvatarVO)this.m_btnBuy.getParam();
					int key = avatarVO.shopKv.key;
					this.m_buyVO.m_value = key;
					ApplicationFacade.getInstance().SendNotification("BUY_MG_SHOP_DO", this.m_buyVO);
				}
			}
		}
		
		/// <summary>
		/// Dispatch order matters: the "toggle" key is checked first, then the pay and back buttons
		/// by identity, then the "avatar" key, then buy, equip and unequip.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.buttonKey.Equals("toggle"))
			{
				int toggleType = (int)wrapper.getParam();
				if (toggleType == TYPE_TITLE || toggleType == TYPE_DIKUANG)
				{
					// When the player controller reports system 21 as not open, a title toggle
					// click does nothing further.
					if (!AppCC.instance.myPlayerController.isSysOpen(21))
					{
						string openStrWithoutSystemName = ConfigDataManagerCenter.getOpenStrWithoutSystemName(21, true);
						return;
					}
					this.m_goldTxt.hide();
					int type = TitleConfigData.TYPE_1;
					if (toggleType == TYPE_DIKUANG)
					{
						type = TitleConfigData.TYPE_2;
					}
					this.m_cuAvatarType = toggleType;
					this.m_titleWrapper.reset();
					this.m_titleWrapper.setList(type);
					this.m_titleWrapper.updateList();
					this.m_titleWrapper.showTitle();
					// The current category is passed as the queue param; when the queue completes,
					// onUITweenerWrapperQueueComplete uses it, and a title category there removes
					// the timer listener.
					UITweenerWrapperManager.instance.playTweenerQueue("NewAvatarPF", 4, null, false, this, this.m_cuAvatarType, false, false);
					TriggerManager.instance.startTrigger(9, this.m_SceneScript.m_MyTitleTrigger, null, null, false, false, false);
				}
				else
				{
					this.m_goldTxt.show();
					this.m_titleWrapper.hideTitle();
					this.m_cuAvatarType = toggleType;
					this.m_btnEquiip.hide();
					this.m_btnunEquiip.hide();
					this.m_btnBuy.hide();
					// Builds and selects the category list before the category tweener queue
					// starts; that queue reports the category back on completion.
					this.setAvatarList(this.m_cuAvatarType);
					UITweenerWrapperManager.instance.playTweenerQueue("NewAvatarPF", 2, null, false, this, this.m_cuAvatarType, false, false);
				}
			}
			else
			{
				if (wrapper.Equals(this.m_btnPay))
				{
					ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
				}
				else
				{
					if (wrapper.Equals(this.m_btnBackFromList))
					{
						// Leaving a list clears the category, recounts the toggles and puts the
						// equipped type 1 model back on the preview. The queue param is null, so
						// the completion handler leaves timer listening as it was.
						this.m_cuAvatarType = 0;
						this.updateToggleBtnOwnNum();
						this.m_avatar.playRoleBehavior(917, true);
						this.resetMyAvatar();
						UITweenerWrapperManager.instance.playTweenerQueue("NewAvatarPF", 3, null, false, null, null, false, false);
					}
					else
					{
						if (wrapper.Equals(this.m_btnBackTitle))
						{
							this.m_cuAvatarType = 0;
							this.m_titleWrapper.m_titleDescTxt.hide();
							this.m_titleWrapper.hideTitle();
							UITweenerWrapperManager.instance.playTweenerQueue("NewAvatarPF", 5, null, false, null, null, false, false);
							TriggerManager.instance.startTrigger(9, this.m_SceneScript.m_MyFashionTrigger, null, null, false, false, false);
						}
						else
						{
							if (wrapper.buttonKey.Equals("avatar"))
							{
								this.setCheck((AvatarBuyItemWrapper)wrapper);
								this.setAvatarDetails((AvatarVO)wrapper.getParam());
							}
							else
							{
								if (wrapper.Equals(this.m_btnBuy))
								{
									// State values come from setAvatarDetails: 0 and 2 send VIP
									// notifications instead of buying, and 1 opens a cost prompt
									// tagged "buy" that returns through onPromptResponse.
									int buyState = (int)this.m_btnBuy.sprite.getParam();
									if (buyState == 0)
									{
										ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
										return;
									}
									if (buyState == 2)
									{
										ApplicationFacade.getInstance().SendNotification("ASK_UPGRADE_VIP");
										return;
									}
									AvatarVO avatarVO = (AvatarVO)this.m_btnBuy.getParam();
									int key = avatarVO.shopKv.key;
									MagicShopItemInfoConfigData magicShopItemInfoConfigData = ConfigDataManagerCenter.getInstance().getData(78, key) as MagicShopItemInfoConfigData;
									KeyValueVO comsumeListFirstVO = ConsumeUtility.getComsumeListFirstVO(magicShopItemInfoConfigData.getConsume().m_key, magicShopItemInfoConfigData.getConsume().m_value);
									ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(magicShopItemInfoConfigData.getItemID());
									AppCC.instance.promptController.showPromptCostBox(LanguageConfig.instance.getCommonString(583, new object[]
									{
										itemConfig.getName()
									}), comsumeListFirstVO, "buy", this, PromptDefine.AudioStyle.Confirm);
								}
								else
								{
									if (wrapper.Equals(this.m_btnEquiip))
									{
										AvatarVO equipAvatar = (AvatarVO)this.m_btnEquiip.getParam();
										// For the none entry, the request uses key 1 with the UID
										// parked earlier, the same form the unequip button sends;
										// owned entries send key 0 with their own item id.
										if (equipAvatar.itemID == 0)
										{
											string uid = (string)this.m_btnEquiip.m_imageLabel.getParam();
											KeyValueVO unequipReq = new KeyValueVO(0, 0);
											unequipReq.m_key = 1;
											unequipReq.m_param = uid;
											ApplicationFacade.getInstance().SendNotification("AVATAR_REQ_DO", unequipReq);
										}
										else
										{
											string item_id = equipAvatar.ownAvatar.item_id;
											KeyValueVO equipReq = new KeyValueVO(0, 0);
											equipReq.m_key = 0;
											equipReq.m_param = item_id;
											ApplicationFacade.getInstance().SendNotification("AVATAR_REQ_DO", equipReq);
										}
									}
									else
									{
										if (wrapper.Equals(this.m_btnunEquiip))
										{
											AvatarVO unequipAvatar = (AvatarVO)this.m_btnunEquiip.getParam();
											string item_id2 = unequipAvatar.ownAvatar.item_id;
											KeyValueVO unequipReq = new KeyValueVO(0, 0);
											unequipReq.m_key = 1;
											unequipReq.m_param = item_id2;
											ApplicationFacade.getInstance().SendNotification("AVATAR_REQ_DO", unequipReq);
										}
									}
								}
							}
						}
					}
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
		/// Applies the first item in the role's avatar list whose cloth config has avatar type 1,
		/// then stops; if none matches, the preview is left as it was.
		/// </summary>
		public void resetMyAvatar()
		{
			RoleData roleData = AppCC.instance.myPlayerApplicationController().getRoleData();
			List<int> avatarList = roleData.getAvatarList();
			using (List<int>.Enumerator enumerator = avatarList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int itemId = enumerator.Current;
					RoleClothConfigData roleClothConfigData = CDMC.instance.getData(57, itemId) as RoleClothConfigData;
					if (roleClothConfigData != null)
					{
						if (roleClothConfigData.getAvatarType() == 1)
						{
							this.changeAvatarWithItemID(roleClothConfigData.getId());
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns a pooled entry's GameObject by pool index, inactive ones included, or null
		/// before init, after dispose or when the index is out of range.
		/// </summary>
		public GameObject getBuyItemByIndex(int index)
		{
			if (this.m_mySelectList != null)
			{
				if (index >= 0 && index < this.m_mySelectList.Count)
				{
					return this.m_mySelectList[index].gameObject;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Only int params act. Category 1 removes the timer listener and tells the guide
		/// controller that the suit list is ready, categories 5 and 6 start listening, and any
		/// other int, including the title ids, stops it.
		/// </summary>
		public void onUITweenerWrapperQueueComplete(global::IUITWeenerWrapperQueuePlayer player, object param)
		{
			if (param is int)
			{
				int avatarType = (int)param;
				if (avatarType == 1)
				{
					this.removeGlobalListen();
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("NEW_AVATAR_SUIT_PREPARED");
				}
				else
				{
					if (avatarType == 6 || avatarType == 5)
					{
						this.addGlobalListen();
					}
					else
					{
						this.removeGlobalListen();
					}
				}
			}
		}
		
		/// <summary>
		/// Registers this view with GlobalTimer once; repeated calls while already listening do
		/// nothing.
		/// </summary>
		public void addGlobalListen()
		{
			if (this.m_listening)
			{
				return;
			}
			this.m_listening = true;
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
		}
		
		public void removeGlobalListen()
		{
			if (!this.m_listening)
			{
				return;
			}
			this.m_listening = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}
		
		/// <summary>
		/// While registered, each timer callback advances the preview's behavior config, which the
		/// type 5 and 6 previews play through playRoleBehaviorConfig.
		/// </summary>
		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			if (this.m_avatar != null)
			{
				this.m_avatar.updatePlayerBehaviorConfig();
			}
			return false;
		}
	}
}

/*
 * Lists the exchange shop's items in rows grouped by attribute type, with a detail panel and a buy
 * button. onInitWrapperCreate builds one grid row per type read from const config 69 and collects
 * every row's item hooks into m_hookList. setShopList sorts shop 8's items by quality, fills the
 * rows and auto-clicks the first hook that holds an item. A hook click highlights that hook and
 * runs setBuyState. setBuyState builds a scratch ClientItem at the pet's initial stats to list
 * attributes, checks the cost and swaps the avatar model. The buy button sends BUY_MG_SHOP_DO with
 * m_buyVO.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.bridano.v2.character;

namespace CyviDor
{
	class NPetExchangeView : UIWindowWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
	{
		public static int PER_LINE_COUNT = 8;

		public UIImageButtonWrapper m_btnClose;

		public UIScrollItemGridWrapper m_MyGrid;

		public UIScrollViewWrapper m_ScrollWrapper;

		/// <summary>
		/// One template per type, index-aligned with m_typeList. createitem relies on that
		/// alignment.
		/// </summary>
		protected List<NPetExchangeTemplete> m_mySelectList;

		/// <summary>
		/// All item hooks from every row, flattened in row order. setCheck and the auto-select in
		/// createitem walk this order.
		/// </summary>
		protected List<ButtonHookWrapper> m_hookList;

		public UIWrapper m_detailsWrapper;

		public TextFieldWrapper m_nameTxt;

		public TextFieldWrapper m_needTxt;

		public TextFieldWrapper m_myScoreTxt;

		public TextFieldWrapper m_myCountTxt;

		public UIImageButtonWrapper m_btnBuy;

		public UIWrapper m_petAttrCon;

		public List<TextFieldWrapper> m_attrList;

		public UIWrapper m_petContain;

		public UIRenderHookWrapper m_petAvatar;

		/// <summary>
		/// The buy request payload: reset sets its key to 8, and a buy click sets its value to the
		/// shop item key.
		/// </summary>
		protected KeyValueVO m_buyVO;

		private List<int> m_typeList;

		/// <summary>
		/// A scratch item reused across selections, used only to compute the selected pet's
		/// attribute bonuses.
		/// </summary>
		private com.bridano.v2.item.ClientItem info;

		/// <summary>
		/// Base disposal runs first, then each child wrapper is disposed and its field nulled.
		/// </summary>
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose (m_petAvatar, false, destroy, true);
			m_petAvatar = null;
			UIWrapperHelper.instance.dispose (m_petContain, false, destroy, true);
			m_petContain = null;
			UIWrapperHelper.instance.dispose (m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose (m_attrList, false, destroy, true);
			m_attrList = null;
			UIWrapperHelper.instance.dispose (m_petAttrCon, false, destroy, true);
			m_petAttrCon = null;
			UIWrapperHelper.instance.dispose (m_MyGrid, false, destroy, true);
			m_MyGrid = null;
			UIWrapperHelper.instance.dispose (m_ScrollWrapper, false, destroy, true);
			m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose (m_nameTxt, false, destroy, true);
			m_nameTxt = null;
			UIWrapperHelper.instance.dispose (m_needTxt, false, destroy, true);
			m_needTxt = null;
			UIWrapperHelper.instance.dispose (m_myScoreTxt, false, destroy, true);
			m_myScoreTxt = null;
			UIWrapperHelper.instance.dispose (m_btnBuy, false, destroy, true);
			m_btnBuy = null;
		}

		/// <summary>
		/// The rows are built once here. If const config 69 is missing, no rows are created.
		/// </summary>
		protected override void onInitWrapperCreate ()
		{
			if (this.m_mySelectList == null) {
				this.m_mySelectList = new List<NPetExchangeTemplete> ();
			}
			if (this.m_hookList == null) {
				this.m_hookList = new List<ButtonHookWrapper> ();
			}
			ConstConfigData data = ConfigDataManagerCenter.getConstConfig (69);
			if (data == null) {
				return;
			}
		
			m_typeList = data.getValueList ();
			for (int i = 0; i < m_typeList.Count; i++) {
				int type = m_typeList [i];
				NPetExchangeTemplete templat = null;
				GameObject row = null;
				row = this.m_MyGrid.createItem ();
				templat = row.GetComponent<NPetExchangeTemplete> ();
				templat.setAttrType (type);
				m_mySelectList.Add (templat);
				// The "bagitem" key is how onClickHookWrapper recognises these hooks. Each drag
				// hook stores its own y position as its param.
				foreach (ButtonHookWrapper wrapper in templat.m_bagList) {
					wrapper.addListener (this);
					wrapper.buttonKey = "bagitem";
					wrapper.m_selectFilter.hide ();
					wrapper.m_dragHookWrapper.setParam (wrapper.m_dragHookWrapper.y);
					m_hookList.Add (wrapper);
				}
			}
		}

		/// <summary>
		/// Shows the selection filter on the clicked hook only and hides it on every other hook.
		/// </summary>
		private void setCheck (ButtonHookWrapper wrapper)
		{
			foreach (ButtonHookWrapper wrap in m_hookList) {
				if (wrapper.Equals (wrap)) {
					wrap.m_selectFilter.show ();
				} else {
					wrap.m_selectFilter.hide ();
				}
			}
		}

		/// <summary>
		/// Reads the item id that setBuyState stored on the name field; it is 0 after reset. The
		/// owned count shown is the total for that id.
		/// </summary>
		public void updateMy ()
		{
			int id = (int)m_nameTxt.m_content.getParam ();
			int count = AppCC.instance.itemController.getTotalItemCount (id);
			m_myCountTxt.m_content.text = count.ToString ();
		}

		/// <summary>
		/// Fills the detail panel for one shop item key. It resolves the shop row to the item
		/// config, sets the name and description, and computes attributes from the pet's initial
		/// experience, rank and star with luck 0.
		/// </summary>
		private void setBuyState (int key)
		{
			m_btnBuy.setParam (key);
			m_btnBuy.show ();
			AttrKeyValue kv = ApplicationControllerCenter.instance.itemController.getMgShopItem (8, key);
			MagicShopItemInfoConfigData shopData = ConfigDataManagerCenter.getInstance ().getData (78, key) as MagicShopItemInfoConfigData;
			ItemConfigData itemData = ConfigDataManagerCenter.getItemConfig (shopData.getItemID ());
			m_nameTxt.m_label.text = itemData.getPetHtmlName (1);
			m_nameTxt.m_content.setParam (itemData.getId ());
			m_nameTxt.m_content.text = itemData.getDesc ();
			if (info == null) {
				info = new com.bridano.v2.item.ClientItem ();
			}
			int baseID = itemData.getId ();
			NPetConfigData cdata = ConfigDataManagerCenter.getInstance ().getData (194, baseID) as NPetConfigData;
			NPetEnhanceConfigData eData = ConfigDataManagerCenter.getConfigByExp (cdata.getEnhanceID (), cdata.getInitEnhanceExp ());
			info.base_id = baseID;
			info.pet_exp = cdata.getInitEnhanceExp ();
			info.pet_lv = eData.getLevel ();
			info.pet_rank = cdata.getInitRank ();
			info.pet_star = cdata.getInitStar ();
			info.pet_luck = 0;
			foreach (TextFieldWrapper wrap in m_attrList) {
				wrap.hide ();
			}
			int i = 0;
			// Fills at most as many attribute fields as exist, in dictionary order. For example,
			// five attributes and four fields show only the first four, and unused fields stay
			// hidden.
			Dictionary<int, int> attrs = AppCC.instance.itemController.getNPetAddOnBy (info);
			foreach (int type in attrs.Keys) {
				if (i >= m_attrList.Count) {
					break;
				}
				int value = attrs [type];
				TextFieldWrapper wrap = m_attrList [i];
				wrap.m_SP.spriteName = StringUtils.combine ("icon_pkAttr_", type);
				wrap.m_label.text = ConfigDataManagerCenter.getPkAttriName (type);
				string valueS = ConfigDataUtility.getPkAttrValueStrWithouTitle (type, value, "f1");
				wrap.m_content.text = valueS;
				wrap.show ();
				i++;
			}
			updateMy ();
			m_needTxt.show ();
			// Only the first consume entry is checked. For example, a need of 300 against 250
			// owned disables buy and flashes the cost; 300 owned or more enables buy and restores
			// the color.
			KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO (shopData.getConsume ().m_key, shopData.getConsume ().m_value);
			m_needTxt.m_content.text = vo.m_value.ToString ();
			int count = ConsumeUtility.getMyCountBy (vo.m_key, string.Empty);
			if (count < vo.m_value) {
				m_btnBuy.isEnabled = false;
				m_needTxt.m_content.startErrorFlash ();
			} else {
				m_btnBuy.isEnabled = true;
				m_needTxt.m_content.setOrignalColor ();
			}
			m_btnBuy.setParam (key);
			// The avatar is re-rendered only when the model id differs from the one stored on it.
			// reset stores 0, so the first selection always renders.
			int renderId = (int)m_petAvatar.getParam ();
			if (renderId != cdata.getConfigID (1)) {
				AppCC.instance.textureRenderApplicationController ().trySetRenderTextureByModelID (cdata.getConfigID (1), m_petAvatar, 917);
				renderId = cdata.getConfigID (1);
				m_petAvatar.setParam (renderId);
			}
		}

		/// <summary>
		/// Hooks with an empty m_key are empty cells and are ignored. The shop item key comes from
		/// the hook label's param.
		/// </summary>
		public void onClickHookWrapper (ButtonHookWrapper wrapper)
		{
			if (wrapper.buttonKey.Equals ("bagitem")) {
				if (wrapper.m_key.Equals (string.Empty)) {
					return;
				}
				setCheck (wrapper);
				setBuyState ((int)wrapper.m_labelTxt.getParam ());
			}
		}

		/// <summary>
		/// Copies the key that setBuyState stored on the buy button into the request, then sends
		/// it; m_buyVO keeps the key 8 that reset set.
		/// </summary>
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals (m_btnBuy)) {
				int key = (int)wrapper.getParam ();
				m_buyVO.m_value = key;
				ApplicationFacade.getInstance ().SendNotification (ApplicationNotificationCenter.BUY_MG_SHOP_DO, m_buyVO);
			}
		}

		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{

		}

		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{

		}

		/// <summary>
		/// The same null-guarded list creation appears here, so whichever of the two init methods
		/// runs first creates the lists and the other leaves them as they are.
		/// </summary>
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			if (this.m_mySelectList == null) {
				this.m_mySelectList = new List<NPetExchangeTemplete> ();
			}
			if (this.m_hookList == null) {
				this.m_hookList = new List<ButtonHookWrapper> ();
			}
			m_buyVO = new KeyValueVO (0, 0);
			m_btnBuy.addListener (this);
		}

		public void updateMyPoint ()
		{
			RoleData role = ApplicationControllerCenter.instance.myPlayerApplicationController ().getRoleData ();
			// Shows the count for the PetPoint value type.
			m_myScoreTxt.m_content.text = ConsumeUtility.getMyCountBy ((int)com.bridano.v2.enm.kValueType.enmValueType_PetPoint, string.Empty).ToString ();
		}

		/// <summary>
		/// Gives every row the full shop list together with its own type and activates that row. It
		/// then clicks the first hook, in row order, whose key is above 0, so the first available
		/// item opens in the detail panel.
		/// </summary>
		private void createitem (List<AttrKeyValue> list)
		{
			for (int i = 0; i < m_typeList.Count; i++) {
				int type = m_typeList [i];
				NPetExchangeTemplete templeate = m_mySelectList [i];
				templeate.setDetails (type, list);
				m_MyGrid.activeItemAt (i);
			}
			m_ScrollWrapper.scrollToTop (true);
			for (int i = 0; i < m_hookList.Count; i++) {
				ButtonHookWrapper wrapper = m_hookList [i];
				int key = (int)wrapper.m_labelTxt.getParam ();
				if (key > 0) {
					wrapper.notifyClick (true);
					break;
				}
			}
		}

		/// <summary>
		/// Clears the rows, name, cost, buy button and avatar id, and sets the buy request's key to
		/// 8 with value 0.
		/// </summary>
		public void reset ()
		{
			resetList ();
			m_nameTxt.reset ();
			m_buyVO.m_key = 8;
			m_buyVO.m_value = 0;
			m_nameTxt.m_label.text = string.Empty;
			m_nameTxt.m_content.setParam (0);
			m_needTxt.hide ();
			m_btnBuy.hide ();
			m_petAvatar.setParam (0);
		}

		/// <summary>
		/// Scrolls to the top, deactivates all grid rows, hides buy, and resets every hook so each
		/// one shows as empty.
		/// </summary>
		private void resetList ()
		{
			m_ScrollWrapper.scrollToTop (true);
			m_MyGrid.deactiveItems ();
			m_btnBuy.hide ();
			foreach (ButtonHookWrapper wrapper in m_hookList) {
				wrapper.reset ();
			}
		}

		public void refreshList ()
		{

		}

		/// <summary>
		/// Passing y's quality first reverses compareInt's order. If compareInt ascends, an item of
		/// quality 5 sorts ahead of one of quality 3.
		/// </summary>
		private int Compare (AttrKeyValue itemX, AttrKeyValue itemY)
		{
			MagicShopItemInfoConfigData xShopData = ConfigDataManagerCenter.getInstance ().getData (78, itemX.key) as MagicShopItemInfoConfigData;
			ItemConfigData xItemData = ConfigDataManagerCenter.getItemConfig (xShopData.getItemID ());
			MagicShopItemInfoConfigData yShopData = ConfigDataManagerCenter.getInstance ().getData (78, itemY.key) as MagicShopItemInfoConfigData;
			ItemConfigData yItemData = ConfigDataManagerCenter.getItemConfig (yShopData.getItemID ());
			int result = UtilityFunction.compareInt (yItemData.getQuality (), xItemData.getQuality ());
			return result;
		}

		public void setShopList ()
		{
			List<AttrKeyValue> _list = ApplicationControllerCenter.instance.itemController.getMgShopList (8);
			int gradeId = (AppCC.instance.campusApplicationcontroller ().getMaxPlayerGradeId ());
			// List.Sort is not stable, so items of equal quality may not keep their original
			// relative order.
			_list.Sort (Compare);
			resetList ();
			createitem (_list);
		}
	}
}

/*
 * Shows one slot of a lingshou: setDetails finds the item that slot needs at the lingshou's
 * current level and shows its name, the player's count of it and its attribute rows. If that item
 * is not equipped in the slot yet, the panel shows an equip button, and if the player has none of
 * the item it can open the get panel. Clicking equip sends an equip notification and closes the
 * lingshou window; the other buttons only close it. The item id is kept as the param of
 * m_myCountTxt, so setDetails and updateMyCount share it. reset is meant to run before setDetails,
 * because setDetails shows widgets but mostly does not hide them.
 */
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.item;
using System;
namespace CyviDor
{
	class LingShouStoneWrapper : UIWrapper,IUIButtonWrapperEventListener
	{
		public UISpriteWrapper m_clickBgSp;
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnCloseGet;

		public LayoutWrapper m_layoutWrapper;



		public UIWrapper m_equipCon;
		public ButtonHookWrapper m_itemHook;
		public List<TextFieldWrapper> m_attrList;
		public UIImageButtonWrapper m_btnEquip;
		public UIEffectHookWrapper m_levelEffect;


		public UIImageButtonWrapper m_btnSure;
		public TextFieldWrapper m_myCountTxt;


		public LingShouStoneGetWrapper m_getWrapper;

		/// <summary>
		/// Set by setDetails and read later by the equip click and by updateDetails, which reuse
		/// the same selection.
		/// </summary>
		int m_selectid;
		int m_slot;
		public LingShouStoneWrapper()
		{
		}

		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose( m_btnCloseGet, false, destroy, true);
			m_btnCloseGet = null;

			UIWrapperHelper.instance.dispose( m_clickBgSp, false, destroy, true);
			m_clickBgSp = null;


			UIWrapperHelper.instance.dispose( m_equipCon, false, destroy, true);
			m_equipCon = null;
			UIWrapperHelper.instance.dispose( m_itemHook, false, destroy, true);
			m_itemHook = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_attrList, false, destroy, true);
			m_attrList = null;
			UIWrapperHelper.instance.dispose( m_btnClose, false, destroy, true);
			m_btnClose = null;

			UIWrapperHelper.instance.dispose( m_levelEffect, false, destroy, true);
			m_levelEffect = null;
			UIWrapperHelper.instance.dispose( m_getWrapper, false, destroy, true);
			m_getWrapper = null;



			UIWrapperHelper.instance.dispose( m_btnEquip, false, destroy, true);
			m_btnEquip = null;
			UIWrapperHelper.instance.dispose( m_layoutWrapper, false, destroy, true);
			m_layoutWrapper = null;


			UIWrapperHelper.instance.dispose( m_btnEquip, false, destroy, true);
			m_btnEquip = null;
			UIWrapperHelper.instance.dispose( m_btnSure, false, destroy, true);
			m_btnSure = null;
			UIWrapperHelper.instance.dispose( m_myCountTxt, false, destroy, true);
			m_myCountTxt = null;

		}

		protected override void onInitWrapperCreate ()
		{
		}
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			// The request is built from the stored id and slot, so setDetails must have run before
			// the button can be used.
			if(wrapper.Equals(m_btnEquip))
			{
				MessageEquipLingShouReq messageEquipLingShouReq=new MessageEquipLingShouReq();
				messageEquipLingShouReq.lingshou_id=m_selectid;
				messageEquipLingShouReq.slot_index =m_slot;
				ApplicationFacade.getInstance ().SendNotification ("EQUIP_LS_DO",
				                                                  messageEquipLingShouReq);
				GameFunction.hideMediator("LING_SHOU_WINDOW_MEDIATOR");
			}
			else if ( wrapper.Equals( m_btnSure)) {
				GameFunction.hideMediator("LING_SHOU_WINDOW_MEDIATOR");
			}
			else if ( wrapper.Equals( m_btnClose )) {
				GameFunction.hideMediator("LING_SHOU_WINDOW_MEDIATOR");
			}
			else if ( wrapper.Equals( m_btnCloseGet )) {
				GameFunction.hideMediator("LING_SHOU_WINDOW_MEDIATOR");
			}
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{}

		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			m_btnEquip.addListener(this);
			m_btnSure.addListener(this);
			m_btnClose.addListener(this);
			m_btnCloseGet.addListener(this);

		}

		/// <summary>
		/// Hides every button, row and panel that setDetails may show. It also clears the item-id
		/// param, so updateMyCount does nothing until setDetails runs again.
		/// </summary>
		public void reset()
		{
			foreach (TextFieldWrapper  attrField in m_attrList) {
				attrField.hide();
			}
			m_btnEquip.hide();
			m_btnSure.hide();
			m_equipCon.show();
			m_getWrapper.hide();

			m_myCountTxt.setParam(0);
		}

		public void updateMyCount()
		{
			// A param of 0 means no item has been set since reset, so the label is left as it is.
			int itemId=(int)m_myCountTxt.getParam();
			if(itemId==0)return;
			int itemCount=ConsumeUtility.getMyCountBy(itemId, "");
			m_myCountTxt.m_content.text=itemCount.ToString();
		}

		public void playComposeEffect()
		{
			m_getWrapper.m_composeEffect.play("", null, false, 0f);
		}

		/// <summary>
		/// Refreshes the current selection. isUpdateGet is false, so the get panel is not opened
		/// and the layout is not redone; it is only refreshed if already visible.
		/// </summary>
		public void updateDetails()
		{
			if(m_getWrapper.visible){
				m_getWrapper.updateDetails();
			}
			setDetails(m_selectid, m_slot,false);
		}

		public void setDetails(int selectid ,int slot,bool isUpdateGet)
		{
			ClientLingShouInfo lingshou_temp = AppCC.instance.itemController.getLingShou(selectid);
			LingShouConfigData m_lsData = CDMC.instance.getData(237, selectid) as LingShouConfigData;
			LingShouLvConfigData lsConfig=ConfigDataManagerCenter.getLSLvConfigBy(lingshou_temp.lingshou_id,
			                                                                      lingshou_temp.level);
			// The item comes from the level config, so the same slot can need a different item
			// after the lingshou levels up.
			int itemId=lsConfig.getItemID(slot);

			// Stored before updateMyCount, which reads this param to know which item to count.
			m_myCountTxt.setParam(itemId);
			updateMyCount();

			ItemConfigData iData=ConfigDataManagerCenter.getItemConfig(itemId);
			string htmlName=iData.getHtmlName(1);
			UIUtility.hookLazyObjectWithWords(itemId,htmlName, m_itemHook);
			{
				int myItemNum=ConsumeUtility.getMyCountBy(itemId, "");
				m_selectid=selectid;
				m_slot=slot;
				int equipedItemId=0;
				// equip_infos pairs a slot key with an item id. equipedItemId stays 0 when the
				// slot has nothing equipped.
				foreach (AttrKeyValue equipInfo in lingshou_temp.equip_infos) {
					if (equipInfo.key==slot) {
						equipedItemId=equipInfo.value;
						break;
					}
				}


				// Example: the slot needs item 5 and nothing is equipped (0), so the equip button
				// shows. It is enabled only if the player owns at least one. With a count of 0 and
				// isUpdateGet true, the get panel opens for item 5.
				if(equipedItemId!=itemId)
				{
					UIUtility.recoverColorUISprite(m_itemHook.m_dragHookWrapper.sprite);
					m_btnEquip.show();
					if(myItemNum>=1){
						m_btnEquip.isEnabled=true;
						m_levelEffect.show();
					}
					else{
						m_btnEquip.isEnabled=false;
						m_levelEffect.hide();
						if(isUpdateGet){
							m_getWrapper.show();
							m_getWrapper.setDetails(itemId);
						}
					}
				}
				else{
					// The needed item is already in the slot, so the icon is grayed and only the
					// confirm button is offered.
					UIUtility.grayColorUISprite(m_itemHook.m_dragHookWrapper.sprite);
					m_btnSure.show();
				}
			}
			if(isUpdateGet){
				m_layoutWrapper.relayoutByGapWidth(10,UIWidget.Pivot.Center);
			}

			Dictionary<int,int> attriData= iData.getLsAttrDic();
			int index=0;
			// Rows are filled in dictionary order. Attributes beyond the number of rows are
			// dropped, and unused rows keep the state reset gave them.
			foreach (int key in attriData.Keys) {
				if(index>=m_attrList.Count){
					break;
				}
				TextFieldWrapper tempAttr=m_attrList[index];
				int value=attriData[key];
				tempAttr.m_SP.spriteName =StringUtils.combine("icon_pkAttr_", key);
				string keyStr=ConfigDataManagerCenter.getPkAttriName(key);
				tempAttr.m_label.text=LanguageConfig.instance.getCommonString(1901, keyStr,value);
				tempAttr.show();
				index++;
			}
		}
	}
}

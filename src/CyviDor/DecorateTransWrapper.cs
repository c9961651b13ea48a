/*
 * Shows a transfer panel that compares two decoration items side by side and sends the transfer
 * request. setDetails resets the panel, fills the left side from the first item and the right side
 * from the second, and stores the second item's transfer cost on m_btnWash. updateDetails does the
 * same with the stored ids. updateBtnState turns that cost into a 0/1 affordability flag on the
 * button label. The click handler checks this flag before sending DECO_TRANSFER_DO with the reused
 * request object. When the transfer ends, onTransEnd shows a prompt, and answering it sends an
 * equip notification for the id it was given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.item;

namespace CyviDor
{
	public class DecorateTransWrapper : UIWrapper ,IUITweenerWrapperQueuePlayerEventListener,IPromptEventListener,IUIButtonWrapperEventListener
	{
		public UIWrapper m_leftConain;
		public List<TextFieldWrapper> m_WashList;
		public ButtonHookWrapper m_hookLeft;
		public TextFieldWrapper m_baseLeft;

		public UIWrapper m_rightConain;
		public List<TextFieldWrapper> m_ShiList;
		public ButtonHookWrapper m_hookRight;
		public TextFieldWrapper m_baseRight;

		public UIImageButtonWrapper m_btnWash;
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnSure;

		[HideInInspector]
		public bool m_blockPowr = true;




		private string m_equipUID;
		private string m_shitUID;

		/// <summary>
		/// Created once in onInitWrapper and refilled on each transfer click, so onInitWrapper must
		/// run before any click.
		/// </summary>
		private com.bridano.v2.item.MessageTransferDecorationReq req;
		private STTimer m_timer;

		[HideInInspector]
		public DecorateTipsView m_view;

		private int m_oldSlotQuality;
		private int m_newSlotQuality;

		private string m_transUID;

		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose(m_btnClose,false,destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_leftConain,false,destroy);
			m_leftConain= null;
			UIWrapperHelper.instance.dispose(m_WashList,false,destroy);
			m_WashList = null;
			UIWrapperHelper.instance.dispose(m_ShiList,false,destroy);
			m_ShiList = null;

			UIWrapperHelper.instance.dispose(m_hookLeft,false,destroy);
			m_hookLeft = null;
			UIWrapperHelper.instance.dispose(m_baseLeft,false,destroy);
			m_baseLeft = null;
			UIWrapperHelper.instance.dispose(m_hookRight,false,destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_baseRight,false,destroy);
			m_baseRight = null;

			UIWrapperHelper.instance.dispose(m_btnSure,false,destroy);
			m_btnSure = null;
			UIWrapperHelper.instance.dispose(m_hookLeft,false,destroy);
			m_hookLeft = null;
			UIWrapperHelper.instance.dispose(m_hookRight,false,destroy);
			m_hookRight = null;
			UIWrapperHelper.instance.dispose(m_btnWash,false,destroy);
			m_btnWash = null;
			UIWrapperHelper.instance.dispose(m_rightConain,false,destroy);
			m_rightConain = null;
		}
		
		/// <summary>
		/// Creates the reusable request and registers this object on the three buttons so their
		/// clicks reach onUIButtonWrapperClick.
		/// </summary>
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			req = new com.bridano.v2.item.MessageTransferDecorationReq();
			m_btnWash.addListener(this);
			m_btnClose.addListener(this);
			m_btnSure.addListener(this);
		}

		/// <summary>
		/// Restores the default button set (wash and close shown, confirm hidden), hides all
		/// attribute rows and clears both stored ids.
		/// </summary>
		public void reset()
		{
			m_btnWash.show();
			m_btnClose.show();
			m_btnSure.hide();

			foreach(TextFieldWrapper item in m_WashList)
			{
				item.hide();
			}

			foreach(TextFieldWrapper item in m_ShiList)
			{
				item.hide();
			}

			m_hookLeft.reset();
			m_hookLeft.m_Txt.text = string.Empty;
			m_hookRight.reset();
			m_hookRight.m_Txt.text = string.Empty;
			m_equipUID = string.Empty;
			m_shitUID = string.Empty;

		}

		/// <summary>
		/// Does nothing until setDetails has stored a cost on the button. The cost key picks the
		/// icon and the owned count, for example cost 5 with 3 owned flashes red and stores 0,
		/// while 5 or more owned stores 1.
		/// </summary>
		public void updateBtnState()
		{
			if(m_btnWash.getParam()==null)
			{
				return ;
			}
			KeyValueVO vo = (KeyValueVO)m_btnWash.getParam();
			m_btnWash.m_userLabel.text = vo.m_value.ToString();
			m_btnWash.m_noticeSP.spriteName = StringUtils.combine("attr",vo.m_key);
			
			int mCount = ConsumeUtility.getMyCountBy(vo.m_key,string.Empty);
			if( mCount < vo.m_value )
			{
				m_btnWash.m_userLabel.startErrorFlash();
				m_btnWash.m_userLabel.setParam(0);
			}
			else
			{
				m_btnWash.m_userLabel.setOrignalColor();
				m_btnWash.m_userLabel.setParam(1);
			}
		}

		/// <summary>
		/// The stored ids are read as arguments before setDetails calls reset, so they survive the
		/// reset.
		/// </summary>
		public void updateDetails(bool showTrans)
		{
			setDetails(m_equipUID,m_shitUID,showTrans);
		}

		/// <summary>
		/// Both ids must resolve to items with configs; showTrans false switches the panel to a
		/// result view with only the confirm button.
		/// </summary>
		public void setDetails(string equipID,string compareID,bool showTrans)
		{
			reset();
			m_equipUID = equipID;
			m_shitUID = compareID;

			ClientItem info = AppCC.instance.itemController.getItem(equipID);
			ClientItem compareItem = AppCC.instance.itemController.getItem(compareID);

			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			
			ItemConfigData bconfig = ConfigDataManagerCenter.getInstance().getData(32,info.base_id) as ItemConfigData;
			DecorateTempleteConfigData config = ConfigDataManagerCenter.getInstance().getData(233,bconfig.getDecorateTemplete()) as DecorateTempleteConfigData;

			m_hookLeft.m_Txt.text = LanguageConfig.instance.getCommonString(1900,new object[]{config.getLevel()});

			int slot_pos1 = roleData.getEquipDecorateSlot(equipID);
			int slot_pos2 = roleData.getEquipDecorateSlot(compareID);

			if(slot_pos1>=0)
			{
				m_hookLeft.m_SP.show();
			}
			else
			{
				m_hookLeft.m_SP.hide();
			}
			
			UIUtility.hookLazyObjectWithWords(info.base_id,bconfig.getHtmlName(1),m_hookLeft);
			
			KeyValueVO selfAttr = config.getSelfAttr();
			m_baseLeft.m_SP.spriteName = StringUtils.combine("icon_pkAttr_",selfAttr.m_key);
			m_baseLeft.m_content.text = ConfigDataManagerCenter.getPkAttriName(selfAttr.m_key);
			string baseHexColor = QualityDefine.getQualityColorTap(bconfig.getQuality());
			string baseStr = ConfigDataUtility.getColorText(selfAttr.m_value.ToString(),baseHexColor);
			m_baseLeft.m_label.text = baseStr;
			
			for(int i=0;i<info.vdecoreation_attr.Count;i++)
			{
				if(i>=m_WashList.Count)
				{
					break;
				}
				
				TextFieldWrapper item = m_WashList[i];
				AttrKeyValue attr = info.vdecoreation_attr[i];
				
				// Reuses the tooltip's formatter, so left rows show the attribute name and value
				// in the tier color; extra attributes beyond the row count are dropped.
				string washText = DecorateTipsWrapper.getColorAttrWashStr(attr.key,attr.value,config);
				item.m_label.text = washText;
				item.m_SP.spriteName = StringUtils.combine("icon_pkAttr_",attr.key);
				item.show();
			}
			
			
			
			ItemConfigData bconfigB = ConfigDataManagerCenter.getInstance().getData(32,compareItem.base_id) as ItemConfigData;
			DecorateTempleteConfigData configB = ConfigDataManagerCenter.getInstance().getData(233,bconfigB.getDecorateTemplete()) as DecorateTempleteConfigData;
			// The cost comes from the compare item's template, reduced to the first entry of its
			// consume list.
			KeyValueVO cv = ConsumeUtility.getComsumeListFirstVO( configB.getTransConsume().m_key ,configB.getTransConsume().m_value);
			m_btnWash.setParam(cv);
			updateBtnState();
			
			// When the compare item is equipped, its label is common string 1899 with its name in
			// its quality color; otherwise it uses its HTML name.
			if(slot_pos2>=0)
			{
				string hexColor = QualityDefine.getQualityColorTap(bconfigB.getQuality());
				string compareLabel = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(1899,new object[]{bconfigB.getName()}),hexColor);
				UIUtility.hookLazyObjectWithWords(info.base_id,compareLabel,m_hookRight);
			}
			else
			{
				UIUtility.hookLazyObjectWithWords(compareItem.base_id,bconfigB.getHtmlName(1),m_hookRight);
			}

			KeyValueVO selfAttrB = configB.getSelfAttr();
			m_hookRight.m_Txt.text = LanguageConfig.instance.getCommonString(1900,new object[]{configB.getLevel()});
			m_baseRight.m_SP.spriteName = StringUtils.combine("icon_pkAttr_",selfAttrB.m_key);
			m_baseRight.m_content.text = ConfigDataManagerCenter.getPkAttriName(selfAttrB.m_key);
			baseHexColor = QualityDefine.getQualityColorTap(bconfig.getQuality());
			baseStr = ConfigDataUtility.getColorText(selfAttrB.m_value.ToString(),baseHexColor);
			m_baseRight.m_label.text = baseStr;
			
			for(int i=0;i<compareItem.vdecoreation_attr.Count;i++)
			{
				if(i>=m_ShiList.Count)
				{
					break;
				}
				
				TextFieldWrapper item = m_ShiList[i];
				AttrKeyValue attr = compareItem.vdecoreation_attr[i];
				
				string washText = DecorateTipsWrapper.getColorAttrWashStr(attr.key,attr.value,configB);
				item.m_label.text = washText;
				item.m_SP.spriteName = StringUtils.combine("icon_pkAttr_",attr.key);
				item.show();
			}
			
			// Result view: only the confirm button stays, which just closes the tooltip.
			if(!showTrans)
			{
				m_btnSure.show();
				m_btnWash.hide();
				m_btnClose.hide();
			}
		}


		/// <summary>
		/// Stores the id to equip after the prompt; the "over" param is what onPromptResponse
		/// matches.
		/// </summary>
		public void onTransEnd(string uid)
		{
			m_transUID = uid;
			m_blockPowr = true;
			AppCC.instance.promptController.showPromptAssistBox(LanguageConfig.instance.getCommonString(1910),
			                                                    StringUtils.combine("over"),
			                                                    this,
			                                                    GameCommonRes.IconType.None,
			                                                    PromptDefine.AudioStyle.Item);
		}

		/// <summary>
		/// Acts on any button style as long as the param contains "over".
		/// </summary>
		public void onPromptResponse (PromptDefine.ButtonStyle buttonStyle, object param)
		{
			string sign = (string) param;
			if(sign.Contains("over"))
			{
				m_blockPowr = false ;
				ApplicationFacade.getInstance().SendNotification("DECO_EQUIP_DO",m_transUID);
			}
		}

		public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
		{
			if(param==null)
			{
				return ;
			}
			string str = (string) param;
			
		}
		#region 事件处理
		
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnWash))
			{
				// The label param was set by updateBtnState; 0 means the cost can't be paid, so
				// the acquisition panel is opened with 9 instead of sending the request.
				int v = (int)m_btnWash.m_userLabel.getParam();
				if(v==0)
				{
					ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET",9);
					return ;
				}

				req.unique_id = m_equipUID;
				req.transfer_unique_id = m_shitUID;
				ApplicationFacade.getInstance().SendNotification("DECO_TRANSFER_DO",req);

				// Hiding wash and close means the request can't be sent again from this panel
				// until a later reset shows them.
				m_btnWash.hide();
				m_btnClose.hide();

			}
			else if(wrapper.Equals(m_btnClose))
			{
				GameFunction.hideMediator("DECORATE_TIPS_MEDIATOR");
			}
			else if(wrapper.Equals(m_btnSure))
			{
				GameFunction.hideMediator("DECORATE_TIPS_MEDIATOR");
			}
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
			
		}		
		#endregion
	}
}

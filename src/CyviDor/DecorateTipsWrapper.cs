/*
 * Fills the tooltip panel for one decoration item and routes its action buttons. setDetails is the
 * entry point. It clears the panel through reset, looks up the item and template configuration,
 * and fills the name, level, base attribute, rolled attributes and set section. It then picks
 * which buttons to show from two facts: whether the item sits in a slot, and whether a second item
 * is being compared. Each shown button gets a buttonKey string that onUIButtonWrapperClick later
 * matches, handing m_UID and m_compareUID to the view or to notifications. The static color
 * helpers are also called from the transfer panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;
using com.bridano.v2.character;


namespace CyviDor
{
	public class DecorateTipsWrapper : UIWrapper ,IPromptEventListener,IUIButtonWrapperEventListener 
	{
		/// <summary>
		/// Icon slot for the shown item: its m_SP marks the item as equipped, m_labelTxt holds the
		/// colored name and m_Txt the level requirement.
		/// </summary>
		public ButtonHookWrapper m_hookWrapper;
		/// <summary>
		/// One row per rolled attribute, filled in order; attributes beyond the number of rows are
		/// not shown.
		/// </summary>
		public List<TextFieldWrapper> m_attrList;
		public TextFieldWrapper m_baseAttrTxt;

		public TextFieldWrapper m_noTaoTxt;
		public UIWrapper m_taoContain;
		public UILabelWrapper m_taoTitleTxt;
		public UILabelWrapper m_taoZuangTxt;
		/// <summary>
		/// One row per set bonus, capped the same way as m_attrList.
		/// </summary>
		public List<TextFieldWrapper> m_taoList;

		public UIWrapper m_btnLayout;

		/// <summary>
		/// Indices 0 and 1 form the two-button layout inside m_btnLayout, and each pairs with the
		/// effect at the same index in m_btnEffectList.
		/// </summary>
		public List<UIImageButtonWrapper> m_btnList;
		public List<UIEffectHookWrapper> m_btnEffectList;

		/// <summary>
		/// Single-button alternative, used when only one action applies; m_oneEffect is its
		/// highlight.
		/// </summary>
		public UIImageButtonWrapper m_btnOne;
		public UIEffectHookWrapper m_oneEffect;

		public UILabelWrapper m_errorTxt;

		[HideInInspector]
		public DecorateTipsView m_view;

		/// <summary>
		/// Id of the item being shown; the click and prompt handlers act on it.
		/// </summary>
		private string m_UID;
		/// <summary>
		/// Stays empty unless setDetails received a compare item; passed to the view together with
		/// m_UID for wash and transfer.
		/// </summary>
		private string m_compareUID;

		/// <summary>
		/// Hands each listed wrapper to the helper with the destroy flag, then drops the reference.
		/// </summary>
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose(m_btnOne,false,destroy);
			m_btnOne = null;
			UIWrapperHelper.instance.dispose(m_oneEffect,false,destroy);
			m_oneEffect = null;
			UIWrapperHelper.instance.dispose(m_errorTxt,false,destroy);
			m_errorTxt = null;
			UIWrapperHelper.instance.dispose(m_btnEffectList,false,destroy);
			m_btnEffectList = null;
			UIWrapperHelper.instance.dispose(m_btnList,false,destroy);
			m_btnList = null;
			UIWrapperHelper.instance.dispose(m_baseAttrTxt,false,destroy);
			m_baseAttrTxt = null;
			UIWrapperHelper.instance.dispose(m_taoZuangTxt,false,destroy);
			m_taoZuangTxt = null;
			UIWrapperHelper.instance.dispose(m_btnLayout,false,destroy);
			m_btnLayout = null;
			
		}
		
		/// <summary>
		/// Registers this object on every button so clicks reach onUIButtonWrapperClick; m_btnList
		/// and m_btnOne must already be assigned.
		/// </summary>
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			foreach (UIImageButtonWrapper btn in m_btnList) {
				btn.addListener(this);
			}
			m_btnOne.addListener(this);
		}

		/// <summary>
		/// Returns the panel to a blank state so setDetails starts with every optional row, button
		/// and effect hidden and only shows what applies.
		/// </summary>
		public void reset()
		{
			m_UID = string.Empty;
			m_compareUID = string.Empty;
			m_taoContain.hide();

			foreach(TextFieldWrapper attrField in m_attrList)
			{
				attrField.hide();
			}
			foreach(TextFieldWrapper taoField in m_taoList)
			{
				taoField.hide();
			}
			m_errorTxt.text = string.Empty;
			m_btnLayout.hide();
			foreach(UIImageButtonWrapper btn in m_btnList)
			{
				btn.hide();
			}
			m_btnOne.hide();
			m_oneEffect.hide();
			foreach(UIEffectHookWrapper hook in m_btnEffectList)
			{
				hook.hide();
			}
		}
		/// <summary>
		/// Gets the quality tier of one attribute value by passing the value, its key and constant
		/// config entry 111 to the template's getAttrQualityBy.
		/// </summary>
		public static int getColorAttrWashQuality(int key,int value,DecorateTempleteConfigData config)
		{
			ConstConfigData cData = ConfigDataManagerCenter.getConstConfig(111);
			int quality = config.getAttrQualityBy(value ,key,cData);
			return quality;
		}
		/// <summary>
		/// Returns only the value as "+value" in its tier color, for example value 12 gives "+12";
		/// the attribute name is shown in a separate label by the caller.
		/// </summary>
		public static string  getColorAttrWashStrWithoutTitle(int key,int value,DecorateTempleteConfigData config)
		{
			string name = ConfigDataManagerCenter.getPkAttriName(key);
			ConstConfigData cData = ConfigDataManagerCenter.getConstConfig(111);
			int quality = config.getAttrQualityBy(value ,key,cData);
			string hexColor = QualityDefine.getQualityColorTap(quality);
			string valueText = StringUtils.combine("+",value);
			string coloredText = ConfigDataUtility.getColorText(valueText,hexColor);
			return coloredText;
		}
		/// <summary>
		/// Same tier lookup as above, but the text is the attribute name and value formatted
		/// through common string 1901 before coloring.
		/// </summary>
		public static string  getColorAttrWashStr(int key,int value,DecorateTempleteConfigData config)
		{
			string name = ConfigDataManagerCenter.getPkAttriName(key);
			ConstConfigData cData = ConfigDataManagerCenter.getConstConfig(111);
			int quality = config.getAttrQualityBy(value ,key,cData);
			string hexColor = QualityDefine.getQualityColorTap(quality);
			string plainText = LanguageConfig.instance.getCommonString(1901,new object[]{name,value});
			string coloredText = ConfigDataUtility.getColorText(plainText,hexColor);
			return coloredText;
		}
		/// <summary>
		/// Joins one formatted line per attribute, adding a newline after every line but the last:
		/// three attributes A, B, C give "A\nB\nC", and an empty list gives an empty string.
		/// </summary>
		public static string getColorWashStr(List<AttrKeyValue> attrList,DecorateTempleteConfigData config)
		{
			string washText = string.Empty;
			int i=1;
			foreach(AttrKeyValue attr in attrList)
			{
				string txt = getColorAttrWashStr(attr.key,attr.value,config);
				if(i<attrList.Count)
				{
					washText = StringUtils.combine(washText,txt,"\n");
				}
				else
				{
					washText = StringUtils.combine(washText,txt);
				}
				i++;
			}
			return washText;
		}

		/// <summary>
		/// Fills the set section from the set config found under the item's extra field; with no
		/// such config the set container is hidden and the no-set text is shown instead.
		/// </summary>
		public void getTaoZhuangStr(ItemConfigData config)
		{
			RoleData roleData = AppCC.instance.myPlayerApplicationController().getRoleData();
			int currentID = config.getId();
			DecorateTaoZhuangConfigData taoData = CDMC.instance.getData(234,config.getExtra()) as DecorateTaoZhuangConfigData;

			if(taoData==null)
			{
				m_taoContain.hide();
				m_noTaoTxt.show();
				return ;
			}

			m_taoContain.show();
			m_noTaoTxt.hide();

			string normal = UIUtility.getGrayColor();
			string lightColor = QualityDefine.getQualityColorTap(config.getQuality());
			
			//-1 套装ID字符串
			List<int> itemIDs = taoData.getItemList();
			string idstr = string.Empty;
			int haveitems = 0;
			// 1-based position of the current name, used to break the list into rows.
			int m=1;
			foreach(int id in itemIDs)
			{			
				string name = ConfigDataManagerCenter.getKeyName(id,false);
				string color = normal;
				bool isEquipped = roleData.isEquipDecorateItemID(id);
				// The item being viewed counts toward the owned pieces even when not equipped, so
				// its own name is always lit.
				if(id==currentID || isEquipped)
				{
					haveitems++;
					color = lightColor;
				}
				
				string tIDstr = ConfigDataUtility.getColorText(name,color);
				// Every name is followed by four spaces, including the last one on a row.
				idstr = StringUtils.combine(idstr,tIDstr,"    ");
				
				// Inserts a line break after every second name when more names follow: five names
				// give rows of 2, 2 and 1, while four give rows of 2 and 2 with no trailing break.
				if(m%2==0 && m<itemIDs.Count)
				{
					idstr = StringUtils.combine(idstr,"\n");
				}
				m++;
			}
			
			//-- 套装属性
			m=1;
			List<KeyValueVO> attrs = taoData.getAttrList();
			int maxkey = 0;
			for( int i= 0; i<attrs.Count;i++)
			{
				// Bonuses beyond the number of prepared rows are dropped.
				if(i>=m_taoList.Count)
				{
					break;
				}
				
				TextFieldWrapper taoField = m_taoList[i];
				KeyValueVO bonus = attrs[i];
				string name = ConfigDataManagerCenter.getPkAttriName(bonus.m_value);
				// m_key is the number of pieces the bonus needs, m_value the attribute key and
				// m_value2 the bonus amount.
				taoField.m_label.text = LanguageConfig.instance.getCommonString(1981,new object[]{bonus.m_key});
				taoField.m_content.text = name;
				taoField.m_SP.spriteName = StringUtils.combine("icon_pkAttr_",bonus.m_value);
				taoField.m_content2.text = StringUtils.combine("+",bonus.m_value2);
				
				// The row background lights up once enough pieces are owned: with 3 owned, a
				// 2-piece bonus is lit and a 4-piece bonus is not.
				if(haveitems>= bonus.m_key)
				{
					taoField.m_bgSP.show();
				}
				else
				{
					taoField.m_bgSP.hide();
				}
				// Tracks the largest piece requirement, which goes into the title next to the
				// owned count.
				if(bonus.m_key>maxkey)
				{
					maxkey = bonus.m_key;
				}
				taoField.show();
				m++;
			}
			
			string titleText = LanguageConfig.instance.getCommonString(1919,new object[]{haveitems,maxkey});
			string coloredTitle = ConfigDataUtility.getColorText(titleText,lightColor);
			
			m_taoZuangTxt.text = idstr;
			m_taoTitleTxt.text = titleText;
		}

		/// <summary>
		/// info must be non-null and resolve to item and template configs; compareItem may be null.
		/// </summary>
		public void setDetails(ClientItem info,ClientItem compareItem)
		{
			reset();
			m_UID = info.item_id;

			if(compareItem!=null)
			{
				m_compareUID = compareItem.item_id;
			}

			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			
			ItemConfigData bconfig = ConfigDataManagerCenter.getInstance().getData(32,info.base_id) as ItemConfigData;
			DecorateTempleteConfigData config = ConfigDataManagerCenter.getInstance().getData(233,bconfig.getDecorateTemplete()) as DecorateTempleteConfigData;

			// A negative slot means the item is not equipped; this value drives the equipped
			// marker and the choice of button branch below.
			int slot_pos = roleData.getEquipDecorateSlot(info.item_id);
			

			string lightColor = QualityDefine.getQualityColorTap(bconfig.getQuality());

			string itemName = bconfig.getName();

			if(slot_pos>=0)
			{
				m_hookWrapper.m_SP.show();
			}
			else
			{
				m_hookWrapper.m_SP.hide();
			}
			
			UIUtility.hookLazyObjectWithWords(info.base_id,string.Empty,m_hookWrapper);
			
			m_baseAttrTxt.m_SP.spriteName = StringUtils.combine("icon_pkAttr_",config.getSelfAttr().m_key);
			m_baseAttrTxt.m_label.text = ConfigDataManagerCenter.getPkAttriName(config.getSelfAttr().m_key);

			string hexColor1 = QualityDefine.getQualityColorTap(bconfig.getQuality());
			string baseStr = ConfigDataUtility.getColorText(config.getSelfAttr().m_value.ToString(),hexColor1);

			m_baseAttrTxt.m_content.text = baseStr;

			m_hookWrapper.m_labelTxt.text= ConfigDataUtility.getColorText(itemName,lightColor);
			
			m_hookWrapper.m_Txt.text = LanguageConfig.instance.getCommonString(1900,new object[]{config.getLevel()});
			
			// The level line flashes as an error while the role level is below the template's
			// required level.
			if(roleData.getLevel()<config.getLevel())
			{
				m_hookWrapper.m_Txt.startErrorFlash();
			}
			else
			{
				m_hookWrapper.m_Txt.setOrignalColor();
			}

			// Rolled attributes are shown one per row, in order, up to the number of rows.
			for(int i=0;i<info.vdecoreation_attr.Count;i++)
			{
				if(i>=m_attrList.Count)
				{
					break;
				}
				
				TextFieldWrapper attrField = m_attrList[i];
				AttrKeyValue attr = info.vdecoreation_attr[i];
				string attrText = getColorAttrWashStrWithoutTitle(attr.key,attr.value,config);
				attrField.m_SP.spriteName = StringUtils.combine("icon_pkAttr_",attr.key);
				attrField.m_content.text = ConfigDataManagerCenter.getPkAttriName(attr.key);
				attrField.m_label.text = attrText;
				attrField.show();
			}
			getTaoZhuangStr(bconfig);



			//设置按钮状态
			if(slot_pos<0)
			{
				// When the slot type has no config, decase stays 0, so the level check passes at
				// any level.
				NPetSlotConfigData sloteConfig = CDMC.instance.getData(198,config.getDeType()) as NPetSlotConfigData;
				int decase = 0;
				if(sloteConfig!=null)
				{
					decase = sloteConfig.getDecorateOpenLv();
				}
				bool canEquip= false;
				if(roleData.getLevel()>=decase)
				{
					canEquip=true;
				}

				if(canEquip)
				{
					m_btnLayout.show();
					m_btnOne.hide();

					// The equip button's effect is lit only when the item controller reports this
					// item as better.
					bool betterEquip = AppCC.instance.itemController.isBetterDecorate(info);
					                                                              
					UIImageButtonWrapper w = m_btnList[0];
					w.m_imageLabel.text = LanguageConfig.instance.getCommonString(1904);
					w.buttonKey = "equip";
					w.show();
					if(betterEquip)
					{
						UIEffectHookWrapper hook = m_btnEffectList[0];
						hook.show();
					}

					UIImageButtonWrapper wsell = m_btnList[1];
					wsell.m_imageLabel.text = LanguageConfig.instance.getCommonString(1905);
					wsell.buttonKey = "sell";
					wsell.show();

				}
				else
				{
					m_btnLayout.hide();
					m_btnOne.hide();
					//显示 需要宠物等级
					m_errorTxt.text = LanguageConfig.instance.getCommonString(1921,new object[]{decase});
				}
				
			}
			else if(slot_pos>=0 && compareItem==null)
			{
				// Equipped with nothing to compare: both button areas stay hidden, though m_btnOne
				// is given the unequip label and key.
				m_btnLayout.hide();
				m_btnOne.hide();
				
				m_btnOne.m_imageLabel.text = LanguageConfig.instance.getCommonString(944);
				m_btnOne.buttonKey = "unequip";
			}
			else if(slot_pos>=0 && compareItem!=null)
			{
				// Both checks use this item's slot and the compare item's id.
				bool transferable = AppCC.instance.itemController.canTransfer(slot_pos,compareItem.item_id);
				bool washable = AppCC.instance.itemController.canWash(slot_pos,compareItem.item_id);
				ItemConfigData cbconfig = ConfigDataManagerCenter.getInstance().getData(32,compareItem.base_id) as ItemConfigData;
				DecorateTempleteConfigData cconfig = ConfigDataManagerCenter.getInstance().getData(233,cbconfig.getDecorateTemplete()) as DecorateTempleteConfigData;
			
				// Washing is offered only when both templates allow it.
				bool canWash = true;
				if(!config.canWash() || !cconfig.canWash())
				{
					canWash=false;
				}

				// Counts the offered actions: two use the paired layout, one uses the single
				// button.
				int btnindex =0;
				if(canWash)
				{
					btnindex++;
					UIImageButtonWrapper w = m_btnList[0];
					w.m_imageLabel.text = LanguageConfig.instance.getCommonString(1903);
					w.buttonKey = "wash";
					w.show();
					if(washable)
					{
						UIEffectHookWrapper hook = m_btnEffectList[0];
						hook.show();
						m_oneEffect.show();
					}
				}

				// Button index 1 takes the transfer action regardless of whether wash was offered.
				if(transferable)
				{
					btnindex++;
					UIImageButtonWrapper w = m_btnList[1];
					w.m_imageLabel.text = LanguageConfig.instance.getCommonString(1902);
					w.buttonKey = "transfer";
					w.show();

					bool betterTrans = AppCC.instance.itemController.betterTransfer(slot_pos,compareItem.item_id);
					// The transfer effect uses slot 1 only when washable is true, which shows slot 0 for
					// the wash button.
					UIEffectHookWrapper hook = m_btnEffectList[0];
					if(washable)
					{
						hook = m_btnEffectList[1];
					}
					if(betterTrans)
					{
						hook.show();
					}
				}
			
				if(btnindex==2)
				{
					m_btnLayout.show();
					m_btnOne.hide();
				}
				else if(btnindex==1)
				{
					// The single button is set up as wash when washing is allowed, otherwise as
					// transfer.
					m_btnLayout.hide();
					m_btnOne.show();
					m_btnOne.m_imageLabel.text = LanguageConfig.instance.getCommonString(canWash ? 1903 : 1902);
					m_btnOne.buttonKey = canWash ? "wash" : "transfer";
					if(washable)
					{
						m_oneEffect.show();
					}
				
				}
				else if(!cconfig.canWash())
				{
					// Reaching here means nothing was offered, so canWash was false and transfer
					// was not allowed; 1929 is shown when the compare template forbids washing,
					// 1930 otherwise.
					m_errorTxt.text = LanguageConfig.instance.getCommonString(1929);
				}
				else
				{
					m_errorTxt.text = LanguageConfig.instance.getCommonString(1930);
				}
			}
		}


		#region 事件处理
		
		/// <summary>
		/// Dispatches on the buttonKey that setDetails assigned. Wash and transfer hide the tooltip
		/// and pass both ids to the view.
		/// </summary>
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(wrapper.buttonKey.Equals("wash"))
			{
				ApplicationFacade.getInstance().SendNotification("HIDE_DECO_TIPS");
				m_view.setWashDetials(m_UID,m_compareUID);
			}
			else if(wrapper.buttonKey.Equals("transfer"))
			{
				ApplicationFacade.getInstance().SendNotification("HIDE_DECO_TIPS");
				m_view.setTransferDetials(m_UID,m_compareUID);
			}
			else if(wrapper.buttonKey.Equals("equip"))
			{
				// Equip and unequip send the item id and then close the tooltip mediator.
				ApplicationFacade.getInstance().SendNotification("DECO_EQUIP_DO",m_UID);
				GameFunction.hideMediator("DECORATE_TIPS_MEDIATOR");	
			}
			else if(wrapper.buttonKey.Equals("unequip"))
			{
				ApplicationFacade.getInstance().SendNotification("DECO_UNEQUIP_DO",m_UID);
				GameFunction.hideMediator("DECORATE_TIPS_MEDIATOR");
			}
			else if(wrapper.buttonKey.Equals("sell"))
			{
				ClientItem info =AppCC.instance.itemController.getItem(m_UID);
				ItemConfigData bconfig = ConfigDataManagerCenter.getItemConfig(info.base_id);

				// Quality 5 or more asks for confirmation first; the "sell" param comes back in
				// onPromptResponse, which sends the sale.
				if(bconfig.getQuality()>=5)
				{
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(LanguageConfig.instance.getCommonString(2092),
					                                                                  string.Empty,(object)StringUtils.combine("sell"),PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,this,PromptDefine.AudioStyle.Confirm);
					
				}
				else
				{
					int money = bconfig.getSoldCoin();
					string sellPrompt = LanguageConfig.instance.getCommonString(1922,new object[]{money});

					// Lower quality sells immediately and closes the tooltip.
					ApplicationFacade.getInstance().SendNotification("SELL_SINGLE_ITEM_DO",m_UID);
					GameFunction.hideMediator("DECORATE_TIPS_MEDIATOR");
				}
			}
		}

		/// <summary>
		/// Only an Ok answer acts, and param is cast to string, so it must be the string passed
		/// when the prompt was shown.
		/// </summary>
		public void onPromptResponse (PromptDefine.ButtonStyle buttonStyle, object param)
		{
			if(buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string sign = (string) param;
				if(sign.Equals("sell"))
				{
					ApplicationFacade.getInstance().SendNotification("SELL_SINGLE_ITEM_DO",m_UID);
					GameFunction.hideMediator("DECORATE_TIPS_MEDIATOR");
				}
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

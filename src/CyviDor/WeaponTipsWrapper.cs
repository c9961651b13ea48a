/*
 * Fills the weapon tips panel for one weapon and turns its buttons into weapon requests sent as
 * facade notifications. setDetails looks up the weapon by uid, then its config, template and
 * enhance row. From these it sets the name, the equip-level check, the enhance percent, attribute
 * rows, gem slots and buff. The sell button carries a key chosen in setDetails, either "sell" or
 * "tilian", and the click and prompt handlers branch on that key and on the prompt parameter.
 * onInitWrapper reads the "tilian" thresholds once from const configs, so it must run before
 * setDetails.
 */
using System;
using System.Collections.Generic;

using com.bridano.v2.item;

namespace CyviDor
{
	public class WeaponTipsWrapper : UIParamWrapper,
		IPromptEventListener,
		IUIButtonWrapperEventListener
	{
		public ButtonHookWrapper	m_hookWrapper;
		public UILabelWrapper		m_percentTxt;
		public TextFieldWrapper		m_socreTxt;
		public List<TextFieldWrapper>	m_attrList;
		public List<TextFieldWrapper>	m_stoneList;
		public TextFieldWrapper		m_buffTxt;
        /// <summary>
        /// Shown only for weapons that are not equipped; reset hides it for every new weapon.
        /// </summary>
        public UIWrapper m_btnContain;
		public UIImageButtonWrapper m_btnEquip;
		public UIImageButtonWrapper m_btnSell;
		
		public WeaponTipsWrapper() : base()
		{
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_hookWrapper, false, destroy, true);
			m_hookWrapper = null;

			UIWrapperHelper.instance.dispose(m_percentTxt, false, destroy, true);
			m_percentTxt = null;

			UIWrapperHelper.instance.dispose(m_socreTxt, false, destroy, true);
			m_socreTxt = null;

			UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_attrList, false, destroy, true);
			m_attrList = null;

			UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_stoneList, false, destroy, true);
			m_stoneList = null;

			UIWrapperHelper.instance.dispose(m_buffTxt, false, destroy, true);
			m_buffTxt = null;

			UIWrapperHelper.instance.dispose(m_btnEquip, false, destroy, true);
			m_btnEquip = null;

			UIWrapperHelper.instance.dispose(m_btnSell, false, destroy, true);
			m_btnSell = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();

			// Listeners are added once here, not per setDetails, so clicks always act on whichever
			// weapon was shown last.
			m_btnEquip.addListener(this);
			m_btnSell.addListener(this);

			ConstConfigData tlQuaData = ConfigDataManagerCenter.getConstConfig(108);
			ConstConfigData tlNeedConsume = ConfigDataManagerCenter.getConstConfig(109);
			// If row 108 is missing, all three thresholds stay 0. Any weapon with quality and
			// enhance level of at least 0 then gets the "tilian" key.
			if (tlQuaData == null)
			{
				return;
			}
			// Value 0 of row 108 is the minimum quality and value 1 the minimum enhance level for
			// "tilian". Row 109 gives the value passed to isConsumeSatisfy in onPromptResponse.
			m_TLNeedQuality = tlQuaData.getValueBy(0);
			m_TLNeedEnhanceLv = tlQuaData.getValueBy(1);
			m_TLNeedConsume = tlNeedConsume.getValueBy(0);
		}

		public void reset()
		{
			foreach (TextFieldWrapper subAttr in m_attrList)
			{
				subAttr.hide();
			}
			foreach (TextFieldWrapper stoneAttr in m_stoneList)
			{
				stoneAttr.hide();
			}
			m_btnContain.hide();
		}

		/// <summary>
		/// Rebuilds every part of the panel for the weapon with this uid; stoneAtlas is used only
		/// for gem icons.
		/// </summary>
		public void setDetails(string uid, UIAtlas stoneAtlas)
		{
			// The wrapper is reused, so rows left over from the previous weapon must be hidden
			// before fewer attributes or gems are filled.
			reset();
			m_curWeapon = AppCC.instance.itemController.getWeaponInfo(uid);
			WeaponConfigData curWeaponCD = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigData.Weapon_ConfigData, m_curWeapon.weaponid) as WeaponConfigData;
			WeaponTempleteConfigData	tempCD	= ConfigDataManagerCenter.instance.getData(ConfigDataManagerCenter.ConfigData.Weapon_Templete_ConfigData, curWeaponCD.getTemplete()) as WeaponTempleteConfigData;
			// May be null. The percent then falls back to empty and the buff level text to empty.
			WeaponDuanZaoConfigData	duanData = ConfigDataManagerCenter.getWeaponDuanConfigBy(tempCD.getEnhanceTemplete(), m_curWeapon.enhance_level);

			UIUtility.hookLazyObjectWithWords(curWeaponCD.getId(), string.Empty, m_hookWrapper);

			base.setParam(m_curWeapon);


			m_hookWrapper.m_SP.spriteName = StringUtils.combine("quality-", curWeaponCD.getQuality());	   
			string colorTap = QualityDefine.getQualityColorTap(curWeaponCD.getQuality());
			int lv = m_curWeapon.enhance_level;
			// A name N at level 3 reads N+3; at level 0 or below the suffix is dropped.
			string name = StringUtils.combine(curWeaponCD.getName(), "+", lv);
			if (lv <= 0)
			{
				name = curWeaponCD.getName();
			}
			// Equipped weapons show m_SP2 and keep the container hidden from reset; other weapons
			// show the container and hide m_SP2.
			if (m_curWeapon.status == (int)kWeaponStatus.kWeaponStatus_Equip)
			{
				m_hookWrapper.m_SP2.show();
			}
			else
			{
				m_btnContain.show();
				m_hookWrapper.m_SP2.hide();
			}
			string coloredName = ConfigDataUtility.getColorText(name, colorTap);
			m_hookWrapper.m_labelTxt.text = coloredName;

			int curLv = AppCC.instance.myPlayerController.getRoleData().getLevel();
			int need = tempCD.getLevel();
			m_hookWrapper.m_Txt.text = LanguageConfig.instance.getCommonString(1900, need);
			// Below the template's required level, equip is disabled and the requirement text
			// flashes. Otherwise the colour is restored, since a previous weapon may have left it
			// flashing.
			if (curLv < need)
			{
				m_btnEquip.isEnabled = false;
				m_hookWrapper.m_Txt.startErrorFlash();
			}
			else
			{
				m_btnEquip.isEnabled = true;
				m_hookWrapper.m_Txt.setOrignalColor();
			}

			int curQua = curWeaponCD.getQuality();
			int curEnhanceLv = m_curWeapon.enhance_level;
			// Both thresholds must hold. With a quality threshold of 4 and level 10, a quality 4
			// weapon at +9 still gets "sell".
			if (curQua >= m_TLNeedQuality
				&& curEnhanceLv >= m_TLNeedEnhanceLv)
			{
				m_btnSell.m_imageLabel.text = LanguageConfig.instance.getCommonString(2086);
				// onUIButtonWrapperClick reads buttonKey to choose between selling and opening
				// refine.
				m_btnSell.buttonKey = "tilian";
			}
			else
			{
				m_btnSell.m_imageLabel.text = LanguageConfig.instance.getCommonString(2085);
				m_btnSell.buttonKey = "sell";
			}

			int weaponAddVal = 0;
			if (duanData != null)
			{
				weaponAddVal = duanData.getAddPercent();
			}
			if (weaponAddVal > 0)
			{
				// The stored value is hundredths of the shown percent: 150 becomes 1.5 and
				// displays as +1.5%.
				float val = weaponAddVal / 100f;
				string valStr = val.ToString("f1");
				m_percentTxt.text = StringUtils.combine("+", valStr, "%");
			}
			else
			{
				m_percentTxt.text = string.Empty;
			}

			string colorTap_special = QualityDefine.getQualityColorTap(curWeaponCD.getQuality());
			//属性
			List<KeyValueVO> weaponAttrs = AppCC.instance.itemController.getWeaponCurSingleAttrList(uid);
			// Attributes beyond the slot count are dropped; unused slots stay hidden from reset.
			for (int i = 0; i < weaponAttrs.Count; ++i)
			{
				if (i >= m_attrList.Count)
				{
					break;
				}
				TextFieldWrapper subWrapper = m_attrList[i];
				int key = weaponAttrs[i].m_key;
				int curValue = weaponAttrs[i].m_value;
				int orignalValue = weaponAttrs[i].m_value2;
				// m_value is the current value and m_value2 the base. For example, current 120
				// with base 100 shows 100 in the quality colour with an addon of 20.
				int addValue = curValue - orignalValue;
				string tStr = ConfigDataUtility.getColorText(orignalValue.ToString(), colorTap_special);
				string curStr = UIUtility.getCurAndAddonStrBy(tStr, addValue.ToString());
				subWrapper.m_content.text = curStr;
				subWrapper.m_label.text = ConfigDataManagerCenter.getPkAttriName(key);
				subWrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", key);
				subWrapper.show();
			}
			int weaponScore = AppCC.instance.itemController.getWeaponScore(uid);
			m_socreTxt.m_content.text = weaponScore.ToString();
			//宝石
			int stoneCount = tempCD.getStoneConut();
			// The slot count comes from the template, not the weapon. Slots beyond vStone use id
			// -1 and take the empty-slot branch.
			for (int i = 0; i < stoneCount; ++i)
			{
				if (i >= m_stoneList.Count)
				{
					break;
				}
				TextFieldWrapper subWrapper = m_stoneList[i];
				int curStoneid = -1;
				if (i < m_curWeapon.vStone.Count)
				{
					curStoneid = m_curWeapon.vStone[i];
				}
				ItemConfigData item = ConfigDataManagerCenter.getItemConfig(curStoneid);
				// No item, or an item whose func type is not 2, shows common string 10 with empty
				// content and no icon.
				if (item == null
					|| item.getFuncType() != 2)
				{
					subWrapper.m_label.text = LanguageConfig.instance.getCommonString(10);
					subWrapper.m_content.text = string.Empty;
					subWrapper.m_SP.hide();
				}
				else
				{
					subWrapper.m_label.text = item.getHtmlName(1);
					string key = ConfigDataManagerCenter.getPkAttriName(item.getDiamondType());
					int lucValue = item.getDiamondAddValue();
					string value = StringUtils.combine(key, "+", lucValue);
					subWrapper.m_content.text = value;
					// The atlas is set before the sprite name, which is the item's icon ID as
					// text.
					subWrapper.m_SP.atlas = stoneAtlas;
					subWrapper.m_SP.spriteName = item.getIconID().ToString();
					subWrapper.m_SP.show();
				}
				subWrapper.show();
			}

			//buff
			List<int> buffs = m_curWeapon.buffs;
			// Only the first buff in the list is shown.
			int buffid = buffs[0];
			WeaponBuffConfigData buffData = ConfigDataManagerCenter.instance.getData(ConfigDataManagerCenter.ConfigData.Weapon_Buff_ConfigData, buffid) as WeaponBuffConfigData;
			if (buffData != null)
			{
				m_buffTxt.m_SP.spriteName = StringUtils.combine("weapon-buff", buffData.getIcon());
				m_buffTxt.m_SP.snap();
				string desc = WeaponDetailsWrapper.getWeaponBuffDesc(buffData, m_curWeapon.enhance_level, curWeaponCD.getQuality(), curWeaponCD.getId());
				m_buffTxt.m_content.text = StringUtils.combine(desc);
				m_buffTxt.m_label.text = buffData.getName();
				// The buff level comes from the enhance row; without one the level text stays
				// empty.
				if (duanData != null)
				{
					int level = duanData.getBuffLevel();
					m_buffTxt.m_content2.text = LanguageConfig.instance.getCommonString(873, level);
				}
				else
				{
					m_buffTxt.m_content2.text = string.Empty;
				}
				m_buffTxt.show();
			}
			else
			{
				m_buffTxt.hide();
			}
		}

		//IPromptEventListener-----------------------------
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			// Non-Ok answers do nothing.
			if (buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string key = param as string;
				if (key.Equals("tilian"))
				{
					// If the check fails, ASK_UP_VIP is raised with a message instead of sending
					// EAT_WEAPON_DO. The tips close either way.
					bool isSatisfy = ConsumeUtility.isConsumeSatisfy(m_TLNeedConsume, 1);
					if (!isSatisfy)
					{
						string msg = LanguageConfig.instance.getCommonString(1853);
						ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP", msg);
					}
					else
					{
						MessageWeaponEatReq vo = new MessageWeaponEatReq();
						vo.eatids.Add(m_curWeapon.uniqueid);
						// Type 1 goes with "tilian"; the "fenjie" branch and the direct sell both
						// send type 0.
						vo.type = 1;
						ApplicationFacade.getInstance().SendNotification("EAT_WEAPON_DO", vo);
					}
					GameFunction.hideMediator(WindowMediatorNameDefine.WEAPON_TIPS_MEDIATOR);
				}
				else if (key.Equals("fenjie"))
				{
					MessageWeaponEatReq vo = new MessageWeaponEatReq();
					vo.eatids.Add(m_curWeapon.uniqueid);
					vo.type = 0;
					ApplicationFacade.getInstance().SendNotification("EAT_WEAPON_DO", vo);
					GameFunction.hideMediator(WindowMediatorNameDefine.WEAPON_TIPS_MEDIATOR);
				}
			}
		}

		//IUIButtonWrapperEventListener-----------------------------
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Equip sends the weapon's uniqueid and closes the tips.
			if (wrapper.Equals(m_btnEquip))
			{
				ApplicationFacade.getInstance().SendNotification("SET_WEAPON_DO", m_curWeapon.uniqueid);
				GameFunction.hideMediator(WindowMediatorNameDefine.WEAPON_TIPS_MEDIATOR);
			}
			else if (wrapper.Equals(m_btnSell))
			{
				if (wrapper.buttonKey.Equals("sell"))
				{
					MessageWeaponEatReq vo = new MessageWeaponEatReq();
					vo.eatids.Add(m_curWeapon.uniqueid);
					vo.type = 0;
					WeaponConfigData wcd = CDMC.instance.getData(ConfigDataManagerCenter.ConfigData.Weapon_ConfigData, m_curWeapon.weaponid) as WeaponConfigData;
					// Quality 5 or higher first asks for confirmation under the key "fenjie",
					// whose Ok answer sends the same type 0 request. Lower qualities send at once
					// and close the tips.
					if (wcd.getQuality() >= 5)
					{
						ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox
							(LanguageConfig.instance.getCommonString(2091), string.Empty, StringUtils.combine("fenjie"),
							PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
					}
					else
					{
						ApplicationFacade.getInstance().SendNotification("EAT_WEAPON_DO", vo);
						GameFunction.hideMediator(WindowMediatorNameDefine.WEAPON_TIPS_MEDIATOR);
					}
				}
				else
				{		
					// Any key other than "sell" opens refine for this weapon and leaves the tips
					// open.
					ApplicationFacade.getInstance().SendNotification("OPEN_REFINE_WEAPON", m_curWeapon.uniqueid);
				}
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, Boolean pressed)
		{
		}

		/// <summary>
		/// Weapon last given to setDetails. Every button action reads its uniqueid, so setDetails
		/// must run before a click.
		/// </summary>
		private ClientWeapon m_curWeapon;
		/// <summary>
		/// Stays 0 until onInitWrapper reads const config row 108.
		/// </summary>
		private int m_TLNeedQuality;
		private int m_TLNeedEnhanceLv;
		private int m_TLNeedConsume;
	}
}

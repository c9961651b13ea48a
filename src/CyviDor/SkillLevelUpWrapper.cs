/*
 * Runs a skill panel with three parts: a row of slot toggles, a scrolling grid of replacement
 * skills for the player's career, and a level-up section showing current and next attributes,
 * requirements and a submit button. onInitWrapper builds the grid and binds each toggle to a slot
 * config, and it must run before anything else. Selecting a slot goes through setDetails, which
 * stores the slot, shows the slot's skill through setSkillDetails, fills the level texts and
 * confirm state, and then calls updateNeed to decide what the submit button does. One click
 * handler routes toggle, grid, submit and equip presses, and sends notifications for level-up,
 * equip or item acquisition. The state they share is m_curSKillSlotID, m_curSelectSkillID,
 * m_curSkillInfo and m_curGuide; while m_curGuide is 1001, slot 13 follows its own display and
 * equip path.
 */
namespace CyviDor
{
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using com.bridano.v2.skill;

	/// <summary>
	/// Registers itself as the listener on every button it configures, so all presses arrive in
	/// onUIButtonWrapperClick.
	/// </summary>
	class SkillLevelUpWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIWrapper m_leftContainer;
		/// <summary>
		/// Toggle i is bound to entry i of the role skill slot list in onInitWrapper; its param is
		/// that entry's id, and later code reads it as the slot id.
		/// </summary>
		public List<UIImageButtonWrapper> m_toggleList;
		/// <summary>
		/// Indexed in parallel with m_toggleList by setCheck, so this list and m_rotateSpList need
		/// at least as many entries as there are toggles.
		/// </summary>
		public List<TweenRotation> m_rotateList;
		public List<TweenRotation> m_rotateSpList;
		public UIAbstractEffectHookWrapper m_lvUpEffect;
		public UIAbstractEffectHookWrapper m_equipEffect;
		/// <summary>
		/// Added to the chosen toggle's local position when the level-up effect is placed;
		/// m_equipEffectOffset does the same for the equip effect.
		/// </summary>
		public Vector3 m_lvUpEffectOffset;
		public Vector3 m_equipEffectOffset;

		public UIWrapper m_topContainer;
		public UIWrapper m_skillContainer;
		public UIWrapper m_noSkillTxt;
		public UISpriteWrapper m_iconSP;
		public UILabelWrapper m_skillNameLB;
		public UILabelWrapper m_skillDescLB;
		public UIImageButtonWrapper m_btnEquip;

		public UIWrapper m_setContainer;
		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// Holds one grid button per replacement skill config, in grid order; createItem reuses
		/// these by index and appends more only when the config list is longer.
		/// </summary>
		protected List<UIImageButtonWrapper> m_skillSetList;

		public UILabelWrapper m_ownSkillTxt;

		public UILabelWrapper m_openTxt;

		public TextFieldWrapper m_mpLabel;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			// Each widget is disposed through the helper and then its field is nulled, so the
			// wrapper keeps no reference to a disposed widget.
			UIWrapperHelper.instance.dispose(m_ownSkillTxt, false, destroy, true);
			m_ownSkillTxt = null;

			UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
			m_nameTxt = null;

			UIWrapperHelper.instance.dispose(m_confirmTxt, false, destroy, true);
			m_confirmTxt = null;

			UIWrapperHelper.instance.dispose(m_curTxt, false, destroy, true);
			m_curTxt = null;

			UIWrapperHelper.instance.dispose(m_nextTxt, false, destroy, true);
			m_nextTxt = null;

			UIWrapperHelper.instance.dispose(m_btnSubmit, false, destroy, true);
			m_btnSubmit = null;

			UIWrapperHelper.instance.dispose(m_topContainer, false, destroy, true);
			m_topContainer = null;

			UIWrapperHelper.instance.dispose(m_skillNameLB, false, destroy, true);
			m_skillNameLB = null;

			UIWrapperHelper.instance.dispose(m_skillDescLB, false, destroy, true);
			m_skillDescLB = null;

			UIWrapperHelper.instance.dispose(m_btnEquip, false, destroy, true);
			m_btnEquip = null;

			UIWrapperHelper.instance.dispose(m_setContainer, false, destroy, true);
			m_setContainer = null;

			// The grid button list goes through the same helper as the single widgets.
			UIWrapperHelper.instance.dispose(m_skillSetList, false, destroy, true);
			m_skillSetList = null;

			UIWrapperHelper.instance.dispose(m_iconSP, false, destroy, true);
			m_iconSP = null;

			UIWrapperHelper.instance.dispose(m_mpLabel, false, destroy, true);
			m_mpLabel = null;
		}

		List<ReplaceSkillConfigData> m_configList;
		[HideInInspector]
		public int m_curSKillSlotID;
		/// <summary>
		/// The replacement skill last shown by setSkillDetails; the equip click sends it as the
		/// value of the change request.
		/// </summary>
		private int m_curSelectSkillID;

		KeyValueVO m_changeVO;
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			// Listeners are added before the role data check, so submit and equip still respond
			// even when the rest of the setup is skipped.
			m_btnSubmit.addListener(this);
			vo = new KeyValueVO(0, 0);
			m_btnEquip.addListener(this);
			m_changeVO = new KeyValueVO(0, 0);
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			if (roleData == null)
			{
				// Without role data the method stops here, leaving m_configList and m_skillSetList
				// null; createItem and refreshEquipSkillState depend on setup getting past this
				// point.
				return;
			}
			int career = roleData.getCareer();
			m_configList = ConfigDataManagerCenter.getRoleSkillList(career);

			setIconAtlas(BattleMediator.getSkillIconAtlas());

			m_skillSetList = new List<UIImageButtonWrapper>();

			int i = 0;
			// Creates one grid item per career skill config; i is the grid index that activeItemAt
			// receives.
			foreach (ReplaceSkillConfigData grandpa in m_configList)
			{
				UIImageButtonWrapper btn = null;
				GameObject icon = null;
				icon = m_MyGrid.createItem();
				btn = icon.GetComponent<UIImageButtonWrapper>();
				btn.addListener(this);
				// The "set" key sends clicks on grid buttons to the replacement-skill branch of
				// the click handler.
				btn.buttonKey = "set";
				m_skillSetList.Add(btn);
				btn.setParam(grandpa);
				// On grid buttons m_btnIconSP is the selection highlight; it stays hidden until
				// setSlotCheck shows it for the chosen button.
				btn.m_btnIconSP.hide();
				if (btn.m_userLabel != null)
				{
					btn.m_userLabel.hide();
				}
				// The open flag returned here is ignored; createItem is what counts open skills.
				this.setSkillIcon(btn);
				this.m_MyGrid.activeItemAt(i);
				++i;
			}

            List<CharSkillConfigData> parentList = ConfigDataManagerCenter.getRoleSkillSlotList();

			i = 0;
			foreach (UIImageButtonWrapper toggle in m_toggleList)
			{
				// Toggles are matched to slot configs by position, so the slot list must have at
				// least as many entries as m_toggleList.
				CharSkillConfigData skill = parentList[i];
				int id = skill.getId();
				toggle.setParam(id);
				toggle.buttonKey = "skill";
                toggle.addListener(this);
                toggle.m_btnIconSP.atlas = BattleMediator.getSkillIconAtlas();
				// The icon sprite's param stores the slot's system id; setMySkillBtnIcon and
				// initToggleSkillList read it back to test whether the system is open and can
				// show.
				toggle.m_btnIconSP.setParam(skill.getSys());
				OpenSysConfigData openConfig = CDMC.instance.getData(88, skill.getSys()) as
									 OpenSysConfigData;
				// With no open-condition row for the system the label is cleared; otherwise common
				// string 605 is formatted with the row's value.
				if (openConfig == null)
				{
					toggle.m_imageLabel.text = string.Empty;
				}
				else
				{
					int picID = openConfig.getValue();
					toggle.m_imageLabel.text = LanguageConfig.instance.getCommonString(605, picID);
				}
				i++;
			}




		}

		public void createItem()
		{
			int i = 0;
			int count = 0;
			foreach (ReplaceSkillConfigData grandpa in m_configList)
			{
				UIImageButtonWrapper btn = null;
				GameObject icon = null;
				// Reuses existing buttons by index and creates a grid item only for configs past
				// the current list length.
				if (i >= m_skillSetList.Count)
				{
					icon = m_MyGrid.createItem();
					btn = icon.GetComponent<UIImageButtonWrapper>();
					btn.addListener(this);
					btn.buttonKey = "set";
					m_skillSetList.Add(btn);
				}
				else
				{
					btn = m_skillSetList[i];
				}

				btn.setParam(grandpa);
				btn.m_btnIconSP.hide();
				if (btn.m_userLabel != null)
				{
					btn.m_userLabel.hide();
				}
				bool isOpen = true;
				// Counts configs that the role reports as open; for example, 4 open out of 10
				// configs makes common string 2419 receive 4 and 10.
				isOpen = this.setSkillIcon(btn);
				if(isOpen)
				{
					count++;
				}
				this.m_MyGrid.activeItemAt(i);
				++i;
			}
			// Only the first m_configList.Count buttons are refreshed and activated here.
			int totalCount = m_configList.Count;

			m_ownSkillTxt.text = LanguageConfig.instance.getCommonString(2419, count,totalCount);

		}

		public void judegeSkillCanDo()
		{
			foreach (UIImageButtonWrapper toggle in m_toggleList)
			{
				// The toggle param is the slot id bound in onInitWrapper.
				int skillSlotID = (int)toggle.getParam();
				bool isCanLevelUp = AppCC.instance.uiController.
					canSkillLevelUpBy(skillSlotID);

				// During guide 1001 the notice on slot 13 is suppressed even when the slot can
				// level up.
				if(m_curGuide == 1001 &&
					skillSlotID == 13) 
				{
					isCanLevelUp = false;
				}

				if(isCanLevelUp)
				{
					// On toggles m_noticeSP is the level-up notice; on grid buttons setSkillIcon
					// uses the same field as the skill icon.
					toggle.m_noticeSP.spriteName = "new_notice_level";
					toggle.m_noticeSP.show();
				}
				else
				{
					toggle.m_noticeSP.hide();
				}
						
			}
		}

		public void setMySkillBtnIcon()
		{
			for(int i=0;i<m_toggleList.Count;i++)
			{
				UIImageButtonWrapper wrapper = m_toggleList[i];
				int skillSlotID = (int)wrapper.getParam();
				ClientSkillInfo myCacheSkill = AppCC.instance.myPlayerController.
					getRoleData().getSlotSkillDataBy(skillSlotID);
				// Slots with no cached skill are skipped completely, so their icon, level text and
				// alpha stay as they were.
				if (myCacheSkill == null)
				{
					continue;
				}
				ReplaceSkillConfigData config = ConfigDataManagerCenter.getInstance().
						getData(137, myCacheSkill.realSkillID) as
					 ReplaceSkillConfigData;
				if (config != null)
				{
					// Icon sprite names are "skill_" followed by the replacement skill's icon id.
					string iconName = StringUtils.combine("skill_", config.getIconID());
					wrapper.m_btnIconSP.spriteName = iconName;
				}
				wrapper.m_userLabel2.text = LanguageConfig.instance.
						getCommonString(873,myCacheSkill.level);

				int sysID = (int)wrapper.m_btnIconSP.getParam();
				
				bool openSkillicon = AppCC.instance.myPlayerController.isSysOpen(sysID);
				bool canShowResult = AppCC.instance.myPlayerController.isSysCanShow(sysID);
				// The open-condition label is hidden first and shown again only in the locked
				// branch below.
				wrapper.m_imageLabel.hide();

				// In the guide 1001 case slot 13 looks empty: its level text is cleared and its
				// icon is fully transparent.
				if(this.m_curGuide == 1001 &&
					skillSlotID == 13) 
				{
					wrapper.m_userLabel2.text = string.Empty;
					wrapper.m_btnIconSP.localAlpha = 0;
				}
				else if (!openSkillicon || !canShowResult)
              {
					wrapper.m_userLabel2.text = string.Empty;
					wrapper.m_btnIconSP.localAlpha = 0;
                  wrapper.m_imageLabel.show();
              }
              else
              {
					wrapper.m_btnIconSP.localAlpha = 1;
              }
			}
		}

		public void onEquipSkillChange()
		{
			// Refreshes the toggle icons, then shows the skill now in the current slot, then
			// updates the equip markers on the grid.
			setMySkillBtnIcon();
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().
				getRoleData();
			int skillSlotID = m_curSKillSlotID;
			// getSkillBy must return skill info for the current slot, since its realSkillID is
			// read directly.
			ClientSkillInfo skillInfo = roleData.getSkillBy(skillSlotID);
			this.setSkillDetails(skillInfo.realSkillID);
			this.refreshEquipSkillState();
		}


		private void setIconAtlas(UIAtlas atlas)
		{
			this.m_iconSP.atlas = atlas;
		}

		private bool setSkillIcon(UIImageButtonWrapper wrapper)
		{
			ReplaceSkillConfigData data = (ReplaceSkillConfigData)wrapper.getParam();
			string name = StringUtils.combine("skill_", data.getIconID());
			wrapper.m_noticeSP.atlas = BattleMediator.getSkillIconAtlas();
			// Grid buttons use m_noticeSP to show the skill icon, taken from the battle skill
			// atlas.
			wrapper.m_noticeSP.spriteName = name;

			setEquipState(wrapper);

			// Returns whether the role has this replacement skill open; createItem counts these.
			bool ret = AppCC.instance.myPlayerController.getRoleData().
				isSkillOpen(data.getId());
			return ret;
		}

		private void setEquipState(UIImageButtonWrapper wrapper)
		{
			ReplaceSkillConfigData data = (ReplaceSkillConfigData)wrapper.getParam();

			int equipSlot = AppCC.instance.myPlayerController.getRoleData().
				getSkillSetSlot(data.getId());
			bool isopen = AppCC.instance.myPlayerController.getRoleData().
				isSkillOpen(data.getId());

			// The equipped marker shows only when the skill is open and getSkillSetSlot returns a
			// positive slot.
			if (equipSlot > 0 && isopen)
			{
				wrapper.m_userWrapper.show();
			}
			else
			{
				wrapper.m_userWrapper.hide();
			}

			// Locked skills have their icon grayed; open ones get their normal color back, which
			// undoes any earlier graying.
			if (!isopen)
			{
				UIUtility.grayColorUISprite(wrapper.m_noticeSP);
			}
			else
			{
				UIUtility.recoverColorUISprite(wrapper.m_noticeSP);
			}
			// Grid buttons may have no m_userLabel, so the "new" marker is updated only when one
			// exists.
			if (wrapper.m_userLabel != null)
			{
				bool isNew = AppCC.instance.uiController.isNewSkill(data.getId());
				if (isNew)
				{
					wrapper.m_userLabel.show();
				}
				else
				{
					wrapper.m_userLabel.hide();
				}
			}
		}

		public void refreshEquipSkillState()
		{
			foreach (UIImageButtonWrapper wrapper in m_skillSetList)
			{
				// Hidden grid buttons are skipped, so buttons not in use keep their last state.
				if (wrapper.visible == false)
				{
					continue;
				}
				this.setEquipState(wrapper);
			}
		}

		private void selectSkill(IUIButtonWrapper wrapper)
		{
			int skillSlotID = m_toggleList.IndexOf(wrapper as UIImageButtonWrapper);
			int skillID = (int)wrapper.getParam();
			CharSkillConfigData configData = ConfigDataManagerCenter.getInstance().
					getData(45, skillID) as CharSkillConfigData;
			// Both checks use the system id of the slot config, looked up in table 45 by the
			// toggle's param.
			bool open = AppCC.instance.myPlayerController.isSysOpen(configData.getSys());
			bool canShow = AppCC.instance.myPlayerController.isSysCanShow(configData.getSys());
          if(!open || !canShow) 
          {	//未开启
              string desc = ConfigDataManagerCenter.getOpenConditonShortStr(configData.getSys());
              AppCC.instance.promptController.showPromptGuideBox(desc, true, PromptDefine.AudioStyle.Common);
              return;
          }
			ClientSkillInfo skillInfo = ApplicationControllerCenter.getInstance().
				myPlayerApplicationController().getRoleData().getSkillBy(skillID);
			// Moves the highlight and rotation tweens to this toggle, then fills the details for
			// its slot.
			this.setCheck(wrapper as UIImageButtonWrapper);
			this.setDetails(skillID);
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Branches are checked in order and the first match wins; toggle clicks are identified
			// by their "skill" key.
			if (wrapper.buttonKey.Equals("skill"))
			{
				selectSkill(wrapper);
				return;
			}
			else if (wrapper.Equals(m_btnSubmit))
			{
				// updateNeed puts an item id in the submit button's key when a required item is
				// short; the click then asks to open that item's acquisition path instead of
				// levelling up.
				if (!(wrapper.buttonKey.Equals(string.Empty)))
				{
					int systemID = int.Parse(wrapper.buttonKey);
					ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET",
						 systemID);
					return;
				}
				// The submit param is the slot id stored by setDetails; the shared vo is refilled
				// on each click with that slot and a value of 1.
				int key = (int)wrapper.getParam();
				vo.m_key = key;
				vo.m_value = 1;
				ApplicationFacade.getInstance().SendNotification("UP_SKILL_DO",
					 vo);

			}
			else if (wrapper.buttonKey.Equals("set"))
			{
				ReplaceSkillConfigData configData = (ReplaceSkillConfigData)wrapper.getParam();
				// A grid button with no config attached does nothing.
				if (configData == null)
				{
					return;
				}
				this.setSlotCheck(wrapper as UIImageButtonWrapper);
				this.setSkillDetails(configData.getId());
			}
			else if (wrapper.Equals(this.m_btnEquip))
			{
				// In the guide case the equip click only sends the two refresh notifications and
				// plays the equip effect locally; clearing m_curGuide to 0 ends the special
				// slot-13 handling everywhere.
				if(this.m_curGuide == 1001 &&
					this.m_curSKillSlotID == 13)
				{
					m_curGuide = 0;
					ApplicationFacade.getInstance().SendNotification("SKILL_INFO_NOTI");
					ApplicationFacade.getInstance().SendNotification("EQUIP_SKILL_CHANGE");
					this.playEquipAnimation(this.m_curSKillSlotID);
				}
				else
				{
					// Otherwise asks for the current slot to be set to the skill last shown by
					// setSkillDetails.
					this.m_changeVO.m_key = this.m_curSKillSlotID;
					this.m_changeVO.m_value = this.m_curSelectSkillID;
					ApplicationFacade.getInstance().SendNotification("SET_SKILL_DO",
						 this.m_changeVO);
				}
			}
		}

		protected void playEffectAnimation(int skillSlotID, UIAbstractEffectHookWrapper effect,
			 Vector3 offset, UIStatic.UIDelegate<UIAbstractEffectHookWrapper> callback)
		{
			//播放动画
			int count = m_toggleList.Count;
			for (int i = 0; i < count; ++i)
			{
				// Disabled toggles, meaning slots without skill info after initToggleSkillList,
				// are never used as the effect's anchor.
				if(m_toggleList[i].isEnabled == false)
				{
					continue;
				}
				// Only the first enabled toggle whose param matches is used; if none matches,
				// nothing plays and the callback is never called.
				if (m_toggleList[i].getParamInt() == skillSlotID)
				{
					if (effect != null)
					{
						effect.transform.localPosition =
							 m_toggleList[i].transform.localPosition + offset;
						// Stopping and hiding before play restarts the effect from the beginning
						// when it is triggered again.
						effect.stop(false);
						effect.hide();
						effect.play(string.Empty, callback, false, 0.0f);
					}
					else
					{
						// Without an effect hook the callback runs at once with null, so the guide
						// is still notified.
						callback(null);
					}
					break;
				}
			}
		}

		public void playEquipAnimation(int skillSlotID)
		{
			this.playEffectAnimation(skillSlotID, m_equipEffect,
				 m_equipEffectOffset, onEquipEffectCompleteCallback);
		}

		public void playLevelUpAnimation(int skillSlotID)
		{
			this.playEffectAnimation(skillSlotID, m_lvUpEffect,
				 m_lvUpEffectOffset, onLevelUpEffectCompleteCallback);
		}

		private void onLevelUpEffectCompleteCallback(UIAbstractEffectHookWrapper wrapper)
		{
			// Reports to the guide controller that the level-up effect has finished.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().
					notifyGuideStart("SKILL_LV_UP_EFFECT_SUCCESS");
		}

		private void onEquipEffectCompleteCallback(UIAbstractEffectHookWrapper wrapper)
		{
			// Reports to the guide controller that the equip effect has finished.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().
					notifyGuideStart("SKILL_EQUIP_EFFECT_SUCCESS");
		}

		public void setSkillDetails(int skillID)
		{
			m_curSelectSkillID = skillID;
			// The table 137 config must exist, because its icon id is read without a null check.
			ReplaceSkillConfigData config = ConfigDataManagerCenter.getInstance().
					getData(137, skillID) as ReplaceSkillConfigData;
			string iconName = StringUtils.combine("skill_", config.getIconID());

			m_iconSP.spriteName = iconName;
			m_skillNameLB.text = config.getName();

			m_skillDescLB.text = config.getDesc();

			SkillInfoConfigData info = ConfigDataManagerCenter.getInstance().getData(1, skillID) as 
                    SkillInfoConfigData;
			// The MP cost label is updated only when a skill info row exists; otherwise it keeps
			// its previous text.
			if (info != null)
			{
				m_mpLabel.m_content.text = info.mpCost().ToString();
			}

			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().
				getRoleData();

			// The skill currently in the selected slot, used below to decide whether equipping
			// would change anything.
			ClientSkillInfo skillInfo = roleData.getSkillBy(this.m_curSKillSlotID);

			bool isOpen = AppCC.instance.myPlayerController.getRoleData().
				isSkillOpen(config.getId());

			// A locked skill shows its open condition in place of the description and hides the
			// equip button.
			if(!isOpen)
			{
				string desc = ConfigDataManagerCenter.getReplaceSkillOpenStr(config.getId());
				this.m_openTxt.show();
				m_openTxt.text = desc;
				this.m_skillDescLB.hide();
				m_btnEquip.hide();
			}
			else
			{
				this.m_openTxt.hide();
				this.m_skillDescLB.show();
				// Equip is offered only for a skill other than the one already in the slot; for
				// example, with 501 in the slot, clicking 502 shows equip and clicking 501 hides
				// it.
				if(skillID != skillInfo.realSkillID)
				{
					m_btnEquip.show();
					this.m_skillContainer.show();
					this.m_noSkillTxt.hide();
				}
				else
				{
					// During guide 1001 on slot 13, equip stays available for the slot's own skill
					// while the set container is visible.
					if(this.m_curGuide == 1001 &&
						this.m_curSKillSlotID == 13 && 
						m_setContainer.visible)
					{
					m_btnEquip.show();
					this.m_skillContainer.show();
					this.m_noSkillTxt.hide();
					}
					else
					{
					m_btnEquip.hide();
					}
				}
			}
		}

		private void setSlotCheck(UIImageButtonWrapper wrapper)
		{
			foreach (UIImageButtonWrapper other in m_skillSetList)
			{
				// Only the clicked grid button shows its highlight; every other button hides its
				// own.
				if (other.Equals(wrapper))
				{
					other.m_btnIconSP.show();
				}
				else
				{
					other.m_btnIconSP.hide();
				}
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		public void reset()
		{
			// Clears the big icon and the current slot; setDetails ignores slot 0, so details stay
			// empty until a real slot is chosen.
			m_iconSP.spriteName = string.Empty;
			m_curSKillSlotID = 0;
			m_noSkillTxt.hide();
			this.m_btnEquip.hide();
			if(m_lvUpEffect!= null)
			{
				m_lvUpEffect.hide();
			}
			if (m_equipEffect != null)
			{
				m_equipEffect.hide();
			}
		}


		public void initToggleSkillList()
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().
				getRoleData();
			for (int i = 0; i < m_toggleList.Count; i++)
			{
				UIImageButtonWrapper wrapper = m_toggleList[i];
				int skillSlotID = (int)wrapper.getParam();
				ClientSkillInfo skillInfo = roleData.getSkillBy(skillSlotID);
				if (skillInfo == null)
				{
					// Toggles whose slot has no skill info are disabled; defaultSelect and
					// playEffectAnimation both skip disabled toggles.
					wrapper.isEnabled = false;
				}
				else
				{
					wrapper.isEnabled = true;
				}

				int sysID = (int)wrapper.m_btnIconSP.getParam();
				
				bool openSkillicon = AppCC.instance.myPlayerController.isSysOpen(sysID);
				bool canShowResult = AppCC.instance.myPlayerController.isSysCanShow(sysID);
				wrapper.m_imageLabel.hide();

				// Uses the same visibility rules as setMySkillBtnIcon, without changing the icon
				// sprite or level text.
				if(this.m_curGuide == 1001 &&
					skillSlotID == 13) 
				{
					wrapper.m_userLabel2.text = string.Empty;
					wrapper.m_btnIconSP.localAlpha = 0;
				}
				else if (!openSkillicon || !canShowResult)
            {
					wrapper.m_userLabel2.text = string.Empty;
					wrapper.m_btnIconSP.localAlpha = 0;
                wrapper.m_imageLabel.show();
            }
            else
            {
					wrapper.m_btnIconSP.localAlpha = 1;
            }
			}
		}

		public void updateDetails()
		{
			// Shows again the slot stored as the submit param by setDetails, so a slot must have
			// been selected before this call.
			int skillID = (int)m_btnSubmit.getParam();
			this.setDetails(skillID);
			this.initToggleSkillList();
			this.judegeSkillCanDo();
		}

		public void defaultSelect()
		{
			UIImageButtonWrapper wrapper = m_toggleList[0];
			// Selects the first toggle only when it is enabled, so initToggleSkillList should have
			// run first.
			if (wrapper != null && wrapper.isEnabled)
			{
				this.setCheck(wrapper);
				int skillSlotID = (int)wrapper.getParam();
				this.setDetails(skillSlotID);
			}
		}

		private void setCheck(UIImageButtonWrapper wrapper)
		{
			for (int i = 0; i < m_toggleList.Count; ++i)
			{
				UIImageButtonWrapper other = m_toggleList[i];
				// Both tween lists are indexed by toggle position, matching m_toggleList.
				TweenRotation reverseTween = m_rotateList[i];
				TweenRotation otherTween = m_rotateSpList[i];
				UILabelWrapper purple = other.m_userLabel;
				// The selected toggle plays both rotation tweens forward and shows its label; the
				// others are disabled and reset to their start. Toggles need a non-null
				// m_userLabel, since it is used without a check.
				if (wrapper.Equals(other))
				{
					reverseTween.enabled = true;
					reverseTween.method = UITweener.Method.Linear;
					reverseTween.PlayForward();
					purple.show();

					otherTween.enabled = true;
					otherTween.method = UITweener.Method.Linear;
					otherTween.PlayForward();
				}
				else
				{
					reverseTween.enabled = false;
					reverseTween.ResetToBeginning();
					purple.hide();

					otherTween.enabled = false;
					otherTween.ResetToBeginning();
				}
			}
		}

		private void lookAtSetSkill()
		{
			int realSkillID = m_curSkillInfo.realSkillID;
			int index = 0;
			// Finds the grid button for the slot's current skill, clicks it through
			// notifyClickButton, and scrolls the grid to its index; it stops at the first match.
			foreach (UIImageButtonWrapper wrapper in m_skillSetList)
			{
				ReplaceSkillConfigData configData = (ReplaceSkillConfigData)wrapper.
					getParam();
				if (configData.getId() == realSkillID)
				{
					wrapper.notifyClickButton(true);
					this.m_MyGrid.lookAt(index);
					break;
				}
				++index;
			}
		}
		
		public void setDetails(int skillISlotD)
		{
			// A slot id of 0 or less, such as the value left by reset, is ignored.
			if (skillISlotD <= 0)
			{
				return;
			}
			m_curSKillSlotID = skillISlotD;

			// The submit button carries the slot id, which is read back by the level-up click and
			// by updateDetails.
			m_btnSubmit.setParam(skillISlotD);

			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().
				getRoleData();
			// m_curSkillInfo must be non-null for this slot, since every step below reads it.
			this.m_curSkillInfo = roleData.getSkillBy(skillISlotD);
			CharSkillConfigData config = ConfigDataManagerCenter.getInstance().
					getData(45, skillISlotD) as CharSkillConfigData;
			CharSkillLevelConfigData configLevel = ConfigDataManagerCenter.getSkillLevelConfig(
					this.m_curSkillInfo.id, this.m_curSkillInfo.level);
			ReplaceSkillConfigData skillConfig = ConfigDataManagerCenter.getInstance().
					getData(137, this.m_curSkillInfo.realSkillID) as
				 ReplaceSkillConfigData;
			this.setSkillDetails(this.m_curSkillInfo.realSkillID);

			// In the guide case the skill container is replaced by the no-skill text and the grid
			// is not scrolled or clicked.
			if(this.m_curGuide == 1001 &&
				skillISlotD == 13)
			{
				this.m_skillContainer.hide();
				this.m_noSkillTxt.show();
			}
			else
			{
				m_skillContainer.show();
				m_noSkillTxt.hide();
				this.lookAtSetSkill();
			}

			this.m_nameTxt.m_label.text = config.getName();

			string curAttrText = SkillAttriWrapper.getAtrriStr(this.m_curSkillInfo);
			m_curTxt.m_label.text = LanguageConfig.instance.getCommonString(367, curAttrText);
			int curLevel = this.m_curSkillInfo.level;
			int nextLevel = this.m_curSkillInfo.level + 1;
			bool isFull = false;
			//下一等级还存在
			CharSkillLevelConfigData nextLevelConfig = ConfigDataManagerCenter.getSkillLevelConfig(
					this.m_curSkillInfo.id, this.m_curSkillInfo.level + 1);
			// When the next level exists, a temporary skill info with the same id and rank but
			// level + 1 gives the next-level attribute text.
			if (nextLevelConfig != null)
			{
				ClientSkillInfo info = new ClientSkillInfo();
				info.id = this.m_curSkillInfo.id;
				info.level = this.m_curSkillInfo.level + 1;
				info.ranklevel = this.m_curSkillInfo.ranklevel;
				string nextTxt = SkillAttriWrapper.getAtrriStr(info);
				m_nextTxt.m_label.text = LanguageConfig.instance.getCommonString(368, nextTxt);
			}
			else
			{
				// At the last level the next column repeats the current text, nextLevel equals
				// curLevel, and isFull is set.
				m_nextTxt.m_label.text = LanguageConfig.instance.getCommonString(367, curAttrText);
				nextLevel = curLevel;
				isFull = true;
			}

			this.m_nameTxt.m_content.text = UIUtility.getCurAndNextStr(LanguageConfig.instance.
					getCommonString(873, curLevel), LanguageConfig.instance.getCommonString(873,
						nextLevel), false);

			int myCacheLevel = ApplicationControllerCenter.getInstance().myPlayerApplicationController().
				getRoleData().getLevel();
			//round this level.
			const int TOP_SKILL_LEVEL = 2000;
			int pLevel = this.m_curSkillInfo.level;
			// Scans each level above the current one until a level has no config, keeping the
			// highest level whose required role level the player meets. Example: at level 5, with
			// levels 6, 7 and 8 needing role levels 10, 20 and 30 and a player at 25, pLevel
			// becomes 7.
			for (int i = this.m_curSkillInfo.level + 1; i < TOP_SKILL_LEVEL; i++)
			{
				CharSkillLevelConfigData tmp = ConfigDataManagerCenter.getSkillLevelConfig(
						this.m_curSkillInfo.id, i);
				if (tmp == null)
				{
					break;
				}
				int level = tmp.getNeedRoleLv();
				if (myCacheLevel >= level)
				{
					pLevel = i;
				}
			}

			m_confirmTxt.m_label.setOrignalColor();
			m_confirmTxt.hide();
			// When a higher level is reachable, the confirm text stays hidden and its param
			// becomes true, which updateNeed reads to enable submit.
			if (!isFull && pLevel > this.m_curSkillInfo.level)
			{
				m_confirmTxt.m_label.text = LanguageConfig.instance.getCommonString(218);
				m_confirmTxt.setParam(true);
			}
			else if (!isFull && pLevel == this.m_curSkillInfo.level)
			{
				// When the next level needs a higher role level, the requirement from common
				// string 164 is shown flashing and the param becomes false.
				this.m_confirmTxt.show();
				CharSkillLevelConfigData needConfig = ConfigDataManagerCenter.getSkillLevelConfig(
					this.m_curSkillInfo.id, this.m_curSkillInfo.level + 1);
				m_confirmTxt.m_label.text = LanguageConfig.instance.getCommonString(164,
					needConfig.getNeedRoleLv());
				m_confirmTxt.setParam(false);
				m_confirmTxt.m_label.startErrorFlash();				
			}
			else
			{
				//满级
				this.m_confirmTxt.show();
				m_confirmTxt.m_label.text = LanguageConfig.instance.getCommonString(165);
				m_confirmTxt.setParam(false);
			}
			// Must run after the confirm param above has been set, because updateNeed reads it.
			this.updateNeed(isFull);
		}

		private void updateNeed(bool isFull)
		{
			// This table 45 lookup is keyed by the skill info's id; its type selects which item
			// counts as the owned and required amount.
			CharSkillConfigData config = ConfigDataManagerCenter.getInstance().
					getData(45, this.m_curSkillInfo.id) as CharSkillConfigData;

			int nextLevel = this.m_curSkillInfo.level + 1;
			int ownSilverCount = ConsumeUtility.getMyCountBy(9, string.Empty);

			int soulCount = 0;
			if (config.getType() == 1)
			{
				soulCount = ConsumeUtility.getMyCountBy(12, string.Empty);
			}
			else
			{
				soulCount = 	ConsumeUtility.getMyCountBy(13, string.Empty);
			}

			// At the last level the current level's config is used, so the lookup below still
			// finds a row.
			if (isFull)
			{
				nextLevel = this.m_curSkillInfo.level;
			}

			int needSoulCount = 0;
			int needSilverCount = 0;

			CharSkillLevelConfigData needLevelConfig = 
				ConfigDataManagerCenter.getSkillLevelConfig(this.m_curSkillInfo.id, nextLevel);

			List<KeyValueVO> consumeList = ConsumeUtility.getComsumeList(needLevelConfig.getConsmue().
				 m_key, needLevelConfig.getConsmue().m_value);
			//搜寻.银币和强化等级需求.
			foreach(KeyValueVO vo in consumeList)
			{
				// Sums the consume entries: key 9 goes into needSilverCount, and key 12 or 13
				// counts only when it matches the skill type. Example: entries (9,500) and (12,3)
				// for a type 1 skill give 500 and 3.
				if(vo.m_key == 9)
				{
					needSilverCount += vo.m_value;
				}
				else if(vo.m_key == 12 && config.getType()==1)
				{
					needSoulCount += vo.m_value;
				}
				else if(vo.m_key == 13 && config.getType()==2)
				{
					needSoulCount += vo.m_value;
				}
			}

			//银币是否足够
			bool isSilverCountEnough = true;
			bool isSoulCountEnough = true;

			UIUtility.setNeedFormat(m_needSPTxt.m_content, needSoulCount, string.Empty, string.Empty);
			UIUtility.setOwnFormat(m_needSPTxt.m_content2, soulCount, "none", string.Empty);

			// A shortage of the type item, when not at the last level, clears both flags, flashes
			// the owned count and shows the star notice.
			if (soulCount < needSoulCount && !isFull)
			{
				isSilverCountEnough = false;
				isSoulCountEnough = false;
				m_needSPTxt.m_content2.startErrorFlash();
				m_star3NoticeTxt.show();
			}
			else
			{
				m_needSPTxt.m_content2.setOrignalColor();
				m_star3NoticeTxt.hide();
			}

			//当前状态允许
			bool attrConfirm = (bool)m_confirmTxt.getParam();

			// Submit is enabled for a level-up only when no shortage was found, the skill is not
			// at its last level, and the confirm param is true.
			if (isSilverCountEnough && !isFull && attrConfirm==true)
			{
				m_btnSubmit.isEnabled = true;
			}
			else
			{
				m_btnSubmit.isEnabled = false;
			}		
			m_btnSubmit.buttonKey = string.Empty;
			// A shortage turns submit into an acquisition button: for example, a type 2 skill
			// owning 1 of 4 gets key "13" and is enabled even when the confirm param is false.
			if (!isSoulCountEnough && !isFull)
			{
				int itemID = config.getType() == 1 ? 12 : 13;
				m_btnSubmit.buttonKey = itemID.ToString();
				m_btnSubmit.isEnabled = true;
			}
		}

		[HideInInspector]
		public int m_curGuide;

		public UIImageButtonWrapper m_btnSubmit;

		/// <summary>
		/// Reused for every level-up request instead of being created on each click.
		/// </summary>
		KeyValueVO vo;
		[HideInInspector]
		public TextFieldWrapper m_nameTxt;
		/// <summary>
		/// Its param holds a bool set in setDetails; updateNeed casts it back to decide whether
		/// level-up is allowed.
		/// </summary>
		public TextFieldWrapper m_confirmTxt;
		public UILabelWrapper m_star3NoticeTxt;
		public TextFieldWrapper m_curTxt;
		public TextFieldWrapper m_nextTxt;
		public TextFieldWrapper m_needSPTxt;

		/// <summary>
		/// Set by setDetails; lookAtSetSkill and updateNeed read it and expect it to be set
		/// already.
		/// </summary>
		ClientSkillInfo m_curSkillInfo;
		public GameObject getSkillItemByIndex(int index)
		{
			// Returns null when no grid is assigned; otherwise the grid decides what getItemAt
			// returns for the index.
			if (m_MyGrid != null)
			{
				return m_MyGrid.getItemAt(index);
			}
			return null;
		}
	}
}

/*
 * Drives the role window, where toggles switch between panels for details, skills, talent and
 * magic skill, with pet equip slots and a pet selection panel alongside. A toggle click highlights
 * the toggle and calls tweenOutWrapper, which stores m_targetShowType and plays the current
 * panel's out-queue on "RolePF" tagged "tweenOut". onUITweenerWrapperQueueComplete then calls
 * tweenInWrapper, which prepares the target panel and plays its in-queue tagged "tweenIn"; when
 * that finishes, a guide-start event fires for the panel now shown. m_curShowType,
 * m_targetShowType and m_curSelectSlot are shared by these steps and the pet handlers.
 * onInitWrapper must run first to attach params and listeners, and reset returns the window to the
 * details panel.
 */
namespace CyviDor
{
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class RoleView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        /// <summary>
        /// Show-type ids held in m_curShowType and m_targetShowType; toggle object names are parsed
        /// into these numbers and compared against them.
        /// </summary>
        public const int MG_SKILL = 5;
        public const int PET_WRAPPER = 4;
        public const int TALANT_WRAPPER = 3;
        public const int SKILL_WRAPPER = 2;
        public const int DETAILS = 1;
        public const int NONE = 0;
        public string m_clickPetItemAudio;
        public List<UIImageButtonWrapper> m_toggleList;
        public UIImageButtonWrapper m_btnClose;
        public UIWrapper m_leftContainer;
        public AnimationNumberWrapper m_powerNumberWrapper;
        public NPetSelectWrapper m_petSelectWrapper;
        public UIWrapper m_petContain;
        public List<NPetEquipItemWrapper> m_equipPetList;
        public UIImageButtonWrapper m_petTaoZhuangTips;
        public RoleDetailsWrapper m_TotleDetailsWrapper;
        public UIRoleRenderHookWrapper m_avatar;
        public RoleTalantView m_talantWrapper;
        public SkillLevelUpWrapper m_sklillsWrapper;
        public MgSkillView m_mgWrapper;
        /// <summary>
        /// Panel to show once the running out-tween completes; NONE when no switch is pending.
        /// </summary>
        public int m_targetShowType;
        public int m_curShowType = 1;
        /// <summary>
        /// Pet slot being worked on; -1 means no slot is selected (see resetPetSelet).
        /// </summary>
        public int m_curSelectSlot;
        public RoleMediator m_mediator;
        /// <summary>
        /// Reused for every "EQUIP_PET_DO" notification sent by onSelectPet; its key is set to the
        /// selected slot each time.
        /// </summary>
        private KeyValueVO m_equipPetVO;

        /// <summary>
        /// Disposes each child wrapper and drops its reference; the mediator reference is only
        /// cleared, not disposed.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_toggleList, false, destroy, true);
            this.m_toggleList = null;
            UIWrapperHelper.instance.dispose(this.m_mgWrapper, false, destroy, true);
            this.m_mgWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_petSelectWrapper, false, destroy, true);
            this.m_petSelectWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_petContain, false, destroy, true);
            this.m_petContain = null;
            UIWrapperHelper.instance.dispose<NPetEquipItemWrapper>(this.m_equipPetList, false, destroy, true);
            this.m_equipPetList = null;
            UIWrapperHelper.instance.dispose(this.m_petTaoZhuangTips, false, destroy, true);
            this.m_petTaoZhuangTips = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_leftContainer, false, destroy, true);
            this.m_leftContainer = null;
            UIWrapperHelper.instance.dispose(this.m_powerNumberWrapper, false, destroy, true);
            this.m_powerNumberWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_TotleDetailsWrapper, false, destroy, true);
            this.m_TotleDetailsWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_avatar, false, destroy, true);
            this.m_avatar = null;
            UIWrapperHelper.instance.dispose(this.m_talantWrapper, false, destroy, true);
            this.m_talantWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_sklillsWrapper, false, destroy, true);
            this.m_sklillsWrapper = null;
            this.m_mediator = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_petSelectWrapper.m_btnClose.addListener(this);
            this.m_petTaoZhuangTips.addListener(this);
            int index = 0;
            while (index < this.m_equipPetList.Count)
            {
                NPetEquipItemWrapper wrapper = this.m_equipPetList[index];
                // Each slot's index is stored on its label param; the click handler and
                // getFirstEmptyNPetItem read the slot back from there.
                wrapper.m_labelTxt.setParam(index);
                wrapper.addListener(this);
                // buttonKey tells the shared click callbacks which group fired: "pet" for slots,
                // "toggle" for tab buttons.
                wrapper.buttonKey = "pet";
                index++;
            }
            foreach (UIImageButtonWrapper toggle in this.m_toggleList)
            {
                // The toggle's object name must be an integer show type; any other name makes
                // int.Parse throw.
                int toggleType = int.Parse(toggle.name);
                toggle.setParam(toggleType);
                toggle.buttonKey = "toggle";
                toggle.addListener(this);
            }
        }

        /// <summary>
        /// For each toggle, an open system hides the lock overlay and sets image-label param 1; a
        /// closed system shows the overlay and sets param 0.
        /// </summary>
        public void judgeLock()
        {
            foreach (UIImageButtonWrapper wrapper in this.m_toggleList)
            {
                if (AppCC.instance.myPlayerController.isSysOpen(wrapper.m_systemid))
                {
                    wrapper.m_userWrapper.hide();
                    wrapper.m_imageLabel.setParam(1);
                }
                else
                {
                    wrapper.m_userWrapper.show();
                    wrapper.m_imageLabel.setParam(0);
                }
            }
        }

        /// <summary>
        /// Pet-slot clicks only. A level below the slot's unlock level, stored on the lock sprite's
        /// param, shows a prompt with that level. Otherwise the slot is highlighted and recorded,
        /// and then one of three actions follows: an empty uid opens pet selection, an open select
        /// panel is refreshed for this slot, and in any other case the pet's tips are requested.
        /// </summary>
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("pet"))
            {
                AppCC.instance.audioApplicationController().playUISound(this.m_clickPetItemAudio, false, false);
                NPetEquipItemWrapper petItem = (NPetEquipItemWrapper) wrapper;
                int needLevel = (int) petItem.m_lockSP.getParam();
                int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
                if (level < needLevel)
                {
                    string commonString = LanguageConfig.instance.getCommonString(0x3b3, new object[] { needLevel });
                    AppCC.instance.promptController.showPromptGuideBox(commonString, true, PromptDefine.AudioStyle.Common);
                }
                else
                {
                    this.setPetCheck((NPetEquipItemWrapper)wrapper);
                    this.m_curSelectSlot = (int) petItem.m_labelTxt.getParam();
                    string uid = (string) wrapper.getParam();
                    if (uid.Equals(string.Empty))
                    {
                        this.tryOpenSelectPet(this.m_curSelectSlot);
                    }
                    else if (this.m_petSelectWrapper.visible)
                    {
                        this.m_petSelectWrapper.setPetList(false, LanguageConfig.instance.getCommonString(0x3b4, new object[0]), null, this.m_curSelectSlot);
                        this.updatePetListSelectState();
                    }
                    else
                    {
                        ApplicationFacade.getInstance().SendNotification("SHOW_PET_TIPS", uid);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the notice dot on each toggle. Show types without a branch here, such as
        /// PET_WRAPPER, keep isTag false and never show a dot.
        /// </summary>
        public void judgeCanDoSomeThing()
        {
            foreach (UIImageButtonWrapper wrapper in this.m_toggleList)
            {
                int toggleType = (int) wrapper.getParam();
                bool isTag = false;
                if (toggleType == DETAILS)
                {
                    // Details gets a dot when a pet can be equipped or, failing that, when the
                    // equipped-pet quality check reports true.
                    isTag = AppCC.instance.uiController.hasCanEquipPet();
                    if (!isTag)
                    {
                        isTag = AppCC.instance.uiController.isEquipPetHasBestQuality();
                    }
                }
                else if (toggleType == SKILL_WRAPPER)
                {
                    isTag = AppCC.instance.uiController.canSKillDoSomeThing();
                }
                else if (toggleType == TALANT_WRAPPER)
                {
                    isTag = AppCC.instance.uiController.getRoleCurCanDoTalant();
                }
                else if (toggleType == MG_SKILL)
                {
                    isTag = AppCC.instance.uiController.canMgSkillDoSomthing();
                }
                if (isTag)
                {
                    wrapper.m_noticeSP.show();
                }
                else
                {
                    wrapper.m_noticeSP.hide();
                }
            }
        }

        /// <summary>
        /// The pet area is visible only while system 0xa1 is open; it is checked again whenever the
        /// details panel is set up.
        /// </summary>
        private void judgeShowPet()
        {
            int systemid = 0xa1;
            bool state = AppCC.instance.myPlayerController.isSysOpen(systemid);
            if (state)
            {
                this.m_petContain.show();
            }
            else
            {
                this.m_petContain.hide();
            }
        }

        /// <summary>
        /// Plays the slot effect only when the slot now holds a pet whose uid differs from the uid
        /// the wrapper holds; an emptied slot or the same pet plays nothing.
        /// </summary>
        public void onEquipPet(int slot)
        {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            NPetEquipItemWrapper wrapper = this.m_equipPetList[slot];
            string equipPetUID = roleData.getEquipPetUID(slot);
            if (!equipPetUID.Equals(string.Empty) && !equipPetUID.Equals(wrapper.m_uid))
            {
                wrapper.m_effect.play(string.Empty, null, false, 0f);
            }
        }

        /// <summary>
        /// Handles the assist prompt raised at the end of onUITweenerWrapperQueueComplete, whose
        /// key is "backDetails" followed by the system id.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            string promptKey = (string) param;
            if (promptKey.Contains("backDetails"))
            {
                string systemIdText = promptKey.Substring("backDetails".Length);
                int systemId = int.Parse(systemIdText);
            }
        }

        /// <summary>
        /// A different pet from the one in the current slot goes through NPetView.tryEquip. Picking
        /// the pet already equipped there sends "EQUIP_PET_DO" for that slot with an empty m_param.
        /// </summary>
        public void onSelectPet(string uid)
        {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            string equipPetUID = roleData.getEquipPetUID(this.m_curSelectSlot);
            if (this.m_equipPetVO == null)
            {
                this.m_equipPetVO = new KeyValueVO(0, 0);
            }
            this.m_equipPetVO.m_key = this.m_curSelectSlot;
            if (equipPetUID != uid)
            {
                NPetView.tryEquip(uid, this.m_curSelectSlot);
            }
            else
            {
                this.m_equipPetVO.m_param = string.Empty;
                ApplicationFacade.getInstance().SendNotification("EQUIP_PET_DO", this.m_equipPetVO);
            }
        }

        /// <summary>
        /// Locked toggles show the open-condition prompt and change nothing. Open toggles highlight
        /// themselves and start the out-tween; nothing else happens if the chosen type is already
        /// the current one.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("toggle"))
            {
                UIImageButtonWrapper toggle = (UIImageButtonWrapper) wrapper;
                int showType = (int) wrapper.getParam();
                bool state = AppCC.instance.myPlayerController.isSysOpen(toggle.m_systemid);
                if (!state)
                {
                    string openStrWithoutSystemName = ConfigDataManagerCenter.getOpenStrWithoutSystemName(toggle.m_systemid, true);
                    AppCC.instance.promptController.showPromptGuideBox(openStrWithoutSystemName, true, PromptDefine.AudioStyle.Common);
                }
                else
                {
                    this.setCheck(showType);
                    this.tweenOutWrapper(showType);
                }
            }
            else if (wrapper.Equals(this.m_petSelectWrapper.m_btnClose))
            {
                // Closing pet selection always returns to the details type, refreshes details and
                // clears the slot highlight. The param read next was stored by tryOpenSelectPet as
                // the type shown before selection opened.
                this.m_curShowType = DETAILS;
                this.m_TotleDetailsWrapper.setDetails();
                this.resetPetSelet();
                int fromShowType = (int) this.m_petSelectWrapper.getParam();
                if (fromShowType == DETAILS)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 14, null, false, null, null, false, false);
                }
                UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 14, null, false, null, null, false, false);
            }
            else if (wrapper.Equals(this.m_petTaoZhuangTips))
            {
                // Opens the popup for the pet set-bonus info.
                AppCC.instance.popUpController.showPopInfo(2, PopItemView.PET_TAO_ZHUANG_SHOW);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Ignores completions whose param is null or not a string, since only string tags route
        /// the next step.
        /// </summary>
        public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            if (param == null)
            {
                return;
            }
            if (!(param is string))
            {
                return;
            }
            string tag = (string) param;
            if (tag.Equals("tweenOut"))
            {
                // Second half of a panel switch: builds the target panel and starts its in-tween.
                this.tweenInWrapper(this.m_targetShowType);
            }
            else if (tag.Equals("tweenIn"))
            {
                if (this.m_curShowType == SKILL_WRAPPER)
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("SKILL_LV_UP_UI_PREPARED");
                }
                else if (this.m_curShowType == TALANT_WRAPPER)
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("ROLE_TALENT_UI_PREPARED_S");
                }
                else if (this.m_curShowType == PET_WRAPPER)
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("ROLE_NPET_UI_PREPARED");
                }
                else if (this.m_curShowType == MG_SKILL)
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("ROLE_MAGIC_SKILL_UI_PREPARED");
                }
            }
            else
            {
                // Other tags come from queues started elsewhere with a custom tag, such as
                // "judge_pet" from tryOpenSelectPet.
                if (this.m_curShowType == TALANT_WRAPPER)
                {
                    GuideNotifications.notifyGuideStart("ROLE_TALENT_UI_PREPARED_S", 0x3ef);
                }
                if ("judge_pet".Equals(tag))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("ROLE_NPET_UI_PREPARED");
                }
                else if ("judge_skill".Equals(tag))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("SKILL_LV_UP_UI_PREPARED");
                }
                else if (tag.Contains("judgeSys_"))
                {
                    int systemId = 0;
                    if (tag.Equals("judgeSys_gift"))
                    {
                        systemId = 0x65;
                    }
                    bool state = AppCC.instance.myPlayerController.isSysOpen(systemId);
                    if (!state)
                    {
                        string openConditonStr = ConfigDataManagerCenter.getOpenConditonStr(systemId, true);
                        AppCC.instance.promptController.showPromptAssistBox(openConditonStr, "backDetails" + systemId, this, GameCommonRes.IconType.None, PromptDefine.AudioStyle.Item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the list is missing or empty, or when the index is out of range.
        /// </summary>
        public GameObject getEquipedNPetItemByIndex(int index)
        {
            if ((this.m_equipPetList != null) && (this.m_equipPetList.Count > 0))
            {
                if ((index >= 0) && (index < this.m_equipPetList.Count))
                {
                    return this.m_equipPetList[index].gameObject;
                }
                return null;
            }
            return null;
        }

        public GameObject getBackNPetItemByIndex(int index)
        {
            if (this.m_petSelectWrapper != null)
            {
                return this.m_petSelectWrapper.getItemByIndex(index);
            }
            return null;
        }

        public GameObject getBackUnEquipedNPetItemByIndex(int index)
        {
            if (this.m_petSelectWrapper != null)
            {
                return this.m_petSelectWrapper.getUnEquipedItemByIndex(index);
            }
            return null;
        }

        /// <summary>
        /// Returns the first slot with no pet when slot is -1, otherwise the empty slot whose
        /// stored index equals slot. For example, with slot 0 filled and slot 1 empty, -1 gives
        /// slot 1, 0 gives null and 1 gives slot 1.
        /// </summary>
        public GameObject getFirstEmptyNPetItem(int slot)
        {
            if ((this.m_equipPetList != null) && (this.m_equipPetList.Count > 0))
            {
                string paramString = string.Empty;
                int itemSlot = 0;
                int count = this.m_equipPetList.Count;
                int index = 0;
                while (index < count)
                {
                    paramString = this.m_equipPetList[index].getParamString();
                    if (string.IsNullOrEmpty(paramString))
                    {
                        if (slot == -1)
                        {
                            return this.m_equipPetList[index].gameObject;
                        }
                        itemSlot = (int) this.m_equipPetList[index].m_labelTxt.getParam();
                        if (itemSlot == slot)
                        {
                            return this.m_equipPetList[index].gameObject;
                        }
                    }
                    index++;
                }
            }
            return null;
        }

        /// <summary>
        /// Puts the window back on details with no pending switch. It shows only the details panel,
        /// re-checks pet visibility, closes pet selection, refreshes the slots from role data and
        /// re-evaluates toggle locks.
        /// </summary>
        public void reset()
        {
            this.m_curShowType = DETAILS;
            this.m_targetShowType = NONE;
            this.setCheck(this.m_curShowType);
            this.m_TotleDetailsWrapper.show();
            this.m_talantWrapper.hide();
            this.m_sklillsWrapper.hide();
            this.m_mgWrapper.hide();
            this.judgeShowPet();
            this.m_petSelectWrapper.hide();
            this.resetPetSelet();
            this.updatePetEquipState();
            this.judgeLock();
        }

        public void resetPetSelet()
        {
            // -1 marks no selection; updatePetListSelectState and the equip calls use this field
            // as the slot.
            this.m_curSelectSlot = -1;
            foreach (NPetEquipItemWrapper wrapper in this.m_equipPetList)
            {
                wrapper.m_selectFilter.hide();
            }
        }

        /// <summary>
        /// Shows the check icon only on the toggle whose type equals showType.
        /// </summary>
        private void setCheck(int showType)
        {
            foreach (UIImageButtonWrapper wrapper in this.m_toggleList)
            {
                int toggleType = (int) wrapper.getParam();
                if (toggleType == showType)
                {
                    wrapper.m_btnIconSP.show();
                }
                else
                {
                    wrapper.m_btnIconSP.hide();
                }
            }
        }

        private void setDetailWrapper()
        {
            this.m_TotleDetailsWrapper.setDetails();
            this.judgeShowPet();
        }

        private void setMgWrapper()
        {
            this.m_mgWrapper.reset();
            this.m_mgWrapper.refreshList();
        }

        /// <summary>
        /// Highlights only the clicked slot and clears the highlight from every other slot.
        /// </summary>
        private void setPetCheck(NPetEquipItemWrapper wrapper)
        {
            foreach (NPetEquipItemWrapper petItem in this.m_equipPetList)
            {
                if (petItem.Equals(wrapper))
                {
                    petItem.m_selectFilter.show();
                }
                else
                {
                    petItem.m_selectFilter.hide();
                }
            }
        }

        /// <summary>
        /// Stores the current guide id on the skill panel before it resets and rebuilds its items.
        /// The pet area is hidden because the pet slots belong to the details view.
        /// </summary>
        private void setSkillWrapper()
        {
            this.m_sklillsWrapper.m_curGuide = ApplicationControllerCenter.getInstance().guideApplicationcontroller().getCurrentGuideID();
            this.m_sklillsWrapper.reset();
            this.m_sklillsWrapper.createItem();
            this.m_sklillsWrapper.initToggleSkillList();
            this.m_sklillsWrapper.setMySkillBtnIcon();
            this.m_sklillsWrapper.defaultSelect();
            this.m_sklillsWrapper.judegeSkillCanDo();
            this.m_petContain.hide();
        }

        private void setTalantWrapper()
        {
            this.m_talantWrapper.reset();
            this.m_talantWrapper.initTotlePage();
            this.m_petContain.hide();
        }

        /// <summary>
        /// Switches the current type to PET_WRAPPER. If the select panel is not yet visible, the
        /// previous type is saved on its param for the close handler, and the open queue 13, tagged
        /// "judge_pet", plays only when coming from details.
        /// </summary>
        public void tryOpenSelectPet(int slot)
        {
            this.m_curSelectSlot = slot;
            int prevShowType = this.m_curShowType;
            this.m_curShowType = PET_WRAPPER;
            this.m_petSelectWrapper.setPetList(false, LanguageConfig.instance.getCommonString(0x3b4, new object[0]), null, this.m_curSelectSlot);
            if (!this.m_petSelectWrapper.visible)
            {
                this.m_petSelectWrapper.setParam(prevShowType);
                if (prevShowType == DETAILS)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 13, null, false, this, "judge_pet", false, false);
                }
            }
            this.updatePetListSelectState();
        }

        /// <summary>
        /// DETAILS and PET_WRAPPER share the details panel and in-queue 15; the other types each
        /// prepare their own panel first. The pending target is cleared afterwards.
        /// </summary>
        private void tweenInWrapper(int targetType)
        {
            this.m_curShowType = targetType;
            if ((this.m_curShowType == DETAILS) || (this.m_curShowType == PET_WRAPPER))
            {
                this.setDetailWrapper();
                UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 15, null, false, this, "tweenIn", false, false);
            }
            else if (this.m_curShowType == SKILL_WRAPPER)
            {
                this.setSkillWrapper();
                UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 2, null, false, this, "tweenIn", false, false);
            }
            else if (this.m_curShowType == TALANT_WRAPPER)
            {
                this.setTalantWrapper();
                UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 4, null, false, this, "tweenIn", false, false);
            }
            else if (this.m_curShowType == MG_SKILL)
            {
                this.setMgWrapper();
                UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 0x12, null, false, this, "tweenIn", false, false);
            }
            this.m_targetShowType = NONE;
        }

        /// <summary>
        /// Does nothing when showType is already current. Otherwise it records the target and plays
        /// the out-queue for the current type; the tweenIn step then runs from its "tweenOut"
        /// completion.
        /// </summary>
        private void tweenOutWrapper(int showType)
        {
            if (showType != this.m_curShowType)
            {
                this.m_targetShowType = showType;
                if (this.m_curShowType == DETAILS)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 0x10, null, false, this, "tweenOut", false, false);
                }
                else if (this.m_curShowType == SKILL_WRAPPER)
                {
                    // Leaving the skill panel clears the list of newly gained skills.
                    AppCC.instance.uiController.clearNewGetSkillList();
                    UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 3, null, false, this, "tweenOut", false, false);
                }
                else if (this.m_curShowType == TALANT_WRAPPER)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 5, null, false, this, "tweenOut", false, false);
                }
                else if (this.m_curShowType == MG_SKILL)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 0x13, null, false, this, "tweenOut", false, false);
                }
                else if (this.m_curShowType == PET_WRAPPER)
                {
                    // Leaving pet selection hides the select panel and uses the same out-queue as
                    // details, since both share that view.
                    this.m_petSelectWrapper.hide();
                    UITweenerWrapperManager.instance.playTweenerQueue("RolePF", 0x10, null, false, this, "tweenOut", false, false);
                }
            }
        }

        /// <summary>
        /// Only the PK power is pushed to the view, passed as both numbers of setNum.
        /// </summary>
        public void updateData()
        {
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            int level = roleData.getLevel();
            string name = roleData.getName();
            int power = roleData.getPKPower();
            this.m_powerNumberWrapper.setNum(power, power, 0f, 0f, null, null, false);
        }

        /// <summary>
        /// List index equals slot index, so slot i shows the pet uid that role data reports for
        /// slot i.
        /// </summary>
        public void updatePetEquipState()
        {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            int index = 0;
            int count = this.m_equipPetList.Count;
            while (index < count)
            {
                string equipPetUID = roleData.getEquipPetUID(index);
                NPetEquipItemWrapper wrapper = this.m_equipPetList[index];
                wrapper.setDetails(equipPetUID, index);
                index++;
            }
        }

        /// <summary>
        /// Marks, in the select panel, the pet equipped in the slot currently selected.
        /// </summary>
        public void updatePetListSelectState()
        {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            string equipPetUID = roleData.getEquipPetUID(this.m_curSelectSlot);
            this.m_petSelectWrapper.setEquipPetCheck(equipPetUID);
        }
    }
}

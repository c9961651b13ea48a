/*
 * Drives a skill window with a row of skill toggles and three panels: details, level-up and
 * rank-up. m_curShowType records the active panel. Button clicks switch it and start SkillPF
 * tweener queues. When a queue completes, the callback sends guide notifications; for rank-up it
 * also checks that the needed system is open and offers a prompt whose response can close the
 * rank-up panel. onInitWrapper must run first, because it stores each slot's skill id and system
 * id as toggle params that every later refresh and click reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
using com.bridano.v2.skill;

internal class SkillView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener
{
    /// <summary>
    /// Values of m_curShowType. DETAILS is the default and the value reset() restores.
    /// </summary>
    public const int LEVEL_WRAPPER = 3;

    public const int RANK_WRAPPER = 2;

    public const int DETAILS = 1;

    /// <summary>
    /// While m_curGuide equals GUIDE_SKILL_ID, the toggle for slot GUIDE_HIDE_SLOT_ID gets a
    /// transparent icon and hidden stars, whatever its system state.
    /// </summary>
    public const int GUIDE_SKILL_ID = 1001;

    public const int GUIDE_HIDE_SLOT_ID = 13;

    public UIImageButtonWrapper m_btnClose;

    public List<UIImageButtonWrapper> m_toggleList;

    /// <summary>
    /// Paired with m_toggleList by index, so it must hold at least as many entries as there are
    /// toggles.
    /// </summary>
    public List<SkillToggleStarWrapper> m_toggleStarLayoutList;

    public UIAbstractEffectHookWrapper m_lvUpEffect;

    public UIAbstractEffectHookWrapper m_equipEffect;

    public UIAbstractEffectHookWrapper m_rankupBigEffect;

    /// <summary>
    /// Added to the matched toggle's local position to place the corresponding effect.
    /// </summary>
    public Vector3 m_lvUpEffectOffset;

    public Vector3 m_equipEffectOffset;

    public Vector3 m_rankupBigEffectOffset;

    public UIWrapper m_leftContainer;

    public SkillDetailsWrapper m_TotleDetailsWrapper;

    public SkillLevelUpWrapper m_LevelUpWrapper;

    public SkillRankUpWrapper m_RankUpWrapper;

    /// <summary>
    /// Slot that defaultSelect prefers. If no toggle carries this slot id, the first toggle is
    /// used.
    /// </summary>
    protected int m_lastSkillSlotID;

    [HideInInspector]
    public int m_curShowType = DETAILS;

    public SkillMediator m_mediator;

    [HideInInspector]
    public int m_curGuide;

    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);

        UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
        this.m_btnClose = null;

        UIWrapperHelper.instance.dispose(this.m_leftContainer, false, destroy, true);
        this.m_leftContainer = null;

        UIWrapperHelper.instance.dispose(this.m_TotleDetailsWrapper, false, destroy, true);
        this.m_TotleDetailsWrapper = null;

        UIWrapperHelper.instance.dispose(this.m_LevelUpWrapper, false, destroy, true);
        this.m_LevelUpWrapper = null;

        UIWrapperHelper.instance.dispose(this.m_RankUpWrapper, false, destroy, true);
        this.m_RankUpWrapper = null;

        UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_toggleList, false, destroy, true);
        this.m_toggleList = null;

        UIWrapperHelper.instance.dispose(this.m_lvUpEffect, false, destroy, true);
        this.m_lvUpEffect = null;

        UIWrapperHelper.instance.dispose(this.m_equipEffect, false, destroy, true);
        this.m_equipEffect = null;

        UIWrapperHelper.instance.dispose(this.m_rankupBigEffect, false, destroy, true);
        this.m_rankupBigEffect = null;

        this.m_mediator = null;
    }

    protected override void onInitWrapper()
    {
        base.onInitWrapper();
        // Each toggle takes the skill config at the same position in the role skill slot list.
        // That list must therefore have at least as many entries as m_toggleList, or indexing
        // throws. The toggle param becomes the slot's skill id and the icon param becomes the
        // config's system id; later refreshes use these for role data and isSysOpen lookups.
        this.m_TotleDetailsWrapper.setIconAtlas(BattleMediator.getSkillIconAtlas());
        List<CharSkillConfigData> roleSkillSlotList = ConfigDataManagerCenter.getRoleSkillSlotList();
        int slotIndex = 0;
        using (List<UIImageButtonWrapper>.Enumerator enumerator = this.m_toggleList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                UIImageButtonWrapper toggle = enumerator.Current;
                CharSkillConfigData charSkillConfigData = roleSkillSlotList[slotIndex];
                int id = charSkillConfigData.getId();
                toggle.setParam(id);
                toggle.m_btnIconSP.setParam(charSkillConfigData.getSys());
                // The "skill" key is what onUIButtonWrapperClick uses to send toggle clicks to
                // selectSkill.
                toggle.buttonKey = "skill";
                toggle.addListener(this);
                toggle.m_btnIconSP.atlas = BattleMediator.getSkillIconAtlas();
                slotIndex++;
            }
        }
        // Registers this view as listener for the details buttons and the rank-up close button, so
        // their clicks reach onUIButtonWrapperClick.
        this.m_TotleDetailsWrapper.m_view = this;
        this.m_TotleDetailsWrapper.m_btnLevel.addListener(this);
        this.m_TotleDetailsWrapper.m_btnRank.addListener(this);
        this.m_TotleDetailsWrapper.m_btnSpecialRank.addListener(this);
        this.m_RankUpWrapper.m_btnClose.addListener(this);
    }

    /// <summary>
    /// Starts by hiding all three m_userWrapper objects. Only the rank and special-rank ones are
    /// then shown again, each while its system (SkillRankUp or Aoyi) is not open. The level
    /// button's wrapper always stays hidden.
    /// </summary>
    public void judgeLock()
    {
        this.m_TotleDetailsWrapper.m_btnRank.m_userWrapper.hide();
        this.m_TotleDetailsWrapper.m_btnSpecialRank.m_userWrapper.hide();
        this.m_TotleDetailsWrapper.m_btnLevel.m_userWrapper.hide();
        if (!AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_SkillRankUp))
        {
            this.m_TotleDetailsWrapper.m_btnRank.m_userWrapper.show();
        }
        if (!AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_Aoyi))
        {
            this.m_TotleDetailsWrapper.m_btnSpecialRank.m_userWrapper.show();
        }
    }

    /// <summary>
    /// Picks one notice per toggle. Level-up wins over rank-up: a skill that can do both shows
    /// "new_notice_level". When neither applies, the notice is hidden.
    /// </summary>
    public void judegeSkillCanDo()
    {
        foreach (UIImageButtonWrapper toggle in this.m_toggleList)
        {
            int slotId = (int)toggle.getParam();
            bool canLevelUp = AppCC.instance.uiController.canSkillLevelUpBy(slotId);
            bool canRankUp = AppCC.instance.uiController.canSkillRankUpBy(slotId, false);
            if (canLevelUp)
            {
                toggle.m_noticeSP.spriteName = "new_notice_level";
                toggle.m_noticeSP.show();
            }
            else
            {
                if (canRankUp)
                {
                    toggle.m_noticeSP.spriteName = "new_notice_rank";
                    toggle.m_noticeSP.show();
                }
                else
                {
                    toggle.m_noticeSP.hide();
                }
            }
        }
    }

    /// <summary>
    /// Slots with no skill data leave their star layout unchanged rather than clearing it.
    /// </summary>
    public void setMySKillStarLevel()
    {
        for (int i = 0; i < this.m_toggleList.Count; i++)
        {
            UIImageButtonWrapper toggle = this.m_toggleList[i];
            SkillToggleStarWrapper starLayout = this.m_toggleStarLayoutList[i];
            int slotId = (int)toggle.getParam();
            ClientSkillInfo slotSkillDataBy = AppCC.instance.myPlayerController.getRoleData().getSlotSkillDataBy(slotId);
            if (slotSkillDataBy != null)
            {
                starLayout.setDetails(slotSkillDataBy);
            }
        }
    }

    /// <summary>
    /// Star content is filled first, so the visibility decided below applies to up-to-date stars.
    /// Toggles whose slot has no skill data are skipped entirely, and their icon and star
    /// visibility stay as they were.
    /// </summary>
    public void setMySkillBtnIcon()
    {
        this.setMySKillStarLevel();
        for (int i = 0; i < this.m_toggleList.Count; i++)
        {
            UIImageButtonWrapper toggle = this.m_toggleList[i];
            SkillToggleStarWrapper starLayout = this.m_toggleStarLayoutList[i];
            int slotId = (int)toggle.getParam();
            ClientSkillInfo slotSkillDataBy = AppCC.instance.myPlayerController.getRoleData().getSlotSkillDataBy(slotId);
            if (slotSkillDataBy != null)
            {
				// A replace-skill entry keyed by the skill's realSkillID overrides the icon with
				// "skill_" plus its icon id. Without an entry, the current sprite stays.
				ReplaceSkillConfigData replaceSkillConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.REPLACE_SKILL, slotSkillDataBy.realSkillID) as ReplaceSkillConfigData;
                if (replaceSkillConfigData != null)
                {
                    string iconName = StringUtils.combine("skill_", replaceSkillConfigData.getIconID());
                    toggle.m_btnIconSP.spriteName = iconName;
                }
                int sysId = (int)toggle.m_btnIconSP.getParam();
                bool isOpen = AppCC.instance.myPlayerController.isSysOpen(sysId);
                bool canShow = AppCC.instance.myPlayerController.isSysCanShow(sysId);
                toggle.m_imageLabel.hide();
                if (this.m_curGuide == GUIDE_SKILL_ID && slotId == GUIDE_HIDE_SLOT_ID)
                {
                    toggle.m_btnIconSP.localAlpha = 0f;
                    starLayout.hide();
                }
                else
                {
                    // A closed system, or one that cannot be shown, makes the icon transparent,
                    // hides the stars and shows m_imageLabel instead.
                    if (!isOpen || !canShow)
                    {
                        starLayout.hide();
                        toggle.m_btnIconSP.localAlpha = 0f;
                        toggle.m_imageLabel.show();
                    }
                    else
                    {
                        toggle.m_btnIconSP.localAlpha = 1f;
                        starLayout.show();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the window to the details panel. The three effects may be unassigned, hence the null
    /// checks before hiding them.
    /// </summary>
    public void reset()
    {
        this.judgeLock();
        this.m_curShowType = DETAILS;
        this.m_leftContainer.show();
        this.m_TotleDetailsWrapper.show();
        this.m_TotleDetailsWrapper.m_btnSpecialRank.hide();
        this.m_TotleDetailsWrapper.reset();
        this.m_LevelUpWrapper.hide();
        this.m_RankUpWrapper.hide();
        this.m_RankUpWrapper.m_btnSubmit.buttonKey = string.Empty;
        if (this.m_lvUpEffect != null)
        {
            this.m_lvUpEffect.hide();
        }
        if (this.m_equipEffect != null)
        {
            this.m_equipEffect.hide();
        }
        if (this.m_rankupBigEffect != null)
        {
            this.m_rankupBigEffect.hide();
        }
    }

    /// <summary>
    /// Only the details panel is refreshed here. getSkillBy must return a skill for the current
    /// details slot, since realSkillID is read without a null check.
    /// </summary>
    public void onEquipSkillChange()
    {
        this.setMySkillBtnIcon();
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        if (this.m_curShowType == DETAILS)
        {
            int curSKillSlotID = this.m_TotleDetailsWrapper.m_curSKillSlotID;
            ClientSkillInfo skillBy = roleData.getSkillBy(curSKillSlotID);
            this.m_TotleDetailsWrapper.setSkillDetails(skillBy.realSkillID);
            this.m_TotleDetailsWrapper.refreshEquipSkillState();
        }
    }

    /// <summary>
    /// The rank-up panel has no refresh in this method. Toggle states and notices are rebuilt in
    /// every mode.
    /// </summary>
    public void updateDetails()
    {
        if (this.m_curShowType == DETAILS)
        {
            this.m_TotleDetailsWrapper.updateDetails();
        }
        else
        {
            if (this.m_curShowType == LEVEL_WRAPPER)
            {
                this.m_LevelUpWrapper.updateDetails();
            }
        }
        this.initToggleSkillList();
        this.judegeSkillCanDo();
    }

    /// <summary>
    /// Selection happens only when the chosen toggle passes the check on itself and is enabled. The
    /// details panel is then filled for its slot.
    /// </summary>
    public void defaultSelect()
    {
        UIImageButtonWrapper selected = this.m_toggleList[0];
        using (List<UIImageButtonWrapper>.Enumerator enumerator = this.m_toggleList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                UIImageButtonWrapper toggle = enumerator.Current;
                int slotId = (int)toggle.getParam();
                if (slotId == this.m_lastSkillSlotID)
                {
                    selected = toggle;
                    break;
                }
            }
        }
        if (selected && selected.isEnabled)
        {
            this.setCheck(selected);
            int selectedSlotId = (int)selected.getParam();
            this.m_TotleDetailsWrapper.setDetails(selectedSlotId);
        }
    }

    /// <summary>
    /// Unlike setMySkillBtnIcon, visibility is applied to every toggle, including those without a
    /// skill. A missing skill only disables the toggle. Star content is filled at the end, after
    /// visibility is set.
    /// </summary>
    public void initToggleSkillList()
    {
        RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        for (int i = 0; i < this.m_toggleList.Count; i++)
        {
            UIImageButtonWrapper toggle = this.m_toggleList[i];
            SkillToggleStarWrapper starLayout = this.m_toggleStarLayoutList[i];
            int slotId = (int)toggle.getParam();
            ClientSkillInfo skillBy = roleData.getSkillBy(slotId);
            if (skillBy == null)
            {
                toggle.isEnabled = false;
            }
            else
            {
                toggle.isEnabled = true;
            }
            int sysId = (int)toggle.m_btnIconSP.getParam();
            bool isOpen = AppCC.instance.myPlayerController.isSysOpen(sysId);
            bool canShow = AppCC.instance.myPlayerController.isSysCanShow(sysId);
            toggle.m_imageLabel.hide();
            if (this.m_curGuide == GUIDE_SKILL_ID && slotId == GUIDE_HIDE_SLOT_ID)
            {
                starLayout.hide();
                toggle.m_btnIconSP.localAlpha = 0f;
            }
            else
            {
                if (!isOpen || !canShow)
                {
                    starLayout.hide();
                    toggle.m_btnIconSP.localAlpha = 0f;
                    toggle.m_imageLabel.show();
                }
                else
                {
                    starLayout.show();
                    toggle.m_btnIconSP.localAlpha = 1f;
                }
            }
        }
        this.setMySKillStarLevel();
    }

    public void playEquipAnimation(int skillSlotID)
    {
        this.playEffectAnimation(skillSlotID, this.m_equipEffect, this.m_equipEffectOffset, new UIStatic.UIDelegate<UIAbstractEffectHookWrapper>(this.onEquipEffectCompleteCallback));
    }

    public void playLevelUpAnimation(int skillSlotID)
    {
        this.playEffectAnimation(skillSlotID, this.m_lvUpEffect, this.m_lvUpEffectOffset, new UIStatic.UIDelegate<UIAbstractEffectHookWrapper>(this.onLevelUpEffectCompleteCallback));
    }

    public void playRankUpBigAnimation(int skillSlotID)
    {
        this.playEffectAnimation(skillSlotID, this.m_rankupBigEffect, this.m_rankupBigEffectOffset, new UIStatic.UIDelegate<UIAbstractEffectHookWrapper>(this.onRankUpBigEffectCompleteCallback));
    }

    /// <summary>
    /// Uses the first enabled toggle whose int param equals skillSlotID. If none matches, nothing
    /// plays and the callback is never called. Stopping and hiding before play restarts an effect
    /// that may still be running. With no effect assigned, the callback fires at once with null, so
    /// the completion notifications still go out.
    /// </summary>
    protected void playEffectAnimation(int skillSlotID, UIAbstractEffectHookWrapper effect, Vector3 offset, UIStatic.UIDelegate<UIAbstractEffectHookWrapper> callback)
    {
        int count = this.m_toggleList.Count;
        for (int i = 0; i < count; i++)
        {
            if (this.m_toggleList[i].isEnabled)
            {
                if (this.m_toggleList[i].getParamInt() == skillSlotID)
                {
                    if (effect != null)
                    {
                        effect.transform.localPosition = this.m_toggleList[i].transform.localPosition + offset;
                        effect.stop(false);
                        effect.hide();
                        effect.play(string.Empty, callback, false, 0f);
                    }
                    else
                    {
                        callback(null);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Stars are refreshed only after the level-up effect ends, so the new star count appears when
    /// the animation finishes.
    /// </summary>
    private void onLevelUpEffectCompleteCallback(UIAbstractEffectHookWrapper wrapper)
    {
        this.setMySKillStarLevel();
        ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("SKILL_LV_UP_EFFECT_SUCCESS");
    }

    private void onEquipEffectCompleteCallback(UIAbstractEffectHookWrapper wrapper)
    {
        ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("SKILL_EQUIP_EFFECT_SUCCESS");
    }

    private void onRankUpBigEffectCompleteCallback(UIAbstractEffectHookWrapper wrapper)
    {
        ApplicationFacade.getInstance().SendNotification("SKILL_RANKUP_ANI_BIG_ALL_END");
    }

    /// <summary>
    /// Every toggle's m_userWrapper needs a TweenRotation among its children, or the loop throws.
    /// The chosen toggle spins linearly and shows its label. All others stop, snap back to their
    /// tween start and hide their label.
    /// </summary>
    private void setCheck(UIImageButtonWrapper wrapper)
    {
        foreach (UIImageButtonWrapper toggle in this.m_toggleList)
        {
            TweenRotation spinTween = toggle.m_userWrapper.GetComponentInChildren<TweenRotation>();
            UILabelWrapper userLabel = toggle.m_userLabel;
            if (wrapper.Equals(toggle))
            {
                spinTween.enabled = true;
                spinTween.method = UITweener.Method.Linear;
                spinTween.PlayForward();
                userLabel.show();
            }
            else
            {
                spinTween.enabled = false;
                spinTween.ResetToBeginning();
                userLabel.hide();
            }
        }
    }

    /// <summary>
    /// index is -1 when wrapper is not one of the toggles. In rank-up mode the matching system is
    /// checked first: Aoyi for type 2 skills, SkillRankUp otherwise. If that system is closed, a
    /// prompt appears and the method returns before the highlight or rank-up index changes.
    /// </summary>
    private void selectSkill(IUIButtonWrapper wrapper)
    {
        int index = this.m_toggleList.IndexOf(wrapper as UIImageButtonWrapper);
        int slotId = (int)wrapper.getParam();
        CharSkillConfigData charSkillConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CHAR_SKILL, slotId) as CharSkillConfigData;
        ClientSkillInfo skillBy = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getSkillBy(slotId);
        if (this.m_curShowType == RANK_WRAPPER)
        {
            int sys = (int)com.bridano.v2.enm.kSysID.enmSystemID_SkillRankUp;
            if (charSkillConfigData.getType() == 2)
            {
                sys = (int)com.bridano.v2.enm.kSysID.enmSystemID_Aoyi;
            }
            if (!AppCC.instance.myPlayerController.isSysOpen(sys))
            {
                string openTip = ConfigDataManagerCenter.getOpenStrWithoutSystemName(sys, true);
                AppCC.instance.promptController.showPromptGuideBox(openTip, true, PromptDefine.AudioStyle.Common);
                return;
            }
        }
        this.m_RankUpWrapper.setCurSkillIndex(index);
        this.setCheck(wrapper as UIImageButtonWrapper);
        if (this.m_curShowType == DETAILS)
        {
            // Type 2 skills reset the details panel before it is filled. If the set container is
            // open, a simulated click on m_btnOut is sent after filling.
            if (charSkillConfigData.getType() == 2)
            {
                this.m_TotleDetailsWrapper.reset();
            }
            this.m_TotleDetailsWrapper.setDetails(slotId);
            if (this.m_TotleDetailsWrapper.m_setContainer.visible)
            {
                this.m_TotleDetailsWrapper.m_btnOut.notifyClickButton(true);
            }
            // Type 1 skills use the level and rank buttons. Every other type gets only the
            // special-rank button. completeTweenerState(false) is called on each button shown.
            if (charSkillConfigData.getType() == 1)
            {
                this.m_TotleDetailsWrapper.m_btnLevel.show();
                this.m_TotleDetailsWrapper.m_btnRank.show();
                this.m_TotleDetailsWrapper.m_btnSpecialRank.hide();
                this.m_TotleDetailsWrapper.m_btnRank.GetComponent<UITweenerWrapper>().completeTweenerState(false);
                this.m_TotleDetailsWrapper.m_btnLevel.GetComponent<UITweenerWrapper>().completeTweenerState(false);
                return;
            }
            this.m_TotleDetailsWrapper.m_btnLevel.hide();
            this.m_TotleDetailsWrapper.m_btnRank.hide();
            this.m_TotleDetailsWrapper.m_btnSpecialRank.show();
            this.m_TotleDetailsWrapper.m_btnSpecialRank.GetComponent<UITweenerWrapper>().completeTweenerState(false);
            return;
        }
        else
        {
            if (this.m_curShowType == LEVEL_WRAPPER)
            {
                // In level-up mode only type 1 skills update the panel. Any other type keeps the
                // previous skill's level-up details.
                if (charSkillConfigData.getType() == 1)
                {
                    this.m_LevelUpWrapper.setDetails(slotId);
                }
            }
            else
            {
                if (this.m_curShowType == RANK_WRAPPER)
                {
                    // Rank-up help uses id 23 for type 2 skills and 22 otherwise.
                    if (charSkillConfigData.getType() == 2)
                    {
                        this.setHelp(23);
                    }
                    else
                    {
                        this.setHelp(22);
                    }
                    this.m_RankUpWrapper.setDetails(slotId, false, true);
                }
            }
        }
    }

    /// <summary>
    /// Guide notifications depend on the panel that is active when the queue ends. The param is the
    /// tag passed to playTweenerQueue: null for the level queue, or "judgeSys_rankup" plus a slot
    /// id for both rank queues.
    /// </summary>
    public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
    {
        if (this.m_curShowType == DETAILS)
        {
            GuideNotifications.notifyGuideStart("SKILL_DETAILS_UI_PREPARED_S", 1002);
        }
        else
        {
            if (this.m_curShowType == LEVEL_WRAPPER)
            {
                GuideNotifications.notifyGuideStart("SKILL_LV_UP_UI_PREPARED", new int[]
                {
                    1001,
                    1101,
                    1102
                });
            }
            else
            {
                if (this.m_curShowType == RANK_WRAPPER)
                {
                    GuideNotifications.notifyGuideStart("SKILL_RANK_UP_UI_PREPARED_S", 1002);
                }
            }
        }
        if (param == null)
        {
            return;
        }
        string paramText = (string)param;
        if (paramText.Contains("judgeSys_"))
        {
            int sysId = 0;
            if (paramText.Contains("judgeSys_rankup"))
            {
                sysId = (int)com.bridano.v2.enm.kSysID.enmSystemID_SkillRankUp;
                // The slot id is the suffix after the prefix; for example, "judgeSys_rankup13"
                // gives 13. Because both rank buttons use this prefix, the system checked depends
                // on the skill type (Aoyi for type 2), not on which button was pressed.
                string slotIdText = paramText.Substring("judgeSys_rankup".Length);
                int slotId = int.Parse(slotIdText);
				CharSkillConfigData charSkillConfigData = CDMC.instance.getData((int)ConfigDataType.CHAR_SKILL, slotId) as CharSkillConfigData;
                if (charSkillConfigData.getType() == 2)
                {
                    sysId = (int)com.bridano.v2.enm.kSysID.enmSystemID_Aoyi;
                }
                this.m_RankUpWrapper.setDetails(slotId, false, true);
            }
            // Without the rankup prefix sysId stays 0 and system 0 is checked.
            if (!AppCC.instance.myPlayerController.isSysOpen(sysId))
            {
                string openTip = ConfigDataManagerCenter.getOpenStrWithoutSystemName(sysId, true);
                // The prompt tag "backDetails" plus the system id comes back through
                // onPromptResponse.
                AppCC.instance.promptController.showPromptAssistBox(openTip, StringUtils.combine("backDetails", sysId), this, GameCommonRes.IconType.None, PromptDefine.AudioStyle.Item);
            }
        }
    }

    /// <summary>
    /// param must be a string, since it is cast directly. Only a SkillRankUp tag sends a simulated
    /// click on the rank-up close button, which returns to the details panel through
    /// onUIButtonWrapperClick.
    /// </summary>
    public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
    {
        string paramText = (string)param;
        if (paramText.Contains("backDetails"))
        {
            string sysIdText = paramText.Substring("backDetails".Length);
            int sysId = int.Parse(sysIdText);
            if (sysId == (int)com.bridano.v2.enm.kSysID.enmSystemID_SkillRankUp)
            {
                this.m_RankUpWrapper.m_btnClose.notifyClickButton(true);
            }
        }
    }

    /// <summary>
    /// Skill toggles are matched first by button key. The remaining buttons are matched by
    /// reference. In each branch the slot id is read from the clicked button's param, so that param
    /// must hold a slot id.
    /// </summary>
    public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
    {
        if (wrapper.buttonKey.Equals("skill"))
        {
            this.selectSkill(wrapper);
            return;
        }
        if (wrapper.Equals(this.m_TotleDetailsWrapper.m_btnRank))
        {
            if (!AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_SkillRankUp))
            {
                string openTip = ConfigDataManagerCenter.getOpenStrWithoutSystemName((int)com.bridano.v2.enm.kSysID.enmSystemID_SkillRankUp, true);
                AppCC.instance.promptController.showPromptGuideBox(openTip, true, PromptDefine.AudioStyle.Common);
                return;
            }
            // The view is passed as the queue listener, together with the slot tag, so that
            // completion runs the rank-up system check. The panel is filled with the last argument
            // false here; selectSkill passes true.
            this.m_curShowType = RANK_WRAPPER;
            int slotId = (int)wrapper.getParam();
            this.m_TotleDetailsWrapper.m_setContainer.hide();
            UITweenerWrapperManager.instance.playTweenerQueue("SkillPF", 4, null, false, this, StringUtils.combine("judgeSys_rankup", slotId), false, false);
            this.m_RankUpWrapper.setDetails(slotId, false, false);
            return;
        }
        else
        {
            if (wrapper.Equals(this.m_RankUpWrapper.m_btnClose))
            {
                // No listener is passed to either queue, so closing sends no guide notification.
                // Queue 7 is used for type 2 skills and queue 5 for the rest.
                this.m_curShowType = DETAILS;
                int slotId = (int)wrapper.getParam();
                this.m_TotleDetailsWrapper.setDetails(slotId);
                CharSkillConfigData charSkillConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CHAR_SKILL, slotId) as CharSkillConfigData;
                if (charSkillConfigData.getType() == 2)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("SkillPF", 7, null, false, null, null, false, false);
                    return;
                }
                UITweenerWrapperManager.instance.playTweenerQueue("SkillPF", 5, null, false, null, null, false, false);
                return;
            }
            else
            {
                if (wrapper.Equals(this.m_TotleDetailsWrapper.m_btnSpecialRank))
                {
                    if (!AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_Aoyi))
                    {
                        string openTip = ConfigDataManagerCenter.getOpenStrWithoutSystemName((int)com.bridano.v2.enm.kSysID.enmSystemID_Aoyi, true);
                        AppCC.instance.promptController.showPromptGuideBox(openTip, true, PromptDefine.AudioStyle.Common);
                        return;
                    }
                    this.m_curShowType = RANK_WRAPPER;
                    int slotId = (int)wrapper.getParam();
                    this.m_TotleDetailsWrapper.m_setContainer.hide();
                    UITweenerWrapperManager.instance.playTweenerQueue("SkillPF", 6, null, false, this, StringUtils.combine("judgeSys_rankup", slotId), false, false);
                    this.m_RankUpWrapper.setDetails(slotId, false, false);
                    return;
                }
                else
                {
                    if (wrapper.Equals(this.m_TotleDetailsWrapper.m_btnLevel))
                    {
                        // The queue gets this view as listener but no tag, so completion only
                        // sends the level-up guide notification.
                        this.m_curShowType = LEVEL_WRAPPER;
                        int slotId = (int)wrapper.getParam();
                        this.m_LevelUpWrapper.setDetails(slotId);
                        this.m_TotleDetailsWrapper.m_setContainer.hide();
                        UITweenerWrapperManager.instance.playTweenerQueue("SkillPF", 2, null, false, this, null, false, false);
                        return;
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
}
}

/*
 * Runs a weapon gamble window: it shows tiered gamble buttons with their costs, sends each draw
 * out as a notification, and animates the awards that come back. Clicks arrive through
 * onUIButtonWrapperClick. Ordinary tiers send "WEAPON_GAMEBLE_DO" at once, while tier 5 first runs
 * a scene trigger with the mediator's global events turned off and sends its notification from the
 * trigger's completion callback. showAward places each drop either into a rotating ring of award
 * slots or, for tier 5, into a single best-award hook with a bottom prompt. When that prompt is
 * answered, the hook is hidden and the scene's back trigger runs. The direct-draw button goes
 * through a cost prompt whose string tag carries the tier back into onPromptResponse.
 */
namespace CyviDor
{
    using com.bridano.v2.character;
    using com.bridano.v2.enm;
    using com.bridano.v2.item;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The view is its own listener for button clicks, hook clicks and prompt responses. m_mediator
    /// must be set before a tier-5 gamble, a best-award prompt response or opening the history
    /// panel, because those paths read its scene triggers or award list.
    /// </summary>
    internal class WeaponGambleView : UIWindowWrapper, IPromptEventListener, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        private bool m_bFirstFetch = true;
        /// <summary>
        /// Index in m_awardList of the slot that the next non-best drop fills; showAward wraps it
        /// back to 0 after the last slot.
        /// </summary>
        private int m_curAwardIndex;
        private int m_curClickIndex;
        private bool m_bInBestCarme;
        public List<ButtonHookWrapper> m_awardList;
        public List<UIWrapper> m_awardConatainerList;
        /// <summary>
        /// One instance is reused for every best-award prompt; showAward overwrites its key and
        /// value with the drop's first award before passing it to the prompt.
        /// </summary>
        private KeyValueVO lvMaxVO = new KeyValueVO(0, 0);
        public UIWrapper m_bestAwardContainer;
        public ButtonHookWrapper m_bestAward;
        public UIWrapper m_AwardHistoryContainer;
        public UIImageButtonWrapper m_btnOut;
        public UIImageButtonWrapper m_btnIn;
        public UIScrollLabelWrapper m_LabelAwardContent;
        public TextFieldWrapper m_attr13Txt;
        public UIImageButtonWrapper m_btnBuyAttr13;
        public UIImageButtonWrapper m_btnClose;
        public UIWrapper m_callContainer;
        public UIImageButtonWrapper m_btnWeapon;
        /// <summary>
        /// The button list and the need-text list are read with the same index, so the need-text
        /// list needs at least as many entries as the button list; the icon list may be shorter,
        /// and updateBtnVisibleState checks its count.
        /// </summary>
        public List<UIImageButtonWrapper> m_gambleBtnList;
        public List<TextFieldWrapper> m_gambleNeedTxtList;
        public List<UISpriteWrapper> m_gambleIconSpList;
        public UIImageButtonWrapper m_btnDirect4;
        public TextFieldWrapper m_itemNameTxt;
        [HideInInspector]
        public WeaponGambleMediator m_mediator;
        private const int START_AWARD_INDEX = 2;
        private const int START_SHOW_INDEX = 15;

        /// <summary>
        /// Euler angles for award icons. Weapon icons use ROTATE_1, ROTATE_2 or ROTATE_3 for
        /// careers 1, 2 and 3 and ROTATE_DEFAULT for any other career; non-weapon items use
        /// ROTATE_NONE.
        /// </summary>
        public Vector3 ROTATE_NONE = new Vector3(0f, 0f, 0f);
        public Vector3 ROTATE_DEFAULT = new Vector3(0f, 0f, 20f);
        public Vector3 ROTATE_1 = new Vector3(0f, 0f, -25f);
        public Vector3 ROTATE_2 = new Vector3(0f, 0f, 25f);
        public Vector3 ROTATE_3 = new Vector3(0f, 0f, 25f);

        /// <summary>
        /// Runs the base disposal first, then releases the listed wrappers and wrapper lists
        /// through UIWrapperHelper. Each reference is nulled afterwards so the view keeps no handle
        /// to a released wrapper.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_LabelAwardContent, false, destroy, true);
            this.m_LabelAwardContent = null;
            UIWrapperHelper.instance.dispose(this.m_btnIn, false, destroy, true);
            this.m_btnIn = null;
            UIWrapperHelper.instance.dispose(this.m_btnOut, false, destroy, true);
            this.m_btnOut = null;
            UIWrapperHelper.instance.dispose(this.m_AwardHistoryContainer, false, destroy, true);
            this.m_AwardHistoryContainer = null;
            UIWrapperHelper.instance.dispose(this.m_btnWeapon, false, destroy, true);
            this.m_btnWeapon = null;
            UIWrapperHelper.instance.dispose(this.m_attr13Txt, false, destroy, true);
            this.m_attr13Txt = null;
            UIWrapperHelper.instance.dispose(this.m_btnBuyAttr13, false, destroy, true);
            this.m_btnBuyAttr13 = null;
            UIWrapperHelper.instance.dispose(this.m_awardList, false, destroy, true);
            this.m_awardList = null;
            UIWrapperHelper.instance.dispose(this.m_awardConatainerList, false, destroy, true);
            this.m_awardConatainerList = null;
            UIWrapperHelper.instance.dispose(this.m_gambleNeedTxtList, false, destroy, true);
            this.m_gambleNeedTxtList = null;
            UIWrapperHelper.instance.dispose(this.m_gambleIconSpList, false, destroy, true);
            this.m_gambleIconSpList = null;
            UIWrapperHelper.instance.dispose(this.m_gambleBtnList, false, destroy, true);
            this.m_gambleBtnList = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_callContainer, false, destroy, true);
            this.m_callContainer = null;
            UIWrapperHelper.instance.dispose(this.m_bestAwardContainer, false, destroy, true);
            this.m_bestAwardContainer = null;
            UIWrapperHelper.instance.dispose(this.m_bestAward, false, destroy, true);
            this.m_bestAward = null;
        }

        /// <summary>
        /// Registers this view as listener on each gamble button and tags it with the shared
        /// "gamble" key, which is how the click handler tells gamble buttons apart from the other
        /// buttons.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            for (int i = 0; i < this.m_gambleBtnList.Count; i++)
            {
                UIImageButtonWrapper wrapper = this.m_gambleBtnList[i];
                TextFieldWrapper needTxt = this.m_gambleNeedTxtList[i];
                wrapper.addListener(this);
                wrapper.buttonKey = "gamble";
                needTxt.m_label.initOrigianColor();
                // A button's tier comes from its object name after the "btn" prefix, so "btn3"
                // gives tier 3; a name without a numeric suffix makes int.Parse throw. The tier is
                // stored as the button param and read back by updateBtnCanDoState and the click
                // handler.
                string tierText = wrapper.name.Substring("btn".Length);
                int tier = int.Parse(tierText);
                wrapper.setParam(tier);
                // Only the first entry of the tier's consume list is shown as the cost; if no
                // config entry is found, the label keeps its current text.
                WeaponGambelConfigData data = ConfigDataManagerCenter.getInstance().getData(0xa5, tier) as WeaponGambelConfigData;
                if (data != null)
                {
                    KeyValueVO lvVO = ConsumeUtility.getComsumeListFirstVO(data.getConsume().m_key, data.getConsume().m_value);
                    needTxt.m_label.text = lvVO.m_value.ToString();
                }
            }
            // The direct-draw button is fixed to tier 4 and shows the first entry of that tier's
            // direct consume, not its normal consume.
            this.m_btnDirect4.addListener(this);
            this.m_btnDirect4.setParam(4);
            WeaponGambelConfigData directConfig = ConfigDataManagerCenter.getInstance().getData(0xa5, 4) as WeaponGambelConfigData;
            KeyValueVO directVO = ConsumeUtility.getComsumeListFirstVO(directConfig.getDirectConsume().m_key, directConfig.getDirectConsume().m_value);
            this.m_btnDirect4.m_userLabel.text = directVO.m_value.ToString();
            this.m_btnDirect4.m_userLabel.initOrigianColor();
            this.m_btnIn.addListener(this);
            this.m_btnOut.addListener(this);
            this.m_btnBuyAttr13.addListener(this);
            this.m_btnWeapon.addListener(this);
        }

        /// <summary>
        /// Shows the player's enmValueType_Aoyi attribute count, then rechecks whether each gamble
        /// button's cost can be met.
        /// </summary>
        public void updateMyAttr()
        {
            int numAttriBy = AppCC.instance.myPlayerController.getRoleData().getNumAttriBy(kValueType.enmValueType_Aoyi);
            this.m_attr13Txt.m_label.text = numAttriBy.ToString();
            this.updateBtnCanDoState();
        }

        /// <summary>
        /// Returns the window to its opening state. Gamble buttons are hidden, award slots and the
        /// best award are cleared, the next drop goes to slot 0, and the history panel is collapsed
        /// with only the expand button visible.
        /// </summary>
        public void reset()
        {
            this.m_bInBestCarme = false;
            this.m_bFirstFetch = true;
            foreach (UIImageButtonWrapper wrapper in this.m_gambleBtnList)
            {
                wrapper.hide();
            }
            foreach (UIWrapper awardContainer in this.m_awardConatainerList)
            {
                awardContainer.hide();
            }
            this.resetAward();
            this.m_curClickIndex = 0;
            this.m_btnOut.show();
            this.m_btnIn.hide();
            this.m_AwardHistoryContainer.hide();
        }

        /// <summary>
        /// Hides the shown awards, the name label and the best award, and restarts the slot ring at
        /// 0; the history panel and buttons stay as they are.
        /// </summary>
        private void resetAward()
        {
            foreach (UIWrapper wrapper in this.m_awardConatainerList)
            {
                wrapper.hide();
            }
            this.m_itemNameTxt.hide();
            this.m_bestAwardContainer.hide();
            this.m_curAwardIndex = 0;
        }

        /// <summary>
        /// Enables a button only when its tier's consume is satisfied; otherwise it disables the
        /// button and flashes the cost text as an error. A button that was unaffordable becomes
        /// enabled on a later call once the cost is met, and its label gets its original color
        /// back.
        /// </summary>
        private void updateBtnCanDoState()
        {
            for (int i = 0; i < this.m_gambleBtnList.Count; i++)
            {
                UIImageButtonWrapper wrapper = this.m_gambleBtnList[i];
                TextFieldWrapper needTxt = this.m_gambleNeedTxtList[i];
                int tier = (int)wrapper.getParam();
                WeaponGambelConfigData data = ConfigDataManagerCenter.getInstance().getData(0xa5, tier) as WeaponGambelConfigData;
                KeyValueVO consume = data.getConsume();
                if (ConsumeUtility.isConsumeSatisfy(consume.m_key, consume.m_value))
                {
                    wrapper.isEnabled = true;
                    needTxt.m_label.setOrignalColor();
                }
                else
                {
                    wrapper.isEnabled = false;
                    needTxt.m_label.startErrorFlash();
                }
            }
        }

        /// <summary>
        /// Refreshes button affordability by calling updateBtnCanDoState, which itself walks the
        /// whole button list each time.
        /// </summary>
        public void updateBtnVisibleState(List<int> newLightList)
        {
            for (int i = 0; i < this.m_gambleBtnList.Count; i++)
            {
                UIImageButtonWrapper wrapper = this.m_gambleBtnList[i];
                UISpriteWrapper iconSP = null;
                if (i < this.m_gambleIconSpList.Count)
                {
                    iconSP = this.m_gambleIconSpList[i];
                }
                int tier = (int)wrapper.getParam();
                this.updateBtnCanDoState();
            }
            int directTier = (int)this.m_btnDirect4.getParam();
        }

        /// <summary>
        /// Has the scene-trigger callback signature and starts the best-award return chain:
        /// onBestMoveOut, then onBestOver, then onBestMoveIn.
        /// </summary>
        protected void onLevelMaxOnComplete(SceneTriggerPoint point, object param)
        {
            this.onBestMoveOut();
        }

        /// <summary>
        /// Sets the best-camera flag, then calls onBestOver directly with null arguments, so the
        /// whole chain finishes within this call.
        /// </summary>
        public void onBestMoveOut()
        {
            this.m_bInBestCarme = true;
            this.onBestOver(null, null);
        }

        protected void onBestOver(SceneTriggerPoint point, object param)
        {
            this.onBestMoveIn();
        }

        /// <summary>
        /// Rechecks costs before showing again the fifth gamble button (index 4), which a tier-5
        /// click hid; the button list needs at least five entries.
        /// </summary>
        public void onBestMoveIn()
        {
            this.updateBtnCanDoState();
            this.m_gambleBtnList[4].show();
        }

        /// <summary>
        /// Hides the item name once no award container is visible, so the name does not stay on
        /// screen after its award is gone.
        /// </summary>
        public void onItemShowOver()
        {
            bool show = false;
            foreach(UIWrapper wrapper in this.m_awardConatainerList)
            {
                if(wrapper.visible)
                {
                    show = true;
                    break;
                }
            }
            if(!show)
            {
                m_itemNameTxt.hide();
            }
        }


        /// <summary>
        /// Rebuilds the history text from empty each time; a null list leaves it empty. Each line
        /// is built from the entry's 1-based order in parentheses and its text. An entry with value
        /// 1 shows only the item name, and any other value uses the key/value string, so a third
        /// entry with value 1 shows "(3)" and the name.
        /// </summary>
        public void updateShowAwardHistory(List<AttrKeyValue> awardDataList)
        {
            m_LabelAwardContent.clearScrollText();
            if(null == awardDataList)
            {
                return;
            }
            for(int i=0; i<awardDataList.Count; ++i)
            {
                int order = i + 1;
                AttrKeyValue vundefined = awardDataList[i];
                string awardText = ConfigDataManagerCenter.getKeyValueStr(vundefined.key, vundefined.value, true);
                if (vundefined.value == 1)
                {
                    awardText = ConfigDataManagerCenter.getKeyHtmName(vundefined.key);
                }
                string line = StringUtils.combine("(", order, ")", awardText).ToString();
                m_LabelAwardContent.appendScrollText(line, true);
            }
        }

        /// <summary>
        /// Only the first award in the message is shown, so msg.awards must hold at least one
        /// entry. A param of 5 goes to the best-award hook; any other param goes to the next slot
        /// in the ring.
        /// </summary>
        public void showAward(MessageAwardDropNoti msg)
        {
            RoleData data = AppCC.instance.myPlayerController.getRoleData();
            int career = data.getCareer();
            if (msg.param == 5)
            {
                if (ConfigDataManagerCenter.isWeaponItemRange(msg.awards[0].key))
                {
                    // Weapon icons come from the career weapon atlas at 0.6 scale with a
                    // per-career rotation; other items use the item atlas at 1.2 scale with no
                    // rotation. The slot branch below applies the same rule.
                    this.m_bestAward.setHookData("Icon/weapon/WeaponIconCareer", msg.awards[0].key.ToString(), 1);

                    this.m_bestAward.m_dragHookWrapper.scaleX = 0.6f;
                    this.m_bestAward.m_dragHookWrapper.scaleY = 0.6f;
                    this.m_bestAward.m_dragHookWrapper.scaleZ = 0.6f;

                    if (career == 1)
                    {
                        this.m_bestAward.m_dragHookWrapper.transform.eulerAngles = ROTATE_1;
                    }
                    else if (career == 2)
                    {
                        this.m_bestAward.m_dragHookWrapper.transform.eulerAngles = ROTATE_2;
                    }
                    else if (career == 3)
                    {
                        this.m_bestAward.m_dragHookWrapper.transform.eulerAngles = ROTATE_3;
                    }
                    else
                    {
                        this.m_bestAward.m_dragHookWrapper.transform.eulerAngles = ROTATE_DEFAULT;
                    }
                }
                else
                {
                    this.m_bestAward.setHookData(ResourcePath.ITEM_ICON_ATLAS, msg.awards[0].key.ToString(), 1);

                    this.m_bestAward.m_dragHookWrapper.scaleX = 1.2f;
                    this.m_bestAward.m_dragHookWrapper.scaleY = 1.2f;
                    this.m_bestAward.m_dragHookWrapper.scaleZ = 1.2f;
                    this.m_bestAward.m_dragHookWrapper.transform.eulerAngles = ROTATE_NONE;
                }

                // Tween queue 12 keeps playing until onPromptResponse stops it when the best-award
                // prompt is answered.
                UITweenerWrapperManager.instance.playTweenerQueue("WeaponGamblePF", 12, null, false, null, null, true, false);
                lvMaxVO.m_key = msg.awards[0].key;
                lvMaxVO.m_value = msg.awards[0].value;
                // m_bestAward and this view are passed to the prompt, which lets onPromptResponse
                // recognise this prompt's response by comparing its param with m_bestAward.
                ApplicationControllerCenter.getInstance().promptApplicationController().showBottomPromptItemBox(lvMaxVO, this.m_bestAward, this, false, PromptDefine.AudioStyle.Item);
                this.m_itemNameTxt.hide();
            }
            else
            {
                // The slot is picked by m_curAwardIndex, which wraps within the list count, so the
                // index is always in range as long as the list is not empty.
                ButtonHookWrapper buttonWrapper = this.m_awardList[this.m_curAwardIndex];
                if (ConfigDataManagerCenter.isWeaponItemRange(msg.awards[0].key))
                {
                    buttonWrapper.setHookData("Icon/weapon/WeaponIconCareer", msg.awards[0].key.ToString(), 1);

                    buttonWrapper.m_dragHookWrapper.scaleX = 0.6f;
                    buttonWrapper.m_dragHookWrapper.scaleY = 0.6f;
                    buttonWrapper.m_dragHookWrapper.scaleZ = 0.6f;
                    if (career == 1)
                    {
                        buttonWrapper.m_dragHookWrapper.transform.eulerAngles = ROTATE_1;
                    }
                    else if (career == 2)
                    {
                        buttonWrapper.m_dragHookWrapper.transform.eulerAngles = ROTATE_2;
                    }
                    else if (career == 3)
                    {
                        buttonWrapper.m_dragHookWrapper.transform.eulerAngles = ROTATE_3;
                    }
                    else
                    {
                        buttonWrapper.m_dragHookWrapper.transform.eulerAngles = ROTATE_DEFAULT;
                    }
                }
                else
                {
                    buttonWrapper.setHookData(ResourcePath.ITEM_ICON_ATLAS, msg.awards[0].key.ToString(), 1);

                    buttonWrapper.m_dragHookWrapper.scaleX = 1.2f;
                    buttonWrapper.m_dragHookWrapper.scaleY = 1.2f;
                    buttonWrapper.m_dragHookWrapper.scaleZ = 1.2f;
                    buttonWrapper.m_dragHookWrapper.transform.eulerAngles = ROTATE_NONE;
                }
                // Restarts the slot's position tween from the beginning, so a reused slot animates
                // again. A slot without a user wrapper is skipped, and the error is logged only
                // when DebugInfo.DEBUG is set.
                if (null != buttonWrapper.m_userWrapper)
                {
                    TweenPosition position = buttonWrapper.m_userWrapper.gameObject.GetComponent<TweenPosition>();
                    if (null != position)
                    {
                        position.ResetToBeginning();
                        position.PlayForward();
                    }
                }
                else
                {
                    if (DebugInfo.DEBUG)
                    {
                        UnityEngine.Debug.LogError("miss curWrapper.m_userWrapper at WeaponGambleView's get: " + m_curAwardIndex);
                    }
                }
                // Each slot has its own tween queue, offset by 2 from its index: slot 0 plays
                // queue 2 and slot 3 plays queue 5.
                int tweenId = m_curAwardIndex + 2;
                UITweenerWrapperManager.instance.playTweenerQueue("WeaponGamblePF", tweenId, null, false, null, null, true, false);
                this.m_itemNameTxt.m_label.text = ConfigDataManagerCenter.getKeyHtmName(msg.awards[0].key);
                this.m_itemNameTxt.show();
            }
            // Queue 22 plays for both best and slot awards, and both counters advance after every
            // drop.
            UITweenerWrapperManager.instance.playTweenerQueue("WeaponGamblePF", 22, null, false, null, null, true, false);
            this.m_curClickIndex++;
            this.m_curAwardIndex++;
            // With 4 slots, filling slot 3 sends the index back to 0, so the fifth drop reuses the
            // first slot.
            if (this.m_curAwardIndex >= this.m_awardList.Count)
            {
                this.m_curAwardIndex = 0;
            }
        }

        /// <summary>
        /// Completion callback of the tier-5 trigger. It turns the mediator's global events back on
        /// after the click turned them off, then sends the tier-5 draw, so no other input reaches
        /// the mediator while the scene plays.
        /// </summary>
        protected void onLevelMapExecuteComplete(SceneTriggerPoint point, object param)
        {
            UIRootWrapper.instance.enableGlobalEvent("WEAPON_GAMBLE_MEDIATOR");
            ApplicationFacade.getInstance().SendNotification("WEAPON_GAMEBLE_DO", 5);
        }

        /// <summary>
        /// Gamble buttons are matched by their shared buttonKey and told apart by their param;
        /// every other button is matched by reference.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("gamble"))
            {
                int param = (int)wrapper.getParam();
                // Tier 5 hides its button (index 4), turns off the mediator's global events and
                // starts trigger 9. The draw itself is sent later from onLevelMapExecuteComplete.
                if (param == 5)
                {
                    this.m_gambleBtnList[4].hide();
                    UIRootWrapper.instance.disableGlobalEvent("WEAPON_GAMBLE_MEDIATOR");
                    TriggerManager.instance.startTrigger(9, this.m_mediator.m_scene.harpLevelMaxExecuteTrigger, new UIStatic.UIDelegate<SceneTriggerPoint, object>(this.onLevelMapExecuteComplete), null, false, false, false);
                }
                else
                {
                    ApplicationFacade.getInstance().SendNotification("WEAPON_GAMEBLE_DO", param);
                }
            }
            else if (wrapper.Equals(this.m_btnBuyAttr13))
            {
                ApplicationFacade.getInstance().SendNotification("TRY_BUY_AOYI");
            }
            else if (wrapper.Equals(this.m_btnWeapon))
            {
                GameFunction.showMediator("WEAPON_MEDIATOR");
            }
            else if (wrapper.Equals(this.m_btnDirect4))
            {
                // If the direct consume for tier 4 cannot be met, a guide box is shown. Otherwise
                // a cost box opens, tagged "draw" plus the tier (for example "draw4"); the draw is
                // sent only when onPromptResponse gets Ok for that tag.
                int tier = (int)wrapper.getParam();
                WeaponGambelConfigData data = ConfigDataManagerCenter.getInstance().getData(0xa5, tier) as WeaponGambelConfigData;
                if (!ConsumeUtility.isConsumeSatisfy(data.getDirectConsume().m_key, data.getDirectConsume().m_value))
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(243), true, PromptDefine.AudioStyle.Common);
                }
                else
                {
                    KeyValueVO consumeVO = ConsumeUtility.getComsumeListFirstVO(data.getDirectConsume().m_key, data.getDirectConsume().m_value);
                    string messageTxt = LanguageConfig.instance.getCommonString(0x233);
                    AppCC.instance.promptController.showPromptCostBox(messageTxt, consumeVO, "draw" + tier, this, PromptDefine.AudioStyle.Confirm);
                }
            }
            else if (wrapper.Equals(this.m_btnOut))
            {
                // The history is reloaded from the mediator each time the panel is expanded, and
                // the expand and collapse buttons swap visibility.
                this.updateShowAwardHistory(this.m_mediator.getAwardDataList());
                this.m_AwardHistoryContainer.show();
                this.m_btnOut.hide();
                this.m_btnIn.show();
            }
            else if (wrapper.Equals(this.m_btnIn))
            {
                this.m_AwardHistoryContainer.hide();
                this.m_btnOut.show();
                this.m_btnIn.hide();
            }
        }

        /// <summary>
        /// A click on the best-award hook hides its container and the name label; clicks on other
        /// hooks do nothing.
        /// </summary>
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.Equals(m_bestAward))
            {
                this.m_bestAwardContainer.hide();
                this.m_itemNameTxt.hide();
            }
        }

        /// <summary>
        /// A param equal to m_bestAward comes from showAward's bottom prompt: queue 12 is stopped,
        /// the hook is hidden and the back trigger runs. Any other param is cast to string, so a
        /// non-string param throws. Only Ok on a tag that contains "draw" sends the direct draw,
        /// with the tier parsed from the text after its first four characters, so "draw4" gives 4.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (m_bestAward.Equals(param))
            {
                UITweenerWrapperManager.instance.stopTweenerQueue("WeaponGamblePF", 12);
                this.m_bestAward.hide();

                TriggerManager.instance.startTrigger(9, this.m_mediator.m_scene.harpBackTrigger, null, null, false, false, false);
            }
            else
            {
                string labelTile = (string)param;
                if ((buttonStyle == PromptDefine.ButtonStyle.Ok) && labelTile.Contains("draw"))
                {
                    string tierText = labelTile.Substring("draw".Length);
                    int tier = int.Parse(tierText);
                    ApplicationFacade.getInstance().SendNotification("WEAPON_GAMEBLE_DIRECT_DO", tier);
                }
            }
        }

        /// <summary>
        /// Double-click and press are part of the listener interface and do nothing here.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }
}

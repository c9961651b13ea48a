/*
 * Runs the elite copy selection screen. It shows a row of boss heads and keeps m_fightCopyList,
 * the copy IDs to fight in one run, and it turns button clicks into facade notifications to buy
 * attempts, reset, add a boss or enter the copy. setSceneScript must be called before the layout
 * and fight methods run, because they ask the EliteScene for monster positions, sizes and IDs.
 * setBossList gives configs to the heads, and setLimitInfo refreshes counters and costs from the
 * player's day limits. updateDetails, addBossItem and removeBossItem animate heads in or out
 * through the "ElitePF" tweener queue, then setBtnState refreshes the VS panel, title and extra
 * award icons.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class EilteView : UIWrapper, IPromptEventListener, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Public so other code can read or change it. The list object is created in onInitWrapper,
        /// so it is null before init.
        /// </summary>
        [HideInInspector]
        public List<int> m_fightCopyList;
        /// <summary>
        /// Refreshed from the copy controller in setBossList and updateDetails. While it is false,
        /// the reset button only shows a guide prompt.
        /// </summary>
        private bool m_hasFinishCopy;
        /// <summary>
        /// Tweener queue index of head 0's show animation; head i uses 2 + i. These indexes stay
        /// below the hide range that starts at 6 only while m_HeadList has at most four entries.
        /// </summary>
        public const int TweenInStartIndex = 2;
        /// <summary>
        /// Head i's hide animation is queue index 6 + i, so four heads use 6 to 9, just below the
        /// panel queues 10 to 13 used in setBtnState.
        /// </summary>
        public const int TweenOutStartIndex = 6;
        public UIImageButtonWrapper m_btnBuy;
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnFight;
        public UIImageButtonWrapper m_btnReset;
        public TextFieldWrapper m_leftcountTxt;
        /// <summary>
        /// Floor copy ID that is looked up as EliteFloorConfigData in setBtnState and sent with
        /// TRY_ENTER_REAL_ELITE_COPY. reset sets it to 0.
        /// </summary>
        public int m_realEnterCopyID;
        private EliteScene m_sceneScript;
        /// <summary>
        /// Head index i is also the offset into the tweener queues and the index passed to the
        /// scene's getMonsterPosition and getMonsterSize.
        /// </summary>
        public List<EliteBossItemWrapper> m_HeadList;
        /// <summary>
        /// Icon slots for extra award drops. Drops past the last slot are not shown.
        /// </summary>
        public List<ButtonHookWrapper> m_extraList;

        /// <summary>
        /// Plays the show tween only for the first head whose config ID equals copyID, and only if
        /// that head is hidden. Heads without a config are skipped. setBtnState runs even when no
        /// head matches, and it reads m_fightCopyList as it stands, so any list change must come
        /// before this call.
        /// </summary>
        public void addBossItem(int copyID)
        {
            for (int i = 0; i < this.m_HeadList.Count; i++)
            {
                EliteBossItemWrapper wrapper = this.m_HeadList[i];
                if (wrapper.m_config == null)
                {
                    continue;
                }
                if (wrapper.m_config.getID() == copyID)
                {
                    if (!wrapper.visible)
                    {
                        // For example, a match at index 1 plays queue 3.
                        UITweenerWrapperManager.instance.playTweenerQueue("ElitePF", 2 + i, null, false, null, null, false, false);
                    }
                    break;
                }
            }
            this.setBtnState();
        }

        /// <summary>
        /// The base disposal runs first. Each child wrapper is then released through
        /// UIWrapperHelper and its reference dropped.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_extraContainer, false, destroy, true);
            this.m_extraContainer = null;
            UIWrapperHelper.instance.dispose(this.m_extraTxt, false, destroy, true);
            this.m_extraTxt = null;
            UIWrapperHelper.instance.dispose(this.m_extraList, false, destroy, true);
            this.m_extraList = null;
            UIWrapperHelper.instance.dispose(this.m_HeadList, false, destroy, true);
            this.m_HeadList = null;
            UIWrapperHelper.instance.dispose(this.m_btnFight, false, destroy, true);
            this.m_btnFight = null;
            UIWrapperHelper.instance.dispose(this.m_VSContainer, false, destroy, true);
            this.m_VSContainer = null;
            UIWrapperHelper.instance.dispose(this.m_vsCountSP, false, destroy, true);
            this.m_vsCountSP = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_btnBuy, false, destroy, true);
            this.m_btnBuy = null;
            UIWrapperHelper.instance.dispose(this.m_btnReset, false, destroy, true);
            this.m_btnReset = null;
            this.m_sceneScript = null;
        }

        /// <summary>
        /// Registers this view for clicks on buy, reset and fight. It also creates m_fightCopyList,
        /// which addBossItem, removeBossItem, reset and setBtnState all use.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_btnBuy.addListener(this);
            this.m_btnReset.addListener(this);
            this.m_btnFight.addListener(this);
            this.m_fightCopyList = new List<int>();
        }

        /// <summary>
        /// Handles the cost box opened in onUIButtonWrapperClick, and any style other than Ok does
        /// nothing. param is the "reset" or "buy" tag passed to showPromptCostBox. If one unit of
        /// the button's consume can't be paid, ASK_UP_VIP is sent with a prompt text; otherwise the
        /// reset or buy request is sent.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                if (((string) param).Equals("reset"))
                {
                    // The cast needs an int param on the button, which setLimitInfo sets from the
                    // reset cost config.
                    int consumeId = (int) this.m_btnReset.getParam();
                    if (!ConsumeUtility.isConsumeSatisfy(consumeId, 1))
                    {
                        string content = LanguageConfig.instance.getCommonString(0x73d, new object[0]);
                        ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP", content);
                    }
                    else
                    {
                        ApplicationFacade.getInstance().SendNotification("RESET_ELITE_DO");
                    }
                }
                else if (((string) param).Equals("buy"))
                {
                    // The buy cost ID is set on the button by setLimitInfo, from the config for
                    // the next purchase.
                    int consumeId = (int) this.m_btnBuy.getParam();
                    if (!ConsumeUtility.isConsumeSatisfy(consumeId, 1))
                    {
                        string content = LanguageConfig.instance.getCommonString(0x73d, new object[0]);
                        ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP", content);
                    }
                    else
                    {
                        ApplicationFacade.getInstance().SendNotification("BUY_ELITE_COPY_DO");
                    }
                }
            }
        }

        /// <summary>
        /// Tells the buttons apart by comparing against the fields. Any other button whose
        /// buttonKey is "add" is taken as a boss head's add button.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnBuy))
            {
                LimitInfo buyLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyEliteCopyCount);
                // Exactly zero purchases left shows a guide box; otherwise the cost box for one
                // unit of the button's consume opens.
                int buyLeft = buyLimit.totleCount - buyLimit.doneCount;
                if (buyLeft == 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x2a2, new object[0]), true, PromptDefine.AudioStyle.Common);
                }
                else
                {
                    int param = (int) wrapper.getParam();
                    KeyValueVO firstVO = ConsumeUtility.getComsumeListFirstVO(param, 1);
                    string title = LanguageConfig.instance.getCommonString(0x203, new object[0]);
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostBox(title, firstVO, "buy", this, PromptDefine.AudioStyle.Confirm);
                }
            }
            else if (wrapper.Equals(this.m_btnFight))
            {
                LimitInfo fightLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_EliteCopyCount);
                LimitInfo buyLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyEliteCopyCount);
                // Bought attempts add to the daily allowance. For example, an allowance of 3 with
                // 2 bought and 4 done leaves 1.
                int fightLeft = (buyLimit.doneCount + fightLimit.totleCount) - fightLimit.doneCount;
                // Every selected copy costs one attempt. With 1 attempt left and 2 copies
                // selected, the guide prompt shows the selected count and nothing is entered.
                if (fightLeft < this.m_fightCopyList.Count)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x287, new object[] { this.m_fightCopyList.Count }), true, PromptDefine.AudioStyle.Common);
                }
                else
                {
                    // The selection is saved before any notification, then each copy's monster is
                    // registered as a kill target, and only then is entry to the real copy
                    // requested.
                    AppCC.instance.copyController.saveEliteEnterCopyList(this.m_realEnterCopyID, this.m_fightCopyList);
                    int monsterId = 0;
                    int copyCount = this.m_fightCopyList.Count;
                    for (int i = 0; i < copyCount; i++)
                    {
                        monsterId = this.m_sceneScript.getCopyMonster(this.m_fightCopyList[i]);
                        // A monster ID of 0 from the scene means no target is sent for that copy.
                        if (monsterId != 0)
                        {
                            ApplicationFacade.getInstance().SendNotification("ADD_DYNAMIC_KILL_TARGET", monsterId);
                        }
                    }
                    ApplicationFacade.getInstance().SendNotification("TRY_ENTER_REAL_ELITE_COPY", this.m_realEnterCopyID);
                }
            }
            else if (wrapper.Equals(this.m_btnReset))
            {
                // Reset is offered only after an elite copy has been fought (m_hasFinishCopy) and
                // while at least one attempt remains.
                if (!this.m_hasFinishCopy)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x201, new object[0]), true, PromptDefine.AudioStyle.Common);
                }
                else
                {
                    LimitInfo fightLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_EliteCopyCount);
                    LimitInfo buyLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyEliteCopyCount);
                    int fightLeft = (buyLimit.doneCount + fightLimit.totleCount) - fightLimit.doneCount;
                    if (fightLeft <= 0)
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x1e0, new object[0]), true, PromptDefine.AudioStyle.Common);
                    }
                    else
                    {
                        // Day limit 40 tracks resets. resetLeft and resetLeftText are computed, but the box that
                        // is shown uses only the title and the cost.
                        LimitInfo resetLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_ResetEliteCopyCount);
                        int resetLeft = resetLimit.totleCount - resetLimit.doneCount;
                        // The consume ID set on the reset button by setLimitInfo. The "reset" tag
                        // brings the Ok answer back to onPromptResponse.
                        int consumeId = (int) wrapper.getParam();
                        KeyValueVO firstVO = ConsumeUtility.getComsumeListFirstVO(consumeId, 1);
                        string title = LanguageConfig.instance.getCommonString(0x202, new object[0]);
                        string resetLeftText = LanguageConfig.instance.getCommonString(0x12b, new object[] { resetLeft });
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostBox(title, firstVO, "reset", this, PromptDefine.AudioStyle.Confirm);
                    }
                }
            }
            else if (wrapper.buttonKey.Equals("add"))
            {
                // The param of an "add" button must be a CopyBagConfigData, and its first copy ID
                // is sent with ADD_ELITE_BOSS.
                CopyBagConfigData param = (CopyBagConfigData) wrapper.getParam();
                ApplicationFacade.getInstance().SendNotification("ADD_ELITE_BOSS", param.getFirstCopyID());
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Mirrors addBossItem: it plays the hide tween (queue 6 + i) for the first head with a
        /// matching config ID, only if that head is visible, then refreshes the panels.
        /// </summary>
        public void removeBossItem(int copyID)
        {
            for (int i = 0; i < this.m_HeadList.Count; i++)
            {
                EliteBossItemWrapper wrapper = this.m_HeadList[i];
                if (wrapper.m_config == null)
                {
                    continue;
                }
                if (wrapper.m_config.getID() == copyID)
                {
                    if (wrapper.visible)
                    {
                        UITweenerWrapperManager.instance.playTweenerQueue("ElitePF", 6 + i, null, false, null, null, false, false);
                    }
                    break;
                }
            }
            this.setBtnState();
        }

        /// <summary>
        /// Hides every head, the buy, reset and fight buttons, and both panels without tweening. It
        /// also empties the fight list and sets the entered copy ID to 0.
        /// </summary>
        public void reset()
        {
            int count = this.m_HeadList.Count;
            for (int i = 0; i < count; i++)
            {
                this.m_HeadList[i].hide();
            }
            this.m_btnBuy.hide();
            this.m_btnReset.hide();
            this.m_btnFight.hide();
            this.m_VSContainer.hide();
            this.m_fightCopyList.Clear();
            this.m_realEnterCopyID = 0;
            this.m_extraContainer.hide();
        }

        /// <summary>
        /// Hides every head and gives head i configList[i] plus the scene's position and size for
        /// index i. It also refreshes m_hasFinishCopy, so the reset button works from the state at
        /// setup time.
        /// </summary>
        public void setBossList(List<CopyBagConfigData> configList, int realCopyID)
        {
            this.m_hasFinishCopy = AppCC.instance.copyController.hasFightYetEliteCopy();
            int headIndex = 0;
            int count = this.m_HeadList.Count;
            EliteBossItemWrapper wrapper = null;
            CopyBagConfigData data = null;
            for (int i = 0; i < count; i++)
            {
                wrapper = this.m_HeadList[i];
                if (headIndex < configList.Count)
                {
                    data = configList[headIndex];
                }
                wrapper.hide();
                wrapper.setDetails(data, this.m_sceneScript.getMonsterPosition(headIndex), this.m_sceneScript.getMonsterSize(headIndex));
                headIndex++;
            }
            this.m_realEnterCopyID = realCopyID;
        }

        /// <summary>
        /// Fills the attempts left label and sets the buy and reset cost IDs on their buttons. Each
        /// cost is read from the WantedComsumeConfigData for the next purchase or reset.
        /// </summary>
        public void setLimitInfo()
        {
            LimitInfo fightLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_EliteCopyCount);
            LimitInfo buyLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyEliteCopyCount);
            // fightLeft counts attempts left (see onUIButtonWrapperClick), and buyLeft counts purchases
            // left today.
            int fightLeft = (buyLimit.doneCount + fightLimit.totleCount) - fightLimit.doneCount;
            int fightTotal = buyLimit.doneCount + fightLimit.totleCount;
            int buyLeft = buyLimit.totleCount - buyLimit.doneCount;
            this.m_leftcountTxt.m_content.text = LanguageConfig.instance.getCommonString(0x200, new object[] { fightLeft });
            if (buyLeft <= 0)
            {
                this.m_btnBuy.hide();
            }
            else
            {
                this.m_btnBuy.show();
                // For example, with 2 purchases done, the cost of the third (doneCount + 1 = 3) is
                // looked up.
                WantedComsumeConfigData buyConsume = ConfigDataManagerCenter.getConfig(buyLimit.doneCount + 1, WantedComsumeConfigData.TYPE_ELITE_BUY);
                if (buyConsume != null)
                {
                    this.m_btnBuy.setParam(buyConsume.getConsume());
                    this.m_btnBuy.show();
                }
                else
                {
                    this.m_btnBuy.hide();
                }
            }
            this.m_btnBuy.show();
            LimitInfo resetLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_ResetEliteCopyCount);
            int resetLeft = resetLimit.totleCount - resetLimit.doneCount;
            // Reset is disabled when no resets remain today or when there is no cost config for
            // the next one. Otherwise the button carries that cost ID for onPromptResponse.
            if (resetLeft <= 0)
            {
                this.m_btnReset.isEnabled = false;
            }
            else
            {
                this.m_btnReset.isEnabled = true;
                WantedComsumeConfigData resetConsume = ConfigDataManagerCenter.getConfig(resetLimit.doneCount + 1, WantedComsumeConfigData.TYPE_ELITE_RESET);
                if (resetConsume == null)
                {
                    this.m_btnReset.isEnabled = false;
                }
                else
                {
                    this.m_btnReset.setParam(resetConsume.getConsume());
                }
            }
        }

        /// <summary>
        /// Must be set before setBossList, updateDetails or a fight click, since all of them call
        /// into the scene script.
        /// </summary>
        public void setSceneScript(EliteScene value)
        {
            this.m_sceneScript = value;
        }

        /// <summary>
        /// Syncs the panels with the current size of m_fightCopyList. The VS panel tweens in (queue
        /// 10) when the list is non-empty and the panel is hidden, and tweens out (11) when the
        /// list is empty and the panel is shown.
        /// </summary>
        private void setBtnState()
        {
            if (this.m_fightCopyList.Count > 0)
            {
                if (!this.m_VSContainer.visible)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("ElitePF", 10, null, false, null, null, false, false);
                }
            }
            else if (this.m_VSContainer.visible)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("ElitePF", 11, null, false, null, null, false, false);
            }
            // The title and the extra award both come from the floor config of m_realEnterCopyID.
            EliteFloorConfigData data = ConfigDataManagerCenter.getConfig(this.m_realEnterCopyID);
            this.m_titleTxt.text = data.getName();
            // A result above 0 is a drop ID for the selected count. The label and panel (queue 12)
            // show it, and the panel tweens out (13) when there is none.
            int extraAwardDropBy = data.getExtraAwardDropBy(this.m_fightCopyList.Count);
            if (extraAwardDropBy > 0)
            {
                this.m_extraTxt.text = LanguageConfig.instance.getCommonString(0x288, new object[] { this.m_fightCopyList.Count });
                if (!this.m_extraContainer.visible)
                {
                    UITweenerWrapperManager.instance.playTweenerQueue("ElitePF", 12, null, false, null, null, false, false);
                }
                List<KeyValueVO> dropList = ConsumeUtility.getDropList(extraAwardDropBy, -1, -1);
                int index = 0;
                foreach (KeyValueVO edvo in dropList)
                {
                    // Drops are hooked into slots in order, and the loop stops when the slots run
                    // out.
                    if (index >= this.m_extraList.Count)
                    {
                        break;
                    }
                    ButtonHookWrapper hookWrapper = this.m_extraList[index];
                    UIUtility.hookLazyObject(edvo.m_key, edvo.m_value, hookWrapper, false);
                    index++;
                }
            }
            else if (this.m_extraContainer.visible)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("ElitePF", 13, null, false, null, null, false, false);
            }
            // For example, 3 selected copies give the sprite name "Elite_3".
            this.m_vsCountSP.spriteName = StringUtils.combine("Elite_", this.m_fightCopyList.Count);
        }

        /// <summary>
        /// Works in two passes over the heads. The first plays tweens where the wanted state
        /// differs from the head's visibility. The second sets visibility directly and passes each
        /// head an open flag with its scene position and size, and setBtnState runs at the end.
        /// </summary>
        public void updateDetails()
        {
            EliteBossItemWrapper wrapper = null;
            this.m_hasFinishCopy = AppCC.instance.copyController.hasFightYetEliteCopy();
            int headCount = this.m_HeadList.Count;
            for (int i = 0; i < headCount; i++)
            {
                wrapper = this.m_HeadList[i];
                if (wrapper.m_config == null)
                {
                    if (wrapper.visible)
                    {
                        UITweenerWrapperManager.instance.playTweenerQueue("ElitePF", 6 + i, null, false, null, null, false, false);
                    }
                }
                else
                {
                    // State 0 hides the head. States 1 and 2 keep it only while done count is
                    // below total count, and other states change nothing in this pass.
                    int eliteCopyBagState = AppCC.instance.copyController.getEliteCopyBagState(wrapper.m_config.getCopyBag());
                    if (eliteCopyBagState == 0)
                    {
                        if (wrapper.visible)
                        {
                            UITweenerWrapperManager.instance.playTweenerQueue("ElitePF", 6 + i, null, false, null, null, false, false);
                        }
                    }
                    else if ((eliteCopyBagState == 2) || (eliteCopyBagState == 1))
                    {
                        int eliteTotleCout = AppCC.instance.copyApplicationController().getEliteTotleCout(wrapper.m_config.getId());
                        int eliteDoneCout = AppCC.instance.copyApplicationController().getEliteDoneCout(wrapper.m_config.getId());
                        if (eliteDoneCout >= eliteTotleCout)
                        {
                            if (wrapper.visible)
                            {
                                UITweenerWrapperManager.instance.playTweenerQueue("ElitePF", 6 + i, null, false, null, null, false, false);
                            }
                        }
                        else if (!(wrapper.visible || !this.m_fightCopyList.Contains(wrapper.m_config.getId())))
                        {
                            // Reached only when the head is hidden and its config ID is in
                            // m_fightCopyList.
                            UITweenerWrapperManager.instance.playTweenerQueue("ElitePF", 2 + i, null, false, null, null, false, false);
                        }
                    }
                }
            }
            // open ends true only for a bag state of 1 or 2 with attempts left. It is reset for
            // each head, so one head's value never carries over to the next.
            bool open = false;
            int count = this.m_HeadList.Count;
            for (int j = 0; j < count; j++)
            {
                wrapper = this.m_HeadList[j];
                if (wrapper.m_config == null)
                {
                    wrapper.hide();
                }
                else
                {
                    open = false;
                    int bagState = AppCC.instance.copyController.getEliteCopyBagState(wrapper.m_config.getCopyBag());
                    if (bagState == 0)
                    {
                        wrapper.hide();
                    }
                    else if ((bagState == 2) || (bagState == 1))
                    {
                        open = true;
                        int totalCount = AppCC.instance.copyApplicationController().getEliteTotleCout(wrapper.m_config.getId());
                        int doneCount = AppCC.instance.copyApplicationController().getEliteDoneCout(wrapper.m_config.getId());
                        if (doneCount >= totalCount)
                        {
                            wrapper.hide();
                            open = false;
                        }
                        else if (this.m_fightCopyList.Contains(wrapper.m_config.getId()))
                        {
                            wrapper.show();
                        }
                    }
                    // Called for every head that has a config, even one just hidden, with index j
                    // into the scene layout.
                    wrapper.updateDetails(open, this.m_sceneScript.getMonsterPosition(j), this.m_sceneScript.getMonsterSize(j));
                }
            }
            this.setBtnState();
        }

        public UILabelWrapper m_extraTxt;

        public UIWrapper m_extraContainer;

        public UIWrapper m_VSContainer;

        public UILabelWrapper m_titleTxt;

        /// <summary>
        /// Its sprite name is set from the fight list count in setBtnState.
        /// </summary>
        public UISpriteWrapper m_vsCountSP;
    }
}

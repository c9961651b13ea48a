/*
 * Fills a detail panel for one magic config entry. It shows the entry's name, the cost of its next
 * use, its description and its icon. It then shows either a use button or a "not open" note, with
 * an optional path button. setMagicDetails is the entry point: it calls reset and stores the magic
 * id as the param of m_btnFun, and for an open system it calls updateLeftCount and then
 * updateCdInfo, which both read that param back. updateCdInfo loads m_countIndex with a remaining
 * cooldown in seconds and starts a one-second STTimer; onTimeCount counts it down and swaps the
 * countdown label back to the use button at zero. A click on the path button posts TRY_FIND_PATH
 * with the path id held in that button's param.
 */
namespace CyviDor
{
    using System;
    using UnityEngine;

    public class MagicDetailsWrapper : global::UIParamWrapper, global::IUIButtonWrapperEventListener
    {
        public CyviDor.TextFieldWrapper m_NameTxt;
        public CyviDor.TextFieldWrapper m_needMgTxt;
        public global::UISpriteWrapper m_iconSP;
        public CyviDor.TextFieldWrapper m_DescTxt;
        public global::UIProgressBarWrapper m_myMgPB;
        public global::UIImageButtonWrapper m_btnFun;
        public CyviDor.TextFieldWrapper m_notOpenTxt;
        public global::UIImageButtonWrapper m_btnBuy;
        /// <summary>
        /// Created in onInitWrapper with a one-second interval, and each tick runs onTimeCount.
        /// reset, stopTimer and updateCdInfo call it without a null check, so onInitWrapper must
        /// run before any of them.
        /// </summary>
        protected STTimer m_timer;
        /// <summary>
        /// Seconds of cooldown left. updateCdInfo sets it, and onTimeCount lowers it by one on each
        /// tick.
        /// </summary>
        protected int m_countIndex;
        public CyviDor.TextFieldWrapper m_countdownTxt;
        public CyviDor.TextFieldWrapper m_LeftCountTxt;
        public CyviDor.TextFieldWrapper m_coinTxt;
        public global::UILabelWrapper m_needVipTxt;
        public global::UIImageButtonWrapper m_btnPath;

        public MagicDetailsWrapper()
        {
        }

        /// <summary>
        /// Blanks the texts, icon and optional widgets and stops the countdown so setMagicDetails
        /// starts from a clean panel. m_btnFun is hidden here, and setMagicDetails shows it again
        /// only for an open system.
        /// </summary>
        public void reset()
        {
            this.m_NameTxt.m_label.text = string.Empty;
            this.m_btnFun.hide();
            this.m_needMgTxt.m_content.text = string.Empty;
            this.m_DescTxt.m_label.text = string.Empty;
            this.m_iconSP.spriteName = string.Empty;
            this.m_notOpenTxt.hide();
            this.m_LeftCountTxt.hide();
            this.m_coinTxt.hide();
            this.m_countdownTxt.hide();
            this.m_needVipTxt.hide();
            this.m_btnPath.hide();
            this.stopTimer();
        }

        protected override void onDispose(bool destroy)
        {
            // The timer is stopped before the child wrappers are disposed and nulled, so no later
            // tick reaches onTimeCount with cleared fields.
            if (this.m_timer != null)
            {
                this.m_timer.Stop();
            }
            base.onDispose(destroy);
            global::UIWrapperHelper.instance.dispose(this.m_NameTxt, false, destroy, true);
            this.m_NameTxt = null;
            global::UIWrapperHelper.instance.dispose(this.m_needMgTxt, false, destroy, true);
            this.m_needMgTxt = null;
            global::UIWrapperHelper.instance.dispose(this.m_iconSP, false, destroy, true);
            this.m_iconSP = null;
            global::UIWrapperHelper.instance.dispose(this.m_DescTxt, false, destroy, true);
            this.m_DescTxt = null;
            global::UIWrapperHelper.instance.dispose(this.m_myMgPB, false, destroy, true);
            this.m_myMgPB = null;
            global::UIWrapperHelper.instance.dispose(this.m_btnFun, false, destroy, true);
            this.m_btnFun = null;
            global::UIWrapperHelper.instance.dispose(this.m_notOpenTxt, false, destroy, true);
            this.m_notOpenTxt = null;
            global::UIWrapperHelper.instance.dispose(this.m_countdownTxt, false, destroy, true);
            this.m_countdownTxt = null;
            global::UIWrapperHelper.instance.dispose(this.m_LeftCountTxt, false, destroy, true);
            this.m_LeftCountTxt = null;
            global::UIWrapperHelper.instance.dispose(this.m_needVipTxt, false, destroy, true);
            this.m_needVipTxt = null;
            global::UIWrapperHelper.instance.dispose(this.m_btnPath, false, destroy, true);
            this.m_btnPath = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // The timer is stopped right after creation, so it only ticks once updateCdInfo finds
            // a positive cooldown.
            this.m_timer = new STTimer(1f, new STTimer.EventHandler(this.onTimeCount));
            this.m_timer.Stop();
            // Only the path button is registered with this listener. Clicks on m_btnFun are not
            // handled in this class.
            this.m_btnPath.addListener(this);
        }

        public void onUIButtonWrapperClick(global::IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnPath))
            {
                // The param is the path id that setMagicDetails stores when it shows this button.
                int pathId = (int) this.m_btnPath.getParam();
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH", PathVO.createVO(pathId, null));
            }
        }

        public void onUIButtonWrapperDoubleClick(global::IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(global::IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public void stopTimer()
        {
            this.m_timer.Stop();
        }

        /// <summary>
        /// Works out the cooldown for the magic id held in m_btnFun's param and does nothing while
        /// that param is unset. The buy-coin magic reads lefttime from the player's CD info slot 6.
        /// Any other magic with a buff id above 0 reads that buff's cdendtime. For example,
        /// lefttime 90 gives m_countIndex 90, so the countdown appears and m_btnFun is hidden. A
        /// result of 0 hides the countdown and leaves m_btnFun as the caller set it.
        /// </summary>
        public void updateCdInfo()
        {
            this.m_timer.Stop();
            if (this.m_btnFun.getParam() != null)
            {
                int magicId = (int) this.m_btnFun.getParam();
                // config is only read in the non-buy-coin branch and is dereferenced there without
                // a null check. Any other id must therefore resolve to a MagicConfigData.
                MagicConfigData config = ConfigDataManagerCenter.getInstance().getData(0x73, magicId) as MagicConfigData;
                // Zeroing first means a missing CD or buff record counts as "no cooldown".
                this.m_countIndex = 0;
                if (magicId == MagicConfigData.mg_buycoin)
                {
                    com.bridano.v2.character.ClientCDInfo cdInfo = AppCC.instance.myPlayerController.getCDInfo(6);
                    if (cdInfo != null)
                    {
                        this.m_countIndex = cdInfo.lefttime;
                    }
                }
                else if (config.getBuffID() > 0)
                {
                    com.bridano.v2.buff.ClientBuffInfo buffInfo = AppCC.instance.myPlayerController.getBuff(config.getBuffID());
                    if ((buffInfo != null) && (buffInfo.cdendtime > 0))
                    {
                        this.m_countIndex = buffInfo.cdendtime;
                    }
                }
                if (this.m_countIndex > 0)
                {
                    if (!this.m_timer.isStart())
                    {
                        this.m_timer.Start();
                    }
                    // Draws the starting value at once so the label is not blank until the first
                    // tick.
                    this.setCountDownMC(this.m_countIndex);
                    this.m_btnFun.hide();
                    this.m_countdownTxt.show();
                    return;
                }
                this.m_countdownTxt.hide();
                if (this.m_timer.isStart())
                {
                    this.m_timer.Stop();
                }
            }
        }

        /// <summary>
        /// Shows how many uses remain for the two buy-coin magics and enables or disables m_btnFun
        /// to match. Remaining uses are the VIP-level maximum minus the player's use count. With a
        /// maximum of 10: after 3 uses the label shows 7 and the button is enabled; after 10 uses
        /// it shows 0 and the button is disabled. The coin amount shown comes from the role-level
        /// config. Every other magic hides the count and stays enabled.
        /// </summary>
        public void updateLeftCount()
        {
            // The VIP and level configs are fetched before the param check, but they are only
            // dereferenced inside the buy-coin branches.
            int vipLevel = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getVipLevel();
            int level = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLevel();
            VipConfigData vipConfig = ConfigDataManagerCenter.getInstance().getData(0x38, vipLevel) as VipConfigData;
            RoleLevelConfigData levelConfig = ConfigDataManagerCenter.getInstance().getData(0x19, level) as RoleLevelConfigData;
            if (this.m_btnFun.getParam() != null)
            {
                int magicId = (int) this.m_btnFun.getParam();
                int magicUseTime = AppCC.instance.myPlayerController.getMagicUseTime(magicId);
                int maxCount = 0;
                int leftCount = 0;
                int addCoin = 0;
                bool isBuyCoin = false;
                // Hidden first, so only the strong buy-coin branch below can show it again.
                this.m_needVipTxt.hide();
                if (magicId == MagicConfigData.mg_buycoin)
                {
                    isBuyCoin = true;
                    maxCount = vipConfig.getBuyCoinCount();
                    addCoin = levelConfig.getAddCoinNormal();
                }
                else if (magicId == MagicConfigData.mg_strong_buycoin)
                {
                    isBuyCoin = true;
                    maxCount = vipConfig.getStrongBuyCoinCount();
                    addCoin = levelConfig.getAddCoinStrong();
                }
                if (isBuyCoin)
                {
                    leftCount = maxCount - magicUseTime;
                    this.m_LeftCountTxt.m_content.text = leftCount.ToString();
                    // Using <= also covers a negative count, which happens when past uses exceed
                    // the current VIP allowance, for example 12 uses against a maximum of 10 shows
                    // -2.
                    if (leftCount <= 0)
                    {
                        this.m_btnFun.isEnabled = false;
                    }
                    else
                    {
                        this.m_btnFun.isEnabled = true;
                    }
                    this.m_LeftCountTxt.show();
                    this.m_coinTxt.show();
                    this.m_coinTxt.m_content.text = addCoin.ToString();
                    if (magicId == MagicConfigData.mg_strong_buycoin)
                    {
                        int strongNeedVip = ConfigDataManagerCenter.getStrongNeedVip();
                        // A player below the required VIP level sees the requirement message in
                        // place of the left count. The enabled state set above stays as it is.
                        if (vipLevel < strongNeedVip)
                        {
                            this.m_needVipTxt.show();
                            this.m_needVipTxt.text = LanguageConfig.instance.getCommonString(310, new object[] { strongNeedVip });
                            this.m_LeftCountTxt.hide();
                        }
                    }
                }
                else
                {
                    this.m_LeftCountTxt.hide();
                    this.m_btnFun.isEnabled = true;
                }
            }
        }

        /// <summary>
        /// Sets the bar from the player's current amount, read through ConsumeUtility with id 100,
        /// and the VIP-level maximum. The label is written as "current/max", so 45 and 200 give
        /// "45/200".
        /// </summary>
        public void updateMyMagic()
        {
            int magic = ConsumeUtility.getMyCountBy(100, string.Empty);
            VipConfigData vipConfig = ConfigDataManagerCenter.getInstance().getData(0x38, AppCC.instance.myPlayerController.getRoleData().getVipLevel()) as VipConfigData;
            int maxMagicValue = vipConfig.getMaxMagicValue();
            this.m_myMgPB.setValue(magic, 0L, maxMagicValue, false);
            this.m_myMgPB.setLableText(magic.ToString() + "/" + maxMagicValue.ToString());
        }

        /// <summary>
        /// Rebuilds the whole panel for one magic. The shown cost is the first consume entry of the
        /// cost row for the next use: a magic used twice reads the row for use 3.
        /// </summary>
        public void setMagicDetails(MagicConfigData config)
        {
            this.reset();
            // This must come before updateLeftCount and updateCdInfo, which read the id back from
            // this param.
            this.m_btnFun.setParam(config.getId());
            this.m_NameTxt.m_label.text = config.getName();
            int useTime = AppCC.instance.myPlayerController.getMagicUseTime(config.getId());
            MagicCostConfigData magicCostConfig = ConfigDataManagerCenter.getMagicCostConfig(config.getId(), useTime + 1);
            KeyValueVO consume = ConsumeUtility.getComsumeListFirstVO(magicCostConfig.getConsume().m_key, magicCostConfig.getConsume().m_value);
            this.m_needMgTxt.m_content.text = consume.m_value.ToString();
            this.m_DescTxt.m_label.text = config.getDesc();
            this.m_iconSP.spriteName = "bigmagic_" + config.getIcon();
            bool isOpen = AppCC.instance.myPlayerApplicationController().isSysOpen(config.getSystemID());
            bool canShow = AppCC.instance.myPlayerApplicationController().isSysCanShow(config.getSystemID());
            // This is the same as !isOpen || !canShow. A closed system and an open but not
            // showable system share this branch and differ only in the message text.
            if (!isOpen || (isOpen && !canShow))
            {
                this.m_needVipTxt.hide();
                this.m_LeftCountTxt.hide();
                this.m_coinTxt.hide();
                this.m_countdownTxt.hide();
                this.m_timer.Stop();
                this.m_btnFun.hide();
                int path = config.getPath();
                // The path button appears only for a positive path id with an existing path config
                // while the player is in the city state. Otherwise it stays hidden from reset.
                if (path > 0)
                {
                    PathConfigData pathConfig = ConfigDataManagerCenter.getInstance().getData(0x67, path) as PathConfigData;
                    bool inCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
                    if ((pathConfig != null) && inCity)
                    {
                        this.m_btnPath.show();
                        this.m_btnPath.m_imageLabel.text = pathConfig.getName();
                        this.m_btnPath.setParam(path);
                    }
                }
                this.m_notOpenTxt.show();
                string openStr = ConfigDataManagerCenter.getOpenStrWithoutSystemName(config.getSystemID(), true);
                // An open but not showable system replaces the opening requirement text with
                // common string 400.
                if (isOpen && !canShow)
                {
                    openStr = LanguageConfig.instance.getCommonString(400, new object[0]);
                }
                this.m_notOpenTxt.m_label.text = openStr;
                this.m_iconSP.spriteName = "bigmagic_why";
                // The name is greyed for locked entries. The open branch below uses the brighter
                // colour.
                this.m_NameTxt.m_label.color = ConfigDataUtility.getTextRGBColor(195f, 194f, 192f);
            }
            else
            {
                this.m_btnFun.show();
                this.m_notOpenTxt.hide();
                this.m_btnPath.hide();
                this.m_NameTxt.m_label.color = ConfigDataUtility.getTextRGBColor(252f, 239f, 220f);
                // updateLeftCount runs first and sets the enabled state. updateCdInfo may then
                // hide m_btnFun again while a cooldown is running.
                this.updateLeftCount();
                this.updateCdInfo();
            }
            // Runs once, after the final sprite name has been chosen in whichever branch ran.
            this.m_iconSP.snap();
        }

        /// <summary>
        /// Formats m_countIndex as a countdown without hours into the countdown label. The null
        /// check lets a tick arrive after onDispose has cleared the field.
        /// </summary>
        protected void setCountDownMC(int leftSec)
        {
            if (this.m_countdownTxt != null)
            {
                string countDownWithoutHourStr = GameFunction.getCountDownWithoutHourStr(this.m_countIndex, false);
                this.m_countdownTxt.m_label.text = countDownWithoutHourStr;
            }
        }

        /// <summary>
        /// Each tick shows the value, then stops and restores the use button once it is at or below
        /// 0, then decrements. Starting from 2: it shows 2 and drops to 1, shows 1 and drops to 0,
        /// then shows 0, stops, and ends at -1 until updateCdInfo sets it again.
        /// </summary>
        protected void onTimeCount()
        {
            this.setCountDownMC(this.m_countIndex);
            if (this.m_countIndex <= 0)
            {
                this.m_countIndex = 0;
                this.m_timer.Stop();
                this.m_countdownTxt.hide();
                this.m_btnFun.show();
            }
            this.m_countIndex--;
        }
    }
}

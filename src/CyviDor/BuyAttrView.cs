/*
 * Shows the player's count, the price and the remaining daily purchases for one attribute type,
 * and sends the purchase request when the buy button is clicked. updateMyNum reads role data, VIP
 * and level config and the day-limit info for m_curAttrType, fills the per-type widgets and stores
 * a buy state in the buy button's label param. tryBuyAttr reads that stored state back, so
 * updateMyNum must run after the type is set and before any click. reset hides the per-type
 * widgets so that only the current type's widgets show. setAwardEnergyState controls the energy
 * reward button on its own and is also called from the energy refresh.
 */
using UnityEngine;
using System;
using com.bridano.v2.character;
using com.bridano.v2.enm;
namespace CyviDor
{
    /// <summary>
    /// Purchase panel for one attribute type. The buy button's label param carries the buy state: 0
    /// means the cost cannot be paid, 1 means a purchase can be made, and 2 means the daily limit
    /// is used up but a higher VIP level would allow more purchases.
    /// </summary>
    public class BuyAttrView : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose = null;
        public UILabelWrapper m_tiltleTxt = null;
        public UILabelWrapper m_attrnameTxt = null;


        /// <summary>
        /// Shown in place of the buy button when no purchases are left today and no higher VIP
        /// level would allow more.
        /// </summary>
        public TextFieldWrapper m_outCountTxt = null;

        public UISpriteWrapper m_attrIconSP = null;

        public UIImageButtonWrapper m_btnBuy = null;

        public TextFieldWrapper m_myGoldTxt = null;
        /// <summary>
        /// Counter widgets named after attribute numbers: m_myAttr11 is shown for energy,
        /// m_myAttr13 for the AO_YI type and m_myAttr9 for coins, each filled only in its own
        /// branch of updateMyNum.
        /// </summary>
        public TextFieldWrapper m_myAttr11 = null;
        public TextFieldWrapper m_myAttr13 = null;
        public TextFieldWrapper m_myAttr9 = null;
        public UISpriteWrapper m_coinSP = null;
        /// <summary>
        /// Made visible only in the energy branch of updateMyNum; its text is set by
        /// setAwardEnergyState.
        /// </summary>
        public TextFieldWrapper m_energyNoticeTxt = null;
        public UIImageButtonWrapper m_btnEnergy = null;

        /// <summary>
        /// Written by the mediator before updateMyNum runs; every branch below compares it with
        /// kValueType values.
        /// </summary>
        [HideInInspector]
        public int m_curAttrType = 0;

        /// <summary>
        /// Each wrapper is handed to the helper and then nulled, so the view holds no reference to
        /// disposed widgets.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_coinSP, false, destroy, true);
            m_coinSP = null;
            UIWrapperHelper.instance.dispose(m_energyNoticeTxt, false, destroy, true);
            m_energyNoticeTxt = null;
            UIWrapperHelper.instance.dispose(m_btnEnergy, false, destroy, true);
            m_btnEnergy = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_tiltleTxt, false, destroy, true);
            m_tiltleTxt = null;
            UIWrapperHelper.instance.dispose(m_attrnameTxt, false, destroy, true);
            m_attrnameTxt = null;

            UIWrapperHelper.instance.dispose(m_outCountTxt, false, destroy, true);
            m_outCountTxt = null;

            UIWrapperHelper.instance.dispose(m_attrIconSP, false, destroy, true);
            m_attrIconSP = null;

            UIWrapperHelper.instance.dispose(m_btnBuy, false, destroy, true);
            m_btnBuy = null;

            UIWrapperHelper.instance.dispose(m_myGoldTxt, false, destroy, true);
            m_myGoldTxt = null;

            UIWrapperHelper.instance.dispose(m_myAttr11, false, destroy, true);
            m_myAttr11 = null;
            UIWrapperHelper.instance.dispose(m_myAttr13, false, destroy, true);
            m_myAttr13 = null;
            UIWrapperHelper.instance.dispose(m_myAttr9, false, destroy, true);
            m_myAttr9 = null;

            
            
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // The close button is not registered here; the mediator listens to it, so this handler
            // only ever tells apart the buy and energy buttons.
            m_btnBuy.addListener(this);

            m_btnEnergy.addListener(this);
        }

        #region IUIButtonWrapperEventListener implementation

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnBuy))
            {
                tryBuyAttr();
            }
            else if (wrapper.Equals(m_btnEnergy))
            {
                // Opening the award-energy screen is left to whoever handles this notice; this
                // panel stays as it is.
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_AWARD_ENERGY);
            }
           
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        #endregion

        /// <summary>
        /// The energy reward button is shown only when system 16 is open and the role data says the
        /// periodic energy can be drawn.
        /// </summary>
        public void setAwardEnergyState()
        {
            bool isOpen = AppCC.instance.myPlayerController.isSysOpen(16);
            if (!isOpen)
            {
                m_energyNoticeTxt.m_label.text = LanguageConfig.instance.getCommonString(663);
                m_btnEnergy.hide();
                return;
            }

            // The notice text is the same in both branches; only the button visibility depends on
            // the system check and the draw flag.
            m_energyNoticeTxt.m_label.text = LanguageConfig.instance.getCommonString(663);
            RoleData rd = AppCC.instance.myPlayerController.getRoleData();
            MessageSendCanDrawPeriodEnergyInfo msg = rd.getAwardEnergyMsg();
            if (msg.candraw == false)
            {
                m_btnEnergy.hide();
            }
            else
            {
                m_btnEnergy.show();
            }
        }

        /// <summary>
        /// Acts on the state stored by updateMyNum: 0 asks the player to open VIP, 2 asks for a VIP
        /// upgrade, and either way the window closes.
        /// </summary>
        private void tryBuyAttr()
        {
            // The param holds the state written by the last updateMyNum: 0, 1 or 2. Any other
            // value, including 1, goes on to the per-type dispatch.
            int canBuy = (int)(m_btnBuy.m_userLabel.getParam());
            if (canBuy == 0)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_OPEN_VIP);
                GameFunction.hideMediator(WindowMediatorNameDefine.BUY_ATTR_MEDIATOR);
                return;
            }
            else if (canBuy == 2)
            {
                string msg = LanguageConfig.instance.getCommonString(1741);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_UP_VIP, msg);
                GameFunction.hideMediator(WindowMediatorNameDefine.BUY_ATTR_MEDIATOR);
                return;
            }


            RoleData rd = AppCC.instance.myPlayerController.getRoleData();
            int vipLevel = rd.getVipLevel();
            VipConfigData vipCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.VIP,
                vipLevel) as VipConfigData;

            // Each purchase request carries only its kind, with no amount or cost. A type outside
            // these four sends nothing but still disables the buy button below.
            if (m_curAttrType == (int)kValueType.enmValueType_MagicPoint)
            {
                ConstConfigData constCfg = ConfigDataManagerCenter.getConstConfig(42);

                int realUpMagic = constCfg.getFirstIntValue();

                int myMaxMagic = vipCfg.getMaxMagicValue();

                int myMagic = ConsumeUtility.getMyCountBy((int)kValueType.enmValueType_MagicPoint);

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BUY_MAGIC_DO);
            }
            else if (m_curAttrType == (int)kValueType.enmValueType_Coin)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BUY_COIN_DO);    

            }
            else if (m_curAttrType == (int)kValueType.enmValueType_Aoyi)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BUY_AO_YI_DO);  

            }
            else if (m_curAttrType == (int)kValueType.enmValueType_Energy)
            {
                // Energy checks the daily limit again on the client before sending the request.
                LimitInfo info = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_EnergyBuyTimes);
                // Example: a total of 3 with 3 done gives 0, so the player gets prompt 536 and the
                // early return leaves the buy button enabled.
                int iCanBuyCount = info.totleCount - info.doneCount;

                if (iCanBuyCount <= 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(536));
                    return;
                }

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BUY_ENERGY_DO);

            }

            // Disabled until the next updateMyNum, which turns it back on; this blocks double
            // purchases while the request is pending.
            m_btnBuy.isEnabled = false;
        }

        /// <summary>
        /// Hides every per-type widget; updateMyNum shows only the ones for the current type.
        /// </summary>
        public void reset()
        {
            // Every widget that a branch of updateMyNum may show is hidden here, so switching
            // from, say, energy to coins leaves no energy counter visible.
            m_myAttr11.hide();
            m_myAttr13.hide();
            m_myAttr9.hide();
            m_coinSP.hide();
            m_outCountTxt.hide();
            // The background of the out-of-count text is greyed each time the panel is reset.
            UIUtility.grayColorUISprite(m_outCountTxt.m_bgSP);
            // The buy button starts hidden; updateMyNum shows it again unless the daily limit is
            // used up with no VIP upgrade available.
            m_btnBuy.hide();
            m_tiltleTxt.text = string.Empty;
            m_attrnameTxt.text = string.Empty;
        }

        /// <summary>
        /// Refreshes counts, cost and buy state for m_curAttrType. Any other type leaves buyConsume
        /// and limitInfo null and throws below.
        /// </summary>
        public void updateMyNum()
        {
            RoleData myRoleData = AppCC.instance.myPlayerController.getRoleData();
            int myGold = myRoleData.getGold();
            
            int myVipLevel = myRoleData.getVipLevel();
            int myLevel = myRoleData.getLevel();
            // The as cast gives null when the VIP config has no entry for this level. vipCfg is
            // read by the magic branch and by the coin and energy limit checks below.
            VipConfigData vipCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.VIP,
                myVipLevel) as VipConfigData;

            m_myGoldTxt.m_label.text = myGold.ToString();

            // Each type branch sets these three. limitInfo and buyConsume feed the shared price
            // and limit logic after the branches.
            LimitInfo limitInfo = null;
            int iCost = 0;
            KeyValueVO buyConsume = null;


            if (m_curAttrType == (int)kValueType.enmValueType_MagicPoint)
            {
                int myMagic = ConsumeUtility.getMyCountBy((int)kValueType.enmValueType_MagicPoint);

                int myMaxMagic = vipCfg.getMaxMagicValue();


                // The icon sprite name is fixed per type: "magic", "attr8", "attr13" or "attr11".
                m_attrIconSP.spriteName = "magic";
                
                limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyMagicCount);

                ConstConfigData constCfg = ConfigDataManagerCenter.getConstConfig(42);

                // Const entry 42 gives the amount gained per purchase; it fills the name text
                // (string 657).
                int realUpMagic = constCfg.getFirstIntValue();
                iCost = realUpMagic;
                m_attrnameTxt.text = LanguageConfig.instance.getCommonString(657, realUpMagic);

                // The cost depends on how many purchases have already been made today: after 2
                // buys, the price for purchase 3 is looked up.
                buyConsume = ConfigDataManagerCenter.getBuyConsumeBy(kValueType.enmValueType_MagicPoint, limitInfo.doneCount + 1);
                m_tiltleTxt.text = LanguageConfig.instance.getCommonString(662);

            }
            else if (m_curAttrType == (int)kValueType.enmValueType_Coin)
            {
                m_myAttr9.show();
                int myAOCount = ConsumeUtility.getMyCountBy((int)kValueType.enmValueType_Coin);
                
                m_myAttr9.m_label.text = myAOCount.ToString();
                m_attrIconSP.spriteName = "attr8";
                limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_CoinBuyTimes);

                // The coin amount per purchase comes from the role-level table at the player's
                // current level, so it changes as the player levels up.
                RoleLevelConfigData roleLevelCfg = ConfigDataManagerCenter.getInstance().getData(
                  (int)ConfigDataType.ROLE_LEVEL, myLevel) as RoleLevelConfigData;
                int realUpEnergy = roleLevelCfg.getAddCoinStrong();
                iCost = realUpEnergy;
                m_attrnameTxt.text = LanguageConfig.instance.getCommonString(1619, realUpEnergy);

                // As with magic, the price row is the one for the next purchase of the day,
                // doneCount + 1.
                buyConsume = ConfigDataManagerCenter.getBuyConsumeBy(kValueType.enmValueType_Coin, limitInfo.doneCount + 1);

                m_tiltleTxt.text = LanguageConfig.instance.getCommonString(1620);
            }
            else if (m_curAttrType == (int)kValueType.enmValueType_Aoyi)
            {
                m_myAttr13.show();

                int myAOCount = ConsumeUtility.getMyCountBy((int)kValueType.enmValueType_Aoyi);
                m_myAttr13.m_label.text = myAOCount.ToString();
                m_attrIconSP.spriteName = "attr13";
                limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyAoyiCount);

                ConstConfigData constCfg = ConfigDataManagerCenter.getConstConfig(41);

                // Const entry 41 gives the AO_YI amount per purchase, shown through string 658.
                int realUpMagic = constCfg.getFirstIntValue();
                iCost = realUpMagic;
                m_attrnameTxt.text = LanguageConfig.instance.getCommonString(658, realUpMagic);

                buyConsume = ConfigDataManagerCenter.getBuyConsumeBy(kValueType.enmValueType_Aoyi, limitInfo.doneCount + 1);

                m_tiltleTxt.text = LanguageConfig.instance.getCommonString(660);
            }
            else if (m_curAttrType == (int)kValueType.enmValueType_Energy)
            {
                // The maximum energy comes from the role-level table, so the counter reads current
                // over cap, e.g. "40/120".
                int myLevelinside = myRoleData.getLevel();
                RoleLevelConfigData cfg = ConfigDataManagerCenter.getInstance().getData(
                  (int)ConfigDataType.ROLE_LEVEL, myLevelinside) as RoleLevelConfigData;



                

                m_myAttr11.show();
                m_energyNoticeTxt.show();
                int myEnergy = myRoleData.getEnergy();
                int myMaxEnergy = cfg.getMaxEnergy();
                m_myAttr11.m_label.text = myEnergy.ToString() + "/" + myMaxEnergy.ToString();
                m_attrIconSP.spriteName = "attr11";
                limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_EnergyBuyTimes);

                // Const entry 33 gives the energy per purchase, shown through string 659.
                ConstConfigData constCfg = ConfigDataManagerCenter.getConstConfig(33);

                int realUpenergy = constCfg.getFirstIntValue();
                iCost = realUpenergy;
                m_attrnameTxt.text = LanguageConfig.instance.getCommonString(659, realUpenergy);

                buyConsume = ConfigDataManagerCenter.getBuyConsumeBy(kValueType.enmValueType_Energy, limitInfo.doneCount + 1);

                m_tiltleTxt.text = LanguageConfig.instance.getCommonString(661);

                // Only the energy type refreshes the reward button here; the other types leave it
                // as it was.
                setAwardEnergyState();

            }

            // Takes the first entry of the consume list built from the price row's key and value;
            // its value becomes the price text on the buy button.
            KeyValueVO consumeVO = ConsumeUtility.getComsumeListFirstVO(buyConsume.m_key, buyConsume.m_value);
            m_btnBuy.m_userLabel.text = consumeVO.m_value.ToString();


            // Remaining buys today, e.g. total 5 and done 5 gives 0, which hides the buy button.
            int countLeft = limitInfo.totleCount - limitInfo.doneCount;
            // The clamp to 0 keeps the remaining-count text from showing a negative number when
            // done exceeds total.
            if (countLeft <= 0)
            {
                countLeft = 0;
                m_btnBuy.hide();
                m_outCountTxt.show();



                VipConfigData tmpVip = null;
                int mayBuyCount = 0;

                // The current VIP level's allowance, read only for coin and energy; for the other
                // types it stays 0 and no upgrade state is offered.
                int myBigCount = 0;
                
                if (m_curAttrType == (int)kValueType.enmValueType_Coin)
                {
                    myBigCount = vipCfg.getStrongBuyCoinCount();
                }
                else if (m_curAttrType == (int)kValueType.enmValueType_Energy)
                {
                    myBigCount = vipCfg.getMaxBuyEnergy();
                }

                // Scans the higher VIP levels for the first one that allows more buys than the
                // current level. If none does, tmpVip ends as the last level read, or null if that
                // level has no config.
                for (int i = myVipLevel + 1; i < VipConfigData.MAX_VIP; i++)
                {
                    int j = i;
                    tmpVip = ConfigDataManagerCenter.getInstance().getData(
                            (int)ConfigDataType.VIP, j) as VipConfigData;
                    if (tmpVip == null)
                    {
                        break;
                    }

                    if (m_curAttrType == (int)kValueType.enmValueType_Coin)
                    {
                        mayBuyCount = tmpVip.getStrongBuyCoinCount();
                    }
                    else if (m_curAttrType == (int)kValueType.enmValueType_Energy)
                    {
                        mayBuyCount = tmpVip.getMaxBuyEnergy();
                    }

                    if (mayBuyCount > myBigCount)
                    {
                        break;
                    }
                }

                // The count is read again from tmpVip because, when the loop ends without a break,
                // tmpVip is the last level read, and that level's allowance is what gets compared.
                if (tmpVip != null)
                {
                    if (m_curAttrType == (int)kValueType.enmValueType_Coin)
                    {
                        mayBuyCount = tmpVip.getStrongBuyCoinCount();
                    }
                    else if (m_curAttrType == (int)kValueType.enmValueType_Energy)
                    {
                        mayBuyCount = tmpVip.getMaxBuyEnergy();
                    }
                }


                // Only coin and energy set mayBuyCount. When a higher VIP level allows more
                // purchases than today's total, the button stays visible in state 2 to offer an
                // upgrade.
                if (mayBuyCount > limitInfo.totleCount)
                {
                    // Enabled explicitly because tryBuyAttr may have disabled the button on an
                    // earlier click.
                    m_btnBuy.isEnabled = true;
                    m_btnBuy.show();
                    m_outCountTxt.hide();

                    m_btnBuy.m_userLabel.setParam(2);
                    
                }
            }
            else
            {

                m_btnBuy.show();

                // The check uses the raw price row, not the first-entry VO shown on the label.
                bool isComsumerAble =
                    ConsumeUtility.isConsumeSatisfy(buyConsume.m_key, buyConsume.m_value);
                if (isComsumerAble)
                {
                    // Restores the label's normal colour, since an earlier refresh may have
                    // started the error flash on it.
                    m_btnBuy.m_userLabel.setOrignalColor();
                    m_btnBuy.isEnabled = true;

                    // State 1 lets tryBuyAttr go past the VIP prompts and send the request for
                    // this type.
                    m_btnBuy.m_userLabel.setParam(1);
                    
                }
                else
                {
                    m_btnBuy.m_userLabel.startErrorFlash();
                    // The button stays enabled even when the cost cannot be paid, so a click can
                    // lead to the VIP prompt in tryBuyAttr.
                    m_btnBuy.isEnabled = true;

                    m_btnBuy.m_userLabel.setParam(0);
                }
            }

            // Only coin and energy show the remaining count, through string 916; magic and AO_YI
            // show no remaining count.
            if (m_curAttrType == (int)kValueType.enmValueType_Coin)
            {
                m_myAttr9.m_content.text = LanguageConfig.instance.getCommonString(916, countLeft);
            }
            else if (m_curAttrType == (int)kValueType.enmValueType_Energy)
            {
                m_myAttr11.m_content.text = LanguageConfig.instance.getCommonString(916, countLeft);
            }
        }
    }
}

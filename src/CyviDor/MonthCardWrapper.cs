/*
 * Builds the monthly card panel. On creation, MonthCardWrapper walks the MONTH_CARD config table
 * and gives each config to a prebuilt MonthCardItemWrapper at the same position, calling setAward
 * and then setParam. Later, setState on the panel asks the mail controller for each card's state
 * for today. Each item then switches its buttons, containers, tween and gray tint to match, and
 * shows a day count. Clicks inside an item send notifications: the get button claims the reward by
 * config ID, and the buy button opens the VIP page. setAward has to run on an item before its
 * setState or a get click, because both read the config it stores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.gmactivity;

namespace CyviDor
{
    /// <summary>
    /// One monthly card: the buy button opens the VIP page, and the get button claims today's
    /// reward.
    /// </summary>
    public class MonthCardItemWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        public UISpriteWrapper m_bgSP;
        public UISpriteWrapper m_diSP;
        public UISpriteWrapper m_sySP;
        public UISpriteWrapper m_tSP;
        public UISpriteWrapper m_ziSP;
        public UISpriteLabelWrapper m_lvSp;
        public List<ButtonHookWrapper> m_HeadList;
        public UILabelWrapper m_acceptTxt;
        public UIImageButtonWrapper m_btnGet;
        public UIImageButtonWrapper m_btnBuy;
        /// <summary>
        /// Set only in setAward. setState and the get click both dereference it, so on an item that
        /// was never filled they throw.
        /// </summary>
        private MonthCardConfigData m_config;
        public UISpriteWrapper m_bgSP2;
        /// <summary>
        /// Plays forward only in the claimable state. Every other path rewinds and disables it.
        /// </summary>
        public TweenRotation m_rotateTween;
        public UIWrapper m_actCon;
        public UIWrapper m_noneBuyCon;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            
            UIWrapperHelper.instance.dispose(m_btnGet, false, destroy);
            m_btnGet = null;
            UIWrapperHelper.instance.dispose(m_btnBuy, false, destroy);
            m_btnBuy = null;
            UIWrapperHelper.instance.dispose(m_lvSp, false, destroy);
            m_lvSp = null;
            UIWrapperHelper.instance.dispose(m_ziSP, false, destroy);
            m_ziSP = null;
            UIWrapperHelper.instance.dispose(m_sySP, false, destroy);
            m_sySP = null;

            UIWrapperHelper.instance.dispose(m_actCon, false, destroy);
            m_actCon = null;
            UIWrapperHelper.instance.dispose(m_noneBuyCon, false, destroy);
            m_noneBuyCon = null;

            UIWrapperHelper.instance.dispose(m_btnBuy, false, destroy);
            m_btnBuy = null;
            UIWrapperHelper.instance.dispose(m_bgSP, false, destroy);
            m_bgSP = null;
            UIWrapperHelper.instance.dispose(m_diSP, false, destroy);
            m_diSP = null;
            UIWrapperHelper.instance.dispose(m_tSP, false, destroy);
            m_tSP = null;
            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy);
            m_HeadList = null;
            UIWrapperHelper.instance.dispose(m_acceptTxt, false, destroy);
            m_acceptTxt = null;
            UIWrapperHelper.instance.dispose(m_bgSP2, false, destroy);
            m_bgSP2 = null;
        }

        #region IUIButtonWrapperEventListener Members

        /// <summary>
        /// Buttons are told apart with Equals against the two stored fields, so a click from any
        /// other wrapper does nothing.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnGet))
            {
                // Hidden straight away to avoid a double claim; setState refreshes it after the
                // server replies.
                ApplicationFacade.getInstance().SendNotification("DRAW_MONTH_CARD_DO", m_config.getId());
                wrapper.hide();
            }
            else if (wrapper.Equals(m_btnBuy))
            {
                // No card ID is sent, so every card's buy button opens the same VIP page.
                ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        #endregion

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Registering here is what routes both buttons' clicks to onUIButtonWrapperClick on
            // this item.
            m_btnGet.addListener(this);
            m_btnBuy.addListener(this);
        }


        /// <summary>
        /// Hides all three action widgets, so until setState runs the item offers no action.
        /// </summary>
        public void resest()
        {
            m_btnGet.hide();
            m_btnBuy.hide();
            m_acceptTxt.hide();
            // The tween is rewound before it is disabled, so a later PlayForward starts from the
            // start rotation and not from where it stopped.
            m_rotateTween.ResetToBeginning();
            m_rotateTween.enabled = false;
        }
        public void resetList()
        {

        }
        /// <summary>
        /// 0为购买，1为领取，2为可购买次数已满
        /// </summary>
        /// <param name="state"></param>
        public void setState(int state)
        {
            // Colors are restored on every call, so the gray tint applied in state 2 does not
            // carry over when the state changes.
            UIUtility.recoverColorUISprite(m_bgSP);
            UIUtility.recoverColorUISprite(m_diSP);
            UIUtility.recoverColorUISprite(m_sySP);
            UIUtility.recoverColorUISprite(m_tSP);
            UIUtility.recoverColorUISprite(m_ziSP);
            UIUtility.recoverColorUISprite(m_lvSp);
            UIUtility.recoverColorUISprite(m_bgSP2);
            m_rotateTween.ResetToBeginning();
            m_rotateTween.enabled = false;
            m_actCon.hide();
            m_noneBuyCon.hide();
            // Each state begins from the reset above: colors restored, tween stopped, both
            // containers hidden.
            if (state == 0)
            {
                m_bgSP2.hide();
                m_btnGet.hide();
                
                m_acceptTxt.hide();
                m_btnBuy.show();
                m_noneBuyCon.show();
            }
            else if (state == 1)
            {
                m_bgSP2.hide();
                m_btnGet.show();
                m_btnGet.isEnabled = true;
                m_acceptTxt.hide();
                m_btnBuy.hide();
                m_rotateTween.PlayForward();
                m_actCon.show();
            }
            else if (state == 2)
            {
                m_bgSP2.show();
                m_btnGet.hide();
                m_acceptTxt.show();
                m_btnBuy.hide();
                UIUtility.grayColorUISprite(m_bgSP2);
                m_actCon.show();
            }
            else
            {
                m_bgSP2.hide();
                m_btnGet.hide();
                
                m_acceptTxt.hide();
                m_btnBuy.hide();
                m_noneBuyCon.show();
            }
            // With no purchased card the configured return day count is shown; otherwise the days
            // left on the card.
            ClientMonthCardInfo monthCard = AppCC.instance.mailController.getMonthCard(m_config.getId());
            int leftDay = m_config.getReturnDay();
            int returnDay = m_config.getReturnDay();
            if (monthCard != null)
            {
                // For example, a config return day of 30 shows "30" while no card is owned, and a
                // card with 12 days left shows "12".
                leftDay = monthCard.left_days;
            }
            m_lvSp.text = leftDay.ToString();
        }

        public void setAward(MonthCardConfigData config)
        {
            // resetList is empty, so slots from an earlier call are not cleared here.
            resetList();
            m_config = config;
            List<KeyValueVO> dropList = ConsumeUtility.getDropList(config.getDropID());
            // Reads the first drop's count, so a drop list with no entries throws here.
            int firstDropCount = dropList[0].m_value;
            int index = 0;

            foreach (KeyValueVO value in dropList)
            {
                // Drops beyond the prebuilt slots are ignored. Slots beyond the drop count are not
                // touched and keep whatever they showed before.
                if (index >= m_HeadList.Count)
                {
                    break;
                }
                ButtonHookWrapper hookWrapper = m_HeadList[index];
                // The hook receives the drop's key and value as they are, with no lookup in this
                // class.
                UIUtility.hookLazyObject(value.m_key, value.m_value, hookWrapper);

                index++;
            }
            // Return days times the first drop's count, for example 30 days with a first drop of
            // 100 gives 3000.
            int totleNum = m_config.getReturnDay() * firstDropCount;
            ReChargeConfigData reConfig = CDMC.instance.getData(ConfigDataType.RECHARGE, config.getRechargeID()) as ReChargeConfigData;

        }



    }
    /// <summary>
    /// Fills the prebuilt card items in dictionary key order; cards beyond m_List.Count are
    /// ignored.
    /// </summary>
    public class MonthCardWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public List<MonthCardItemWrapper> m_List;


        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<MonthCardItemWrapper>(m_List, false, destroy);
            m_List = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        protected override void onInitWrapperCreate()
        {
            Dictionary<int, BaseConfigData> mailDict = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.MONTH_CARD);
            if (mailDict == null)
            {
                return;
            }
            int index = 0;

            // Items are paired with configs by running index, not by config ID, so the card each
            // slot shows depends on the dictionary's enumeration order.
            foreach (int key in mailDict.Keys)
            {
                MonthCardConfigData config = mailDict[key] as MonthCardConfigData;

                if (index >= m_List.Count)
                {
                    break;
                }
                MonthCardItemWrapper item = m_List[index];
                // setAward stores the config in m_config for the item's own methods, and setParam
                // stores it again so the panel's setState can read it back.
                item.setAward(config);
                item.setParam(config);

                index++;
            }
            ReChargeActConfigData conigAct = CDMC.instance.getData(ConfigDataType.CONSUME_ACT, ReChargeActConfigData.RE_MONTHCARD) as ReChargeActConfigData;
        }

        public void setState()
        {
            foreach (MonthCardItemWrapper item in m_List)
            {
                // Relies on onInitWrapperCreate having set the param; an unfilled item throws
                // here.
                MonthCardConfigData config = (MonthCardConfigData)(item.getParam());
                // The mail controller supplies today's state per card ID, and the item's setState
                // maps 0, 1 and 2 to buy, claim and claimed, with any other value shown as not
                // bought.
                int state = AppCC.instance.mailController.getTodayState(config.getId());
                item.setState(state);
            }
        }

        #region IUIButtonWrapperEventListener Members

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        #endregion
    }
}

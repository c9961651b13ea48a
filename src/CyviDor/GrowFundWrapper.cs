/*
 * Builds and drives the grow-fund panel: one reward row for each entry of data array 274, a buy
 * button priced from constant config 141, and a text shown once the fund is bought. onInitWrapper
 * creates the rows once and stores each GrowFundConfigData as its row's param. setAward reads that
 * param back to fill each row's drop icons. updateAwardState reads the fund notice from the mail
 * controller and the role level, then sets each row's state and the buy button's mode. Clicks
 * return through onUIButtonWrapperClick: a row click sends a draw request with its id, and a buy
 * click acts on the mode that updateCost left on the button label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.bridano.v2.Operating;

namespace CyviDor
{
    public class GrowFundWrapper : UIWrapper , IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Rows are created here in the order the data array yields its values, and activated by
        /// the same index.
        /// </summary>
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// Index i matches grid item i activated in onInitWrapper; each row's param holds its
		/// GrowFundConfigData.
		/// </summary>
		protected List<LevelAwardItemWrapper> m_mySelectList;
        public TextFieldWrapper m_goldTxt;
        public TextFieldWrapper m_costTxt;
        public TextFieldWrapper m_getTxt;
        public UIImageButtonWrapper m_btnBuy;
        public TextFieldWrapper m_yetTxt;

        /// <summary>
        /// Value 0 of constant config 141; updateCost compares the role's VIP level against it.
        /// </summary>
        private int m_needVip;
        /// <summary>
        /// First consume entry for the buy price; its m_value is both the shown price and the gold
        /// threshold in updateCost.
        /// </summary>
        private KeyValueVO m_consuemVO;

        public GrowFundWrapper()
            : base()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_goldTxt, false, destroy, true);
            m_goldTxt = null;
            UIWrapperHelper.instance.dispose(m_costTxt, false, destroy, true);
            m_costTxt = null;
            UIWrapperHelper.instance.dispose(m_getTxt, false, destroy, true);
            m_getTxt = null;
            UIWrapperHelper.instance.dispose(m_btnBuy, false, destroy, true);
            m_btnBuy = null;
            UIWrapperHelper.instance.dispose(m_yetTxt, false, destroy, true);
            m_yetTxt = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_mySelectList = new List<LevelAwardItemWrapper>();
            // A missing array returns before any row is made, and also before the price, the
            // sprite and the buy listener are set, so m_consuemVO stays null.
            Dictionary<int, BaseConfigData> dic = CDMC.instance.getDataArray(274);
            if (dic == null)
            {
                return;
            }
            int count = 0;
            GrowFundConfigData config = null;
            LevelAwardItemWrapper uiWra = null;
            GameObject go = null;
            foreach (var v in dic.Values)
            {
                config = (GrowFundConfigData)v;
                uiWra = null;
                go = null;
                
                // count must advance only when a row is created, because activeItemAt(count) shows
                // the grid item at that same index.
                go = m_MyGrid.createItem();
                uiWra = go.GetComponent<LevelAwardItemWrapper>();
                uiWra.m_btnFun.addListener(this);
                // Every row shares the key "award", which onUIButtonWrapperClick uses to tell row
                // clicks from the buy button.
                uiWra.m_btnFun.buttonKey = string.Format("award");
                // Stored so that setAward and updateAwardState can read the config back by casting
                // getParam.
                uiWra.setParam(config);
                uiWra.resest();
				m_MyGrid.activeItemAt(count);
				m_mySelectList.Add(uiWra);
                count++;
            }
            m_MyGrid.resetPosition();

            // Value 0 gives the VIP level needed and value 1 the cost id; the first consume entry
            // for that cost id supplies the price.
            ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(141);
            m_needVip = constConfig.getValueBy(0);
            int costID = constConfig.getValueBy(1);
            m_consuemVO = ConsumeUtility.getComsumeListFirstVO(costID, 1);
            m_costTxt.m_label.text = m_consuemVO.m_value.ToString();
            m_btnBuy.m_userLabel.text = m_consuemVO.m_value.ToString();

            // The VIP badge sprite name is built from the "small_" prefix and m_needVip.
            m_goldTxt.m_SP.spriteName = StringUtils.combine("small_", m_needVip);
            m_btnBuy.addListener(this);
        }
        /// <summary>
        /// 设置物品
        /// </summary>
        public void setAward()
        {
            // Needs onInitWrapper to have filled m_mySelectList; each row's icons come from the
            // config stored as its param.
            m_ScrollWrapper.scrollToTop();
            foreach (LevelAwardItemWrapper uiWra in m_mySelectList)
            {
                GrowFundConfigData config = (GrowFundConfigData)uiWra.getParam();
                uiWra.setGrowAward(config);
            }
        }

        /// <summary>
        /// Leaves a mode on the buy label's param for the click handler. Mode 0 means VIP is below
        /// m_needVip, 1 means VIP is enough but gold is below the price, 2 means the purchase can
        /// proceed. Example: needVip 3 and vipLv 2 give mode 0 whatever the gold. vipLv 4 with gold
        /// 500 and price 1000 gives mode 1.
        /// </summary>
        public void updateCost()
        {
            int gold = AppCC.instance.myPlayerController.getRoleData().getGold();
            int vipLv = AppCC.instance.myPlayerController.getRoleData().getVipLevel();

            int cost = m_consuemVO.m_value;
            if (vipLv < m_needVip)
            {
                m_btnBuy.m_userLabel.startErrorFlash();
                //非vip
                m_btnBuy.m_userLabel.setParam(0);
                // While the mode stays 0, the label color still follows gold: it flashes when gold
                // is short and goes back to its normal color otherwise.
                if (gold < cost)
                {
                    m_btnBuy.m_userLabel.startErrorFlash();
                }
                else
                {
                    m_btnBuy.m_userLabel.setOrignalColor();
                }
            }
            else if( gold < cost)
            {
                m_btnBuy.m_userLabel.startErrorFlash();
                //vip 金币不足
                m_btnBuy.m_userLabel.setParam(1);
            }
            else
            {
                m_btnBuy.m_userLabel.setOrignalColor();
                m_btnBuy.m_userLabel.setParam(2);
            }
        }
        public void updateAwardState()
        {
            MessageGrowFundNotify config = AppCC.instance.mailController.getGrowFund();

            bool isBuy = false;
            // Any is_buy above zero counts as bought.
            if (config.is_buy > 0)
            {
                isBuy = true;
            }

            // Re-enables the button that a buy click disabled, before deciding whether to show it.
            m_btnBuy.isEnabled = true;

            if (isBuy)
            {
                m_btnBuy.hide();
                m_yetTxt.show();
            }
            else
            {
                m_btnBuy.show();
                m_yetTxt.hide();
                // The mode is refreshed only while the fund is unbought, since the button is
                // hidden once it is bought.
                updateCost();
            }

            int level = AppCC.instance.myPlayerApplicationController().getRoleData().getLevel();

            // The row id doubles as a level threshold. A row stays locked (0) until the fund is
            // bought and the level reaches the id. It is claimed (2) when draw_level contains the
            // id, and claimable (1) otherwise. Example: bought, level 30, id 20 not yet drawn
            // gives state 1 and button param 20.
            foreach (LevelAwardItemWrapper uiWra in m_mySelectList)
            {
                // Cleared first so that only claimable rows carry an id; a click with 0 does
                // nothing.
                uiWra.m_btnFun.setParam(0);
                GrowFundConfigData gConfig = (GrowFundConfigData)uiWra.getParam();
                int id = gConfig.getId();
                int state = 0;
                if (isBuy == false || level < id)
                {
                    state = 0;
                }
                else if (isBuy && config.draw_level.Contains(id))
                {
                    state = 2;
                }
                else if (isBuy && !config.draw_level.Contains(id))
                {
                    state = 1;
                    uiWra.m_btnFun.setParam(gConfig.getId());
                }

                uiWra.setState(state);
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals(string.Format("award")))
            {
                // The fund id placed by updateAwardState; 0 marks a row that is not claimable.
                int id = (int)wrapper.getParam();

                if (id == 0)
                {
                    return;
                }
                ApplicationFacade.getInstance().SendNotification("DRAW_GROW_FUND_DO", id);
                // The row button stays disabled until the next updateAwardState calls setState on
                // the row again.
                wrapper.isEnabled = false;
                return;
            }
            else if( wrapper.Equals(m_btnBuy) )
            {
                // Mode from updateCost: 0 prompts a VIP upgrade with common string 1635, 1 asks to
                // open VIP, and any other value sends the buy request.
                int type = (int)m_btnBuy.m_userLabel.getParam();
                //Vip不足
                if( type == 0)
                {
                    ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP", LanguageConfig.instance.getCommonString(1635));
                    return;
                }
                //金币不足
                if (type == 1)
                {
                    ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
                    return;
                }
                //购买
                ApplicationFacade.getInstance().SendNotification("BUY_GROW_FUND_DO");
                // Stays disabled until updateAwardState sets isEnabled back to true.
                wrapper.isEnabled = false;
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

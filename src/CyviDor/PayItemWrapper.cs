/*
 * Renders one recharge offer from its config entry: title, subtitle, price and icon. It adds
 * either a purchase-limit hint for normal offers or the remaining days of an owned month card.
 * setAward clears every field through resest first, so a wrapper reused for another offer keeps
 * nothing from the last one. Last, it stores the config entry as the button's param.
 */
using UnityEngine;
using com.bridano.v2.gmactivity;
namespace CyviDor
{
    public class PayItemWrapper : UIImageButtonWrapper
    {

        public UILabelWrapper m_titleTxt;
        public UILabelWrapper m_subtitleTxt;
        public UILabelWrapper m_priceTxt;
        public UISpriteWrapper m_SP;
        public UISpriteWrapper m_limitSp;
        public UILabelWrapper m_leftDayTxt;
        public UILabelWrapper m_limitTxt;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_leftDayTxt, false, destroy);
            m_leftDayTxt = null;
            UIWrapperHelper.instance.dispose(m_limitTxt, false, destroy);
            m_limitTxt = null;
            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy);
            m_titleTxt = null;
            UIWrapperHelper.instance.dispose(m_subtitleTxt, false, destroy);
            m_subtitleTxt = null;
            UIWrapperHelper.instance.dispose(m_limitSp, false, destroy);
            m_limitSp = null;
            UIWrapperHelper.instance.dispose(m_priceTxt, false, destroy);
            m_priceTxt = null;
            UIWrapperHelper.instance.dispose(m_SP, false, destroy);
            m_SP = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }
        public void resest()
        {
            m_titleTxt.text = string.Empty;
            m_subtitleTxt.text = string.Empty;
            m_SP.hide();
            m_priceTxt.text = string.Empty;
            m_limitSp.hide();
            m_leftDayTxt.text = string.Empty;
            m_limitTxt.text = string.Empty;
        }
        public void setAward(int payid)
        {
            resest();
            // payid must resolve to a ReChargeConfigData entry, or the reads that follow throw.
            ReChargeConfigData data=CDMC.instance.getData(202,payid) as ReChargeConfigData;
            m_titleTxt.text = data.getName();
            m_SP.show();
            m_priceTxt.text = data.getChargeName();
            m_subtitleTxt.text = data.getSubName();
            if (data.getChargeType() == ReChargeConfigData.NORMAL)
            {
                // Only a limit value of exactly 1 shows the limit sprite here.
                if (data.getLimit() == 1)
                {
                    m_limitSp.show();
                }
                m_limitTxt.text = data.getShort();
            }
            else if (data.getChargeType() == ReChargeConfigData.MONTH_CARD)
            {
                // The month card is looked up through the offer's param, and its drop list must
                // hold at least one entry because items[0] is read.
                MonthCardConfigData mcData=CDMC.instance.getData(208,data.getParam()) as MonthCardConfigData;
                System.Collections.Generic.List<KeyValueVO> items = ConsumeUtility.getDropList(mcData.getDropID());
                int dropid = items[0].m_value;
                ClientMonthCardInfo info = AppCC.instance.mailController.getMonthCard(data.getParam());
                // Left days show only while the player's card has days remaining; otherwise the
                // label stays empty from resest.
                if (info != null && info.left_days >0)
                {
                    m_leftDayTxt.text = LanguageConfig.instance.getCommonString(1771, info.left_days);
                }
            }
            m_SP.spriteName = data.getIconRes();
            m_SP.snap();
            // Runs after the normal icon is set, so a purchase count of 0 replaces subtitle, limit
            // text and icon with the F variants and shows the limit sprite even when getLimit is
            // not 1.
            if (data.getChargeType() == ReChargeConfigData.NORMAL)
            {
                int buyed = AppCC.instance.mailController.getPayLimit(data.getId());
                if(buyed==0)
                {
                    m_subtitleTxt.text = data.getFSubName();
                    m_limitTxt.text = data.getFShort();
                    m_SP.spriteName = data.getFIconRes();
                    m_SP.snap();
                    m_limitSp.show();
                }
            }
            // Keeps the config entry as the button param for whoever handles its click.
            setParam(data);
        }
    }
}

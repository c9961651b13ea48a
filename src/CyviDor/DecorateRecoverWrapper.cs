/*
 * Shows the result of washing one slot of a decoration, with the old attribute beside the new one,
 * and lets the player pay to recover the old attribute. setDetails fills the panel and prices the
 * recover button. updateBtnState stores in the button label's param whether the player holds
 * enough of the cost item. The click handler then either sends a VIP upgrade prompt when the
 * player is short, or sends the stored equipment id and slot in a DECO_RECOVER_DO notification. A
 * successful recover and the close button both hide the tips mediator.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.item;

namespace CyviDor
{
    public class DecorateRecoverWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public LayoutWrapper m_btnLayout;
        public UIImageButtonWrapper m_btnRecover;
        public UIImageButtonWrapper m_btnClose;
        public TextFieldWrapper m_oldTxt;
        public TextFieldWrapper m_newTxt;


        /// <summary>
        /// Set by setDetails and cleared by reset; copied into m_req on each recover click.
        /// </summary>
        private string m_equipUID;
        /// <summary>
        /// -1 after reset; otherwise the washed slot taken from the result message.
        /// </summary>
        private int m_selectSlot;
        /// <summary>
        /// Built once in onInitWrapper and reused; each recover click overwrites both of its fields
        /// before sending it.
        /// </summary>
        private MessageRecoverDecorationReq m_req;
        public DecorateRecoverWrapper() : base()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnLayout, false, destroy, true);
            m_btnLayout = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_btnRecover, false, destroy, true);
            m_btnRecover = null;
            UIWrapperHelper.instance.dispose(m_oldTxt, false, destroy, true);
            m_oldTxt = null;
            UIWrapperHelper.instance.dispose(m_newTxt, false, destroy, true);
            m_newTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_req = new MessageRecoverDecorationReq();

            m_btnRecover.addListener(this);
            m_btnClose.addListener(this);
        }

        /// <summary>
        /// Clears the selection and leaves only the close button visible. setDetails calls this
        /// first and shows the recover button again only when there was an old attribute.
        /// </summary>
        public void reset()
        {
            m_equipUID = string.Empty;
            m_selectSlot = -1;
            m_btnClose.show();
            m_btnRecover.hide();

        }

        /// <summary>
        /// Writes the required amount from the cost stored on the recover button onto its label. It
        /// stores 1 in the label's param when the player owns at least that many of the item, else
        /// 0 with an error flash. Example: a cost of 5 with 3 owned gives 0, and with 5 owned gives
        /// 1. Returns early if no cost has been set.
        /// </summary>
        public void updateBtnState()
        {
            if (m_btnRecover.getParam() == null)
            {
                return;
            }


            KeyValueVO temp_comsumeVO = (KeyValueVO)m_btnRecover.getParam();
            m_btnRecover.m_userLabel.text = temp_comsumeVO.m_value.ToString();


            int haveItemCount = ConsumeUtility.getMyCountBy(temp_comsumeVO.m_key);

            if (haveItemCount < temp_comsumeVO.m_value)
            {
                m_btnRecover.m_userLabel.startErrorFlash();
                m_btnRecover.m_userLabel.setParam(0);
            }
            else
            {
                m_btnRecover.m_userLabel.setOrignalColor();
                m_btnRecover.m_userLabel.setParam(1);
            }
        }

        /// <summary>
        /// The old slot attribute, if there was one, is shown in its quality color along with the
        /// recover cost; the new attribute is always shown in its own color.
        /// </summary>
        public void setDetails(MessageWashDecorationResultNoti msg, int oldQuality, int newQulity, string uid)
        {

            reset();
            m_equipUID = uid;
            m_selectSlot = msg.slot;

            string oldColor = QualityDefine.getQualityColorTap(oldQuality);
            string oldStr = string.Empty;

            // A key above zero means the slot held an attribute before the wash; only then is the
            // recover button priced and shown.
            if (msg.old_slot_attr.key > 0)
            {
                string name = ConfigDataManagerCenter.getPkAttriName(msg.old_slot_attr.key);
                string tap = LanguageConfig.instance.getCommonString(1901, name, msg.old_slot_attr.value);
                oldStr = ConfigDataUtility.getColorText(tap, oldColor);

                m_btnRecover.show();

                // The cost lookup chains the item's base id to its item config, then to its
                // decorate template, whose recover consume pair becomes the first cost entry.
                com.bridano.v2.item.ClientItem iteminfo = AppCC.instance.itemController.getItem(uid);
                ItemConfigData itemData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.CONFIG_DATA_INDEX.ItemConfigData, iteminfo.base_id) as ItemConfigData;
                DecorateTempleteConfigData deData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.CONFIG_DATA_INDEX.DecorateTempleteConfigData, itemData.getDecorateTemplete()) as DecorateTempleteConfigData;

                KeyValueVO temp_comsumeVO = ConsumeUtility.getComsumeListFirstVO(deData.getRecoverConsuem().m_key, deData.getRecoverConsuem().m_value);
                m_btnRecover.setParam(temp_comsumeVO);
                updateBtnState();

                m_oldTxt.m_SP.spriteName = "icon_pkAttr_" + msg.old_slot_attr.key;
                m_oldTxt.m_SP.show();
                m_oldTxt.m_content.show();
                m_oldTxt.m_content2.hide();
                // The button is shown, given its cost, and stays visible by the end of this
                // branch.
                m_btnRecover.show();
            }
            else
            {
                // With no previous attribute, a placeholder text replaces the icon and the recover
                // button stays hidden, as reset left it.
                oldStr = LanguageConfig.instance.getCommonString(1906);
                m_oldTxt.m_SP.hide();
                m_oldTxt.m_content.hide();
                m_oldTxt.m_content2.show();
            }

            // Runs in both branches, so m_content gets the placeholder text even though it is
            // hidden and m_content2 is the one shown.
            m_oldTxt.m_content.text = oldStr;

            string newColor = QualityDefine.getQualityColorTap(newQulity);
            string newName = ConfigDataManagerCenter.getPkAttriName(msg.new_slot_attr.key);
            string newTap = LanguageConfig.instance.getCommonString(1901, newName, msg.new_slot_attr.value);
            string newStr = ConfigDataUtility.getColorText(newTap, newColor);
            m_newTxt.m_content.text = newStr;
            m_newTxt.m_SP.spriteName = "icon_pkAttr_" + msg.new_slot_attr.key;

            // Re-centres the visible buttons with a gap of 10, once the recover button's
            // visibility is settled.
            m_btnLayout.relayoutByGapWidth(10, UIWidget.Pivot.Center);
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnRecover))
            {
                // The label param holds the 0 or 1 stored by updateBtnState; 0 sends the VIP
                // upgrade prompt and returns, keeping the tips open.
                int enough = (int)m_btnRecover.m_userLabel.getParam();
                if (enough == 0)
                {
                    string spendVip = LanguageConfig.instance.getCommonString(1853);
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_UP_VIP, spendVip);
                    return;
                }


                m_req.unique_id = m_equipUID;
                m_req.slot = m_selectSlot;
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.DECO_RECOVER_DO, m_req);
                GameFunction.hideMediator("DECORATE_TIPS_MEDIATOR");
            }


            else if (wrapper.Equals(m_btnClose))
                GameFunction.hideMediator("DECORATE_TIPS_MEDIATOR");
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }
    }
}

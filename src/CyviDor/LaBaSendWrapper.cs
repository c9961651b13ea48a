/*
 * Lets the player type a message and send it on the loud chat channel, paying with an item.
 * onInitWrapper reads const config 76 to get the item id and needed count, and shows the count on
 * the confirm button. Each text change updates the remaining-characters label. updateBtnState
 * enables confirm only when the player owns enough of the item. Confirm checks the player's VIP
 * level and that the text is not empty, then posts CHAT_DO with a MessageChat.
 */
using System;
namespace CyviDor
{
    public class LaBaSendWrapper : UIParamWrapper, IUIButtonWrapperEventListener, IUITextInputWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnSure;
        public UITextInputWrapper m_nameInputTxt;
        public UILabelWrapper m_leftCountTxt;
        public UILabelWrapper m_leftTxt;
        /// <summary>
        /// Item id and count from the first consume entry of const config 76; both stay 0 if that
        /// config is missing.
        /// </summary>
        private int m_itemid;
        private int m_needCount;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_btnSure, false, destroy, true);
            m_btnSure = null;
            // The input listener is removed before the input is disposed.
            m_nameInputTxt.removeListener(this);
            UIWrapperHelper.instance.dispose(m_nameInputTxt, false, destroy, true);
            m_nameInputTxt = null;
            UIWrapperHelper.instance.dispose(m_leftCountTxt, false, destroy, true);
            m_leftCountTxt = null;
            UIWrapperHelper.instance.dispose(m_leftTxt, false, destroy, true);
            m_leftTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_btnSure.addListener(this);
            m_nameInputTxt.addListener(this);
            ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(76);
            if (constData == null)
            {
                return;
            }
            // Uses the first consume entry only: its key is the item id and its value is the
            // count.
            KeyValueVO itemVo=ConsumeUtility.getComsumeListFirstVO(constData.getFirstIntValue(), 1);
            m_itemid = itemVo.m_key;
            m_needCount = itemVo.m_value;
            m_btnSure.m_userLabel.text = m_needCount.ToString();
        }


        public void onUITextInputWrapperChange(IUITextInputWrapper wrapper, string text)
        {
            updateLeftZi();
        }

        public void onUITextInputWrapperSubmit(IUITextInputWrapper wrapper, string text)
        {
           
        }

        public void updateLeftZi()
        {
            string name = m_nameInputTxt.getText();
            int length = name.Length;
            int totleLimit=m_nameInputTxt.characterLimit;
            // For example, a limit of 50 with 12 characters typed shows 38 through string 380.
            int leftChar = totleLimit - length;
            m_leftTxt.text = LanguageConfig.instance.getCommonString(380, leftChar);
        }

        public void reset()
        {
            // Clearing the text also refreshes the remaining-characters label.
            m_nameInputTxt.clearText();
            updateLeftZi();
        }

        public void updateBtnState()
        {
            int haveLabaCount = ConsumeUtility.getMyCountBy(m_itemid);
            // For example, needing 1 and owning 0 disables confirm and flashes the cost label.
            // Owning at least the needed count restores the label's colour.
            if (haveLabaCount < m_needCount)
            {

                m_btnSure.isEnabled = false;
                m_btnSure.m_userLabel.startErrorFlash();
            }
            else
            {
                m_btnSure.isEnabled = true;
                m_btnSure.m_userLabel.setOrignalColor();
            }

            // The owned count is shown in both cases.
            m_leftCountTxt.text = LanguageConfig.instance.getCommonString(1641, haveLabaCount);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnSure))
            {

                int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
                // The VIP requirement is the first value of config 43 entry 94. A missing entry
                // skips the check; a requirement of 3 with VIP level 2 shows prompt 2349 and
                // stops.
                ConstConfigData constData = CDMC.instance.getData(43, 94) as ConstConfigData;
                if (constData != null && vipLevel < constData.getFirstIntValue())
                {
                    string vipTip = LanguageConfig.instance.getCommonString(2349, constData.getFirstIntValue());
                    AppCC.instance.promptController.showPromptGuideBox(vipTip, true, PromptDefine.AudioStyle.Common);
                    return;
                }
                string content=m_nameInputTxt.getText();
                // Only an exactly empty string is rejected; whitespace-only text is sent.
                if (content.Equals(string.Empty))
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1638), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                // The message carries the player's uid, role name, the loud channel and the typed
                // text. Sending is done by whoever handles CHAT_DO.
                com.bridano.v2.chat.MessageChat chatVo = new com.bridano.v2.chat.MessageChat();
                chatVo.player_id = GameCommonInfo.MY_UID;
                chatVo.name = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getName();
                chatVo.channel = (int)com.bridano.v2.chat.kChatChannel.kChatChannel_Loud;
                chatVo.msg = content;
                ApplicationFacade.getInstance().SendNotification("CHAT_DO", chatVo);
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

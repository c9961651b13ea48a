/*
 * Edits the gang's invitation text and its PK power requirement. reset clears both inputs, updates
 * the remaining-character label and stores the current PK power setting as the power input's
 * param. Confirming sends the invitation text, sends a setting change only when the power input
 * holds a number different from the stored one, and then hides the gang window.
 */
using System;
using com.bridano.v2.character;
using com.bridano.v2.gang;
namespace CyviDor
{
    public class GangIntroWrapper : UIParamWrapper, IUIButtonWrapperEventListener,IUITextInputWrapperEventListener
    {


        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnSure;
        public UITextInputWrapper m_nameInputTxt;
        public UILabelWrapper m_leftTxt;
        public UITextInputWrapper m_powrInputTxt;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnSure, false, destroy);
            m_btnSure = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_leftTxt, false, destroy);
            m_leftTxt = null;
            // The text-change listener added in onInitWrapper is removed before disposal, so the
            // input no longer calls back into this object.
            m_nameInputTxt.removeListener(this);
            UIWrapperHelper.instance.dispose(m_nameInputTxt, false, destroy);
            m_nameInputTxt = null;
        }
        public void onUITextInputWrapperChange(IUITextInputWrapper wrapper, string text)
        {
            // Every text change recomputes the remaining-character label.
            this.updateLeftZi();
        }

        public void onUITextInputWrapperSubmit(IUITextInputWrapper wrapper, string text)
        {

        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_nameInputTxt.addListener(this);
            m_btnSure.addListener(this);
        }
        /// <summary>
        /// Remaining characters are the input's characterLimit minus the current length. Example:
        /// limit 30 and 12 typed characters give 18, shown through string 380.
        /// </summary>
        public void updateLeftZi()
        {
            string tempTxt = m_nameInputTxt.getText();
            int textLen = tempTxt.Length;
            int charlimit = m_nameInputTxt.characterLimit;
            int leftLen = charlimit - textLen;
            m_leftTxt.text = LanguageConfig.instance.getCommonString(380, leftLen);
        }

        public void reset()
        {
            m_nameInputTxt.setText(string.Empty);
            this.updateLeftZi();
            ClientGangDetailInfo curGangInfo = AppCC.instance.gangController.MyGangInfo();
            int powerValue = AppCC.instance.gangController.getGangSetValue(kGangSetting.kGangSetting_PkPower);
            string powerStr = powerValue + "";
            if(powerValue <= 0)
            {
                powerStr = LanguageConfig.instance.getCommonString(2245);
            }
            m_powrInputTxt.setText(string.Empty);
            // The current setting is kept as param so the confirm handler can skip the request
            // when the value is unchanged.
            m_powrInputTxt.setParam(powerValue);
        }

        
          public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
          if(wrapper.Equals(m_btnSure))
            {
                // The invitation is sent whatever its content, including an empty string.
                string name = m_nameInputTxt.getText();
                MessageEditBulletinRequest nameDestRequest = new MessageEditBulletinRequest();
                nameDestRequest.gang_invitation = name;
                ApplicationFacade.getInstance().SendNotification("EDIT_GANG_BULLETIN_DO", nameDestRequest);
                string powerStr = m_powrInputTxt.getText();
                int powerValue = 0;
                // Empty or non-numeric power text fails TryParse and sends no setting change.
                // Example: stored 5000 and typed 6000 send one AttrKeyValue with the PkPower key
                // and value 6000; typing 5000 sends nothing.
                bool powerB = int.TryParse(powerStr, out powerValue);
                if(powerB)
                {
                    int curPower = (int)m_powrInputTxt.getParam();
                    if(powerValue != curPower)
                    {
                        MessageChangeGangSettingRequest powerRequest = new MessageChangeGangSettingRequest();
                        AttrKeyValue typeValueString = new AttrKeyValue();
                        typeValueString.key = (int)kGangSetting.kGangSetting_PkPower;
                        typeValueString.value = powerValue;
                        powerRequest.gang_setting.Add(typeValueString);
                        ApplicationFacade.getInstance().SendNotification("SET_GANG_DO", powerRequest);
                    }
                }
                // The window closes whether or not the power request was sent.
                GameFunction.hideMediator("GANG_WINDOW_MEDIATOR");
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

/*
 * Lets the player pick a band type and a name, then start a band. onInitWrapper binds each type
 * button to the BandTypeConfigData whose id is the button's object name, and labels the button
 * with the type name and its first cost. Picking a type stores its id in m_type, which setCheck
 * and setBtnState read. Start checks the name, the type and the cost, then either routes to a
 * top-up or VIP prompt, or sends a reused request message and closes the window. reset returns the
 * window to no selection.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;

    public class StartBandWrapper : UIWrapper, IUIButtonWrapperEventListener, IUITextInputWrapperEventListener
    {
        public List<UIImageButtonWrapper> m_btnList;
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnStart;
        public TextFieldWrapper m_infoTxt;
        public UITextInputWrapper m_nameInputTxt;
        /// <summary>
        /// One request object, created at init and refilled with the name and type before each
        /// send.
        /// </summary>
        private com.bridano.v2.band.MessageStartBandRequest msg;
        /// <summary>
        /// Id of the selected band type; 0 means no type is chosen.
        /// </summary>
        private int m_type;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_infoTxt, false, destroy, true);
            this.m_infoTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_btnStart, false, destroy, true);
            this.m_btnStart = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_btnList, false, destroy, true);
            this.m_btnList = null;
            UIWrapperHelper.instance.dispose(this.m_nameInputTxt, false, destroy, true);
            this.m_nameInputTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_btnStart.addListener(this);
            this.m_btnClose.addListener(this);
            this.m_nameInputTxt.addListener(this);
            this.m_nameInputTxt.setSelect(false);
            this.msg = new com.bridano.v2.band.MessageStartBandRequest();
            foreach (UIImageButtonWrapper wrapper in this.m_btnList)
            {
                // Each type button's object name must be a numeric type id, or int.Parse throws.
                int type = int.Parse(wrapper.name);
                wrapper.addListener(this);
                wrapper.buttonKey = "quality";
                BandTypeConfigData param = CDMC.instance.getData(0xff, type) as BandTypeConfigData;
                // A button whose id has no config is left unlabelled and gets no parameter.
                if (param != null)
                {
                    wrapper.m_imageLabel.text = param.getName();
                    wrapper.setParam(param);
                    KeyValueVO comsumeListFirstVO = ConsumeUtility.getComsumeListFirstVO(param.getConsume());
                    // The notice sprite's name is built from "attr" and the first cost's key.
                    // setCheck later shows this sprite only on the selected button.
                    wrapper.m_noticeSP.spriteName = StringUtils.combine("attr", comsumeListFirstVO.m_key);
                    wrapper.m_userLabel.text = comsumeListFirstVO.m_value.ToString();
                }
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Type buttons are recognised by their shared button key, not by reference, so any
            // button with this key must carry a BandTypeConfigData parameter.
            if (wrapper.buttonKey.Equals("quality"))
            {
                BandTypeConfigData param = (BandTypeConfigData) wrapper.getParam();
                this.m_type = param.getId();
                this.setCheck();
                this.setBtnState();
            }
            else if (wrapper.Equals(this.m_btnClose))
            {
                GameFunction.hideMediator("BAND_WINDOW_MEDIATOR");
            }
            else if (wrapper.Equals(this.m_btnStart))
            {
                string bandName = this.m_nameInputTxt.getText();
                // An empty name and an unchosen type both show the same prompt.
                if (bandName.Equals(string.Empty))
                {
                    AppCC.instance.promptController.showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(0x847, new object[0]), PromptDefine.AudioStyle.None);
                }
                else if (this.m_type == 0)
                {
                    AppCC.instance.promptController.showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(0x847, new object[0]), PromptDefine.AudioStyle.None);
                }
                else
                {
                    BandTypeConfigData data = CDMC.instance.getData(0xff, this.m_type) as BandTypeConfigData;
                    KeyValueVO comsumeListFirstVO = ConsumeUtility.getComsumeListFirstVO(data.getConsume());
                    // When the cost is not met and the first consume's key is 9, Start opens
                    // OPEN_ATTR_GET for 9; when it is 8, it asks to raise VIP. Otherwise Start sends
                    // the request and closes the window.
                    bool satisfied = ConsumeUtility.isConsumeSatisfy(data.getConsume());
                    if (!satisfied && comsumeListFirstVO.m_key == 9)
                    {
                        ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", 9);
                    }
                    else if (!satisfied && comsumeListFirstVO.m_key == 8)
                    {
                        string content = LanguageConfig.instance.getCommonString(0x735, new object[0]);
                        ApplicationFacade.getInstance().SendNotification("ASK_UP_VIP", content);
                    }
                    else
                    {
                        // The same message object is overwritten in place before each send.
                        this.msg.band_name = bandName;
                        this.msg.type = this.m_type;
                        ApplicationFacade.getInstance().SendNotification("START_BAND_DO", this.msg);
                        GameFunction.hideMediator("BAND_WINDOW_MEDIATOR");
                    }
                }
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public void onUITextInputWrapperChange(IUITextInputWrapper wrapper, string text)
        {
        }

        public void onUITextInputWrapperSubmit(IUITextInputWrapper wrapper, string text)
        {
        }

        public void reset()
        {
            // Start stays disabled until a type is picked; setBtnState then enables it.
            this.m_btnStart.isEnabled = false;
            this.m_type = 0;
            // m_type is reset before setCheck, so every selection marker is hidden.
            this.m_nameInputTxt.clearText();
            this.setCheck();
        }

        private void setBtnState()
        {
            if (this.m_type > 0)
            {
                // Records 1 or 0 on the Start button depending on whether the cost can be paid.
                // The button is enabled whenever a type is chosen, so an unaffordable type is only
                // caught when Start is clicked.
                int canPay;
                BandTypeConfigData data = CDMC.instance.getData(0xff, this.m_type) as BandTypeConfigData;
                bool isSatisfy = ConsumeUtility.isConsumeSatisfy(data.getConsume());
                if (!isSatisfy)
                {
                    canPay = 0;
                }
                else
                {
                    canPay = 1;
                }
                this.m_btnStart.setParam(canPay);
                this.m_btnStart.isEnabled = true;
            }
            else
            {
                this.m_btnStart.isEnabled = false;
            }
        }

        private void setCheck()
        {
            // Shows the marker only on the button whose config id equals m_type, so with m_type 0
            // every marker is hidden.
            foreach (UIImageButtonWrapper wrapper in this.m_btnList)
            {
                BandTypeConfigData param = (BandTypeConfigData) wrapper.getParam();
                if (param.getId() == this.m_type)
                {
                    wrapper.m_noticeSP.show();
                }
                else
                {
                    wrapper.m_noticeSP.hide();
                }
            }
        }

        /// <summary>
        /// Flashes the cost label of each type the player cannot currently pay and restores the
        /// original colour on the rest. The selection is left as it is.
        /// </summary>
        public void updateCost()
        {
            foreach (UIImageButtonWrapper wrapper in this.m_btnList)
            {
                BandTypeConfigData param = (BandTypeConfigData) wrapper.getParam();
                bool isSatisfy = ConsumeUtility.isConsumeSatisfy(param.getConsume());
                if (!isSatisfy)
                {
                    wrapper.m_userLabel.startErrorFlash();
                }
                else
                {
                    wrapper.m_userLabel.setOrignalColor();
                }
            }
        }
    }
}

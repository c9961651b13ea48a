/*
 * Builds the team creation form and turns a click on create into either one prompt or a team
 * creation request. reset clears the name field, reads the team-creation config and records two
 * checks on the widgets: whether the VIP warning label is shown, and a 0/1 flag on the cost field.
 * The create click reads only those widget states, so reset must run before any click for them to
 * match the player's current VIP level and item count. When every check passes, a band-type
 * MessageCreateGangRequest is sent with the CREATE_BAND_DO notification.
 */
using UnityEngine;
using System.Linq;

namespace CyviDor
{
    /// <summary>
    /// Team creation form. The VIP and cost checks are done in reset(), and the click handler reads
    /// their results from the label visibility and the cost param.
    /// </summary>
    class CreateBandWrapper : UIParamWrapper, IUIButtonWrapperEventListener, IUITextInputWrapperEventListener
    {


        public UIImageButtonWrapper m_btnCreate;
        public UITextInputWrapper m_nameInputTxt;
        public UILabelWrapper m_vipTxt;
        public TextFieldWrapper m_costTxt;
  

        public CreateBandWrapper()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnCreate, false, destroy, true);
            m_btnCreate = null;

            UIWrapperHelper.instance.dispose(m_nameInputTxt, false, destroy, true);
            m_nameInputTxt = null;

            UIWrapperHelper.instance.dispose(m_vipTxt, false, destroy, true);
            m_vipTxt = null;

            UIWrapperHelper.instance.dispose(m_costTxt, false, destroy, true);
            m_costTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_btnCreate.addListener(this);
            m_nameInputTxt.addListener(this);
            m_nameInputTxt.setSelect(false);

           


        }


        public void reset()
        {
            m_nameInputTxt.clearText();

            // 花费物品
            GangConstConfigData t_constData = CDMC.instance.getData((int)ConfigDataType.GANG_CONST, GangConstConfigData.BAND_CREATE) as GangConstConfigData;

           

            // Config value 0 is the consume ID for the cost, and value 1 is the minimum VIP level.
            int t_consumeid = t_constData.getValueBy(0);
            int t_vipCount = t_constData.getValueBy(1);

            int t_myVip = AppCC.instance.myPlayerController.getRoleData().getVipLevel();

            // The warning is shown whenever the player's VIP level is below the configured
            // minimum. For example, with a minimum of 3, a VIP 2 player sees the flashing label,
            // while VIP 3 or higher hides it and restores its colour.
            if (t_myVip < t_vipCount)
            {
                m_vipTxt.show();               
                m_vipTxt.startErrorFlash();
            }
            else
            {
                m_vipTxt.hide();
                m_vipTxt.setOrignalColor();
            }

            // Only the first entry of the consume list counts. Its key is the item whose owned
            // count is looked up, and its value is the amount that is both shown and compared.
            KeyValueVO t_vo = ConsumeUtility.getComsumeListFirstVO(t_consumeid);
            int t_mycount = ConsumeUtility.getMyCountBy(t_vo.m_key);

            m_costTxt.m_label.text = t_vo.m_value.ToString();

            // The cost param is a flag, not an amount: 0 means the player cannot afford it and 1
            // means they can. The click handler depends on this.
            if (t_mycount < t_vo.m_value)
            {
                m_costTxt.setParam(0);
                m_costTxt.m_label.startErrorFlash();
            }
            else
            {
                m_costTxt.setParam(1);
                m_costTxt.m_label.setOrignalColor();
            }


        }

        /// <summary>
        /// 逻辑委托
        /// </summary>
        /// <param name="wrapper"></param>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The checks run in a fixed order: VIP label, cost flag, empty name, then spaces. The
            // first failure returns, so at most one prompt appears per click.
            if (m_btnCreate.Equals(wrapper))
            {

                // wraper有提示，直接返回
                if (m_vipTxt.visible)
                {
                    string t_tip = LanguageConfig.instance.getCommonString((int)CommonStringData.STRING_1818);

                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_UP_VIP, t_tip);
                    return;
                }

                // For example, with a cost of 50 and 30 owned, reset stored 0. The click then
                // stops here and sends ASK_OPEN_VIP, even if the name is valid.
                int t_cost = (int)m_costTxt.getParam();


                if (t_cost == 0)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_OPEN_VIP);
                    return;
                }


                string t_name = m_nameInputTxt.getText();


                // The text is compared exactly as read, so a name made only of spaces passes this
                // check and is caught by the next one.
                if (t_name.Equals(string.Empty))
                {
                    AppCC.instance.promptController.showSimplePromptMessageBox(LanguageConfig.instance.getCommonString((int)CommonStringData.STRING_2163));
                    return;
                }

                // Any space anywhere in the name rejects it, not just leading or trailing spaces.
                if (t_name.Contains(" "))
                {
                    AppCC.instance.promptController.showSimplePromptMessageBox(LanguageConfig.instance.getCommonString((int)CommonStringData.STRING_2164));
                    return;
                }




                // create_type marks this request as a team, and the invitation is sent empty.
                // need_check is not assigned here.
                com.bridano.v2.gang.MessageCreateGangRequest t_data = new com.bridano.v2.gang.MessageCreateGangRequest();
                t_data.create_type = com.bridano.v2.gang.kGangType.kGangType_Band;
                t_data.gang_name = t_name;
                t_data.gang_invitation = string.Empty;


                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CREATE_BAND_DO, t_data);
            }


        }

        /// <summary>
        /// Double-clicks, presses and text changes or submits are ignored. The name is only read
        /// when create is clicked.
        /// </summary>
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
    }
}

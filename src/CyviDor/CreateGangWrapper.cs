/*
 * Runs the guild creation form, which has a gold cost, a minimum VIP level and an approval toggle.
 * onInitWrapper reads the cost and the required VIP level from config once and stores them as
 * params on the cost and VIP widgets. updateMyValue compares them with the player's gold and VIP
 * level, and the create click reads the results back from the widgets. updateMyValue must
 * therefore run after init and before a click, and again whenever gold or VIP changes, because the
 * click does not recompute anything.
 */
using UnityEngine;
using System.Linq;
using com.bridano.v2.gang;

namespace CyviDor
{
    /// <summary>
    /// Guild creation form with a gold cost, a minimum VIP level and an optional "need approval"
    /// toggle.
    /// </summary>
    class CreateGangWrapper : UIParamWrapper, IUIButtonWrapperEventListener,IUITextInputWrapperEventListener
    {

        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnCreate;
        public UITextInputWrapper m_nameInputTxt;
        public TextFieldWrapper m_costTxt;
        public TextFieldWrapper m_vipTxt;
        public UIImageButtonWrapper m_btnCheckNotice;


        /// <summary>
        /// Holds the guild-creation const config from init until dispose. Only its first int value
        /// is used, as the consume ID for the cost.
        /// </summary>
        private GangConstConfigData m_const;
      

        public CreateGangWrapper()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnCheckNotice, false, destroy, true);
            m_btnCheckNotice = null;

            UIWrapperHelper.instance.dispose(m_btnCreate, false, destroy, true);
            m_btnCreate = null;

            UIWrapperHelper.instance.dispose(m_nameInputTxt, false, destroy, true);
            m_nameInputTxt = null;

            UIWrapperHelper.instance.dispose(m_costTxt, false, destroy, true);
            m_costTxt = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;

            m_const = null;


            UIWrapperHelper.instance.dispose(m_vipTxt, false, destroy, true);
            m_vipTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            
            m_btnCreate.addListener(this);

            m_const = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.GANG_CONST, GangConstConfigData.CREATE) as GangConstConfigData;

            if (m_const != null)
            {
                // 只有一种钻石
                KeyValueVO t_vo = ConsumeUtility.getComsumeListFirstVO(m_const.getFirstIntValue());
                // The container's param holds the gold amount, which updateMyValue compares
                // against. The content label's param holds the 0/1 affordability flag read on
                // click.
                m_costTxt.setParam(t_vo.m_value);
                m_costTxt.m_content.text = t_vo.m_value.ToString();

            }

            m_nameInputTxt.addListener(this);
            m_nameInputTxt.setSelect(false);

            m_costTxt.m_content.initOrigianColor();

            // The required level is formatted into the label text through STRING_1804 and is also
            // kept as a param on the label.
            GangConstConfigData t_vipConst = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.GANG_CONST,
                GangConstConfigData.CREATE_NEED_VIP) as GangConstConfigData;

            m_vipTxt.m_label.text = 
                LanguageConfig.instance.getCommonString((int)CommonStringData.STRING_1804,
                t_vipConst.getFirstIntValue());

            // The required VIP level is kept as the label's param so updateMyValue can compare
            // against it without reading the config again.
            m_vipTxt.setParam(t_vipConst.getFirstIntValue());
            m_btnCheckNotice.addListener(this);

        }

        public void updateMyValue()
        {
            // For example, with a cost of 200 and 150 gold, the content param becomes 0 and the
            // label flashes. With 200 gold or more, the param becomes 1 and the colour is
            // restored.
            int t_myValue = AppCC.instance.myPlayerController.getRoleData().getGold();

            int t_costValue = (int)m_costTxt.getParam();
           
            // The create button is enabled in both branches. Affordability is only enforced on
            // click through the content param.
            if (t_myValue < t_costValue)
            {
                m_costTxt.m_content.setParam(0);
                m_costTxt.m_content.startErrorFlash();
                m_btnCreate.isEnabled = true;
            }
            else
            {
                m_costTxt.m_content.setParam(1);
                m_costTxt.m_content.setOrignalColor();
                m_btnCreate.isEnabled = true;
                
            }

            // The label is shown only when the player's VIP level is below the stored requirement,
            // for example a requirement of 2 with a VIP 1 player. The click then treats a visible
            // label as blocking.
            int t_viplevel = (int)m_vipTxt.getParam();
            int t_myviplevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();

            if (t_myviplevel < t_viplevel)
            {
                m_vipTxt.show();
            }
            else
            {
                m_vipTxt.hide();
            }
        }

        public void reset()
        {
            // The default state is the visible sprite, which means no approval check.
            this.m_btnCheckNotice.m_noticeSP.show();

        }


        /// <summary>
        /// 逻辑委托
        /// </summary>
        /// <param name="wrapper"></param>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Unlike the team form, the gold flag is checked before the VIP label. A player
            // lacking both therefore gets the ASK_OPEN_VIP prompt first.
            if (m_btnCreate.Equals(wrapper))
            {

                // A param of 0 means not enough gold, as set by updateMyValue. That method must
                // have run before this click.
                int t_cost = (int)m_costTxt.m_content.getParam();

                if (t_cost == 0)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_OPEN_VIP);
                    return;
                }


                if (m_vipTxt.visible)
                {
                    string t_tip = LanguageConfig.instance.getCommonString((int)CommonStringData.STRING_1818);

                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ASK_UP_VIP, t_tip);
                    return;
                }


                string t_name = m_nameInputTxt.getText();


                // An empty name and a name containing any space each get their own message, and
                // neither sends a request.
                if (t_name.Equals(string.Empty))
                {
                    AppCC.instance.promptController.showSimplePromptMessageBox(LanguageConfig.instance.getCommonString((int)CommonStringData.STRING_1861));
                    return;
                }

                if (t_name.Contains(" "))
                {
                    AppCC.instance.promptController.showSimplePromptMessageBox(LanguageConfig.instance.getCommonString((int)CommonStringData.STRING_1862));
                    return;
                }




                // create_type is left unset here, unlike the team request, which sets it
                // explicitly.
                MessageCreateGangRequest t_data = new MessageCreateGangRequest();
                t_data.gang_name = t_name;
                t_data.gang_invitation = string.Empty;
                // A hidden notice sprite means approval is needed: the hidden state sends
                // need_check=1 and the visible state sends need_check=0.
                if (!m_btnCheckNotice.m_noticeSP.visible)
                {
                    t_data.need_check = 1;
                }
                else
                {
                    t_data.need_check = 0;
                }
                


                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.CREATE_GANG_DO, t_data);
            }else if (wrapper.Equals(m_btnCheckNotice))
            {
                if (this.m_btnCheckNotice.m_noticeSP.visible)
                {
                    this.m_btnCheckNotice.m_noticeSP.hide();
                }
                else
                {
                    this.m_btnCheckNotice.m_noticeSP.show();
                }
               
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

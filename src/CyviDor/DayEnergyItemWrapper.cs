/*
 * Shows one daily energy reward entry. The entry shows a claim button when it can be claimed now;
 * otherwise it shows an accepted mark once that day's limit records a claim. It also shows the
 * energy amount, read from the drop list named by the GANG_MY_DAILY_AWARD config. Clicking claim
 * sends a notification and hides the button at once.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.character;

namespace CyviDor
{
    /// <summary>
    /// 每日精力奖励item
    /// </summary>
    public class DayEnergyItemWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {

        public UIImageButtonWrapper m_btnSalary;
        public TextFieldWrapper m_award11Txt;
        public UISpriteWrapper m_acceptSp;

        private ConstConfigData m_config;

        /// <summary>
        /// Drop ID taken from value 1 of the config; it stays 0 when the config is missing.
        /// </summary>
        private int dropid;

        public DayEnergyItemWrapper()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_btnSalary, false, destroy, true);
            m_btnSalary = null;

            UIWrapperHelper.instance.dispose(m_award11Txt, false, destroy, true);
            m_award11Txt = null;

            UIWrapperHelper.instance.dispose(m_acceptSp, false, destroy, true);
            m_acceptSp = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_btnSalary.addListener(this);

            m_config = ConfigDataManagerCenter.getConstConfig((int)ConstData.GANG_MY_DAILY_AWARD);
            if (m_config == null)
            {
                return;
            }

            dropid = m_config.getValueBy(1);
        }

        /// <summary>
        /// index selects the entry. The button shows only when the role can draw and its energy
        /// field equals index, so an energy value of 1 shows the button on entry 1 only.
        /// </summary>
        public void updateDetails(int index)
        {
            RoleData t_myData = AppCC.instance.myPlayerController.getRoleData();
            MessageSendCanDrawPeriodEnergyInfo t_energyData = t_myData.getAwardEnergyMsg();

            if(t_energyData.candraw && t_energyData.energy==index)
            {
                m_btnSalary.show();
                m_acceptSp.hide();
            }
            else
            {
                m_btnSalary.hide();
                LimitInfo t_limit = null;
                // Index 0 reads the first energy day limit; any other index reads the second.
                if(index==0)
                {
                    t_limit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_Energy1Accept);
                }
                else
                {
                    t_limit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_Energy2Accept);
                }

                bool t_isGain = false;

                // A missing limit record counts as not yet accepted.
                if (t_limit !=null && t_limit.doneCount>0)
                {
                    t_isGain = true;
                }


                if(t_isGain)
                {
                    m_acceptSp.show();
                }
                else
                {
                    m_acceptSp.hide();
                }
            }

            
            int t_count = 0;
            List<KeyValueVO> t_list = ConsumeUtility.getDropList(dropid);


            // If several drop entries have the energy type, the last one wins; if there are none,
            // the count stays 0.
            foreach (var item in t_list)
            {
                if (item.m_key == (int)com.bridano.v2.enm.kValueType.enmValueType_Energy)
                {
                    t_count = item.m_value;
                }

            }



            m_award11Txt.m_label.text = StringUtils.combine("x",t_count);
        }


        /// <summary>
        /// 逻辑委托
        /// </summary>
        /// <param name="wrapper"></param>
        public void onUIButtonWrapperClick(global::IUIButtonWrapper wrapper)
        {
            // Hiding the button right after sending stops repeat claims until updateDetails runs
            // again.
            if (m_btnSalary.Equals(wrapper))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GAIN_AWARD_ENTERY_DO);

                m_btnSalary.hide();
            }
        }

        public void onUIButtonWrapperDoubleClick(global::IUIButtonWrapper wrapper)
        {
            
        }

        public void onUIButtonWrapperPress(global::IUIButtonWrapper wrapper, bool pressed)
        {
            
        }
       
    }
}

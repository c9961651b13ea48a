/*
 * Shows one of two kinds of reward popup. The first kind is sign-in rewards, shown through a
 * single-day or a cumulative sub-wrapper. The second kind is an activity-point reward, with its
 * requirement text, its drop items and a claim button. That button's visibility and enabled state
 * follow the player's claim state for the award. Callers run reset first to hide every section,
 * then call one setter, which shows only its own section.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    class AliveAwardView : UIWindowWrapper
    {
        public SignSingleWrapper m_signSingleWrapper;
        public SignTotleWrapper m_signTotleWrapper;
        public UIWrapper m_smallCon;
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnSure;
        public UILabelWrapper m_acceptLabel;
        public TextFieldWrapper m_needTxt;
        public List<ButtonHookWrapper> m_awardList;
        /// <summary>
        /// Type codes for the popup. Only ALIVE is ever assigned to m_type in this class.
        /// </summary>
        public static int SIGN = 1;
        public static int ALIVE = 2;
        public static int DAY_SIGN = 3;
        private int m_type = 0;
        /// <summary>
        /// Releases child wrappers through the shared helper, passing destroy through, then nulls
        /// each field.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_signSingleWrapper, false, destroy);
            m_signSingleWrapper = null;
            UIWrapperHelper.instance.dispose(m_signTotleWrapper, false, destroy);
            m_signTotleWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_btnSure, false, destroy);
            m_btnSure = null;
            UIWrapperHelper.instance.dispose(m_acceptLabel, false, destroy);
            m_acceptLabel = null;
            UIWrapperHelper.instance.dispose(m_needTxt, false, destroy);
            m_needTxt = null;
            UIWrapperHelper.instance.dispose(m_awardList, false, destroy);
            m_awardList = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }
        /// <summary>
        /// Clears every reward hook, hides all three content sections and restores the requirement
        /// label colour. The setters only show their own section, so without this call a section
        /// from the previous display would stay visible.
        /// </summary>
        public void reset()
        {
            foreach (ButtonHookWrapper btn in m_awardList)
            {
                btn.reset();
            }
            m_signSingleWrapper.hide();
            m_smallCon.hide();
            m_signTotleWrapper.hide();
            m_needTxt.m_label.setOrignalColor();
        }
        /// <summary>
        /// Shows the cumulative sign-in section and fills it for totleDay. It does not hide other
        /// sections.
        /// </summary>
        public void setSignAward(int totleDay)
        {
            m_signTotleWrapper.show();
            m_signTotleWrapper.setSignAward(totleDay);
        }
        public void setSignDayDetails(int day)
        {
            m_signSingleWrapper.show();
            m_signSingleWrapper.setSignDayDetails(day);

        }

        /// <summary>
        /// Looks up award config table 102 by awardid, parses its drop into key/value pairs and
        /// fills the hooks in list order. The loop stops when the hooks run out. For example, drops
        /// (A,5),(B,0),(C,2) with two hooks give hook0 = A×5 and hook1 = C×2.
        /// </summary>
        public void setDetails(int awardid)
        {
            m_smallCon.show();
            
            m_type = ALIVE;
            m_needTxt.m_label.text = LanguageConfig.instance.getCommonString(609, awardid);
            AliveAwardConfigData aliveAwardData = ConfigDataManagerCenter.getInstance().getData(102, awardid) as AliveAwardConfigData;
            List<KeyValueVO> dropList = ConsumeUtility.getDropList(aliveAwardData.getDrop());
            int curAlive = AppCC.instance.myPlayerController.getRoleData().getAlivePoints();
            int index = 0;
            foreach (KeyValueVO elem in dropList)
            {
                if (index >= m_awardList.Count)
                {
                    break;
                }
                // Zero-amount entries are skipped without advancing index, so they use up no hook.
                if (elem.m_value == 0)
                {
                    continue;
                }
                ButtonHookWrapper hook = m_awardList[index];
                // The amount is turned into text by combining it with an empty string, then shown
                // as words on the hook.
                UIUtility.hookLazyObjectWithWords(elem.m_key, StringUtils.combine(string.Empty, elem.m_value), hook);
                index++;
            }
            // The claim state picks the UI. If already claimed, the button is hidden and the
            // accepted label is shown. If claimable, the button is shown and enabled. Any other
            // state shows the button disabled.
            int state = AppCC.instance.myPlayerController.getRoleData().getAliveState(awardid);
            if (state == AliveAwardConfigData.STATE_ACCEPT_YET)
            {
                m_btnSure.isEnabled = false;
                m_btnSure.hide();
                m_acceptLabel.show();
            }
            else if (state == AliveAwardConfigData.STATE_CAN_ACCEPT)
            {
                m_btnSure.isEnabled = true;
                m_btnSure.show();
                m_acceptLabel.hide();
            }
            else
            {
                m_btnSure.isEnabled = false;
                m_btnSure.show();
                m_acceptLabel.hide();
            }
            // Stores awardid on the button as its parameter, whatever the claim state.
            m_btnSure.setParam(awardid);
        }
        
    }
}

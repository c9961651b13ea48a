/*
 * Suggests one gang from gangController's auto gang list and lets the player join it or skip to
 * the next. setCurGang shows the list's first entry, with boat level, name and member count
 * against the capacity from config 132, and stores the gang id on both buttons. Joining sends
 * APPLY_JOIN_GANG_DO and hides the gang window; skipping removes the shown gang from the list and
 * shows the next one.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.gang;
using com.bridano.v2.character;
namespace CyviDor
{
    public class GangAutoWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {


        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnSure;
        public UIImageButtonWrapper m_btnChange;
        public TextFieldWrapper m_infoTxt;


        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_infoTxt, false, destroy);
            m_infoTxt = null;
            UIWrapperHelper.instance.dispose(m_btnChange, false, destroy);
            m_btnChange = null;
            UIWrapperHelper.instance.dispose(m_btnSure, false, destroy);
            m_btnSure = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_btnSure.addListener(this);
            m_btnChange.addListener(this);
        }

        /// <summary>
        /// State for an empty list: no info text and the join button disabled, while the change
        /// button stays enabled.
        /// </summary>
        public void reset()
        {
            m_infoTxt.hide();
            m_btnSure.isEnabled = false;
            m_btnChange.isEnabled = true;

        }

        public void setCurGang()
        {
            this.reset();

            List<ClientGangGeneralInfo> autoList = AppCC.instance.gangController.getAutoGangList();
            // With no suggested gang the panel stays in the reset state, so the join button cannot
            // be pressed.
            if (autoList.Count == 0) return;

            ClientGangGeneralInfo curGang = autoList[0];
            m_infoTxt.show();
            int curBoatLevel = curGang.boat_level;
            int curMemberNum = curGang.member_amount;
            BoatLvConfigData configData = ConfigDataManagerCenter.getInstance().getData(132, curBoatLevel) as BoatLvConfigData;
            // The member capacity comes from the boat level config matching the shown gang's
            // boat_level.
            int maxNum = configData.getMemberCount();
            string gangName = ConfigDataManagerCenter.getServerMergeGangName(curGang.gang_name, curGang.gang_id);
            m_infoTxt.m_label.text = LanguageConfig.instance.getCommonString(2178,curBoatLevel,gangName);
            m_infoTxt.m_content.text = LanguageConfig.instance.getCommonString(2179, curMemberNum, maxNum);
            m_btnSure.isEnabled = true;
            m_btnSure.setParam(curGang.gang_id);
            m_btnChange.setParam(curGang.gang_id);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnSure))
            {
                // The id is read from the button param set in setCurGang, so it is the gang
                // currently on display.
                int gangID = (int)m_btnSure.getParam();
                ApplicationFacade.getInstance().SendNotification("APPLY_JOIN_GANG_DO", gangID);

                GameFunction.hideMediator("GANG_WINDOW_MEDIATOR");
            }
            else if (wrapper.Equals(m_btnChange))
            {
                int gangID = (int)m_btnChange.getParam();
                // The skipped guild is removed first. If one guild or none is left, the display is
                // refreshed and a prompt is shown.
                AppCC.instance.gangController.removeAutoGang(gangID);

                List<ClientGangGeneralInfo> autoList = AppCC.instance.gangController.getAutoGangList();
                // Example: with gangs A, B, C, skipping A leaves 2, so B is shown without a
                // prompt; skipping B leaves only C, shown along with prompt 2180. Skipping C
                // empties the list, setCurGang resets the panel and the prompt shows again.
                if (autoList.Count <= 1)
                {
                    this.setCurGang();
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2180), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                this.setCurGang();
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

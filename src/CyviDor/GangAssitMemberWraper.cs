/*
 * One row of the assist list: setDetails fills level, name, power, head sprite and the assist
 * controls from a ClientCargoApplyInfo, and keeps the player id for later state refreshes.
 */
using UnityEngine;
using com.bridano.v2.copy;
using com.bridano.v2.social;
namespace CyviDor
{
    public class GangAssitMemberWraper : UIParamWrapper 
    {
        public UISpriteWrapper m_bgSp;
        public UIImageButtonWrapper m_btnOK;
        public UILabelWrapper m_assitYetTxt;
        public UILabelWrapper m_LvTxt;
        public UILabelWrapper m_NameTxt;
        public UILabelWrapper m_powerTxt;
        public UIImageButtonWrapper m_btnCheck;
        public UISpriteWrapper m_stateSP;
        public UISpriteWrapper m_headSP;
        /// <summary>
        /// Player id from the last setDetails; updateState reads it, so it can run again without
        /// the member data.
        /// </summary>
        private int m_charid;


        /// <summary>
        /// Disposes each child wrapper through UIWrapperHelper and clears its field after the base
        /// disposal.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnOK,false,destroy);
            m_btnOK = null;
            UIWrapperHelper.instance.dispose(m_bgSp,false,destroy);
            m_bgSp = null;
            UIWrapperHelper.instance.dispose(m_LvTxt,false,destroy);
            m_LvTxt = null;
            UIWrapperHelper.instance.dispose(m_NameTxt,false,destroy);
            m_NameTxt = null;
            UIWrapperHelper.instance.dispose(m_powerTxt,false,destroy);
            m_powerTxt = null;
            UIWrapperHelper.instance.dispose(m_assitYetTxt,false,destroy);
            m_assitYetTxt = null;
            UIWrapperHelper.instance.dispose(m_btnCheck, false, destroy);
            m_btnCheck = null;
            UIWrapperHelper.instance.dispose(m_stateSP,false,destroy);
            m_stateSP = null;
            UIWrapperHelper.instance.dispose(m_headSP, false, destroy);
            m_headSP = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();

        }

        public void reset()
        {
        }

        public void updateState()
        {
            // A missing state sprite skips the update; an empty icon name hides the sprite instead
            // of showing a blank one.
            if(m_stateSP != null)
            {
                string iconStr = RoleUtility.getNameIconSpriteName(m_charid);
                if(!iconStr.Equals(string.Empty))
                {
                    m_stateSP.spriteName = iconStr;
                    m_stateSP.show();
                }
                else
                {
                    m_stateSP.hide();
                }
            }
        }

        public void setDetails(ClientCargoApplyInfo member)
        {
            this.reset();
            m_charid = member.playerid;
            m_LvTxt.text = member.level + "";
            m_NameTxt.text = GameFunction.getServerMergeName(member.name,member.playerid);
            m_powerTxt.text = member.power + "";
            // Both buttons carry the player id as their param, which the list's click handler
            // reads back with getParam.
            m_btnCheck.setParam(m_charid);
            m_btnOK.setParam(m_charid);
            // The OK button is shown only while the assist count is 0 or less; any higher count
            // hides it and shows m_assitYetTxt instead.
            if(member.assit_count > 0)
            {
                m_btnOK.hide();
                m_assitYetTxt.show();
            }
            else
            {
                m_btnOK.show();
                m_assitYetTxt.hide();
            }
            m_headSP.spriteName = RoleData.getCareerHeadStr(member.career);
            this.updateState();

        }

    }


}

/*
 * Fills one row of a role list from a RoleData: the server-merged name, level, PK power, career
 * head sprite and a state icon, with the look button carrying the role's uid.
 */
using System;

namespace CyviDor
{
    internal class NearItemWrapper : UIParamWrapper
    {

        public UISpriteWrapper m_bgSp;
        public UISpriteWrapper m_headMC;
        public UILabelWrapper m_nameTxt;
        public UILabelWrapper m_levelTxt;
        public AnimationNumberWrapper m_powerNumberWrapper;

        public UIImageButtonWrapper m_btnLook;
       
        public UISpriteWrapper m_stateSP;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_stateSP, false, destroy);
            m_stateSP = null;
            UIWrapperHelper.instance.dispose(m_btnLook, false, destroy);
            m_btnLook = null;

            UIWrapperHelper.instance.dispose(m_headMC, false, destroy);
            m_headMC = null;
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
            m_nameTxt = null;
            UIWrapperHelper.instance.dispose(m_powerNumberWrapper, false, destroy);
            m_powerNumberWrapper = null;
            UIWrapperHelper.instance.dispose(m_levelTxt, false, destroy);
            m_levelTxt = null;

        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
           
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
          
        }


        public void setDetails(RoleData role)
        {

            string nameAdd=  GameFunction.getServerMergeName(role.getName(), role.getUID());
            m_nameTxt.text = nameAdd;
            m_levelTxt.text = role.getLevel().ToString();
            int pkPower = role.getPKPower();
            m_powerNumberWrapper.setNum(pkPower, pkPower);


            m_headMC.spriteName = RoleData.getCareerHeadStr(role.getCareer());
          
            // The row's own param holds the whole RoleData, while the look button gets only the
            // uid.
            setParam(role);

            m_btnLook.setParam(role.getUID());

           // An empty sprite name from RoleUtility hides the state icon; any other name is set and
           // shown.
           string spname = RoleUtility.getNameIconSpriteName(role.getUID());
            if (!spname.Equals(string.Empty))
            {
                m_stateSP.spriteName = spname;
                m_stateSP.show();
            }
            else {
                m_stateSP.hide();
            }

        }
    }
}

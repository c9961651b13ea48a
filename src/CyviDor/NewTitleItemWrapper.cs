/*
 * Renders one title list entry: a name label, a lock sprite for titles the player lacks, and an
 * equipped sprite. setDetails rebuilds all of it from a title ID and type.
 */
using UnityEngine;

namespace CyviDor
{
    public class NewTitleItemWrapper : UIImageButtonWrapper
    {
        public UISpriteWrapper m_lockSP;
        public UISpriteWrapper m_equipSP;

        public NewTitleItemWrapper()
            : base()
        {
        }

        /// <summary>
        /// Both sprites are nulled after disposal, so reset and setDetails cannot be used
        /// afterwards.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_lockSP, false, destroy);
            m_lockSP = null;

            UIWrapperHelper.instance.dispose(m_equipSP, false, destroy);
            m_equipSP = null;
        }

        protected override void onInitWrapperCreate()
        {
            base.onInitWrapperCreate();
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        public void reset()
        {
            m_lockSP.hide();
            m_equipSP.hide();
        }

        /// <summary>
        /// Stores the ID as the button parameter, which TitleWrapper reads back on click. ID 0 is a
        /// special entry, marked equipped when the role has no title of titleType equipped. Any
        /// other ID shows the lock when it is not owned, or the equipped sprite when it is owned
        /// and equipped.
        /// </summary>
        public void setDetails(int titleID,int titleType)
        {
            reset();
            setParam(titleID);
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            if (titleID == 0) 
            {
                int eqipTitle = role.getEquipTypeTitle(titleType);
                m_imageLabel.text = LanguageConfig.instance.getCommonString(1670);
                if (eqipTitle == 0) 
                {
                    m_equipSP.show();
                }
            }
            else
            {
                TitleConfigData titleConfig = CDMC.instance.getData(214, titleID) as TitleConfigData;
                m_imageLabel.text = titleConfig.getName();
                bool unlock = AppCC.instance.friendController.hasTitle(titleID);
                if (unlock) 
                {
                    bool equip = role.isTitleEquip(titleID);
                    if (equip) 
                    {
                        m_equipSP.show();
                    }
                }
                else 
                {
                    m_lockSP.show();
                }
            }
            
        }

       
    }
}

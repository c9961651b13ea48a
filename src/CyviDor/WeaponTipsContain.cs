/*
 * Shows one or two weapon tip panels inside a layout, depending on whether the inspected weapon
 * has status 1. With status 1, only m_equipTips shows it. Otherwise m_compareTips shows the
 * inspected weapon and m_equipTips shows the currently equipped one, for comparison. m_stoneAtlas
 * is assigned by the mediator and passed to both panels.
 */
using com.bridano.v2.item;
using UnityEngine;

namespace CyviDor
{
    public class WeaponTipsContain : UIWrapper, IUIButtonWrapperEventListener
    {
        [HideInInspector]
        public UIAtlas m_stoneAtlas = null;

        public LayoutWrapper m_tipsLayout;
        public WeaponTipsWrapper m_equipTips;
        public WeaponTipsWrapper m_compareTips;
        public UISpriteWrapper m_tipsBgSP;

        /// <summary>
        /// Uid of the weapon most recently passed to setDetails; cleared to empty by reset.
        /// </summary>
        private string m_curUID;
        /// <summary>
        /// Uid shown in m_equipTips: the inspected weapon itself when its status is 1, otherwise
        /// the equipped weapon's uid.
        /// </summary>
        private string m_EquipUID;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            this.m_stoneAtlas = null;
            UIWrapperHelper.instance.dispose(this.m_tipsLayout, false, destroy, true);
            this.m_tipsLayout = null;
            UIWrapperHelper.instance.dispose(this.m_equipTips, false, destroy, true);
            this.m_equipTips = null;
            UIWrapperHelper.instance.dispose(this.m_compareTips, false, destroy, true);
            this.m_compareTips = null;
            UIWrapperHelper.instance.dispose(this.m_tipsBgSP, false, destroy, true);
            this.m_tipsBgSP = null;
        }


        #region IUIButtonWrapperEventListener implementation

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        #endregion

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Hides both panels so that setDetails shows only the ones the current weapon needs.
        /// </summary>
        public void reset()
        {
            m_equipTips.hide();
            m_compareTips.hide();

            this.m_curUID = string.Empty;
            this.m_EquipUID = string.Empty;
        }

        public void setDetails(string uid)
        {
            ClientWeapon newWeapon = AppCC.instance.itemController.getWeaponInfo(uid);
            ClientWeapon use = AppCC.instance.itemController.getCurEquipWeapon();
            
            m_curUID = uid;

            if (newWeapon.status == 1)
            {
                m_equipTips.setDetails(uid, m_stoneAtlas);
                m_equipTips.show();
                m_EquipUID = m_curUID;
            }
            else
            {
                m_EquipUID = use.uniqueid;
                m_compareTips.setDetails(uid, m_stoneAtlas);
                m_compareTips.show();
                m_equipTips.setDetails(m_EquipUID, m_stoneAtlas);
                m_equipTips.show();
            }

            // Relayout runs after the panels are shown or hidden, so spacing accounts for one or
            // two visible panels.
            m_tipsLayout.relayoutByGapWidth(m_tipsLayout.m_gapWidth, m_tipsLayout.m_pivot);
        }
    }
}

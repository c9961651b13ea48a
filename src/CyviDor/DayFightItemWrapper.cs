/*
 * Shows one copy stage as a button: its title, a lock text when the player's level is below the
 * open level, a type icon, and the first drop reward with its count. setDetails stores the config
 * as the button's param. The reward icon is hooked at once when the wrapper is already
 * initialized, and otherwise by onWrapperInitialized, so either call order ends with the icon
 * hooked.
 */
namespace CyviDor
{
    using UnityEngine;

    public class DayFightItemWrapper : UIImageButtonWrapper
    {
        public ButtonHookWrapper m_awardHook;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_awardHook, false, destroy, true);
            this.m_awardHook = null;
        }

        private void hookItemIcon()
        {
            // The param is what setDetails stored; when it is null, no icon is hooked.
            CopyConfigData data = (CopyConfigData) base.getParam();
            if (data != null)
            {
                // Only the first entry of the first drop bag is shown, as its icon and "x" joined
                // with its count.
                KeyValueVO evo = ConsumeUtility.getDropList(data.getDropBag()[0], -1, -1)[0];
                string countText = StringUtils.combine("x", evo.m_value);
                UIUtility.hookLazyObjectWithWords(evo.m_key, countText, this.m_awardHook);
            }
        }

        protected override void onInitWrapper()
        {
            base.enableDefaultScale = false;
        }

        protected override void onWrapperInitialized()
        {
            base.onWrapperInitialized();
            this.hookItemIcon();
        }

        public bool setDetails(CopyConfigData config)
        {
            // The param is set before the null check, so a null config also replaces the previous
            // stage's param.
            base.setParam(config);
            if (config == null)
            {
                return false;
            }
            bool isOpen = false;
            base.m_imageLabel.text = config.getTitle();
            int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
            int openLevel = config.getOpenLevel();
            if (level < openLevel)
            {
                base.isEnabled = true;
                base.m_userLabel.text = LanguageConfig.instance.getCommonString(0x5ad, openLevel);
                this.m_awardHook.hide();
            }
            else
            {
                base.isEnabled = true;
                base.m_userLabel.text = string.Empty;
                this.m_awardHook.show();
                isOpen = true;
            }
            // The icon sprite name is "d" plus the copy type, so type 4 gives "d4".
            base.m_btnIconSP.spriteName = StringUtils.combine("d", config.getCopyType());
            if (this.isInitialized())
            {
                this.hookItemIcon();
            }
            return isOpen;
        }
    }
}

/*
 * Shows one magic entry in the list: its name, the cost of its next use, its icon, a text colour
 * and a notice sprite. setDetails stores the config as the button's parameter and fills everything
 * from it. judgeNoticeState then reads that parameter back, so the notice only shows after
 * setDetails has run. An entry whose system is not open, or is open but not allowed to show, gets
 * the "magic_why" icon and the grey colour instead of its own icon and the light colour.
 */
namespace CyviDor
{
    using UnityEngine;

    internal class MagicItemWrapper : UIImageButtonWrapper
    {
        public UILabelWrapper m_mgNameTxt = null;
        public UILabelWrapper m_mgNeedTxt = null;
        public UISpriteWrapper m_mgIconSP = null;
        public UIWrapper m_curSelectSP = null;
        public UISpriteWrapper m_magicNoticeSP = null;

        public MagicItemWrapper() : base()
        {
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Disposes the base, then each child wrapper with the same destroy flag, and clears each
        /// field after disposing it.
        /// </summary>
        override protected void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_mgNameTxt, false, destroy);
            this.m_mgNameTxt = null;
            UIWrapperHelper.instance.dispose(this.m_mgNeedTxt, false, destroy);
            this.m_mgNeedTxt = null;
            UIWrapperHelper.instance.dispose(this.m_mgIconSP, false, destroy);
            this.m_mgIconSP = null;
            UIWrapperHelper.instance.dispose(this.m_curSelectSP, false, destroy);
            this.m_curSelectSP = null;
            UIWrapperHelper.instance.dispose(this.m_magicNoticeSP, false, destroy);
            this.m_magicNoticeSP = null;
        }

        public void reset()
        {
            m_noticeSP.hide();
        }

        /// <summary>
        /// Hides the notice first, then shows it only for the coin-buying magic (mg_buycoin) and
        /// only while the UI controller reports that action can be done. An item without a
        /// MagicConfigData parameter keeps the notice hidden.
        /// </summary>
        public void judgeNoticeState()
        {
            m_magicNoticeSP.hide();
            MagicConfigData magicConfig = getParam() as MagicConfigData;
            if (magicConfig == null)
            {
                return;
            }
            if (magicConfig.getId() == MagicConfigData.mg_buycoin)
            {
                bool can = AppCC.instance.uiController.canMagicCoinDo();
                if (can)
                {
                    m_magicNoticeSP.show();
                }
            }
        }

        /// <summary>
        /// Returns whether the config's system is open; MagicMainWrapper uses this result to count
        /// entries. The shown cost is for the next use: with 2 uses so far, it looks up the cost
        /// config for use 3 and shows the value of the first consume entry.
        /// </summary>
        public bool setDetails(MagicConfigData config)
        {
            reset();
            setParam(config);
            this.m_mgNameTxt.text = config.getName();
            int time = AppCC.instance.myPlayerController.getMagicUseTime(config.getId());
            MagicCostConfigData costConfig = ConfigDataManagerCenter.getMagicCostConfig(config.getId(), time + 1);
            KeyValueVO needVO = ConsumeUtility.getComsumeListFirstVO(costConfig.getConsume().m_key, costConfig.getConsume().m_value);
            this.m_mgNeedTxt.text = needVO.m_value.ToString();
            // The icon name is "magic_" joined with the config's icon; the branches below replace
            // it when the entry is locked or may not be shown.
            this.m_mgIconSP.spriteName = StringUtils.combine("magic_", config.getIcon());
            bool isOpen = AppCC.instance.myPlayerApplicationController().isSysOpen(config.getSystemID());
            if (!isOpen)
            {
                this.m_mgIconSP.spriteName = "magic_why";
                this.m_mgNameTxt.color = ConfigDataUtility.getTextRGBColor(195, 194, 192);
            }
            else
            {
                if (isCanShow(config))
                {
                    this.m_mgNameTxt.color = ConfigDataUtility.getTextRGBColor(252, 239, 220);
                }
                else
                {
                    this.m_mgIconSP.spriteName = "magic_why";
                    this.m_mgNameTxt.color = ConfigDataUtility.getTextRGBColor(195, 194, 192);
                }
            }
            // Runs last, after setParam above, because it reads the config back from the
            // parameter.
            judgeNoticeState();
            return isOpen;
        }

        public bool isCanShow(MagicConfigData config)
        {
            return AppCC.instance.myPlayerApplicationController().isSysCanShow(config.getSystemID());
        }
    }
}

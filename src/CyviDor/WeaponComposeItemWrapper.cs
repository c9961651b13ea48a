/*
 * Shows one weapon entry for diamond composing: the weapon icon, its quality frame, how many of
 * the first compose cost item the player owns, and a notice sprite when the cost can be paid.
 * setDetails resolves the weapon config from an item config and stores it in m_config. If the
 * wrapper is not initialized yet, onWrapperInitialized applies the icon later from that stored
 * config. The icon atlas is read from m_weaponView whenever the icon is applied.
 */
namespace CyviDor
{
    public class WeaponComposeItemWrapper : UIImageButtonWrapper
    {
        public UIWrapper m_dragContainer;
        public UISpriteWrapper m_dragHookWrapper;
        public UISpriteWrapper m_quailtySP;
        public UISpriteWrapper m_buffSP;

		[UnityEngine.HideInInspector]
		public WeaponConfigData m_config;
		[UnityEngine.HideInInspector]
		public WeaponComposeWrapper m_weaponView;

        protected override void onDispose(bool destroy)
        {
            UIWrapperHelper.instance.dispose(m_dragHookWrapper, false, destroy, true);
            m_dragHookWrapper = null;
            UIWrapperHelper.instance.dispose(m_quailtySP, false, destroy, true);
            m_quailtySP = null;
            UIWrapperHelper.instance.dispose(m_buffSP, false, destroy, true);
            m_buffSP = null;
            UIWrapperHelper.instance.dispose(m_dragContainer, false, destroy, true);
            m_dragContainer = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            enableDefaultScale = false;
        }
        protected override void onWrapperInitialized()
        {
            base.onWrapperInitialized();
            if (m_config != null)
            {
                setHookData(m_config);
            }
        }
        public void setHookData(WeaponConfigData config)
        {
            string resid = config.getResID().ToString();
            m_dragHookWrapper.atlas = m_weaponView.m_iconatlas;
            m_dragHookWrapper.spriteName = resid;
            m_dragHookWrapper.snap();
        }

        /// <summary>
        /// Clears every visual to an empty state so setDetails starts with nothing left over from a
        /// previous entry.
        /// </summary>
        public void reset()
		{
            m_dragHookWrapper.hide();
            m_dragHookWrapper.spriteName = string.Empty;
            m_noticeSP.hide();
            m_quailtySP.hide();
            m_buffSP.hide();
            m_imageLabel.text = string.Empty;
            m_imageLabel.hide();
        }


        public void setDetails(ItemConfigData itemConfig)
        {
            // The item config id is used directly as the weapon config id, so both tables must
            // share ids.
            var weaponConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON, itemConfig.getId()) as WeaponConfigData;
            
            reset();
            m_config = weaponConfig;
            // Before initialization the icon is deferred to onWrapperInitialized through m_config.
            if (isInitialized())
            {
                setHookData(weaponConfig);
            }
            m_dragHookWrapper.show();

            m_quailtySP.show();
            m_quailtySP.spriteName = StringUtils.combine("quality-", weaponConfig.getQuality());

            KeyValueVO keyValueVO = ConsumeUtility.getComsumeListFirstVO(itemConfig.getDiamondComposeConsume(),1);
            int totalCount = ConsumeUtility.getMyCountBy(keyValueVO.m_key, string.Empty);

            // The count label shows only when the player owns at least one of the first cost item,
            // though its text is set either way.
            if (totalCount > 0)
            {

                m_imageLabel.show();
            }
            else
            {

                  m_imageLabel.hide();
            }

            m_imageLabel.text = totalCount.ToString();
            bool bEnough = ConsumeUtility.isConsumeSatisfy(itemConfig.getDiamondComposeConsume(),1);
            if (bEnough)
            {
                m_noticeSP.show();
            }
            else
            {
                m_noticeSP.hide();
            }
        }
    }
}

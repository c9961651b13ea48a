/*
 * Shows one reward item as an icon and a name label made of the item name, "x" and the count; for
 * items whose function type is 2 it also shows an attribute overlay. The entry is always stored as
 * the hook's param, so a fill that arrives before the wrapper is initialized is replayed by
 * onWrapperInitialized with the same steps.
 */
namespace CyviDor {
    using com.bridano.v2.character;
    using StringUtils = StringUtils;

    public class StarThreeItemWrapper : UIWrapper {
        public ButtonHookWrapper m_btnHook;
        public UILabelWrapper m_labelFirst;
        public UILabelWrapper m_labelItemName;

        protected override void onDispose(bool destroy) {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnHook, false, destroy, true);
            m_btnHook = null;
            UIWrapperHelper.instance.dispose(m_labelFirst, false, destroy, true);
            m_labelFirst = null;
            UIWrapperHelper.instance.dispose(m_labelItemName, false, destroy, true);
            m_labelItemName = null;
        }

        public void setDetails(AttrKeyValue kv) {
            // The heading is set even before initialization; the rest needs the inner wrappers to
            // be initialized.
            m_labelFirst.text = LanguageConfig.instance.getCommonString(257);
            if (this.isInitialized()) {
                UIUtility.hookLazyObjectWithWords(kv.key, string.Empty, m_btnHook);
                string itemNameHtm = ConfigDataManagerCenter.getKeyHtmName(kv.key);
                // For example, an entry with value 3 gives the item's name, then "x", then 3,
                // combined into one string.
                m_labelItemName.text = StringUtils.combine(itemNameHtm, "x", kv.value);
                if (m_btnHook.m_userWrapper != null) {
                    ItemConfigData item = ConfigDataManagerCenter.getItemConfig(kv.key);
                    // For function type 2, the user wrapper is shown with the attribute icon, name
                    // and add value, and the label drops the count suffix.
                    if (item.getFuncType() == 2) {
                        m_btnHook.m_userWrapper.show();
                        int diamondType = item.getDiamondType();
                        string pkTxt = ConfigDataManagerCenter.getPkAttriName(diamondType);
                        int pkAddValue = item.getDiamondAddValue();
                        // The sprite name is built from the type, so diamond type 4 gives
                        // "icon_pkAttr_4".
                        m_btnHook.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", diamondType);
                        m_btnHook.m_labelTxt.text = pkTxt;
                        m_btnHook.m_Txt.text = pkAddValue.ToString();
                        m_labelItemName.text = itemNameHtm;
                    }
                }
            }
            // The entry is stored even when the wrapper is not yet initialized, so
            // onWrapperInitialized can pick it up later.
            m_btnHook.setParam(kv);
        }

        protected override void onWrapperInitialized() {
            base.onWrapperInitialized();
            // With no stored entry, setDetails has not been called yet and there is nothing to
            // replay.
            if (m_btnHook.getParam() == null) {
                return;
            }
            AttrKeyValue kv = (AttrKeyValue)m_btnHook.getParam();
            if (kv != null) {
                // Repeats the steps from setDetails, using the entry saved as the param.
                UIUtility.hookLazyObjectWithWords(kv.key, string.Empty, m_btnHook);
                string itemNameHtm = ConfigDataManagerCenter.getKeyHtmName(kv.key);
                m_labelItemName.text = StringUtils.combine(itemNameHtm, "x", kv.value);
                if (m_btnHook.m_userWrapper != null) {
                    ItemConfigData item = ConfigDataManagerCenter.getItemConfig(kv.key);
                    if (item.getFuncType() == 2) {
                        m_btnHook.m_userWrapper.show();
                        int diamondType = item.getDiamondType();
                        string pkTxt = ConfigDataManagerCenter.getPkAttriName(diamondType);
                        int pkAddValue = item.getDiamondAddValue();
                        m_btnHook.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", diamondType);
                        m_btnHook.m_labelTxt.text = pkTxt;
                        m_btnHook.m_Txt.text = pkAddValue.ToString();
                        m_labelItemName.text = itemNameHtm;
                    }
                }
            }
        }
    }
}

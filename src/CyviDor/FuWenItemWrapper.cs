/*
 * Displays one owned item as a draggable icon with level, count, attribute type sprite and bonus
 * value. setDetails stores the item as m_itemInfo and as the button param. The icon hook is set
 * right away only once the wrapper is initialized. Otherwise onWrapperInitialized sets it later
 * from m_itemInfo, so the two calls may come in either order.
 */
using UnityEngine;
using com.bridano.v2.item;

namespace CyviDor
{
    public class FuWenItemWrapper : UIImageButtonWrapper
    {
        public UILabelWrapper m_levelTxt;
        public UILabelWrapper m_countTxt;
        public UIDragHookWrapper m_dragHookWrapper;
        public UISpriteWrapper m_typeMC;
        [HideInInspector]
        public ClientItem m_itemInfo;

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            base.enableDefaultScale = false;
        }
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_levelTxt, false, destroy, true);
            m_levelTxt = null;
            UIWrapperHelper.instance.dispose(m_countTxt, false, destroy, true);
            m_countTxt = null;
            UIWrapperHelper.instance.dispose(m_dragHookWrapper, false, destroy, true);
            m_dragHookWrapper = null;
            UIWrapperHelper.instance.dispose(m_typeMC, false, destroy, true);
            m_typeMC = null;
        }
        /// <summary>
        /// Clears the hook, texts and stored item and hides the type sprite, so the cell shows
        /// nothing and its param is null.
        /// </summary>
        public void reset()
        {
            m_dragHookWrapper.clearHookData(true);
            m_typeMC.hide();
            m_countTxt.text = string.Empty;
            m_levelTxt.text = string.Empty;
            m_itemInfo = null;
            setParam(null);
        }
        protected override void onWrapperInitialized()
        {
            base.onWrapperInitialized();
            // Covers setDetails having run before initialization, when the icon could not be
            // hooked yet.
            if (m_itemInfo != null)
            {
                setHookData(ResourcePath.ITEM_ICON_ATLAS,
                            m_itemInfo.base_id.ToString());
            }
        }
        public void setHookData(string path, string key)
        {
            m_dragHookWrapper.setHookData(path, key, 1);
        }
        /// <summary>
        /// The config is looked up by the item's base id. Its level, type and bonus fill the
        /// labels, and the type sprite name is "icon_pkAttr_" plus the type, for example
        /// "icon_pkAttr_4".
        /// </summary>
        public void setDetails(ClientItem info)
        {
            m_itemInfo = info;
            setParam(info);
            if (isInitialized())
            {
                setHookData(ResourcePath.ITEM_ICON_ATLAS, 
                            info.base_id.ToString());
            }
            ItemConfigData config = ConfigDataManagerCenter.getItemConfig(info.base_id);            
            int lv = config.getDiamondLevel();
            int type = config.getDiamondType();
            int value = config.getDiamondAddValue();
            int count = info.count;
            // Only some cells have a user label, so the bonus text is written only when one is
            // present.
            if (m_userLabel != null)
            {
                m_userLabel.text = "+" + value;
            }
            m_levelTxt.text = LanguageConfig.instance.getCommonString(873, lv);
            m_countTxt.text = StringUtils.combine(string.Empty, count.ToString());
            m_typeMC.spriteName = StringUtils.combine("icon_pkAttr_", type);
            m_typeMC.show();
        }
    }
}

/*
 * Displays one choosable reward as a label and an icon hook. The label is the key's name, with "x"
 * and the amount added when the amount is not 1. Pet-style items, meaning func type 11 with a max
 * count of 1, are hooked through hookPetData. Every other key, item or not, goes through
 * hookLazyObjectWithWords.
 */
using UnityEngine;

namespace CyviDor
{
    public class ItemPickIconWrapper : UIImageButtonWrapper
    {
        public ButtonHookWrapper m_hook;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_hook, false, destroy, true);
            m_hook = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }
        /// <summary>
        /// Clears the icon hook and the selection highlight before the cell is reused.
        /// </summary>
        public void reset()
        {
            m_hook.reset();
            m_noticeSP.hide();
        }
        public void setDetails(int key, int value)
        {
            if (value == 1)
            {
                m_imageLabel.text = ConfigDataManagerCenter.getKeyHtmName(key);
            }
            else
            {
                string name = ConfigDataManagerCenter.getKeyHtmName(key);
                string text = StringUtils.combine(name, "x", value.ToString());
                m_imageLabel.text = text;
            }
            if (ItemConfigData.isItemRange(key))
            {
                ItemConfigData itemInfo = ConfigDataManagerCenter.getItemConfig(key);
                if (itemInfo.getFuncType() == 11 && itemInfo.getMaxCount() == 1)
                {
                    UIUtility.hookPetData(key, string.Empty, m_hook, 1);
                }
                else
                {
                    UIUtility.hookLazyObjectWithWords(key, string.Empty, m_hook);
                }
            }
            else
            {
                UIUtility.hookLazyObjectWithWords(key, string.Empty, m_hook);
            }
        }
    }
}

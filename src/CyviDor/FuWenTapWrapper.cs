/*
 * Shows one compose recipe in the tap grid: name, icon, and how many times it can be composed with
 * the owned items and the amount at key 9. setDetails stores the config as the button param, which
 * the owning panel later reads back, and returns that count for the panel's selection logic.
 */
using UnityEngine;

namespace CyviDor
{
    internal class FuWenTapWrapper : UIImageButtonWrapper
    {
        public UILabelWrapper m_nameTxt;
        public UILabelWrapper m_canTxt;
        public UIHookWrapper m_itemHookCenter;
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            base.enableDefaultScale = false;
        }
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
            m_nameTxt = null;
            UIWrapperHelper.instance.dispose(m_canTxt, false, destroy, true);
            m_canTxt = null;
            UIWrapperHelper.instance.dispose(m_itemHookCenter, false, destroy, true);
            m_itemHookCenter = null;
        }
        /// <summary>
        /// Clears both texts so that a zero count leaves the availability label empty when the cell
        /// is reused.
        /// </summary>
        void reset()
        {
            m_nameTxt.text = string.Empty;
            m_canTxt.text = string.Empty;
        }

        /// <summary>
        /// Returns the number of composes both stocks cover. With 5 owned items, a need of 2 and a
        /// cost of 30 against 50 owned, cnt is 2. The running cost goes 30 and 60, so the result is
        /// 1 and string 108 shows it.
        /// </summary>
        public int setDetails(ItemConfigData config)
        {
            reset();
            setParam(config);
            m_nameTxt.text = config.getName();
            UIUtility.hookWrapperLazyObject(config.getId(), m_itemHookCenter);
            var comsumeList = ConsumeUtility.getComsumeList(config.getDiamondComposeConsume(), 1);
            int coin = 0;
            int itemID = 0;
            int itemCount = 0;
            foreach (KeyValueVO item in comsumeList)
            {
                if (item.m_key == 9)
                {
                    coin = item.m_value;

                }
                else if (ItemConfigData.isItemRange(item.m_key))
                {
                    itemID = item.m_key;
                    itemCount = item.m_value;
                }
            }
            int selfChip = ConsumeUtility.getMyCountBy(itemID);
            int selfCoin = ConsumeUtility.getMyCountBy(9);
            int all = 0;
            int cnt = selfChip / itemCount;
            int ctt2 = 0;
            for (int i = 0; i < cnt; i++)
            {
                all += coin;
                if (selfCoin >= all)
                {
                    ctt2++;
                }
            }
            if (ctt2 > 0)
            {
                m_canTxt.text = LanguageConfig.instance.getCommonString(108, ctt2);
            }
            return ctt2;

        }
    }
}

/*
 * Fills one award row of a secret copy: setDetails clears the slots, shows the copy name from copy
 * config table 9, and hooks each extra attribute of the entry into the next item slot.
 */
namespace CyviDor {
    using System.Collections.Generic;
    using com.bridano.v2.character;
    using com.bridano.v2.copy;
    using UnityEngine;

    public class SecretItemAwardWrapper : UIWrapper {
        public TextFieldWrapper m_floorCoinTxt;
        public List<ButtonHookWrapper> m_itemAwardList;

        protected override void onInitWrapper() {

        }

        protected override void onDispose(bool destroy) {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_itemAwardList, false, destroy, true);
            m_itemAwardList = null;
            UIWrapperHelper.instance.dispose(m_floorCoinTxt, false, destroy, true);
            m_floorCoinTxt = null;
        }

        /// <summary>
        /// Every slot is cleared first, so a shorter list leaves no icons from the previous entry.
        /// </summary>
        private void reset() {
            foreach (ButtonHookWrapper btnHook in m_itemAwardList) {
                btnHook.reset();
            }
        }

        public void setDetails(CopyIDAttrKeyValue info) {
            this.reset();
            CopyConfigData copyConfig = (ConfigDataManagerCenter.getInstance().getData(9, info.copyid)
                as CopyConfigData);
            m_floorCoinTxt.m_label.text = copyConfig.getCopyName();
            int index = 0;
            foreach (AttrKeyValue attr in info.extraAttr) {
                // Attributes beyond the slot count are skipped, so with three slots and five
                // attributes only the first three are shown.
                if (index >= m_itemAwardList.Count) {
                    continue;
                }
                ButtonHookWrapper btnHook = m_itemAwardList[index];
                UIUtility.hookLazyObject(attr.key, attr.value, btnHook, false);
                ++index;
            }
        }
    }
}

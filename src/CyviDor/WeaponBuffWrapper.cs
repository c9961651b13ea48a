/*
 * Builds a scrollable grid with one item per weapon buff config entry and marks the entries
 * matching the first buff of a set of weapons. Initialization copies the buff config table into a
 * list and creates or reuses one item wrapper per entry. setSelectList later toggles each item's
 * selection sprite and scrolls toward the last matching item, while updateList refreshes item
 * details and clears all selections. The item list is shared by every method and is filled only
 * during initialization.
 */
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
    class WeaponBuffWrapper : UIParamWrapper
    {
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;

        /// <summary>
        /// Item wrappers in the same order as m_configList; index i here is grid slot i.
        /// </summary>
        protected List<WeaponBuffItemWrapper> m_mySelectList;
        private List<WeaponBuffConfigData> m_configList;
        /// <summary>
        /// Scratch set of distinct buff ids, cleared and reused by setSelectList instead of
        /// allocating on each call.
        /// </summary>
        private List<int> m_tempList;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_tempList = new List<int>();
            m_configList = new List<WeaponBuffConfigData>();
            Dictionary<int, BaseConfigData> configDic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.WEAPON_BUFF);
            if(configDic==null){
              return;
            }
            foreach (WeaponBuffConfigData config in configDic.Values) {
                m_configList.Add(config);               
            }
            m_mySelectList = new List<WeaponBuffItemWrapper>();
           
            createitem(m_configList);
        }
        public void reset()
        {
            m_ScrollWrapper.scrollToTop(true);
        }
        public void setSelectList(List<ClientWeapon> selectList)
        {
            m_tempList.Clear();
            foreach (ClientWeapon clientBuff in selectList)
            {
                // Only the first buff of each weapon counts; a weapon with no buffs yields 0,
                // which only selects an entry whose config id is 0.
                int weaponBuffId= clientBuff.buffs.Count > 0 ? clientBuff.buffs[0] : 0;
                if (!m_tempList.Contains(weaponBuffId))
                {
                    m_tempList.Add(weaponBuffId);
                }
            }
            int localIndex = 0;
            for (int i = 0; i < m_mySelectList.Count; i++)
            {
                WeaponBuffItemWrapper itemhook = m_mySelectList[i];
                WeaponBuffConfigData itemconfig = (WeaponBuffConfigData)itemhook.getParam();
                int itemconfigid = itemconfig.getId();
                if (m_tempList.Contains(itemconfigid))
                {
                    itemhook.m_selectSp.show();
                    // Overwritten on every match, so the scroll target is the last selected item
                    // in grid order; with no match it stays 0 and the view goes to the top.
                    localIndex = i;
                }
                else
                {
                    itemhook.m_selectSp.hide();
                }
            }
            // Normalized scroll position as index over count, e.g. a match at index 4 of 10 items
            // gives 0.4.
            float scrollY = (float)localIndex / (float)m_mySelectList.Count;
            m_ScrollWrapper.scrollToDirectly(0, scrollY);
        }
        public void updateList()
        {
            foreach (WeaponBuffItemWrapper all in m_mySelectList)
            {
                all.updateDetails();
                all.m_selectSp.hide();
            }
        }
        void createitem(List<WeaponBuffConfigData> list)
        {
            int i = 0;
            foreach (WeaponBuffConfigData config in list)
            {
                WeaponBuffItemWrapper nextitemwrapper = null;
                UnityEngine.GameObject tempgo = null;
                // Reuses an existing wrapper by index and only creates a new grid item when the
                // list is too short, so repeated calls do not grow the grid.
                if (i >= m_mySelectList.Count)
                {
                    tempgo = m_MyGrid.createItem();
                    nextitemwrapper = tempgo.GetComponent<WeaponBuffItemWrapper>();
                    m_mySelectList.Add(nextitemwrapper);
                    
                }
                else
                {
                    nextitemwrapper = m_mySelectList[i];
                }
                nextitemwrapper.setDetails(config);

                nextitemwrapper.m_selectSp.hide();
                m_MyGrid.activeItemAt(i);
                i++;
            }
            m_ScrollWrapper.scrollToTop(true);
        }

    }
}

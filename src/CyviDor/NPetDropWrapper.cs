/*
 * Shows the items of the drop lists belonging to a weapon draw. onInitWrapper fills each grid with
 * 15 hook items and keeps them in m_mySelectListDic under that grid's index. setList sets the
 * title and container height from the draw id and reads the draw's show-drop ids. It then clears
 * all grids and, per index, hides that scroll view when the drop id is 0 or fills its grid from
 * the drop list. m_MyGrids, m_ScrollWrappers and the show-drop list are matched by position.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
    public class NPetDropWrapper : UIWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        public UILabelWrapper m_titleTxt;
        public UIWrapper m_contain;
        /// <summary>
        /// Parallel to m_ScrollWrappers: grid i sits in scroll view i.
        /// </summary>
        public List<UIScrollItemGridWrapper> m_MyGrids;
        public List<UIScrollViewWrapper> m_ScrollWrappers;
        /// <summary>
        /// Maps a grid index to the 15 items created for that grid in onInitWrapper.
        /// </summary>
        protected Dictionary<int, List<ButtonHookWrapper>> m_mySelectListDic;
        /// <summary>
        /// Container y for draw id 1; every other draw id uses highY.
        /// </summary>
        public int normalY = 42;
        public int highY = -42;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_MyGrids, false, destroy, true);
            m_MyGrids = null;
            UIWrapperHelper.instance.dispose< UIScrollViewWrapper>(m_ScrollWrappers, false, destroy, true);
            m_ScrollWrappers = null;
            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy, true);
            m_titleTxt = null;
            UIWrapperHelper.instance.dispose(m_contain, false, destroy, true);
            m_contain = null;

            // Disposes every pooled item before dropping the dictionary.
            if (m_mySelectListDic != null)
            {
                foreach (KeyValuePair<int, List<ButtonHookWrapper>> kv in m_mySelectListDic)
                {
                    UIWrapperHelper.instance.dispose(kv.Value, false, destroy, true);
                }
                m_mySelectListDic.Clear();
                m_mySelectListDic = null;
            }
        }

        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("bagitem"))
            {
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
           
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
           
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
          
        }


        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Created only if absent, so an existing dictionary is kept.
            if (m_mySelectListDic == null)
            {
                m_mySelectListDic = new Dictionary<int, List<ButtonHookWrapper>>();
            }

            for (int index = 0; index < m_MyGrids.Count; ++index)
            {
                UIScrollItemGridWrapper wrapper = m_MyGrids[index];
                List<ButtonHookWrapper> wrapperList = new List<ButtonHookWrapper>();
                // A fixed pool of 15 items per grid; createitem never shows more than this.
                for (int j = 0; j < 15; ++j)
                {
                    UnityEngine.GameObject item = wrapper.createItem();
                    ButtonHookWrapper buttonWrapper = item.GetComponent<ButtonHookWrapper>();
                    wrapperList.Add(buttonWrapper);
                }
                wrapper.resetPosition();
                // Keyed by grid index so createitem and resetList can find the pool for the
                // matching scroll view.
                m_mySelectListDic[index] = wrapperList;
            }
        }

        /// <summary>
        /// Hooks each drop entry onto the next pooled item and activates that slot. For example, 20
        /// drops show only the first 15.
        /// </summary>
        private void createitem(List<KeyValueVO> list, int index)
        {
            List<ButtonHookWrapper> buttonList=m_mySelectListDic[index];
            UIScrollItemGridWrapper wrapper = m_MyGrids[index];
            UIScrollViewWrapper viewWrapper = m_ScrollWrappers[index];
            int count = 0;
            foreach (KeyValueVO kv in list)
            {
                if (count >= buttonList.Count)
                {
                    break;
                }
                ButtonHookWrapper buttonWrapper =buttonList[count];
                // Only the entry's key is used; its value is ignored here.
                UIUtility.hookLazyObjectWithWords(kv.m_key, string.Empty, buttonWrapper);
                wrapper.activeItemAt(count);
                count++;
            }
            // Scrolls back to the top after filling so the first items are visible.
            viewWrapper.scrollToTop(true);
        }

        public void reset()
        {
            resetList();
        }

        /// <summary>
        /// Deactivates every slot, scrolls every view to the top and resets every pooled item, so
        /// nothing from the previous draw remains. onInitWrapper must have created the dictionary
        /// first.
        /// </summary>
        private void resetList()
        {
            foreach (UIScrollItemGridWrapper wrapper in m_MyGrids)
            {
                wrapper.deactiveItems();
            }

            foreach (UIScrollViewWrapper wrapper in m_ScrollWrappers)
            {
                wrapper.scrollToTop(true);
            }

            foreach (List<ButtonHookWrapper> wrapperList in m_mySelectListDic.Values)
            {
                foreach (ButtonHookWrapper itemWrapper in wrapperList)
                {
                    itemWrapper.reset();
                }
            }
        }

        public void setList(int drawid)
        {
            if (drawid == 1)
            {
                m_contain.y = normalY;
                m_titleTxt.text = LanguageConfig.instance.getCommonString(1834);
            }
            else
            {
                m_contain.y = highY;
                m_titleTxt.text = LanguageConfig.instance.getCommonString(1833);
            }
            WeaponDrawConfigData drawData = ConfigDataManagerCenter.getInstance().getData(162, drawid) as WeaponDrawConfigData;
            // The list may not be longer than m_ScrollWrappers, or indexing below throws.
            List<int> list = drawData.getShowDrop();
            resetList();
            for (int index = 0; index < list.Count; ++index)
            {
                UIScrollViewWrapper wrapper = m_ScrollWrappers[index];
                int dropId = list[index];
                // A drop id of 0 marks an empty slot, and its scroll view is hidden.
                if (dropId == 0)
                {
                    wrapper.hide();
                }
                else
                {
                    wrapper.show();
                    List<KeyValueVO> itemList = ConsumeUtility.getDropList(dropId);
                    createitem(itemList, index);
                }

            }
        }
    }
}

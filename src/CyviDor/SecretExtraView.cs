/*
 * Renders the rewards of a finished secret copy as a scrollable grid of award items. It also shows
 * a clear-time line and a next-floor line, plus an alternate line used when no clear time is
 * given. setExtra sorts the message's per-copy extra attributes by copy id and reuses or creates
 * one grid item per entry. It then picks which text lines to show from the message time and the
 * copy controller's current secret copy id. The mediator calls reset before setExtra, so items
 * left active by a longer earlier list are deactivated first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CyviDor;
using com.bridano.v2.copy;

namespace CyviDor
{
    class SecretExtraView : UIWindowWrapper
    {
        
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Cache of award wrappers that grows on demand. Index i holds the component of grid item
        /// i, and items are reused across openings.
        /// </summary>
        protected List<SecretItemAwardWrapper> m_mySelectList;
        public TextFieldWrapper m_extrapassTimeTxt;
        public TextFieldWrapper m_nextCopyTxt;


        public TextFieldWrapper m_oneKeyTxt;

        public UIImageButtonWrapper m_extraCloseBtn;
        public SecretExtraView()
        {

        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            // Created here so setExtra can read its Count from the first call.
            m_mySelectList = new List<SecretItemAwardWrapper>();

        }
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);



            UIWrapperHelper.instance.dispose<SecretItemAwardWrapper>(this.m_mySelectList, false, destroy);
            m_mySelectList = null;


            UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy);
            this.m_MyGrid = null;

            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy);
            this.m_ScrollWrapper = null;

            UIWrapperHelper.instance.dispose(this.m_extrapassTimeTxt, false, destroy);
            this.m_extrapassTimeTxt = null;

            UIWrapperHelper.instance.dispose(this.m_nextCopyTxt, false, destroy);
            this.m_nextCopyTxt = null;

            UIWrapperHelper.instance.dispose(this.m_extraCloseBtn, false, destroy);
            this.m_extraCloseBtn = null;


            UIWrapperHelper.instance.dispose(this.m_oneKeyTxt, false, destroy);
            this.m_oneKeyTxt = null;

        }

        public void reset()
        {
            // Deactivates every grid item; setExtra then activates only the positions it fills.
            m_MyGrid.deactiveItems();

            this.m_ScrollWrapper.scrollToTop();
        }
        private int Compare(CopyIDAttrKeyValue itemX, CopyIDAttrKeyValue itemY)
        {
            return UtilityFunction.compareInt(itemX.copyid, itemY.copyid);
        }
        public void setExtra(MessageCopyEndNoti endNoti)
        {
            int pos = 0;

            // Sorts the message's own list in place by ascending copy id.
            endNoti.ballextraAttr.Sort(Compare);

            foreach (CopyIDAttrKeyValue oneExtra in endNoti.ballextraAttr)
            {
                SecretItemAwardWrapper oneBoss = null;

                GameObject one = null;

                // A new grid item is created and cached only when pos reaches the cache size. A
                // first open with 3 entries creates items 0, 1 and 2; a later open with 2 entries
                // reuses 0 and 1 without creating any.
                if (pos >= m_mySelectList.Count)
                {


                    one = this.m_MyGrid.createItem();
                    oneBoss = one.GetComponent<SecretItemAwardWrapper>();

                    this.m_mySelectList.Add(oneBoss);
                }
                else
                {

                    oneBoss = m_mySelectList[pos];

                }

                oneBoss.setDetails(oneExtra);


                // Activates the grid item at the same index as the cached wrapper just filled.
                m_MyGrid.activeItemAt(pos);

                ++pos;
            }

            this.m_ScrollWrapper.scrollToTop();

            this.m_extrapassTimeTxt.show();

            // Common string 1319 is formatted with endNoti.time.
            this.m_extrapassTimeTxt.m_content.text = LanguageConfig.instance.getCommonString(1319, endNoti.time);

            int oldtopfloor = AppCC.instance.copyController.getSecretOldCopy();

            int tempCopyId = AppCC.instance.copyController.getSecretCopyInfo().copyid;

            SecretCopyConfigData oldcopyData = (SecretCopyConfigData)ConfigDataManagerCenter.getInstance().getData(127, endNoti.copyid);


            // A negative copy id hides the next-floor line. Otherwise that copy's config supplies
            // the floor for common string 1317.
            if (tempCopyId < 0)
            {
                this.m_nextCopyTxt.hide();
            }
            else
            {
                SecretCopyConfigData headCopyData = (SecretCopyConfigData)ConfigDataManagerCenter.getInstance().getData(127, tempCopyId);
                this.m_nextCopyTxt.m_label.text = LanguageConfig.instance.getCommonString(1317, headCopyData.getFloor());

                this.m_nextCopyTxt.show();
            }

            // With no time, or a time of 0, both lines are hidden whatever the branch above chose.
            // The one-key line then shows the floor of config id tempCopyId - 1; for example, 105
            // reads 104. If the as-cast yields null, the last config is used instead.
            if (!endNoti.timeSpecified || endNoti.time == 0)
            {
                this.m_nextCopyTxt.hide();
                this.m_extrapassTimeTxt.hide();

                SecretCopyConfigData lastCopyData = ConfigDataManagerCenter.getInstance().getData(127, tempCopyId - 1) as SecretCopyConfigData;

                if (lastCopyData == null)
                {
                    lastCopyData = ConfigDataManagerCenter.getLastConfig();
                }

                this.m_oneKeyTxt.m_label.text = LanguageConfig.instance.getCommonString(1318, lastCopyData.getFloor());
                this.m_oneKeyTxt.show();
            }
            else
            {
                this.m_oneKeyTxt.hide();
            }
        }

    }
}

/*
 * Fills the elite result window from a copy-end message. setResultDetials first resets every boss
 * item, container and extra hook, then branches on sucess. On a win, setWin sorts the per-copy
 * extra attributes by copy id and fills one boss item per entry, up to the number of prepared
 * slots, then lays the items out again. If star attributes exist, it hooks them into the extra
 * slots and sets the count label. onDispose releases each component through UIWrapperHelper and
 * nulls the field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CyviDor;
using com.bridano.v2.copy;
using com.bridano.v2.character;

namespace CyviDor
{
    public class EliteWipeResultView : UIWindowWrapper
        ,IUIButtonWrapperEventListener
    {
        /// <summary>
        /// The mediator, not this view, registers as listener on this button.
        /// </summary>
        public UIImageButtonWrapper m_btnClose;

        public UIWrapper m_winContainer;
        public LayoutWrapper m_layout;
        /// <summary>
        /// Fixed pool of boss result slots. setWin fills at most this many and drops any surplus
        /// entries.
        /// </summary>
        public List<EliteBossResultItemWrapper> m_bossList;
        public UIWrapper m_extraContainer;

        /// <summary>
        /// Fixed pool of hooks for star attributes; as with m_bossList, attributes beyond its count
        /// are dropped.
        /// </summary>
        public List<ButtonHookWrapper> m_extraList;

        public UILabelWrapper m_extraTxt;

        public UIWrapper m_loseContainer;

        public EliteWipeResultView()
        {

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy);
            this.m_btnClose = null;

            UIWrapperHelper.instance.dispose(this.m_winContainer, false, destroy);
            this.m_winContainer = null;

            UIWrapperHelper.instance.dispose(this.m_layout, false, destroy);
            this.m_layout = null;

            UIWrapperHelper.instance.dispose(this.m_extraContainer, false, destroy);
            this.m_extraContainer = null;

            UIWrapperHelper.instance.dispose(this.m_extraTxt, false, destroy);
            this.m_extraTxt = null;

            UIWrapperHelper.instance.dispose(this.m_loseContainer, false, destroy);
            this.m_loseContainer = null;

            

            // Lists go through the generic overload, which takes the whole list in one call.
            UIWrapperHelper.instance.dispose<EliteBossResultItemWrapper>(this.m_bossList, false, destroy);
            this.m_bossList = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_extraList, false, destroy);
            this.m_extraList = null;
        }

        protected override void onInitWrapper()
        {
          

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
        public void reset()
        {
            // Every boss slot is reset and hidden, along with the win, lose, close and extra
            // parts. This way a window reused for a different result starts blank, and only the
            // slots setWin fills are shown again.
            foreach (EliteBossResultItemWrapper bossWrapper in m_bossList)
            {
                bossWrapper.reset();

                bossWrapper.hide();
            }



            this.m_winContainer.hide();
            m_loseContainer.hide();

            this.m_btnClose.hide();




            this.m_extraContainer.hide();

            foreach (ButtonHookWrapper itemTemp in m_extraList)
            {
                itemTemp.reset();
            }
        }
        public void setResultDetials(MessageCopyEndNoti endNoti)
        {
          

            // Reset runs first so slots filled by an earlier, longer result do not stay visible.
            this.reset();

            int sucess = endNoti.sucess;

            if (sucess > 0)
            {
                //这里是通关
                this.setWin(endNoti);
            }
            else
            {
                //设置失败
                this.setLose(endNoti);
            }
        }

        private void setLose(MessageCopyEndNoti endNoti)
        {
        }

        /// <summary>
        /// Comparison for List.Sort that orders entries by ascending copy id through
        /// UtilityFunction.compareInt.
        /// </summary>
        protected int compare(CopyIDAttrKeyValue iconWrapperA, CopyIDAttrKeyValue iconWrapperB)
        {
            return UtilityFunction.compareInt(iconWrapperA.copyid, iconWrapperB.copyid);
        }

        private void setWin(MessageCopyEndNoti endNoti)
        {
            
            int pos = 0;

            List<CopyIDAttrKeyValue> copyAwardList = endNoti.ballextraAttr;

            // List.Sort reorders the message's own list in place. For example, copy ids 12, 7, 9
            // become 7, 9, 12 and fill slots 0, 1 and 2.
            copyAwardList.Sort(compare);

            foreach (CopyIDAttrKeyValue oneBoss in copyAwardList)
            {

                // Stops once every slot is used. With 3 slots and 5 sorted entries, only the first
                // three copy ids are shown.
                if (pos >= m_bossList.Count)
                {
                    break;
                }


                EliteBossResultItemWrapper bossTemp = m_bossList[pos];
                CopyConfigData conFuigObj = (CopyConfigData)ConfigDataManagerCenter.getInstance().getData(9, oneBoss.copyid);

                // Each slot gets the copy's config plus that copy's extra attributes.
                bossTemp.setDetails(conFuigObj , oneBoss.extraAttr);

                bossTemp.show();

                ++pos;
            }

            // Runs once after the loop, when every filled slot has had show called, using a 10f
            // gap and the layout's own pivot.
            m_layout.relayoutByGapWidth(10f, m_layout.m_pivot);

            if (endNoti.ballStarAttr.Count > 0)
            {
                // pos is reused here as the index into m_extraList.
                pos = 0;

                foreach (AttrKeyValue extraItem in endNoti.ballStarAttr)
                {
                    if (pos >= m_extraList.Count)
                    {
                        break;
                    }

                    ButtonHookWrapper extraTemp = m_extraList[pos];
                    
                    UIUtility.hookLazyObject(extraItem.key, extraItem.value, extraTemp);
                    
                    ++pos;
                }

                // The label uses common string 648 with the count of realcopyid entries, not the
                // number of hooked attributes.
                this.m_extraTxt.text = LanguageConfig.instance.getCommonString(648, endNoti.realcopyid.Count);
            }
            
        }

    }
}

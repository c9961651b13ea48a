/*
 * Runs a window where the player picks one reward option before using an item. setDetails fills a
 * reusable MessageUseItem and shows one option cell per function value of the item's config. A
 * cell click records its index and moves the highlight. The sure button sends the message and
 * closes the window, and close only hides it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
    public class ItemPickWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public List<ItemPickIconWrapper> m_btnList;
        public ButtonHookWrapper m_hookLeft;
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnSure;
        /// <summary>
        /// Unique id of the item being used, also copied into m_msg.
        /// </summary>
        string m_itemUID;
        /// <summary>
        /// Index of the chosen option, or -1 when nothing is picked yet. reset sets -1 and a cell
        /// click sets the index.
        /// </summary>
        int m_pickIndex;
        /// <summary>
        /// Created once and refilled by each setDetails. pickindex is written only on a cell click.
        /// </summary>
        MessageUseItem m_msg;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<ItemPickIconWrapper>(m_btnList, false, destroy, true);
            m_btnList = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_hookLeft, false, destroy, true);
            m_hookLeft = null;
            UIWrapperHelper.instance.dispose(m_btnSure, false, destroy, true);
            m_btnSure = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_msg = new MessageUseItem();
            m_btnClose.addListener(this);
            m_btnSure.addListener(this);
            // Each cell's param is its position in m_btnList. The click handler compares it with
            // m_pickIndex.
            for (int i = 0; i < m_btnList.Count; i++)
            {
                ItemPickIconWrapper item = m_btnList[i];
                item.setParam(i);
                item.buttonKey = "item";
                item.addListener(this);
            }
        }
        /// <summary>
        /// Clears the pick, re-enables sure and hides every option. This way a window reopened for
        /// another item starts with no option shown or chosen.
        /// </summary>
        public void reset()
        {
            m_btnSure.isEnabled = true;
            m_pickIndex = -1;
            m_itemUID = string.Empty;
            foreach (var item in m_btnList)
            {
                item.reset();
                item.hide();
            }
            m_hookLeft.reset();
        }
        /// <summary>
        /// If the uid matches no item, the window stays reset with every option hidden. For each
        /// function value, only the first entry of its drop list is shown. Values beyond the number
        /// of cells are dropped.
        /// </summary>
        public void setDetails(string uid)
        {
            reset();
            m_itemUID = uid;
            m_msg.uniqueid = uid;
            m_msg.useall = 0;
            ClientItem info = AppCC.instance.itemController.getItem(m_itemUID);
            if (info == null)
            {
                return;
            }
            m_msg.itemID = info.base_id;
            ItemConfigData config = ConfigDataManagerCenter.getInstance().getData(
                32, info.base_id) as ItemConfigData;
            List<int> src = config.getFunValueList();
            int index = 0;
            foreach (int item in src)
            {
                var kvo = ConsumeUtility.getDropList(item)[0];
                if (index >= m_btnList.Count)
                {
                    break;
                }
                var wrapper = m_btnList[index];
                wrapper.setDetails(kvo.m_key, kvo.m_value);
                wrapper.show();
                index++;
            }

            UIUtility.hookLazyObjectWithWords(info.base_id, config.getHtmlName(1), m_hookLeft);
        }

        #region IUIButtonWrapperEventListener Members

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnClose))
            {
                GameFunction.hideMediator("COMMON_WINDOW_MEDIATOR");
            }
            else if (wrapper.buttonKey.Equals("item"))
            {
                // m_msg.pickindex is set only here. Because sure is refused while m_pickIndex is
                // -1, a sent message always carries a pick made since the last reset.
                m_pickIndex = (int)wrapper.getParam();
                m_msg.pickindex = m_pickIndex;
                foreach (var v in m_btnList)
                {
                    int index = (int)v.getParam();
                    if (index == m_pickIndex)
                    {
                        v.m_noticeSP.show();
                    }
                    else
                    {
                        v.m_noticeSP.hide();
                    }
                }
            }
            else if (wrapper.Equals(m_btnSure))
            {
                // With no pick, the player gets a prompt and nothing is sent.
                if (m_pickIndex == -1)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2362), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                // Disabled before sending, so repeated clicks cannot send the use request twice.
                // reset enables it again.
                m_btnSure.isEnabled = false;
                ApplicationFacade.getInstance().SendNotification("USE_ITEM_BY_PICK_INDEX_DO", m_msg);
                GameFunction.hideMediator("COMMON_WINDOW_MEDIATOR");
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        #endregion
    }
}

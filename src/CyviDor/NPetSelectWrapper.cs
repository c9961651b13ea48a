/*
 * Builds and maintains a scrollable two-column grid of pet entries to pick from, reusing a growing
 * pool of entry wrappers. setPetList filters the player's pets by equip slot and an ignore list.
 * It adds whole grid rows through createOneLine until the pool can hold every match, then binds
 * the matches to pool entries in order and activates their rows. updateShitSelect, updatePetList
 * and setEquipPetCheck later walk only visible, bound entries to refresh their markers. A click on
 * an entry is forwarded as an ON_SELECT_PET notification carrying the bound ClientItem, and the
 * lookup methods return an entry's GameObject by position, unequipped position or base id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;

using com.bridano.v2.character;
using com.bridano.v2.item;

namespace CyviDor
{
    public class NPetSelectWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// When the list needs more rows than this, m_maskSP is shown.
        /// </summary>
        public static int MAX_ONE_PAGE_LINE = 6;
        /// <summary>
        /// Entries per grid row: pool entry n sits in grid row n / PER_LINE_COUNT.
        /// </summary>
        public static int PER_LINE_COUNT = 2;

        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Pool of entry wrappers in grid order, grown by createOneLine and never shrunk; entries
        /// beyond the current list stay hidden.
        /// </summary>
        protected List<NewPetItemWrapper> m_mySelectList;
        public UIImageButtonWrapper m_btnClose;
        public UISpriteWrapper m_maskSP;
        public TextFieldWrapper m_noPetTxt;

        private int m_curTotleLine;

        /// <summary>
        /// Set by setPetList and passed to every setDetails call; when true, the list comes from
        /// sort list 2 and is shown reversed.
        /// </summary>
        private bool m_justShowShit;

        /// <summary>
        /// Filtered items from the last setPetList call; the list object is kept and cleared for
        /// reuse.
        /// </summary>
        private List<ClientItem> m_showList;
        /// <summary>
        /// Releases each child wrapper and nulls its field, so none of the other methods may run
        /// after disposal.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_noPetTxt, false, destroy);
            m_noPetTxt = null;

            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;

            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_maskSP, false, destroy);
            m_maskSP = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Starts empty; rows are created only when setPetList needs more of them.
            m_mySelectList = new List<NewPetItemWrapper>();
        }

        /// <summary>
        /// Hides every grid row and every pooled entry and scrolls to the top, keeping the objects
        /// for reuse.
        /// </summary>
        public void reset()
        {
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop();
            foreach (NewPetItemWrapper wrap in m_mySelectList)
            {
                wrap.reset();
                wrap.hide();
            }
            m_noPetTxt.hide();
        }

        public void updateShitSelect()
        {
            // The mediator is found by its registered name; if none is registered, the cast yields
            // null and the next line throws.
            NPetMediator mediator = ApplicationFacade.getInstance().RetrieveMediator("NPET_MEDIATOR") as NPetMediator;
            List<string> list = mediator.getEnhanceShitList();
            foreach (NewPetItemWrapper wrap2 in m_mySelectList)
            {
                if (!wrap2.visible)
                    continue;
                ClientItem client2 = wrap2.getParam() as ClientItem;
                if (client2 == null)
                    continue;
                // For each visible bound entry, the user marker shows when the item id is in the
                // mediator's list, but pet type 2 then hides both the marker and the icon.
                wrap2.updateExpLeftCount();
                NPetConfigData p_npetVo = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.NPET, client2.base_id) as NPetConfigData;
                if (list.Contains(client2.item_id))
                {
                    wrap2.m_userWrapper.show();
                }
                else
                {
                    wrap2.m_userWrapper.hide();
                }

                // Checked after the list test so that type 2 overrides a marker shown just above.
                if (p_npetVo.getPetType() == 2)
                {
                    wrap2.m_userWrapper.hide();
                    wrap2.m_btnIconSP.hide();
                }
                else
                {
                    wrap2.m_btnIconSP.show();
                }
            }
        }

        public void updatePetList()
        {
            foreach (NewPetItemWrapper wrap2 in m_mySelectList)
            {
                if (!wrap2.visible)
                    continue;
                ClientItem client2 = wrap2.getParam() as ClientItem;
                if (client2 == null)
                    continue;
                // Rebinds with the current mode flag so entries pick up changed item data without
                // rebuilding the grid.
                wrap2.setDetails(client2, m_justShowShit);
            }
        }

        public void setPetList(bool showShit, string noPetStr, List<string> ignorlList, int slot)
        {
            // Clears the previous contents first, because rows and entries are reused.
            reset();

            m_justShowShit = showShit;

            // Sort list 1 is the default; in the other mode it is replaced by sort list 2.
            List<ClientItem> cList = AppCC.instance.itemController.getPetSortList(1);
            if (m_justShowShit)
            {
                cList = AppCC.instance.itemController.getPetSortList(2);
            }

            if (m_showList == null)
            {
                m_showList = new List<ClientItem>();
            }
            else
            {
                m_showList.Clear();
            }

            RoleData p_rData = AppCC.instance.myPlayerController.getRoleData();
            for (int i = 0; i < cList.Count; i++)
            {
                ClientItem clientItem = cList[i];
                NPetConfigData p_npetVo = CDMC.instance.getData((int)ConfigDataType.NPET, clientItem.base_id) as NPetConfigData;
                int equipSlot = p_npetVo.getEquipSlot();
                // Keeps only pets whose configured equip slot matches the requested slot.
                if (equipSlot != slot)
                {
                    continue;
                }

                // A null ignore list excludes nothing.
                if (ignorlList != null)
                {
                    if (ignorlList.Contains(clientItem.item_id))
                    {
                        continue;
                    }
                }
                m_showList.Add(clientItem);
            }

            if (m_justShowShit)
            {
                m_showList.Reverse();
            }
            // Rows needed, rounded up: 5 items gives 5 / 2 = 2, which is odd, so 3 rows; 4 items
            // gives 2 rows.
            int cLines = 0;
            if (m_showList.Count % 2 == 0)
            {
                cLines = (int)(m_showList.Count / PER_LINE_COUNT);
            }
            else
            {
                cLines = (int)(m_showList.Count / PER_LINE_COUNT + 1);
            }

            if (m_showList.Count == 0)
            {
                cLines = 0;
            }

            // Rows the pool already holds, rounded the same way: 6 pooled entries means 3 rows.
            int allitemLen = m_mySelectList.Count;
            int itemHeight = 0;
            if (allitemLen % 2 == 0)
            {
                itemHeight = (int)(m_mySelectList.Count / PER_LINE_COUNT);
            }
            else
            {
                itemHeight = (int)(m_mySelectList.Count / PER_LINE_COUNT + 1);
            }
            if (m_mySelectList.Count == 0)
            {
                itemHeight = 0;
            }

            // The grid only grows: with 3 pooled rows, 5 items add none and 9 items (5 rows) add
            // 2.
            int addLine = cLines - itemHeight;
            if (addLine > 0)
            {
                for (int i = 0; i < addLine; i++)
                {
                    createOneLine();
                }
            }

            if (m_showList.Count == 0)
            {
                m_noPetTxt.show();
            }
            else
            {
                m_noPetTxt.hide();
            }

            // The text is set even when hidden, so it is ready for the next time it shows.
            m_noPetTxt.m_label.text = noPetStr;
            if (cLines > MAX_ONE_PAGE_LINE)
            {
                m_maskSP.show();
            }
            else
            {
                m_maskSP.hide();
            }

            int count = 0;
            foreach (ClientItem o in m_showList)
            {
                // Stops binding if the pool holds fewer entries than there are items.
                if (count >= m_mySelectList.Count)
                {
                    break;
                }
                NewPetItemWrapper wrapper = null;
                wrapper = m_mySelectList[count];

                setHookData(o, wrapper);
                // The user marker starts hidden; setEquipPetCheck or updateShitSelect turn it on
                // later.
                wrapper.m_userWrapper.hide();
                wrapper.show();

                count = count + 1;
                // Row of the entry just bound: entries 0 and 1 go to row 0, entry 2 to row 1.
                int index = (count - 1) / PER_LINE_COUNT;
                this.m_MyGrid.activeItemAt(index);

            }

            // itemHeight holds the pool size from before this call's growth, so scrolling happens
            // only if rows existed at the start.
            if (itemHeight > 0)
            {
                m_ScrollWrapper.scrollToTop();
            }


        }

        private void setHookData(ClientItem iteminfo, NewPetItemWrapper wrapper)
        {
            wrapper.setDetails(iteminfo, m_justShowShit);
        }

        /// <summary>
        /// Creates one grid row and takes its entry wrappers in template order. Each one gets this
        /// as its click listener and the key "bagitem", starts hidden, and is appended to the pool,
        /// so pool index order follows row order.
        /// </summary>
        private void createOneLine()
        {
            NPetItemContainerTemplete wrapper = null;
            GameObject e = null;
            e = m_MyGrid.createItem();
            wrapper = e.GetComponent<NPetItemContainerTemplete>();
            for (int i = 0; i < wrapper.m_bagList.Count; i++)
            {
                NewPetItemWrapper item = wrapper.m_bagList[i];
                item.addListener(this);
                item.buttonKey = "bagitem";
                item.m_userWrapper.hide();
                item.reset();
                item.hide();
                m_mySelectList.Add(item);
            }
        }

        /// <summary>
        /// uid is called with Equals, so it must not be null. Each visible entry shows its user
        /// marker only for the pet whose item id equals uid, and its notice sprite when the
        /// controller rates that pet above the one with uid.
        /// </summary>
        public void setEquipPetCheck(string uid)
        {

            foreach (NewPetItemWrapper wrap2 in m_mySelectList)
            {
                if (!wrap2.visible)
                    continue;
                ClientItem client2 = wrap2.getParam() as ClientItem;
                if (client2 == null)
                    continue;

                if (uid.Equals(client2.item_id))
                {
                    wrap2.m_userWrapper.show();
                }
                else
                {
                    wrap2.m_userWrapper.hide();
                }

                bool betterThanEquip = AppCC.instance.uiController.isCurPetBestThanEquipPet(client2.item_id, uid);
                if (betterThanEquip)
                {
                    wrap2.m_noticeSP.show();
                }
                else
                {
                    wrap2.m_noticeSP.hide();
                }
            }
        }


        #region IUIButtonWrapperEventListener Members

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only pool entries carry this key; the selected ClientItem goes to listeners through
            // the facade.
            if (wrapper.buttonKey.Equals("bagitem"))
            {
                ClientItem item = wrapper.getParam() as ClientItem;
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ON_SELECT_PET, item);
                return;
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        #endregion
        //return null if theres no container for index
        public GameObject getItemByIndex(int index)
        {
            // Counts hidden pool entries too, so a valid index can return an entry that shows
            // nothing.
            if (m_mySelectList != null && m_mySelectList.Count > 0 && index >= 0 && index < m_mySelectList.Count)
            {
                return m_mySelectList[index].gameObject;
            }
            return null;
        }

        /// <summary>
        /// Returns the index-th entry whose bound item has no equip slot (getEquipPetSlot below 0),
        /// skipping unbound entries. For example, with A equipped and B, C unequipped, index 0
        /// gives B and index 1 gives C.
        /// </summary>
        public GameObject getUnEquipedItemByIndex(int index)
        {
            if (m_mySelectList != null && m_mySelectList.Count > 0)
            {
                RoleData p_rData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                int tmpCount = 0;
                ClientItem item = null;
                for (int i = 0, len = m_mySelectList.Count; i < len; i++)
                {
                    if (m_mySelectList[i] == null)
                    {
                        continue;
                    }
                    item = m_mySelectList[i].getParam() as ClientItem;
                    if (item == null)
                    {
                        continue;
                    }
                    int equipSlot = p_rData.getEquipPetSlot(item.item_id);
                    if (equipSlot >= 0)
                    {
                        continue;
                    }
                    if (index == tmpCount)
                    {
                        return m_mySelectList[i].gameObject;
                    }
                    tmpCount++;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on base_id, the config id, not item_id, and returns the first match, so
        /// duplicate pets of one type return the earliest entry.
        /// </summary>
        public GameObject getItemByItemID(int itemID)
        {
            if (m_mySelectList != null && m_mySelectList.Count > 0)
            {
                ClientItem item = null;
                for (int i = 0, len = m_mySelectList.Count; i < len; i++)
                {
                    item = m_mySelectList[i].getParam() as ClientItem;
                    if (item == null)
                    {
                        continue;
                    }
                    if (item.base_id == itemID)
                    {
                        return m_mySelectList[i].gameObject;
                    }
                }
            }
            return null;
        }
    }
}

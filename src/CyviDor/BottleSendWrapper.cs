/*
 * Builds and sends a throw-bottle request. The player picks a bottle type, collects item ids into
 * m_addList, and sends. onInitWrapper reads ids and slot numbers from button names and stores them
 * as params. setCheck keeps the request's bottle type in step with the chosen button. addItem and
 * delItem change m_addList, then rebuild the item slots and their delete buttons. Send checks the
 * daily limit and that the list is not empty. It copies the ids into the reused request, fires the
 * throw notification, clears the list and disables send until reset.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.social;
using com.bridano.v2.item;

namespace CyviDor
{
    public class BottleSendWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Bottle buttons are named "bottle" plus the config id, and onInitWrapper parses that id.
        /// </summary>
        public List<UIImageButtonWrapper> m_bottleBtnList;
        public List<ButtonHookWrapper> m_itemList;
        /// <summary>
        /// Delete buttons are named "btnDel" plus a number; delItem takes that number as 1-based.
        /// </summary>
        public List<UIImageButtonWrapper> m_delBtnList;
        public UIImageButtonWrapper m_btnSend;
        public UIImageButtonWrapper m_btnClose;
        public TextFieldWrapper m_bottleTxt;
        [HideInInspector]
        public int m_selectBottle;
        /// <summary>
        /// Owner view, used after a delete to refresh the bag count; it must be assigned before any
        /// delete click.
        /// </summary>
        [HideInInspector]
        public BagView m_view;
        /// <summary>
        /// Chosen item ids in order; slot i shows m_addList[i].
        /// </summary>
        [HideInInspector]
        public List<string> m_addList;
        /// <summary>
        /// One request object reused for every send: setCheck fills bottle_type and the send branch
        /// fills vitem.
        /// </summary>
        private MessageThrowBottleRequest m_msg;

        public BottleSendWrapper()
        { }

        protected override void onInitWrapper()
        {
            m_msg = new MessageThrowBottleRequest();
            m_addList = new List<string>();

            foreach (UIImageButtonWrapper btn in m_bottleBtnList)
            {
                // Stripping the prefix from a name such as "bottle3" gives "3"; int.Parse throws
                // if the rest is not a number.
                string idStr = btn.name.Substring("bottle".Length);
                int id = int.Parse(idStr);
                BottleConfigData data = ConfigDataManagerCenter.getInstance().getData(
                    184, id) as BottleConfigData;
                // A button with no config row gets no param and no listener, so setCheck never
                // marks it and it is never clicked through.
                if (data == null)
                    continue;

                btn.m_imageLabel.text = data.getName();
                btn.m_userLabel.text = data.getDesc();
                btn.setParam(data);
                // buttonKey is what the click handler checks to tell bottle and delete buttons
                // apart.
                btn.buttonKey = "bottle";
                btn.addListener(this);
                btn.m_noticeSP.hide();
            }

            foreach (UIImageButtonWrapper btn in m_delBtnList)
            {
                // A name such as "btnDel2" gives slot number 2.
                string indexStr = btn.name.Substring("btnDel".Length);
                int index = int.Parse(indexStr);
                btn.setParam(index);

                btn.buttonKey = "del";
                btn.addListener(this);
            }

            m_btnSend.addListener(this);
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_itemList, false, destroy);
            m_itemList = null;

            UIWrapperHelper.instance.dispose(m_delBtnList, false, destroy);
            m_delBtnList = null;

            UIWrapperHelper.instance.dispose(m_bottleBtnList, false, destroy);
            m_bottleBtnList = null;

            UIWrapperHelper.instance.dispose(m_btnSend, false, destroy);
            m_btnSend = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
        }

        public void reset()
        {
            // Reset selects bottle 1 by default, which also resets the request's bottle type and
            // the preview.
            setCheck(1);
            m_addList.Clear();
            resetItemList();
            m_msg.vitem.Clear();
            // Re-enables send, which the send branch disabled.
            m_btnSend.isEnabled = true;
        }

        private void resetItemList()
        {
            foreach (ButtonHookWrapper btn in m_itemList)
            {
                btn.reset();
                // An empty-string param marks a slot as free; updateShowDelBtn tests for exactly
                // that.
                btn.setParam(string.Empty);
            }
            updateShowDelBtn();
        }

        private void updateShowDelBtn()
        {
            int index = 0;
            // The collected ids are hooked into the slots in order, each slot's param set to its
            // item id.
            foreach (string itemID in m_addList)
            {
                if (index > m_itemList.Count)
                    break;

                ClientItem item = AppCC.instance.itemController.getItem(itemID);
                ButtonHookWrapper itemBtn = m_itemList[index];
                UIUtility.hookLazyObjectWithWords(item.base_id, string.Empty,itemBtn);
                itemBtn.setParam(itemID);
                index++;
            }

            // Delete button i is shown only while item slot i holds an id, so m_itemList needs at
            // least as many entries as m_delBtnList.
            for (int i = 0; i < m_delBtnList.Count; i++)
            {
                UIImageButtonWrapper delBtn = m_delBtnList[i];
                ButtonHookWrapper itemBtn = m_itemList[i];
                string itemId = (string)itemBtn.getParam();
                if (!itemId.Equals(string.Empty))
                {
                    delBtn.show();
                }
                else
                    delBtn.hide();
            }

        }

        /// <summary>
        /// Marks the selected bottle, keeps m_msg.bottle_type in sync, and updates the preview.
        /// A bottle button without a BottleConfigData param is never marked.
        /// </summary>
        private void setCheck(int bottleID)
        {
            m_selectBottle = bottleID;
            foreach (UIImageButtonWrapper btn in m_bottleBtnList)
            {
                BottleConfigData data = btn.getParam() as BottleConfigData;

                if (data != null && data.getId() == bottleID)
                {
                    btn.m_noticeSP.show();
                }
                else
                {
                    btn.m_noticeSP.hide();
                }

            }
            // Keeps the request's bottle type equal to the marked selection.
            m_msg.bottle_type = m_selectBottle;

            BottleConfigData config = ConfigDataManagerCenter.getInstance().getData(
                184, bottleID) as BottleConfigData;
            m_bottleTxt.m_label.text = config.getName();
            m_bottleTxt.m_SP.spriteName = StringUtils.combine("bottle_bottle", bottleID);
            m_bottleTxt.m_SP.snap();
        }

        public bool addItem(string itemID)
        {
            // Returns false once every slot is filled: with 4 slots and 4 ids, nothing is added.
            if (m_addList.Count == m_itemList.Count)
                return false;

            m_addList.Add(itemID);
            resetItemList();
            updateShowDelBtn();
            return true;
        }

        private void delItem(int index)
        {
            // Delete buttons are numbered from 1, so btnDel1 removes m_addList[0]; the later ids
            // then move up one slot on rebuild.
            int realIndex = index - 1;
            if (realIndex >= 0)
                m_addList.RemoveAt(index - 1);
            resetItemList();
            updateShowDelBtn();
        }

        #region IUIButtonWrapperEventListener Members

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("bottle"))
            {
                // The param was set to the config row in onInitWrapper.
                BottleConfigData data = (BottleConfigData)wrapper.getParam();
                setCheck(data.getId());
            }
            else if (wrapper.buttonKey.Equals("del"))
            {
                int index = (int)wrapper.getParam();
                delItem(index);
                m_view.refreshBottleBagLeftCount();
            }
            else if (wrapper.Equals(m_btnSend))
            {
                // Sending is blocked when the daily limit 42 has no uses left.
                LimitInfo limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(42);
                int lefteCount = limitInfo.totleCount - limitInfo.doneCount;
                if (lefteCount <= 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(723), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                if (m_addList.Count == 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(724), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                // vitem is rebuilt from m_addList, so ids from an earlier send are not carried
                // over.
                m_msg.vitem.Clear();
                foreach (string itemID in m_addList)
                {
                    m_msg.vitem.Add(itemID);
                }

                ApplicationFacade.getInstance().SendNotification("THROW_BOTTLE_DO", m_msg);
                m_addList.Clear();
                resetItemList();
                // Send stays disabled until reset re-enables it.
                m_btnSend.isEnabled = false;

            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        { }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        { }

        #endregion
    }
}

/*
 * Runs a shop window that lists entries from the item controller and lets the player pick one and
 * buy it. setShopList fetches the entries, sorts them by key, clears the slots and fills them in
 * order through createitem, which then fires the first filled slot's click. A slot click reaches
 * onClickHookWrapper, which highlights that slot with setCheck and fills the detail panel through
 * setBuyState; setBuyState also stores the entry key on the buy button. Pressing buy copies that
 * key into m_buyVO and sends BUY_MG_SHOP_DO, and refreshList redraws the slots and clicks the
 * stored key again. onInitWrapper must run before any of this, because it creates m_buyVO and
 * stores each slot's resting y.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.character;
using UnityEngine;

namespace CyviDor
{
    internal class DayCopyShopView : UIWindowWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        public static int PER_LINE_COUNT = 8;

        public UIImageButtonWrapper m_btnClose;

        /// <summary>
        /// Item slots, filled in list order. Each slot's drag hook keeps its resting y as its
        /// param, set in onInitWrapper, and setCheck tweens relative to that value.
        /// </summary>
        public List<ButtonHookWrapper> m_mySelectList;

        public TextFieldWrapper m_nameTxt;

        public TextFieldWrapper m_myScoreTxt;

        public UIImageButtonWrapper m_btnBuy;

        public TextFieldWrapper m_attriExpAddTxt;

        public TextFieldWrapper m_addBaoShiTxt;

        /// <summary>
        /// Icon rows. setBuyState shows the first N sprites of each row, with N read from the
        /// selected item's config.
        /// </summary>
        public List<UISpriteWrapper> m_growSPList;

        public List<UISpriteWrapper> m_baoSPList;

        /// <summary>
        /// Payload for the buy notification. It is created in onInitWrapper, its key is set to 5 by
        /// reset, and its value is overwritten with the chosen entry key on each buy.
        /// </summary>
        protected KeyValueVO m_buyVO;

        /// <summary>
        /// Holds each slot's TweenPosition in turn while setCheck loops, so after the loop it
        /// refers to the last slot's tween.
        /// </summary>
        private TweenPosition m_selectedTween;

        /// <summary>
        /// Disposes the child wrappers and nulls their fields after the base window has cleaned up.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_baoSPList, false, destroy);
            m_baoSPList = null;
            UIWrapperHelper.instance.dispose(m_growSPList, false, destroy);
            m_growSPList = null;
            UIWrapperHelper.instance.dispose(m_addBaoShiTxt, false, destroy);
            m_addBaoShiTxt = null;
            UIWrapperHelper.instance.dispose(m_attriExpAddTxt, false, destroy);
            m_attriExpAddTxt = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_attriExpAddTxt, false, destroy);
            m_attriExpAddTxt = null;
            UIWrapperHelper.instance.dispose(m_addBaoShiTxt, false, destroy);
            m_addBaoShiTxt = null;
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
            m_nameTxt = null;
            UIWrapperHelper.instance.dispose(m_myScoreTxt, false, destroy);
            m_myScoreTxt = null;
            UIWrapperHelper.instance.dispose(m_btnBuy, false, destroy);
            m_btnBuy = null;
        }

        protected override void onInitWrapperCreate()
        {
        }

        /// <summary>
        /// Visits every slot. The clicked slot shows its filter and bounces in ping-pong between
        /// its resting y and resting y + BagView.OFFECT over 1 second. Every other slot hides its
        /// filter and tweens once back to its resting y over BagView.OFFECT_DURATION, so a slot
        /// that was raised before settles back down.
        /// </summary>
        private void setCheck(ButtonHookWrapper wrapper)
        {
            foreach (ButtonHookWrapper selectObj in m_mySelectList)
            {
                m_selectedTween = null;
                if (m_selectedTween == null)
                {
                    // Reuses a TweenPosition already on the slot and adds one only when none
                    // exists, so repeated clicks don't stack components.
                    m_selectedTween = selectObj.m_dragHookWrapper.gameObject.GetComponent<TweenPosition>();
                }
                if (m_selectedTween == null)
                {
                    m_selectedTween = selectObj.m_dragHookWrapper.gameObject.AddComponent<TweenPosition>();
                }
                var tweenPos = selectObj.m_dragHookWrapper.transform.localPosition;
                // This param is the resting y stored in onInitWrapper. The unboxing cast needs it
                // to be a boxed float.
                var offect = (float) selectObj.m_dragHookWrapper.getParam();
                if (wrapper.Equals(selectObj))
                {
                    selectObj.m_selectFilter.show();
                    tweenPos.y = offect;
                    m_selectedTween.from = tweenPos;
                    tweenPos.y = offect + BagView.OFFECT;
                    m_selectedTween.to = tweenPos;
                    m_selectedTween.style = UITweener.Style.PingPong;
                    m_selectedTween.duration = 1f;
                }
                else
                {
                    selectObj.m_selectFilter.hide();
                    // Starts from the current local position, so a slot caught mid-bounce eases
                    // back from wherever it is.
                    m_selectedTween.from = tweenPos;
                    tweenPos.y = offect;
                    m_selectedTween.to = tweenPos;
                    m_selectedTween.style = UITweener.Style.Once;
                    m_selectedTween.duration = BagView.OFFECT_DURATION;
                }
                // Lets the tweens run even when Time.timeScale is 0.
                m_selectedTween.ignoreTimeScale = true;
                // Rewinds before playing, so a tween already in progress restarts from its new
                // from value.
                m_selectedTween.ResetToBeginning();
                m_selectedTween.PlayForward();
            }
        }

        /// <summary>
        /// Shows how many of the item the player owns. The item id is read from content2's param,
        /// which setBuyState sets and reset sets to 0. The cast needs that param to be set.
        /// </summary>
        public void updateMy()
        {
            var param = (int)m_nameTxt.m_content2.getParam();
            int totalItemCount = AppCC.instance.itemController.getTotalItemCount(param);
            m_nameTxt.m_content2.text = totalItemCount.ToString();
        }

        /// <summary>
        /// Fills the detail panel for a shop entry key. It looks up the entry in config table 78,
        /// then the entry's item config, and decides which extra texts, icon rows and buy-button
        /// state to show.
        /// </summary>
        private void setBuyState(int key)
        {
            m_btnBuy.setParam(key);
            m_btnBuy.show();
            AttrKeyValue mgShopItem =
                ApplicationControllerCenter.instance.itemController.getMgShopItem(5, key);
            var magicShopItemInfoConfigData =
                ConfigDataManagerCenter.getInstance().getData(78,
                    key) as MagicShopItemInfoConfigData;
            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(magicShopItemInfoConfigData.getItemID());
            // Both extra texts are hidden first, and only items whose function type is 7 show them
            // again. For any other item they stay hidden.
            m_attriExpAddTxt.hide();
            m_addBaoShiTxt.hide();
            if (itemConfig.getFuncType() == 7)
            {
                m_attriExpAddTxt.show();
                m_addBaoShiTxt.show();
                int baoShiIconNum = itemConfig.getPetAddBaoShiDu();
                // Shows sprite i when the configured count is at least i+1. For example, a count
                // of 3 with 5 sprites shows indexes 0–2 and hides 3–4. A count of 0 hides them
                // all.
                for (int i = 0; i < m_baoSPList.Count; i++)
                {
                    UISpriteWrapper uispriteWrapper = m_baoSPList[i];
                    int iconNumber = i + 1;
                    if (baoShiIconNum >= iconNumber)
                    {
                        uispriteWrapper.show();
                    }
                    else
                    {
                        uispriteWrapper.hide();
                    }
                }
                int expIconNum = itemConfig.getPetAddExpIconNum();
                for (int j = 0; j < m_growSPList.Count; j++)
                {
                    UISpriteWrapper uispriteWrapper = m_growSPList[j];
                    int expIconNumber = j + 1;
                    if (expIconNum >= expIconNumber)
                    {
                        uispriteWrapper.show();
                    }
                    else
                    {
                        uispriteWrapper.hide();
                    }
                }
                int petAddAttriType = itemConfig.getPetAddAttriType();
                string pkAttriName = ConfigDataManagerCenter.getPkAttriName(petAddAttriType);
                m_attriExpAddTxt.m_label.text = LanguageConfig.instance.getCommonString(280, pkAttriName);
                // The description is hidden for function type 7, where the attribute text takes
                // its place. For other types it is shown.
                m_nameTxt.m_content.hide();
            }
            else
            {
                m_nameTxt.m_content.show();
            }
            m_nameTxt.m_label.text = itemConfig.getName();
            m_nameTxt.m_content.text = itemConfig.getDesc();
            // Stores the item id so that updateMy can look up the owned count.
            m_nameTxt.m_content2.setParam(itemConfig.getId());
            updateMy();
            // The buy button is enabled only when ConsumeUtility reports that the entry's cost can
            // be met.
            if (!ConsumeUtility.isConsumeSatisfy(magicShopItemInfoConfigData.getConsume().m_key,
                magicShopItemInfoConfigData.getConsume().m_value))
            {
                m_btnBuy.isEnabled = false;
            }
            else
            {
                m_btnBuy.isEnabled = true;
            }
            m_btnBuy.setParam(key);
        }

        /// <summary>
        /// Handles clicks from the slots tagged "buy" in onInitWrapper. Slots with an empty m_key
        /// are ignored, which is the same test refreshList uses to skip slots. The param is the
        /// entry key that setItemData stored.
        /// </summary>
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("buy"))
            {
                if (wrapper.m_key.Equals(string.Empty))
                {
                    return;
                }
                setCheck(wrapper);
                setBuyState((int) wrapper.getParam());
            }
        }

        /// <summary>
        /// The buy button's param is the entry key that setBuyState stored. Only m_buyVO's value
        /// changes here, and its key stays as reset left it.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnBuy))
            {
                var key = (int) wrapper.getParam();
                m_buyVO.m_value = key;
                ApplicationFacade.getInstance().SendNotification("BUY_MG_SHOP_DO", m_buyVO);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Creates m_buyVO and registers this view as listener on the buy button and on every slot.
        /// It also records each slot's starting y as its drag hook param, the base for setCheck's
        /// tweens.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_buyVO = new KeyValueVO(0, 0);
            m_btnBuy.addListener(this);
            foreach (ButtonHookWrapper buttonHookWrapper in m_mySelectList)
            {
                buttonHookWrapper.addListener(this);
                buttonHookWrapper.buttonKey = "buy";
                buttonHookWrapper.m_selectFilter.hide();
                buttonHookWrapper.m_dragHookWrapper.setParam(buttonHookWrapper.m_dragHookWrapper.y);
            }
        }

        /// <summary>
        /// Shows the count that ConsumeUtility.getMyCountBy returns for type 29 in the score text.
        /// </summary>
        public void updateMyPoint()
        {
            var roleData = ApplicationControllerCenter.instance.myPlayerApplicationController().getRoleData();
            m_myScoreTxt.m_content.text = ConsumeUtility.getMyCountBy(29,
                string.Empty).ToString();
        }

        /// <summary>
        /// Fills slots in list order and stops when the slots run out, so extra entries are
        /// dropped. For example, 10 entries and 8 slots show the first 8. An empty list fills
        /// nothing and clicks nothing.
        /// </summary>
        private void createitem(List<AttrKeyValue> list)
        {
            int slotIndex = 0;
            ButtonHookWrapper firstSlot = null;
            foreach (AttrKeyValue attrKeyValue in list)
            {
                if (slotIndex >= m_mySelectList.Count)
                {
                    break;
                }
                ButtonHookWrapper slot = m_mySelectList[slotIndex];
                setItemData(slot, attrKeyValue);
                slot.m_selectFilter.hide();
                slot.show();
                if (firstSlot == null)
                {
                    firstSlot = slot;
                }
                slotIndex++;
            }
            if (firstSlot != null)
            {
                // Fires the first filled slot's click so the window opens with a selection, the
                // same way refreshList restores the kept one.
                firstSlot.notifyClick(true);
            }
        }

        /// <summary>
        /// Writes an entry into a slot. The label shows the value of the first consume entry, which
        /// needs a non-empty consume list. The icon comes from the item atlas, named by item id,
        /// and the slot param is set to the entry key.
        /// </summary>
        private void setItemData(ButtonHookWrapper wrapper, AttrKeyValue itemInfo)
        {
            var magicShopItemInfoConfigData =
                ConfigDataManagerCenter.getInstance().getData(78,
                    itemInfo.key) as MagicShopItemInfoConfigData;
            ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(magicShopItemInfoConfigData.getItemID());
            var consumeList = ConsumeUtility.getComsumeList(magicShopItemInfoConfigData.getConsume().m_key,
                magicShopItemInfoConfigData.getConsume().m_value);
            wrapper.m_labelTxt.text = consumeList[0].m_value.ToString();
            var atlasLabel = ResourcePath.ITEM_ICON_ATLAS;
            wrapper.setHookData(atlasLabel, magicShopItemInfoConfigData.getItemID().ToString(),
                1);
            wrapper.setParam(itemInfo.key);
            if (wrapper.m_Txt != null)
            {
                wrapper.m_Txt.show();
            }
        }

        /// <summary>
        /// Clears the slots and the detail panel, hides the extra texts and buy button, and resets
        /// m_buyVO to key 5 and value 0.
        /// </summary>
        public void reset()
        {
            resetList();
            m_nameTxt.reset();
            m_buyVO.m_key = 5;
            m_buyVO.m_value = 0;
            m_nameTxt.m_label.text = string.Empty;
            m_nameTxt.m_content.text = string.Empty;
            m_nameTxt.m_content2.setParam(0);
            m_attriExpAddTxt.hide();
            m_addBaoShiTxt.hide();
        }

        private void resetList()
        {
            m_btnBuy.hide();
            foreach (ButtonHookWrapper buttonHookWrapper in m_mySelectList)
            {
                buttonHookWrapper.reset();
                if (buttonHookWrapper.m_Txt != null)
                {
                    buttonHookWrapper.m_Txt.hide();
                }
            }
        }

        /// <summary>
        /// Redraws filled slots from current shop data and clicks the slot whose key matches the
        /// buy button's param again, so the selection and detail panel come back. Before any pick
        /// the param is null, selectedKey stays 0, and no slot is clicked unless a key equals 0.
        /// </summary>
        public void refreshList()
        {
            var selectedKey = 0;
            if (m_btnBuy.getParam() != null)
            {
                selectedKey = (int)m_btnBuy.getParam();
            }
            foreach (ButtonHookWrapper buttonHookWrapper in m_mySelectList)
            {
                if (buttonHookWrapper.m_key.Equals(string.Empty))
                {
                    continue;
                }
                // The cast needs the param that setItemData stored. The entry is then fetched
                // again from the controller so the slot shows current data.
                var shopKey = (int) buttonHookWrapper.getParam();
                var mgShopItem = ApplicationControllerCenter.instance.itemController.getMgShopItem(
                    5, shopKey);
                setItemData(buttonHookWrapper, mgShopItem);
                if (shopKey == selectedKey)
                {
                    buttonHookWrapper.notifyClick(true);
                }
            }
        }

        /// <summary>
        /// Orders entries by ascending key using UtilityFunction.compareInt. setShopList uses it.
        /// </summary>
        private int Compare(AttrKeyValue itemX, AttrKeyValue itemY)
        {
            return UtilityFunction.compareInt(itemX.key, itemY.key);
        }

        /// <summary>
        /// Resets every slot before refilling, so slots beyond the new list's length stay in their
        /// reset state.
        /// </summary>
        public void setShopList()
        {
            List<AttrKeyValue> mgShopList =
                ApplicationControllerCenter.instance.itemController.getMgShopList(5);
            mgShopList.Sort(Compare);
            resetList();
            createitem(mgShopList);
        }
    }
}

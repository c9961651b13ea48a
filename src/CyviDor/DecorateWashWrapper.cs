/*
 * Drives a two-panel decoration wash dialog. setDetails fills the left list with the equipment's
 * decoration attributes, plus one empty slot while the template allows it. It fills the right list
 * with the consumed item's attributes and prices the normal and locked washes. Clicking a left
 * button picks the slot to overwrite, and clicking a qualifying right button toggles a lock that
 * swaps in the gold wash button. Either wash button then sends a DECO_WASH_DO notification with
 * the shared request. When the result arrives, playAnimation either finishes at once for a locked
 * wash or runs a timer that cycles a highlight over the right list, and onWaitComplete passes the
 * result and slot qualities to m_view.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Listens to its own left, right and wash buttons, and to tween queues whose completion
    /// parameter marks the end of a wait.
    /// </summary>
    public class DecorateWashWrapper : UIWrapper, IUITweenerWrapperQueuePlayerEventListener, IUIButtonWrapperEventListener
    {
        public UIWrapper m_leftConain;
        /// <summary>
        /// Left-side buttons, one per decoration slot of the equipment. Each carries its index as
        /// parameter and its attribute quality on m_noticeSP.
        /// </summary>
        public List<UIImageButtonWrapper> m_btnWashList;
        public ButtonHookWrapper m_hookLeft;
        public TextFieldWrapper m_baseLeft;

        public UIWrapper m_rightConain;
        /// <summary>
        /// Right-side buttons, one per attribute of the consumed item. The attribute itself is
        /// stored on m_imageLabel's parameter so playAnimation can match it against the server
        /// result.
        /// </summary>
        public List<UIImageButtonWrapper> m_btnShiList;
        public ButtonHookWrapper m_hookRight;
        public TextFieldWrapper m_baseRight;
        public UILabelWrapper m_rightNoticeTxt;

        public UIImageButtonWrapper m_btnWash;
        public UIImageButtonWrapper m_btnGoldWash;
        public UIImageButtonWrapper m_btnClose;

        private string m_equipUID;
        private string m_shitUID;
        /// <summary>
        /// Index of the left slot to overwrite. It is -1 when nothing is selected, and the wash
        /// buttons refuse to send in that case.
        /// </summary>
        private int m_selectSlot;
        /// <summary>
        /// Right-list index matching the server's new attribute. It stays -1 when no visible button
        /// matches, and setShitCheck(-1) then leaves every right highlight hidden.
        /// </summary>
        private int m_randomSlot;
        /// <summary>
        /// -1 means a normal wash. Otherwise it holds the index of the locked right slot and is
        /// sent as consume_slot.
        /// </summary>
        private int m_isGoldWash = -1;

        private int m_fakeSlot; //有桩数据的index
        /// <summary>
        /// Number of attributes on the consumed item. onTimeCount wraps the cycling highlight
        /// modulo this value.
        /// </summary>
        private int m_shitTotleSlot;

        public string wash_sound = "us_words";
        /// <summary>
        /// Extra full passes over the right list, after the three shake passes, before the
        /// animation stops.
        /// </summary>
        public int wait_round = 2;

        /// <summary>
        /// One request object, created in onInitWrapper and refilled on every wash click.
        /// </summary>
        private com.bridano.v2.item.MessageWashDecorationReq req;
        STTimer m_timer;

        [HideInInspector]
        public DecorateTipsView m_view;
        private com.bridano.v2.item.MessageWashDecorationResultNoti m_msg;

        private int m_oldSlotQuality;
        private int m_newSlotQuality;

        #region implement method

        /// <summary>
        /// Disposes the child wrappers and clears the references so this wrapper cannot reach them
        /// after disposal.
        /// </summary>
        override protected void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_rightNoticeTxt, false, destroy);
            m_rightNoticeTxt = null;

            UIWrapperHelper.instance.dispose(m_baseRight, false, destroy);
            m_baseRight = null;

            UIWrapperHelper.instance.dispose(m_btnGoldWash, false, destroy);
            m_btnGoldWash = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_hookLeft, false, destroy);
            m_hookLeft = null;

            UIWrapperHelper.instance.dispose(m_hookRight, false, destroy);
            m_hookRight = null;

            UIWrapperHelper.instance.dispose(m_btnWash, false, destroy);
            m_btnWash = null;

            UIWrapperHelper.instance.dispose(m_rightConain, false, destroy);
            m_rightConain = null;

            UIWrapperHelper.instance.dispose(m_btnWashList, false, destroy);
            m_btnWashList = null;

            UIWrapperHelper.instance.dispose(m_btnShiList, false, destroy);
            m_btnShiList = null;
        }

        /// <summary>
        /// Halts the highlight animation without re-enabling global events or finishing the wash.
        /// </summary>
        public void stopTimer()
        {
            if (m_timer != null)
            {
                m_timer.Stop();
            }
        }

        override protected void onInitWrapper()
        {
            base.onInitWrapper();

            // Each button's parameter becomes its list index, which later identifies the clicked
            // slot.
            int btnIndex = 0;
            req = new com.bridano.v2.item.MessageWashDecorationReq();
            //初始化左边的按钮
            foreach (UIImageButtonWrapper item in m_btnWashList)
            {
                item.addListener(this);
                // The click handler dispatches on this key before it checks for the wash buttons
                // by reference.
                item.buttonKey = "select";
                item.setParam(btnIndex);
                btnIndex++;
            }

            // The timer is created stopped so it only ticks after playAnimation starts it. Each
            // tick calls onTimeCount.
            m_timer = new STTimer(0.1f, onTimeCount);
            m_timer.Stop();


            //初始化右边的按钮
            btnIndex = 0;
            foreach (UIImageButtonWrapper item in m_btnShiList)
            {
                item.setParam(btnIndex);
                item.buttonKey = "lock";//对右按钮有效
                item.addListener(this);
                btnIndex++;
            }

            m_btnWash.addListener(this);
            m_btnGoldWash.addListener(this);
        }

        /// <summary>
        /// Returns the dialog to its empty state before new details are shown. The wash button is
        /// visible, the gold button is hidden, and no slot is selected or locked.
        /// </summary>
        public void reset()
        {
            m_rightNoticeTxt.text = LanguageConfig.instance.getCommonString(2264);
            m_isGoldWash = -1;
            m_btnGoldWash.hide();
            m_btnWash.show();
            m_btnClose.show();

            foreach (UIImageButtonWrapper item in m_btnWashList)
            {
                item.hide();
                // A quality parameter of 0 makes setLockCheck skip a slot until setDetails stores
                // a real quality.
                item.m_noticeSP.setParam(0);
            }

            foreach (UIImageButtonWrapper item in m_btnShiList)
            {
                item.hide();
                item.m_imageLabel.setParam(null);
                item.m_noticeSP.setParam(0);
                item.m_userLabel.hide();
                item.m_userLabel2.hide();

                // Right buttons stay unclickable unless setDetails finds the attribute quality is
                // at least 1.
                item.isCollideEnabled = false;
                
            }

            m_hookLeft.reset();
            m_hookLeft.m_Txt.text = string.Empty;
            m_hookRight.reset();
            m_hookRight.m_Txt.text = string.Empty;
            m_equipUID = string.Empty;
            m_shitUID = string.Empty;
            m_selectSlot = -1;
            m_randomSlot = -1;
            m_fakeSlot = 0;
        }

        /// <summary>
        /// Shows the marker only on the left button whose index equals slot and records that slot's
        /// quality as the old quality. Passing -1 hides every marker and keeps the previous
        /// m_oldSlotQuality.
        /// </summary>
        private void setCheck(int slot)
        {
            foreach (UIImageButtonWrapper item in m_btnWashList)
            {
                int btnIndex = (int)item.getParam();

                if (btnIndex == slot)
                {
                    item.m_noticeSP.show();
                    int quality = (int)item.m_noticeSP.getParam();
                    m_oldSlotQuality = quality;
                }
                else
                {
                    item.m_noticeSP.hide();
                }
            }
        }

        /// <summary>
        /// Toggles the lock on one right slot and resets every other lockable slot to unlocked, so
        /// at most one slot is locked at a time. Slots with quality below 1 are skipped entirely
        /// and keep their current labels.
        /// </summary>
        private void setLockCheck(int slot)
        {
            foreach (UIImageButtonWrapper item in m_btnShiList)
            {
                int btnIndex = (int)item.getParam();

                int quality = (int)item.m_noticeSP.getParam();


                if (quality < 1) continue;

                if (btnIndex == slot)
                {
                    // A visible m_userLabel marks the unlocked state. Clicking it locks the slot,
                    // switches to the gold wash button and records the slot as the consumed slot.
                    if (item.m_userLabel.visible)
                    {
                        item.m_userLabel.hide();
                        item.m_userLabel2.show();

                        item.m_noticeSP.show();
                        m_btnGoldWash.show();
                        m_btnWash.hide();
                        m_isGoldWash = slot;
                        m_rightNoticeTxt.text = LanguageConfig.instance.getCommonString(2263);
                        m_newSlotQuality = quality;
                    }
                    else
                    {
                        // Clicking an already locked slot unlocks it and restores the normal wash
                        // button and notice text.
                        item.m_userLabel.show();
                        item.m_userLabel2.hide();
                        item.m_noticeSP.hide();
                        m_btnGoldWash.hide();
                        m_btnWash.show();
                        m_isGoldWash = -1;
                        m_rightNoticeTxt.text = LanguageConfig.instance.getCommonString(2264);
                        
                    }
                }
                else
                {
                    item.m_userLabel.show();
                    item.m_userLabel2.hide();
                    item.m_noticeSP.hide();
                }
            }

        }

        /// <summary>
        /// Highlights the right button at index slot and records its quality as the new quality.
        /// With slot -1 every right marker is hidden and m_newSlotQuality is left unchanged.
        /// </summary>
        private void setShitCheck(int slot)
        {
            foreach (UIImageButtonWrapper item in m_btnShiList)
            {
                int btnIndex = (int)item.getParam();

                if (btnIndex == slot)
                {
                    int quality = (int)item.m_noticeSP.getParam();
                    m_newSlotQuality = quality;
                    item.m_noticeSP.show();
                }
                else
                {
                    item.m_noticeSP.hide();
                }
            }
        }

        /// <summary>
        /// Refreshes the cost labels of both wash buttons from the KeyValueVO each holds, where the
        /// key is the consumable and the value is the amount needed. Each label's parameter becomes
        /// 1 when the player owns enough and 0 otherwise, which the click handler reads to decide
        /// whether to open the acquisition panel. For example, a cost of 5 with 3 owned flashes the
        /// label and stores 0.
        /// </summary>
        public void updateBtnState()
        {

            // Before setDetails has stored the costs there is nothing to show.
            if (m_btnWash.getParam() == null) return;
            
            KeyValueVO value = (KeyValueVO)m_btnWash.getParam();
            m_btnWash.m_userLabel.text = value.m_value.ToString();

            var myCount = ConsumeUtility.getMyCountBy(value.m_key);

            if (myCount < value.m_value)
            {
                m_btnWash.m_userLabel.startErrorFlash();
                m_btnWash.m_userLabel.setParam(0);
            }
            else
            {
                m_btnWash.m_userLabel.setOrignalColor();
                m_btnWash.m_userLabel.setParam(1);
            }

            KeyValueVO valueGold = (KeyValueVO)m_btnGoldWash.getParam();
            m_btnGoldWash.m_userLabel.text = valueGold.m_value.ToString();

            var myCountGold = ConsumeUtility.getMyCountBy(valueGold.m_key);

            if (myCountGold < valueGold.m_value)
            {
                m_btnGoldWash.m_userLabel.startErrorFlash();
                m_btnGoldWash.m_userLabel.setParam(0);
            }
            else
            {
                m_btnGoldWash.m_userLabel.setOrignalColor();
                m_btnGoldWash.m_userLabel.setParam(1);
            }

        }

        

        /// <summary>
        /// Fills both panels from the equipment being washed (equipInfo) and the item consumed for
        /// the wash (compareItem), then prices the washes from the consumed item's template.
        /// Calling reset first clears the state left over from any previous wash.
        /// </summary>
        public void setDetails(com.bridano.v2.item.ClientItem equipInfo, com.bridano.v2.item.ClientItem compareItem)
        {
            reset();

            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            m_equipUID = equipInfo.item_id;
            m_shitUID = compareItem.item_id;

            //左边部分  hook需要显示的部分
            ItemConfigData itemData = ConfigDataManagerCenter.getInstance().getData(32, equipInfo.base_id) as ItemConfigData;
            DecorateTempleteConfigData leftTemplete = ConfigDataManagerCenter.getInstance().getData(233, itemData.getDecorateTemplete()) as DecorateTempleteConfigData;

            int index = roleData.getEquipDecorateSlot(equipInfo.item_id);
            // A non-negative slot from the role data shows the hook's marker sprite.
            if (index >= 0)
            {
                m_hookLeft.m_SP.show();
            }
            else
            {
                m_hookLeft.m_SP.hide();
            }

            UIUtility.hookLazyObjectWithWords(equipInfo.base_id, itemData.getHtmlName(1), m_hookLeft);


            //血量，法术，物攻等
            KeyValueVO leftBase = leftTemplete.getSelfAttr();

            //法术攻击 76级
            m_hookLeft.m_Txt.text = LanguageConfig.instance.getCommonString(1900, leftTemplete.getLevel());

            //属性图标,属性名字
            m_baseLeft.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", leftBase.m_key);
            m_baseLeft.m_content.text = ConfigDataManagerCenter.getPkAttriName(leftBase.m_key);

            //属性值
            string upTextColor = QualityDefine.getQualityColorTap(itemData.getQuality());
            string upText21 = ConfigDataUtility.getColorText(leftBase.m_value.ToString(), upTextColor);
            m_baseLeft.m_label.text = upText21;//gempText1

            int totleSlot = leftTemplete.getMaxCount();//书本中摇动的条数
            int equipCount = equipInfo.vdecoreation_attr.Count;

            // One more slot than the equipment already has is shown, which leaves an empty slot to
            // fill. The count is capped by the template maximum and by the number of buttons. For
            // example, 2 attributes with a maximum of 4 show 3 buttons, the third empty. With 4
            // attributes and a maximum of 4 all are filled and no slot is preselected.
            int showSlot = equipCount + 1;
            if (showSlot > totleSlot)
            {
                showSlot = totleSlot;
            }

            for (int index1 = 0; index1 < showSlot; index1++)
            {
                if (index1 >= m_btnWashList.Count) break;
                
                UIImageButtonWrapper btn = m_btnWashList[index1];

                com.bridano.v2.character.AttrKeyValue value = null;
                if (index1 < equipInfo.vdecoreation_attr.Count)
                {
                    value = equipInfo.vdecoreation_attr[index1];
                }

                if (value != null)
                {
                    btn.m_btnIconSP.spriteName = StringUtils.combine("icon_pkAttr_", value.key);
                    btn.m_btnIconSP.show();
                    string labelStr = DecorateTipsWrapper.getColorAttrWashStr(value.key, value.value, leftTemplete);
                    int quality = DecorateTipsWrapper.getColorAttrWashQuality(value.key, value.value, leftTemplete);

                    btn.m_imageLabel.text = labelStr;
                    btn.m_noticeSP.setParam(quality);

                    btn.m_imageLabel.show();
                    btn.m_userLabel2.hide();
                   

                }
                else
                {
                    btn.m_btnIconSP.hide();

                    string labelStr = LanguageConfig.instance.getCommonString(1906);
                    //由于支持富文本，导致btn.m_userLabel2在没有显示文字的情况下依然会挂起一个EzlayoutText的组件，会导致其他控件在EzRefreshLayout对象里无法完成坐标更新
                    
                    btn.m_imageLabel.text = labelStr;
                    btn.m_imageLabel.hide();

                    btn.m_userLabel2.show();

                    // The empty slot becomes the default selection with quality 1, so a wash can
                    // be sent without a left click.
                    m_selectSlot = index1;
                    btn.m_noticeSP.setParam(1);


                }

                btn.show();
            }

            // Shows the marker for the preselected slot, or hides all markers when m_selectSlot is
            // still -1.
            setCheck(m_selectSlot);

            //右边部分
            ItemConfigData compareData = ConfigDataManagerCenter.getInstance().getData(32, compareItem.base_id) as ItemConfigData;
            DecorateTempleteConfigData rightTemplete = ConfigDataManagerCenter.getInstance().getData(233, compareData.getDecorateTemplete()) as DecorateTempleteConfigData;


            // Both costs come from the consumed item's template. The normal wash uses the wash
            // consume and the gold wash uses the lock consume.
            KeyValueVO normalValue = ConsumeUtility.getComsumeListFirstVO(rightTemplete.getWashConsume().m_key, rightTemplete.getWashConsume().m_value);
            m_btnWash.setParam(normalValue);

            KeyValueVO goldValue = ConsumeUtility.getComsumeListFirstVO(rightTemplete.getLockConsume().m_key, rightTemplete.getLockConsume().m_value);
            m_btnGoldWash.setParam(goldValue);

            // Sets the cost labels and the 0/1 affordability flags that the wash button clicks
            // check.
            updateBtnState();

            UIUtility.hookLazyObjectWithWords(compareItem.base_id, compareData.getHtmlName(1), m_hookRight);

            //血量，法术，物攻等
            KeyValueVO rightBase = rightTemplete.getSelfAttr();

            //法术攻击 76级
            m_hookRight.m_Txt.text = LanguageConfig.instance.getCommonString(1900, rightTemplete.getLevel());


            //属性图标,属性名字
            m_baseRight.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", rightBase.m_key);
            m_baseRight.m_content.text = ConfigDataManagerCenter.getPkAttriName(rightBase.m_key);

            //属性值
            upTextColor = QualityDefine.getQualityColorTap(itemData.getQuality());
            upText21 = ConfigDataUtility.getColorText(rightBase.m_value.ToString(), upTextColor);
            m_baseRight.m_label.text = upText21;
                 

            m_hookRight.m_SP.hide();
            
            // The cycling animation covers every attribute of the consumed item, even though
            // buttons beyond the list's length are not filled.
            m_shitTotleSlot = compareItem.vdecoreation_attr.Count;
            for (int index1 = 0; index1 < compareItem.vdecoreation_attr.Count; index1++)
            {
                if (index1 >= m_btnShiList.Count) break;
                
                UIImageButtonWrapper btn = m_btnShiList[index1];
                com.bridano.v2.character.AttrKeyValue value = compareItem.vdecoreation_attr[index1];
                btn.m_btnIconSP.spriteName = StringUtils.combine("icon_pkAttr_", value.key);


                string labelStr = DecorateTipsWrapper.getColorAttrWashStr(value.key, value.value, rightTemplete);
                int quality = DecorateTipsWrapper.getColorAttrWashQuality(value.key, value.value, rightTemplete);
                // Only attributes with quality of at least 1 get the unlocked label and become
                // clickable for locking.
                if (quality >= 1)
                {
                    btn.m_userLabel.show();
                    btn.m_userLabel2.hide();

                    //有金锁才可以点击
                    btn.isCollideEnabled = true;
                }

                btn.m_noticeSP.setParam(quality);
                btn.m_imageLabel.text = labelStr;
                btn.m_imageLabel.setParam(value);

                btn.show();
            }

            // No result yet, so all right highlights are cleared.
            m_randomSlot = -1;
            setShitCheck(m_randomSlot);
        }

        /// <summary>
        /// Handles the server's wash result. A locked (gold) wash finishes immediately. Otherwise
        /// global events for the tips mediator are blocked and the timer animation starts, ending
        /// in onWaitComplete.
        /// </summary>
        public void playAnimation(com.bridano.v2.item.MessageWashDecorationResultNoti msg)
        {
            
            com.bridano.v2.character.AttrKeyValue newSlot = msg.new_slot_attr;
            m_msg = msg;

            if (m_isGoldWash >= 0)
            {
                waitShow();
                return;
            }
                

            UIRootWrapper.instance.disableGlobalEvent("DECORATE_TIPS_MEDIATOR");

            //获取服务器判定的随机属性需要高亮的桩 id， 和客户端需要高亮的slot
            for (int index = 0; index < m_btnShiList.Count;index++ )
            {
                UIImageButtonWrapper item = m_btnShiList[index];

                if (item.visible == false) continue;

                if (item.m_imageLabel.getParam() == null) continue;
                
                com.bridano.v2.character.AttrKeyValue value = (com.bridano.v2.character.AttrKeyValue)item.m_imageLabel.getParam();

                // The server reports the new attribute, not an index. The right slot is found by
                // matching key and value, and the first visible match wins.
                if (value.key == newSlot.key && value.value == newSlot.value)
                {
                    m_randomSlot = index;
                    break;//m_randomSlot这个随机数才是最终的id
                }
                
            }

            // Starting at -1 makes the first tick, which increments before use, highlight index 0.
            m_fakeSlot = -1;
            m_timer.Start();
            
        }

       
        
        /// <summary>
        /// Runs once per timer tick and moves the highlight to the next right slot, wrapping modulo
        /// the attribute count. With 4 attributes and wait_round 2, the sound plays on ticks 0 to
        /// 2. From m_fakeSlot 13 onward the highlight is forced back onto m_randomSlot. At 21 the
        /// timer stops and the result is shown.
        /// </summary>
        protected void onTimeCount()
        {
            m_fakeSlot++;

            int playPos = m_fakeSlot % m_shitTotleSlot;

            setShitCheck(playPos);

            int shakeRound = 3;
            int totleRound = shakeRound + wait_round;
            
            if (m_fakeSlot > m_shitTotleSlot * totleRound)
            {
                m_timer.Stop();
                setShitCheck(m_randomSlot);
                waitShow();
            }
            else if (m_fakeSlot < shakeRound)
            {
                AppCC.instance.audioApplicationController().playUISound(wash_sound, false, false);
            }

            // Each tick after the shake passes overrides the cycling highlight, so the chosen slot
            // stays lit during the wait passes.
            if (m_fakeSlot > m_shitTotleSlot * shakeRound)
            {
                setShitCheck(m_randomSlot);
            }
        }
       
        /// <summary>
        /// Ends a wash, whether reached by timer, tween queue or a locked wash. It re-enables the
        /// events blocked in playAnimation, hands the result and the old and new qualities to the
        /// view, and announces the end of the animation.
        /// </summary>
        public void onWaitComplete()
        {
            UIRootWrapper.instance.enableGlobalEvent("DECORATE_TIPS_MEDIATOR");

            m_view.setWashEndDetials(m_msg,m_oldSlotQuality,m_newSlotQuality);
            ApplicationFacade.getInstance().SendNotification("DECO_WASH_ANIMATION_END");
        }

        private void waitShow()
        {
            onWaitComplete();
        }

        /// <summary>
        /// Only a string parameter containing "wait" finishes the wash. Any other completion, or a
        /// null parameter, is ignored.
        /// </summary>
        public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            if (param == null) return;

            string markType = (string)param;

            if (markType.Contains("wait"))
            {
                onWaitComplete();
            }
        }

        #endregion

        #region UIEventListener
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Left buttons only change the selected slot, and right buttons only toggle the lock.
            // Neither sends anything.
            if (wrapper.buttonKey.Equals("select"))
            {
                m_selectSlot = (int)wrapper.getParam();
                setCheck(m_selectSlot);
            }
            else if (wrapper.buttonKey.Equals("lock"))
            {
                int index = (int)wrapper.getParam();
                setLockCheck(index);
            }
            else if (wrapper.Equals(m_btnGoldWash))
            {
                // A flag of 0, set by updateBtnState, means the player cannot afford the wash, so
                // the acquisition panel opens instead.
                int valueConsume = (int)m_btnGoldWash.m_userLabel.getParam();

                if (valueConsume == 0)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", 8);
                    return;
                }

                if (m_selectSlot == -1)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1907), true);
                    return;
                }

                req.unique_id = m_equipUID;
                req.consume_unique_id = m_shitUID;
                req.slot = m_selectSlot;

                // The gold button is only shown while a slot is locked, so this sends the locked
                // right slot index.
                req.consume_slot = m_isGoldWash;

                ApplicationFacade.getInstance().SendNotification("DECO_WASH_DO", req);

                // Hiding the wash and close buttons stops repeat requests until reset shows them
                // again.
                m_btnGoldWash.hide();
                m_btnClose.hide();

            }
            else if (wrapper.Equals(m_btnWash))
            {
                int valueConsume = (int)m_btnWash.m_userLabel.getParam();

                if (valueConsume == 0)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", 9);
                    return;
                }

                if (m_selectSlot == -1)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1907), true);
                    return;
                }

                req.unique_id = m_equipUID;
                req.consume_unique_id = m_shitUID;
                req.slot = m_selectSlot;

                // For a normal wash m_isGoldWash is -1, which marks that no consumed slot is
                // locked.
                req.consume_slot = m_isGoldWash;

                ApplicationFacade.getInstance().SendNotification("DECO_WASH_DO", req);

                m_btnWash.hide();
                m_btnClose.hide();
            }
            #endregion
        }
        #region UIButtonListener
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        #endregion
    }
}

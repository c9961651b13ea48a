/*
 * Controls the full-screen decoration window. It binds a DecorateView, listens for PureMVC
 * notifications about attributes, decoration equips and items, and refreshes the view's bag, equip
 * and attribute panels. Each handled notification is ignored while the window is hidden.
 * ROLE_ATTR_CHANGE splits the power delta from the other attributes and plays the floating prompt
 * at once, unless the decoration tips window shows its wash panel or a transfer panel that blocks
 * power. In those cases the delta stays buffered until DECO_WASH_ANIMATION_END or a later change
 * plays it. A guide target handler lets the tutorial point at a bag item by id.
 */
using UnityEngine;
using com.bridano.v2.enm;
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
    class DecorateMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private DecorateView m_view;
        /// <summary>
        /// Buffered non-power attribute changes waiting to be shown in the floating prompt.
        /// </summary>
        private List<KeyValueVO> m_attrvoList;
        /// <summary>
        /// Pending power delta. Zero means nothing is waiting to be played.
        /// </summary>
        private int m_addPower;
        /// <summary>
        /// Registers under "DECORATE_MEDIATOR" with prefab "DecoratePF" on the full-screen window
        /// layer.
        /// </summary>
        public DecorateMediator()
            : base("DECORATE_MEDIATOR", "DecoratePF", CommonEnumDefine.WindowLayerIndex.FullScreen)
        {
        }

        protected override bool showPromptIfSystenClosed()
        {
            return true;
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<DecorateView>();
            m_attrvoList = new List<KeyValueVO>();
            m_addPower = 0;

            // Registered here and unregistered in doDestroyWindowInner.
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("EQUIP_DECORATE_BY_ITEM_ID", onEquipDecorateByItemID);
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("CHAR_PKVALUE_CHANGE");
            listInnerNotifies.Add("DECO_EQUIP_CHANGE_NOTI");
            listInnerNotifies.Add("ITEM_INFO_NOTI");
            listInnerNotifies.Add("HIDE_DECO_TIPS");
            listInnerNotifies.Add("ROLE_ATTR_CHANGE");
            listInnerNotifies.Add("DECO_WASH_ANIMATION_END");
        }

        /// <summary>
        /// Does nothing while no power delta is pending. Otherwise it sends ADD_PK_POWER with the
        /// delta, shows the attribute prompt, then zeroes the delta so the same change is not
        /// played twice. The attribute list itself is only cleared on the next ROLE_ATTR_CHANGE.
        /// </summary>
        private void playPowerNum()
        {
            if (m_addPower == 0)
            {
                return;
            }

            this.SendNotification("ADD_PK_POWER", m_addPower);
            AppCC.instance.promptController.showAttrArtPromptFloatUpBox(m_attrvoList, PromptDefine.AudioStyle.Item);

            m_addPower = 0;
        }

        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            if (notification.Name.Equals("ROLE_ATTR_CHANGE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // Rebuilds the buffer from the body. For example, [POWER_KEY:+50, attr3:+10] sets
                // m_addPower to 50 and leaves [attr3:+10] in m_attrvoList.
                m_attrvoList.Clear();
                List<KeyValueVO> tempList = (List<KeyValueVO>)notification.Body;

                foreach (KeyValueVO kVo in tempList)
                {
                    if (kVo.m_key == UserInfoProxy.POWER_KEY)
                    {
                        m_addPower = kVo.m_value;
                    }
                    else
                    {
                        m_attrvoList.Add(kVo);
                    }
                }

                // The hard cast requires the tips mediator to be registered. Its visible wash or
                // power-blocking transfer panel defers the prompt.
                DecorateTipsMediator dtm = (DecorateTipsMediator)ApplicationFacade.getInstance().RetrieveMediator("DECORATE_TIPS_MEDIATOR");
                if (dtm.isWindowVisibled() && dtm.getView().m_washWrapper.visible)
                {
                    return;
                }
                if (dtm.isWindowVisibled() && dtm.getView().m_transWrapper.visible && dtm.getView().m_transWrapper.m_blockPowr)
                {
                    return;
                }
                playPowerNum();
            }
            else if (notification.Name.Equals("DECO_WASH_ANIMATION_END"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                playPowerNum();
            }
            else if (notification.Name.Equals("HIDE_DECO_TIPS"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.updateAtrrState();
            }
            else if (notification.Name.Equals("CHAR_PKVALUE_CHANGE"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.updateAtrrState();
            }
            else if (notification.Name.Equals("DECO_EQUIP_CHANGE_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // The body is the equip request. When is_equip is greater than 0, the item's
                // sub-type is passed to onEquipPet. Equip and bag panels are refreshed for both
                // equip and unequip.
                MessageEquipDecorationReq data = (MessageEquipDecorationReq)notification.Body;
                if (data.is_equip > 0)
                {
                    //装备到人身上去
                    ClientItem item = AppCC.instance.itemController.getItem(data.unique_id);
                    if (item != null)
                    {
                        ItemConfigData itemConfigData = ConfigDataManagerCenter.getItemConfig(item.base_id);
                        int subType = itemConfigData.getFunSubType();
                        m_view.onEquipPet(subType);
                    }
                }
                m_view.updateEquipState();
                m_view.updateBagState();
            }
            else if (notification.Name == "ITEM_INFO_NOTI")
            {
                if (!isWindowVisibled())
                    return;
                m_view.updateBagState();
            }
        }

        /// <summary>
        /// Resets the view and refreshes bag, attribute and equip panels before the window is
        /// shown.
        /// </summary>
        protected override void doPrepareWindow()
        {
            initData();
        }

        protected override void doShowWindowInner()
        {
        }

        protected void initData()
        {
            m_view.reset();
            m_view.updateBagState();
            m_view.updateAtrrState();
            m_view.updateEquipState();
        }

        /// <summary>
        /// The close button listener is added here and removed in removeEvent.
        /// </summary>
        protected override void addEvent()
        {
			m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
		{
            m_view.m_btnClose.removeListener(this);
        }

        protected override void doHideWindowInner()
        {
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("EQUIP_DECORATE_BY_ITEM_ID");
            m_view = null;
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                hideWindow(false);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// targetName has to parse as an integer item id. Non-numeric names and ids with no view
        /// item return null. A found item gets a GuideTarget if it lacks one, marked as a button
        /// that keeps tracking its position.
        /// </summary>
        public GuideTarget onEquipDecorateByItemID(string targetName)
        {
            int itemID = 0;
            if (int.TryParse(targetName, out itemID))
            {
                GameObject go = m_view.getItemByItemID(itemID);
                if (go != null)
                {
                    GuideTarget guideTarget = go.GetComponent<GuideTarget>();
                    if (guideTarget == null)
                    {
                        guideTarget = go.AddComponent<GuideTarget>();
                    }
                    guideTarget.targetType = GuideTarget.TargetType.Button;
                    guideTarget.updatePositionAlways = true;
                    return guideTarget;
                }
            }
            return null;
        }
    }
}

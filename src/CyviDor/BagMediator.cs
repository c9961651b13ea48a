/*
 * Mediates the full-screen bag window. On first build it takes the BagView from the prefab, loads
 * the small buff icon atlas into it and registers a guide lookup for bag slots. Before each show
 * it resets the view and refills the list, the details and the bottle limit. While the window is
 * visible, item, character value, day limit and bottle end notifications go to matching view
 * refreshes. Hiding clears new-item markers, broadcasts BAG_MEDIATOR_HIDE and clears the view;
 * destroying unregisters the guide lookup and drops the view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;


namespace CyviDor
{
    public class BagMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Set in doInitUIs and cleared in doDestroyWindowInner; every other method here
        /// dereferences it.
        /// </summary>
        private BagView m_view;
        public BagMediator()
            : base("BAG_MEDIATOR", "bagPF", CommonEnumDefine.WindowLayerIndex.FullScreen, 32, true, 0.3f, false, true)
        {
        }

        protected override bool showPromptIfSystenClosed()
        {
            return true;
        }

        protected override void doInitUIs(GameObject view)
        {

            m_view = view.GetComponent<BagView>();
            
            string attributeAtlasName = ResourcePath.BUFF_ICON_SAMLL_ATLAS;
            // The atlas name is passed as both name arguments of the loader, and the loaded atlas
            // is kept on the view.
            m_view.m_atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, attributeAtlasName, attributeAtlasName);

            ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("BAG_ITEM_BY_ITEM_ID", onGetBagItemByItemID);
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("ITEM_INFO_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
            listInnerNotifies.Add("GANG_LIST_NOTI");
            listInnerNotifies.Add("DAY_LIMIT_NOTI");
            listInnerNotifies.Add("THROW_BOTTLE_END");
        }

        /// <summary>
        /// Each branch returns early while the window is hidden, so updates that arrive then are
        /// dropped. initData rebuilds the whole view on the next open.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("ITEM_INFO_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // Passes false, unlike the full fill in initData, which passes true.
                m_view.refreshList(false);
            }
            else if(notification.Name == "DAY_LIMIT_NOTI") 
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.setBottleLimit();
            }
            else if (notification.Name == "THROW_BOTTLE_END")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.throwBottleEnd();
            }
            else if (notification.Name == "CHAR_NUM_VALUE_CHANGE")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.updateDetails();
            }
            else if (notification.Name == "DAY_LIMIT_NOTI")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.setBottleLimit();
            }
        }

        /// <summary>
        /// The view is reset before initData so the refill starts from a cleared state.
        /// </summary>
        protected override void doPrepareWindow()
        {
            //reset data
            m_view.reset();

            //init data
            initData();
        }

        protected override void doShowWindowInner()
        {
        }

        protected override void doHideWindowInner()
        {
            AppCC.instance.uiController.clearNewGetCanUseItem();
            SendNotification("BAG_MEDIATOR_HIDE");
            m_view.clear();
        }

        protected void initData()
        {
            m_view.refreshList(true);

            m_view.updateDetails();

            m_view.setBottleLimit();
        }

        /// <summary>
        /// Pairs with removeEvent; the close button is the only control this mediator listens to.
        /// </summary>
        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }
        
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();

            ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("BAG_ITEM_BY_ITEM_ID");

            m_view = null;
        }

        /// <summary>
        /// Only the close button is matched; any other wrapper is ignored.
        /// </summary>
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
        /// Resolves a guide target name to the bag slot that holds that item, so "1005" looks up
        /// item 1005. A non-numeric name or a missing slot returns null. The GuideTarget component
        /// is added on first use and reused after that. Each call sets it to a button that keeps
        /// updating its position.
        /// </summary>
        protected GuideTarget onGetBagItemByItemID(string targetName)
        {
            int itemID = 0;
            if (int.TryParse(targetName, out itemID))
            {
                GameObject target = m_view.getBagItemByItemID(itemID);
                if (target != null)
                {
                    GuideTarget guideTarget = target.GetComponent<GuideTarget>();
                    if (guideTarget == null)
                    {
                        guideTarget = target.AddComponent<GuideTarget>();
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

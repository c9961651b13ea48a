/*
 * Hosts the decoration tips window and switches among its sub-panels. These are the item tips with
 * a comparison against the equipped decoration of the same type, the wash panel, the recover panel
 * shown after a wash result, the transfer panel and the boat talent tips. setDetails records the
 * equipped item involved in m_EquipUID, and setWashEndDetials later hands that id to the recover
 * panel, so the tips must be opened before a wash result arrives. A click on either background
 * sprite or on the wash panel's close button hides the mediator. When the tips and wash tween
 * steps complete, the view tells the guide controller that those screens are ready.
 */
using System;
using PureMVC.Patterns;
using UnityEngine;
using com.bridano.v2.item;
using CyviDor;

namespace CyviDor
{
    public class DecorateTipsView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IUIButtonWrapperEventListener
    {
        public UIWrapper m_tipsWrapper;
        public LayoutWrapper m_tipsLayout;
        public DecorateTipsWrapper m_equipTips;
        public DecorateTipsWrapper m_compareTips;
        public UISpriteWrapper m_higSP;
        public UISpriteWrapper m_lowSP;
        public UISpriteWrapper m_tipsBgSP;
        public DecorateWashWrapper m_washWrapper;
        public DecorateRecoverWrapper m_recoverWrapper;
        public DecorateTransWrapper m_transWrapper;
        public BoatTalantTipsWrapper m_boatWrapper;
        
        /// <summary>
        /// Id of the item whose tips are open.
        /// </summary>
        private string m_curUID;
        /// <summary>
        /// Id of the equipped decoration being compared: the item itself when it is equipped,
        /// otherwise the role's equipped decoration of the same type. setWashEndDetials reads it.
        /// </summary>
        private string m_EquipUID;


        public DecorateTipsView()
        {
        }

        /// <summary>
        /// Base disposal runs first, then each child wrapper is disposed with the given flag and
        /// its field is nulled.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_transWrapper, false, destroy, true);
            m_transWrapper = null;
            UIWrapperHelper.instance.dispose(m_boatWrapper, false, destroy, true);
            m_boatWrapper = null;
            UIWrapperHelper.instance.dispose(m_recoverWrapper, false, destroy, true);
            m_recoverWrapper = null;
            UIWrapperHelper.instance.dispose(m_tipsWrapper, false, destroy, true);
            m_tipsWrapper = null;
            UIWrapperHelper.instance.dispose(m_tipsLayout, false, destroy, true);
            m_tipsLayout = null;
            UIWrapperHelper.instance.dispose(m_equipTips, false, destroy, true);
            m_equipTips = null;
            UIWrapperHelper.instance.dispose(m_compareTips, false, destroy, true);
            m_compareTips = null;
            UIWrapperHelper.instance.dispose(m_higSP, false, destroy, true);
            m_higSP = null;
            UIWrapperHelper.instance.dispose(m_lowSP, false, destroy, true);
            m_lowSP = null;
            UIWrapperHelper.instance.dispose(m_tipsBgSP, false, destroy, true);
            m_tipsBgSP = null;
            UIWrapperHelper.instance.dispose(m_washWrapper, false, destroy, true);
            m_washWrapper = null;
        }

        /// <summary>
        /// Only the wash panel's close button is registered with this listener, so this single
        /// branch covers every expected click.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_washWrapper.m_btnClose))
            {
                GameFunction.hideMediator("DECORATE_TIPS_MEDIATOR");
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        /// <summary>
        /// Both background sprites close the window through onBackgroundClicked, and assigning
        /// onClick replaces any delegate already on that NGUI listener. The tips, wash and transfer
        /// panels get m_view pointing back at this view; the recover and boat panels do not.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_washWrapper.m_btnClose.addListener(this);
            UIEventListener listener = UIEventListener.Get(m_boatWrapper.m_clickBgSp.gameObject);
            listener.onClick = onBackgroundClicked;
            UIEventListener listener2 = UIEventListener.Get(m_tipsBgSP.gameObject);
            listener2.onClick = onBackgroundClicked;

            m_equipTips.m_view = this;
            m_compareTips.m_view = this;
            m_washWrapper.m_view = this;
            m_transWrapper.m_view = this;

        }

        /// <summary>
        /// Hides every sub-panel and clears both ids; it plays no tween.
        /// </summary>
        public void reset()
        {
            m_boatWrapper.hide();
            m_washWrapper.hide();
            m_tipsWrapper.hide();
            m_equipTips.hide();
            m_compareTips.hide();
            m_recoverWrapper.hide();
            m_transWrapper.hide();
            m_curUID = string.Empty;
            m_EquipUID = string.Empty;
        }

        /// <summary>
        /// Fills and shows the boat talent panel by itself, without touching the other panels.
        /// </summary>
        public void setBoatTips(int talantid)
        {
            m_boatWrapper.setDetails(talantid);
            m_boatWrapper.show();
        }

        /// <summary>
        /// Step 2 plays with this view as its listener, so its completion raises the "deco_tips"
        /// guide event.
        /// </summary>
        public void setDetails(ClientItem iteminfo)
        {
            UITweenerWrapperManager.instance.playTweenerQueue("DecorateTipsPF", 2, null, false, this, "deco_tips");
            m_tipsWrapper.show();
            m_curUID = iteminfo.item_id;
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            int slot = roleData.getEquipDecorateSlot(iteminfo.item_id);
            // A slot of 0 or more means the item is equipped, so it is shown alone, compared
            // against nothing, and is itself the equipped item.
            if (slot >= 0)
            {
                m_equipTips.setDetails(iteminfo, null);
                m_equipTips.show();
                m_EquipUID = m_curUID;
            }
            else
            {
                // For an item that is not equipped, its decorate template gives its type, and the
                // role's equipped decoration of that type is looked up for the comparison.
                ItemConfigData itemData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.CONFIG_DATA_INDEX.ItemConfigData, iteminfo.base_id) as ItemConfigData;
                DecorateTempleteConfigData deData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.CONFIG_DATA_INDEX.DecorateTempleteConfigData, itemData.getDecorateTemplete()) as DecorateTempleteConfigData;
                int deType = deData.getDeType();
                string equipUID = roleData.getEquipDecorateUID(deType);
                m_EquipUID = equipUID;
                ClientItem tempItem = AppCC.instance.itemController.getItem(equipUID);
                // Example: when nothing of that type is equipped, tempItem is null and only the
                // compare tips appear. Otherwise both tips appear, each compared against the
                // other.
                m_compareTips.setDetails(iteminfo, tempItem);
                m_compareTips.show();
                if (tempItem != null)
                {
                    m_equipTips.setDetails(tempItem, iteminfo);
                    m_equipTips.show();
                }
            }

            // Runs after the tips' visibility is decided, so the one or two visible tips are
            // centred with a gap of 10.
            m_tipsLayout.relayoutByGapWidth(10, UIWidget.Pivot.Center);
        }

        /// <summary>
        /// The recover panel receives m_EquipUID rather than an id from the message; step 4 then
        /// plays without a listener and the wash panel is hidden.
        /// </summary>
        public void setWashEndDetials(MessageWashDecorationResultNoti msg, int oldQuality, int newQulity)
        {
            m_recoverWrapper.show();
            m_recoverWrapper.setDetails(msg, oldQuality, newQulity, m_EquipUID);
            UITweenerWrapperManager.instance.playTweenerQueue("DecorateTipsPF", 4, null, false);
            m_washWrapper.hide();
        }

        /// <summary>
        /// Step 5 plays without a listener, so no guide event follows it; m_blockPowr is set before
        /// setDetails is called.
        /// </summary>
        public void setTransferDetials(string equipUID, string shitUID)
        {
            m_tipsWrapper.hide();
            UITweenerWrapperManager.instance.playTweenerQueue("DecorateTipsPF", 5, null, false);
            m_transWrapper.m_blockPowr = true;
            m_transWrapper.setDetails(equipUID, shitUID,true);
        }

        /// <summary>
        /// Loads both items by id before filling the wash panel, and step 3 reports "wash" when it
        /// ends. The equipUID argument is not stored in m_EquipUID.
        /// </summary>
        public void setWashDetials(string equipUID, string shitUID)
        {
            m_tipsWrapper.hide();
            UITweenerWrapperManager.instance.playTweenerQueue("DecorateTipsPF", 3, null, false, this, "wash");
            ClientItem equipItem = AppCC.instance.itemController.getItem(equipUID);
            ClientItem washItem = AppCC.instance.itemController.getItem(shitUID);
            m_washWrapper.setDetails(equipItem, washItem);
            m_washWrapper.show();
        }
        protected void  onBackgroundClicked(GameObject go)
        {
            GameFunction.hideMediator("DECORATE_TIPS_MEDIATOR");
        }
        /// <summary>
        /// Only string params are handled: "deco_tips" and "wash" start their guide triggers, and
        /// any other value is ignored.
        /// </summary>
        public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            if (param is string)
            {
                string temp_str =(string) param;
                if ("deco_tips".Equals(temp_str))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("DECORATE_TIPS_UI_PREPARED");
                }
                else if ("wash".Equals(temp_str))
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("DECORATE_TIPS_WASH_UI_PREPARED");
                }
            }
        }
    }
}

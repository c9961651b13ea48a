/*
 * Acts as the root of the weapon tips window, holding the weapon tips, sell, and refine panels.
 * reset hides all three, and each set method fills one panel and plays a tween queue of
 * "WeaponTipsPF" by its own index. The weapon and refine queues register this view as listener
 * with the param "weapon_tips", so their completion starts the guide step. The sell queue
 * registers no listener. Clicking the tips background sprite closes the whole window through the
 * mediator.
 */
using System;
using System.Collections.Generic;



namespace CyviDor
{
    public class WeaponTipsView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IUIButtonWrapperEventListener
    {
        public WeaponTipsContain m_weaponWrapper;
        public SellQualityWrapper m_sellWrapper;
        public RefineWinWrapper m_refineWrapper;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(this.m_refineWrapper, false, destroy, true);
            this.m_refineWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_weaponWrapper, false, destroy, true);
            this.m_weaponWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_sellWrapper, false, destroy, true);
            this.m_sellWrapper = null;
        }

        #region IUIButtonWrapperEventListener implementation

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        #endregion

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
			// The click handler is attached to the weapon tips container's background sprite, so
			// only that sprite closes the window.
			UIEventListener Listener = UIEventListener.Get(m_weaponWrapper.m_tipsBgSP.gameObject);
            Listener.onClick = onBackgroundClicked;
        }

        public void reset()
        {
            this.m_sellWrapper.hide();
            this.m_weaponWrapper.hide();
            this.m_refineWrapper.hide();
        }

        public void setSell(List<String> uids, int type)
        {
            m_sellWrapper.setDetails(uids, type);
            // Plays queue index 3 with no listener, so onUITweenerWrapperQueueComplete is never
            // reached for sell.
            UITweenerWrapperManager.instance.playTweenerQueue("WeaponTipsPF", 3);
        }

        public void setWeaponTips(String uid)
        {
            m_weaponWrapper.setDetails(uid);
            // Queue index 2; the "weapon_tips" param is what onUITweenerWrapperQueueComplete
            // checks for when the queue finishes.
            UITweenerWrapperManager.instance.playTweenerQueue("WeaponTipsPF", 2, null, false, this, "weapon_tips");
        }

        public void setWeaponRefine(string uid) {
            m_refineWrapper.setDetails(uid);
            // Refine uses queue index 4 but the same "weapon_tips" param, so its completion also
            // triggers the guide notification.
            UITweenerWrapperManager.instance.playTweenerQueue("WeaponTipsPF", 4, null, false, this, "weapon_tips");
        }

        protected void onBackgroundClicked(UnityEngine.GameObject go)
        {
            GameFunction.hideMediator("WEAPON_TIPS_MEDIATOR");
        }

        #region IUITWeenerWrapperQueuePlayerEventListener implementation

        /// <summary>
        /// Sends "WEAPON_TIPS_UI_PREPARED" to the guide controller only when the completed queue's
        /// param is the string "weapon_tips"; any other param is ignored.
        /// </summary>
        public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, System.Object param)
        {
            if (param is string) {
                var pName = (string)param;
                if (pName.Equals("weapon_tips")) {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("WEAPON_TIPS_UI_PREPARED");
                }
            }
        }

        #endregion
    }
}

/*
 * Window view that switches between the task wrapper and the m_chuanSongWrapper panel. reset
 * returns it to the task panel, hiding the map close button and the m_chuanSongWrapper panel.
 * setChuanSong triggers that panel's default selection. Clicking the map close button re-enables
 * the send button and plays tweener queue 3 for "MagicPF".
 */
namespace CyviDor {
    using LitJson;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    internal class MagicView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        public MagicMainWrapper m_taskWrapper;
        public MagicChuanSongWrapper m_chuanSongWrapper;
        public UIImageButtonWrapper m_btnClose;
        public UIImageButtonWrapper m_btnCloseMap;

        public MagicView()
        {
        }

        /// <summary>
        /// Only the map close button gets a listener here; m_btnClose has none attached in this
        /// class.
        /// </summary>
        protected override void onInitWrapper()
        {
            this.m_btnCloseMap.addListener(this);
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_taskWrapper, false, destroy, true);
            this.m_taskWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_chuanSongWrapper, false, destroy, true);
            this.m_chuanSongWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_btnCloseMap, false, destroy, true);
            this.m_btnCloseMap = null;
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnCloseMap))
            {
                // The send button is re-enabled before the tween plays, so the panel's next use
                // finds it enabled.
                this.m_chuanSongWrapper.m_btnSend.isEnabled = true;
                UITweenerWrapperManager.instance.playTweenerQueue("MagicPF", 3, null, false, null, null, false, false);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public void reset()
        {
            this.m_taskWrapper.show();
            this.m_btnCloseMap.hide();
            this.m_chuanSongWrapper.hide();
            // Re-enabled here as well, so after a reset the send button is usable whatever state
            // it was left in.
            this.m_chuanSongWrapper.m_btnSend.isEnabled = true;
            this.m_taskWrapper.reset();
        }

        public void setChuanSong()
        {
            this.m_chuanSongWrapper.defalutSelect();
        }
    }
}

/*
 * Window view that holds the voice indicator used by NoMaskWindowMediator. reset() hides the
 * indicator before each show, and dispose releases it.
 */
using UnityEngine;

namespace CyviDor {
    public class NoMaskWindowView : UIWindowWrapper, IUIButtonWrapperEventListener {
        public VoiceWinWrapper m_voiceWrapper;

        protected override void onDispose(bool destroy) {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_voiceWrapper, false, destroy, true);
            m_voiceWrapper = null;
        }

        #region IUIButtonWrapperEventListener implementation

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
        }

        #endregion

        protected override void onInitWrapper() {
            base.onInitWrapper();
        }

        /// <summary>
        /// Called from the mediator's doPrepareWindow, so the indicator stays hidden until initData
        /// shows it.
        /// </summary>
        public void reset() {
            m_voiceWrapper.hide();
        }
    }
}

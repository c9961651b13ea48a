/*
 * Holds the three panels of the score window as child wrappers, disposes them with the window and
 * hides all three on reset. The mediator then fills the selected panel.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace CyviDor {
    internal class PkScoreWindowView : UIWindowWrapper
    {

        public PkScoreFightWrapper m_fightWrapper;
        public PkScoreAwardWrapper m_awardWrapper;
        public PkScoreReportWrapper m_historyWrapper;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_fightWrapper,false,destroy);
            m_fightWrapper = null;
            UIWrapperHelper.instance.dispose(m_awardWrapper,false,destroy);
            m_awardWrapper = null;
            UIWrapperHelper.instance.dispose(m_historyWrapper,false,destroy);
            m_historyWrapper = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
           
        }
        /// <summary>
        /// Hides every panel so none from a previous index stays on screen.
        /// </summary>
        public void reset()
        {
            m_fightWrapper.hide();
            m_awardWrapper.hide();
            m_historyWrapper.hide();
        }
      
    }
}

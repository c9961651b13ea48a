/*
 * Shows a notice for a given number of steps, each step being one play of tweener queue 6 of
 * "CommonWindowpPF". startNotice stores the step count and starts the first play with the param
 * "finish" and this wrapper as listener. Each completion calls judgeContinue again until the count
 * is used up, and then COMMON_WINDOW_MEDIATOR is hidden. reset clears both counters.
 */
using System;
namespace CyviDor
{
    public class NoticePayWrapper : UIWrapper, IUITweenerWrapperQueuePlayerEventListener, IUIButtonWrapperEventListener
    {
        public UILabelWrapper m_noticeTxt;
        /// <summary>
        /// Total number of plays requested, and the number already started.
        /// </summary>
        private int m_totleSecs;
        private int m_curSces;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_noticeTxt, false, destroy, true);
            m_noticeTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
           
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
           
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
           
        }

        public void reset()
        {
            m_noticeTxt.text = string.Empty;
            m_totleSecs = 0;
            m_curSces = 0;
        }

        public void startNotice(int secs, string notice)
        {
            // m_curSces is not cleared here, so reset must run first to start counting from zero.
            m_totleSecs = secs;
            m_noticeTxt.text = notice;
            judgeContinue();
        }

        private void judgeContinue()
        {
            int showIndex = m_curSces + 1;
            // For example, with secs 3 the queue plays three times and the fourth check hides the
            // window; secs 0 hides it at once.
            if (showIndex > m_totleSecs)
            {
                GameFunction.hideMediator("COMMON_WINDOW_MEDIATOR");
                return;
            }
            m_curSces++;
            UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowpPF", 6, null, false, this, "finish");
        }


        public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param)
        {
            if (param == null)
            {
                return;
            }
            string playParam = (string)param;
            // Only completions carrying "finish" advance the count.
            if (playParam.Equals("finish"))
            {
                judgeContinue();
            }
        }
    }
}

/*
 * Holds a scrollable plain text log. addText appends entries to one label, and reset clears it and
 * scrolls back to the top.
 */
namespace CyviDor
{
    using UnityEngine;

    public class ScrollTxtWrapper : UIWrapper
    {
        public UIScrollViewWrapper m_ScrollWrapper;
        public UILabelWrapper m_contentTxt;

        /// <summary>
        /// A newline goes in only when the label already has text, so entries are separated without
        /// a leading blank line.
        /// </summary>
        public void addText(string addStr)
        {
            if (!((UILabel) this.m_contentTxt).text.Equals(string.Empty))
            {
                this.m_contentTxt.appendText("\n");
            }
            this.m_contentTxt.appendText(addStr);
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
            this.m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_contentTxt, false, destroy, true);
            this.m_contentTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        public void reset()
        {
            this.m_ScrollWrapper.scrollToTop(true);
            this.m_contentTxt.clearText();
        }
    }
}

/*
 * Holds a prompt view's sprite and background, which the task prompt uses for clicks, hiding the
 * sprite on reset and disposing both.
 */
namespace CyviDor
{
    internal class TaskPromotView : UIWrapper
    {
        public UISpriteWrapper m_spriteSP;
        public UISpriteWrapper m_background;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_spriteSP, false, destroy, true);
            this.m_spriteSP = null;
            UIWrapperHelper.instance.dispose(this.m_background, false, destroy, true);
            this.m_background = null;
        }

        protected override void onInitWrapper()
        {
        }

        public void reset()
        {
            this.m_spriteSP.hide();
        }
    }
}

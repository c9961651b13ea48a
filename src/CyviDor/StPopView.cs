/*
 * Holds the parts of a power-change popup: a container, an animated number, a plus or minus sign
 * sprite, and two effect hooks. onDispose disposes each part through UIWrapperHelper and clears
 * the field.
 */
namespace CyviDor
{
    internal class StPopView : UIWrapper
    {
        public UIWrapper m_powerCon;
        public AnimationNumberWrapper m_ScoreHook;
        public UISpriteWrapper m_plusSP;
        public UIEffectHookWrapper m_upAni;
        public UIEffectHookWrapper m_lowAni;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_powerCon, false, destroy, true);
            this.m_powerCon = null;
            UIWrapperHelper.instance.dispose(this.m_ScoreHook, false, destroy, true);
            this.m_ScoreHook = null;
            UIWrapperHelper.instance.dispose(this.m_plusSP, false, destroy, true);
            this.m_plusSP = null;
            UIWrapperHelper.instance.dispose(this.m_upAni, false, destroy, true);
            this.m_upAni = null;
            UIWrapperHelper.instance.dispose(this.m_lowAni, false, destroy, true);
            this.m_lowAni = null;
        }

        protected override void onInitWrapper()
        {
        }

        public void playAddPowerAnimation(int addpower, float secs, bool isUp)
        {
            if (isUp)
            {
                // The sign sprite follows isUp, and the number counts from 0 to the signed change
                // over secs; for example, addpower 120 with isUp false shows "n-" and counts 0 to
                // -120.
                this.m_plusSP.spriteName = "n+";
                this.m_ScoreHook.setNum(0, addpower, secs, 0f, null, null, false);
            }
            else
            {
                this.m_plusSP.spriteName = "n-";
                this.m_ScoreHook.setNum(0, -addpower, secs, 0f, null, null, false);
            }
            this.m_plusSP.snap();
        }

        public void reset()
        {
            // Hides the container and the low effect; the up effect and the number are left as
            // they are.
            this.m_powerCon.hide();
            this.m_lowAni.hide();
        }
    }
}

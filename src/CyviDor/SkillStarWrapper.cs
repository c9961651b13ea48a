/*
 * Draws one big rank star whose size shows progress: stars below the current rank are full, the
 * current one is scaled by a config rate, and higher ones are hidden. setDetails sets the target
 * scale and can hold the sprite unchanged while a tween plays. The small and big up methods then
 * size the effect and apply the final sprite scale as the tween steps report back.
 */
using UnityEngine;
namespace CyviDor
{
    public class SkillStarWrapper : UIWrapper
    {
        public UISpriteWrapper m_bigStarSP;
        public UISpriteWrapper m_bgSP;
        public UIAnimationHookWrapper m_starAni;
        public UIParticleHookWrapper m_starParticle;
        private int m_bigStarIndex = -1;
        private float m_starScale = 1f;
        private float m_lastStarScale = 1f;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_bigStarSP, false, destroy, true);
            m_bigStarSP = null;
            UIWrapperHelper.instance.dispose(m_bgSP, false, destroy, true);
            m_bgSP = null;
            UIWrapperHelper.instance.dispose(m_starAni, false, destroy, true);
            m_starAni = null;
            UIWrapperHelper.instance.dispose(m_starParticle, false, destroy, true);
            m_starParticle = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // The star's rank comes from its object name, which must be Star followed by an
            // integer, for example Star3 gives 3; int.Parse throws otherwise.
            m_bigStarIndex = int.Parse(name.Substring("Star".Length));
        }

        void reset()
        {
            // Clears the wait flag and shows the sprite at zero scale and full alpha.
            m_stepWait = false;

            if (m_starAni != null)
            {
                m_starAni.hide();
            }
            m_bigStarSP.show();

            m_bigStarSP.scaleX = 0f;
            m_bigStarSP.scaleY = 0f;

            m_bigStarSP.localAlpha = 1f;
        }
        bool m_stepWait = false;
        public bool isStepWait()
        {
            return m_stepWait;
        }
        public void setDetails(int curBigStar, int smallRate, bool keepWait = false)
        {
            // Parses here too when onInitWrapper has not set the index yet.
            if (m_bigStarIndex == -1)
            {
                m_bigStarIndex = int.Parse(name.Substring("Star".Length));
            }

            m_stepWait = false;
            //重置
            if (m_starAni != null)
            {
                m_starAni.hide();
            }
            if (m_starParticle != null)
            {
                m_starParticle.hide();
            }
            if (curBigStar > m_bigStarIndex)
            {
                m_bigStarSP.localAlpha = 1f;
                m_bigStarSP.scaleX = 1f;
                m_bigStarSP.scaleY = 1f;
                m_starScale = 1f;
            }
            else if (curBigStar == m_bigStarIndex)
            {
                m_lastStarScale = m_starScale;
                // The rate is in ten-thousandths, so 5000 gives half size. With keepWait, the
                // sprite keeps its old size and isStepWait reports true until the next setDetails;
                // onSmallUpComplete applies the new scale.
                m_starScale = smallRate / 10000f;
                m_stepWait = keepWait;
                if (!m_stepWait)
                {
                    m_bigStarSP.localAlpha = 1f;
                    m_bigStarSP.scaleX = m_starScale;
                    m_bigStarSP.scaleY = m_starScale;
                }
            }
            else
            {
                m_bigStarSP.scaleX = 0f;
                m_bigStarSP.scaleY = 0f;
            }
        }

        public void onBigUpStart()
        {
            m_starAni.transform.localScale = Vector3.one * 100;
        }
        public void onSmallUpStart()
        {
            // The effect is scaled to 100 times the star scale, so 0.5 gives 50, while
            // onBigUpStart always uses the full 100.
            m_starAni.transform.localScale = new Vector3(m_starScale, m_starScale, m_starScale) * 100;
        }

        public void onBigUpComplete()
        {

            m_bigStarSP.localAlpha = 1f;
            m_bigStarSP.scaleX = 1f;
            m_bigStarSP.scaleY = 1f;

        }
        public void onSmallUpComplete()
        {
            m_bigStarSP.localAlpha = 1f;
            m_bigStarSP.scaleX = m_starScale;
            m_bigStarSP.scaleY = m_starScale;
        }
        public void ShowSmallStarCount(int count)
        {
        }
    }
}

/*
 * Runs a timed blur-and-darken effect on a camera by adding a Blur component to its game object
 * and changing its blurSize a little each frame. StartBlur and StartUnblur set a target size,
 * per-second steps for size and alpha, an optional delay and a completion callback. UpdateBlur,
 * which a subclass or frame loop has to call, counts down the delay, moves the size toward the
 * target and fires the stored callback once the elapsed time reaches the duration. Unblurring
 * below the target removes the component through UnBlurCamera.
 */
using CyviDor;
using UnityEngine;

namespace CyviDor
{
    public class BlurCamera : RegionCamera
    {
        /// <summary>
        /// Alpha that m_fDarkAlpha reaches at the end of a blur; StartBlur divides it by the
        /// duration to get the per-second m_fAlphaStep.
        /// </summary>
        protected float m_fMaxAlpha = 0.50f;

        protected Blur          m_blurComp;                                       //镜头模糊脚本
        /// <summary>
        /// 0 means idle, 1 blurring in and 2 blurring out; UpdateBlur does nothing while it is 0.
        /// </summary>
        protected int           m_blurState;
        protected float         m_fDestBlurSize;                                  //镜头模糊值
        protected float         m_fBlurStep;                                      //模糊步长
        protected float         m_fAlphaStep;
        protected float         m_fDarkAlpha;
        protected float         m_fBlurDelay;                                     //模糊延迟时间
        protected float         m_fBlurTime;                                      //模糊时间
        protected float         m_fBlurTimeCount;                                 //模糊时间计数

        private EventDelegate.Callback m_blurCompleteCallback;                  //模糊结束回调方法
        private EventDelegate.Callback m_unblurCompleteCallback;                //解除模糊结束回调方法

        public void StartBlur(float fBlurDelay, float fBlurTime, float blurSize = 3, EventDelegate.Callback callback = null)
        {
            // A zero or negative delay creates the component at once, while a positive delay lets
            // UpdateBlur create it when the delay runs out.
            m_blurState = 1;
            m_fBlurDelay = fBlurDelay;
            m_fBlurTime = fBlurTime;
            m_fBlurTimeCount = 0;
            m_fDestBlurSize = blurSize;
            // Steps are per second and get multiplied by deltaTime in UpdateBlur, e.g. blurSize 3
            // over fBlurTime 1.5 gives 2 per second and an alpha step of 0.5 / 1.5 ≈ 0.33.
            m_fBlurStep = m_fDestBlurSize / fBlurTime;
            m_fAlphaStep = m_fMaxAlpha / fBlurTime;

            if (m_fBlurDelay <= 0)
            {
                CreatBlurCompoent();
                m_blurComp.blurSize = 0;
                m_blurComp.blurIterations = 1;
            }
            
            m_fDarkAlpha = 0;
            m_blurCompleteCallback = callback;
        }

        public void StartUnblur(float fBlurDelay, float fBlurTime, EventDelegate.Callback callback = null)
        {
            if (fBlurTime > 0)
            {
                m_blurState = 2;
                m_fBlurDelay = fBlurDelay;
                m_fBlurTime = fBlurTime;
                m_fBlurTimeCount = 0;
                m_unblurCompleteCallback = callback;
                // Without a component (blur never started, or still in its delay) only the timing
                // and callback are set, and the size and alpha steps keep their earlier values.
                if (null != m_blurComp)
                {
                    m_fDestBlurSize = 0;
                    // The step comes from the current size, so the blur falls to zero over
                    // fBlurTime, e.g. size 3 over 0.5 s gives -6 per second.
                    m_fBlurStep = -m_blurComp.blurSize / fBlurTime;
                    m_blurComp.blurIterations = 1;
                    m_fAlphaStep = -m_fMaxAlpha / fBlurTime;
                    m_fDarkAlpha = m_fMaxAlpha;
                }
            }
            else
            {
                // A zero or negative duration ends at once: the state is cleared and the callback
                // runs now, while an existing blur component stays in place.
                m_blurState = 0;
                m_fBlurDelay = 0;
                m_fBlurTime = 0;
                m_fBlurTimeCount = 0;
                m_unblurCompleteCallback = null;
                if (null != callback)
                {
                    callback();
                }
            }
        }

        protected void CreatBlurCompoent()
        {
            // The component is added only once and reused by later calls.
            if (null == m_blurComp)
            {
                m_blurComp = gameObject.AddComponent<Blur>();
                // In the editor, or when the shared resource instance is missing, the shader is
                // looked up by name instead of taken from the shared resources.
                if (GameCommonInfo.bGameEditor || GameCommonRes.instance == null)
                {
                    m_blurComp.blurShader = Shader.Find("Hidden/FastBlur");
                }
                else
                {
                    m_blurComp.blurShader = GameCommonRes.instance.shader_blur;
                }
            }
        }

        public void UnBlurCamera()
        {
            if (null != m_blurComp)
            {
                Destroy(m_blurComp);
                m_blurComp = null;
            }
            // m_blurState is left as it is, so UpdateBlur keeps counting time and still fires the
            // pending callback when the duration runs out.
            m_fBlurStep = 0;
        }

        protected void UpdateBlur()
        {
            if (m_blurState > 0)
            {
                // While the delay runs only the countdown happens; the frame on which it expires
                // returns early, so the blur time starts counting on the next frame.
                if (m_fBlurDelay > 0)
                {
                    m_fBlurDelay -= GlobalTimer.deltaTime;
                    if (m_fBlurDelay <= 0)
                    {
                        CreatBlurCompoent();
                        m_blurComp.blurSize = 0;
                        m_blurComp.blurIterations = 1;
                    }
                    return;
                }
                m_fBlurTimeCount += GlobalTimer.deltaTime;
                // A step of 0 means the target size was already reached, so only the timer
                // advances.
                if (null != m_blurComp && m_fBlurStep != 0)
                {
                    float fCurBlurSize = m_blurComp.blurSize + m_fBlurStep * GlobalTimer.deltaTime;

                    m_fDarkAlpha += m_fAlphaStep * GlobalTimer.deltaTime;
                    

                    // Blurring in clamps at the target and stops stepping; blurring out removes
                    // the component once the size would go below the target instead of setting it
                    // to 0.
                    if (m_fBlurStep > 0 && fCurBlurSize > m_fDestBlurSize)
                    {
                        fCurBlurSize = m_fDestBlurSize;
                        m_fBlurStep = 0;
                    }
                    else if (m_fBlurStep < 0 && fCurBlurSize < m_fDestBlurSize)
                    {
                        UnBlurCamera();
                        return;
                    }
                    m_blurComp.blurSize = fCurBlurSize;
                }
                // Completion depends only on elapsed time, not on the size. The field is cleared
                // before the call, so a callback that starts a new blur keeps its own new
                // callback.
                if (m_fBlurTimeCount >= m_fBlurTime)
                {
                    if (m_blurState == 1)
                    {
                        m_blurState = 0;
                        if (null != m_blurCompleteCallback)
                        {
                            EventDelegate.Callback callback = m_blurCompleteCallback;
                            m_blurCompleteCallback = null;
                            callback();
                        }
                    }
                    else if (m_blurState == 2)
                    {
                        m_blurState = 0;
                        if (null != m_unblurCompleteCallback)
                        {
                            EventDelegate.Callback callback = m_unblurCompleteCallback;
                            m_unblurCompleteCallback = null;
                            callback();
                        }
                    }
                }
            }
        }
    }
}

/*
 * Animates a displayed integer from a start value to a target over a set time, driven by the
 * global timer. setNum stores the target, a completion callback and a per-step duration, then
 * either jumps straight to the target or registers this wrapper as a timer listener. Each tick,
 * onTimeCount first waits out the delay, then steps m_curNum toward m_targetNum, redraws
 * m_numberWrapper and re-anchors it by pivot. On arrival it clamps to the target, stops the number
 * sound, unregisters from the timer, fires the one-shot callback and then notifies every
 * INumberFinishEventListener.
 */
namespace CyviDor
{
    public class AnimationNumberWrapper : UIPureEventWrapper<INumberFinishEventListener>, IAnimationNumberWrapper, IGlobalTimerLocalListener
    {
        public UISpriteWrapper m_leftSP;
        public UISpriteWrapper m_rightSP;
        public NumberWrapper m_numberWrapper;
        public UIWidget.Pivot m_pivot = UIWidget.Pivot.Left;
        public float m_needOneRoundSec;
        public float m_TotleNeedSec;
        protected int m_curNum;
        protected int m_targetNum;
        /// <summary>
        /// Seconds to wait after setNum before counting starts; m_counter accumulates tick time
        /// against it and is zeroed by each setNum.
        /// </summary>
        private float m_delaySecs;
        private float m_counter;
        /// <summary>
        /// One-shot completion callback with its argument, fired at most once per setNum by
        /// tryNotiDynamicPlayOverCallback.
        /// </summary>
        private UIStatic.UIDelegate<object, object> m_dynamicPlayOverCallback;
        private object m_dynamicPlayOverParam;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_leftSP, false, destroy);
            m_leftSP = null;
            UIWrapperHelper.instance.dispose(m_rightSP, false, destroy);
            m_rightSP = null;

            UIWrapperHelper.instance.dispose(m_numberWrapper, false, destroy);
            m_numberWrapper = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            onTimeCount(param);
            return true;
        }

        private void tryNotiDynamicPlayOverCallback()
        {
            // Both fields are cleared before the call, so a callback that calls setNum again
            // cannot have its new callback fired, or itself fired twice, by the nested setNum's
            // own tryNotiDynamicPlayOverCallback.
            if (null != m_dynamicPlayOverCallback)
            {
                UIStatic.UIDelegate<object, object> callback = m_dynamicPlayOverCallback;
                object callbackParam = m_dynamicPlayOverParam;
                m_dynamicPlayOverCallback = null;
                m_dynamicPlayOverParam = null;
                callback(this, callbackParam);
            }
        }

        protected void onTimeCount(GlobalTimerParam param)
        {
            // The tick that reaches the delay still returns here, so counting begins on the
            // following tick.
            if (m_counter < m_delaySecs)
            {
                m_counter += param.deltaTime;
                return;
            }
            float dt;
            dt = param.deltaTime;
            // The step grows with frame time so the animation keeps to playSecs. Example: 0 to 200
            // over 1s gives m_needOneRoundSec 0.005; a 0.016s tick gives ceil(3.2) = 4, so the
            // value moves by 4 on that tick.
            int curAddValue = 1;
            int curNeedOneRoundCount = UnityEngine.Mathf.CeilToInt(dt / m_needOneRoundSec);
            if (curNeedOneRoundCount > 1)
            {
                curAddValue = curNeedOneRoundCount;
            }

            // Direction is taken before stepping, because after a step that overshoots the target
            // the comparison alone would no longer tell which way the value was moving.
            bool countingUp = m_targetNum > m_curNum;
            if (m_targetNum > m_curNum)
            {
                m_curNum += curAddValue;
            }
            else if (m_targetNum < m_curNum)
            {
                m_curNum -= curAddValue;
            }

            if (countingUp ? m_targetNum <= m_curNum : m_targetNum >= m_curNum)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(GameCommonRes.instance.audioId_uiNumber);
                // Overshoot from a large step is clamped here, so the number shown on the final
                // tick is exactly the target.
                m_curNum = m_targetNum;
                GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
                tryNotiDynamicPlayOverCallback();
                iterateListener(processFinishAnimation, m_targetNum);
            }
            // This also runs on the finishing tick, after the finish notifications, so the clamped
            // target is drawn.
            m_numberWrapper.setNum(m_curNum);
            updatePostion();
        }

        private void updatePostion()
        {
            // Offsets the number so its left edge, centre or right edge sits at x = 0. Example: a
            // width of 80 with Center pivot gives x = -40.
            if (m_pivot == UIWidget.Pivot.Left)
            {
                m_numberWrapper.x = 0;
            }
            else if (m_pivot == UIWidget.Pivot.Center)
            {
                m_numberWrapper.x = -m_numberWrapper.getWidth() / 2f;
            }
            else if (m_pivot == UIWidget.Pivot.Right)
            {
                m_numberWrapper.x = -(m_numberWrapper.getWidth());
            }
        }

        public void reset()
        {
            // The null check lets reset run even when the shared resource instance is unavailable.
            if (null != GameCommonRes.instance)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(GameCommonRes.instance.audioId_uiNumber);
            }
            m_targetNum = 0;
            m_curNum = 0;
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
            // Unlike resetOnDestroy, this also clears the drawn digits so the wrapper shows
            // nothing until the next setNum.
            m_numberWrapper.destoryList();
        }

        public void resetOnDestroy()
        {
            if (null != GameCommonRes.instance)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(GameCommonRes.instance.audioId_uiNumber);
            }
            m_targetNum = 0;
            m_curNum = 0;
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
        }

        public void setPovit(UIWidget.Pivot povit)
        {
            m_pivot = povit;
        }

        public int getNum()
        {
            // Returns what is currently drawn, which lags behind m_targetNum while an animation
            // runs.
            return m_numberWrapper.getNum();
        }

        public void setNum(int fromNum, int targetNum, float playSecs = 0, float delaySecs = 0, UIStatic.UIDelegate<object, object> callback = null, object param = null, bool playDefaultAudio = false)
        {
            m_counter = 0;
            m_delaySecs = delaySecs;

            // A callback still pending from an unfinished animation fires here before it is
            // replaced.
            tryNotiDynamicPlayOverCallback();
            m_dynamicPlayOverCallback = callback;
            m_dynamicPlayOverParam = param;

            // Equal values or zero time skip animation: the target is drawn at once and the
            // callback and listeners are notified on this call.
            if (fromNum == targetNum || playSecs == 0) 
            {
                GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
                m_curNum = targetNum;
                m_targetNum = targetNum;
                m_numberWrapper.setNum(targetNum);
                updatePostion();
                tryNotiDynamicPlayOverCallback();
                iterateListener(processFinishAnimation, targetNum);
                return;
            }
            int sub = 0;
            if (fromNum > targetNum)
            {
                sub = fromNum - targetNum;
            }
            else
            {
                sub = targetNum - fromNum;
            }
            m_TotleNeedSec = playSecs;
            m_needOneRoundSec = 0.01f;
            if (sub != 0)
            {
                // Seconds per unit step. Example: 3s to move from 10 to 70 gives 3 / 60 = 0.05s
                // per unit.
                m_needOneRoundSec = playSecs / sub;
            }
            m_curNum = fromNum;
            m_targetNum = targetNum;
            m_numberWrapper.setNum(m_curNum);
            if (m_targetNum != m_curNum)
            {
                if (playDefaultAudio) 
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiNumber, SoundTrack.PlayStyle.Common);
                }
                else
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(GameCommonRes.instance.audioId_uiNumber);
                }        
                // Adding the listener is what starts onTimeCount ticking.
                GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
            }
            else
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(GameCommonRes.instance.audioId_uiNumber);
                tryNotiDynamicPlayOverCallback();

                GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
                iterateListener(processFinishAnimation, m_targetNum);
            }
        }

        protected void processFinishAnimation(INumberFinishEventListener listener, int finishNum)
        {
            listener.onNumAnimationFinish(finishNum, this);
        }

        protected override void onDestroyInner()
        {
            base.onDestroyInner();
            // Unregisters from the global timer and stops the sound so a destroyed wrapper gets no
            // further ticks.
            resetOnDestroy();
        }
    }
}

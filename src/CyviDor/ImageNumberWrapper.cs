/*
 * Rolls a number shown as digit sprites from a start value to a target. startNum either shows the
 * target at once or registers with GlobalTimer. Each tick, onTimeCount waits out the delay, then
 * moves m_curNum toward m_targetNum by a step sized from deltaTime. It clamps the value on
 * arrival, unregisters, stops the number sound, and fires the one-shot callback before telling
 * every listener. setCurNum draws the value right to left across m_NumList. reset and
 * resetOnDestroy stop the roll early without firing the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /**
    * @brief 返回渐变结束的目标数值
    * */
   public interface IImageNumberFinishEventListener
    {
        /// <summary>
        /// Receives the final value and the wrapper that finished. It is called both when a roll
        /// ends and when startNum settles at once.
        /// </summary>
        void onNumAnimationFinish(int num, IAnimationNumberWrapper numberWrapper);
    }
    
    /**
    * @brief 数字处理类
    * @details 数字循环滚动到一定的数值
    */
    public class ImageNumberWrapper : UIPureEventWrapper<IImageNumberFinishEventListener>, IAnimationNumberWrapper, IGlobalTimerLocalListener
    {
        /// <summary>
        /// Digit sprites ordered from the ones place upward. Index 0 shows the last character of
        /// the number.
        /// </summary>
        public List<UISpriteWrapper> m_NumList;
        /// <summary>
        /// Seconds per unit of change, set by startNum as playSecs divided by the distance to roll.
        /// </summary>
        private float m_needOneRoundSec;
        public float m_TotleNeedSec = 0;
        public string numberTitleStr = string.Empty;
        protected int m_curNum;
        protected int m_targetNum;

        /// <summary>
        /// m_counter collects deltaTime until it reaches m_delaySecs; rolling only starts after
        /// that.
        /// </summary>
        private float m_delaySecs;
        private float m_counter;
        /*
         * 数字滚动完成后的回调
         */
        private UIStatic.UIDelegate<object, object> m_dynamicPlayOverCallback;
        //回调函数的参数
        private object m_dynamicPlayOverParam;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(m_NumList, false, destroy, true);
            m_NumList = null;
            
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Returning true keeps the timer ticking; the listener only stops when it is removed
        /// explicitly.
        /// </summary>
        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            onTimeCount(param);
            return true;
        }

        /// <summary>
        /// The fields are cleared before the call, so the callback fires at most once. A startNum
        /// made from inside the callback therefore keeps its own new callback.
        /// </summary>
        private void tryNotiDynamicPlayOverCallback()
        {
            if (m_dynamicPlayOverCallback != null)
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
            // A tick that is still in the delay only adds time. For example, with a 0.1 s delay
            // and 0.04 s frames, the first three ticks add time and the fourth one rolls.
            if(m_counter < m_delaySecs)
            {
                m_counter += param.deltaTime;
                return;
            }

            float needSec = param.deltaTime;
            int stepNum = 1;

            // The step grows so the roll keeps pace with real time. At 0.01 s per unit and a 0.016
            // s frame, ceil(1.6) gives 2 units this tick; a result of 1 or less keeps the step at
            // 1.
            int needRound = Mathf.CeilToInt(needSec / m_needOneRoundSec);
            if (needRound > 1)
            {
                stepNum = needRound;
            }

            bool countUp = m_targetNum > m_curNum;
            if (countUp)
            {
                m_curNum += stepNum;
            }
            else if (m_targetNum < m_curNum)
            {
                m_curNum -= stepNum;
            }

            // The check is made in the direction of travel, so a step that overshoots still counts
            // as arrival and is clamped back to the target below.
            if (countUp ? m_targetNum <= m_curNum : m_targetNum >= m_curNum)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(GameCommonRes.instance.audioId_uiNumber);

                m_curNum = m_targetNum;
                int finishNum = m_targetNum;
                GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
                //先把动态播放的回调否决掉， 否则在回调里销毁自己， 导致对象空了，但下面还要级联通知
                tryNotiDynamicPlayOverCallback();
                iterateListener<int>(processFinishAnimation, finishNum);
            }
            setCurNum(m_curNum);
        }

        /// <summary>
        /// Every sprite is reset to "0" first, so unused higher places show zeros. For example, 305
        /// on five sprites draws 5, 0, 3, 0, 0 from index 0 up.
        /// </summary>
        public void setCurNum(int num)
        {
            int tmpLength = num.ToString().Length;
            string digits = num.ToString();
            for(int i = 0; i < m_NumList.Count; ++i)
            {
                UISpriteWrapper spriteWrapper = m_NumList[i];
                string spName = StringUtils.combine(numberTitleStr, "0");
                spriteWrapper.spriteName = spName;
                spriteWrapper.snap();
            }
            int countNum = 0;
            // The loop walks the digits from last to first. If the number has more characters than
            // there are sprites, the leading characters are dropped.
            for (int i = digits.Length - 1; i >= 0; --i)
            {
                if(countNum >= m_NumList.Count)
                {
                    break;
                }

                UISpriteWrapper spriteWrapper = m_NumList[countNum];
                string readyStr = digits[i].ToString();
                string spName = StringUtils.combine(numberTitleStr, readyStr);

                spriteWrapper.spriteName = spName;
                spriteWrapper.snap();
                countNum++;
            }
        }

        /// <summary>
        /// This clears the value, redraws zero and unregisters. Any pending callback stays stored
        /// until the next startNum or the next finish.
        /// </summary>
        public void reset()
        {
            //停止音效
            if (GameCommonRes.instance != null)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(GameCommonRes.instance.audioId_uiNumber);
            }
            m_targetNum = 0;
            m_curNum = 0;
            setCurNum(m_curNum);
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
        }

        /// <summary>
        /// This does the same as reset except that it does not redraw, so m_NumList is not touched
        /// during destruction.
        /// </summary>
        public void resetOnDestroy()
        {
            if (GameCommonRes.instance != null)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(GameCommonRes.instance.audioId_uiNumber);
            }
            m_targetNum = 0;
            m_curNum = 0;
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
        }

        public int getNum()
        {
            return m_curNum;
        }

        /**
         * @details 从旧值快速滚动，最后停留在目标值
         * @param fromNum 起始值
         * @param targetNum 停留的目标值
         * @param playSecs 滚动耗时
         * @param delaySecs 延迟
         * @param callback [[callback(this,param)]]
         *
         */
        public void startNum(int fromNum, int targetNum, float playSecs = 0, float delaySecs = 0.0f, UIStatic.UIDelegate<object,object> callback = null, object param = null, bool playDefaultAudio = false)
        {
            // The delay restarts with every call, including one made while a roll is running.
            m_counter = 0.0f;
            m_delaySecs = delaySecs;
            //先动态回调上一次的值
            tryNotiDynamicPlayOverCallback();
            m_dynamicPlayOverCallback = callback;
            m_dynamicPlayOverParam = param;

            // With equal values or zero playSecs, the target is shown at once and both the
            // callback and the listeners are told within this call.
            if (fromNum == targetNum || playSecs == 0)
            {
                if (GameCommonRes.instance != null)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(GameCommonRes.instance.audioId_uiNumber);
                }
                GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
                m_curNum = targetNum;
                m_targetNum = targetNum;
                setCurNum(targetNum);
                tryNotiDynamicPlayOverCallback();
                iterateListener<int>(processFinishAnimation, targetNum);
                return;
            }

            int stepNum = 0;
            if(fromNum > targetNum)
            {
                stepNum = fromNum - targetNum;
            }
            else
            {
                stepNum = targetNum - fromNum;
            }

            m_TotleNeedSec = playSecs;
            m_needOneRoundSec = 0.01f;
            if (stepNum != 0)
            {
                // For example, rolling from 20 to 70 over 2 s gives 50 units, so 0.04 s per unit.
                m_needOneRoundSec = playSecs / (float)stepNum;
            }
            m_curNum = fromNum;
            m_targetNum = targetNum;
            setCurNum(m_curNum);

            if(m_targetNum != m_curNum)
            {
                if (playDefaultAudio)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiNumber, SoundTrack.PlayStyle.Common);
                }
                else
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(GameCommonRes.instance.audioId_uiNumber);
                }
                // The number sound plays only when playDefaultAudio is true; otherwise it is
                // stopped. Either way the per-frame roll begins here.
                GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
            }
            else
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(GameCommonRes.instance.audioId_uiNumber);
                tryNotiDynamicPlayOverCallback();
                GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
                iterateListener<int>(processFinishAnimation, m_targetNum);
            }
        }

        protected void processFinishAnimation(IImageNumberFinishEventListener listener, int finishNum)
        {
            listener.onNumAnimationFinish(finishNum, this);
        }

        /// <summary>
        /// Destruction stops the sound and the timer, so a destroyed wrapper gets no more ticks.
        /// </summary>
        protected override void onDestroyInner()
        {
            base.onDestroyInner();
            resetOnDestroy();
        }
    }//class END
}//namespace CyviDor END

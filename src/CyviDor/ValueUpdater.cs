/*
 * Generic tween that combines the eased timer with a start value, an end value and an
 * interpolation supplied by a subclass. Callers set from, to, time, delay and method, then call
 * update each frame. Each call overwrites the ref destination with calculateValue(to, eased
 * percent); updateOut returns the same through an out parameter plus a bool saying whether a value
 * was produced. Overloads without a target first require isMotionAvailable and then use m_to.
 * Overloads that take a target skip that check. updateToEnd moves the clock straight to the end.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    public class ValueUpdater<T> : AdvancedUpdater
    {
        protected T m_from = default(T);
        protected T m_to = default(T);

        public ValueUpdater() { }

        /// <summary>
        /// 设置起始值
        /// </summary>
        /// <param name="value"></param>
        public void setFrom(T value)
        {
            m_from = value;
        }

        /// <summary>
        /// 设置结束值
        /// </summary>
        /// <param name="value"></param>
        public void setTo(T value)
        {
            m_to = value;
        }

        /// <summary>
        /// 获取结束值
        /// </summary>
        /// <returns></returns>
        public T getTo()
        {
            return m_to;
        }

        /// <summary>
        /// 动作是否值得被执行
        /// </summary>
        /// <returns></returns>
        public bool isMotionAvailable()
        {
            // False once the timer has started with a zero total, or when start and end compare
            // equal, so such motions never write anything.
            return isTimeAvailable() && !isFromEqualsTo();
        }

        protected virtual bool isFromEqualsTo()
        {
            // The base comparison calls object Equals on m_from; subclasses replace it with their
            // own comparison.
            return m_from.Equals(m_to);
        }

        public bool isMotionComplete()
        {
            return isTimeUp();
        }

        public void update(float deltaTime, ref T destination)
        {
            if (!isMotionAvailable())
            {
                return;
            }

            // The overload with an explicit target lets the end point change between frames while
            // m_from stays as the start.
            update(m_to, deltaTime, ref destination);
        }

        public void update(T toVal, float deltaTime, ref T destination)
        {
            if (isTimeUp())
            {
                return;
            }

            updateTime(deltaTime);

            float vPercent = getTimePercent();

            vPercent = sample(vPercent);

            // Early returns leave destination untouched, so the caller keeps its last written
            // value.
            destination = calculateValue(toVal, vPercent);
        }

        public void updateToEnd(ref T destination)
        {
            if (!isMotionAvailable())
            {
                return;
            }

            updateToEnd(m_to, ref destination);
        }

        public void updateToEnd(T toVal, ref T destination)
        {
            if (isTimeUp())
            {
                return;
            }

            updateTimeToEnd();

            float vPercent = getTimePercent();

            // The clock now sits at the total, so the percent is 1 and the lerping subclasses
            // write toVal exactly.
            destination = calculateValue(toVal, vPercent);
        }

        public bool updateOut(float deltaTime, out T destination)
        {
            // An out parameter must be assigned on every path; a false return means this
            // default(T) should not be applied.
            destination = default(T);

            if (!isMotionAvailable())
            {
                return false;
            }

            return updateOut(m_to, deltaTime, out destination);
        }

        public bool updateOut(T toVal, float deltaTime, out T destination)
        {
            destination = default(T);

            if (isTimeUp())
            {
                return false;
            }

            updateTime(deltaTime);

            float vPercent = getTimePercent();

            vPercent = sample(vPercent); 
     
            destination = calculateValue(toVal, vPercent);

            return true;
        }

        protected virtual T calculateValue(float percent)
        {
            return default(T);
        }

        /// <summary>
        /// The base returns default(T); each concrete updater overrides this to interpolate.
        /// </summary>
        protected virtual T calculateValue(T toVal, float percent)
        {
            return default(T);
        }
    }
}

/*
 * Shows a remaining time as hours, minutes and seconds, two digit sprites each, plus an optional
 * separate two-digit sub-second display. onInitWrapper builds the ten sprite names from m_Prefix
 * and creates a timer with interval 1 that calls onTimeCount. startCountDown sets the count and
 * starts or stops that timer; each tick decrements the count and redraws through setCountDownMC,
 * which skips drawing when the value has not changed since the last draw.
 */
using System;

namespace CyviDor
{
    public class CountDownWrapper : UIWrapper
    {
        public UISpriteWrapper m_HourDecade;
        public UISpriteWrapper m_HourUnit;
        public UISpriteWrapper m_MinDecade;
        public UISpriteWrapper m_MinUnit;
        public UISpriteWrapper m_SecDecade;
        public UISpriteWrapper m_SecUnit;

        public UISpriteWrapper m_subSecDecade;
        public UISpriteWrapper m_subSecUnit;

        /// <summary>
        /// Created in onInitWrapper, so startCountDown must not be called before initialisation.
        /// </summary>
        protected STTimer m_timer;
        protected int m_countIndex;
        /// <summary>
        /// Read once in onInitWrapper to build the sprite names; changing it later has no effect on
        /// drawn digits.
        /// </summary>
        public string m_Prefix = string.Empty;

        private string[] asSpriteNames;
        /// <summary>
        /// Starts at -1 so the first setCountDownMC call always draws, including for zero.
        /// </summary>
        private int nLastCount = -1;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_HourDecade, false, destroy);
            m_HourDecade = null;

            UIWrapperHelper.instance.dispose(m_HourUnit, false, destroy);
            m_HourUnit = null;

            UIWrapperHelper.instance.dispose(m_MinDecade, false, destroy);
            m_MinDecade = null;

            UIWrapperHelper.instance.dispose(m_MinUnit, false, destroy);
            m_MinUnit = null;

            UIWrapperHelper.instance.dispose(m_SecDecade, false, destroy);
            m_SecDecade = null;

            UIWrapperHelper.instance.dispose(m_SecUnit, false, destroy);
            m_SecUnit = null;

            UIWrapperHelper.instance.dispose(m_subSecDecade, false, destroy);
            m_subSecDecade = null;

            UIWrapperHelper.instance.dispose(m_subSecUnit, false, destroy);
            m_subSecUnit = null;

            if (null != m_timer)
            {
                m_timer.Stop();
            }

            m_timer = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            initSpriteName();
            m_timer = new STTimer(1, onTimeCount);
        }

        public void startCountDown(int totleSec)
        {
            m_countIndex = totleSec;
            // Negative totals are clamped to zero, and the timer only runs for a positive total.
            if (m_countIndex < 0)
            {
                m_countIndex = 0;
            }

            if (totleSec > 0)
            {
                m_timer.Start();
            }
            else
            {
                m_timer.Stop();
            }

            setCountDownMC(m_countIndex);
        }
        public void setCountDownMC(int leftSec)
        {
            if (nLastCount == leftSec)
            {
                return;
            }
            nLastCount = leftSec;
            // Splits seconds into hours, minutes and seconds. Example: 3725 gives 1 hour, (3725 -
            // 3600) / 60 = 2 minutes and 3725 - 120 - 3600 = 5 seconds, drawn as 01:02:05.
            int m_silverIndex = leftSec / 3600;
            int tempSec = (leftSec - m_silverIndex * 3600) / 60;
            int sec = (leftSec - tempSec * 60 - m_silverIndex * 3600);

            int HourUnit = Math.Min(m_silverIndex, 99) % 10;
            // Only two digits are drawn; 100 hours or more is shown as 99 hours so the tens digit
            // stays within the ten sprite names.
            int HourDecade = (Math.Min(m_silverIndex, 99) - HourUnit) / 10;

            // Minutes and seconds are always below 60, so both digits fit the ten names.
            int MinUnit = tempSec % 10;
            int MinDecade = (tempSec - MinUnit) / 10;

            int SecUnit = sec % 10;
            int SecDecade = (sec - SecUnit) / 10;



            // Each group is drawn only if its tens sprite exists; its units sprite is then assumed
            // to exist too.
            if (null != m_HourDecade)
            {
                m_HourDecade.spriteName = getSpriteName(Math.Abs(HourDecade));
                m_HourUnit.spriteName = getSpriteName(Math.Abs(HourUnit));
            }

            if (null != m_MinDecade)
            {
                m_MinDecade.spriteName = getSpriteName(Math.Abs(MinDecade));
                m_MinUnit.spriteName = getSpriteName(Math.Abs(MinUnit));
            }

            if (null != m_SecDecade)
            {
                m_SecDecade.spriteName = getSpriteName(Math.Abs(SecDecade));
                m_SecUnit.spriteName = getSpriteName(Math.Abs(SecUnit));
            }

        }

        public void setSubSecs(int subSecs)
        {
            // Expects up to two digits; a value of 100 or more would give a tens digit of 10,
            // outside the ten names.
            int unit = subSecs % 10;
            int decade = (subSecs - unit) / 10;

            m_subSecDecade.spriteName = getSpriteName(Math.Abs(decade));
            m_subSecUnit.spriteName = getSpriteName(Math.Abs(unit));
        }

        private void initSpriteName()
        {
            int total = 10;
            asSpriteNames = new string[total];
            for (int i = 0; i < total; ++i)
            {
                // Names are the prefix followed by the digit, so index n is the sprite for digit
                // n.
                asSpriteNames[i] = m_Prefix + i;
            }
        }
        protected string getSpriteName(int num)
        {
            return asSpriteNames[num];
        }

        protected void onTimeCount()
        {
            // On the tick after zero is drawn the timer stops; the decrement below then leaves -1,
            // which is not drawn.
            if (m_countIndex <= 0)
            {
                m_countIndex = 0;
                m_timer.Stop();
            }

            // Example: at 1 the count becomes 0 and 00:00:00 is drawn; the next tick stops the
            // timer.
            m_countIndex--;
            if (m_countIndex >= 0)
            {
                setCountDownMC(m_countIndex);
            }
        }
    }
}

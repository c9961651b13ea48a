/*
 * Scrolls one label leftward across a background, one whole local unit at a time, driven by a
 * global timer callback. setTargetText sets the text, measures it and places it, then computes the
 * end position and the seconds per unit and registers onTimeCount. It must run after
 * onInitWrapper, which supplies the background width. onTimeCount waits out an optional delay and
 * then moves the label until it passes the end position. There the label either jumps back to its
 * start (looping) or the timer stops and every listener hears onFinshiScrollText.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 滚动文字wrapper
    /// </summary>
    public class ScrollTextFieldWrapper : UIPureEventWrapper<IScrollTextEventListener>
    {
        public UILabelWrapper m_numLabel;
        public UISpriteWrapper m_bg;

        /// <summary>
        /// Background width, captured once at init; it is the visible span the text scrolls
        /// through.
        /// </summary>
        protected float m_shortestLenght;
        protected float m_curLenght;
        /// <summary>
        /// Seconds per unit of travel when positive; otherwise the whole trip takes m_needSec.
        /// </summary>
        public float m_speed;

        private bool m_loop;
        private Vector3 m_oripositionV3;
        private Vector3 m_curpositionV3;
        private float m_targetX;
        private float m_oneRoundSecs;
        /// <summary>
        /// Time accumulated since the last move, less the whole steps already spent.
        /// </summary>
        private float m_curDelatTimeAdd;
        private float m_curDelay;

        /// <summary>
        /// Total seconds for one full pass, used only when m_speed is not positive; a positive
        /// m_speed overwrites it.
        /// </summary>
        public float m_needSec = 15f;

        public ScrollTextFieldWrapper() { }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_numLabel, false, destroy);
            m_numLabel = null;
            UIWrapperHelper.instance.dispose(m_bg, false, destroy);
            m_bg = null;
            // Unregistered so the timer stops calling into this wrapper once its label is
            // released.
            TrueUIControllerCenter.instance.removeGlobalTimer(onTimeCount);
        }

        protected override void onInitWrapper()
        {
            m_shortestLenght = m_bg.width;
        }

        protected void FinishTween()
        {
            iterateListener(processFinishAnimation);
        }

        protected void processFinishAnimation(IScrollTextEventListener listener)
        {
            listener.onFinshiScrollText(this);
        }

        public void setTargetText(string finishTxt, bool isLoop = false, float delay = 0f)
        {
            m_curDelay = delay;
            m_numLabel.text = finishTxt;
            m_curLenght = m_numLabel.printedSize.x;
            m_numLabel.pivot = UIWidget.Pivot.Left;
            m_numLabel.x = m_shortestLenght / 2f;
            m_loop = isLoop;
            m_curDelatTimeAdd = 0f;

            Vector3 localPos = m_numLabel.gameObject.transform.localPosition;
            m_oripositionV3 = new Vector3(localPos.x, localPos.y, localPos.z);
            m_curpositionV3 = new Vector3(localPos.x, localPos.y, localPos.z);

            // Example: background 200 wide, text 300 wide, label x 100 gives a target of -(200 +
            // 200) = -400; from a start of 100 the trip is 500 units.
            m_targetX = -(m_shortestLenght + (m_curLenght - m_numLabel.x));
            float distance = m_curpositionV3.x - m_targetX;
            if (m_speed > 0f)
            {
                m_needSec = m_speed * distance;
            }
            // With the default 15 seconds over 500 units, each step takes 0.03 s; a positive
            // m_speed makes this equal to m_speed.
            m_oneRoundSecs = m_needSec / distance;

            setCurPositionX(m_curpositionV3.x);

            if (m_targetX != m_curpositionV3.x)
            {
                TrueUIControllerCenter.instance.addGlobalTimer(onTimeCount);
            }
            else
            {
                TrueUIControllerCenter.instance.removeGlobalTimer(onTimeCount);
            }
        }

        private void setCurPositionX(float x)
        {
            // Guards calls that arrive after disposal has nulled the label.
            if (m_numLabel == null)
            {
                return;
            }
            m_curpositionV3.x = x;
            m_numLabel.gameObject.transform.localPosition = m_curpositionV3;
        }

        protected void onTimeCount(float deltaTime)
        {
            // The delay applies once per setTargetText; a looped pass restarts without it.
            if (m_curDelay > 0f)
            {
                m_curDelay -= deltaTime;
                return;
            }

            int step = 1;
            m_curDelatTimeAdd += deltaTime;
            float rounds = m_curDelatTimeAdd / m_oneRoundSecs;
            if (rounds < 1f)
            {
                return;
            }

            // A long frame moves several units at once, rounded down, so the scroll keeps its pace
            // when frames are slow.
            int passedRounds = Mathf.FloorToInt(rounds);
            if (passedRounds > 1)
            {
                step = passedRounds;
            }
            // Leftover time past the last whole step is carried to the next
            // tick.
            m_curDelatTimeAdd -= passedRounds * m_oneRoundSecs;

            bool reached = false;
            if (m_targetX < m_curpositionV3.x)
            {
                m_curpositionV3.x -= step;
                if (m_targetX >= m_curpositionV3.x)
                {
                    reached = true;
                }
            }

            // Looping jumps back to the start captured in setTargetText and keeps the timer
            // running.
            if (reached && !m_loop)
            {
                m_curpositionV3.x = m_targetX;
                TrueUIControllerCenter.instance.removeGlobalTimer(onTimeCount);
                FinishTween();
            }
            else if (reached && m_loop)
            {
                m_curpositionV3.x = m_oripositionV3.x;
            }

            setCurPositionX(m_curpositionV3.x);
        }

        public void stopTween()
        {
            TrueUIControllerCenter.instance.removeGlobalTimer(onTimeCount);
        }
    }
}

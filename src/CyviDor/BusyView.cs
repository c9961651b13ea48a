/*
 * Drives a busy overlay that spells a message with one label per character, bobs the characters in
 * a staggered wave and shows a seconds countdown above them. setLabel builds and measures the
 * character row and arms one looping tween per character. resort reads that measured size to fit
 * the background and stack the countdown over the row, so it must run after setLabel. update
 * counts down from GameCommonInfo.TRY_CONNECT_TIME and reset restarts the count.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class BusyView : UIWrapper
    {
        public List<UILabelWrapper> busyLabels = new List<UILabelWrapper>();
        public UIPanel busyPanel;
        public UISpriteWrapper busyBackground;
        public UIWrapper busyLabelsContainer;

        public UISpriteWrapper busyCountDownIcon;
        public UILabelWrapper busyCountDownLabel;
        public UIWrapper busyCountDownContainer;

        public Vector2 horizonPadding = Vector2.zero;
        public Vector2 verticalPadding = Vector2.zero;
        public int verticalGap = 0;
        public float labelsGap = 0f;

        private float m_labelsWidth = 0f;
        private float m_labelsHeight = 0f;
        private float m_timePass = 0f;

        private string m_text = string.Empty;
        private List<TweenPosition> m_labelTweens = new List<TweenPosition>();

        /// <summary>
        /// Releases each wrapper through the shared helper and drops the references; the panel is
        /// only unlinked here, not disposed.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            m_labelTweens.Clear();

            UIWrapperHelper.instance.dispose(busyBackground, false, destroy, true);
            busyBackground = null;
            
            UIWrapperHelper.instance.dispose(busyLabelsContainer, false, destroy, true);
            busyLabelsContainer = null;
            UIWrapperHelper.instance.dispose(busyLabels, false, destroy, true);
            busyLabels = null;

            UIWrapperHelper.instance.dispose(busyCountDownIcon, false, destroy, true);
            busyCountDownIcon = null;
            UIWrapperHelper.instance.dispose(busyCountDownLabel, false, destroy, true);
            busyCountDownLabel = null;
            UIWrapperHelper.instance.dispose(busyCountDownContainer, false, destroy, true);
            busyCountDownContainer = null;

            busyPanel = null;
        }

        public void reset()
        {
            m_timePass = 0f;
        }

        public void update(float deltaTime)
        {
            m_timePass += deltaTime;
            // Whole seconds left, truncated toward zero: with a limit of 10 and 3.7 seconds
            // passed, 6.3 shows as 6. After the limit the difference turns negative and is
            // clamped, so the label stops at 0.
            int time = (int)(GameCommonInfo.TRY_CONNECT_TIME - m_timePass);
            if (time < 0)
            {
                time = 0;
            }

            busyCountDownLabel.setText(time.ToString());
        }

        public void resort()
        {
            // The background wraps the row plus padding on both sides, and vertically the row,
            // icon, gap and top and bottom padding. Example: a 44x20 row, horizontal padding
            // (10,10), vertical padding (8,8), icon height 30 and gap 5 give 64x71.
            int backWidth = (int)(m_labelsWidth + horizonPadding.x + horizonPadding.y);
            int backHeight = (int)(m_labelsHeight + busyCountDownIcon.height + verticalGap + verticalPadding.x + verticalPadding.y);
            busyBackground.width = backWidth;
            busyBackground.height = backHeight;

            // The countdown centre sits half an icon below the top edge minus top padding, and the
            // row is centred half an icon, the gap and half its height lower. With the numbers
            // above and the background at y 0: 35.5 - 8 - 15 = 12.5, then 12.5 - 15 - 5 - 10 =
            // -17.5.
            busyCountDownContainer.y = busyBackground.y + busyBackground.height * 0.5f - verticalPadding.x - busyCountDownIcon.height * 0.5f;
            busyLabelsContainer.y = busyCountDownContainer.y - busyCountDownIcon.height * 0.5f - verticalGap - m_labelsHeight * 0.5f;
            // Labels are laid out from x 0 rightwards, so shifting by half the width centres the
            // row.
            busyLabelsContainer.x= -m_labelsWidth*0.5f;
        }

        public void setCountDownColors(Color topCol, Color bottomCol)
        {
            busyCountDownLabel.gradientTop = topCol;
            busyCountDownLabel.gradientBottom = bottomCol;
        }

        public void setLabel(string text)
        {
            // Only the first non-empty text is taken; later calls return at once, so labels and
            // tweens are built a single time.
            if (!string.IsNullOrEmpty(m_text))
            {
                return;
            }
            m_text = text;

            GameObject go = null;
            UILabelWrapper label = null;
            TweenPosition tp = null;

            m_labelsWidth = 0f;
            m_labelsHeight = 0f;

            int len = m_text.Length;
            for (int i = 0; i < len; ++i)
            {
                // The first label is the template for extra characters, so the list must hold at
                // least one label.
                if (i >= busyLabels.Count)
                {
                    go = UIWrapperHelper.instance.clone(busyLabels[0].gameObject, busyLabelsContainer.gameObject);
                    label = go.GetComponent<UILabelWrapper>();
                    busyLabels.Add(label);
                }
                else
                {
                    label = busyLabels[i];
                }
                label.setText(m_text[i].ToString());

                // Each label is placed by its centre after the running width, with labelsGap
                // before every character but the first. Widths 20 and 20 with gap 4: x 10, then 20
                // + 4 + 10 = 34, total width 44.
                if (i > 0)
                {
                    label.x = m_labelsWidth + labelsGap + label.width * 0.5f;
                }
                else
                {
                    label.x = m_labelsWidth + label.width * 0.5f;
                }
                label.y = 0f;

                m_labelsWidth += label.width;
                if (i > 0)
                {
                    m_labelsWidth += labelsGap;
                }
                m_labelsHeight = Mathf.Max(label.height, m_labelsHeight);

                tp = label.gameObject.GetComponent<TweenPosition>();
                if (null == tp)
                {
                    tp = label.gameObject.AddComponent<TweenPosition>() as TweenPosition;
                }
                // The bob rises 6 units from the laid-out spot; the tween stays disabled until its
                // curve is set below.
                tp.from = label.transform.localPosition;
                tp.to = label.transform.localPosition + new Vector3(0f, 6f, 0f);
                tp.style = UITweener.Style.Loop;
                tp.method = UITweener.Method.Linear;
                tp.duration = 1f;
                tp.ignoreTimeScale = true;
                tp.enabled = false;

                m_labelTweens.Add(tp);
            }

            len = m_labelTweens.Count;
            AnimationCurve curve = null;
            Keyframe kf;
            // Each curve is zero except a bump one slot wide peaking at its middle, and each
            // character's bump starts half a slot after the previous one. With 4 characters the
            // slot is 0.25: the first peaks at 0.125, the last spans 0.375 to 0.625, giving one
            // wave per one-second loop.
            float gap = 1f / len;
            for (int i = 0; i < len; ++i)
            {
                curve = AnimationCurve.Linear(0f, 0f, 1f, 0f);

                kf = new Keyframe();
                kf.time = i * gap * 0.5f;
                kf.value = 0f;
                curve.AddKey(kf);

                kf = new Keyframe();
                kf.time = i * gap * 0.5f + gap * 0.5f;
                kf.value = 1f;
                curve.AddKey(kf);

                kf = new Keyframe();
                kf.time = i * gap * 0.5f + gap;
                kf.value = 0f;
                curve.AddKey(kf);

                m_labelTweens[i].animationCurve = curve;
            }

            for (int i = 0; i < len; ++i)
            {
                m_labelTweens[i].PlayForward();
            }
        }
    }
}

/*
 * Controls the tutorial overlay: arrows, hints, fingers, masks, intro, tips, border, subtitle and
 * a skip button. init hides every assigned piece, initialises intro, tips and border, and routes
 * clicks on the three masks to the public callback fields. The skip button carries a key; for the
 * CG key a three-second pause tween runs and, when it ends, removes itself and sends
 * CG_SKIP_RESTART. showFunctionMask places a highlight over a target and pulses it with position
 * and scale tweens.
 */
using UnityEngine;

namespace CyviDor
{
    public class GuideView : MonoBehaviour
    {
        /// <summary>
        /// Keys that tag the skip button in showSkip and hideSkip; only SKIP_KEY_CG starts the
        /// timed restart.
        /// </summary>
        public const string SKIP_KEY_INTRO = "skip_intro";
        public const string SKIP_KEY_CG = "skip_cg";
        public const string SKIP_KEY_FUNC = "skip_func";
        public const string SKIP_KEY_TALK = "skip_talk";

        public GuideArrow arrow;
        public GuideHint hint;

        public UISpriteWrapper clickMask;
        public UISpriteWrapper functionMask;
        public UISpriteWrapper skipMask;
        public GuideIntro intro;
        public GuideTips tips;

        public GuideCommon finger;
        public GuideCommon fingerLeft;
        public GuideCommon fingerSlider2Left;
        public GuideCommon fingerSlider2Right;
        public GuideCommon fingerSlider2Bottom;
        public GuideBossIntro bossIntro;
        public GuideAim guideAim;

        public UIButtonWrapper skipButton;

        public UIBlocks black;
        public UILabelWrapper subtitle;

        public GuideBorder border;

        public UISpriteWrapper headLeft;
        public UISpriteWrapper headRight;

        /// <summary>
        /// Optional handlers run by the mask click handlers; a null handler makes that click do
        /// nothing.
        /// </summary>
        public EventDelegate.Callback maskClickCallback;
        public EventDelegate.Callback functionClickCallback;
        public EventDelegate.Callback skipMaskClickCallback;

        private TweenPosition m_functionTp;
        private TweenScale m_functionTs;

        /// <summary>
        /// Pause tween driving the CG skip timeout; null whenever no timer is armed.
        /// </summary>
        private TweenPause m_skipTween;

        public void init()
        {
            // UIEventListener.Get attaches a listener if the object lacks one, and onClick is
            // assigned rather than added to, so calling init again does not stack handlers.
            if (null != clickMask)
            {
                UIEventListener maskListener = UIEventListener.Get(clickMask.gameObject);
                if (null != maskListener)
                {
                    maskListener.onClick = onMaskClick;
                }

                clickMask.hide();
            }

            if (null != functionMask)
            {
                UIEventListener onFuncitonClick = UIEventListener.Get(functionMask.gameObject);
                if (null != onFuncitonClick)
                {
                    onFuncitonClick.onClick = onFunctionClick;
                }

                functionMask.hide();
            }

            if (null != skipMask)
            {
                UIEventListener skipMaskListener = UIEventListener.Get(skipMask.gameObject);
                if (null != skipMaskListener)
                {
                    skipMaskListener.onClick = onSkipMaskClick;
                }

                skipMask.hide();
            }

            if (null != skipButton)
            {
                skipButton.hide();
            }

            if (null != arrow)
            {
                arrow.hide();
            }

            if (null != finger)
            {
                finger.hide();
            }

            if (null != fingerLeft)
            {
                fingerLeft.hide();
            }

            if (null != fingerSlider2Left)
            {
                fingerSlider2Left.hide();
            }

            if (null != fingerSlider2Right)
            {
                fingerSlider2Right.hide();
            }

            if (null != fingerSlider2Bottom)
            {
                fingerSlider2Bottom.hide();
            }

            if (null != bossIntro)
            {
                bossIntro.hide();
            }

            if (null != guideAim)
            {
                guideAim.hide();
            }

            if (null != hint)
            {
                hint.hide();
            }

            // Intro, tips and border get their own init before being hidden.
            if (null != intro)
            {
                intro.init();
                intro.hide();
            }

            if (null != tips)
            {
                tips.init();
                tips.hide();
            }

            if (null != subtitle)
            {
                subtitle.hide();
            }

            if (null != headLeft)
            {
                headLeft.hide();
            }

            if (null != headRight)
            {
                headRight.hide();
            }

            if (null != border)
            {
                border.init();
                border.hide();
            }
        }

        public void showSkipMask()
        {
            if (null != skipMask)
            {
                skipMask.show();
            }
        }

        public void hideSkipMask()
        {
            if (null != skipMask)
            {
                skipMask.hide();
            }
        }

        public void showSkip(IUIButtonWrapperEventListener listener, string key)
        {
            if (null == skipButton)
            {
                return;
            }
            // The stored key lets hideSkip with a key hide the button only while that same key is
            // showing.
            skipButton.buttonKey = key;
            skipButton.show();
            skipButton.addListener(listener);
            if (key.Equals(SKIP_KEY_CG))
            {
                if (null == m_skipTween)
                {
                    if (null == m_skipTween)
                    {
                        m_skipTween = skipButton.gameObject.GetComponent<TweenPause>();
                    }
                    if (null == m_skipTween)
                    {
                        m_skipTween = skipButton.gameObject.AddComponent<TweenPause>();
                    }
                    // The finish handler is hooked only when the tween is first obtained, so
                    // reusing it never registers onSkipTweenComplete twice.
                    EventDelegate.Add(m_skipTween.onFinished, onSkipTweenComplete);
                }
                else
                {
                    // A reused tween is stopped, then restarted from the beginning, so each call
                    // gives a fresh three seconds.
                    m_skipTween.enabled = false;
                }

                m_skipTween.duration = 3f;
                m_skipTween.ignoreTimeScale = true;
                m_skipTween.ResetToBeginning();
                m_skipTween.PlayForward();
            }
            else if (null != m_skipTween)
            {
                // Showing any other key stops a pending CG timer so it cannot send CG_SKIP_RESTART
                // under a different key.
                m_skipTween.enabled = false;
            }
        }

        public void hideSkip(IUIButtonWrapperEventListener listener, string key = null)
        {
            if (null == skipButton)
            {
                return;
            }
            // The timer is removed before the key check, so even a mismatched key, which leaves
            // the button showing, cancels a pending CG timeout. A null or empty key hides whatever
            // key is showing.
            destroySkipTween();
            if (!string.IsNullOrEmpty(key) && !skipButton.buttonKey.Equals(key))
            {
                return;
            }
            skipButton.buttonKey = string.Empty;
            skipButton.removeListener(listener);
            skipButton.hide();
        }

        protected void onSkipTweenComplete()
        {
            // Runs when the three-second pause ends; the tween is torn down first so the
            // notification goes out once per armed timer.
            destroySkipTween();
            ApplicationFacade.getInstance().SendNotification("CG_SKIP_RESTART");
        }

        protected void destroySkipTween()
        {
            if (null == m_skipTween)
            {
                return;
            }

            // Unhooking before destroying keeps the handler off a tween being removed, and
            // clearing the field lets the next showSkip fetch or add a fresh one.
            EventDelegate.Remove(m_skipTween.onFinished, onSkipTweenComplete);
            UIWrapperHelper.instance.destroy(m_skipTween, false, true);
            m_skipTween = null;
        }

        protected void onMaskClick(GameObject go)
        {
            if (null != maskClickCallback)
            {
                maskClickCallback();
            }
        }

        protected void onFunctionClick(GameObject go)
        {
            if (null != functionClickCallback)
            {
                functionClickCallback();
            }
        }

        protected void onSkipMaskClick(GameObject go)
        {
            if (null != skipMaskClickCallback)
            {
                skipMaskClickCallback();
            }
        }

        public bool showFunctionMask(Vector3 pos, Vector2 size, bool bResetBegin = true)
        {
            bool bShow = false;
            pos.z = 0;
            // True only when the mask was hidden before this call, letting the caller tell a first
            // show from moving an already visible highlight.
            bShow = !functionMask.visible;
            functionMask.show();
            // Size is truncated to whole units; z was zeroed above so the mask sits at local depth
            // 0.
            functionMask.width = (int)size.x;
            functionMask.height = (int)size.y;
            functionMask.transform.localPosition = pos;
            if (null == m_functionTp)
            {
                m_functionTp = functionMask.gameObject.GetComponent<TweenPosition>();
            }
            // Defaults are set only on a tween added here; one already on the object keeps its own
            // settings.
            if (null == m_functionTp)
            {
                m_functionTp = functionMask.gameObject.AddComponent<TweenPosition>();
                m_functionTp.duration = 0.5f;
                m_functionTp.style = UITweener.Style.PingPong;
                m_functionTp.ignoreTimeScale = true;
            }
            if (null == m_functionTs)
            {
                m_functionTs = functionMask.gameObject.GetComponent<TweenScale>();
            }
            if (null == m_functionTs)
            {
                m_functionTs = functionMask.gameObject.AddComponent<TweenScale>();
                m_functionTs.from = Vector3.one;
                m_functionTs.to = new Vector3(1.2f, 1.2f, 1.2f);
                m_functionTs.duration = 0.5f;
                m_functionTs.style = UITweener.Style.PingPong;
                m_functionTs.ignoreTimeScale = true;
            }

            m_functionTp.from = pos;
            // The swing goes left by a tenth of the width and up by a tenth of the height, half
            // the 20% growth of the scale tween. A 100x60 mask at (0,0) swings to (-10,6).
            m_functionTp.to = pos + new Vector3(-functionMask.width * 0.2f * 0.5f, functionMask.height * 0.2f * 0.5f, 0f);

            // Passing false updates the endpoints while a running pulse keeps its current phase.
            if (bResetBegin)
            {
                m_functionTp.ResetToBeginning();
                m_functionTp.PlayForward();
                m_functionTs.ResetToBeginning();
                m_functionTs.PlayForward();
            }

            return bShow;
        }
    }
}

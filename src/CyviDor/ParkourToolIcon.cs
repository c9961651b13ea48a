/*
 * Provides a tool button that reports press, release and click to owner-set callbacks and passes
 * itself, so one handler can serve many icons. initTween must run before tweenTo. It finds or adds
 * a position tween and an alpha tween on this game object, sets both to half a second ignoring
 * time scale, and leaves them disabled. tweenTo slides from the current local position to a target
 * and fades out or in, starting each tween only when something would change.
 */
using System;

using UnityEngine;


namespace CyviDor {
    public class ParkourToolIcon : UIImageButtonWrapper {
        public UISpriteWrapper m_icon;
        /// <summary>
        /// Stays -1 until the owner assigns it; the icon's own code never reads it.
        /// </summary>
        public int index = -1;

        UIStatic.UIDelegate<ParkourToolIcon> m_pressedCallback;
        UIStatic.UIDelegate<ParkourToolIcon> m_releasedCallback;
        UIStatic.UIDelegate<ParkourToolIcon> m_clickCallback;

        TweenPosition m_tweenPosition;
        TweenAlpha m_tweenAlpha;

        protected override void onDispose(bool destroy) {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_icon, false, destroy, true);
            m_icon = null;
            UIWrapperHelper.instance.dispose(m_tweenPosition, false, destroy, true);
            m_tweenPosition = null;
            UIWrapperHelper.instance.dispose(m_tweenAlpha, false, destroy, true);
            m_tweenAlpha = null;

            m_pressedCallback = null;
            m_releasedCallback = null;
            m_clickCallback = null;
        }

        public void initView() {
        }

        public void initTween() {
            // position tween
            if (m_tweenPosition == null) {
                // Looking up an existing tween first means repeated calls reuse it and do not add
                // a second one.
                m_tweenPosition = gameObject.GetComponent<TweenPosition>();
            }
            if (m_tweenPosition == null) {
                m_tweenPosition = gameObject.AddComponent<TweenPosition>();
            }
            m_tweenPosition.duration = 0.5f;
            m_tweenPosition.ignoreTimeScale = true;
            // Reset and disabled so that nothing animates until tweenTo starts it.
            m_tweenPosition.ResetToBeginning();
            m_tweenPosition.enabled = false;
            // alpha tween
            if (m_tweenAlpha == null) {
                m_tweenAlpha = gameObject.GetComponent<TweenAlpha>();
            }
            if (m_tweenAlpha == null) {
                m_tweenAlpha = gameObject.AddComponent<TweenAlpha>();
            }
            m_tweenAlpha.duration = 0.5f;
            m_tweenAlpha.ignoreTimeScale = true;
            m_tweenAlpha.ResetToBeginning();
            m_tweenAlpha.enabled = false;
        }
        public void tweenTo(Vector3 to, bool disappear) {
            // Disabling stops a running slide. If the target equals the current position, no new
            // tween starts and the icon stays where it stopped.
            m_tweenPosition.enabled = false;
            Vector3 from = transform.localPosition;
            if (!from.Equals(to)) {
                m_tweenPosition.from = from;
                m_tweenPosition.to = to;
                m_tweenPosition.ResetToBeginning();
                m_tweenPosition.PlayForward();
            }

            m_tweenAlpha.enabled = false;
            // Fade-out runs only above zero alpha and fade-in only below one, each from the
            // current alpha. For example, at 0.4 a fade-in runs from 0.4 to 1 over the full half
            // second.
            if (disappear) {
                if (localAlpha > 0) {
                    m_tweenAlpha.from = localAlpha;
                    m_tweenAlpha.to = 0;
                    m_tweenAlpha.ResetToBeginning();
                    m_tweenAlpha.PlayForward();
                }
            } else {
                if (localAlpha < 1) {
                    m_tweenAlpha.from = localAlpha;
                    m_tweenAlpha.to = 1;
                    m_tweenAlpha.ResetToBeginning();
                    m_tweenAlpha.PlayForward();
                }
            }
        }

        public void setPressedCallback(UIStatic.UIDelegate<ParkourToolIcon> callback) {
            m_pressedCallback = callback;
        }
        public void setReleasedCallback(UIStatic.UIDelegate<ParkourToolIcon> callback) {
            m_releasedCallback = callback;
        }
        public void setClickCallback(UIStatic.UIDelegate<ParkourToolIcon> callback) {
            m_clickCallback = callback;
        }

        /// <summary>
        /// Base handling runs first. Then a press goes to the pressed callback and a release to the
        /// released one; null callbacks are skipped.
        /// </summary>
        protected override void onButtonPress(bool pressed) {
            base.onButtonPress(pressed);
            if (pressed) {
                if (m_pressedCallback != null) {
                    m_pressedCallback(this);
                }
            } else {
                if (m_releasedCallback != null) {
                    m_releasedCallback(this);
                }
            }
        }
        protected override void onButtonClick(bool playAudio) {
            base.onButtonClick(playAudio);
            if (m_clickCallback != null) {
                m_clickCallback(this);
            }
        }
        // 用于模拟 onPress(false){onClick();}，以免误触出现滑块停在中间的问题
        public void notifyRelease() {
            // Invokes only the release callback, without the base press handling or a click.
            if (m_releasedCallback != null) {
                m_releasedCallback(this);
            }
        }
    }
}

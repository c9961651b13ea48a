/*
 * Animates a navigation sub-button in and out. playShow grows it from zero scale while spinning it
 * one full turn back to upright, and playHide shrinks and spins it away before hiding it. Both
 * find or add a TweenScale and a TweenRotation on the same game object once and then reuse them.
 * Only the scale tween's finish runs onTweenComplete, which stops both tweens, restores rest scale
 * and rotation, and hides the object when a hide was playing. m_showState (0 idle, 1 shown, 2
 * hiding) keeps a repeated call from restarting the same animation.
 */
namespace CyviDor
{
    using UnityEngine;

    public class NavigationAdvSubButton : UIImageButtonWrapper
    {
        /// <summary>
        /// Gate for playShow: when false, playShow hides the button at once without animating.
        /// </summary>
        public bool available;
        public bool guideOpen;
        public UIEffectHookWrapper showEffectHook;
        private TweenScale m_tweenerScale;
        private TweenRotation m_tweenerRotation;
        /// <summary>
        /// 1 is set by playShow and 2 by playHide. It is not cleared when a tween ends, so once a
        /// show finishes, another playShow does nothing until resetShowState or playHide changes
        /// the value.
        /// </summary>
        private int m_showState;
        public int systemId = -1;

        public NavigationAdvSubButton()
        {
        }

        /// <summary>
        /// Releases the effect hook through the shared helper and drops the tween references;
        /// nulling the fields does not remove the tween components from the game object.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.showEffectHook, false, destroy, true);
            this.showEffectHook = null;
            this.m_tweenerScale = null;
            this.m_tweenerRotation = null;
        }

        protected override void onInit()
        {
            // Cleared before base.onInit runs, so the flag is already false while the base
            // initialises; this button drives its own scale through its tweens.
            this.m_enableDefaultScale = false;
            base.onInit();
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Runs after the base wrapper's setup and defaults the type to System only when it was
            // left as None.
            if (this.buttonType == UIButtonWrapperDefine.ButtonType.None)
            {
                this.buttonType = UIButtonWrapperDefine.ButtonType.System;
            }
        }

        /// <summary>
        /// Called when the scale tween finishes; the rotation has the same duration, so it is done
        /// too. Scale and angles are forced back to rest even for a hide, so the object is hidden
        /// at full size and the next show starts clean.
        /// </summary>
        protected void onTweenComplete()
        {
            if (this.m_tweenerScale != null)
            {
                this.m_tweenerScale.enabled = false;
            }
            if (this.m_tweenerRotation != null)
            {
                this.m_tweenerRotation.enabled = false;
            }
            this.gameObject.transform.localScale = Vector3.one;
            this.gameObject.transform.localEulerAngles = Vector3.zero;
            if (this.m_showState != 1)
            {
                if (this.m_showState == 2)
                {
                    this.hide();
                }
            }
        }

        /// <summary>
        /// Returns early if the button is already hidden or a hide is playing. Shrinks 1 to 0 and
        /// turns 0 to 360 degrees about z in 0.1 s with EaseOut, twice as fast as the show. The
        /// actual hide happens later, in onTweenComplete.
        /// </summary>
        public void playHide()
        {
            if (!this.visible)
            {
                return;
            }
            if (this.m_showState == 2)
            {
                return;
            }
            this.m_showState = 2;
            base.transform.localScale = Vector3.one;
            // The finish listener is added only when the field is first filled, so repeated plays
            // do not stack callbacks on the scale tween.
            if (this.m_tweenerScale == null)
            {
                this.m_tweenerScale = this.gameObject.GetComponent<TweenScale>();
                if (this.m_tweenerScale == null)
                {
                    this.m_tweenerScale = this.gameObject.AddComponent<TweenScale>();
                }
                // ignoreTimeScale keeps the animation running when game time is scaled or paused.
                this.m_tweenerScale.ignoreTimeScale = true;
                EventDelegate.Add(this.m_tweenerScale.onFinished, new EventDelegate.Callback(this.onTweenComplete));
            }
            this.m_tweenerScale.from = Vector3.one;
            this.m_tweenerScale.to = Vector3.zero;
            this.m_tweenerScale.duration = 0.1f;
            this.m_tweenerScale.method = UITweener.Method.EaseOut;
            this.m_tweenerScale.ResetToBeginning();
            this.m_tweenerScale.PlayForward();
            if (this.m_tweenerRotation == null)
            {
                this.m_tweenerRotation = this.gameObject.GetComponent<TweenRotation>();
                if (this.m_tweenerRotation == null)
                {
                    this.m_tweenerRotation = this.gameObject.AddComponent<TweenRotation>();
                }
                this.m_tweenerRotation.ignoreTimeScale = true;
            }
            this.m_tweenerRotation.from = Vector3.zero;
            this.m_tweenerRotation.to = new Vector3(0f, 0f, 360f);
            this.m_tweenerRotation.duration = 0.1f;
            this.m_tweenerRotation.method = UITweener.Method.EaseOut;
            this.m_tweenerRotation.ResetToBeginning();
            this.m_tweenerRotation.PlayForward();
        }

        /// <summary>
        /// An unavailable button is hidden straight away with its state reset to 0, whatever was
        /// playing. Otherwise the scale is set to zero before show(), so the button never appears
        /// at full size. It then grows 0 to 1 and unwinds 360 to 0 degrees in 0.2 s with EaseIn.
        /// </summary>
        public void playShow()
        {
            if (!this.available)
            {
                this.m_showState = 0;
                this.hide();
                return;
            }
            if (this.m_showState == 1)
            {
                return;
            }
            this.m_showState = 1;
            base.transform.localScale = Vector3.zero;
            this.show();
            if (this.m_tweenerScale == null)
            {
                this.m_tweenerScale = this.gameObject.GetComponent<TweenScale>();
                if (this.m_tweenerScale == null)
                {
                    this.m_tweenerScale = this.gameObject.AddComponent<TweenScale>();
                }
                this.m_tweenerScale.ignoreTimeScale = true;
                EventDelegate.Add(this.m_tweenerScale.onFinished, new EventDelegate.Callback(this.onTweenComplete));
            }
            this.m_tweenerScale.from = Vector3.zero;
            this.m_tweenerScale.to = Vector3.one;
            this.m_tweenerScale.duration = 0.2f;
            this.m_tweenerScale.method = UITweener.Method.EaseIn;
            this.m_tweenerScale.ResetToBeginning();
            this.m_tweenerScale.PlayForward();
            if (this.m_tweenerRotation == null)
            {
                this.m_tweenerRotation = this.gameObject.GetComponent<TweenRotation>();
                if (this.m_tweenerRotation == null)
                {
                    this.m_tweenerRotation = this.gameObject.AddComponent<TweenRotation>();
                }
                this.m_tweenerRotation.ignoreTimeScale = true;
            }
            this.m_tweenerRotation.from = new Vector3(0f, 0f, 360f);
            this.m_tweenerRotation.to = Vector3.zero;
            this.m_tweenerRotation.duration = 0.2f;
            this.m_tweenerRotation.method = UITweener.Method.EaseIn;
            this.m_tweenerRotation.ResetToBeginning();
            this.m_tweenerRotation.PlayForward();
        }

        /// <summary>
        /// Plays the optional effect hook if one is assigned; this runs apart from the scale and
        /// rotation animation.
        /// </summary>
        public void playShowEffect()
        {
            if (this.showEffectHook != null)
            {
                this.showEffectHook.play(string.Empty, null, false, 0f);
            }
        }

        /// <summary>
        /// Clears the recorded state so the next playShow animates again even if the last call was
        /// also a show.
        /// </summary>
        public void resetShowState()
        {
            this.m_showState = 0;
        }
    }
}

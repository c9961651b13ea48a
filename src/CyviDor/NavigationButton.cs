/*
 * Drives two kinds of animation on a navigation button. Pressing it runs a bubble effect on a
 * child sprite: a press grows the sprite to 1.2 times its base, and a release plays a five-step
 * squash back to the base scale. m_bubbleState and m_bubbleStep chain these steps through the
 * finish callback of one reused TweenScale. A static field remembers the button whose press bubble
 * started most recently, so clearCurrentNavigation can reset it from anywhere. Separately,
 * tweenShow and tweenHide move and scale the whole button between a given point and a cached
 * position, staggered by an index. In both, an alpha tween serves as the timer whose finish either
 * hides the button or notifies the guide.
 */
namespace CyviDor
{
    using System;
    using UnityEngine;

    public class NavigationButton : UIImageButtonWrapper
    {
        /// <summary>
        /// tweenShow and tweenHide take the stagger as index times the difference between these two
        /// constants, 0.1 s per index step; each move and scale then lasts this duration.
        /// </summary>
        public const float DEFAULT_SHOW_HIDE_DURATION = 0.2f;
        public const float DEFAULT_SHOW_HIDE_GAP = 0.1f;
        public TweenScale bubbleTweener;
        public UISpriteWrapper bubbleSprite;
        public bool guideOpen;
        public UIEffectHookWrapper showEffectHook;
        /// <summary>
        /// Press target multiplier. It is scaled by m_bubbleBaseScale.x alone, so a base of (2,2,1)
        /// gives a target of (2.4,2.4,2).
        /// </summary>
        private Vector3 m_bubbleStartScale;
        /// <summary>
        /// Sprite scale captured in onInitWrapper; the release sequence and resetBubbleState return
        /// the sprite to it.
        /// </summary>
        private Vector3 m_bubbleBaseScale;
        private float m_bubbleStartDuration;
        /// <summary>
        /// Each of the five release steps lasts a quarter of this value, 0.1 s, so the whole
        /// release takes 0.5 s.
        /// </summary>
        private float m_bubbleEndDuration;
        /// <summary>
        /// Holds the sprite scale read at the start of each release step before changeScale offsets
        /// it to form the step's target.
        /// </summary>
        private Vector3 m_bubbleStartScaleCache;
        private BubbleState m_bubbleState;
        private int m_bubbleStep;
        private TweenAlpha m_alphaTween;
        private TweenPosition m_moveTween;
        private TweenScale m_scaleTween;
        /// <summary>
        /// Rest position that tweenShow moves to; it stays Vector3.zero until one of the
        /// doCachePosition overloads sets it.
        /// </summary>
        private Vector3 m_cachedPosition;
        public bool needBubble;
        public int systemId;
        public bool canShrink;
        /// <summary>
        /// The one button whose press bubble started most recently; the bubbles of other buttons
        /// are not tracked.
        /// </summary>
        private static NavigationButton m_currentNavigation;

        static NavigationButton()
        {
            NavigationButton.m_currentNavigation = null;
        }

        public NavigationButton()
        {
            this.m_bubbleStartScale = new Vector3(1.2f, 1.2f, 1f);
            this.m_bubbleBaseScale = Vector3.one;
            this.m_bubbleStartDuration = 0.5f;
            this.m_bubbleEndDuration = 0.4f;
            this.m_bubbleStartScaleCache = Vector3.zero;
            this.m_cachedPosition = Vector3.zero;
            this.needBubble = true;
            this.systemId = -1;
            this.canShrink = true;
        }

        /// <summary>
        /// Snaps the tracked button's bubble back to rest and forgets the button; does nothing when
        /// no button is tracked.
        /// </summary>
        public static void clearCurrentNavigation()
        {
            if (NavigationButton.m_currentNavigation != null)
            {
                NavigationButton.m_currentNavigation.resetBubbleState();
                NavigationButton.m_currentNavigation = null;
            }
        }

        /// <summary>
        /// Records the current local position as the target for later tweenShow calls, so call it
        /// while the button sits at rest, before any hide moves it.
        /// </summary>
        public void doCachePosition()
        {
            this.m_cachedPosition = base.transform.localPosition;
        }

        public void doCachePosition(Vector3 value)
        {
            this.m_cachedPosition = value;
        }

        public Vector3 getCachedPosition()
        {
            return this.m_cachedPosition;
        }

        /// <summary>
        /// Finds or adds each tween once and keeps it. ignoreTimeScale is set only on components
        /// this method adds; a component already on the object keeps its own setting.
        /// </summary>
        protected void initTween()
        {
            if (this.m_alphaTween == null)
            {
                this.m_alphaTween = this.gameObject.GetComponent<TweenAlpha>();
                if (this.m_alphaTween == null)
                {
                    this.m_alphaTween = this.gameObject.AddComponent<TweenAlpha>();
                    this.m_alphaTween.ignoreTimeScale = true;
                }
            }
            if (this.m_moveTween == null)
            {
                this.m_moveTween = this.gameObject.GetComponent<TweenPosition>();
                if (this.m_moveTween == null)
                {
                    this.m_moveTween = this.gameObject.AddComponent<TweenPosition>();
                    this.m_moveTween.ignoreTimeScale = true;
                }
            }
            if (this.m_scaleTween == null)
            {
                this.m_scaleTween = this.gameObject.GetComponent<TweenScale>();
                if (this.m_scaleTween == null)
                {
                    this.m_scaleTween = this.gameObject.AddComponent<TweenScale>();
                    this.m_scaleTween.ignoreTimeScale = true;
                }
            }
        }

        protected override void onButtonClick(bool playAudio)
        {
            // A click halts whichever bubble sequence is running and leaves the sprite at its
            // current scale; the static tracked button is not cleared here.
            base.onButtonClick(playAudio);
            if (this.needBubble)
            {
                this.stopBubbleStart();
                this.stopBubbleEnd();
            }
        }

        protected override void onButtonPress(bool pressed)
        {
            // Press starts the grow and release starts the squash; with needBubble false, presses
            // reach only the base handler.
            base.onButtonPress(pressed);
            if (this.needBubble)
            {
                if (pressed)
                {
                    this.playBubbleStart();
                }
                else
                {
                    this.playBubbleEnd();
                }
            }
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // Clears the static slot if it points at this button, so clearCurrentNavigation never
            // touches a disposed button.
            NavigationButton.removeCurrentNavigation(this);
            UIWrapperHelper.instance.dispose(this.showEffectHook, false, destroy, true);
            this.showEffectHook = null;
            UIWrapperHelper.instance.dispose(this.bubbleSprite, false, destroy, true);
            this.bubbleSprite = null;
            this.bubbleTweener = null;
            this.m_alphaTween = null;
            this.m_moveTween = null;
            this.m_scaleTween = null;
        }

        protected override void onInit()
        {
            // Cleared before base.onInit runs, so the base initialisation already sees default
            // scaling turned off.
            this.m_enableDefaultScale = false;
            base.onInit();
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            if (this.needBubble)
            {
                // With needBubble set, bubbleSprite must already be assigned, because its
                // transform is read here.
                this.m_bubbleBaseScale = this.bubbleSprite.transform.localScale;
                if (this.bubbleTweener == null)
                {
                    this.bubbleTweener = this.bubbleSprite.gameObject.GetComponent<TweenScale>();
                    if (this.bubbleTweener == null)
                    {
                        this.bubbleTweener = this.bubbleSprite.gameObject.AddComponent<TweenScale>();
                    }
                }
                // The listener is added on each call, outside the lazy lookup; it advances the
                // bubble sequence whenever a bubble tween finishes.
                EventDelegate.Add(this.bubbleTweener.onFinished, new EventDelegate.Callback(this.onTweenerComplete));
                this.bubbleTweener.ignoreTimeScale = true;
                // Kept disabled so the tween does not play on its own until a press or release
                // configures it.
                this.bubbleTweener.enabled = false;
            }
            if (this.buttonType == UIButtonWrapperDefine.ButtonType.None)
            {
                this.buttonType = UIButtonWrapperDefine.ButtonType.System;
            }
        }

        /// <summary>
        /// Advances the bubble sequence one step per call. playBubbleStart and playBubbleEnd call
        /// it directly to start step 0, and each finished bubble tween calls it again. In the grow,
        /// step 0 tweens to the enlarged scale over 0.5 s. Step 1 then snaps exactly to that scale
        /// and goes idle, so the sprite stays enlarged while the button is held.
        /// </summary>
        protected void onTweenerComplete()
        {
            if (!this.needBubble)
            {
                return;
            }
            if (this.m_bubbleState == BubbleState.Start)
            {
                if (this.m_bubbleStep == 0)
                {
                    this.m_bubbleStep = 1;
                    this.bubbleTweener.from = this.bubbleSprite.transform.localScale;
                    this.bubbleTweener.to = this.m_bubbleBaseScale.x * this.m_bubbleStartScale;
                    this.bubbleTweener.duration = this.m_bubbleStartDuration;
                    this.bubbleTweener.method = UITweener.Method.EaseOut;
                    this.bubbleTweener.ResetToBeginning();
                    this.bubbleTweener.PlayForward();
                }
                else if (this.m_bubbleStep == 1)
                {
                    this.m_bubbleStep = 0;
                    this.bubbleSprite.transform.localScale = this.m_bubbleBaseScale.x * this.m_bubbleStartScale;
                    this.m_bubbleState = BubbleState.None;
                }
            }
            else if (this.m_bubbleState == BubbleState.End)
            {
                // Release trace with base (1,1,1) and a held scale of 1.2: step 0 returns to 1 in
                // 0.1 s; y then goes to 1.2, back to 1.0 and to 1.1; step 4 returns to base, and
                // step 5 ends. Each step starts from the scale actually reached.
                if (this.m_bubbleStep == 0)
                {
                    this.m_bubbleStep = 1;
                    this.m_bubbleStartScaleCache = this.bubbleSprite.transform.localScale;
                    this.bubbleTweener.from = this.m_bubbleStartScaleCache;
                    this.bubbleTweener.to = this.m_bubbleBaseScale;
                    this.bubbleTweener.duration = this.m_bubbleEndDuration * 0.25f;
                    this.bubbleTweener.method = UITweener.Method.EaseOut;
                    this.bubbleTweener.ResetToBeginning();
                    this.bubbleTweener.PlayForward();
                }
                else if (this.m_bubbleStep == 1)
                {
                    this.m_bubbleStep = 2;
                    this.m_bubbleStartScaleCache = this.bubbleSprite.transform.localScale;
                    this.bubbleTweener.from = this.m_bubbleStartScaleCache;
                    this.changeScale(ref this.m_bubbleStartScaleCache, 0.2f);
                    this.bubbleTweener.to = this.m_bubbleStartScaleCache;
                    this.bubbleTweener.duration = this.m_bubbleEndDuration * 0.25f;
                    this.bubbleTweener.method = UITweener.Method.EaseOut;
                    this.bubbleTweener.ResetToBeginning();
                    this.bubbleTweener.PlayForward();
                }
                else if (this.m_bubbleStep == 2)
                {
                    this.m_bubbleStep = 3;
                    this.m_bubbleStartScaleCache = this.bubbleSprite.transform.localScale;
                    this.bubbleTweener.from = this.m_bubbleStartScaleCache;
                    this.changeScale(ref this.m_bubbleStartScaleCache, -0.2f);
                    this.bubbleTweener.to = this.m_bubbleStartScaleCache;
                    this.bubbleTweener.duration = this.m_bubbleEndDuration * 0.25f;
                    this.bubbleTweener.method = UITweener.Method.EaseOut;
                    this.bubbleTweener.ResetToBeginning();
                    this.bubbleTweener.PlayForward();
                }
                else if (this.m_bubbleStep == 3)
                {
                    this.m_bubbleStep = 4;
                    this.m_bubbleStartScaleCache = this.bubbleSprite.transform.localScale;
                    this.bubbleTweener.from = this.m_bubbleStartScaleCache;
                    this.changeScale(ref this.m_bubbleStartScaleCache, 0.1f);
                    this.bubbleTweener.to = this.m_bubbleStartScaleCache;
                    this.bubbleTweener.duration = this.m_bubbleEndDuration * 0.25f;
                    this.bubbleTweener.method = UITweener.Method.EaseOut;
                    this.bubbleTweener.ResetToBeginning();
                    this.bubbleTweener.PlayForward();
                }
                else if (this.m_bubbleStep == 4)
                {
                    this.m_bubbleStep = 5;
                    this.m_bubbleStartScaleCache = this.bubbleSprite.transform.localScale;
                    this.bubbleTweener.from = this.m_bubbleStartScaleCache;
                    this.bubbleTweener.to = this.m_bubbleBaseScale;
                    this.bubbleTweener.duration = this.m_bubbleEndDuration * 0.25f;
                    this.bubbleTweener.method = UITweener.Method.EaseOut;
                    this.bubbleTweener.ResetToBeginning();
                    this.bubbleTweener.PlayForward();
                }
                else
                {
                    // After the last tween the sequence goes idle, and this button stops being the
                    // tracked one.
                    this.m_bubbleStep = 0;
                    this.m_bubbleState = BubbleState.None;
                    NavigationButton.removeCurrentNavigation(this);
                }
            }
        }

        /// <summary>
        /// Alters only y, which gives the vertical squash; x and z keep their values.
        /// </summary>
        protected void changeScale(ref Vector3 scale, float value)
        {
            scale.y += value;
        }

        /// <summary>
        /// Ignored while a release is already playing. Cancels an unfinished grow, so an early
        /// release starts the squash from the partly enlarged scale.
        /// </summary>
        protected void playBubbleEnd()
        {
            if (!this.needBubble)
            {
                return;
            }
            if (this.m_bubbleState == BubbleState.End)
            {
                return;
            }
            this.stopBubbleStart();
            this.m_bubbleStep = 0;
            this.m_bubbleState = BubbleState.End;
            this.onTweenerComplete();
        }

        /// <summary>
        /// Ignored while a grow is already playing. Cancels a running release and marks this button
        /// as the tracked one before step 0 starts.
        /// </summary>
        protected void playBubbleStart()
        {
            if (!this.needBubble)
            {
                return;
            }
            if (this.m_bubbleState == BubbleState.Start)
            {
                return;
            }
            this.stopBubbleEnd();
            this.m_bubbleStep = 0;
            this.m_bubbleState = BubbleState.Start;
            NavigationButton.setCurrentNavigation(this);
            this.onTweenerComplete();
        }

        public void playShowEffect()
        {
            if (this.showEffectHook != null)
            {
                this.showEffectHook.play(string.Empty, null, false, 0f);
            }
        }

        /// <summary>
        /// Snaps the sprite back to its base scale and goes idle, so the next press or release
        /// starts again at step 0.
        /// </summary>
        public void resetBubbleState()
        {
            if (!this.needBubble)
            {
                return;
            }
            this.m_bubbleState = BubbleState.None;
            this.m_bubbleStep = 0;
            this.bubbleSprite.transform.localScale = this.m_bubbleBaseScale;
        }

        /// <summary>
        /// Clears the static slot only when it holds this exact button, so one button finishing or
        /// being disposed never forgets another.
        /// </summary>
        public static void removeCurrentNavigation(NavigationButton button)
        {
            if (NavigationButton.m_currentNavigation == button)
            {
                NavigationButton.m_currentNavigation = null;
            }
        }

        public static void setCurrentNavigation(NavigationButton button)
        {
            NavigationButton.m_currentNavigation = button;
        }

        /// <summary>
        /// Does nothing unless a release is playing. Disabling the tweener stops further finish
        /// callbacks, and the sprite keeps whatever scale it had reached.
        /// </summary>
        protected void stopBubbleEnd()
        {
            if (!this.needBubble)
            {
                return;
            }
            if (this.m_bubbleState != BubbleState.End)
            {
                return;
            }
            this.bubbleTweener.enabled = false;
            this.m_bubbleStep = 0;
            this.m_bubbleState = BubbleState.None;
        }

        /// <summary>
        /// Same as stopBubbleEnd but for the grow; the static tracked button is left as it is.
        /// </summary>
        protected void stopBubbleStart()
        {
            if (!this.needBubble)
            {
                return;
            }
            if (this.m_bubbleState != BubbleState.Start)
            {
                return;
            }
            this.bubbleTweener.enabled = false;
            this.m_bubbleStep = 0;
            this.m_bubbleState = BubbleState.None;
        }

        /// <summary>
        /// Freezes show and hide motion where it stands and removes both completion handlers. An
        /// interrupted hide therefore never calls hide, and an interrupted show never notifies the
        /// guide.
        /// </summary>
        public void stopTweens()
        {
            if (this.m_alphaTween != null)
            {
                this.m_alphaTween.enabled = false;
                EventDelegate.Remove(this.m_alphaTween.onFinished, new EventDelegate.Callback(this.onTweenHideComplete));
                EventDelegate.Remove(this.m_alphaTween.onFinished, new EventDelegate.Callback(this.onTweenShowComplete));
            }
            if (this.m_moveTween != null)
            {
                this.m_moveTween.enabled = false;
            }
            if (this.m_scaleTween != null)
            {
                this.m_scaleTween.enabled = false;
            }
        }

        public void tweenHide(int index, Vector3 pos)
        {
            this.initTween();
            // Worked delay: index 3 gives 0.6 - 0.3 = 0.3 s. Move and scale wait that long and
            // then run 0.2 s. The alpha tween lasts delay plus 0.2 s, so it ends with them and
            // acts as the timer for onTweenHideComplete.
            float delay = (0.2f * ((float) index)) - (((float) index) * 0.1f);
            // Alpha runs from the current alpha up to 1, so a faded button returns to full alpha
            // while it shrinks.
            this.m_alphaTween.from = base.localAlpha;
            this.m_alphaTween.to = 1f;
            this.m_alphaTween.duration = delay + DEFAULT_SHOW_HIDE_DURATION;
            this.m_alphaTween.ResetToBeginning();
            this.m_alphaTween.PlayForward();
            this.m_moveTween.from = base.transform.localPosition;
            this.m_moveTween.to = pos;
            this.m_moveTween.duration = DEFAULT_SHOW_HIDE_DURATION;
            this.m_moveTween.delay = delay;
            this.m_scaleTween.from = base.transform.localScale;
            this.m_scaleTween.to = Vector3.zero;
            this.m_scaleTween.duration = DEFAULT_SHOW_HIDE_DURATION;
            this.m_scaleTween.delay = delay;
            // Swapping handlers ensures only the hide completion runs when the alpha tween
            // finishes, even if a show was still playing.
            EventDelegate.Remove(this.m_alphaTween.onFinished, new EventDelegate.Callback(this.onTweenShowComplete));
            EventDelegate.Add(this.m_alphaTween.onFinished, new EventDelegate.Callback(this.onTweenHideComplete));
            this.m_alphaTween.ResetToBeginning();
            this.m_alphaTween.PlayForward();
            this.m_moveTween.ResetToBeginning();
            this.m_moveTween.PlayForward();
            this.m_scaleTween.ResetToBeginning();
            this.m_scaleTween.PlayForward();
        }

        public void tweenShow(int index, Vector3 pos)
        {
            // Made visible first so the button can be seen growing; alpha stays at 1, and its
            // tween only times the finish.
            this.show();
            this.initTween();
            float delay = (0.2f * ((float) index)) - (((float) index) * 0.1f);
            this.m_alphaTween.from = 1f;
            this.m_alphaTween.to = 1f;
            this.m_alphaTween.duration = delay + DEFAULT_SHOW_HIDE_DURATION;
            this.m_alphaTween.ResetToBeginning();
            this.m_alphaTween.PlayForward();
            this.m_moveTween.from = pos;
            // Returns to the cached rest position and grows from zero to unit scale, not to any
            // scale the button had earlier.
            this.m_moveTween.to = this.m_cachedPosition;
            this.m_moveTween.duration = DEFAULT_SHOW_HIDE_DURATION;
            this.m_moveTween.delay = delay;
            this.m_scaleTween.from = Vector3.zero;
            this.m_scaleTween.to = Vector3.one;
            this.m_scaleTween.duration = DEFAULT_SHOW_HIDE_DURATION;
            this.m_scaleTween.delay = delay;
            EventDelegate.Remove(this.m_alphaTween.onFinished, new EventDelegate.Callback(this.onTweenHideComplete));
            EventDelegate.Add(this.m_alphaTween.onFinished, new EventDelegate.Callback(this.onTweenShowComplete));
            this.m_alphaTween.ResetToBeginning();
            this.m_alphaTween.PlayForward();
            this.m_moveTween.ResetToBeginning();
            this.m_moveTween.PlayForward();
            this.m_scaleTween.ResetToBeginning();
            this.m_scaleTween.PlayForward();
        }

        protected void onTweenHideComplete()
        {
            // Unregisters itself so a later finish of the alpha tween does not hide the button
            // again.
            EventDelegate.Remove(this.m_alphaTween.onFinished, new EventDelegate.Callback(this.onTweenHideComplete));
            this.hide();
        }

        protected void onTweenShowComplete()
        {
            EventDelegate.Remove(this.m_alphaTween.onFinished, new EventDelegate.Callback(this.onTweenShowComplete));
            // Only the button keyed "skill" tells the guide controller that its show has finished.
            if (base.buttonKey.Equals("skill"))
            {
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("OFFICIAL_SKILL_SHOW_COMPLETE");
            }
        }

        /// <summary>
        /// None is idle, Start is the press grow, End is the release squash.
        /// </summary>
        public enum BubbleState
        {
            None = 0,
            Start = 1,
            End = 2
        }
    }
}

/*
 * Drives a toggle-style navigation button that switches between a small normal bubble, animated by
 * scale, and a wide extended bubble, animated by width, each drawn as a bubble sprite over a back
 * sprite. Press, release, click and notify events from the base class pick one of two animation
 * chains according to isSelected. Child buttons registered through addChildButton feed their
 * presses into a vertical squeeze of the extended bubble. Multi-stage wobbles are sequenced by the
 * bubble tweeners' finish callbacks, which read the shared bubbleState and m_bubbleStep to choose
 * the next stage, while the back sprites' tweeners carry no callback and are simply restarted
 * alongside. onInitWrapper must run before any animation method, because it records the rest
 * scales and sizes every tween returns to and creates the tweeners.
 */
using System;
using UnityEngine;

namespace CyviDor {
    /// <summary>
    /// 导航高级按钮
    /// </summary>
    public class NavigationAdvButton : UIToggleImageButtonWrapper, IUIButtonWrapperEventListener {
        #region Enum Define
        /// <summary>
        /// 气泡状态
        /// </summary>
        public enum BubbleAdvState {
            /// <summary>
            /// 空闲
            /// </summary>
            None,
            /// <summary>
            /// 普通按下
            /// </summary>
            NormalPressed,
            /// <summary>
            /// 普通松开
            /// </summary>
            NormalReleased,
            /// <summary>
            /// 拓展
            /// </summary>
            Extend,            
            /// <summary>
            /// 缩小
            /// </summary>
            Shrink,
            /// <summary>
            /// 拓展按下
            /// </summary>
            ExtendPressed,
            /// <summary>
            /// 拓展松开
            /// </summary>
            ExtendReleased,
        }
        #endregion
        #region Fields Define
        /// <summary>
        /// 气泡Normal伸缩Tweener
        /// </summary>
        public TweenScale bubbleNormalScaleTweener;
        /// <summary>
        /// The bubble extend size tweener.
        /// </summary>
        public TweenSize bubbleExtendSizeTweener;
        /// <summary>
        /// 气泡扩展伸缩Tweener
        /// </summary>
        public TweenScale bubbleExtendScaleTweener;
        /// <summary>
        /// 背景Normal伸缩Tweener
        /// </summary>
        public TweenScale backNormalScaleTweener;
        /// <summary>
        /// 背景拓展Tweener
        /// </summary>
        public TweenSize backExtendSizeTweener;
        /// <summary>
        /// 背景扩展伸缩Tweener
        /// </summary>
        public TweenScale backExtendScaleTweener;
        /// <summary>
        /// The bubble normal sprite.
        /// </summary>
        public UISpriteWrapper bubbleNormalSprite;
        /// <summary>
        /// The bubble extend sprite.
        /// </summary>
        public UISpriteWrapper bubbleExtendSprite;
        /// <summary>
        /// The back normal sprite.
        /// </summary>
        public UISpriteWrapper backNormalSprite;
        /// <summary>
        /// The back extend sprite.
        /// </summary>
        public UISpriteWrapper backExtendSprite;
        /// <summary>
        /// The on extend progress.
        /// </summary>
        public UIStatic.UIDelegate<float> onExtendProgress;
        /// <summary>
        /// The on state chagne callback.
        /// </summary>
        public UIStatic.UIDelegate<BubbleAdvState> onStateChagneCallback;
        #endregion
        #region Private Members
        /// <summary>
        /// 气泡状态
        /// </summary>
        private BubbleAdvState m_bubbleState;
        /// <summary>
        /// 气泡伸缩阶段
        /// </summary>
        private int m_bubbleStep;        
        /// <summary>
        /// 拓展尺寸是否改变
        /// </summary>
        private bool m_extendSizeChanged;
        /// <summary>
        /// Normal气泡底色
        /// </summary>
        private Vector3 m_bubbleNormalBaseScale = Vector3.one;
        /// <summary>
        /// Normal气泡启动伸缩倍数
        /// </summary>
        private Vector3 m_bubbleNormalStartScale = new Vector3(1.2f, 1.2f, 1.0f);
        /// <summary>
        /// Normal气泡启动动画时间
        /// </summary>
        private float m_bubbleNormalStartDuration = 0.5f;
        /// <summary>
        /// 扩展气泡底色
        /// </summary>
        private Vector2 m_bubbleExtendBaseSize = Vector3.zero;
        /// <summary>
        /// The m_bubble extend target size.
        /// </summary>
        private Vector2 m_bubbleExtendTargetSize = Vector2.zero;
        /// <summary>
        /// Seconds of size tween per pixel of width: playBubbleExtend with a target width of 300
        /// runs 0.001 * 300 = 0.3 seconds, and the shrink uses the sprite's current width the same
        /// way, so longer bubbles take longer.
        /// </summary>
        private float m_bubbleExtendStartDurationSpeed = 0.001f;
        /// <summary>
        /// 扩展气泡底色
        /// </summary>
        private Vector3 m_bubbleExtendBaseScale = Vector3.one;
        /// <summary>
        /// Normal气泡启动动画时间
        /// </summary>
        private float m_bubbleExtendEndDuration = 0.4f;
        /// <summary>
        /// The m_bubble extend end duration speed.
        /// </summary>
        private float m_bubbleExtendEndDurationSpeed = 0.0005f;
        /// <summary>
        /// Normal气泡启动伸缩倍数
        /// </summary>
        private Vector3 m_bubbleExtendStartScale = new Vector3(1.2f, 1.2f, 1.0f);
        /// <summary>
        /// Normal气泡启动动画时间
        /// </summary>
        private float m_bubbleExtendStartDuration = 0.5f;
        /// <summary>
        /// 扩展气泡按下伸缩倍数 
        /// </summary>
        private Vector3 m_bubbleExtendPressedScale = new Vector3(1.0f, 1.2f, 1.0f);
        /// <summary>
        /// Normal背景底色
        /// </summary>
        private Vector3 m_backNormalBaseScale = Vector3.one;

        /// <summary>
        /// Width and height of the back extend sprite, captured in onInitWrapper; used only as the
        /// start of the back growth tween, whose end size is the bubble's target size.
        /// </summary>
        private Vector2 m_backExtendBaseSize = Vector2.zero;        
        /// <summary>
        /// 扩展背景底色
        /// </summary>
        private Vector3 m_backExtendBaseScale = Vector3.one;
        #endregion
        #region Override Methods
        /// <summary>
        /// Raises the dispose event.
        /// </summary>
        /// <param name='destroy'>
        /// Destroy.
        /// </param>
        protected override void onDispose(bool destroy) {
            // Super Cal
            base.onDispose(destroy);
            // Delete resource
            UIWrapperHelper.instance.dispose(bubbleNormalSprite, false, destroy, true);
            // Each sprite is passed to the helper for disposal and its field cleared; the tweener
            // fields below are only set to null here.
            bubbleNormalSprite = null;
            UIWrapperHelper.instance.dispose(bubbleExtendSprite, false, destroy, true);
            bubbleExtendSprite = null;
            UIWrapperHelper.instance.dispose(backNormalSprite, false, destroy, true);
            backNormalSprite = null;
            UIWrapperHelper.instance.dispose(backExtendSprite, false, destroy, true);
            backExtendSprite = null;
            bubbleNormalScaleTweener = null;
            bubbleExtendSizeTweener = null;
            bubbleExtendScaleTweener = null;
            backNormalScaleTweener = null;
            backExtendSizeTweener = null;
            backExtendScaleTweener = null;
            // Extend resource
            onExtendProgress = null;
            // With both delegates cleared, any later progress or state notification finds null and
            // is skipped.
            onStateChagneCallback = null;
        }

        /// <summary>
        /// Gets or sets the state of the bubble.
        /// </summary>
        /// <value>
        /// The state of the bubble.
        /// </value>
        protected BubbleAdvState bubbleState {
            get {
                return this.m_bubbleState;
            }

            set {
                // Assigning the current value does nothing and sends no notification, so listeners
                // only see real transitions; playBubbleNormalReleased sets NormalReleased and then
                // Extend, which produces two notifications.
                if (this.m_bubbleState == value) {
                    return;
                }
                this.m_bubbleState = value;
                if (this.onStateChagneCallback != null) {
                    this.onStateChagneCallback(this.m_bubbleState);
                }
            }
        }
        /// <summary>
        /// Raises the initialize event.
        /// </summary>
        protected override void onInit() {
            // 关闭默认缩放行为
            this.m_enableDefaultScale = false;
            // 基类处理
            base.onInit();
        }

        /// <summary>
        /// Raises the initialize wrapper event.
        /// </summary>
        protected override void onInitWrapper() {
            // Super calc
            base.onInitWrapper();
            // Base scale
            this.m_bubbleNormalBaseScale = this.bubbleNormalSprite.transform.localScale;
            // The scales and sizes the sprites have at this point are recorded as the rest values
            // every tween returns to; they are read before the extend sprites are hidden and
            // before any tweener exists to change them.
            this.m_bubbleExtendBaseScale = this.bubbleExtendSprite.transform.localScale;
            this.m_bubbleExtendBaseSize = new Vector2(this.bubbleExtendSprite.width, this.bubbleExtendSprite.height);
            this.m_backNormalBaseScale = this.backNormalSprite.transform.localScale;
            this.m_backExtendBaseScale = this.backExtendSprite.transform.localScale;
            this.m_backExtendBaseSize = new Vector2(this.backExtendSprite.width, this.backExtendSprite.height);
            // hide
            this.bubbleExtendSprite.hide();
            // After init only the normal form is visible; the expand paths show the extend
            // sprites.
            this.backExtendSprite.hide();
            // 创建Tweener
            if (this.bubbleNormalScaleTweener == null) {
                // A tweener already assigned is kept; otherwise one is found or added on the
                // sprite's object. Only the three bubble tweeners get finish callbacks, because
                // those callbacks drive the staged sequences; the back tweeners are restarted next
                // to them and need no callback of their own.
                this.createTweener(ref this.bubbleNormalScaleTweener, this.bubbleNormalSprite.gameObject, this.onNormalScaleTweenerComplete);
            }
            if (this.bubbleExtendSizeTweener == null) {
                this.createTweener(ref this.bubbleExtendSizeTweener, this.bubbleExtendSprite.gameObject, this.onExtendTweenerSizeComplete);
            }
            if (this.bubbleExtendScaleTweener == null) {
                this.createTweener(ref this.bubbleExtendScaleTweener, this.bubbleExtendSprite.gameObject, this.onExtendTweenerScaleComplete);
            }
            if (this.backNormalScaleTweener == null) {
                this.createTweener(ref this.backNormalScaleTweener, this.backNormalSprite.gameObject, null);
            }
            if (this.backExtendSizeTweener == null) {
                this.createTweener(ref this.backExtendSizeTweener, this.backExtendSprite.gameObject, null);
            }
            if (this.backExtendScaleTweener == null) {
                this.createTweener(ref this.backExtendScaleTweener, this.backExtendSprite.gameObject, null);
            }
            // A wrapper left with no button type is given the default type.
            if (this.buttonType == UIButtonWrapperDefine.ButtonType.None) {
                this.buttonType = UIButtonWrapperDefine.ButtonType.Default;
            }
        }

        /// <summary>
        /// Creates the tweener.
        /// </summary>
        /// <param name='tweener'>
        /// Tweener.
        /// </param>
        /// <param name='target'>
        /// Target.
        /// </param>
        /// <param name='callback'>
        /// Callback.
        /// </param>
        protected void createTweener(ref TweenScale tweener, GameObject target, EventDelegate.Callback callback) {
            // Reuses the passed tweener, then an existing component on the target, before adding a
            // new one, so a second call does not stack components. ignoreTimeScale lets the
            // animation run while the game's time scale is zero, and disabling the component keeps
            // it from playing until playTween starts it.
            if (tweener == null) {
                tweener = target.GetComponent<TweenScale>();
                if (tweener == null) {
                    tweener = target.AddComponent<TweenScale>();
                }
            }
            if (callback != null) {
                // The callback joins onFinished, so it runs at the end of every playTween run on
                // this tweener, not only the first.
                EventDelegate.Add(tweener.onFinished, callback);
            }
            tweener.ignoreTimeScale = true;
            tweener.enabled = false;
        }

        /// <summary>
        /// Creates the tweener.
        /// </summary>
        /// <param name='tweener'>
        /// Tweener.
        /// </param>
        /// <param name='target'>
        /// Target.
        /// </param>
        /// <param name='callback'>
        /// Callback.
        /// </param>
        protected void createTweener(ref TweenSize tweener, GameObject target, EventDelegate.Callback callback) {
            // Same as the TweenScale overload, for the width and height tweens of the extend
            // sprites.
            if (tweener == null) {
                tweener = target.GetComponent<TweenSize>();
                if (tweener == null) {
                    tweener = target.AddComponent<TweenSize>();
                }
            }
            if (callback != null) {
                EventDelegate.Add(tweener.onFinished, callback);
            }
            tweener.ignoreTimeScale = true;
            tweener.enabled = false;
        }

        /// <summary>
        /// Raises the button press event.
        /// </summary>
        /// <param name='pressed'>
        /// Pressed.
        /// </param>
        protected override void onButtonPress(bool pressed) {
            // 未选择时
            if (!isSelected) {
                // An unselected button plays the normal form: press swells it, release swaps to
                // the extended bubble and grows it. A selected button plays the extended form:
                // press stretches it vertically, release shrinks it back to the normal bubble. The
                // animation starts before the base class handles the press.
                if (pressed) {
                    this.playBubbleNormalPressed();
                } else {
                    this.playBubbleNormalReleased();
                }
            } else {
                if (pressed) {
                    this.playBubbleExtendPressed();
                } else {
                    this.playBubbleExtendReleased();
                }
            }
            // 父方法处理
            base.onButtonPress(pressed);
        }

        /// <summary>
        /// Raises the button click event.
        /// </summary>
        /// <param name='playAudio'>
        /// If set to <c>true</c> play audio.
        /// </param>
        protected override void onButtonClick(bool playAudio) {
            // 播放音效
            base.onButtonClick(playAudio);
            // 未选择时
            if (!isSelected) {
                // For the same isSelected value the branches are the reverse of onButtonPress:
                // unselected plays the extended press then the shrink, selected the normal press
                // then the expand. Calling the pressed method first changes the state, so the
                // release's same-state guard lets it through even while an earlier run is still
                // going, and the release then restarts the tweens.
                this.playBubbleExtendPressed();
                this.playBubbleExtendReleased(true);
            } else {
                this.playBubbleNormalPressed();
                this.playBubbleNormalReleased();
            }
        }

        /// <summary>
        /// Raises the notify click button event.
        /// </summary>
        protected override void onNotifyClickButton() {
            // Super Call
            base.onNotifyClickButton();
            // Same mapping as onButtonPress, each as an immediate press and release pair after the
            // base class has run.
            if (!isSelected) {
                this.playBubbleNormalPressed();
                this.playBubbleNormalReleased();
            } else {
                this.playBubbleExtendPressed();
                this.playBubbleExtendReleased();
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// 播动缩泡按下
        /// </summary>
        protected void playBubbleNormalPressed() {
            // 状态处理
            if (this.bubbleState == BubbleAdvState.NormalPressed) {
                // A repeat press while NormalPressed is already current is ignored, so the swell
                // is not restarted.
                return;
            }
            // 存储状态
            this.bubbleState = BubbleAdvState.NormalPressed;
            this.m_bubbleStep = 0;
            // 播动气泡伸缩
            this.playTween(this.bubbleNormalScaleTweener, this.bubbleNormalSprite.transform.localScale, this.m_bubbleNormalBaseScale.x * this.m_bubbleNormalStartScale, this.m_bubbleNormalStartDuration);
            // The target multiplies the whole start-scale vector by the base's x only: base
            // (1,1,1) gives (1.2,1.2,1.0) over 0.5 seconds, base (2,2,1) would give (2.4,2.4,2.0).
            // The back uses its own base x with the bubble's factor and duration. When the bubble
            // tween finishes, onNormalScaleTweenerComplete returns the state to None.
            this.playTween(this.backNormalScaleTweener, this.backNormalSprite.transform.localScale, this.m_backNormalBaseScale.x * this.m_bubbleNormalStartScale, this.m_bubbleNormalStartDuration);            
        }

        /// <summary>
        /// 播动缩泡释放
        /// </summary>
        protected void playBubbleNormalReleased() {
            // 状态处理
            if (this.bubbleState == BubbleAdvState.NormalReleased) {
                return;
            }
            // 存储状态
            this.bubbleState = BubbleAdvState.NormalReleased;
            // 隐藏气泡
            this.bubbleNormalSprite.hide();
            // Release swaps the normal sprites for the extend ones; a swell still in progress has
            // its finish callback find Extend, which it ignores.
            this.backNormalSprite.hide();
            // 显示扩展气泡
            this.bubbleExtendSprite.show();
            this.backExtendSprite.show();
            // 播放拓展气泡
            this.bubbleState = BubbleAdvState.Extend;
            // Setting Extend before the growth tells onExtendTweenerSizeComplete to return to None
            // when the width reaches its target.
            this.playBubbleExtend();
        }

        /// <summary>
        /// 播动伸缩泡完成
        /// </summary>
        protected void onNormalScaleTweenerComplete() {
            // 状态处理
            if (this.bubbleState == BubbleAdvState.NormalPressed) {
                // Finish callback of the normal bubble's scale tweener, also called directly once
                // by onExtendTweenerSizeComplete to start the shrink wobble. After a press it
                // returns to None; in Shrink it advances m_bubbleStep through five stages, each
                // starting a tween whose finish calls back here. Any other state does nothing.
                this.bubbleState = BubbleAdvState.None;
            } else if (this.bubbleState == BubbleAdvState.Shrink) {
                if (this.m_bubbleStep == 0) {
                    // Stage 1 returns both normal sprites to their base scales in 0.1 seconds.
                    this.m_bubbleStep = 1;
                    // 设置状态
                    this.playTween(this.bubbleNormalScaleTweener, this.bubbleNormalSprite.transform.localScale, this.m_bubbleNormalBaseScale, 0.1f);
                    this.playTween(this.backNormalScaleTweener, this.backNormalSprite.transform.localScale, this.m_backNormalBaseScale, 0.1f);                    
                } else if (this.m_bubbleStep == 1) {
                    // Stage 2 widens by 0.2 in x over 0.4 * 0.25 = 0.1 seconds; from base (1,1,1)
                    // it goes to (1.2,1,1). Both tweens start from the bubble's current scale, so
                    // the back follows the bubble's values rather than its own base.
                    this.m_bubbleStep = 2;
                    Vector3 vSize = this.bubbleNormalSprite.transform.localScale;
                    // 设置状态
                    this.playTween(this.bubbleNormalScaleTweener, vSize, vSize + new Vector3(0.2f, 0.0f, 0.0f), this.m_bubbleExtendEndDuration * 0.25f);
                    this.playTween(this.backNormalScaleTweener, vSize, vSize + new Vector3(0.2f, 0.0f, 0.0f), this.m_bubbleExtendEndDuration * 0.25f);
                } else if (this.m_bubbleStep == 2) {
                    // Stage 3 takes the 0.2 off again, (1.2,1,1) back to (1,1,1) in the example.
                    this.m_bubbleStep = 3;
                    Vector3 vSize = this.bubbleNormalSprite.transform.localScale;
                    // 设置状态
                    this.playTween(this.bubbleNormalScaleTweener, vSize, vSize + new Vector3(-0.2f, 0.0f, 0.0f), this.m_bubbleExtendEndDuration * 0.25f);
                    this.playTween(this.backNormalScaleTweener, vSize, vSize + new Vector3(-0.2f, 0.0f, 0.0f), this.m_bubbleExtendEndDuration * 0.25f);                    
                } else if (this.m_bubbleStep == 3) {
                    // Stage 4 jumps out by 0.1 in x and eases back, e.g. from (1.1,1,1) to
                    // (1,1,1), a smaller second bounce.
                    this.m_bubbleStep = 4;
                    Vector3 vSize = this.bubbleNormalSprite.transform.localScale;
                    // 设置状态
                    this.playTween(this.bubbleNormalScaleTweener, vSize + new Vector3(0.1f, 0.0f, 0.0f), vSize, this.m_bubbleExtendEndDuration * 0.25f);
                    this.playTween(this.backNormalScaleTweener, vSize + new Vector3(0.1f, 0.0f, 0.0f), vSize, this.m_bubbleExtendEndDuration * 0.25f);
                } else if (this.m_bubbleStep == 4) {
                    // Stage 5 settles both sprites on their recorded base scales; its finish
                    // reaches the else branch below.
                    this.m_bubbleStep = 5;
                    // 设置状态
                    this.playTween(this.bubbleNormalScaleTweener, this.bubbleNormalSprite.transform.localScale, this.m_bubbleNormalBaseScale, this.m_bubbleExtendEndDuration * 0.25f);
                    this.playTween(this.backNormalScaleTweener, this.backNormalSprite.transform.localScale, this.m_backNormalBaseScale, this.m_bubbleExtendEndDuration * 0.25f);
                    
                } else {
                    // After the fifth stage the state goes back to None and the step is reset for
                    // the next sequence.
                    this.bubbleState = BubbleAdvState.None;
                    this.m_bubbleStep = 0;
                }
            }
        }

        /// <summary>
        /// 播动气泡拓展伸缩
        /// </summary>
        protected void playBubbleExtend() {
            // 默认初始化
            if (this.m_bubbleExtendTargetSize.x == 0) {
                // A zero target means no non-zero width has been set through setExtendLength: the
                // width defaults to five times the base width, e.g. base 60 gives 300, and the
                // height keeps the base height.
                this.m_bubbleExtendTargetSize.x = this.m_bubbleExtendBaseSize.x * 5;
            }
            if (this.m_bubbleExtendTargetSize.y == 0) {
                this.m_bubbleExtendTargetSize.y = this.m_bubbleExtendBaseSize.y;
            }            
            // 播动气泡伸缩
            this.bubbleExtendSizeTweener.onProgress = this.onExtendTweenerProgress;            
            // Progress reporting is attached for this run and removed in
            // onExtendTweenerSizeComplete. Both tweens start from the recorded base sizes, not the
            // current ones, so a growth started again mid-way jumps back to the small size. The
            // back grows to the bubble's target size.
            this.playTween(this.bubbleExtendSizeTweener, this.m_bubbleExtendBaseSize, this.m_bubbleExtendTargetSize, this.m_bubbleExtendStartDurationSpeed * this.m_bubbleExtendTargetSize.x);
            this.playTween(this.backExtendSizeTweener, this.m_backExtendBaseSize, this.m_bubbleExtendTargetSize, this.m_bubbleExtendStartDurationSpeed * this.m_bubbleExtendTargetSize.x);            
        }

        /// <summary>
        /// On the size tweener progress.
        /// </summary>
        protected void onExtendTweenerProgress() {
            // Sends the bubble extend sprite's current width to onExtendProgress when a listener
            // is set; reached through the size tweener's onProgress while attached and once more
            // at completion.
            if (this.onExtendProgress != null) {
                this.onExtendProgress(this.bubbleExtendSprite.width);
            }            
        }

        /// <summary>
        /// On bubble extend tweener complete.
        /// </summary>
        protected void onExtendTweenerSizeComplete() {            
            // Finish callback of the bubble's size tweener, for both growth and shrink. Clearing
            // the changed flag marks the pending length as applied, the final width is reported
            // once so the listener sees the end value, and progress reporting is detached. A
            // finished growth returns to None; a finished shrink swaps back to the normal form.
            this.m_extendSizeChanged = false;
            // 执行一次
            this.onExtendTweenerProgress();
            this.bubbleExtendSizeTweener.onProgress = null;
            // 不需要缩小时
            if (this.bubbleState == BubbleAdvState.Extend) {
                this.bubbleState = BubbleAdvState.None;
            } else if (this.bubbleState == BubbleAdvState.Shrink) {
                // 重置气泡
                this.m_bubbleStep = 0;
                // 恢复默认气泡
                this.bubbleExtendSprite.hide();                
                // The extend sprite is restored to its recorded base scale and size so the next
                // growth starts from the same rest shape.
                this.bubbleExtendSprite.transform.localScale = this.m_bubbleExtendBaseScale;
                this.bubbleExtendSprite.width = (int)this.m_bubbleExtendBaseSize.x;
                this.bubbleExtendSprite.height = (int)this.m_bubbleExtendBaseSize.y;
                // 恢复背景
                this.backExtendSprite.hide();                
                // 设置状态
                this.bubbleNormalSprite.show();
                // The back extend sprite keeps whatever size the shrink tween left; only the
                // bubble is reset above.
                this.backNormalSprite.show();
                // 重置状态
                this.m_bubbleStep = 0;
                // In Shrink with step 0 this direct call starts the five-stage wobble of the
                // normal bubble, since no normal scale tween has finished to trigger it.
                this.onNormalScaleTweenerComplete();
            }
        }

        /// <summary>
        /// 播动伸缩泡完成
        /// </summary>
        protected void onExtendTweenerScaleComplete() {
            // 状态处理
            if (this.bubbleState == BubbleAdvState.ExtendPressed) {
                // Finish callback of the extended bubble's scale tweener, mirroring
                // onNormalScaleTweenerComplete on the y axis. After a press it returns to None; in
                // ExtendReleased it walks m_bubbleStep through the same five stages, the first
                // started directly by playBubbleExtendReleased(false). The 0.1 second scale reset
                // started by a shrink also ends here, in Shrink, and matches no branch.
                this.bubbleState = BubbleAdvState.None;
            } else if (this.bubbleState == BubbleAdvState.ExtendReleased) {
                if (this.m_bubbleStep == 0) {
                    // Stage 1 brings both extend sprites back from the pressed stretch to their
                    // base scales in 0.1 seconds.
                    this.m_bubbleStep = 1;
                    // 设置状态
                    this.playTween(this.bubbleExtendScaleTweener, this.bubbleExtendSprite.transform.localScale, this.m_bubbleExtendBaseScale, 0.1f);
                    this.playTween(this.backExtendScaleTweener, this.backExtendSprite.transform.localScale, this.m_backExtendBaseScale, 0.1f);
                } else if (this.m_bubbleStep == 1) {
                    // Stage 2 grows y by 0.2, e.g. (1,1,1) to (1,1.2,1), in 0.1 seconds; the back
                    // again starts from the bubble's scale.
                    this.m_bubbleStep = 2;
                    Vector3 vSize = this.bubbleExtendSprite.transform.localScale;
                    // 设置状态
                    this.playTween(this.bubbleExtendScaleTweener, vSize, vSize + new Vector3(0.0f, 0.2f, 0.0f), this.m_bubbleExtendEndDuration * 0.25f);
                    this.playTween(this.backExtendScaleTweener, vSize, vSize + new Vector3(0.0f, 0.2f, 0.0f), this.m_bubbleExtendEndDuration * 0.25f);
                } else if (this.m_bubbleStep == 2) {
                    // Stage 3 takes the 0.2 off y again.
                    this.m_bubbleStep = 3;
                    Vector3 vSize = this.bubbleExtendSprite.transform.localScale;
                    // 设置状态
                    this.playTween(this.bubbleExtendScaleTweener, vSize, vSize + new Vector3(0.0f, -0.2f, 0.0f), this.m_bubbleExtendEndDuration * 0.25f);
                    this.playTween(this.backExtendScaleTweener, vSize, vSize + new Vector3(0.0f, -0.2f, 0.0f), this.m_bubbleExtendEndDuration * 0.25f);
                } else if (this.m_bubbleStep == 3) {
                    // Stage 4 jumps up by 0.1 in y and eases back, a smaller bounce.
                    this.m_bubbleStep = 4;
                    Vector3 vSize = this.bubbleExtendSprite.transform.localScale;
                    // 设置状态
                    this.playTween(this.bubbleExtendScaleTweener, vSize + new Vector3(0.0f, 0.1f, 0.0f), vSize, this.m_bubbleExtendEndDuration * 0.25f);
                    this.playTween(this.backExtendScaleTweener, vSize + new Vector3(0.0f, 0.1f, 0.0f), vSize, this.m_bubbleExtendEndDuration * 0.25f);
                } else if (this.m_bubbleStep == 4) {
                    // Stage 5 settles both extend sprites on their recorded base scales.
                    this.m_bubbleStep = 5;
                    // 设置状态
                    this.playTween(this.bubbleExtendScaleTweener, this.bubbleExtendSprite.transform.localScale, this.m_bubbleExtendBaseScale, this.m_bubbleExtendEndDuration * 0.25f);
                    this.playTween(this.backExtendScaleTweener, this.backExtendSprite.transform.localScale, this.m_backExtendBaseScale, this.m_bubbleExtendEndDuration * 0.25f);
                } else {
                    // Sequence done: idle state, step ready for the next release.
                    this.bubbleState = BubbleAdvState.None;
                    this.m_bubbleStep = 0;
                }
            }
        }

        /// <summary>
        /// Plaies the bubble extend pressed.
        /// </summary>
        protected void playBubbleExtendPressed() {
            // 状态处理
            if (this.bubbleState == BubbleAdvState.ExtendPressed) {
                // A repeat press while ExtendPressed is current is ignored.
                return;
            }
            // 存储状态
            this.bubbleState = BubbleAdvState.ExtendPressed;
            // 播动气泡拓展伸缩
            this.playTween(this.bubbleExtendScaleTweener, this.bubbleExtendSprite.transform.localScale, this.m_bubbleExtendBaseScale.x * this.m_bubbleExtendPressedScale, this.m_bubbleExtendStartDuration);
            // Stretches only vertically: the pressed factor (1.0,1.2,1.0) times the base x turns
            // base (1,1,1) into (1,1.2,1) over 0.5 seconds. On finish the state returns to None
            // unless a release has already changed it.
            this.playTween(this.backExtendScaleTweener, this.backExtendSprite.transform.localScale, this.m_backExtendBaseScale.x * this.m_bubbleExtendPressedScale, this.m_bubbleExtendStartDuration);
        }

        /// <summary>
        /// Plaies the bubble extend released.
        /// </summary>
        protected void playBubbleExtendReleased(bool shrink = true) {
            // 缩小气泡
            if (shrink) {
                // 状态处理
                if (this.bubbleState == BubbleAdvState.Shrink) {
                    // With shrink true the extended bubble collapses back to the normal form; with
                    // false it only plays the vertical wobble and stays extended. Each path
                    // ignores a repeat of its own state.
                    return;
                }
                // 存储状态
                this.bubbleState = BubbleAdvState.Shrink;
                // 重置气泡
                this.m_bubbleStep = 0;
                // 设置Size动画进度事件
                this.bubbleExtendSizeTweener.onProgress = this.onExtendTweenerProgress;
                // 缩小气泡
                float dur = this.m_bubbleExtendStartDurationSpeed * this.bubbleExtendSprite.width;
                // Shrink duration uses the current width at 0.001 seconds per pixel, so a 300
                // pixel bubble takes 0.3 seconds, and progress is reattached so listeners see the
                // width fall. Both sprites shrink to the bubble's base size; the end of this tween
                // runs onExtendTweenerSizeComplete, which swaps in the normal sprites.
                this.playTween(this.bubbleExtendSizeTweener, new Vector2(this.bubbleExtendSprite.width, this.bubbleExtendSprite.height), this.m_bubbleExtendBaseSize, dur);
                this.playTween(this.backExtendSizeTweener, new Vector2(this.backExtendSprite.width, this.backExtendSprite.height), this.m_bubbleExtendBaseSize, dur);
                // 设置为原始尺寸
                this.playTween(this.bubbleExtendScaleTweener, this.bubbleExtendSprite.transform.localScale, this.m_bubbleExtendBaseScale, 0.1f);
                // Any pressed stretch is undone in 0.1 seconds while the width shrinks.
                this.playTween(this.backExtendScaleTweener, this.backExtendSprite.transform.localScale, this.m_backExtendBaseScale, 0.1f);
                return;
            }
            // 状态处理
            if (this.bubbleState == BubbleAdvState.ExtendReleased) {
                // A second non-shrink release while ExtendReleased is current is ignored;
                // otherwise the first wobble stage is started by calling the finish callback by
                // hand.
                return;
            }
            // 存储状态
            this.bubbleState = BubbleAdvState.ExtendReleased;
            // 重置气泡
            this.m_bubbleStep = 0;
            // 手动执行第一次
            this.onExtendTweenerScaleComplete();
        }

        /// <summary>
        /// 播动Tweener
        /// </summary>
        /// <param name='tweener'>
        /// Tweener.
        /// </param>
        /// <param name='from'>
        /// From.
        /// </param>
        /// <param name='to'>
        /// To.
        /// </param>
        /// <param name='duration'>
        /// Duration.
        /// </param>
        protected void playTween(TweenScale tweener, Vector3 from, Vector3 to, float duration, UITweener.Method method = UITweener.Method.EaseOut) {
            // 播动气泡伸缩
            tweener.from = from;
            // Overwrites endpoints, duration and easing, rewinds and plays from the start, so
            // calling it on a running tweener restarts it with the new values rather than
            // queueing; the onFinished callbacks fire when this new run ends.
            tweener.to = to;
            tweener.duration = duration;
            tweener.method = method;
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }

        /// <summary>
        /// 播动Tweener
        /// </summary>
        /// <param name='tweener'>
        /// Tweener.
        /// </param>
        /// <param name='from'>
        /// From.
        /// </param>
        /// <param name='to'>
        /// To.
        /// </param>
        /// <param name='duration'>
        /// Duration.
        /// </param>
        /// <param name='method'>
        /// Method.
        /// </param>
        protected void playTween(TweenSize tweener, Vector2 from, Vector2 to, float duration, UITweener.Method method = UITweener.Method.EaseOut) {
            // 播动气泡伸缩
            tweener.from = from;
            tweener.to = to;
            tweener.duration = duration;
            tweener.method = method;
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }

        /// <summary>
        /// 当被按下时
        /// </summary>
        protected void onPressed(bool pressed) {
            // Entry for presses of child buttons: press stretches the extended bubble vertically,
            // release plays the wobble without shrinking, so the bubble stays extended.
            if (pressed) {
                this.playBubbleExtendPressed();
            } else {
                this.playBubbleExtendReleased(false);
            }            
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Sets the length of the extend.
        /// </summary>
        /// <param name='value'>
        /// Value.
        /// </param>
        public void setExtendLength(float value) {
            // Only records the target width; nothing animates until extendIfNeed runs. The changed
            // flag is set only when the width differs, so repeating the same length triggers no
            // replay. Height always follows the base height, and a value of 0 leaves
            // playBubbleExtend to apply its five-times default.
            if (this.m_bubbleExtendTargetSize.x != value) {
                this.m_extendSizeChanged = true;
            }
            this.m_bubbleExtendTargetSize.x = value;
            this.m_bubbleExtendTargetSize.y = this.m_bubbleExtendBaseSize.y;
        }

        /// <summary>
        /// Raises the bubble extend event if need.
        /// </summary>
        public void extendIfNeed() {
            // 无需要扩展
            if (!this.m_extendSizeChanged) {
                // Plays the growth only after setExtendLength changed the width; the flag is
                // cleared first so repeated calls play once. Sprite visibility is left as it is.
                return;
            }
            this.m_extendSizeChanged = false;
            this.bubbleState = BubbleAdvState.Extend;
            this.playBubbleExtend();
        }

        /// <summary>
        /// Extends the forced.
        /// </summary>
        public void extendForced() {
            // Acts only when unselected and simulates a release through onButtonPress(false),
            // which plays the expand path and also passes the release to the base class.
            if (this.isSelected) {
                return;
            }
            this.onButtonPress(false);
        }

        /// <summary>
        /// Shrink the forced.
        /// </summary>
        public void shrinkForced() {
            // Acts only when selected; the simulated release plays the shrink path.
            if (!this.isSelected) {
                return;
            }
            this.onButtonPress(false);
        }

        /// <summary>
        /// Raises the bubble extend at once event.
        /// </summary>
        public void extendAtOnce() {
            // 拓展状态
            this.bubbleState = BubbleAdvState.Extend;
            // 关闭更新
            this.m_extendSizeChanged = false;
            // 关闭动画
            if (this.bubbleExtendSizeTweener != null) {
                // Jumps straight to the extended form without animation. The size tweener is
                // stopped and its progress detached so it neither overwrites the sizes set below
                // nor reports; no finish callback clears the state, which stays Extend.
                this.bubbleExtendSizeTweener.enabled = false;
                this.bubbleExtendSizeTweener.onProgress = null;
            }
            // 隐藏气泡
            this.bubbleNormalSprite.hide();
            this.backNormalSprite.hide();
            // 显示扩展气泡
            this.bubbleExtendSprite.show();
            this.backExtendSprite.show();
            // 默认初始化
            if (this.m_bubbleExtendTargetSize.x == 0) {
                // Same default as playBubbleExtend: a zero width means five times the base width.
                this.m_bubbleExtendTargetSize.x = this.m_bubbleExtendBaseSize.x * 5;
            }
            if (this.m_bubbleExtendTargetSize.y == 0) {
                this.m_bubbleExtendTargetSize.y = this.m_bubbleExtendBaseSize.y;
            }             
            // 初始化尺寸
            this.bubbleExtendSprite.width = (int)this.m_bubbleExtendTargetSize.x;
            // Both sprites take the bubble's target size, matching the end of the animated growth.
            this.bubbleExtendSprite.height = (int)this.m_bubbleExtendTargetSize.y;
            this.backExtendSprite.width = (int)this.m_bubbleExtendTargetSize.x;
            this.backExtendSprite.height = (int)this.m_bubbleExtendTargetSize.y;
        }

        /// <summary>
        /// On shrink at once event.
        /// </summary>
        public void shrinkAtOnce() {
            // 缩小完成
            this.bubbleState = BubbleAdvState.Shrink;
            // 关闭更新
            this.m_extendSizeChanged = false;
            // 关闭动画
            if (this.bubbleExtendSizeTweener != null) {
                // Mirror of extendAtOnce: the size tweener is stopped, the normal sprites shown,
                // and both extend sprites reset to the bubble's base size; the state is left at
                // Shrink.
                this.bubbleExtendSizeTweener.enabled = false;
                this.bubbleExtendSizeTweener.onProgress = null;
            }
            // 显示气泡
            this.bubbleNormalSprite.show();
            this.backNormalSprite.show();
            // 隐藏扩展气泡
            this.bubbleExtendSprite.hide();
            this.backExtendSprite.hide();
            // 初始化尺寸
            this.bubbleExtendSprite.width = (int)this.m_bubbleExtendBaseSize.x;
            this.bubbleExtendSprite.height = (int)this.m_bubbleExtendBaseSize.y;
            this.backExtendSprite.width = (int)this.m_bubbleExtendBaseSize.x;
            this.backExtendSprite.height = (int)this.m_bubbleExtendBaseSize.y;
        }

        /// <summary>
        /// Adds the child button.
        /// </summary>
        /// <param name='button'>
        /// Button.
        /// </param>
        public void addChildButton(NavigationAdvSubButton button) {
            // Null is ignored; otherwise this button listens to the child, whose presses then
            // arrive in onUIButtonWrapperPress.
            if (button == null) {
                return;
            }
            button.addListener(this);
        }
        #endregion
        #region Implement IUIButtonWrapperEventListener
        /// <summary>
        /// On the UI button wrapper click.
        /// </summary>
        /// <param name='wrapper'>
        /// Wrapper.
        /// </param>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
        }

        /// <summary>
        /// On the UI button wrapper double click.
        /// </summary>
        /// <param name='wrapper'>
        /// Wrapper.
        /// </param>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
        }

        /// <summary>
        /// On the UI button wrapper press.
        /// </summary>
        /// <param name='wrapper'>
        /// Wrapper.
        /// </param>
        /// <param name='pressed'>
        /// Pressed.
        /// </param>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
            // Only presses of child buttons are acted on; their clicks and double clicks do
            // nothing here, and every listened child triggers the same squeeze.
            this.onPressed(pressed);
        }        
        #endregion
    }
}

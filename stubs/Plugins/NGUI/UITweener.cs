// NGUI stand-in (UI plug-in replacement): UITweener, the base of the tweens; advances its factor in the frame loop (or, in sync mode, when the tween helper calls updateInTime) and fires onFinished.
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

/// <summary>
/// The factor moves by 1/duration per second once the start delay has passed. For Loop it wraps,
/// and for PingPong it reflects and reverses direction. For Once it is clamped and the end value
/// sampled, after which the tween disables itself and runs onFinished, the listeners and the
/// SendMessage callback, with current set for the duration.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    /// <summary>The tweener whose onFinished is being run.</summary>
    static public UITweener current;

    /// <summary>While set, tweens with canPause stand still.</summary>
    static public bool paused = false;

    [HideInInspector]
    public Method method = Method.Linear;
    [HideInInspector]
    public Style style = Style.Once;
    [HideInInspector]
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    [HideInInspector]
    public bool ignoreTimeScale = true;
    [HideInInspector]
    public float delay = 0f;
    [HideInInspector]
    public float duration = 1f;
    [HideInInspector]
    public bool steeperCurves = false;
    [HideInInspector]
    public int tweenGroup = 0;
    [HideInInspector]
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    [HideInInspector]
    public GameObject eventReceiver;
    [HideInInspector]
    public string callWhenFinished;
    /// <summary>Whether UITweener.paused stops this tween.</summary>
    [HideInInspector]
    public bool canPause = false;
    /// <summary>Set once the component is destroyed.</summary>
    [HideInInspector]
    public bool bDestroy = false;

    bool mStarted = false;
    float mStartTime = 0f;
    float mDuration = 0f;
    float mAmountPerDelta = 1000f;
    float mFactor = 0f;
    bool mSyncMode = false;
    List<EventDelegate> mTemp = null;
    List<IUITweenerEventListener> mListeners = new List<IUITweenerEventListener>();

    public float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs((duration > 0f) ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    public Direction direction
    {
        get { return amountPerDelta < 0f ? Direction.Reverse : Direction.Forward; }
    }

    protected virtual void Reset()
    {
        if (!mStarted)
        {
            SetStartToCurrentValue();
            SetEndToCurrentValue();
        }
    }

    protected virtual void Start()
    {
        Update();
    }

    /// <summary>Advances by the frame time, unless the tween helper drives it (sync mode).</summary>
    protected virtual void Update()
    {
        if (mSyncMode) return;
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
        updateInTime(delta, time);
    }

    /// <summary>Advances the tween by deltaTime, time being the clock the delay is measured on.</summary>
    public void updateInTime(float deltaTime, float time)
    {
        if (canPause && paused) return;

        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }

        if (time < mStartTime) return;

        mFactor += amountPerDelta * deltaTime;

        if (style == Style.Loop)
        {
            if (mFactor > 1f)
                mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if ((style == Style.Once) && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);

            if (duration == 0f || (mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f))
                enabled = false;

            if (current == null)
            {
                UITweener before = current;
                current = this;

                if (onFinished != null)
                {
                    mTemp = onFinished;
                    onFinished = new List<EventDelegate>();
                    EventDelegate.Execute(mTemp);

                    // Delegates that are not one-shot stay; those added while running are kept too.
                    for (int i = 0; i < mTemp.Count; ++i)
                    {
                        EventDelegate ed = mTemp[i];
                        if (ed != null && !ed.oneShot) EventDelegate.Add(onFinished, ed, ed.oneShot);
                    }
                    mTemp = null;
                }

                if (mListeners.Count > 0)
                {
                    IUITweenerEventListener[] listeners = mListeners.ToArray();
                    for (int i = 0; i < listeners.Length; ++i)
                        if (listeners[i] != null) listeners[i].onUITweenerFinished();
                }

                if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                    eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);

                current = before;
            }
        }
        else Sample(mFactor, false);
    }

    /// <summary>Sync mode: the tween helper advances this tween through updateInTime instead of the frame loop.</summary>
    public void turnOnSyncMode()
    {
        if (mSyncMode) return;
        mSyncMode = true;
        TrueUITweenControllerCenter.instance.appendUITweener(this);
    }

    public void turnOffSyncMode()
    {
        mSyncMode = false;
    }

    /// <summary>Leaves sync mode; the start time taken on the helper's clock (time) moves to the frame clock.</summary>
    public void turnOffSyncModeWithTime(float time)
    {
        if (!mSyncMode) return;
        mSyncMode = false;
        if (mStarted)
        {
            float now = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
            mStartTime = mStartTime - time + now;
        }
    }

    public bool isSyncMode()
    {
        return mSyncMode;
    }

    /// <summary>Listeners told (onUITweenerFinished) when a Once tween ends, after onFinished.</summary>
    public void addListener(IUITweenerEventListener listener)
    {
        if (listener != null && !mListeners.Contains(listener)) mListeners.Add(listener);
    }

    public void removeListener(IUITweenerEventListener listener)
    {
        mListeners.Remove(listener);
    }

    /// <summary>Set between doPreCache and undoPreCache: the subclass then uses the targets it looked up there.</summary>
    protected bool alreadyDoPreCache = false;

    /// <summary>Hooks for pooled tweens to look up (and later drop) their targets once.</summary>
    public virtual void doPreCache() { alreadyDoPreCache = true; }

    public virtual void undoPreCache() { alreadyDoPreCache = false; }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

    public void SetOnFinished(EventDelegate del) { EventDelegate.Set(onFinished, del); }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

    public void RemoveOnFinished(EventDelegate del)
    {
        if (onFinished != null) onFinished.Remove(del);
        if (mTemp != null) mTemp.Remove(del);
    }

    protected virtual void OnDisable() { mStarted = false; }

    protected virtual void OnDestroy() { bDestroy = true; }

    /// <summary>Applies the easing method and the curve to factor and hands the value to OnUpdate.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);

        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
            if (steeperCurves) val *= val;
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);
            if (steeperCurves)
            {
                val = 1f - val;
                val = 1f - val * val;
            }
        }
        else if (method == Method.EaseInOut)
        {
            const float pi2 = Mathf.PI * 2f;
            val = val - Mathf.Sin(val * pi2) / pi2;
            if (steeperCurves)
            {
                val = val * 2f - 1f;
                float sign = Mathf.Sign(val);
                val = 1f - Mathf.Abs(val);
                val = 1f - val * val;
                val = sign * val * 0.5f + 0.5f;
            }
        }
        else if (method == Method.BounceIn)
        {
            val = BounceLogic(val);
        }
        else if (method == Method.BounceOut)
        {
            val = 1f - BounceLogic(1f - val);
        }

        OnUpdate((animationCurve != null) ? animationCurve.Evaluate(val) : val, isFinished);
    }

    float BounceLogic(float val)
    {
        if (val < 0.363636f) val = 7.5685f * val * val;
        else if (val < 0.727272f) { val -= 0.545454f; val = 7.5625f * val * val + 0.75f; }
        else if (val < 0.909090f) { val -= 0.818181f; val = 7.5625f * val * val + 0.9375f; }
        else { val -= 0.9545454f; val = 7.5625f * val * val + 0.984375f; }
        return val;
    }

    public void Play() { Play(true); }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = (amountPerDelta < 0f) ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void Toggle()
    {
        if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
        else mAmountPerDelta = Mathf.Abs(amountPerDelta);
        enabled = true;
    }

    abstract protected void OnUpdate(float factor, bool isFinished);

    /// <summary>Gets (or adds) the tween on go and starts it from the beginning over duration seconds.</summary>
    static public T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();

        if (comp != null && comp.tweenGroup != 0)
        {
            comp = null;
            T[] comps = go.GetComponents<T>();
            for (int i = 0, imax = comps.Length; i < imax; ++i)
            {
                comp = comps[i];
                if (comp != null && comp.tweenGroup == 0) break;
                comp = null;
            }
        }

        if (comp == null) comp = go.AddComponent<T>();

        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.onFinished.Clear();
        if (comp.mTemp != null) comp.mTemp.Clear();
        comp.enabled = true;
        return comp;
    }

    /// <summary>A tween begun with no duration (the tweens' Begin) takes its end value at once and stops.</summary>
    protected void FinishIfInstant()
    {
        if (duration <= 0f)
        {
            Sample(1f, true);
            enabled = false;
        }
    }

    public virtual void SetStartToCurrentValue() { }

    public virtual void SetEndToCurrentValue() { }
}

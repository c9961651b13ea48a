/*
 * Tweens the pixel width and height of a wrapper on the same GameObject. The first match is used,
 * in this order: UIWrapper, UISpriteWrapper, UILabelWrapper. The wrapper is resolved in Awake or
 * in cachedWrapper, either from the preCached fields filled by doPreCache or through GetComponent,
 * and its size at that moment is stored in mWrapperSize. value keeps the interpolated size as
 * floats and writes rounded integers to the wrapper. onProgress is invoked after every sample.
 */
using UnityEngine;

/// <summary>
/// Tween the size.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Size")]
public class TweenSize : UITweener
{
    public Vector2 from = Vector2.zero;
    public Vector2 to = Vector2.zero;
    public EventDelegate.Callback onProgress;
    public bool ceilToInt = false;

    /// <summary>
    /// mWrapperSize is the last size written through value, or the wrapper's size when the wrapper
    /// was first resolved. It is not re-read from the wrapper later.
    /// </summary>
    private IUIWrapper mWrapper;
    private Vector2 mWrapperSize;
    public UIWrapper preCachedUIWrapper;
    public UISpriteWrapper preCachedUISpriteWrapper;
    public UILabelWrapper preCachedUILabelWrapper;

    /// <summary>
    /// The sprite and label wrappers are stored only when no UIWrapper exists. Both can be stored
    /// at the same time, and in that case the sprite wrapper wins the lookup.
    /// </summary>
    public override void doPreCache()
    {
        base.doPreCache();
        preCachedUIWrapper = this.gameObject.GetComponent<UIWrapper>();
        if (preCachedUIWrapper == null)
        {
            preCachedUISpriteWrapper = this.gameObject.GetComponent<UISpriteWrapper>();
        }
        else
        {
            preCachedUISpriteWrapper = null;
        }
        if (preCachedUIWrapper == null)
        {
            preCachedUILabelWrapper = this.gameObject.GetComponent<UILabelWrapper>();
        }
        else
        {
            preCachedUILabelWrapper = null;
        }
    }

    public override void undoPreCache()
    {
        base.undoPreCache();
        preCachedUIWrapper = null;
        preCachedUISpriteWrapper = null;
        preCachedUILabelWrapper = null;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mWrapper = null;
        preCachedUIWrapper = null;
        preCachedUISpriteWrapper = null;
        preCachedUILabelWrapper = null;
    }

    /// <summary>
    /// The resolution order matches Awake. One of the three components must be present, because the
    /// wrapper's width is read right after the lookup.
    /// </summary>
    public IUIWrapper cachedWrapper
    {
        get
        {
            if (mWrapper == null)
            {
                if (alreadyDoPreCache)
                {
                    mWrapper = preCachedUIWrapper;
                    if (mWrapper == null)
                    {
                        mWrapper = preCachedUISpriteWrapper;
                    }
                    if (mWrapper == null)
                    {
                        mWrapper = preCachedUILabelWrapper;
                    }
                }
                else
                {
                    mWrapper = this.gameObject.GetComponent<UIWrapper>();
                    if (mWrapper == null)
                    {
                        mWrapper = this.gameObject.GetComponent<UISpriteWrapper>();
                    }
                    if (mWrapper == null)
                    {
                        mWrapper = this.gameObject.GetComponent<UILabelWrapper>();
                    }
                }
                mWrapperSize = new Vector2(mWrapper.width, mWrapper.height);
            }
            return mWrapper;
        }
    }

    /// <summary>
    /// Tween's current value.
    /// </summary>

    public Vector2 value
    {
        // Returns the stored float size, so fractional progress between integer pixel sizes is
        // kept.
        get
        {
            return mWrapperSize;
        }
        set
        {
            mWrapperSize = value;
            // With ceilToInt, 10.4 becomes 11. Otherwise the cast truncates it to 10, and a
            // negative value such as -0.5 truncates toward zero.
            if (ceilToInt)
            {
                cachedWrapper.width = Mathf.CeilToInt(mWrapperSize.x);
                cachedWrapper.height = Mathf.CeilToInt(mWrapperSize.y);
            }
            else
            {
                cachedWrapper.width = (int)mWrapperSize.x;
                cachedWrapper.height = (int)mWrapperSize.y;
            }
        }
    }

    /// <summary>
    /// Resolves the wrapper and its starting size up front. When alreadyDoPreCache is set, this
    /// relies on the serialized preCached fields already being filled.
    /// </summary>
    void Awake()
    {
        if (mWrapper == null)
        {
            if (alreadyDoPreCache)
            {
                mWrapper = preCachedUIWrapper;
                if (mWrapper == null)
                {
                    mWrapper = preCachedUISpriteWrapper;
                }
                if (mWrapper == null)
                {
                    mWrapper = preCachedUILabelWrapper;
                }
            }
            else
            {
                mWrapper = this.gameObject.GetComponent<UIWrapper>();
                if (mWrapper == null)
                {
                    mWrapper = this.gameObject.GetComponent<UISpriteWrapper>();
                }
                if (mWrapper == null)
                {
                    mWrapper = this.gameObject.GetComponent<UILabelWrapper>();
                }
            }
            mWrapperSize = new Vector2(mWrapper.width, mWrapper.height);
        }
    }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished) {
        // Linear blend. For example, from (100, 50) to (200, 50) at factor 0.25 gives (125, 50).
        value = from * (1f - factor) + to * factor;
        if (onProgress != null)
            onProgress.Invoke();
    }
}

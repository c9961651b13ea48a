/*
 * This tweener interpolates a long value between from and to and can clamp it to min and max. It
 * writes the result to a UIProgressBarWrapper on the same GameObject, or, if there is none, to a
 * UILabel's text. Both components are looked up once, on the first read or write of value. The
 * context-menu helpers copy between value and the from and to fields.
 */
using UnityEngine;

/// <summary>
/// Tween the number.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Number")]
public class TweenNumber : UITweener
{
    public bool limitMin = false;
    public bool limitMax = false;
    public long min = 0;
    public long max = 0;
    public long from = 0;
    public long to = 0;

    /// <summary>
    /// Cache sets this to true, so the component lookup runs only once; components added after the
    /// first access are not seen.
    /// </summary>
    private bool mCached = false;
    private UILabel mLabel;
    private UIProgressBarWrapper mProgressBarWrapper;

    void Cache()
    {
        mCached = true;
        mLabel = gameObject.GetComponent<UILabel>();
        mProgressBarWrapper = gameObject.GetComponent<UIProgressBarWrapper>();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mLabel = null;
        mProgressBarWrapper = null;
    }
    /// <summary>
    /// Tweened value.
    /// </summary>

    public long value
    {
        get
        {
            // Reads prefer the progress bar. Label text is parsed as an int, so non-numeric text,
            // or no target at all, reads as 0.
            if (!mCached) Cache();
            if (mProgressBarWrapper != null)
            {
                return mProgressBarWrapper.getCurrentValue();
            }
            if (mLabel != null)
            {
                int rst = 0;
                if (int.TryParse(mLabel.text, out rst))
                {
                    return rst;
                }
            }
            return 0;
        }
        set
        {
            if (!mCached) Cache();
            if (mProgressBarWrapper != null)
            {
                mProgressBarWrapper.setCurrentValue(value);
            }
            else if (mLabel != null)
            {
                mLabel.text = value.ToString();
            }
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // The blend is done in float and then truncated toward zero; for example, from 0, to 100
        // and factor 0.25 give 0 * 0.75 + 100 * 0.25 = 25.
        long val = (long)(from * (1f - factor) + to * factor);
        // Each bound applies only when its flag is set. If both are set and min > max, max wins
        // because it is checked last.
        if (limitMin && val < min)
        {
            val = min;
        }
        if (limitMax && val > max)
        {
            val = max;
        }
        value = val;
    }

    [ContextMenu("Set 'From' to current value")]
    public override void SetStartToCurrentValue() { from = value; }

    [ContextMenu("Set 'To' to current value")]
    public override void SetEndToCurrentValue() { to = value; }

    [ContextMenu("Assume value of 'From'")]
    void SetCurrentValueToStart() { value = from; }

    [ContextMenu("Assume value of 'To'")]
    void SetCurrentValueToEnd() { value = to; }
}

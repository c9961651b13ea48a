/*
 * Drives a fill percentage (usually 0–1) on a progress bar wrapper, a progress bar or a Filled
 * sprite on the same GameObject, and can wrap it over several laps. Components are resolved lazily
 * on the first value read or write, through Cache. When alreadyDoPreCache is set, Cache uses
 * references already stored in the serialized preCached fields by doPreCache instead of calling
 * GetComponent. OnUpdate maps the tweener factor either to a plain interpolation or to a multi-lap
 * path whose length is set by round.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Percent")]
public class TweenPercent : UITweener
{
    public float from;

    private bool mCached;
    private UIBasicSprite mSprite;
    private UIProgressBarWrapper mProgressBarWrapper;
    private UIProgressBar mProgressBar;

    public int round = 1;
    public float to = 1f;
    public UIBasicSprite preCachedSprtie;
    public UIProgressBarWrapper preCachedProgressBarWrapper;
    public UIProgressBar preCachedProgressBar;

    public UIBasicSprite cachedSprite { get { return mSprite; } }

    public UIProgressBarWrapper cachedProgressBarWrapper { get { return mProgressBarWrapper; } }

    public UIProgressBar cachedProgressBar { get { return mProgressBar; } }

    /// <summary>
    /// Fills the serialized preCached fields so that Cache can skip GetComponent. A UIProgressBar
    /// is looked up only when no wrapper exists, because the wrapper takes priority in value
    /// anyway.
    /// </summary>
    public override void doPreCache()
    {
        base.doPreCache();
        preCachedSprtie = this.gameObject.GetComponent<UIBasicSprite>();
        preCachedProgressBarWrapper = this.gameObject.GetComponent<UIProgressBarWrapper>();
        if (preCachedProgressBarWrapper == null)
        {
            preCachedProgressBar = this.gameObject.GetComponent<UIProgressBar>();
        }
        else
        {
            preCachedProgressBar = null;
        }
    }
    public override void undoPreCache()
    {
        base.undoPreCache();
        preCachedSprtie = null;
        preCachedProgressBarWrapper = null;
        preCachedProgressBar = null;
    }
    /// <summary>
    /// Runs once, because mCached stays true afterwards, including after OnDestroy clears the
    /// references. The progress bar stays null whenever a wrapper is found.
    /// </summary>
    private void Cache()
    {
        mCached = true;
        mSprite = alreadyDoPreCache ? preCachedSprtie : this.gameObject.GetComponent<UIBasicSprite>();
        mProgressBarWrapper = alreadyDoPreCache ? preCachedProgressBarWrapper : this.gameObject.GetComponent<UIProgressBarWrapper>();
        if (mProgressBarWrapper == null)
        {
            mProgressBar = alreadyDoPreCache ? preCachedProgressBar : this.gameObject.GetComponent<UIProgressBar>();
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        mSprite = null;
        mProgressBarWrapper = null;
        mProgressBar = null;
        preCachedSprtie = null;
        preCachedProgressBarWrapper = null;
        preCachedProgressBar = null;
    }
    /// <summary>
    /// Tween's current value.
    /// </summary>

    public float value
    {
        // Reads from the first target found, in this order: wrapper, progress bar, Filled sprite.
        // With none present it returns 0, and the setter does nothing.
        get
        {
            if (!mCached) Cache();
            if (mProgressBarWrapper != null)
            {
                return mProgressBarWrapper.getCurrentPercent();
            }
            else if (mProgressBar != null)
            {
                return mProgressBar.value;
            }
            else if (mSprite != null && mSprite.type == UIBasicSprite.Type.Filled)
            {
                return mSprite.fillAmount;
            }
            return 0f;
        }
        set
        {
            if (!mCached) Cache();
            if (mProgressBarWrapper != null)
            {
                mProgressBarWrapper.setCurrentPercent(value);
            }
            else if (mProgressBar != null)
            {
                mProgressBar.value = value;
            }
            else if (mSprite != null && mSprite.type == UIBasicSprite.Type.Filled)
            {
                mSprite.fillAmount = value;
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
        // With a negative round the tween runs backwards, from to at factor 0 to from at factor 1.
        // Each full inner lap counts down from 1.
        if (round < 0)//负方向
        {
            int abs_round = -round;
            if(abs_round <= 1)
            {
                value = to * (1 - factor) + from * factor;
            }
            else
            {
                // Same path as the positive case, traversed in reverse. For example, round -3,
                // from 0.25 and to 0.5 give a total of 2.25. The value first drains to by 0.5,
                // then runs one full lap, then falls from 1 down to from over the last 0.75.
                float from_rest = 1 - from;
                if (from_rest < 0f)
                {
                    from_rest = 0f;
                }
                else if (from_rest > 1f)
                {
                    from_rest = 1f;
                }
                // The path length is the remaining part of the first lap (from_rest), plus round-2
                // full laps, plus the final partial lap up to to.
                float total_length = abs_round - 2 + from_rest + to;
                float current_length = total_length * factor;
                float current_value; //当前值
                if (current_length < to)
                {
                    current_value = to - current_length;
                }
                else if (current_length > (total_length - from_rest))
                {
                    current_value = 1f - (current_length - (total_length - from_rest));
                }
                else
                {
                    current_value = current_length - to;
                    if (current_value > 1f)
                    {
                        // Keeps only the fractional part once the inner laps pass 1. For example,
                        // 2.4 % 2 gives 0.4.
                        current_value %= ((int)current_value);
                    }
                    current_value = 1f - current_value;
                }

                value = current_value;
            }
        }
        else if(round <= 1)//正方向并且不超过一圈
        {
            // round values of 0 and 1 both take this branch, a plain linear blend from from to to.
            value = from * (1 - factor) + to * factor;
        }
        else
        {
            float from_rest = 1 - from;
            if (from_rest < 0f)
            {
                from_rest = 0f;
            }
            else if(from_rest > 1f)
            {
                from_rest = 1f;
            }
            // Example with round 3, from 0.25 and to 0.5. from_rest is 0.75 and the total is 2.25.
            // At factor 0.2 the length is 0.45, which gives 0.7. At factor 0.6 the length is 1.35,
            // which gives 0.6 in the middle lap. At factor 1 the length is 2.25, which gives 2.25
            // - 1.75 = 0.5.
            float total_length = round - 2 + from_rest + to;
            float current_length = total_length * factor;
            float current_value; //当前值
            if (current_length < from_rest)
            {
                current_value = from + current_length;
            }
            else if(current_length > (total_length - to))
            {
                current_value = current_length - (total_length - to);
            }
            else
            {
                current_value = current_length - from_rest;
                if (current_value > 1f)
                {
                    current_value %= ((int)current_value);
                }
            }

            value = current_value;
        }
    }

    /// <summary>
    /// Set the 'from' value to the current one.
    /// </summary>

    [ContextMenu("Set 'From' to current value")]
    public override void SetStartToCurrentValue() { from = value; }

    /// <summary>
    /// Set the 'to' value to the current one.
    /// </summary>

    [ContextMenu("Set 'To' to current value")]
    public override void SetEndToCurrentValue() { to = value; }

    /// <summary>
    /// Assume the value of 'from'. In other words, set the current value to be that of 'from'.
    /// </summary>

    [ContextMenu("Assume value of 'From'")]
    void SetCurrentValueToStart() { value = from; }

    /// <summary>
    /// Assume the value of 'to'. In other words, set the current value to be that of 'to'.
    /// </summary>

    [ContextMenu("Assume value of 'To'")]
    void SetCurrentValueToEnd() { value = to; }
}

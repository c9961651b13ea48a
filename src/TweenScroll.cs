using UnityEngine;

/// <summary>
/// Tween the scroll position.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Scroll")]
public class TweenScroll : UITweener
{
    /// <summary>
    /// Scroll percent per axis, lerped linearly between from and to.
    /// </summary>
    public Vector2 from = Vector2.zero;
    public Vector2 to = Vector2.zero;

    private bool mCached;
    private UIScrollViewWrapper mScrollViewWrapper;
    private UISprite mSprite;

    /// <summary>
    /// Looked up once. A scroll view wrapper takes priority over a sprite, and the sprite is used
    /// only when its type is Scroll.
    /// </summary>
    private void Cache()
    {
        mCached = true;
        mScrollViewWrapper = this.gameObject.GetComponent<UIScrollViewWrapper>();
        mSprite = this.gameObject.GetComponent<UISprite>();
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        mScrollViewWrapper = null;
        mSprite = null;
    }

    /// <summary>
    /// Tween's current value.
    /// </summary>

    public Vector2 value
    {
        get
        {
            if (!mCached) Cache();
            if (mScrollViewWrapper != null)
            {
                return mScrollViewWrapper.scrollPercent;
            }
            else if (mSprite != null && mSprite.type == UIBasicSprite.Type.Scroll)
            {
                return mSprite.scrollPercent;
            }
            // Returns zero when neither target is present; setting the value then does nothing.
            return Vector2.zero;
        }
        set
        {
            if (!mCached) Cache();
            if (mScrollViewWrapper != null)
            {
                // Every tween step passes the interpolated x and y to scrollTo.
                mScrollViewWrapper.scrollTo(value.x, value.y, true);
            }
            else if (mSprite != null && mSprite.type == UIBasicSprite.Type.Scroll)
            {
                mSprite.scrollPercent = value;
            }
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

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

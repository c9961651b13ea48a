// NGUI stand-in (UI plug-in replacement): UIProgressBar, UISlider and UIScrollBar: a 0..1 value shown on the foreground widget (fill amount of a filled sprite, or its draw region), with onChange callbacks.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public enum FillDirection
    {
        LeftToRight,
        RightToLeft,
        BottomToTop,
        TopToBottom,
    }

    public delegate void OnDragFinished();

    static public UIProgressBar current;

    /// <summary>
    /// Nothing in this stub ever invokes onDragFinished; in NGUI a slider calls it when a press or
    /// drag on it ends.
    /// </summary>
    public OnDragFinished onDragFinished;
    public Transform thumb;

    [HideInInspector][SerializeField] protected UIWidget mBG;
    [HideInInspector][SerializeField] protected UIWidget mFG;
    [HideInInspector][SerializeField] protected float mValue = 1f;
    [HideInInspector][SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

    protected Transform mTrans;
    protected bool mIsDirty = false;

    public int numberOfSteps = 0;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    public UIWidget foregroundWidget { get { return mFG; } set { if (mFG != value) { mFG = value; mIsDirty = true; } } }

    public UIWidget backgroundWidget { get { return mBG; } set { if (mBG != value) { mBG = value; mIsDirty = true; } } }

    public FillDirection fillDirection
    {
        get { return mFill; }
        set
        {
            if (mFill != value)
            {
                mFill = value;
                ForceUpdate();
            }
        }
    }

    /// <summary>The value, rounded to the steps if numberOfSteps is over 1.</summary>
    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mValue != val)
            {
                float before = this.value;
                mValue = val;
                if (before != this.value)
                {
                    ForceUpdate();
                    if (current == null && NGUITools.GetActive(this) && EventDelegate.IsValid(onChange))
                    {
                        current = this;
                        EventDelegate.Execute(onChange);
                        current = null;
                    }
                }
            }
        }
    }

    public float alpha
    {
        get
        {
            if (mFG != null) return mFG.alpha;
            if (mBG != null) return mBG.alpha;
            return 1f;
        }
        set
        {
            if (mFG != null) mFG.alpha = value;
            if (mBG != null) mBG.alpha = value;
        }
    }

    protected bool isHorizontal { get { return (mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft); } }

    protected bool isInverted { get { return (mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom); } }

    protected virtual void Start()
    {
        Upgrade();
        if (Application.isPlaying)
        {
            OnStart();
            if (current == null && onChange != null)
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
        ForceUpdate();
    }

    protected virtual void Upgrade() { }

    protected virtual void OnStart() { }

    protected void Update()
    {
        if (mIsDirty) ForceUpdate();
    }

    /// <summary>Shows the value on the foreground: fill amount of a filled sprite, otherwise its draw region.</summary>
    public virtual void ForceUpdate()
    {
        mIsDirty = false;

        if (mFG != null)
        {
            UIBasicSprite sprite = mFG as UIBasicSprite;

            if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
            {
                if (sprite.fillDirection == UIBasicSprite.FillDirection.Horizontal ||
                    sprite.fillDirection == UIBasicSprite.FillDirection.Vertical)
                {
                    sprite.fillDirection = isHorizontal ? UIBasicSprite.FillDirection.Horizontal : UIBasicSprite.FillDirection.Vertical;
                    sprite.invert = isInverted;
                }
                sprite.fillAmount = value;
            }
            else if (isHorizontal)
            {
                mFG.drawRegion = isInverted ?
                    new Vector4(1f - value, 0f, 1f, 1f) :
                    new Vector4(0f, 0f, value, 1f);
                mFG.enabled = true;
            }
            else
            {
                mFG.drawRegion = isInverted ?
                    new Vector4(0f, 1f - value, 1f, 1f) :
                    new Vector4(0f, 0f, 1f, value);
                mFG.enabled = true;
            }
        }

        if (thumb != null && (mFG != null || mBG != null))
        {
            Vector3[] corners = (mFG != null) ? mFG.localCorners : mBG.localCorners;
            Vector3 v0, v1;
            if (isHorizontal)
            {
                v0 = Vector3.Lerp(corners[0], corners[1], 0.5f);
                v1 = Vector3.Lerp(corners[2], corners[3], 0.5f);
            }
            else
            {
                v0 = Vector3.Lerp(corners[0], corners[3], 0.5f);
                v1 = Vector3.Lerp(corners[1], corners[2], 0.5f);
            }
            float val = isInverted ? 1f - value : value;
            Transform wt = (mFG != null) ? mFG.cachedTransform : mBG.cachedTransform;
            thumb.position = wt.TransformPoint(Vector3.Lerp(v0, v1, val));
        }
    }
}

public class UISlider : UIProgressBar
{
    /// <summary>
    /// This stub only checks that a Collider is attached, while NGUI's UISlider returns whether the
    /// attached Collider, or else a Collider2D, is enabled, so a disabled collider reads true here.
    /// </summary>
    public bool isColliderEnabled { get { return GetComponent<Collider>() != null; } }
}

public class UIScrollBar : UISlider
{
    [HideInInspector][SerializeField] protected float mSize = 1f;

    /// <summary>The bar's size as a fraction of the track.</summary>
    public float barSize
    {
        get { return mSize; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mSize != val)
            {
                mSize = val;
                mIsDirty = true;
                if (NGUITools.GetActive(this))
                {
                    if (current == null && onChange != null)
                    {
                        current = this;
                        EventDelegate.Execute(onChange);
                        current = null;
                    }
                    ForceUpdate();
                }
            }
        }
    }

    /// <summary>
    /// Unlike NGUI's UIScrollBar, this override never moves the thumb; NGUI places it at the centre
    /// of the bar's drawn region.
    /// </summary>
    public override void ForceUpdate()
    {
        if (mFG != null)
        {
            mIsDirty = false;
            float val = Mathf.Clamp01(mSize) * 0.5f;
            float pos0 = Mathf.Lerp(val, 1f - val, value);
            float pos1 = pos0 - val;
            float pos2 = pos0 + val;
            if (isHorizontal)
                mFG.drawRegion = isInverted ? new Vector4(1f - pos2, 0f, 1f - pos1, 1f) : new Vector4(pos1, 0f, pos2, 1f);
            else
                mFG.drawRegion = isInverted ? new Vector4(0f, 1f - pos2, 1f, 1f - pos1) : new Vector4(0f, pos1, 1f, pos2);
        }
        else base.ForceUpdate();
    }
}

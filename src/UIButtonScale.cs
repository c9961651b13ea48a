/*
 * Makes a button grow or shrink on hover, press and controller select by starting TweenScale
 * tweens whose targets are multiples of a cached base scale. When the pivot is not Center, it also
 * tweens each direct child of the target, so the growth looks anchored to an edge or corner. Start
 * caches the base scale and the children with their original local positions, and fills a missing
 * tweenSize from a UIWrapper. The input handlers and notifyClick call Start themselves if it has
 * not run yet. notifyClick plays a press and then, when that tween finishes, a release.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attaching this script to a button will make it tween its scale to the specified value.
/// </summary>
[AddComponentMenu("NGUI/Interaction/Button Scale")]
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    /// <summary>
    /// The pivot point for scaling items to create the illusion of scaling in a specific direction. Center is default.
    /// </summary>
    public UIWidget.Pivot tweenPivot = UIWidget.Pivot.Center;

    /// <summary>
    /// Button wrap's pixel size, need to get size from UIWrapper.
    /// </summary>
    public Vector3 tweenSize = Vector3.zero;

    /// <summary>
    /// Parallel lists: index i of mChildrenPosition holds the original local position of
    /// mChildren[i]. Both are rebuilt only by initChildrenPosition, so children added later are not
    /// tracked until updateChildren or setTweenTarget runs.
    /// </summary>
    List<Transform> mChildren = new List<Transform>();
    List<Vector3> mChildrenPosition = new List<Vector3>();

    /// <summary>
    /// Base scale that the hover and pressed factors multiply and that the button returns to on
    /// release.
    /// </summary>
    Vector3 mScale;
    /// <summary>
    /// Makes Start run at most once, since input handlers or notifyClick may call it before the
    /// engine does.
    /// </summary>
    bool mStarted = false;

    /// <summary>
    /// Whether use startScale instead of target scale.
    /// </summary>
    public bool lockStartScale = false;

    /// <summary>
    /// if transform need start with scale other than Vector3.one
    /// </summary>
    public Vector3 startScale = Vector3.one;

    /// <summary>
    /// Cache the defaultScale and apply a tween to the tweenTarget.
    /// </summary>	
    void Start ()
    {
        if (!mStarted)
        {
            mStarted = true;

            // A null target falls back to this object's own transform.
            if (tweenTarget == null)
            {
                tweenTarget = transform;
            }

            if (lockStartScale)
            {
                mScale = startScale;
            }
            else
            {
                mScale = tweenTarget.localScale;
            }

            initChildrenPosition();

            // Child offsets are only needed for a non-Center pivot. Each axis is filled from the
            // wrapper on its own, so a positive value set in the Inspector is kept.
            if (tweenPivot != UIWidget.Pivot.Center &&
                (tweenSize.x <= 0f || tweenSize.y <= 0f))
            {
                UIWrapper wrapper = tweenTarget.GetComponent<UIWrapper>();
                if (wrapper != null)
                {
                    if (tweenSize.x <= 0f)
                    {
                        tweenSize.x = wrapper.width;
                    }

                    if (tweenSize.y <= 0f)
                    {
                        tweenSize.y = wrapper.height;
                    }
                }
            }
        }
    }

    void OnEnable ()
    {
        // Re-enabling sets the hover state again from whether the pointer is still over this
        // object.
        if (mStarted) OnHover(UICamera.IsHighlighted(gameObject));
    }

    void OnDisable ()
    {
        // Snaps the scale tween to the base scale and stops it, so a disabled button does not stay
        // half scaled.
        if (mStarted && tweenTarget != null)
        {
            TweenScale ts = tweenTarget.GetComponent<TweenScale>();

            if (ts != null)
            {
                ts.value = mScale;
                ts.enabled = false;
            }
        }
    }

    void OnPress (bool isPressed)
    {
        if (enabled)
        {
            if (!mStarted)
                Start();

            // Normally the target is pressed × base while held. On release it is hover × base if
            // still highlighted, otherwise the base itself.
            if (!mScale.Equals(hover))
            {
                TweenScale ts = TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ?
                    Vector3.Scale(mScale, pressed) : (UICamera.IsHighlighted(gameObject) ? Vector3.Scale(mScale, hover) : mScale));
                ts.method = UITweener.Method.EaseInOut;
                ts.keepColliderSize = keepButtonColliderSize;
                ts.colliderPivot = tweenPivot;

                tweenChildrenOnPressed(isPressed, true);
            }
            else
            {
                TweenScale ts = TweenScale.Begin(tweenTarget.gameObject, duration, Vector3.Scale(mScale, isPressed ? pressed : mScale));
                ts.method = UITweener.Method.EaseInOut;
                ts.keepColliderSize = keepButtonColliderSize;
                ts.colliderPivot = tweenPivot;

                tweenChildrenOnPressed(isPressed, false);
            }
        }
    }

    void OnHover (bool isOver)
    {
        if (enabled)
        {
            if (!mStarted)
                Start();

            // When the base scale equals the hover vector, hover produces no tween at all.
            if (!mScale.Equals(hover))
            {
                TweenScale ts = TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(mScale, hover) : mScale);
                ts.method = UITweener.Method.EaseInOut;
                ts.keepColliderSize = keepButtonColliderSize;
                ts.colliderPivot = tweenPivot;

                tweenChildrenOnHover(isOver);
            }
        }
    }

    void OnSelect (bool isSelected)
    {
        if (enabled)
        {
            // Losing selection always un-hovers. Gaining it counts as hover only under the
            // controller scheme.
            if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
                OnHover(isSelected);
        }
    }

    /// <summary>
    /// In some case, we need to update children inside button.
    /// </summary>
    public void updateChildren()
    {
        initChildrenPosition();
    }

    /// <summary>
    /// Returns early for the same target. Otherwise it caches the base scale and children again,
    /// but not tweenSize.
    /// </summary>
    public void setTweenTarget(Transform target)
    {
        if (tweenTarget == target)
            return;

        tweenTarget = target;

        if (lockStartScale)
        {
            mScale = startScale;
        }
        else
        {
            mScale = tweenTarget.localScale;
        }

        initChildrenPosition();
    }

    /// <summary>
    /// keep button collider size after scaled.
    /// </summary>
    public bool keepButtonColliderSize = false;

    /// <summary>
    /// Init children's default position.
    /// 
    /// All children of tweenTarget will be moved if tweenPivot is not Center. 
    /// All children is tweener's children. Make sure that there are not any other children.
    /// </summary>
    protected void initChildrenPosition()
    {
        mChildren.Clear();
        mChildrenPosition.Clear();

        Transform child = null;

        // Only direct children are recorded. Grandchildren move with their parents.
        for (int i = 0, max = tweenTarget.childCount; i < max; i++)
        {
            child = tweenTarget.GetChild(i);
            mChildren.Add(child);
            mChildrenPosition.Add(child.localPosition);
        }
    }

    protected void tweenChildrenOnPressed(bool isPressed, bool scaleAvailable)
    {
        if (tweenPivot == UIWidget.Pivot.Center)
            return;

        if (mChildren.Count <= 0)
            return;

        int max = mChildren.Count;

        // With scaleAvailable false, release aims at getPosition(base, mScale), where the scale
        // difference is zero, so it gives back the original position.
        if (scaleAvailable)
        {
            for (int i = 0; i < max; i++)
            {
                // Each child goes to its pressed offset while held. On release it goes to its
                // hover offset if the button is still highlighted, otherwise back to where it
                // started.
                TweenPosition tp = TweenPosition.Begin(mChildren[i].gameObject, duration, isPressed ? getPosition(mChildrenPosition[i], pressed) :
                        (UICamera.IsHighlighted(gameObject) ? getPosition(mChildrenPosition[i], hover) : mChildrenPosition[i]));
                tp.method = UITweener.Method.EaseInOut;
            }
        }
        else
        {
            for (int i = 0; i < max; i++)
            {
                TweenPosition tp = TweenPosition.Begin(mChildren[i].gameObject, duration, isPressed ?
                        getPosition(mChildrenPosition[i], pressed) : getPosition(mChildrenPosition[i], mScale));
                tp.method = UITweener.Method.EaseInOut;
            }
        }
    }

    protected void tweenChildrenOnHover(bool isOver)
    {
        if (tweenPivot == UIWidget.Pivot.Center)
            return;

        if (mChildren.Count <= 0)
            return;

        for (int i = 0, max = mChildren.Count; i < max; i++)
        {
            TweenPosition tp = TweenPosition.Begin(mChildren[i].gameObject, duration, isOver ?
                        getPosition(mChildrenPosition[i], hover) : mChildrenPosition[i]);
            tp.method = UITweener.Method.EaseInOut;
        }
    }

    /// <summary>
    /// Get position with the simple scale of value.
    /// 
    /// You need to setup tweenSize.
    /// </summary>
    /// <param name="basePosition">Base position.</param>
    /// <param name="scale">Scale.</param>
    protected Vector3 getPosition(Vector3 basePosition, Vector3 scale)
    {
        Vector2 changedValue = Vector2.zero;
        // Half of the growth in size along each axis, because a centred scale spreads it to both
        // sides. Example: mScale (1,1,1), scale (1.1,1.1,1.1), tweenSize (100,40) gives (5, 2).
        changedValue.x = (scale.x - mScale.x) * tweenSize.x * 0.5f;
        changedValue.y = (scale.y - mScale.y) * tweenSize.y * 0.5f;

        Vector3 change = basePosition;

        // Left pivots subtract x and right ones add it; top pivots add y and bottom ones subtract
        // it. With (5, 2) and TopLeft, a child at (0,0) moves to (-5, 2). Center falls through to
        // default and is left unchanged.
        switch (tweenPivot)
        {
            case UIWidget.Pivot.TopLeft:
                change.x = change.x - changedValue.x;
                change.y = change.y + changedValue.y;
                break;

            case UIWidget.Pivot.Top:
                change.y = change.y + changedValue.y;
                break;

            case UIWidget.Pivot.TopRight:
                change.x = change.x + changedValue.x;
                change.y = change.y + changedValue.y;
                break;

            case UIWidget.Pivot.Left:
                change.x = change.x - changedValue.x;
                break;

            case UIWidget.Pivot.Right:
                change.x = change.x + changedValue.x;
                break;


            case UIWidget.Pivot.BottomLeft:
                change.x = change.x - changedValue.x;
                change.y = change.y - changedValue.y;
                break;

            case UIWidget.Pivot.Bottom:
                change.y = change.y - changedValue.y;
                break;

            case UIWidget.Pivot.BottomRight:
                change.x = change.x + changedValue.x;
                change.y = change.y - changedValue.y;
                break;


            default:
                break;
        }

        return change;
    }

    /// <summary>
    /// notify button scale beacuse button we not support input device.
    /// </summary>
    public void notifyClick()
    {
        if (!mStarted)
            Start();

        // Keeps the press tween so the finish handler can unsubscribe from it.
        mNotifyClickTween = notifyPress(true);

        if (mNotifyClickTween != null)
            EventDelegate.Add(mNotifyClickTween.onFinished, onNotifyClickPressed);
    }

    /// <summary>
    /// Notify button scale press.
    /// </summary>
    /// <param name="isPressed">
    /// If <c>true</c>, tween to the pressed scale.
    /// </param>
    public TweenScale notifyPress(bool isPressed)
    {
        TweenScale ts = null;

        // Same targets as OnPress, but without the enabled check and without setting the collider
        // options on the tween.
        if (!mScale.Equals(hover))
        {
            ts = TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ?
                Vector3.Scale(mScale, pressed) : (UICamera.IsHighlighted(gameObject) ? Vector3.Scale(mScale, hover) : mScale));
            ts.method = UITweener.Method.EaseInOut;

            tweenChildrenOnPressed(isPressed, true);
        }
        else
        {
            ts = TweenScale.Begin(tweenTarget.gameObject, duration, Vector3.Scale(mScale, isPressed ? pressed : mScale));
            ts.method = UITweener.Method.EaseInOut;

            tweenChildrenOnPressed(isPressed, false);
        }

        return ts;
    }

    /// <summary>
    /// Press tween started by the last notifyClick, whose onFinished triggers the automatic
    /// release.
    /// </summary>
    TweenScale mNotifyClickTween;

    protected void onNotifyClickPressed()
    {
        // Unsubscribes before releasing, so the release runs only once for each notifyClick.
        if (mNotifyClickTween != null)
            EventDelegate.Remove(mNotifyClickTween.onFinished, onNotifyClickPressed);

        notifyPress(false);
    }
}

// NGUI stand-in (UI plug-in replacement): scrolling and sliding: UIWidgetContainer, UIScrollView (moves its content inside the panel's clip region), UIProgressBar/UISlider/UIScrollBar (a 0..1 value shown on a foreground widget), UIDragScrollView, UICenterOnChild, SpringPanel, SpringPosition.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of the layout containers (UIGrid, UITable).</summary>
public class UIWidgetContainer : MonoBehaviour { }

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    static public List<UIScrollView> list = new List<UIScrollView>();

    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
        Custom,
    }

    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public bool disableDragIfFits = false;
    public bool smoothDragStart = true;
    public float scrollWheelFactor = 0.25f;
    public float momentumAmount = 35f;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public Vector2 customMovement = new Vector2(1f, 0f);
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onStoppedMoving;

    protected Transform mTrans;
    protected UIPanel mPanel;
    protected bool mPressed = false;
    protected Vector3 mMomentum = Vector3.zero;
    protected float mScroll = 0f;
    protected Bounds mBounds;
    protected bool mCalculatedBounds = false;
    protected bool mShouldMove = false;
    protected bool mIgnoreCallbacks = false;
    protected bool mDragStarted = false;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

    public bool isDragging { get { return mPressed && mDragStarted; } }

    /// <summary>Bounds of the content (the widgets below the scroll view) in its local space.</summary>
    public virtual Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                if (mTrans == null) mTrans = transform;
                mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
            }
            return mBounds;
        }
    }

    public bool canMoveHorizontally
    {
        get
        {
            return movement == Movement.Horizontal ||
                movement == Movement.Unrestricted ||
                (movement == Movement.Custom && customMovement.x != 0f);
        }
    }

    public bool canMoveVertically
    {
        get
        {
            return movement == Movement.Vertical ||
                movement == Movement.Unrestricted ||
                (movement == Movement.Custom && customMovement.y != 0f);
        }
    }

    public virtual bool shouldMoveHorizontally
    {
        get
        {
            float size = bounds.size.x;
            if (panel.clipping == UIDrawCall.Clipping.SoftClip) size += panel.clipSoftness.x * 2f;
            return Mathf.RoundToInt(size - panel.width) > 0;
        }
    }

    public virtual bool shouldMoveVertically
    {
        get
        {
            float size = bounds.size.y;
            if (panel.clipping == UIDrawCall.Clipping.SoftClip) size += panel.clipSoftness.y * 2f;
            return Mathf.RoundToInt(size - panel.height) > 0;
        }
    }

    protected virtual bool shouldMove
    {
        get
        {
            if (!disableDragIfFits) return true;
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            Vector4 clip = mPanel.finalClipRegion;
            Bounds b = bounds;
            float hx = (clip.z == 0f) ? Screen.width : clip.z * 0.5f;
            float hy = (clip.w == 0f) ? Screen.height : clip.w * 0.5f;

            if (canMoveHorizontally)
            {
                if (b.min.x < clip.x - hx) return true;
                if (b.max.x > clip.x + hx) return true;
            }

            if (canMoveVertically)
            {
                if (b.min.y < clip.y - hy) return true;
                if (b.max.y > clip.y + hy) return true;
            }
            return false;
        }
    }

    /// <summary>Where the view is inside the content: 0..1 on each axis (0 = left / top).</summary>
    public Vector2 scrollPercent
    {
        get
        {
            Bounds b = bounds;
            if (panel == null) return Vector2.zero;
            Vector4 clip = mPanel.finalClipRegion;
            float left, right, bottom, top;
            ScrollRange(b, clip, out left, out right, out bottom, out top);

            float x = (right - left) != 0f ? Mathf.Clamp01((clip.x - left) / (right - left)) : 0f;
            float y = (top - bottom) != 0f ? Mathf.Clamp01((top - clip.y) / (top - bottom)) : 0f;
            return new Vector2(x, y);
        }
    }

    void Awake()
    {
        mTrans = transform;
        mPanel = GetComponent<UIPanel>();
        if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
        if (mPanel.clipping == UIDrawCall.Clipping.None) mPanel.clipping = UIDrawCall.Clipping.ConstrainButDontClip;
    }

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }

    protected virtual void Start()
    {
        if (Application.isPlaying)
        {
            UpdateScrollbars(true);
            if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
            if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
        }
    }

    /// <summary>Pulls the content back inside the clip region if it is outside.</summary>
    public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        Bounds b = bounds;
        Vector3 constraint = mPanel.CalculateConstrainOffset(b.min, b.max);

        if (!horizontal) constraint.x = 0f;
        if (!vertical) constraint.y = 0f;

        if (constraint.sqrMagnitude > 0.1f)
        {
            if (!instant && dragEffect == DragEffect.MomentumAndSpring)
            {
                Vector3 pos = mTrans.localPosition + constraint;
                pos.x = Mathf.Round(pos.x);
                pos.y = Mathf.Round(pos.y);
                SpringPanel.Begin(mPanel.gameObject, pos, 13f).strength = 8f;
            }
            else
            {
                MoveRelative(constraint);
                if (Mathf.Abs(constraint.x) > 0.01f) mMomentum.x = 0;
                if (Mathf.Abs(constraint.y) > 0.01f) mMomentum.y = 0;
                if (Mathf.Abs(constraint.z) > 0.01f) mMomentum.z = 0;
                mScroll = 0f;
            }
            return true;
        }
        return false;
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    public void UpdateScrollbars() { UpdateScrollbars(true); }

    /// <summary>Sets the scroll bars to the view's position in the content.</summary>
    public virtual void UpdateScrollbars(bool recalculateBounds)
    {
        if (mPanel == null) return;
        if (horizontalScrollBar != null || verticalScrollBar != null)
        {
            if (recalculateBounds) mCalculatedBounds = false;
            // NGUI also sets a UIScrollBar's barSize here from how much of the content the view
            // shows; this stub only sets the value, so bar sizes stay as they are.
            Vector2 sp = scrollPercent;
            mIgnoreCallbacks = true;
            if (horizontalScrollBar != null) horizontalScrollBar.value = sp.x;
            if (verticalScrollBar != null) verticalScrollBar.value = sp.y;
            mIgnoreCallbacks = false;
        }
        else if (recalculateBounds)
        {
            mCalculatedBounds = false;
        }
    }

    /// <summary>Where the clip region's centre can go over the content's bounds (widened by a soft clip's edge).</summary>
    void ScrollRange(Bounds b, Vector4 clip, out float left, out float right, out float bottom, out float top)
    {
        float hx = clip.z * 0.5f;
        float hy = clip.w * 0.5f;
        left = b.min.x + hx;
        right = b.max.x - hx;
        bottom = b.min.y + hy;
        top = b.max.y - hy;

        if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            left -= mPanel.clipSoftness.x;
            right += mPanel.clipSoftness.x;
            bottom -= mPanel.clipSoftness.y;
            top += mPanel.clipSoftness.y;
        }
    }

    /// <summary>Moves the content so the view sits at x, y (0..1) of it.</summary>
    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (mPanel == null) mPanel = GetComponent<UIPanel>();

        DisableSpring();

        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y) return;

        Vector4 clip = mPanel.finalClipRegion;
        float left, right, bottom, top;
        ScrollRange(b, clip, out left, out right, out bottom, out top);

        float ox = Mathf.Lerp(left, right, x);
        float oy = Mathf.Lerp(top, bottom, y);

        Vector3 delta = Vector3.zero;
        if (canMoveHorizontally) delta.x = clip.x - ox;
        if (canMoveVertically) delta.y = clip.y - oy;
        MoveRelative(delta);

        if (updateScrollbars) UpdateScrollbars(false);
    }

    /// <summary>Moves the content back to its start (top-left of the content at the top-left of the view).</summary>
    public void ResetPosition()
    {
        mCalculatedBounds = false;
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
        SetDragAmount(pv.x, 1f - pv.y, true);
    }

    /// <summary>Recalculates the content bounds and keeps the view where it is.</summary>
    public void UpdatePosition()
    {
        if (!mIgnoreCallbacks && (horizontalScrollBar != null || verticalScrollBar != null))
        {
            mIgnoreCallbacks = true;
            mCalculatedBounds = false;
            Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
            float x = (horizontalScrollBar != null) ? horizontalScrollBar.value : pv.x;
            float y = (verticalScrollBar != null) ? verticalScrollBar.value : 1f - pv.y;
            SetDragAmount(x, y, false);
            UpdateScrollbars(true);
            mIgnoreCallbacks = false;
        }
        else mCalculatedBounds = false;
    }

    public void OnScrollBar()
    {
        if (!mIgnoreCallbacks)
        {
            mIgnoreCallbacks = true;
            float x = (horizontalScrollBar != null) ? horizontalScrollBar.value : 0f;
            float y = (verticalScrollBar != null) ? verticalScrollBar.value : 0f;
            SetDragAmount(x, y, false);
            mIgnoreCallbacks = false;
        }
    }

    /// <summary>Moves the content by relative (local units); the clip region stays where it is.</summary>
    public virtual void MoveRelative(Vector3 relative)
    {
        if (mTrans == null) mTrans = transform;
        mTrans.localPosition += relative;
        Vector2 co = panel.clipOffset;
        co.x -= relative.x;
        co.y -= relative.y;
        mPanel.clipOffset = co;
        UpdateScrollbars(false);
    }

    /// <summary>Start or end of a drag (sent by UIDragScrollView).</summary>
    public void Press(bool pressed)
    {
        if (!enabled || !NGUITools.GetActive(gameObject)) return;

        if (pressed)
        {
            mShouldMove = shouldMove;
            if (!mShouldMove) return;
            mPressed = true;
            mDragStarted = false;
            mMomentum = Vector3.zero;
            mScroll = 0f;
            DisableSpring();
        }
        else if (mPressed)
        {
            mPressed = false;
            if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None)
                RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
            if (mDragStarted && onDragFinished != null) onDragFinished();
            if (!mShouldMove && onStoppedMoving != null) onStoppedMoving();
            mDragStarted = false;
        }
    }

    /// <summary>Drags the content by the current touch's delta (sent by UIDragScrollView).</summary>
    public void Drag()
    {
        if (!enabled || !NGUITools.GetActive(gameObject) || !mShouldMove) return;
        if (UICamera.currentTouch == null) return;

        // smoothDragStart is never read in this stub. In NGUI, when it is set, the drag starts
        // here and is measured from where the touch passed the drag threshold; when it is off, the
        // drag starts at the press.
        if (!mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null) onDragStarted();
        }

        // NGUI casts a ray from the UI camera through the touch onto a plane through the scroll
        // view and moves by how far the hit point moved; this stub scales the touch's screen delta
        // by the root's pixel size adjustment instead.
        Vector2 d = UICamera.currentTouch.delta;
        Vector3 offset = new Vector3(d.x, d.y, 0f) * UIRoot.GetPixelSizeAdjustment(gameObject);

        if (movement == Movement.Horizontal) offset.y = 0f;
        else if (movement == Movement.Vertical) offset.x = 0f;
        else if (movement == Movement.Custom)
        {
            offset.x *= customMovement.x;
            offset.y *= customMovement.y;
        }
        offset.z = 0f;

        mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
        MoveRelative(offset);

        if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None && dragEffect != DragEffect.MomentumAndSpring)
            RestrictWithinBounds(true, canMoveHorizontally, canMoveVertically);
    }

    public void Scroll(float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && scrollWheelFactor != 0f)
        {
            DisableSpring();
            mShouldMove |= shouldMove;
            if (Mathf.Sign(mScroll) != Mathf.Sign(delta)) mScroll *= 0.5f;
            mScroll += delta * scrollWheelFactor;
        }
    }

    /// <summary>Applies the remaining momentum and wheel scrolling after a drag.</summary>
    void LateUpdate()
    {
        if (!Application.isPlaying) return;
        float delta = Time.unscaledDeltaTime;

        if (!mShouldMove || mPressed) return;

        if (mScroll != 0f)
        {
            Vector3 add = Vector3.zero;
            if (canMoveVertically) add.y = mScroll * 0.05f * 100f;
            else add.x = mScroll * 0.05f * 100f;
            mMomentum -= add;
            mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);
        }

        if (mMomentum.magnitude > 0.0001f)
        {
            MoveRelative(NGUIMath.SpringDampen(ref mMomentum, 9f, delta));
            if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None)
                RestrictWithinBounds(false, canMoveHorizontally, canMoveVertically);
            if (onMomentumMove != null) onMomentumMove();
        }
        else
        {
            mScroll = 0f;
            mMomentum = Vector3.zero;
            mShouldMove = false;
            if (onStoppedMoving != null) onStoppedMoving();
        }
    }
}

/// <summary>Passes the object's press, drag and scroll events on to a scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    Transform mTrans;
    UIScrollView mScroll;

    void OnEnable()
    {
        mTrans = transform;
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(mTrans);
        mScroll = scrollView;
    }

    void OnPress(bool pressed)
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(transform);
        if (scrollView != null && enabled && NGUITools.GetActive(gameObject))
            scrollView.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (scrollView != null && NGUITools.GetActive(this)) scrollView.Drag();
    }

    void OnScroll(float delta)
    {
        if (scrollView != null && NGUITools.GetActive(this)) scrollView.Scroll(delta);
    }
}

/// <summary>Springs a panel's transform to a target position, moving the clip offset the other way so the clip area stays put.</summary>
[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
    static public SpringPanel current;

    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    UIPanel mPanel;
    Transform mTrans;
    UIScrollView mDrag;

    void Start()
    {
        mPanel = GetComponent<UIPanel>();
        mDrag = GetComponent<UIScrollView>();
        mTrans = transform;
    }

    void Update() { AdvanceTowardsPosition(); }

    protected virtual void AdvanceTowardsPosition()
    {
        if (mPanel == null) Start();
        float delta = Time.unscaledDeltaTime;

        bool trigger = false;
        Vector3 before = mTrans.localPosition;
        Vector3 after = NGUIMath.SpringLerp(mTrans.localPosition, target, strength, delta);

        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
            trigger = true;
        }
        mTrans.localPosition = after;

        Vector3 offset = after - before;
        Vector2 cr = mPanel.clipOffset;
        cr.x -= offset.x;
        cr.y -= offset.y;
        mPanel.clipOffset = cr;

        if (mDrag != null) mDrag.UpdateScrollbars(false);

        if (trigger && onFinished != null)
        {
            current = this;
            onFinished();
            current = null;
        }
    }

    static public SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>Springs a transform to a target position.</summary>
public class SpringPosition : MonoBehaviour
{
    static public SpringPosition current;

    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace = false;
    public bool ignoreTimeScale = false;
    public OnFinished onFinished;

    Transform mTrans;
    float mThreshold = 0f;

    void Start() { mTrans = transform; }

    void Update()
    {
        if (mTrans == null) mTrans = transform;
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

        if (worldSpace)
        {
            if (mThreshold == 0f) mThreshold = (target - mTrans.position).sqrMagnitude * 0.001f;
            mTrans.position = NGUIMath.SpringLerp(mTrans.position, target, strength, delta);
            if (mThreshold >= (target - mTrans.position).sqrMagnitude)
            {
                mTrans.position = target;
                NotifyListeners();
                enabled = false;
            }
        }
        else
        {
            if (mThreshold == 0f) mThreshold = (target - mTrans.localPosition).sqrMagnitude * 0.00001f;
            mTrans.localPosition = NGUIMath.SpringLerp(mTrans.localPosition, target, strength, delta);
            if (mThreshold >= (target - mTrans.localPosition).sqrMagnitude)
            {
                mTrans.localPosition = target;
                NotifyListeners();
                enabled = false;
            }
        }
    }

    void NotifyListeners()
    {
        current = this;
        if (onFinished != null) onFinished();
        current = null;
    }

    static public SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.mThreshold = 0f;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>Centers the scroll view on one of its children (springs the panel there).</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    public OnCenterCallback onCenter;

    UIScrollView mScrollView;
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    /// <summary>
    /// NGUI's UICenterOnChild also recenters after each drag of the scroll view ends; this stub
    /// recenters only on Start and when Recenter or CenterOn is called.
    /// </summary>
    void Start() { Recenter(); }

    /// <summary>Centers on the child closest to the view's centre.</summary>
    public void Recenter()
    {
        if (mScrollView == null)
        {
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (mScrollView == null) return;
        }

        UIPanel panel = mScrollView.panel;
        if (panel == null) return;

        Transform trans = transform;
        if (trans.childCount == 0) return;

        Vector3[] corners = panel.worldCorners;
        Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;

        float min = float.MaxValue;
        Transform closest = null;
        for (int i = 0, imax = trans.childCount; i < imax; ++i)
        {
            Transform t = trans.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float sqrDist = Vector3.SqrMagnitude(t.position - panelCenter);
            if (sqrDist < min)
            {
                min = sqrDist;
                closest = t;
            }
        }

        CenterOn(closest, panelCenter);
    }

    void CenterOn(Transform target, Vector3 panelCenter)
    {
        if (target != null && mScrollView != null && mScrollView.panel != null)
        {
            Transform panelTrans = mScrollView.panel.cachedTransform;
            mCenteredObject = target.gameObject;

            Vector3 cp = panelTrans.InverseTransformPoint(target.position);
            Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
            Vector3 localOffset = cp - cc;

            if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
            if (!mScrollView.canMoveVertically) localOffset.y = 0f;
            localOffset.z = 0f;

            SpringPanel.Begin(mScrollView.panel.cachedGameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
        }
        else mCenteredObject = null;

        if (onCenter != null) onCenter(mCenteredObject);
    }

    public void CenterOn(Transform target)
    {
        if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (mScrollView != null && mScrollView.panel != null)
        {
            Vector3[] corners = mScrollView.panel.worldCorners;
            Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
            CenterOn(target, panelCenter);
        }
    }
}

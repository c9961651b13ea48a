// NGUI stand-in (UI plug-in replacement): UIRect, the base of widgets and panels: cached transform, parent rect, panel and root links, alpha, anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>An anchor point of the rect: the target it follows, its relative side and the pixel offset.</summary>
    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative = 0f;
        public int absolute = 0;
        [System.NonSerialized]
        public UIRect rect;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    /// <summary>Kept alive when disabled (the game hides such rects instead of disabling them).</summary>
    [HideInInspector]
    public bool dontDestroyDisable = false;

    protected GameObject mGo;
    protected Transform mTrans;
    protected UIRect mParent;
    protected UIRoot mRoot;
    protected bool mParentFound = false;
    protected bool mRootSet = false;
    protected bool mStarted = false;
    protected bool mPreInited = false;

    [System.NonSerialized]
    public float finalAlpha = 1f;

    public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    public bool isAnchored
    {
        get { return (leftAnchor.target || rightAnchor.target || topAnchor.target || bottomAnchor.target) && canBeAnchored; }
    }

    public virtual bool isAnchoredHorizontally { get { return leftAnchor.target || rightAnchor.target; } }

    public virtual bool isAnchoredVertically { get { return bottomAnchor.target || topAnchor.target; } }

    protected virtual bool canBeAnchored { get { return true; } }

    /// <summary>The nearest rect above this one.</summary>
    public UIRect parent
    {
        get
        {
            if (!mParentFound)
            {
                mParentFound = true;
                Transform p = cachedTransform.parent;
                mParent = p != null ? NGUITools.FindInParents<UIRect>(p.gameObject) : null;
            }
            return mParent;
        }
    }

    public UIRoot root
    {
        get
        {
            if (parent != null) return mParent.root;
            if (!mRootSet)
            {
                mRootSet = true;
                mRoot = NGUITools.FindInParents<UIRoot>(cachedTransform);
            }
            return mRoot;
        }
    }

    public abstract float alpha { get; set; }

    public abstract float CalculateFinalAlpha(int frameID);

    public virtual Vector3[] localCorners { get { return new Vector3[4]; } }

    public virtual Vector3[] worldCorners { get { return new Vector3[4]; } }

    /// <summary>Sets the parent rect without searching the hierarchy.</summary>
    public void setCachedParent(UIRect value)
    {
        mParent = value;
        mParentFound = true;
    }

    /// <summary>Sets the root without searching the hierarchy.</summary>
    public void setCachedRoot(UIRoot value)
    {
        mRoot = value;
        mRootSet = true;
    }

    public virtual void Invalidate(bool includeChildren) { }

    public virtual void ParentHasChanged()
    {
        mParentFound = false;
        mRootSet = false;
    }

    public void ResetAnchors()
    {
        leftAnchor.rect = leftAnchor.target ? leftAnchor.target.GetComponent<UIRect>() : null;
        rightAnchor.rect = rightAnchor.target ? rightAnchor.target.GetComponent<UIRect>() : null;
        bottomAnchor.rect = bottomAnchor.target ? bottomAnchor.target.GetComponent<UIRect>() : null;
        topAnchor.rect = topAnchor.target ? topAnchor.target.GetComponent<UIRect>() : null;
    }

    /// <summary>Places the rect by its anchors (nothing to do for a rect without anchors).</summary>
    public virtual void UpdateAnchors()
    {
        if (isAnchored) OnAnchor();
    }

    protected virtual void OnAnchor() { }

    /// <summary>Restores links saved with the object (the game's wrappers override it); runs once, before the rect starts.</summary>
    protected virtual void doPreInit() { }

    protected virtual void Awake()
    {
        mGo = gameObject;
        mTrans = transform;
    }

    protected virtual void OnEnable()
    {
        if (mStarted) OnInit();
    }

    protected virtual void OnInit()
    {
        if (!mPreInited)
        {
            mPreInited = true;
            doPreInit();
        }
    }

    protected virtual void OnDisable() { }

    /// <summary>Every frame: OnUpdate (animated widgets advance there).</summary>
    protected void Update()
    {
        if (!mStarted) return;
        OnUpdate();
    }

    protected virtual void OnUpdate() { }

    protected void Start()
    {
        mStarted = true;
        OnInit();
        OnStart();
    }

    protected abstract void OnStart();
}

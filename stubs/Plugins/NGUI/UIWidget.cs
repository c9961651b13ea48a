// NGUI stand-in (UI plug-in replacement): UIWidget, a rectangle of the UI holding its colour, alpha, size, pivot and depth; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
        BasedOnHeight,
    }

    public delegate void OnDimensionsChanged();

    [HideInInspector][SerializeField] protected Color mColor = Color.white;
    [HideInInspector][SerializeField] protected Pivot mPivot = Pivot.Center;
    [HideInInspector][SerializeField] protected int mWidth = 100;
    [HideInInspector][SerializeField] protected int mHeight = 100;
    [HideInInspector][SerializeField] protected int mDepth = 0;

    public OnDimensionsChanged onChange;

    public bool autoResizeBoxCollider = false;
    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
    public float aspectRatio = 1f;

    [System.NonSerialized] public UIPanel panel;

    protected bool mChanged = true;
    protected bool mIsVisible = true;
    protected Material mMat;
    protected Texture mTex;
    protected Shader mShader;
    protected Vector3[] mCorners = new Vector3[4];
    [HideInInspector][SerializeField] protected Vector4 mDrawRegion = new Vector4(0f, 0f, 1f, 1f);

    /// <summary>The part of the rectangle that is shown (0..1 per side: left, bottom, right, top); progress bars set it.</summary>
    public Vector4 drawRegion
    {
        get { return mDrawRegion; }
        set
        {
            if (mDrawRegion != value)
            {
                mDrawRegion = value;
                MarkAsChanged();
            }
        }
    }

    /// <summary>Whether the widget is a stand-in that draws nothing itself (UIVirtualWidget).</summary>
    public virtual bool isVirtual
    {
        get { return false; }
        set { }
    }

    public virtual Color color
    {
        get { return mColor; }
        set
        {
            if (mColor != value)
            {
                mColor = value;
                Invalidate(true);
            }
        }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set
        {
            if (mColor.a != value)
            {
                mColor.a = value;
                Invalidate(true);
            }
        }
    }

    public bool isVisible { get { return mIsVisible && finalAlpha > 0.001f && NGUITools.GetActive(this); } }

    public virtual Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot != value)
            {
                Vector3 before = worldCorners[0];
                mPivot = value;
                mChanged = true;
                Vector3 after = worldCorners[0];
                Transform t = cachedTransform;
                Vector3 pos = t.position;
                float z = t.localPosition.z;
                pos.x += (before.x - after.x);
                pos.y += (before.y - after.y);
                cachedTransform.position = pos;
                pos = cachedTransform.localPosition;
                pos.x = Mathf.Round(pos.x);
                pos.y = Mathf.Round(pos.y);
                pos.z = z;
                cachedTransform.localPosition = pos;
            }
        }
    }

    public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(pivot); } }

    public virtual int minWidth { get { return 2; } }

    public virtual int minHeight { get { return 2; } }

    public virtual int width
    {
        get { return mWidth; }
        set
        {
            int min = minWidth;
            if (value < min) value = min;
            if (mWidth != value)
            {
                mWidth = value;
                if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
                MarkAsChanged();
                if (autoResizeBoxCollider) ResizeCollider();
                if (onChange != null) onChange();
            }
        }
    }

    public virtual int height
    {
        get { return mHeight; }
        set
        {
            int min = minHeight;
            if (value < min) value = min;
            if (mHeight != value)
            {
                mHeight = value;
                if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
                MarkAsChanged();
                if (autoResizeBoxCollider) ResizeCollider();
                if (onChange != null) onChange();
            }
        }
    }

    public int depth
    {
        get { return mDepth; }
        // Only the changed flag is set here. NGUI's setter also takes the widget out of its panel
        // and adds it back, so the panel's draw order follows the new depth.
        set
        {
            if (mDepth != value)
            {
                mDepth = value;
                mChanged = true;
            }
        }
    }

    [HideInInspector][SerializeField] protected int mDepthSize = 1;

    /// <summary>How many depth slots the widget takes (wrappers that stack several draw layers use more than one).</summary>
    public int depthSize
    {
        get { return mDepthSize; }
        set { mDepthSize = value; }
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector2 offset = pivotOffset;
            float x0 = -offset.x * mWidth;
            float y0 = -offset.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            mCorners[0] = new Vector3(x0, y0);
            mCorners[1] = new Vector3(x0, y1);
            mCorners[2] = new Vector3(x1, y1);
            mCorners[3] = new Vector3(x1, y0);
            return mCorners;
        }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            Vector3[] local = localCorners;
            Vector3[] corners = new Vector3[4];
            Transform t = cachedTransform;
            for (int i = 0; i < 4; ++i) corners[i] = t.TransformPoint(local[i]);
            return corners;
        }
    }

    public Vector3 localCenter
    {
        get
        {
            Vector3[] cr = localCorners;
            return Vector3.Lerp(cr[0], cr[2], 0.5f);
        }
    }

    /// <summary>The drawn area in local space: x, y the bottom-left corner, z, w the top-right.</summary>
    public virtual Vector4 drawingDimensions
    {
        get
        {
            Vector2 offset = pivotOffset;
            float x0 = -offset.x * mWidth;
            float y0 = -offset.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            Vector4 dr = mDrawRegion;
            return new Vector4(
                dr.x == 0f ? x0 : Mathf.Lerp(x0, x1, dr.x),
                dr.y == 0f ? y0 : Mathf.Lerp(y0, y1, dr.y),
                dr.z == 1f ? x1 : Mathf.Lerp(x0, x1, dr.z),
                dr.w == 1f ? y1 : Mathf.Lerp(y0, y1, dr.w));
        }
    }

    public Color32 drawingColor
    {
        get
        {
            Color c = mColor;
            c.a = finalAlpha;
            return c;
        }
    }

    public virtual Vector4 border
    {
        get { return Vector4.zero; }
        set { }
    }

    public virtual Material material
    {
        get { return mMat; }
        set
        {
            if (mMat != value)
            {
                mMat = value;
                MarkAsChanged();
            }
        }
    }

    public virtual Texture mainTexture
    {
        get
        {
            Material mat = material;
            return (mat != null) ? mat.mainTexture : mTex;
        }
        set { mTex = value; MarkAsChanged(); }
    }

    public virtual Shader shader
    {
        get
        {
            Material mat = material;
            return (mat != null) ? mat.shader : mShader;
        }
        set { mShader = value; MarkAsChanged(); }
    }

    public void SetRect(float x, float y, float width, float height)
    {
        Vector2 po = pivotOffset;
        float fx = Mathf.Lerp(x, x + width, po.x);
        float fy = Mathf.Lerp(y, y + height, po.y);
        int finalWidth = Mathf.FloorToInt(width + 0.5f);
        int finalHeight = Mathf.FloorToInt(height + 0.5f);
        if (po.x == 0.5f) finalWidth = ((finalWidth >> 1) << 1);
        if (po.y == 0.5f) finalHeight = ((finalHeight >> 1) << 1);
        Transform t = cachedTransform;
        Vector3 pos = t.localPosition;
        pos.x = Mathf.Floor(fx + 0.5f);
        pos.y = Mathf.Floor(fy + 0.5f);
        if (finalWidth < minWidth) finalWidth = minWidth;
        if (finalHeight < minHeight) finalHeight = minHeight;
        t.localPosition = pos;
        this.width = finalWidth;
        this.height = finalHeight;
    }

    /// <summary>Sizes the BoxCollider on the widget to the widget's rectangle.</summary>
    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null) NGUITools.UpdateWidgetCollider(box, this);
    }

    /// <summary>
    /// includeChildren is ignored and only the changed flag is set. NGUI also recomputes the
    /// widget's final alpha and visibility, and with includeChildren it invalidates the children
    /// too.
    /// </summary>
    public override void Invalidate(bool includeChildren)
    {
        mChanged = true;
    }

    /// <summary>
    /// frameID is ignored, so the parent chain is walked on every call, and the result is just the
    /// parent's final alpha times this colour's alpha. NGUI caches the value per frame and forces 0
    /// for a widget it has marked invisible.
    /// </summary>
    public override float CalculateFinalAlpha(int frameID)
    {
        UIRect pt = parent;
        finalAlpha = (pt != null) ? pt.CalculateFinalAlpha(frameID) * mColor.a : mColor.a;
        return finalAlpha;
    }

    public virtual void MarkAsChanged()
    {
        mChanged = true;
    }

    /// <summary>Asks for the widget's geometry to be rebuilt.</summary>
    public void SetDirty()
    {
        mChanged = true;
    }

    /// <summary>Panel that would draw the widget: the nearest UIPanel above it.</summary>
    public UIPanel CreatePanel()
    {
        // Only the hierarchy is searched, and the widget is not added to the panel found. NGUI's
        // CreatePanel makes a panel when none exists and registers the widget with it.
        if (panel == null) panel = UIPanel.Find(cachedTransform);
        return panel;
    }

    /// <summary>Sets the panel without searching the hierarchy.</summary>
    public void setCachedPanel(UIPanel value)
    {
        panel = value;
    }

    public override void ParentHasChanged()
    {
        base.ParentHasChanged();
        panel = null;
        CreatePanel();
    }

    public virtual void MakePixelPerfect()
    {
        Vector3 pos = cachedTransform.localPosition;
        pos.z = Mathf.Round(pos.z);
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        cachedTransform.localPosition = pos;
        Vector3 ls = cachedTransform.localScale;
        cachedTransform.localScale = new Vector3(Mathf.Sign(ls.x), Mathf.Sign(ls.y), 1f);
    }

    /// <summary>Fills the vertex buffers; widgets draw nothing here.</summary>
    public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }

    /// <summary>
    /// Empty here, so anchors never move or resize the widget. NGUI places the widget's edges from
    /// its anchors.
    /// </summary>
    protected override void OnAnchor() { }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnInit()
    {
        base.OnInit();
        if (panel == null) CreatePanel();
        if (panel != null) panel.AddWidget(this);
    }

    protected override void OnStart()
    {
        CreatePanel();
    }

    protected override void OnDisable()
    {
        if (panel != null) panel.RemoveWidget(this);
        base.OnDisable();
    }

    protected virtual void OnDestroy()
    {
        if (panel != null) panel.RemoveWidget(this);
    }

    static public int FullCompareFunc(UIWidget left, UIWidget right)
    {
        int val = UIPanel.CompareFunc(left.panel, right.panel);
        return (val == 0) ? PanelCompareFunc(left, right) : val;
    }

    static public int PanelCompareFunc(UIWidget left, UIWidget right)
    {
        if (left.mDepth < right.mDepth) return -1;
        if (left.mDepth > right.mDepth) return 1;
        return 0;
    }
}

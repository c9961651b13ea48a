// NGUI stand-in (UI plug-in replacement): UIPanel (a group of widgets with depth, priority band, alpha and clipping region; keeps its widget list, draws nothing) and UIDrawCall's clipping modes.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every enabled panel in the static list, sorted by depth. When usePanelPriority is set,
/// that depth includes a priority band, and ties are broken by instance id. The class also holds
/// each panel's alpha and clipping settings. The clip range plus the clip offset give
/// finalClipRegion, from which the corners, both visibility tests and the constrain offset are
/// worked out. With no clipping, the view is the screen size scaled by the root. Changing the clip
/// range or offset calls onClipMove. Widgets join and leave through AddWidget and RemoveWidget.
/// </summary>
public class UIDrawCall : MonoBehaviour
{
    public enum Clipping : int
    {
        None = 0,
        TextureMask = 1,
        SoftClip = 3,
        ConstrainButDontClip = 4,
    }
}

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    /// <summary>Size of one priority band: a panel's depth is panelPriority * PanelPriorityBase + localDepth when usePanelPriority is set.</summary>
    public const int PanelPriorityBase = 10000;

    static public List<UIPanel> list = new List<UIPanel>();

    public OnClippingMoved onClipMove;

    public bool cullWhileDragging = true;
    public bool softBorderPadding = true;

    /// <summary>Sort by priority band (panelPriority) instead of the plain depth.</summary>
    [HideInInspector] public bool usePanelPriority = false;
    [HideInInspector] public int panelPriority = -1;
    /// <summary>Whether the window manager hands this panel a running local depth (true) or keeps its origin depth.</summary>
    [HideInInspector] public bool localDepthDynamicSort = true;
    /// <summary>The local depth the panel had when it woke.</summary>
    [HideInInspector] public int originLocalDepth = 0;

    [System.NonSerialized] public List<UIWidget> widgets = new List<UIWidget>();

    [HideInInspector][SerializeField] float mAlpha = 1f;
    [HideInInspector][SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [HideInInspector][SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [HideInInspector][SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
    [HideInInspector][SerializeField] int mDepth = 0;
    [HideInInspector][SerializeField] int mSortingOrder = 0;
    [HideInInspector][SerializeField] Vector2 mClipOffset = Vector2.zero;
    [HideInInspector][SerializeField] Texture2D mClipTexture = null;

    bool mOriginSet = false;

    public override float alpha
    {
        get { return mAlpha; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mAlpha != val) mAlpha = val;
        }
    }

    /// <summary>The depth within the panel's band.</summary>
    public int localDepth
    {
        get { return mDepth; }
        set
        {
            if (mDepth != value)
            {
                mDepth = value;
                list.Sort(CompareFunc);
            }
        }
    }

    /// <summary>Sorting depth: the band and local depth with usePanelPriority, else the local depth.</summary>
    public int depth
    {
        get { return (usePanelPriority && panelPriority >= 0) ? panelPriority * PanelPriorityBase + mDepth : mDepth; }
        set { localDepth = value; }
    }

    public int sortingOrder
    {
        get { return mSortingOrder; }
        set { mSortingOrder = value; }
    }

    public float width { get { return GetViewSize().x; } }

    public float height { get { return GetViewSize().y; } }

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set { mClipping = value; }
    }

    public bool hasClipping { get { return mClipping == UIDrawCall.Clipping.SoftClip || mClipping == UIDrawCall.Clipping.TextureMask; } }

    public Texture2D clipTexture
    {
        get { return mClipTexture; }
        set { mClipTexture = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (Mathf.Abs(mClipOffset.x - value.x) > 0.001f || Mathf.Abs(mClipOffset.y - value.y) > 0.001f)
            {
                mClipOffset = value;
                if (onClipMove != null) onClipMove(this);
            }
        }
    }

    /// <summary>Clipping rectangle: x, y the centre, z, w the size.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set
        {
            if (Mathf.Abs(mClipRange.x - value.x) > 0.001f || Mathf.Abs(mClipRange.y - value.y) > 0.001f ||
                Mathf.Abs(mClipRange.z - value.z) > 0.001f || Mathf.Abs(mClipRange.w - value.w) > 0.001f)
            {
                mClipRange = value;
                if (onClipMove != null) onClipMove(this);
            }
        }
    }

    /// <summary>The clipping rectangle moved by the clip offset.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            Vector2 size = GetViewSize();
            if (mClipping != UIDrawCall.Clipping.None)
                return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
            return new Vector4(0f, 0f, size.x, size.y);
        }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { mClipSoftness = value; }
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - 0.5f * cr.z;
            float y0 = cr.y - 0.5f * cr.w;
            float x1 = x0 + cr.z;
            float y1 = y0 + cr.w;
            return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            Transform t = cachedTransform;
            for (int i = 0; i < 4; ++i) c[i] = t.TransformPoint(c[i]);
            return c;
        }
    }

    /// <summary>Size of the visible area: the clipping size, or the screen size scaled by the root.</summary>
    public Vector2 GetViewSize()
    {
        if (mClipping != UIDrawCall.Clipping.None)
            return new Vector2(mClipRange.z, mClipRange.w);

        Vector2 size = new Vector2(Screen.width, Screen.height);
        UIRoot rt = root;
        if (rt != null) size *= rt.GetPixelSizeAdjustment(Screen.height);
        return size;
    }

    public override float CalculateFinalAlpha(int frameID)
    {
        UIRect pt = parent;
        finalAlpha = (pt != null) ? pt.CalculateFinalAlpha(frameID) * mAlpha : mAlpha;
        return finalAlpha;
    }

    static public int CompareFunc(UIPanel a, UIPanel b)
    {
        if (a != null && b != null)
        {
            if (a != b)
            {
                int da = a.depth;
                int db = b.depth;
                if (da < db) return -1;
                if (da > db) return 1;
                return (a.GetInstanceID() < b.GetInstanceID()) ? -1 : 1;
            }
            return 0;
        }
        if (a == null && b == null) return 0;
        return (a == null) ? -1 : 1;
    }

    /// <summary>The panel a transform's widgets belong to: the nearest UIPanel at or above it.</summary>
    static public UIPanel Find(Transform trans)
    {
        return Find(trans, false, -1);
    }

    static public UIPanel Find(Transform trans, bool createIfMissing)
    {
        return Find(trans, createIfMissing, -1);
    }

    /// <summary>
    /// The layer argument is not used in this stub, and a missing panel is added to the topmost
    /// transform. NGUI, when asked to create one, builds a new UI root with its own camera on that
    /// layer.
    /// </summary>
    static public UIPanel Find(Transform trans, bool createIfMissing, int layer)
    {
        UIPanel panel = null;
        while (panel == null && trans != null)
        {
            panel = trans.GetComponent<UIPanel>();
            if (panel != null) return panel;
            if (trans.parent == null) break;
            trans = trans.parent;
        }
        if (createIfMissing && trans != null)
        {
            panel = trans.gameObject.AddComponent<UIPanel>();
            trans.gameObject.layer = trans.gameObject.layer;
        }
        return panel;
    }

    public void AddWidget(UIWidget w)
    {
        if (w != null && !widgets.Contains(w)) widgets.Add(w);
    }

    public void RemoveWidget(UIWidget w)
    {
        if (w != null) widgets.Remove(w);
    }

    /// <summary>Whether a point (world space) lies inside the panel's clipping area.</summary>
    public bool IsVisible(Vector3 worldPos)
    {
        if (mAlpha < 0.001f) return false;
        if (mClipping == UIDrawCall.Clipping.None || mClipping == UIDrawCall.Clipping.ConstrainButDontClip) return true;
        Vector3[] corners = worldCorners;
        return worldPos.x >= corners[0].x && worldPos.x <= corners[2].x && worldPos.y >= corners[0].y && worldPos.y <= corners[2].y;
    }

    public bool IsVisible(UIWidget w)
    {
        if (mAlpha < 0.001f) return false;
        if (!w.enabled || !NGUITools.GetActive(w.gameObject) || w.alpha < 0.001f) return false;
        if (mClipping == UIDrawCall.Clipping.None || mClipping == UIDrawCall.Clipping.ConstrainButDontClip) return true;
        Vector3[] c = w.worldCorners;
        Vector3[] p = worldCorners;
        return !(c[2].x < p[0].x || c[0].x > p[2].x || c[2].y < p[0].y || c[0].y > p[2].y);
    }

    /// <summary>
    /// Refresh, SetDirty and RebuildAll do nothing in this stub. In NGUI they rebuild the panel's
    /// draw calls.
    /// </summary>
    public void Refresh() { }

    public void SetDirty() { }

    static public void RebuildAll() { }

    /// <summary>Moves the clipping area by the offset so the content appears to scroll.</summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        float offsetX = cr.z * 0.5f;
        float offsetY = cr.w * 0.5f;
        Vector2 minRect = new Vector2(min.x, min.y);
        Vector2 maxRect = new Vector2(max.x, max.y);
        Vector2 minArea = new Vector2(cr.x - offsetX, cr.y - offsetY);
        Vector2 maxArea = new Vector2(cr.x + offsetX, cr.y + offsetY);
        if (softBorderPadding && mClipping == UIDrawCall.Clipping.SoftClip)
        {
            minArea.x += mClipSoftness.x;
            minArea.y += mClipSoftness.y;
            maxArea.x -= mClipSoftness.x;
            maxArea.y -= mClipSoftness.y;
        }
        return NGUIMath.ConstrainRect(minRect, maxRect, minArea, maxArea);
    }

    protected override void Awake()
    {
        base.Awake();
        if (!mOriginSet)
        {
            mOriginSet = true;
            originLocalDepth = mDepth;
        }
    }

    protected override void OnEnable()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
            list.Sort(CompareFunc);
        }
        base.OnEnable();
    }

    protected override void OnInit()
    {
        base.OnInit();
        if (!list.Contains(this))
        {
            list.Add(this);
            list.Sort(CompareFunc);
        }
    }

    protected override void OnStart() { }

    protected override void OnDisable()
    {
        list.Remove(this);
        base.OnDisable();
    }

    void OnDestroy()
    {
        list.Remove(this);
    }
}

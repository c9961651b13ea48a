// NGUI stand-in (UI plug-in replacement): the tweens TweenPosition, TweenRotation, TweenScale, TweenAlpha and TweenFOV, each moving one value from 'from' to 'to'.
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Position")]
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    [HideInInspector]
    public bool worldSpace = false;

    Transform mTrans;
    UIRect mRect;

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    /// <summary>The position; an anchored rect is moved through NGUIMath.MoveRect so its anchors follow.</summary>
    public Vector3 value
    {
        get { return worldSpace ? cachedTransform.position : cachedTransform.localPosition; }
        set
        {
            if (mRect == null || !mRect.isAnchored || worldSpace)
            {
                if (worldSpace) cachedTransform.position = value;
                else cachedTransform.localPosition = value;
            }
            else
            {
                value -= cachedTransform.localPosition;
                NGUIMath.MoveRect(mRect, value.x, value.y);
            }
        }
    }

    void Awake() { mRect = GetComponent<UIRect>(); }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    static public TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        comp.FinishIfInstant();
        return comp;
    }

    static public TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
    {
        TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
        comp.worldSpace = worldSpace;
        comp.from = comp.value;
        comp.to = pos;
        comp.FinishIfInstant();
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }

    public override void SetEndToCurrentValue() { to = value; }
}

[AddComponentMenu("NGUI/Tween/Tween Rotation")]
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool quaternionLerp = false;
    /// <summary>Rotate about the object's own axes: the tweened angles are applied on top of the rotation it had when the tween first sampled.</summary>
    [HideInInspector]
    public bool selfAxis = false;

    Transform mTrans;
    bool mHasBase = false;
    Quaternion mBase = Quaternion.identity;

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    public Quaternion value
    {
        get { return cachedTransform.localRotation; }
        set { cachedTransform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        Quaternion rot = quaternionLerp ? Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor) :
            Quaternion.Euler(new Vector3(
                Mathf.Lerp(from.x, to.x, factor),
                Mathf.Lerp(from.y, to.y, factor),
                Mathf.Lerp(from.z, to.z, factor)));

        if (selfAxis)
        {
            if (!mHasBase)
            {
                mHasBase = true;
                mBase = cachedTransform.localRotation;
            }
            value = mBase * rot;
        }
        else value = rot;
    }

    static public TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        comp.FinishIfInstant();
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value.eulerAngles; }

    public override void SetEndToCurrentValue() { to = value.eulerAngles; }
}

[AddComponentMenu("NGUI/Tween/Tween Scale")]
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    /// <summary>Set by UIButtonScale: the button's collider keeps its size while the scale tweens, around colliderPivot.</summary>
    [HideInInspector]
    public bool keepColliderSize = false;
    [HideInInspector]
    public UIWidget.Pivot colliderPivot = UIWidget.Pivot.Center;

    Transform mTrans;

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    public Vector3 value
    {
        get { return cachedTransform.localScale; }
        set { cachedTransform.localScale = value; }
    }

    /// <summary>
    /// Only the scale is set. NGUI's TweenScale also has an updateTable option that repositions a
    /// parent UITable while the scale tweens; this stub has no such option.
    /// </summary>
    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    static public TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        comp.FinishIfInstant();
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }

    public override void SetEndToCurrentValue() { to = value; }
}

/// <summary>Tweens the local alpha of the wrapper on the object (UIWrapper, UISpriteWrapper, UILabelWrapper, then a mesh wrapper), or else a UIRect's alpha.</summary>
[AddComponentMenu("NGUI/Tween/Tween Alpha")]
public class TweenAlpha : UITweener
{
    [Range(0f, 1f)] public float from = 1f;
    [Range(0f, 1f)] public float to = 1f;

    bool mCached = false;
    [HideInInspector]
    public IUIWrapper cachedUIWrapper = null;
    [HideInInspector]
    public IMeshUIWrapper cachedMeshUIWrapper = null;
    UIRect mRect;

    /// <summary>Looks up what the alpha is written to.</summary>
    public void Cache()
    {
        mCached = true;
        cachedUIWrapper = null;
        cachedMeshUIWrapper = null;
        mRect = null;

        cachedUIWrapper = GetComponent<UIWrapper>();
        if (cachedUIWrapper == null) cachedUIWrapper = GetComponent<UISpriteWrapper>();
        if (cachedUIWrapper == null) cachedUIWrapper = GetComponent<UILabelWrapper>();
        if (cachedUIWrapper != null) return;

        cachedMeshUIWrapper = GetComponent<MeshUIWrapperBase>();
        if (cachedMeshUIWrapper == null) cachedMeshUIWrapper = GetComponent<MeshUIWrapperContainer>();
        if (cachedMeshUIWrapper == null) cachedMeshUIWrapper = GetComponentInChildren<MeshUIWrapperBase>();
        if (cachedMeshUIWrapper == null) cachedMeshUIWrapper = GetComponentInChildren<MeshUIWrapperContainer>();
        if (cachedMeshUIWrapper != null) return;

        mRect = GetComponent<UIRect>();
        if (mRect == null) mRect = GetComponentInChildren<UIRect>();
    }

    /// <summary>
    /// If Cache finds no wrapper and no UIRect, reads return 1 and writes are dropped. NGUI's
    /// TweenAlpha also falls back to a SpriteRenderer's colour or a renderer material's colour.
    /// </summary>
    public float value
    {
        get
        {
            if (!mCached) Cache();
            if (cachedUIWrapper != null) return cachedUIWrapper.localAlpha;
            if (cachedMeshUIWrapper != null) return cachedMeshUIWrapper.localAlpha;
            if (mRect != null) return mRect.alpha;
            return 1f;
        }
        set
        {
            if (!mCached) Cache();
            if (cachedUIWrapper != null) cachedUIWrapper.localAlpha = value;
            else if (cachedMeshUIWrapper != null) cachedMeshUIWrapper.localAlpha = value;
            else if (mRect != null) mRect.alpha = value;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        cachedUIWrapper = null;
        cachedMeshUIWrapper = null;
        mRect = null;
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    static public TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.FinishIfInstant();
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }

    public override void SetEndToCurrentValue() { to = value; }
}

[AddComponentMenu("NGUI/Tween/Tween Field of View")]
public class TweenFOV : UITweener
{
    public float from = 45f;
    public float to = 45f;

    Camera mCam;

    public Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

    /// <summary>
    /// Without a Camera on the object, this reads 0 and drops writes. NGUI's TweenFOV uses the
    /// camera directly and would fail with a null reference.
    /// </summary>
    public float value
    {
        get { return cachedCamera != null ? cachedCamera.fieldOfView : 0f; }
        set { if (cachedCamera != null) cachedCamera.fieldOfView = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    static public TweenFOV Begin(GameObject go, float duration, float to)
    {
        TweenFOV comp = UITweener.Begin<TweenFOV>(go, duration);
        comp.from = comp.value;
        comp.to = to;
        comp.FinishIfInstant();
        return comp;
    }

    public override void SetStartToCurrentValue() { from = value; }

    public override void SetEndToCurrentValue() { to = value; }
}

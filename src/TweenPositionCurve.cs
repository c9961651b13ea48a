using UnityEngine;

/// <summary>
/// Move the object between two points in a curved line.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Position Curve")]
public class TweenPositionCurve : UITweener
{
    public Vector3 from;
    public Vector3 to;
    /// <summary>
    /// apex is an offset from 'from'; from + apex is the control point of the curve.
    /// </summary>
    public Vector3 apex;

    public bool moveByHandle = false;
    public Vector3 fromHandle;
    public Vector3 toHandle;
    [HideInInspector]
    public bool worldSpace = false;


    Transform mTrans;
    UIRect mRect;


    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null) mTrans = transform;
            return mTrans;
        }
    }

    public Vector3 value { get { return worldSpace ? cachedTransform.position : cachedTransform.localPosition; } set { if (mRect == null || !mRect.isAnchored || worldSpace) { if (worldSpace) cachedTransform.position = value; else cachedTransform.localPosition = value; } else { value -= cachedTransform.localPosition; NGUIMath.MoveRect(mRect, value.x, value.y); } } }

    void Awake() { mRect = GetComponent<UIRect>(); }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        mRect = null;
    }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (!moveByHandle)
        {
            float n1, n2, n3;
            Vector3 tmp = from * (1f - factor) + to * factor;

            // Per axis, a quadratic curve through from + apex; axes with a zero apex move
            // linearly. E.g. from.y 0, to.y 0, apex.y 10: at factor 0.5, y is 5, so the peak
            // reaches half of apex.
            if (apex.x != 0f)
            {
                n1 = Mathf.Lerp(from.x, from.x + apex.x, factor);
                n2 = Mathf.Lerp(from.x + apex.x, to.x, factor);
                n3 = Mathf.Lerp(n1, n2, factor);
                tmp.x = n3;
            }

            if (apex.y != 0f)
            {
                n1 = Mathf.Lerp(from.y, from.y + apex.y, factor);
                n2 = Mathf.Lerp(from.y + apex.y, to.y, factor);
                n3 = Mathf.Lerp(n1, n2, factor);
                tmp.y = n3;
            }

            if (apex.z != 0f)
            {
                n1 = Mathf.Lerp(from.z, from.z + apex.z, factor);
                n2 = Mathf.Lerp(from.z + apex.z, to.z, factor);
                n3 = Mathf.Lerp(n1, n2, factor);
                tmp.z = n3;
            }
            value = tmp;
        }
        else
        {
            // Starts at 'from' and ends at 'to'. At factor 0.5 the position is the average of
            // from, fromHandle, toHandle and to.
            Vector3 tmp1 = Vector3.Lerp(from, fromHandle, factor);
            Vector3 tmp2 = Vector3.Lerp(toHandle, to, factor);

            value = Vector3.Lerp(tmp1, tmp2, factor);
        }
    }

    /// <summary>
    /// Starts from the current position and leaves apex and handles as they are. A duration of zero
    /// or less jumps straight to pos and disables the tween.
    /// </summary>
    static public TweenPositionCurve Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPositionCurve comp = UITweener.Begin<TweenPositionCurve>(go, duration);
        comp.from = comp.value;
        comp.to = pos;

        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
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

/*
 * Moves an object around a target Transform. The angle, the radius and a fixed third coordinate
 * are each interpolated from their from value to their to value. The angle is turned into a 2D
 * offset on the plane chosen by dir, and that offset is added to the target's position. When
 * worldSpace is off, the target's position is first brought into the parent's local space.
 * Positions are written through value, which moves anchored UIRects with NGUIMath.MoveRect.
 */
using UnityEngine;

/// <summary>
/// Move the object along a circle around a target point.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Position Circle")]
public class TweenPositionCircle : UITweener
{
    /// <summary>
    /// Selects the plane the circle lies in. The axis left out of the plane receives the
    /// interpolated third value.
    /// </summary>
    public Direction dir = Direction.XZ;
    public float from; //圆周度
    public float to; //圆周度
    public float distanceFrom; //当前离目标点的距离
    public float distanceTo; //当前离目标点的距离
    public float thirdFrom;
    public float thirdTo;
    public Transform target; //作为圆心的目标点
    [HideInInspector]
    public bool worldSpace = false;


    Transform mTrans;
    UIRect mRect;

    public enum Direction
    {
        XY,
        XZ,
        YZ
    }

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null) mTrans = transform;
            return mTrans;
        }
    }

    /// <summary>
    /// When worldSpace is off and the UIRect is anchored, the new position is turned into a delta
    /// from the current local position. Only its x and y are applied, so that the anchors move with
    /// the rect.
    /// </summary>
    public Vector3 value { get { return worldSpace ? cachedTransform.position : cachedTransform.localPosition; } set { if (mRect == null || !mRect.isAnchored || worldSpace) { if (worldSpace) cachedTransform.position = value; else cachedTransform.localPosition = value; } else { value -= cachedTransform.localPosition; NGUIMath.MoveRect(mRect, value.x, value.y); } } }

    /// <summary>
    /// mRect may be null, and then the setter writes the Transform directly.
    /// </summary>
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
        // target must be assigned, because its position is read on every update.
        float dis = distanceTo * factor + distanceFrom * (1 - factor);
        float degree = to * factor + from * (1 - factor);
        float tmpThird = thirdTo * factor + thirdFrom * (1 - factor);
        Vector3 targetPos = target.transform.position;
        if (!worldSpace && cachedTransform.parent != null) targetPos = cachedTransform.parent.InverseTransformPoint(targetPos);
        Vector2 deltaPos = Vector2.zero;
        // Wraps the angle into [0, 360). For example, -30 becomes 330.
        while (degree < 0f)
        {
            degree += 360f;
        }
        while (degree >= 360f)
        {
            degree -= 360f;
        }
        // Angles are measured clockwise from the second plane axis. At 0 degrees the offset is (0,
        // dis), and at 90 degrees it is (dis, 0).
        if (degree == 0f)
        {
            deltaPos.y += dis;
        }
        else if (degree == 90f)
        {
            deltaPos.x += dis;
        }
        else if (degree == 180f)
        {
            deltaPos.y -= dis;
        }
        else if (degree == 270f)
        {
            deltaPos.x -= dis;
        }
        else
        {
            // Each quadrant reduces the angle to 0–90 degrees and restores the signs, which gives
            // (sin θ·dis, cos θ·dis). For example, 330 degrees becomes 30, which gives x =
            // -0.5·dis and y ≈ 0.866·dis.
            float radian = 0f;
            if (degree > 0f && degree < 90f)
            {
                radian = degree * (Mathf.PI / 180f);
                deltaPos.x += Mathf.Sin(radian) * dis;
                deltaPos.y += Mathf.Cos(radian) * dis;
            }
            else if (degree > 90f && degree < 180f)
            {
                degree = 180f - degree;
                radian = degree * (Mathf.PI / 180f);
                deltaPos.x += Mathf.Sin(radian) * dis;
                deltaPos.y -= Mathf.Cos(radian) * dis;
            }
            else if (degree > 180f && degree < 270f)
            {
                degree = degree - 180f;
                radian = degree * (Mathf.PI / 180f);
                deltaPos.x -= Mathf.Sin(radian) * dis;
                deltaPos.y -= Mathf.Cos(radian) * dis;
            }
            else
            {
                degree = 360f - degree;
                radian = degree * (Mathf.PI / 180f);
                deltaPos.x -= Mathf.Sin(radian) * dis;
                deltaPos.y += Mathf.Cos(radian) * dis;
            }
        }
        // The third coordinate is the interpolated value itself. It is not added to the target's
        // position.
        if (dir == Direction.XY)
        {
            value = new Vector3(targetPos.x + deltaPos.x, targetPos.y + deltaPos.y, tmpThird);
        }
        else if (dir == Direction.XZ)
        {
            value = new Vector3(targetPos.x + deltaPos.x, tmpThird, targetPos.z + deltaPos.y);
        }
        else if (dir == Direction.YZ)
        {
            value = new Vector3(tmpThird, targetPos.y + deltaPos.x, targetPos.z + deltaPos.y);
        }
    }
}

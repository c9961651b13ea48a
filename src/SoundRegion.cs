/*
 * Describes a 3D sound region from marker transforms and tests whether a point lies inside it.
 * init copies the marker positions into cached points once, and containsPoint calls it on demand,
 * so tests also work before Start. Every shape is a vertical slab that rises m_height from the
 * start point's y, with a Box, Cylinder, Triangle or Quad footprint in the x-z plane; any other
 * type passes on height alone. The two half-plane helpers test a point against a slanted side of a
 * Quad.
 */
using UnityEngine;
using CyviDor;
public class SoundRegion : MonoBehaviour {
    [HideInInspector]
    [SerializeField]
    private SceneRegionData.RegionType m_type;
    [SerializeField]
    [HideInInspector]
    private Transform m_start;
    [HideInInspector]
    [SerializeField]
    private Transform m_middle;
    [HideInInspector]
    [SerializeField]
    private Transform m_end;
    [SerializeField]
    [HideInInspector]
    private Transform m_extra;
    [SerializeField]
    [HideInInspector]
    private float m_radius;
    [HideInInspector]
    [SerializeField]
    private float m_height;
    /// <summary>
    /// Not serialized, so each run recomputes the points from the transforms on first use; after
    /// that, moving a marker does not change the region.
    /// </summary>
    private bool m_init = false;
    
    [HideInInspector]
    [SerializeField]
    private Vector3 m_startPoint = Vector3.zero;
    [SerializeField]
    [HideInInspector]
    private Vector3 m_middlePoint = Vector3.zero;
    [SerializeField]
    [HideInInspector]
    private Vector3 m_endPoint = Vector3.zero;
    [HideInInspector]
    [SerializeField]
    private Vector3 m_extraPoint = Vector3.zero;
    [HideInInspector]
    public int buildingType = 0;
    [HideInInspector]
    public int islandId = 0;
    [HideInInspector]
    public bool audioKeyTrigger = false;
    [HideInInspector]
    public int audioKeySceneId = 0;
    [HideInInspector]
    public int audioKeyPart = 0;
    [HideInInspector]
    public int audioKeyBuilding = 0;
    [HideInInspector]
    public int audioKeyLanding = 0;
    public SceneRegionData.RegionType type
    {
        get { return m_type; }
        set { m_type = value; }
    }
    public Transform start
    {
        get { return m_start; }
        set { m_start = value; }
    }
    public Transform middle
    {
        get { return m_middle; }
        set { m_middle = value; }
    }
    public Transform end
    {
        get { return m_end; }
        set { m_end = value; }
    }
    public Transform extra
    {
        get { return m_extra; }
        set { m_extra = value; }
    }
    public float radius
    {
        get { return m_radius; }
        set { m_radius = value; }
    }
    public float height
    {
        get { return m_height; }
        set { m_height = value; }
    }
    void Start()
    {
        init();
    }
    protected void init()
    {
        if (m_init)
        {
            return;
        }
        m_init = true;
        m_startPoint = m_start == null ? Vector3.zero : m_start.position;
        m_middlePoint = m_middle == null ? Vector3.zero : m_middle.position;
        m_endPoint = m_end == null ? Vector3.zero : m_end.position;
        m_extraPoint = m_extra == null ? Vector3.zero : m_extra.position;
    }
    public bool containsPoint(Vector3 point)
    {
        this.init();
        // Height check for every shape: a start y of 2 and a height of 3 accept y from 2 to 5,
        // both ends included.
        if (point.y < m_startPoint.y || point.y > m_startPoint.y + m_height)
        {
            return false;
        }
        if (m_type == SceneRegionData.RegionType.Box)
        {
            // Box: start is the corner with the least x and the most z, and end is the corner with
            // the most x and the least z.
            if (point.x < m_startPoint.x || point.x > m_endPoint.x)
            {
                return false;
            }
            if (point.z < m_endPoint.z || point.z > m_startPoint.z)
            {
                return false;
            }
        }
        else if (m_type == SceneRegionData.RegionType.Cylinder)
        {
            // Cylinder: start is the center, and only horizontal distance counts because height
            // was checked above.
            float dis = Vector2.Distance(new Vector2(point.x, point.z), new Vector2(m_startPoint.x, m_startPoint.z));
            if (dis > m_radius)
            {
                return false;
            }
        }
        else if (m_type == SceneRegionData.RegionType.Triangle)
        {
            // Triangle: start is the top apex (most z), middle the left vertex and end the right
            // vertex. The point must lie within their ranges, then on the inner side of the apex
            // edge on its own side.
            if (point.z > m_startPoint.z)
            {
                return false;
            }
            if (point.z < m_endPoint.z && point.z < m_middlePoint.z)
            {
                return false;
            }
            if (point.x < m_middlePoint.x)
            {
                return false;
            }
            if (point.x > m_endPoint.x)
            {
                return false;
            }
            // Angles are measured from the z axis at the apex. Example: with start (0,0,10) and
            // middle (-5,0,0), the edge angle is atan(5/10)≈0.46. Point (-2,0,5) gives
            // atan(2/5)≈0.38 and is inside; point (-4,0,8) gives atan(4/2)≈1.11 and is outside. A
            // point directly below the apex (x equal to start x) skips both angle tests.
            if (point.x < m_startPoint.x)
            {
                float tmpDis = Mathf.Abs(m_middlePoint.z - m_startPoint.z);
                float middleAngle = tmpDis == 0 ? 0 : Mathf.Atan(Mathf.Abs(m_middlePoint.x - m_startPoint.x) / tmpDis);
                tmpDis = Mathf.Abs(point.z - m_startPoint.z);
                float curAngle = tmpDis == 0 ? 0 : Mathf.Atan(Mathf.Abs(point.x - m_startPoint.x) / tmpDis);
                if (curAngle > middleAngle)
                {
                    return false;
                }
            }
            else if (point.x > m_startPoint.x)
            {
                float tmpDis = Mathf.Abs(m_endPoint.z - m_startPoint.z);
                float middleAngle = tmpDis == 0 ? 0 : Mathf.Atan(Mathf.Abs(m_endPoint.x - m_startPoint.x) / tmpDis);
                tmpDis = Mathf.Abs(point.z - m_startPoint.z);
                float curAngle = tmpDis == 0 ? 0 : Mathf.Atan(Mathf.Abs(point.x - m_startPoint.x) / tmpDis);
                if (curAngle > middleAngle)
                {
                    return false;
                }
            }
        }
        else if (m_type == SceneRegionData.RegionType.Quad)
        {
            // Quad: start is top-left, middle bottom-left, end top-right and extra bottom-right.
            // This first rejects points outside the outer box around all four corners.
            if (point.x < m_startPoint.x && point.x < m_middlePoint.x)
            {
                return false;
            }
            if (point.x > m_endPoint.x && point.x > m_extraPoint.x)
            {
                return false;
            }
            if (point.z > m_startPoint.z && point.z > m_endPoint.z)
            {
                return false;
            }
            if (point.z < m_middlePoint.z && point.z < m_extraPoint.z)
            {
                return false;
            }
            // Accepts at once inside the inner rectangle: x between the larger left x and the
            // smaller right x, and z between the larger bottom z and the smaller top z.
            if (point.x >= m_startPoint.x && point.x >= m_middlePoint.x && point.x <= m_endPoint.x && point.x <= m_extraPoint.x && point.z >= m_middlePoint.z && point.z >= m_extraPoint.z && point.z <= m_startPoint.z && point.z <= m_endPoint.z)
            {
                return true;
            }
            // Each slanted side is then tested. A side is skipped when its two corners share the
            // coordinate the helper branches on, because both helpers return true for such a pair.
            if (m_startPoint.x != m_middlePoint.x && isPointInHorizonHalf(m_startPoint, m_middlePoint, point, true))
            {
                return false;
            }
            if (m_extraPoint.x != m_endPoint.x && isPointInHorizonHalf(m_extraPoint, m_endPoint, point, false))
            {
                return false;
            }
            if (m_endPoint.z != m_startPoint.z && isPointInVerticalHalf(m_endPoint, m_startPoint, point, true))
            {
                return false;
            }
            if (m_middlePoint.z != m_extraPoint.z && isPointInVerticalHalf(m_middlePoint, m_extraPoint, point, false))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Side test for a Quad's left or right side. Measuring from the endpoint with the smaller x,
    /// it compares the unsigned angle of the point's offset with the angle of the side. The
    /// reference is the back axis (-z) when that endpoint is start and the forward axis (+z) when
    /// it is end. containsPoint rejects the point when this returns true.
    /// </summary>
    protected bool isPointInHorizonHalf(Vector3 start, Vector3 end, Vector3 point, bool leftOrRight)
    {
        if (start.x < end.x)
        {
            Vector3 dir = end - start;
            dir.y = 0;
            // Example, left side from start (0,0,10) to middle (2,0,0): the side angle is
            // atan(2/10)≈11.3°. Point (0.5,0,5) gives 5.7°, which is not larger, so the result is
            // true (rejected); point (1.5,0,5) gives 16.7°, which is larger, so the result is
            // false.
            Vector3 curDir = new Vector3(point.x - start.x, 0, point.z - start.z);
            float baseAngle = Vector3.Angle(dir, Vector3.back);
            float curAngle = Vector3.Angle(curDir, Vector3.back);
            if (leftOrRight)
            {
                if (curAngle > baseAngle)
                {
                    return false;
                }
            }
            else
            {
                if (curAngle < baseAngle)
                {
                    return false;
                }
            }
        }
        else if (start.x > end.x)
        {
            Vector3 dir = start - end;
            dir.y = 0;
            Vector3 curDir = new Vector3(point.x - end.x, 0, point.z - end.z);
            float baseAngle = Vector3.Angle(dir, Vector3.forward);
            float curAngle = Vector3.Angle(curDir, Vector3.forward);
            if (leftOrRight)
            {
                if (curAngle > baseAngle)
                {
                    return false;
                }
            }
            else
            {
                if (curAngle < baseAngle)
                {
                    return false;
                }
            }
        }
        // Equal x values fall through to true, which is why containsPoint skips such sides.
        return true;
    }
    /// <summary>
    /// Same test for a top or bottom side with z in place of x: the pivot is the endpoint with the
    /// smaller z, and the reference axes are left (-x) or right (+x).
    /// </summary>
    protected bool isPointInVerticalHalf(Vector3 start, Vector3 end, Vector3 point, bool topOrBottom)
    {
        if (start.z < end.z)
        {
            Vector3 dir = end - start;
            dir.y = 0;
            Vector3 curDir = new Vector3(point.x - start.x, 0, point.z - start.z);
            float baseAngle = Vector3.Angle(dir, Vector3.left);
            float curAngle = Vector3.Angle(curDir, Vector3.left);
            if (topOrBottom)
            {
                if (curAngle > baseAngle)
                {
                    return false;
                }
            }
            else
            {
                if (curAngle < baseAngle)
                {
                    return false;
                }
            }
        }
        else if (start.z > end.z)
        {
            Vector3 dir = start - end;
            dir.y = 0;
            Vector3 curDir = new Vector3(point.x - end.x, 0, point.z - end.z);
            float baseAngle = Vector3.Angle(dir, Vector3.right);
            float curAngle = Vector3.Angle(curDir, Vector3.right);
            if (topOrBottom)
            {
                if (curAngle > baseAngle)
                {
                    return false;
                }
            }
            else
            {
                if (curAngle < baseAngle)
                {
                    return false;
                }
            }
        }
        // Equal z values also return true here.
        return true;
    }
}

/*
 * Builds a flat ribbon mesh along a list of points and draws it through its own MeshRenderer and
 * MeshFilter, which Awake adds when they are missing. A redraw goes from updateWholeTexture or
 * updateTexture to drawTexture, which fills LineSegmentData entries in parseSegments, turns them
 * into quads in drawSegments and drawSegment, and uploads the buffers in applyTexture. Points and
 * widths are set first through the position methods and properties, and nothing is rebuilt until
 * an update call is made. Segment width ramps either linearly over the whole line or through three
 * bands, and the material can be sliced into start cap, body and end cap regions of U. After
 * dispose, updateTexture, drawTexture and clearTexture return early.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UIDrawingLineRenderer : MonoBehaviour,IDispose
{
    /// <summary>
    /// Per-segment state rebuilt by parseSegments: endpoints, the width at each end and unit side
    /// vectors. drawSegment overwrites cachedEnd* of a segment and cachedStart* of the following
    /// one with the shared joint direction, so these values hold only between a parseSegments call
    /// and the draw that follows it.
    /// </summary>
    public class LineSegmentData
    {
        /// <summary>
        /// Full width at the start; drawSegment offsets each edge by half of it.
        /// </summary>
        public float startWidth;
        public float endWidth;

        public Vector3 startPoint = Vector3.zero;
        public Vector3 endPoint = Vector3.zero;

        /// <summary>
        /// Unit side vectors at the start edge; outside camera mode left is the counter-clockwise
        /// perpendicular in the XY plane.
        /// </summary>
        public Vector3 cachedStartLeftDir = Vector3.zero;
        public Vector3 cachedStartRightDir = Vector3.zero;

        public Vector3 cachedEndLeftDir = Vector3.zero;
        public Vector3 cachedEndRightDir = Vector3.zero;
    }

    /// <summary>
    /// Generated mesh; Awake recreates it when the serialized reference is null, and dispose hands
    /// it to UIWrapperHelper.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    protected Mesh m_mesh;
    [HideInInspector]
    [SerializeField]
    protected MeshRenderer m_meshRenderer;
    [HideInInspector]
    [SerializeField]
    protected MeshFilter m_meshFilter;

    [SerializeField]
    protected Material m_material;

    [SerializeField]
    [HideInInspector]
    private Color m_color = Color.white;

    /// <summary>
    /// Kept apart from m_color: the alpha setter writes it into the material's _Color, while vertex
    /// colours use m_color unchanged.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    private float m_alpha = 1f;

    /// <summary>
    /// All stored points. Only the first m_positionCount of them are drawn, and m_positionCount
    /// must not exceed this count because parseSegments reads m_positions[i + 1] for every segment.
    /// </summary>
    [SerializeField]
    private List<Vector3> m_positions = new List<Vector3>();
    /// <summary>
    /// x is the width at the first point and y the width at the last when m_useLineWidth4 is off.
    /// </summary>
    [SerializeField]
    private Vector2 m_lineWidth = Vector2.zero;
    [SerializeField]
    private bool m_useLineWidth4 = false;
    /// <summary>
    /// Widths at four breakpoints (x, y, z, w), used when m_useLineWidth4 is on.
    /// </summary>
    [SerializeField]
    private Vector4 m_lineWidth4 = Vector4.zero;
    /// <summary>
    /// Fractions of the segment count where the y and z widths are reached. parseSegments reads
    /// only y and z; the first band always starts at segment 0 and the last ends at the final
    /// segment.
    /// </summary>
    [SerializeField]
    private Vector4 m_lineWidth4Percent = new Vector4(0,0.33f,0.66f,1f);
    /// <summary>
    /// U coordinates that divide the texture in sliced mode: the start cap spans U 0 to y, the body
    /// x to y and the end cap x to 1. With the defaults the body is a single column at U 0.33
    /// stretched along the line.
    /// </summary>
    [SerializeField]
    private Vector2 m_materialSlice = new Vector2(0.33f,0.33f);
    /// <summary>
    /// Lengths of the start cap (x) and end cap (y), in the same units as the positions, measured
    /// along each edge.
    /// </summary>
    [SerializeField]
    private Vector2 m_lineHeadSize = new Vector2(10f, 10f);

    [SerializeField]
    private bool m_sliceMaterial = true;

    /// <summary>
    /// When on and a main camera exists, side vectors come from the camera's forward and the line's
    /// overall direction instead of the flat XY perpendicular.
    /// </summary>
    [SerializeField]
    private bool m_lookAtCamera = false;

    /// <summary>
    /// Scratch buffers refilled on each draw; clearDatas empties them and applyTexture copies them
    /// into the arrays below.
    /// </summary>
    private List<Vector3> m_vertList = new List<Vector3>();
    private List<Vector2> m_uvList = new List<Vector2>();
    private List<Color> m_colList = new List<Color>();
    private List<int> m_indexList = new List<int>();

    /// <summary>
    /// Reused by copyArr while the element count stays the same; initMesh also seeds them with a
    /// placeholder quad.
    /// </summary>
    private Vector3[] m_vertArr;
    private Vector2[] m_uvArr;
    private Color[] m_colArr;
    private int[] m_indexArr;

    /// <summary>
    /// Pool of segment objects that only grows; entries past m_lineSegmentCount keep data from a
    /// longer earlier line.
    /// </summary>
    private List<LineSegmentData> m_lineSegments = new List<LineSegmentData>();

    private int m_lineSegmentCount = 0;
    /// <summary>
    /// Number of leading points to draw, set by setPositionCount or by updateWholeTexture from
    /// m_positions.Count.
    /// </summary>
    private int m_positionCount= 0;

    private bool m_disposed = false;

    /// <summary>
    /// Reuses serialized or existing mesh, renderer and filter, and adds components only when
    /// absent. The mesh is named with the instance ID and marked DontSave so the generated mesh is
    /// left out of saved scenes; it starts as the placeholder quad from initMesh.
    /// </summary>
    protected virtual void Awake()
    {
        string ID = GetInstanceID().ToString();
        if (m_mesh == null)
        {
            m_mesh = new Mesh();
            initMesh();
        }

        if (m_meshRenderer == null)
        {
            m_meshRenderer = gameObject.GetComponent<MeshRenderer>();
        }

        if (m_meshRenderer == null)
        {
            m_meshRenderer = gameObject.AddComponent<MeshRenderer>();
        }

        if (m_meshFilter == null)
        {
            m_meshFilter = gameObject.GetComponent<MeshFilter>();
        }

        if (m_meshFilter == null)
        {
            m_meshFilter = gameObject.AddComponent<MeshFilter>();
        }


        m_mesh.name = string.Format("DLMesh{0}", ID);
        m_mesh.hideFlags = HideFlags.DontSave;


        m_meshRenderer.hideFlags = HideFlags.None;
        m_meshFilter.hideFlags = HideFlags.None;

        m_meshRenderer.material = m_material;
        m_meshFilter.mesh = m_mesh;
    }

    /// <summary>
    /// Fills the mesh with a unit quad centred on the origin, two triangles over four white
    /// vertices, so it has valid content before the first draw.
    /// </summary>
    protected void initMesh()
    {
        m_vertArr = new Vector3[]{new Vector3(-0.5f, 0.5f, 0f),new Vector3(0.5f, 0.5f, 0f),new Vector3(0.5f, -0.5f, 0),new Vector3(-0.5f,-0.5f, 0), };
        m_uvArr = new Vector2[] { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0), };
        m_indexArr = new int[] { 0, 1, 2, 0, 3, 2 };
        m_colArr = new Color[] { Color.white, 
            Color.white, Color.white, Color.white };

        m_mesh.vertices = m_vertArr;
        m_mesh.uv = m_uvArr;
        m_mesh.triangles = m_indexArr;
        m_mesh.colors = m_colArr;
    }



    public Vector2 lineWidth
    {
        set { m_lineWidth = value; }
        get { return m_lineWidth; }
    }

    public bool useLineWidth4
    {
        get {return m_useLineWidth4;}
        set {m_useLineWidth4 = value;}
    }

    public Vector4 lineWidth4
    {
        set { m_lineWidth4 = value; }
        get { return m_lineWidth4; }
    }

    public Vector4 lineWidth4Percent
    {
        get { return m_lineWidth4Percent; }
        set { m_lineWidth4Percent = value; }
    }

    public bool sliceMaterial
    {
        get { return m_sliceMaterial; }
        set { m_sliceMaterial = value; }
    }

    public bool lookAtCamera
    {
        get { return m_lookAtCamera; }
        set { m_lookAtCamera = value; }
    }

    public Color color
    {
        set
        {
            m_color = value;
        }
        get
        {
            return m_color;
        }
    }

    /// <summary>
    /// Writes the new alpha straight into _Color of m_material, so every renderer sharing that
    /// material changes too; an equal value returns before the material is touched.
    /// </summary>
    public float alpha
    {
        set
        {
            if (m_alpha == value)
            {
                return;
            }
            m_alpha = value;
            var tmpColor = m_material.GetColor("_Color");
            tmpColor.a = m_alpha;
            m_material.SetColor("_Color",tmpColor);
        }
        get
        {
            return m_alpha;
        }
    }

    public void setMaterial(Material mat)
    {
        m_material = mat;
    }

    public Material getMaterial()
    {
        return m_material;
    }


    protected bool isRenderAvailable()
    {
        return true;	
    }

    /// <summary>
    /// Runs once: the flag makes later calls no-ops and makes updateTexture, drawTexture and
    /// clearTexture return early from then on. It then hides the renderer, drops the material and
    /// hands the mesh to UIWrapperHelper.instance.destroy.
    /// </summary>
    public void dispose(bool destroy)
    {
        if (m_disposed)
        {
            return;
        }
        m_disposed = true;

        clearTexture();
        if (m_meshRenderer != null)
        {
            m_meshRenderer.enabled = false;
            m_meshRenderer.material = null;
        }
        m_material = null;

        UIWrapperHelper.instance.destroy(m_mesh, false, true);
    }

    protected void clearDatas()
    {
        m_vertList.Clear();
        m_uvList.Clear();
        m_colList.Clear();
        m_indexList.Clear();
    }

    /// <summary>
    /// Empties the scratch buffers and hides the renderer with its material removed. The mesh keeps
    /// its last geometry, and applyTexture restores the material and renderer on the next
    /// successful draw.
    /// </summary>
    public virtual void clearTexture()
    {
        if (m_disposed)
        {
            return;
        }
        clearDatas();
        if (m_meshRenderer != null)
        {
            m_meshRenderer.enabled = false;
            m_meshRenderer.material = null;
        }
    }

    /// <summary>
    /// Draws every stored point by syncing m_positionCount to m_positions.Count before rebuilding.
    /// </summary>
    public void updateWholeTexture()
    {
        m_positionCount = m_positions.Count;

        updateTexture();
    }

    /// <summary>
    /// Rebuilds with the current m_positionCount, so a caller can draw only a prefix of the stored
    /// points after setPositionCount.
    /// </summary>
    public void updateTexture()
    {
        if (m_disposed)
        {
            return;
        }
        if (m_mesh == null)
        {
            return;
        }
        if (isRenderAvailable())
        {
            drawTexture();
        }
        else
        {
            clearTexture();
        }
    }

    /// <summary>
    /// Steps run in a fixed order: clear the buffers, parse segments, emit geometry, upload. With
    /// fewer than two points parseSegments fails and the renderer is hidden instead.
    /// </summary>
    protected void drawTexture()
    {
        if (m_disposed)
        {
            return;
        }
        if (m_mesh == null)
        {
            return;
        }
        clearDatas();
        if (parseSegments())
        {

            drawSegments(m_vertList, m_uvList, m_colList, m_indexList);
            applyTexture();
        }
        else
        {
            clearTexture();
        }
    }

    /// <summary>
    /// Clearing the mesh first drops the old triangles, so assigning a vertex array shorter than
    /// before leaves no indices pointing past it; vertices are assigned before triangles for the
    /// same reason.
    /// </summary>
    protected void applyTexture()
    {
        m_mesh.Clear();

        copyArr(ref m_vertArr, ref m_vertList);
        copyArr(ref m_uvArr, ref m_uvList);
        copyArr(ref m_indexArr, ref m_indexList);
        copyArr(ref m_colArr, ref m_colList);

        m_mesh.vertices = m_vertArr;
        m_mesh.uv = m_uvArr;
        m_mesh.triangles = m_indexArr;
        m_mesh.colors = m_colArr;

        // Restores what clearTexture removed, so a successful draw always shows the renderer;
        // bounds are then recalculated so culling matches the new geometry.
        m_meshRenderer.material = m_material; 
        m_meshRenderer.enabled = true;

        m_mesh.RecalculateBounds();
    }

    /// <summary>
    /// Copies into the cached array when its length equals the list count and allocates a new one
    /// only when the count changes or no array exists yet; for example, a line redrawn with the
    /// same number of points is copied in place.
    /// </summary>
    protected void copyArr<T>(ref T[] arr, ref List<T> list)
    {
        if (arr == null)
        {
            arr = list.ToArray();
        }
        else
        {
            if (arr.Length != list.Count)
            {
                arr = list.ToArray();
            }
            else
            {
                list.CopyTo(arr);
            }
        }
    }

    /// <summary>
    /// Recomputes the side vector of a pooled segment from its endpoints, passing the segment
    /// direction as both arguments, so in camera mode it can differ from the value parseSegments
    /// cached. index must be below the pool size or the list indexer throws.
    /// </summary>
    public Vector3 getPositionLeftDir(int index)
    {
        var segmentData = m_lineSegments[index];
        Vector3 dir = Vector3.Normalize(segmentData.endPoint - segmentData.startPoint);
        Vector3 leftDir = vectorRotateLeft90(dir, dir);        
        return leftDir;
    }

    public Vector3 getPositionRightDir(int index)
    {
        var segmentData = m_lineSegments[index];
        Vector3 dir = Vector3.Normalize(segmentData.endPoint - segmentData.startPoint);
        Vector3 rightDir = vectorRotateRight90(dir, dir);
        return rightDir;
    }

    /// <summary>
    /// Turns n drawn points into n - 1 segments with widths and side vectors; returns false when
    /// fewer than two points are to be drawn.
    /// </summary>
    protected bool parseSegments()
    {
        if (m_positionCount > 1)
        {
            var segCount = m_positionCount;
            m_lineSegmentCount = segCount - 1;
            var segCountF = segCount - 1f;
            var widthDiffer = m_lineWidth.y - m_lineWidth.x;
            LineSegmentData segmentData = null;
            int index = 0;

            // Overall direction from the first to the last stored point, which is the reference
            // direction for side vectors in camera mode.
            var _positionDir = Vector3.Normalize(m_positions[m_positions.Count - 1] - m_positions[0]);
            Vector3 _dir = Vector3.zero;

            float tmp_maxvalue = 0;
            float tmp_startValue = 0;
            float tmp_Differ = 0;

            for (int i = 0; i < m_lineSegmentCount; ++i)
            {
                // index equals i here, so pool entries are reused in order and new ones are
                // appended only when the line is longer than any before.
                if (index < m_lineSegments.Count)
                {
                    segmentData = m_lineSegments[i];
                }
                else
                {
                    segmentData = new LineSegmentData();
                    m_lineSegments.Add(segmentData);
                }
                segmentData.startPoint = m_positions[i];
                segmentData.endPoint = m_positions[i + 1];

                // Three bands: segments below count*y ramp from width x to y, those below count*z
                // from y to z, and the rest from z to w. With 10 segments and 0.33/0.66, segments
                // 0-3 step by (y-x)/4 and reach y at the end of segment 3, segments 4-6 go from y
                // to z in thirds, and 7-9 go from z to w in thirds, so the widths meet at each
                // boundary.
                if (m_useLineWidth4)
                {
                    if (i < m_lineSegmentCount * m_lineWidth4Percent.y)
                    {
                        tmp_startValue = 0;
                        tmp_maxvalue = (int)(m_lineSegmentCount * m_lineWidth4Percent.y) + 1;
                        tmp_Differ = m_lineWidth4.y - m_lineWidth4.x;
                        if (i == tmp_startValue)
                        {
                            segmentData.startWidth = m_lineWidth4.x;
                        }
                        else
                        {
                            segmentData.startWidth = m_lineWidth4.x + (i / tmp_maxvalue) * tmp_Differ;
                        }
                        if (i == tmp_maxvalue + tmp_startValue)
                        {
                            segmentData.endWidth = m_lineWidth4.y;
                        }
                        else
                        {
                            segmentData.endWidth = m_lineWidth4.x + ((i + 1) / tmp_maxvalue) * tmp_Differ;
                        }
                    }
                    else if (i < m_lineSegmentCount * m_lineWidth4Percent.z)
                    {
                        tmp_startValue = (int)(m_lineSegmentCount * m_lineWidth4Percent.y) + 1;
                        tmp_maxvalue = (int)(m_lineSegmentCount * m_lineWidth4Percent.z) - (tmp_startValue) + 1;
                        tmp_Differ = m_lineWidth4.z - m_lineWidth4.y;
                        if (i == tmp_startValue)
                        {
                            segmentData.startWidth = m_lineWidth4.y;
                        }
                        else
                        {
                            segmentData.startWidth = m_lineWidth4.y + ((i - tmp_startValue) / tmp_maxvalue) * tmp_Differ;
                        }
                        if (i == tmp_maxvalue + tmp_startValue)
                        {
                            segmentData.endWidth = m_lineWidth4.z;
                        }
                        else
                        {
                            segmentData.endWidth = m_lineWidth4.y + ((i + 1 - tmp_startValue) / tmp_maxvalue) * tmp_Differ;
                        }
                    }
                    else
                    {
                        tmp_startValue = (int)(m_lineSegmentCount * m_lineWidth4Percent.z) + 1;
                        tmp_maxvalue = m_lineSegmentCount - (tmp_startValue);
                        tmp_Differ = m_lineWidth4.w - m_lineWidth4.z;
                        if (i == tmp_startValue)
                        {
                            segmentData.startWidth = m_lineWidth4.z;
                        }
                        else
                        {
                            segmentData.startWidth = m_lineWidth4.z + ((i - tmp_startValue) / tmp_maxvalue) * tmp_Differ;
                        }
                        if (i == tmp_maxvalue + tmp_startValue)
                        {
                            segmentData.endWidth = m_lineWidth4.w;
                        }
                        else
                        {
                            segmentData.endWidth = m_lineWidth4.z + ((i + 1 - tmp_startValue) / tmp_maxvalue) * tmp_Differ;
                        }
                    }
                }
                else
                {
                    // Linear ramp over the whole line: with 3 segments and widths (2, 8), the
                    // segments run 2 to 4, 4 to 6 and 6 to 8.
                    segmentData.startWidth = m_lineWidth.x + (i / segCountF) * widthDiffer;
                    segmentData.endWidth = m_lineWidth.x + ((i + 1) / segCountF) * widthDiffer;

                }
                // A zero-length segment normalises to zero, which gives zero side vectors outside
                // camera mode and collapses its quad onto the centre line.
                _dir = Vector3.Normalize(segmentData.endPoint - segmentData.startPoint);

                segmentData.cachedStartLeftDir = vectorRotateLeft90(_dir, _positionDir);
                segmentData.cachedStartRightDir = vectorRotateRight90(_dir, _positionDir);

                // End directions start out equal to the start directions; drawSegment later bends
                // them at each joint.
                segmentData.cachedEndLeftDir = segmentData.cachedStartLeftDir;
                segmentData.cachedEndRightDir = segmentData.cachedStartRightDir;


                ++index;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Picks a cap mode per segment: -1 for the first (start cap), 1 for the last (end cap), 2 when
    /// one segment is both, and 0 in between. Segments must be drawn in order, because drawSegment
    /// rewrites the next segment's start directions before that segment is drawn.
    /// </summary>
    protected void drawSegments(List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
    {
        int vertexIndex = 0;
        int _lineTopIndex = 0;
        for (int i = 0; i < m_lineSegmentCount; ++i)
        {
            if (i == 0 && i == m_lineSegmentCount - 1)
            {
                _lineTopIndex = 2;
            }
            else if (i == 0)
            {
                //第一条线段
                _lineTopIndex = -1;
            }
            else if (i == m_lineSegmentCount - 1)
            {
                //最后一条线段
                _lineTopIndex = 1;
            }
            else
            {
                _lineTopIndex = 0;
            }
            if (i < m_lineSegmentCount - 1)
            {
                drawSegment(ref vertexIndex, _lineTopIndex, i, m_lineSegments[i], m_lineSegments[i + 1], verts, uvs, cols, indices);
            }
            else
            {
                drawSegment(ref vertexIndex, _lineTopIndex, i, m_lineSegments[i], null, verts, uvs, cols, indices);
            }
        }
    }

    /// <summary>
    /// Emits the quads for one segment and advances vertexIndex by 4 per quad. Each quad lists its
    /// vertices start-right, end-right, end-left, start-left, with V 1 on the right edge and V 0 on
    /// the left, and is triangulated as (0,1,2) and (2,3,0).
    /// </summary>
    protected void drawSegment(ref int vertexIndex, int lineIndex,int listIndex,LineSegmentData segmentData, LineSegmentData nextSegmentData, List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
    {
        // Edge points sit half the width out from the centre point along each side vector.
        Vector3 _startLPos = segmentData.startPoint + segmentData.cachedStartLeftDir * segmentData.startWidth * 0.5f;
        Vector3 _startRPos = segmentData.startPoint + segmentData.cachedStartRightDir * segmentData.startWidth * 0.5f;

        Vector3 _endLPos = Vector3.zero;
        Vector3 _endRPos = Vector3.zero;

        if (nextSegmentData != null)
        {
            // At a joint the end side vector turns halfway toward the next segment's start side
            // vector, and the next segment adopts the result, so the corners of the two quads
            // coincide where their widths match. Example: a 90 degree turn gives Vector3.Angle 90,
            // halved to 45 degrees and converted to radians for RotateTowards.
            var leftAngle = Vector3.Angle(segmentData.cachedEndLeftDir, nextSegmentData.cachedStartLeftDir)*0.5f * Mathf.Deg2Rad;
            var rightAngle = Vector3.Angle(segmentData.cachedEndRightDir, nextSegmentData.cachedStartRightDir)*0.5f * Mathf.Deg2Rad;
            segmentData.cachedEndLeftDir = Vector3.RotateTowards(segmentData.cachedEndLeftDir, nextSegmentData.cachedStartLeftDir, leftAngle, leftAngle);
            segmentData.cachedEndRightDir = Vector3.RotateTowards(segmentData.cachedEndRightDir, nextSegmentData.cachedStartRightDir, rightAngle, rightAngle);

            nextSegmentData.cachedStartLeftDir = segmentData.cachedEndLeftDir;
            nextSegmentData.cachedStartRightDir = segmentData.cachedEndRightDir;
        }

        _endLPos = segmentData.endPoint + segmentData.cachedEndLeftDir * segmentData.endWidth * 0.5f;
        _endRPos = segmentData.endPoint + segmentData.cachedEndRightDir * segmentData.endWidth * 0.5f;

        /// 形变
        if (m_sliceMaterial == false)
        {
            // Unsliced mode: one quad per segment with the whole texture spread along the line.
            verts.Add(_startRPos);
            verts.Add(_endRPos);
            verts.Add(_endLPos);
            verts.Add(_startLPos);
            // Unsliced mode spreads U over the segments as listIndex/count. Example: 3
            // segments gives U from 0 to 1/3, 1/3 to 2/3, and 2/3 to 1.
            var _startU = (float)listIndex/(float)(m_lineSegmentCount);
            var _endU = (float)(listIndex+1)/(float)(m_lineSegmentCount);

            uvs.Add(new Vector2(_startU, 1));
            uvs.Add(new Vector2(_endU, 1));
            uvs.Add(new Vector2(_endU, 0));
            uvs.Add(new Vector2(_startU, 0));
            cols.Add(color);
            cols.Add(color);
            cols.Add(color);
            cols.Add(color);
            indices.Add(vertexIndex);
            indices.Add(vertexIndex + 1);
            indices.Add(vertexIndex + 2);
            indices.Add(vertexIndex + 2);
            indices.Add(vertexIndex + 3);
            indices.Add(vertexIndex);
            vertexIndex += 4;
            return;
        }

        Vector3 _startLPosTop = Vector3.zero;
        Vector3 _endLPosTop = Vector3.zero;
        Vector3 _startRPosTop = Vector3.zero;
        Vector3 _endRPosTop = Vector3.zero;

        // Start cap: its inner edge is moved from each start corner toward the matching end corner
        // by m_lineHeadSize.x. MoveTowards stops at the end corner, so on a segment shorter than
        // the cap the body quad has zero length. The body then begins at the cap's inner edge.
        if (lineIndex == -1)
        {
            ////存在线头
            _startLPosTop = Vector3.MoveTowards(_startLPos, _endLPos, m_lineHeadSize.x);
            _startRPosTop = Vector3.MoveTowards(_startRPos, _endRPos, m_lineHeadSize.x);

            verts.Add(_startRPos);
            verts.Add(_startRPosTop);
            verts.Add(_startLPosTop);
            verts.Add(_startLPos);

            uvs.Add(new Vector2(0,1));
            uvs.Add(new Vector2(m_materialSlice.y,1));
            uvs.Add(new Vector2(m_materialSlice.y,0));
            uvs.Add(new Vector2(0,0));

            cols.Add(color);
            cols.Add(color);
            cols.Add(color);
            cols.Add(color);

            indices.Add(vertexIndex);
            indices.Add(vertexIndex + 1);
            indices.Add(vertexIndex + 2);
            indices.Add(vertexIndex + 2);
            indices.Add(vertexIndex + 3);
            indices.Add(vertexIndex);
            vertexIndex += 4;

            _startLPos = _startLPosTop;
            _startRPos = _startRPosTop;
        }
        else if (lineIndex == 1)
        { 

            ////存在线头
            _endLPosTop = Vector3.MoveTowards(_endLPos, _startLPos,m_lineHeadSize.y);
            _endRPosTop = Vector3.MoveTowards(_endRPos, _startRPos, m_lineHeadSize.y);

            // End cap mirrors the start cap: its inner edge is m_lineHeadSize.y back from the end
            // corners and it uses U from slice x to 1; the body then stops at that edge.
            verts.Add(_endRPosTop);
            verts.Add(_endRPos);
            verts.Add(_endLPos);
            verts.Add(_endLPosTop);

            uvs.Add(new Vector2(m_materialSlice.x, 1));
            uvs.Add(new Vector2(1,1));
            uvs.Add(new Vector2(1,0));
            uvs.Add(new Vector2(m_materialSlice.x,0));

            cols.Add(color);
            cols.Add(color);
            cols.Add(color);
            cols.Add(color);

            indices.Add(vertexIndex);
            indices.Add(vertexIndex + 1);
            indices.Add(vertexIndex + 2);
            indices.Add(vertexIndex + 2);
            indices.Add(vertexIndex + 3);
            indices.Add(vertexIndex);
            vertexIndex += 4;

            _endLPos = _endLPosTop;
            _endRPos = _endRPosTop;
        }
        else if (lineIndex == 2)
        { 
            ////存在线头
            _startLPosTop = Vector3.MoveTowards(_startLPos, _endLPos, m_lineHeadSize.x);
            _startRPosTop = Vector3.MoveTowards(_startRPos, _endRPos, m_lineHeadSize.x);

            // A single segment gets both caps, start cap first, then end cap, then the body
            // between their inner edges; the end cap's inner edge is measured toward the original
            // start corners, not the start cap's edge.
            verts.Add(_startRPos);
            verts.Add(_startRPosTop);
            verts.Add(_startLPosTop);
            verts.Add(_startLPos);

            uvs.Add(new Vector2(0, 1));
            uvs.Add(new Vector2(m_materialSlice.y, 1));
            uvs.Add(new Vector2(m_materialSlice.y, 0));
            uvs.Add(new Vector2(0, 0));

            cols.Add(color);
            cols.Add(color);
            cols.Add(color);
            cols.Add(color);

            indices.Add(vertexIndex);
            indices.Add(vertexIndex + 1);
            indices.Add(vertexIndex + 2);
            indices.Add(vertexIndex + 2);
            indices.Add(vertexIndex + 3);
            indices.Add(vertexIndex);
            vertexIndex += 4;

            ////存在线头
            _endLPosTop = Vector3.MoveTowards(_endLPos, _startLPos, m_lineHeadSize.y);
            _endRPosTop = Vector3.MoveTowards(_endRPos, _startRPos, m_lineHeadSize.y);

            verts.Add(_endRPosTop);
            verts.Add(_endRPos);
            verts.Add(_endLPos);
            verts.Add(_endLPosTop);

            uvs.Add(new Vector2(m_materialSlice.x, 1));
            uvs.Add(new Vector2(1, 1));
            uvs.Add(new Vector2(1, 0));
            uvs.Add(new Vector2(m_materialSlice.x, 0));

            cols.Add(color);
            cols.Add(color);
            cols.Add(color);
            cols.Add(color);

            indices.Add(vertexIndex);
            indices.Add(vertexIndex + 1);
            indices.Add(vertexIndex + 2);
            indices.Add(vertexIndex + 2);
            indices.Add(vertexIndex + 3);
            indices.Add(vertexIndex);
            vertexIndex += 4;

            _startLPos = _startLPosTop;
            _startRPos = _startRPosTop;

            _endLPos = _endLPosTop;
            _endRPos = _endRPosTop;                     
        }

        // Body quad, always emitted in sliced mode, spanning U from slice x to slice y between
        // whatever start and end edges remain after the caps.
        verts.Add(_startRPos);
        verts.Add(_endRPos);
        verts.Add(_endLPos);
        verts.Add(_startLPos);

        uvs.Add(new Vector2(m_materialSlice.x, 1));
        uvs.Add(new Vector2(m_materialSlice.y, 1));
        uvs.Add(new Vector2(m_materialSlice.y, 0));
        uvs.Add(new Vector2(m_materialSlice.x, 0));

        cols.Add(color);
        cols.Add(color);
        cols.Add(color);
        cols.Add(color);

        indices.Add(vertexIndex);
        indices.Add(vertexIndex + 1);
        indices.Add(vertexIndex + 2);
        indices.Add(vertexIndex + 2);
        indices.Add(vertexIndex + 3);
        indices.Add(vertexIndex);
        vertexIndex += 4;
    }

    /// <summary>
    /// Outside camera mode returns dir turned 90 degrees counter-clockwise in the XY plane with z
    /// set to 0, e.g. (1, 0, 0) becomes (0, 1, 0). In camera mode dir is ignored: RotateTowards
    /// with a negative angle turns defaultDir up to 90 degrees away from the camera's backward
    /// direction, then UIDrawingHelper.rotatePoint is applied with -90; parseSegments passes the
    /// same overall direction for every segment, so all segments share one side vector.
    /// </summary>
    protected Vector3 vectorRotateLeft90(Vector3 dir, Vector3 defaultDir)
    {
        if (m_lookAtCamera && Camera.main != null)
        {
            var camMainF = Camera.main.transform.forward;

            var _dir = Vector3.RotateTowards(defaultDir, -camMainF, -Mathf.PI / 2, 0f);

            defaultDir = UIDrawingHelper.rotatePoint(defaultDir, _dir, -90);
            return defaultDir;
        }
        else
        {
            Vector3 leftDir = Vector3.zero;
            leftDir.x = -dir.y;
            leftDir.y = dir.x;
            return leftDir;
        }
    }

    /// <summary>
    /// Mirror of vectorRotateLeft90: (1, 0, 0) becomes (0, -1, 0) outside camera mode, and
    /// rotatePoint gets 90 instead of -90 in camera mode.
    /// </summary>
    protected Vector3 vectorRotateRight90(Vector3 dir, Vector3 defaultDir)
    {
        if (m_lookAtCamera && Camera.main != null)
        {
            var camMainF = Camera.main.transform.forward;

            var _dir = Vector3.RotateTowards(defaultDir, -camMainF, -Mathf.PI / 2, 0f);

            defaultDir = UIDrawingHelper.rotatePoint(defaultDir, _dir, 90);
            return defaultDir;
        }
        else
        {
            Vector3 rightDir = Vector3.zero;
            rightDir.x = dir.y;
            rightDir.y = -dir.x;
            return rightDir;
        }
    }


    /// <summary>
    /// Overwrites an existing point or appends when index equals the count; negative or larger
    /// indices are ignored. It does not change m_positionCount, so a new point is drawn only after
    /// setPositionCount or updateWholeTexture.
    /// </summary>
    public void setPositionAt(int index, Vector3 pos)
    {
        if (index < 0)
        {
            return;
        }
        if (index > m_positions.Count)
        {
            return;
        }

        if (index == m_positions.Count)
        {
            m_positions.Add(pos);
        }
        else
        {
            m_positions[index] = pos;
        }
    }

    /// <summary>
    /// Only records how many points to draw; it neither checks against m_positions.Count nor
    /// redraws.
    /// </summary>
    public void setPositionCount(int value)
    {
        m_positionCount = value;
    }

    public int getPositionCount()
    {
        return m_positionCount;
    }

    /// <summary>
    /// Out-of-range indices return Vector3.zero instead of throwing.
    /// </summary>
    public Vector3 getPositionAt(int i)
    {
        if (i < 0 || i >= m_positions.Count)
        {
            return Vector3.zero;
        }
        return m_positions[i];
    }

    /// <summary>
    /// Truncates the list to its first index points by removing from the end; an index at or past
    /// the count leaves it unchanged. m_positionCount is not adjusted.
    /// </summary>
    public void removePositionFrom(int index)
    {
        while (m_positions.Count > index)
        {
            m_positions.RemoveAt(m_positions.Count - 1);
        }
    }

    /// <summary>
    /// Replaces the stored points with a copy of src; null or empty leaves the list empty. The draw
    /// count is not updated.
    /// </summary>
    public void setPositions(List<Vector3> src)
    {
        m_positions.Clear();
        if (src == null || src.Count <= 0)
        {
            return;
        }

        var count = src.Count;
        for (int i = 0; i < count; ++i)
        {
            m_positions.Add(src[i]);
        }
    }
}

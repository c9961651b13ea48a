/*
 * Renders a snapshot texture as a spinning, zooming whirlpool on a UI mesh. play resets the timer,
 * angle and UV inset, then enables the component so Update drives updateWhirlpool each frame.
 * updateWhirlpool advances the elapsed time, angle and UV inset, pushes shader parameters, and
 * asks uiTexture to redraw. print calls prepareWhirlpool, which puts the shaders and snapshot on
 * the materials and registers onDrawingTexture with uiTexture; that callback rebuilds the mesh
 * from the current angle, percent and UV inset. The effect disables itself once the elapsed time
 * reaches whirlpoolTimeTotal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWhirlpool : MonoBehaviour, IUIAnimationAssist
{
    /// <summary>
    /// Optional second wrapper; when set, its material also gets backShader and the snapshot in
    /// prepareWhirlpool.
    /// </summary>
    public UIShaderWrapper backTexture;

    public UIDrawingShaderWrapper uiTexture;

    public Shader backShader;

    public Shader renderShader;

    /// <summary>
    /// Source image for the effect; while null, prepareWhirlpool and updateWhirlpool return without
    /// doing anything.
    /// </summary>
    public Texture snapshot;

    public bool limitAngle;

    /// <summary>
    /// Only applied when limitAngle is set; see updateWhirlpool for how the clamp stops redraws.
    /// </summary>
    public float whirlpoolAngleLimit;

    /// <summary>
    /// Degrees per second, copied into m_whirlpoolSpeed by play; drawHalfMesh reads the accumulated
    /// angle in degrees.
    /// </summary>
    public float whirlpoolAngleSpeed;

    public bool limitDrawScale;

    /// <summary>
    /// The mesh half-size grows linearly from 0.5 to 0.5 * (1 + whirlpoolDrawScale) as the percent
    /// goes from 0 to 1, so a value of 2 ends at a half-size of 1.5.
    /// </summary>
    public float whirlpoolDrawScale;

    public float whirlpoolDrawScaleLimit;

    public bool limitUVScale;

    /// <summary>
    /// Added per second to m_whirlpoolUVScaleSpeed, which is the inset taken from each edge of the
    /// sampled UV square.
    /// </summary>
    public float whirlpoolUVScaleSpeed;

    public float whirlpoolUVScaleLimit;

    /// <summary>
    /// Effect duration in seconds; a value of 0 or less keeps the percent at 0 and makes the first
    /// update from play call complete at once.
    /// </summary>
    public float whirlpoolTimeTotal;

    public Color whirlpoolColorTo = Color.white;

    /// <summary>
    /// Maps the time percent to the "_Percent" shader value each frame.
    /// </summary>
    public AnimationCurve whirlpoolColorCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

    public float whirlpoolFellowOffset = 0.1f;

    private Material m_whirlpoolBackMaterial;

    private RenderTexture m_subTexture;

    private Material m_whirlpoolMaterial;

    private float m_whirlpoolTimeCount;

    private float m_whirlpoolAngle;

    private float m_whirlpoolSpeed;

    private float m_whirlpoolUVScaleSpeed;

    private float m_whirlpoolPercent;

    private int m_whirlpoolStep;

    private int m_whirlpoolVertexIndex;

    private List<Vector3> m_vertsTL = new List<Vector3>();

    private List<Vector3> m_vertsTR = new List<Vector3>();

    private List<Vector3> m_vertsBR = new List<Vector3>();

    private List<Vector3> m_vertsBL = new List<Vector3>();

    private List<Vector2> m_uvsTL = new List<Vector2>();

    private List<Vector2> m_uvsTR = new List<Vector2>();

    private List<Vector2> m_uvsBR = new List<Vector2>();

    private List<Vector2> m_uvsBL = new List<Vector2>();

    private bool m_playing;

    private bool m_reverse;

    /// <summary>
    /// False from play or print until the first draw callback; while false, updateWhirlpool sets
    /// "_Color" again.
    /// </summary>
    private bool m_init;

    /// <summary>
    /// Finds or adds the drawing wrapper and takes its material, then disables the component so
    /// Update does nothing until play.
    /// </summary>
    private void Awake()
    {
        if (uiTexture == null)
        {
            uiTexture = base.gameObject.GetComponent<UIDrawingShaderWrapper>();
        }
        if (uiTexture == null)
        {
            uiTexture = base.gameObject.AddComponent<UIDrawingShaderWrapper>();
        }
        m_whirlpoolMaterial = uiTexture.getMaterial();
        if (backTexture != null)
        {
            m_whirlpoolBackMaterial = backTexture.getMaterial();
        }
        base.enabled = false;
    }

    public void clearRender()
    {
    }

    /// <summary>
    /// The mesh is built around a unit-sized square at the start, so scaling the transform by vw
    /// and vh makes it cover that many units.
    /// </summary>
    public void setSnapshot(RenderTexture tex, int vw, int vh)
    {
        if (snapshot != tex)
        {
            snapshot = tex;
        }
        uiTexture.transform.localScale = new Vector3(vw, vh, 1f);
    }

    public void print()
    {
        m_init = false;
        prepareWhirlpool();
    }

    /// <summary>
    /// Returns 0 without restarting when a run in the same direction is already going, unless
    /// forced; otherwise resets all animation state and returns the duration.
    /// </summary>
    public float play(bool reverse = false, bool forced = false)
    {
        if (!forced && m_playing && m_reverse == reverse)
        {
            return 0f;
        }
        m_playing = true;
        m_reverse = reverse;
        base.enabled = true;
        m_init = false;
        m_whirlpoolTimeCount = 0f;
        m_whirlpoolAngle = 0f;
        m_whirlpoolSpeed = whirlpoolAngleSpeed;
        m_whirlpoolUVScaleSpeed = 0f;
        m_whirlpoolStep = 0;
        m_whirlpoolVertexIndex = 0;
        // A zero-length step draws the first frame right away and sets "_Color", because m_init
        // was just cleared.
        updateWhirlpool(0f);
        return whirlpoolTimeTotal;
    }

    /// <summary>
    /// Clearing m_playing makes later updateWhirlpool calls return early and lets the next play
    /// call restart without forcing.
    /// </summary>
    public void complete()
    {
        base.enabled = false;
        m_playing = false;
    }

    public void close()
    {
        complete();
    }

    protected void prepareWhirlpool()
    {
        if (uiTexture == null)
        {
            return;
        }
        if (snapshot == null)
        {
            return;
        }
        m_whirlpoolMaterial.shader = renderShader;
        m_whirlpoolMaterial.mainTexture = snapshot;
        if (m_whirlpoolBackMaterial != null)
        {
            m_whirlpoolBackMaterial.shader = backShader;
            m_whirlpoolBackMaterial.mainTexture = snapshot;
        }
        // From here on, each uiTexture.drawTexture call rebuilds the mesh through
        // onDrawingTexture.
        uiTexture.setDrawingDelegate(onDrawingTexture);
        uiTexture.setVerticesDrawingDelegate(null);
        uiTexture.clearTexture();
        m_vertsTL.Clear();
        m_vertsTR.Clear();
        m_vertsBR.Clear();
        m_vertsBL.Clear();
        m_uvsTL.Clear();
        m_uvsTR.Clear();
        m_uvsBR.Clear();
        m_uvsBL.Clear();
    }

    /// <summary>
    /// Both branches build the same mesh; the first call only flips m_init so "_Color" stops being
    /// set every frame. Returning true is passed back to uiTexture.
    /// </summary>
    protected bool onDrawingTexture(List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
    {
        if (!m_init)
        {
            m_init = true;
            drawHalfMesh(verts, uvs, cols, indices);
        }
        else
        {
            drawHalfMesh(verts, uvs, cols, indices);
        }
        return true;
    }

    /// <summary>
    /// Builds a square fan of four triangles meeting at the origin, with the corners turned by
    /// m_whirlpoolAngle and the UVs pulled in toward the centre by the UV inset.
    /// </summary>
    protected void drawHalfMesh(List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
    {
        float halfSize = 0.5f;
        halfSize += halfSize * m_whirlpoolPercent * whirlpoolDrawScale;
        if (limitDrawScale && halfSize > whirlpoolDrawScaleLimit)
        {
            halfSize = whirlpoolDrawScaleLimit;
        }
        Vector3 topLeft = new Vector3(0f - halfSize, halfSize, 0f);
        Vector3 topRight = new Vector3(halfSize, halfSize, 0f);
        Vector3 bottomRight = new Vector3(halfSize, 0f - halfSize, 0f);
        Vector3 bottomLeft = new Vector3(0f - halfSize, 0f - halfSize, 0f);
        Vector3 vert1a = topLeft;
        Vector3 vert2a = topRight;
        Vector3 vert3a = bottomRight;
        Vector3 vert4a = bottomLeft;
        // A negative angle emits no geometry; angles above 360 are wrapped down by repeated
        // subtraction.
        float angle = m_whirlpoolAngle;
        if (angle < 0f)
        {
            return;
        }
        while (angle > 360f)
        {
            angle -= 360f;
        }
        // RotateTowards with a magnitude delta of 0 turns a corner toward the next clockwise
        // corner while keeping its length, and adjacent corners are 90 degrees apart. Each
        // 90-degree band therefore starts the rotation from the corner one step further along. For
        // example, at 45 degrees with half-size 0.5, topLeft becomes about (0, 0.707) and the
        // square shows as a diamond.
        if (angle <= 90f)
        {
            angle *= (float)Math.PI / 180f;
            vert1a = Vector3.RotateTowards(topLeft, topRight, angle, 0f);
            vert2a = Vector3.RotateTowards(topRight, bottomRight, angle, 0f);
            vert3a = Vector3.RotateTowards(bottomRight, bottomLeft, angle, 0f);
            vert4a = Vector3.RotateTowards(bottomLeft, topLeft, angle, 0f);
        }
        else if (angle <= 180f)
        {
            angle -= 90f;
            angle *= (float)Math.PI / 180f;
            vert1a = Vector3.RotateTowards(topRight, bottomRight, angle, 0f);
            vert2a = Vector3.RotateTowards(bottomRight, bottomLeft, angle, 0f);
            vert3a = Vector3.RotateTowards(bottomLeft, topLeft, angle, 0f);
            vert4a = Vector3.RotateTowards(topLeft, topRight, angle, 0f);
        }
        else if (angle <= 270f)
        {
            angle -= 180f;
            angle *= (float)Math.PI / 180f;
            vert1a = Vector3.RotateTowards(bottomRight, bottomLeft, angle, 0f);
            vert2a = Vector3.RotateTowards(bottomLeft, topLeft, angle, 0f);
            vert3a = Vector3.RotateTowards(topLeft, topRight, angle, 0f);
            vert4a = Vector3.RotateTowards(topRight, bottomRight, angle, 0f);
        }
        else
        {
            angle -= 270f;
            angle *= (float)Math.PI / 180f;
            vert1a = Vector3.RotateTowards(bottomLeft, topLeft, angle, 0f);
            vert2a = Vector3.RotateTowards(topLeft, topRight, angle, 0f);
            vert3a = Vector3.RotateTowards(topRight, bottomRight, angle, 0f);
            vert4a = Vector3.RotateTowards(bottomRight, bottomLeft, angle, 0f);
        }
        // x is the inset on each edge and uvMax is 1 minus that inset. For example, an accumulated
        // inset of 0.2 gives x 0.2 and uvMax 0.8, which samples the middle 60% of the snapshot.
        float x = 0f;
        float uvMax = 1f;
        float uvCenter = 0.5f;
        x += uvMax * m_whirlpoolUVScaleSpeed;
        uvMax -= uvMax * m_whirlpoolUVScaleSpeed;
        if (limitUVScale)
        {
            if (x > whirlpoolUVScaleLimit)
            {
                x = whirlpoolUVScaleLimit;
            }
            if (uvMax < 1f - whirlpoolUVScaleLimit)
            {
                uvMax = 1f - whirlpoolUVScaleLimit;
            }
        }
        else
        {
            // With no configured limit, the inset stops at 0.47 so the sampled window stays 0.06
            // wide and never flips.
            if (x > 0.47f)
            {
                x = 0.47f;
            }
            if (uvMax < 0.53f)
            {
                uvMax = 0.53f;
            }
        }
        Vector2 topLeft2 = new Vector2(x, uvMax);
        Vector2 topRight2 = new Vector2(uvMax, uvMax);
        Vector2 bottomRight2 = new Vector2(uvMax, x);
        Vector2 bottomLeft2 = new Vector2(x, x);
        Vector2 center2 = new Vector2(uvCenter, uvCenter);
        if (!(m_whirlpoolAngle < 0f))
        {
            // The arguments follow the helpers' topLeft, topRight, bottomLeft, bottomRight order,
            // which is why vert4a comes before vert3a. Passing verts.Count before each call makes
            // every set of indices point at the four vertices that call appends.
            drawTop(verts.Count, vert1a, vert2a, vert4a, vert3a, topLeft2, topRight2, bottomLeft2, bottomRight2, center2, verts, uvs, cols, indices);
            drawRight(verts.Count, vert1a, vert2a, vert4a, vert3a, topLeft2, topRight2, bottomLeft2, bottomRight2, center2, verts, uvs, cols, indices);
            drawBottom(verts.Count, vert1a, vert2a, vert4a, vert3a, topLeft2, topRight2, bottomLeft2, bottomRight2, center2, verts, uvs, cols, indices);
            drawLeft(verts.Count, vert1a, vert2a, vert4a, vert3a, topLeft2, topRight2, bottomLeft2, bottomRight2, center2, verts, uvs, cols, indices);
        }
    }

    /// <summary>
    /// Adds one quad as the triangles (0,1,2) and (0,3,2) relative to index, with white vertex
    /// colours.
    /// </summary>
    protected void drawRect(int index, Vector3 topLeft, Vector3 topRight, Vector3 bottomLeft, Vector3 bottomRight, Vector2 uvTopLeft, Vector2 uvTopRight, Vector2 uvBottomLeft, Vector2 uvBottomRight, List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices)
    {
        verts.Add(topLeft);
        verts.Add(topRight);
        verts.Add(bottomRight);
        verts.Add(bottomLeft);
        uvs.Add(uvTopLeft);
        uvs.Add(uvTopRight);
        uvs.Add(uvBottomRight);
        uvs.Add(uvBottomLeft);
        cols.Add(Color.white);
        cols.Add(Color.white);
        cols.Add(Color.white);
        cols.Add(Color.white);
        indices.Add(index);
        indices.Add(index + 1);
        indices.Add(index + 2);
        indices.Add(index);
        indices.Add(index + 3);
        indices.Add(index + 2);
    }

    /// <summary>
    /// Each edge helper emits four vertices, two of them at the origin. One of its two triangles is
    /// therefore degenerate, and the other is the edge triangle of the fan. Here the triangle
    /// (topLeft, bottomLeft, centre) is drawn.
    /// </summary>
    protected void drawLeft(int index, Vector3 topLeft, Vector3 topRight, Vector3 bottomLeft, Vector3 bottomRight, Vector2 uvTopLeft, Vector2 uvTopRight, Vector2 uvBottomLeft, Vector2 uvBottomRight, Vector2 uvCenter, List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices, int insertIndex = -1)
    {
        // Inserting in reverse order at one index leaves the four vertices in the same order as
        // the Add branch. Colours and indices are still appended, so index must match where the
        // inserted vertices land.
        if (insertIndex >= 0)
        {
            verts.Insert(insertIndex, bottomLeft);
            verts.Insert(insertIndex, Vector3.zero);
            verts.Insert(insertIndex, Vector3.zero);
            verts.Insert(insertIndex, topLeft);
            uvs.Insert(insertIndex, uvBottomLeft);
            uvs.Insert(insertIndex, uvCenter);
            uvs.Insert(insertIndex, uvCenter);
            uvs.Insert(insertIndex, uvTopLeft);
        }
        else
        {
            verts.Add(topLeft);
            verts.Add(Vector3.zero);
            verts.Add(Vector3.zero);
            verts.Add(bottomLeft);
            uvs.Add(uvTopLeft);
            uvs.Add(uvCenter);
            uvs.Add(uvCenter);
            uvs.Add(uvBottomLeft);
        }
        cols.Add(Color.white);
        cols.Add(Color.white);
        cols.Add(Color.white);
        cols.Add(Color.white);
        indices.Add(index);
        indices.Add(index + 1);
        indices.Add(index + 2);
        indices.Add(index);
        indices.Add(index + 3);
        indices.Add(index + 2);
    }

    /// <summary>
    /// Only the second triangle is degenerate here; the first triangle is (centre, topRight,
    /// bottomRight).
    /// </summary>
    protected void drawRight(int index, Vector3 topLeft, Vector3 topRight, Vector3 bottomLeft, Vector3 bottomRight, Vector2 uvTopLeft, Vector2 uvTopRight, Vector2 uvBottomLeft, Vector2 uvBottomRight, Vector2 uvCenter, List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices, int insertIndex = -1)
    {
        if (insertIndex >= 0)
        {
            verts.Insert(insertIndex, Vector3.zero);
            verts.Insert(insertIndex, bottomRight);
            verts.Insert(insertIndex, topRight);
            verts.Insert(insertIndex, Vector3.zero);
            uvs.Insert(insertIndex, uvCenter);
            uvs.Insert(insertIndex, uvBottomRight);
            uvs.Insert(insertIndex, uvTopRight);
            uvs.Insert(insertIndex, uvCenter);
        }
        else
        {
            verts.Add(Vector3.zero);
            verts.Add(topRight);
            verts.Add(bottomRight);
            verts.Add(Vector3.zero);
            uvs.Add(uvCenter);
            uvs.Add(uvTopRight);
            uvs.Add(uvBottomRight);
            uvs.Add(uvCenter);
        }
        cols.Add(Color.white);
        cols.Add(Color.white);
        cols.Add(Color.white);
        cols.Add(Color.white);
        indices.Add(index);
        indices.Add(index + 1);
        indices.Add(index + 2);
        indices.Add(index);
        indices.Add(index + 3);
        indices.Add(index + 2);
    }

    /// <summary>
    /// The drawn triangle is (topLeft, topRight, centre); the second triangle repeats the centre
    /// and has no area.
    /// </summary>
    protected void drawTop(int index, Vector3 topLeft, Vector3 topRight, Vector3 bottomLeft, Vector3 bottomRight, Vector2 uvTopLeft, Vector2 uvTopRight, Vector2 uvBottomLeft, Vector2 uvBottomRight, Vector2 uvCenter, List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices, int insertIndex = -1)
    {
        if (insertIndex >= 0)
        {
            verts.Insert(insertIndex, Vector3.zero);
            verts.Insert(insertIndex, Vector3.zero);
            verts.Insert(insertIndex, topRight);
            verts.Insert(insertIndex, topLeft);
            uvs.Insert(insertIndex, uvCenter);
            uvs.Insert(insertIndex, uvCenter);
            uvs.Insert(insertIndex, uvTopRight);
            uvs.Insert(insertIndex, uvTopLeft);
        }
        else
        {
            verts.Add(topLeft);
            verts.Add(topRight);
            verts.Add(Vector3.zero);
            verts.Add(Vector3.zero);
            uvs.Add(uvTopLeft);
            uvs.Add(uvTopRight);
            uvs.Add(uvCenter);
            uvs.Add(uvCenter);
        }
        cols.Add(Color.white);
        cols.Add(Color.white);
        cols.Add(Color.white);
        cols.Add(Color.white);
        indices.Add(index);
        indices.Add(index + 1);
        indices.Add(index + 2);
        indices.Add(index);
        indices.Add(index + 3);
        indices.Add(index + 2);
    }

    /// <summary>
    /// The first triangle repeats the centre and has no area; the second is (centre, bottomLeft,
    /// bottomRight).
    /// </summary>
    protected void drawBottom(int index, Vector3 topLeft, Vector3 topRight, Vector3 bottomLeft, Vector3 bottomRight, Vector2 uvTopLeft, Vector2 uvTopRight, Vector2 uvBottomLeft, Vector2 uvBottomRight, Vector2 uvCenter, List<Vector3> verts, List<Vector2> uvs, List<Color> cols, List<int> indices, int insertIndex = -1)
    {
        if (insertIndex >= 0)
        {
            verts.Insert(insertIndex, bottomLeft);
            verts.Insert(insertIndex, bottomRight);
            verts.Insert(insertIndex, Vector3.zero);
            verts.Insert(insertIndex, Vector3.zero);
            uvs.Insert(insertIndex, uvBottomLeft);
            uvs.Insert(insertIndex, uvBottomRight);
            uvs.Insert(insertIndex, uvCenter);
            uvs.Insert(insertIndex, uvCenter);
        }
        else
        {
            verts.Add(Vector3.zero);
            verts.Add(Vector3.zero);
            verts.Add(bottomRight);
            verts.Add(bottomLeft);
            uvs.Add(uvCenter);
            uvs.Add(uvCenter);
            uvs.Add(uvBottomRight);
            uvs.Add(uvBottomLeft);
        }
        cols.Add(Color.white);
        cols.Add(Color.white);
        cols.Add(Color.white);
        cols.Add(Color.white);
        indices.Add(index);
        indices.Add(index + 1);
        indices.Add(index + 2);
        indices.Add(index);
        indices.Add(index + 3);
        indices.Add(index + 2);
    }

    protected void updateWhirlpool(float deltaTime)
    {
        if (uiTexture == null)
        {
            return;
        }
        if (snapshot == null)
        {
            return;
        }
        if (!m_playing)
        {
            return;
        }
        if (!m_init)
        {
            m_whirlpoolMaterial.SetColor("_Color", whirlpoolColorTo);
        }
        m_whirlpoolTimeCount += deltaTime;
        // For example, a duration of 2 after 0.5 seconds gives a percent of 0.25. It is capped at
        // 1 so the draw scale and colour curve stop at their end values.
        m_whirlpoolPercent = ((whirlpoolTimeTotal <= 0f) ? 0f : (m_whirlpoolTimeCount / whirlpoolTimeTotal));
        if (m_whirlpoolPercent > 1f)
        {
            m_whirlpoolPercent = 1f;
        }
        // While the angle is clamped at the limit, no redraw is requested, so the mesh from the
        // last frame below the limit stays on screen. The time, UV inset and shader values keep
        // advancing.
        m_whirlpoolAngle += m_whirlpoolSpeed * deltaTime;
        if (limitAngle)
        {
            if (m_whirlpoolAngle > whirlpoolAngleLimit)
            {
                m_whirlpoolAngle = whirlpoolAngleLimit;
            }
            else
            {
                uiTexture.drawTexture(false);
            }
        }
        else
        {
            uiTexture.drawTexture(false);
        }
        // The unclamped inset goes to the shader as "_Scale"; only drawHalfMesh's own copy is
        // clamped for the mesh UVs.
        m_whirlpoolUVScaleSpeed += whirlpoolUVScaleSpeed * deltaTime;
        m_whirlpoolMaterial.SetFloat("_Scale", m_whirlpoolUVScaleSpeed);
        m_whirlpoolMaterial.SetFloat("_Percent", whirlpoolColorCurve.Evaluate(m_whirlpoolPercent));
        // Completion depends only on elapsed time, not on the angle or scale limits having been
        // reached.
        if (m_whirlpoolTimeCount >= whirlpoolTimeTotal)
        {
            complete();
        }
    }

    /// <summary>
    /// Runs only while the component is enabled, which is between play and complete.
    /// </summary>
    private void Update()
    {
        updateWhirlpool(Time.deltaTime);
    }
}

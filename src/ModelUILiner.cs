/*
 * Draws an animated line from a start point to an end point through a UIDrawingLineRenderer with
 * m_segment + 1 positions: the two ends plus one SegmentPoint for each interior position. moveTo
 * and moveFrom store a new end or start point. They then either lay the line out at once, or
 * compute targets and set m_updateNow so that Update eases each interior point toward its target
 * with a per-point delay. Once the line has been laid out, Update keeps it moving in an idle wave.
 * The wave is either a side-to-side sway of each point or a Bezier wave through a few handle
 * points whose heights oscillate. m_floatTimeCount is the clock for both waves, and clear returns
 * everything to the unlaid state.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ModelUILiner : MonoBehaviour
{
#region variables
    /// <summary>
    /// One interior point of the line, eased from oldPos to newPos over time seconds. An oldPos.x
    /// of positive infinity marks a point that has never been placed, so its next target is taken
    /// without animation.
    /// </summary>
    public class SegmentPoint
    {
        public Vector3 oldPos = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
        public Vector3 curPos = Vector3.zero;
        public Vector3 newPos = Vector3.zero;
        public float time;
        public float timeCount;
        private float m_percent;

        public SegmentPoint()
        {
        }

        /// <summary>
        /// Advances the ease by deltaTime and returns true while the point is still moving, or
        /// false once curPos equals newPos exactly. When an ease ends, oldPos becomes the target
        /// and timeCount restarts, so a later target starts from there. Example: with time 0.5 and
        /// steps of 0.1, the fifth call reaches the target.
        /// </summary>
        public bool update(float deltaTime)
        {
            if (!curPos.Equals(newPos))
            {
                timeCount += deltaTime;
                m_percent = Mathf.Min(1, timeCount / time);
                curPos = Vector3.Lerp(oldPos, newPos, m_percent);

                if (m_percent >= 1)
                {
                    oldPos = newPos;

                    timeCount = 0;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Clears only the ease fraction; the caller resets oldPos and timeCount itself.
        /// </summary>
        public void reset()
        {
            m_percent = 0;
        }
    }

    [SerializeField]
    protected bool                            m_useWidth2 = false;
    /// <summary>
    /// Number of cells along the line. The renderer gets m_segment + 1 positions, and
    /// m_segmentPoints holds the m_segment - 1 interior ones.
    /// </summary>
    [SerializeField]
    protected int                             m_segment = 30;
    /// <summary>
    /// Four widths used at the four fractions along the line given in m_widthPercent; they apply
    /// when m_useWidth2 is false.
    /// </summary>
    [SerializeField]
    protected Vector4                         m_width = new Vector4(0.001f, 0.18f, 0.18f, 0.001f);
    [SerializeField]
    protected Vector4                         m_widthPercent = new Vector4(0.0f, 0.33f, 0.66f, 1.0f);
    [SerializeField]
    protected Vector2                         m_width2 = new Vector2(0.1f, 0.1f);
    [SerializeField]
    protected Vector3                         m_startPoint = Vector3.zero;
    [SerializeField]
    protected Vector3                         m_endPoint = Vector3.zero;
    /// <summary>
    /// Delay step for eased movement: each point's ease lasts a multiple of this, from m_time up to
    /// (m_segment - 1) * m_time.
    /// </summary>
    [SerializeField]
    protected float                           m_time = 0.05f;

    /// <summary>
    /// Idle sway settings read by updatePointFloat: offset size, length of each quarter of the
    /// cycle, and the start delay added per point index.
    /// </summary>
    public float                              floatDistance = 0.03f;
    public float                              floatCellTime = 0.7f;
    public float                              floatDelayTime = 0.1f;
    public bool                               customFloatDir = false;
    public Vector3                            floatDir = Vector3.up;

    /// <summary>
    /// Bezier wave settings: handleFloatSegment + 1 handles, each oscillating in y with a cycle of
    /// handleFloatTime, started handleFloatDelay apart, with heights growing by
    /// handleFloatHeightAcc per handle.
    /// </summary>
    public bool                               useHandleFloat = false;
    public float                              handleFloatHeight = 1;
    public int                                handleFloatSegment = 2;
    public float                              handleFloatTime = 1;
    public float                              handleFloatDelay = 1;
    public float                              handleFloatHeightAdditive = 0.1f;
    public float                              handleFloatHeightAcc = 0.1f;

    [SerializeField]
    protected UIDrawingLineRenderer           m_lineRenderer;

    /// <summary>
    /// True while eased movement runs; Update then calls updateLinerSmoothly instead of the idle
    /// wave.
    /// </summary>
    protected bool                            m_updateNow = false;
    /// <summary>
    /// False after moveTo and true after moveFrom; it picks which end of the line its points reach
    /// first.
    /// </summary>
    protected bool                            m_reverse = false;
    protected List<SegmentPoint>              m_segmentPoints = new List<SegmentPoint>();
    protected float                           m_floatTimeCount = 0;
    protected List<Vector3>                   m_handleFloatPoints = new List<Vector3>();

    /// <summary>
    /// Set once segment points exist and the line has been laid out. The idle wave runs only while
    /// this is true.
    /// </summary>
    protected bool                            m_init = false;

    public bool                               playOnStart = false;

    protected Transform                       m_transform;
#endregion

    /// <summary>
    /// Takes the renderer set in the inspector, else one on this object, else adds one, so
    /// m_lineRenderer is set after Awake. The width mode follows m_useWidth2.
    /// </summary>
    protected virtual void Awake()
    {
        m_transform = transform;

        if (m_lineRenderer == null)
        {
            m_lineRenderer = gameObject.GetComponent<UIDrawingLineRenderer>();
        }

        if (m_lineRenderer == null)
        {
            m_lineRenderer = gameObject.AddComponent<UIDrawingLineRenderer>();
        }

        m_lineRenderer.sliceMaterial = false;
        m_lineRenderer.lookAtCamera = true;
        m_lineRenderer.useLineWidth4 = !(m_useWidth2);
    }

    // Use this for initialization
    void Start()
    {
        if (m_transform == null)
        {
            m_transform = transform;
        }

        // Under ExecuteInEditMode, Start also runs in the editor; handle creation and playback are
        // limited to play mode.
        if (Application.isPlaying)
        {
            // update liner on start
            if (useHandleFloat)
            {
                initHandleFloatPoints();
            }

            if (playOnStart)
            {
                // moveTo subtracts the position again, so the stored end point comes out unchanged
                // and setEndPoint returns false. forced makes the line lay out anyway.
                moveTo(m_transform.position + m_endPoint, true, true);
            }
        }
    }

    /// <summary>
    /// Appends handleFloatSegment + 1 zero handles. updateHandleFloatPoints only edits handles that
    /// already exist, so without this call the Bezier wave has none; a second call appends more.
    /// </summary>
    protected void initHandleFloatPoints()
    {
        for (int i = 0, imax = handleFloatSegment + 1; i < imax; i++)
        {
            m_handleFloatPoints.Add(Vector3.zero);
        }
    }

    public List<Vector3> getHandleFloatPoints()
    {
        return m_handleFloatPoints;
    }
	
	// Update is called once per frame
	protected virtual void Update ()
    {
        // Shared clock for both waves. It keeps running during eased movement, so the sway phase
        // carries on.
        m_floatTimeCount += Time.deltaTime;

        if (m_updateNow)
        {
            updateLinerSmoothly(Time.deltaTime);
        }
        else if(m_init)
        {
            if (useHandleFloat)
            {
                updateLinerHandleFloat(Time.deltaTime);
            }
            else
            {
                updateLinerFloat(Time.deltaTime);
            }
        }
	}

    public void show()
    {
        gameObject.SetActive(true);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    public bool visible
    {
        get
        {
            return gameObject.activeSelf;
        }
    }

    public void setMaterial(Material vMat)
    {
        if (m_lineRenderer != null)
        {
            m_lineRenderer.setMaterial(vMat);
        }
    }

    public void setColor(Color col)
    {
        m_lineRenderer.color = col;
    }

    /// <summary>
    /// Uses exact comparison and ignores an equal width. The percentages are pushed too because
    /// they pair with the widths.
    /// </summary>
    public void setWidth4(Vector4 vWidth)
    {
        if (m_width.Equals(vWidth))
        {
            return;
        }
        m_width = vWidth;
        m_lineRenderer.lineWidth4 = m_width;
        m_lineRenderer.lineWidth4Percent = m_widthPercent;
    }

    public void setWidth2(Vector2 vWidth)
    {
        if (m_width2.Equals(vWidth))
        {
            return;
        }
        m_width2 = vWidth;
        m_lineRenderer.lineWidth = m_width2;
    }

    /// <summary>
    /// Stores the point as an offset from this object's current position and returns whether it
    /// changed. getStartPoint returns that offset, not a world point. Example: with the object at
    /// (1,0,0), vPot (4,0,0) stores (3,0,0).
    /// </summary>
    public bool setStartPoint(Vector3 vPot)
    {
        vPot -= m_transform.position;
        if (m_startPoint.Equals(vPot))
        {
            return false;
        }

        m_startPoint = vPot;

        return true;
    }

    public Vector3 getStartPoint()
    {
        return m_startPoint;
    }

    public bool setEndPoint(Vector3 vPot)
    {
        vPot -= m_transform.position;
        if (m_endPoint.Equals(vPot))
        {
            return false;
        }

        m_endPoint = vPot;

        return true;
    }

    public Vector3 getEndPoint()
    {
        return m_endPoint;
    }

    /// <summary>
    /// Sets the end point and, if it changed or forced is set, restarts movement with end-first
    /// ordering. With rightNow, it creates the points on first use, sets targets (snapping points
    /// never placed) and lays out a straight line. Otherwise it only sets targets, and
    /// updateLinerSmoothly eases toward them.
    /// </summary>
    public void moveTo(Vector3 vPot, bool rightNow = false, bool forced = false)
    {
        if (setEndPoint(vPot) || forced)
        {
            m_reverse = false;

            if (rightNow)
            {
                if (!m_init)
                {
                    m_init = true;
                    updateSegmentPointCount(m_reverse);
                }

                updateSegmentPointValues(m_reverse);
                updateLiner();
            }
            else
            {
                updateSegmentPointValues(m_reverse);
                m_updateNow = true;
            }
        }
    }

    /// <summary>
    /// Mirrors moveTo for the start point, with m_reverse true so that points near the start arrive
    /// first.
    /// </summary>
    public void moveFrom(Vector3 vPot, bool rightNow = false, bool forced = false)
    {
        if (setStartPoint(vPot) || forced)
        {
            m_reverse = true;

            if (rightNow)
            {
                if (!m_init)
                {
                    m_init = true;
                    updateSegmentPointCount(m_reverse);
                }

                updateSegmentPointValues(m_reverse);
                updateLiner();
            }
            else
            {
                updateSegmentPointValues(m_reverse);
                m_updateNow = true;
            }
        }
    }

    /// <summary>
    /// Resizes m_segmentPoints to m_segment - 1, reusing existing points so their positions
    /// survive, and sets each ease time. Forward, point i gets m_time * (m_segment - 1 - i);
    /// reversed, it gets m_time * (i + 1). Example: with m_segment 30 and m_time 0.05 forward,
    /// point 0 takes 1.45 s and point 28 takes 0.05 s.
    /// </summary>
    protected void updateSegmentPointCount(bool reverse)
    {
        SegmentPoint vSP = null;
        int iSegmentMinusOne = m_segment - 1;

        for (int i = 0, curSize = m_segmentPoints.Count; i < iSegmentMinusOne; i++)
        {
            if (i < curSize)
            {
                vSP = m_segmentPoints[i];
            }
            else
            {
                vSP = new SegmentPoint();
                m_segmentPoints.Add(vSP);
            }

            vSP.time = (!reverse) ? m_time * (iSegmentMinusOne - i) : m_time * (i + 1);
        }

        // Trims extra points when m_segment shrinks; with m_segment of 1 or less the list ends up
        // empty.
        while (m_segmentPoints.Count > iSegmentMinusOne)
        {
            m_segmentPoints.RemoveAt(m_segmentPoints.Count - 1);
        }
    }

    /// <summary>
    /// Spaces the targets evenly: point i targets start + dir * (distance / m_segment) * (i + 1).
    /// Example: start (0,0,0), end (3,0,0) and m_segment 30 put point 0 at x 0.1 and point 28 at x
    /// 2.9. A point never placed snaps to its target; the others restart their ease from where they
    /// are now, so a move made mid-ease continues smoothly.
    /// </summary>
    protected void updateSegmentPointValues(bool reverse)
    {
        SegmentPoint vSP = null;
        Vector3 vDir = Vector3.Normalize(m_endPoint - m_startPoint);
        float fDistance = Vector3.Distance(m_endPoint, m_startPoint);
        float fCellDistance = fDistance / m_segment;
        float handleFloatDistance = fDistance / handleFloatSegment;

        for (int i = 0, imax = m_segmentPoints.Count; i < imax; i++)
        {
            vSP = m_segmentPoints[i];
            vSP.newPos = m_startPoint + vDir * fCellDistance * (i + 1);
            if (vSP.oldPos.x == float.PositiveInfinity)
            {
                vSP.oldPos = vSP.newPos;
                vSP.curPos = vSP.newPos;
            }
            else
            {
                vSP.oldPos = vSP.curPos;
            }

            vSP.timeCount = 0;
            // Re-applied on every move, so the timing follows the direction of the latest moveTo
            // or moveFrom.
            vSP.time = (!reverse) ? m_time * (imax - i) : m_time * (i + 1);
        }

        if (useHandleFloat)
        {
            updateHandleFloatPoints(fDistance);
        }
    }

    /// <summary>
    /// Marks every point as never placed, so its next target is snapped instead of eased.
    /// </summary>
    protected void resetSegmentPointValues(bool reverse)
    {
        SegmentPoint vSP = null;
        for (int i = 0, imax = m_segmentPoints.Count; i < imax; i++)
        {
            vSP = m_segmentPoints[i];
            vSP.oldPos.x = float.PositiveInfinity;
            vSP.timeCount = 0;
            vSP.reset();
        }
    }

    /// <summary>
    /// Sets only x of the existing handles, one spacing of distance / handleFloatSegment apart,
    /// starting at one spacing; y is left to the oscillation. Example: distance 3 with 2 segments
    /// gives x of 1.5, 3 and 4.5.
    /// </summary>
    protected void updateHandleFloatPoints(float distance)
    {
        Vector3 p = Vector3.zero;
        float handleFloatDistance = distance / handleFloatSegment;

        for (int i = 0, imax = handleFloatSegment + 1; i < imax; i++)
        {
            if (i < m_handleFloatPoints.Count)
            {
                p = m_handleFloatPoints[i];
                p.x = handleFloatDistance * (i + 1);
                m_handleFloatPoints[i] = p;
            }
        }
    }

    /// <summary>
    /// Idle sway writes only interior positions (renderer index i + 1 for segment point i); the
    /// ends keep their last positions. It returns early while the renderer has no positions, that
    /// is, before updateLiner has run.
    /// </summary>
    protected void updateLinerFloat(float deltaTime)
    {
        if (m_lineRenderer.getPositionCount() <= 0)
        {
            return;
        }

        for (int i = 0, imax = m_segmentPoints.Count; i < imax; i++)
        {
            m_lineRenderer.setPositionAt(1 + i, updatePointFloat(i, m_segmentPoints[i].curPos));
        }

        m_lineRenderer.updateTexture();
    }

    /// <summary>
    /// Bezier wave: first advances each handle's y, then places all m_segment + 1 positions, ends
    /// included, at their base point plus the curve offset at fraction i / m_segment.
    /// </summary>
    protected void updateLinerHandleFloat(float deltaTime)
    {
        if (m_lineRenderer.getPositionCount() <= 0)
        {
            return;
        }

        Vector3 p;
        int i = 0;

        for (int imax = m_handleFloatPoints.Count; i < imax; i++)
        {
            p = m_handleFloatPoints[i];
            updatePointHandleFloat(i, ref p);
            m_handleFloatPoints[i] = p;
        }

        i = 0;
        for (int imax = m_segment + 1; i < imax; i++)
        {
            if (i == 0)
            {
                m_lineRenderer.setPositionAt(i, updatePointHandleFloat(i, (float)i / (float)(imax - 1), m_startPoint));
            }
            else if (i == imax - 1)
            {
                m_lineRenderer.setPositionAt(i, updatePointHandleFloat(i, (float)i / (float)(imax - 1), m_endPoint));
            }
            else
            {
                m_lineRenderer.setPositionAt(i, updatePointHandleFloat(i, (float)i / (float)(imax - 1), m_segmentPoints[i - 1].curPos));
            }
        }

        m_lineRenderer.updateTexture();
    }

    /// <summary>
    /// Runs a four-quarter cycle of handleFloatTime: y rises from 0 to height, falls back to 0,
    /// falls to -height, then returns to 0. Each handle starts handleFloatDelay later than the one
    /// before. Example: handleFloatTime 1 and curTime 2.3 leave 0.3 after two loops, which is
    /// quarter 1 at 20%, so y = 0.8 * height.
    /// </summary>
    protected void updatePointHandleFloat(int pointIndex, ref Vector3 point)
    {
        float bornTime = pointIndex * handleFloatDelay;
        float curTime = m_floatTimeCount + handleFloatDelay * (m_handleFloatPoints.Count + 1) - bornTime;

        if (curTime <= 0)
        {
            return;
        }

        int loopCount = (int)(curTime / handleFloatTime);
        curTime -= loopCount * handleFloatTime;

        float stepTime = handleFloatTime / 4.0f;
        int state = (int)(curTime / stepTime);
        float stepPercent = (curTime - state * stepTime) / stepTime;
        // Rounding can leave curTime at the full cycle length, which would give a fifth quarter;
        // it is clamped to the end of the last one.
        if (state > 3)
        {
            state = 3;
            stepPercent = 1;
        }
        // Example with the defaults 1, 0.1 and 0.1: handle 0 gets 0.9, handle 1 gets 1.1 and
        // handle 2 gets 1.2.
        float height = handleFloatHeight + ((pointIndex > 0) ? handleFloatHeightAdditive : 0) + (pointIndex - 1) * handleFloatHeightAcc;

        if (state == 0)
        {
            point.y = Mathf.Lerp(0, height, stepPercent);
        }
        else if (state == 1)
        {
            point.y = Mathf.Lerp(height, 0, stepPercent);
        }
        else if (state == 2)
        {
            point.y = Mathf.Lerp(0, -height, stepPercent);
        }
        else
        {
            point.y = Mathf.Lerp(-height, 0, stepPercent);
        }
    }

    /// <summary>
    /// Sways one interior point over a cycle of four floatCellTime quarters. It moves out along the
    /// renderer's left direction at position index + 1 to floatDistance and back, then out against
    /// its right direction and back. With customFloatDir, it moves along floatDir and then against
    /// it. The point starts index * floatDelayTime later and is unchanged before then;
    /// floatCellTime 0.7 gives a 2.8 s cycle.
    /// </summary>
    protected Vector3 updatePointFloat(int index, Vector3 point)
    {
        float startTime = index * floatDelayTime;
        float stepTime = floatCellTime;
        float durTime = stepTime * 4;
        float curTime = m_floatTimeCount - startTime;
        float dis = floatDistance;

        if (curTime > 0)
        {
            int loopCount = (int)(curTime / durTime);
            curTime -= loopCount * durTime;
            if (curTime < stepTime)
            {
                point += curTime / stepTime * dis * ((!customFloatDir) ? m_lineRenderer.getPositionLeftDir(index + 1) : floatDir);
            }
            else if (curTime < stepTime * 2)
            {
                point += (1 - (curTime - stepTime) / stepTime) * dis * ((!customFloatDir) ? m_lineRenderer.getPositionLeftDir(index + 1) : floatDir);
            }
            else if (curTime < stepTime * 3)
            {
                point -= (curTime - stepTime * 2) / stepTime * dis * ((!customFloatDir) ? m_lineRenderer.getPositionRightDir(index + 1) : floatDir);
            }
            else
            {
                point -= (1 - (curTime - stepTime * 3) / stepTime) * dis * ((!customFloatDir) ? m_lineRenderer.getPositionRightDir(index + 1) : floatDir);
            }
        }

        return point;
    }

    // get point from handlePoints + point
    protected Vector3 updatePointHandleFloat(int index, float posPercent, Vector3 point)
    {
        // The y of the curve through the handles at this fraction of the line becomes the side
        // offset. The ends are displaced too, not pinned; the end point uses the last segment.
        Vector3 p = BezierPoint.calculatePositions(posPercent, m_handleFloatPoints);
        Vector3 dir = (!customFloatDir) ? m_lineRenderer.getPositionLeftDir(Mathf.Min(index, m_segment - 1)) : floatDir;
        return point + dir * p.y;
    }

    /// <summary>
    /// The first call after a delayed move only lays out the line and snaps the points, since they
    /// did not exist yet when moveTo set targets; easing starts on the next frame. After that, each
    /// frame writes the fixed ends and the eased interior points with sway added, and counts the
    /// points that have stopped.
    /// </summary>
    public void updateLinerSmoothly(float deltaTime)
    {
        if (!m_init)
        {
            m_init = true;
            updateLiner();
            updateSegmentPointValues(m_reverse);

            return;
        }

        int pointCount = m_segment + 1;
        int index = 0;
        SegmentPoint vSP = null;

        for (int i = 0; i < pointCount; i++)
        {
            if (i == 0)
            {
                m_lineRenderer.setPositionAt(i, m_startPoint);
            }
            else if (i == pointCount - 1)
            {
                m_lineRenderer.setPositionAt(i, m_endPoint);
            }
            else
            {
                vSP = m_segmentPoints[i - 1];

                if (!vSP.update(deltaTime))
                {
                    index++;
                }
                m_lineRenderer.setPositionAt(i, updatePointFloat(i - 1, vSP.curPos));
            }
        }

        m_lineRenderer.updateTexture();

        // Once all m_segment - 1 interior points have reached their targets, easing ends and
        // Update switches to the idle wave.
        if (index >= m_segment - 1)
        {
            m_updateNow = false;
        }
    }

    /// <summary>
    /// Full layout: applies the width mode, sets m_segment + 1 renderer positions, resizes the
    /// segment points and writes a straight, evenly spaced line rather than the eased curPos
    /// values. updateValues also recomputes the targets. Example: start (0,0,0), end (0,3,0) and
    /// m_segment 30 place positions at y = 0, 0.1, ... 3.
    /// </summary>
    public void updateLiner(bool updateValues = false)
    {
        int pointCount = m_segment + 1;

        if (m_useWidth2)
        {
            m_lineRenderer.useLineWidth4 = false;
            m_lineRenderer.lineWidth = m_width2;
        }
        else
        {
            m_lineRenderer.useLineWidth4 = true;
            m_lineRenderer.lineWidth4 = m_width;
            m_lineRenderer.lineWidth4Percent = m_widthPercent;
        }

        // set points count to liner renderer
        m_lineRenderer.setPositionCount(pointCount);

        // update segment points count
        updateSegmentPointCount(m_reverse);

        if (updateValues)
        {
            updateSegmentPointValues(m_reverse);
        }

        Vector3 vDir = Vector3.Normalize(m_endPoint - m_startPoint);
        float fDistance = Vector3.Distance(m_endPoint, m_startPoint);
        float fCellDistance = fDistance / m_segment;

        for (int i = 0; i < pointCount; i++)
        {
            if (i == 0)
            {
                m_lineRenderer.setPositionAt(i, m_startPoint);
            }
            else if (i == pointCount - 1)
            {
                m_lineRenderer.setPositionAt(i, m_endPoint);
            }
            else
            {
                m_lineRenderer.setPositionAt(i, m_startPoint + vDir * fCellDistance * i);
            }
        }

        m_lineRenderer.updateTexture();
    }

    /// <summary>
    /// Stops both easing and the idle wave and marks all points as unplaced, so the next move lays
    /// the line out again from scratch.
    /// </summary>
    public virtual void clear()
    {
        resetSegmentPointValues(m_reverse);
        m_lineRenderer.clearTexture();
        m_updateNow = false;
        m_init = false;
    }
}

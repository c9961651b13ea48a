/*
 * Tracks one point of a drawn line and whether the cached mouse world position is over it. The
 * point owns an ordered list of detail-point children, links to a previous and a next point and to
 * a line wrapper, and carries an integer weight used for ordering tests. Pixel sizes and offsets
 * are turned into base rectangles in global units by updateAllBaseRect. Each frame, Update adds
 * the transform position to a base rectangle and tests the mouse against it, firing the down
 * callback when the mouse enters and the up callback when it leaves. While the line wrapper
 * reports moving, the collide (move) rectangle is used; otherwise the touch rectangle is used.
 * After dispose, Update does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]
public class UIDrawingPointWrapper : MonoBehaviour, IDispose
{
    /// <summary>
    /// Cached in both Awake and Start. Its world position is read every frame by Update and by
    /// getMoveRect and getTouchRect. dispose clears it.
    /// </summary>
    [SerializeField]
    protected Transform m_cachedTransform = null;

    [SerializeField]
    protected UIDrawingLineWrapper m_lineWrapper = null;

    /// <summary>
    /// Ordered list of detail points. An entry's list position is the index used by the get, remove
    /// and naming methods, and is the number shown in its name after updateDetailPointNames.
    /// </summary>
    [SerializeField]
    protected List<UIDrawingDetailPointWrapper> m_detailPoints = new List<UIDrawingDetailPointWrapper>();

    [SerializeField]
    protected UIDrawingPointWrapper m_prevPoint = null;

    [SerializeField]
    protected UIDrawingPointWrapper m_nextPoint = null;

    #region 碰撞框

    /// <summary>
    /// While false, Update returns at once, so no press or release callbacks fire.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    protected bool m_useCollider = false;

    /// <summary>
    /// When true, setSize and setOffset ignore their input, while the collideSize and collideOffset
    /// properties still accept values.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    protected bool m_customCollideSize = false;

    [SerializeField]
    [HideInInspector]
    protected Vector2 m_collideSize = Vector2.zero;

    [SerializeField]
    [HideInInspector]
    protected Vector2 m_collideOffset = Vector2.zero;

    /// <summary>
    /// When false, the touch rectangle copies the collide size and offset, and the touchSize and
    /// touchOffset setters ignore their input.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    protected bool m_customTouchSize = false;

    [HideInInspector]
    [SerializeField]
    protected Vector2 m_touchSize = Vector2.zero;

    [SerializeField]
    [HideInInspector]
    protected Vector2 m_touchOffset = Vector2.zero;

    #endregion

    /// <summary>
    /// Only compared by the isPointBefore and isPointAfter methods: a lower weight counts as before
    /// and a higher weight as after.
    /// </summary>
    protected int m_weight = 0;
    protected UIStatic.UIDelegate<UIDrawingPointWrapper, bool> m_mouseDownCallback = null;
    protected UIStatic.UIDelegate<UIDrawingPointWrapper> m_mouseUpCallback = null;

    /// <summary>
    /// Set when the mouse enters the active rectangle and cleared when it leaves. Callbacks fire
    /// only on these transitions, not on every frame the state holds.
    /// </summary>
    protected bool m_pressed = false;

    protected Vector3 m_cachedMousePosition = Vector3.zero;

    /// <summary>
    /// Each rectangle is stored as x = left, y = top, z = right, w = bottom, with y pointing up.
    /// The base rectangles are relative to the transform. The real rectangles are the base ones
    /// plus the transform position, rebuilt on every read. The base rectangles stay zero until
    /// updateAllBaseRect runs or a size or offset setter calls it.
    /// </summary>
    protected Vector4 m_moveBaseRect = Vector4.zero;
    protected Vector4 m_moveRealRect = Vector4.zero;
    protected Vector4 m_touchBaseRect = Vector4.zero;
    protected Vector4 m_touchRealRect = Vector4.zero;

    protected bool m_disposed = false;

    protected void Awake()
    {
        this.m_cachedTransform = this.transform;
    }

    protected void Start()
    {
        this.m_cachedTransform = this.transform;
    }

    protected void OnDestroy()
    {

    }

    public void dispose( bool destroy )
    {
        // A second call returns here, so the detail points are not disposed twice.
        if( this.m_disposed )
        {
            return;
        }
        this.m_disposed = true;
        
        this.m_mouseDownCallback = null;
        this.m_mouseUpCallback = null;
        // The detail points are handed to the helper before the list reference is dropped. The
        // destroy flag is passed through to it.
        UIWrapperHelper.instance.dispose<UIDrawingDetailPointWrapper>( this.m_detailPoints, false, destroy, true );
        this.m_detailPoints = null;

        this.m_lineWrapper = null;
        this.m_prevPoint = null;
        this.m_nextPoint = null;

        this.m_cachedTransform = null;
    }

    public int getDetailPointCount()
    {
        return this.m_detailPoints.Count;
    }

    public UIDrawingDetailPointWrapper createDetailPoint()
    {
        // Parents the new object under this point but does not add it to m_detailPoints;
        // addDetailPoint and addDetailPointAt do that. The name stays "detailpoint" until
        // updateDetailPointNames numbers it.
        UIDrawingDetailPointWrapper detailPoint = NGUITools.AddChild<UIDrawingDetailPointWrapper>( this.gameObject );
        detailPoint.name = string.Format( "detailpoint" );
        detailPoint.transform.localPosition = Vector3.zero;
        detailPoint.setOwner( this );

        return detailPoint;
    }

    public UIDrawingDetailPointWrapper addDetailPoint()
    {
        UIDrawingDetailPointWrapper detailPoint = createDetailPoint();
        m_detailPoints.Add( detailPoint );
        return detailPoint;
    }

    public UIDrawingDetailPointWrapper addDetailPointAt( int index )
    {
        UIDrawingDetailPointWrapper detailPoint = createDetailPoint();
        // List.Insert accepts indexes from 0 to Count inclusive and throws
        // ArgumentOutOfRangeException outside that range.
        m_detailPoints.Insert( index, detailPoint );
        return detailPoint;
    }

    public int getDetailPointIndex( UIDrawingDetailPointWrapper detailPoint )
    {
        if( detailPoint == null )
        {
            return -1;
        }
        // Returns -1 both for null and for a point that is not in the list.
        return m_detailPoints.IndexOf( detailPoint );
    }

    public void removeDetailPointAt( int index, bool destroy )
    {
        // An index out of range, including -1, is silently ignored.
        if( index < 0 || index >= m_detailPoints.Count )
        {
            return;
        }

        UIDrawingDetailPointWrapper detailPoint = m_detailPoints[index];
        // The entry leaves the list first. When destroy is false, the object itself remains in the
        // scene under this point.
        m_detailPoints.RemoveAt( index );

        if( destroy )
        {
            UIWrapperHelper.instance.destroy( detailPoint, true, true );
        }

        detailPoint = null;
    }

    public void removeDetailPoint( UIDrawingDetailPointWrapper detailPoint, bool destroy )
    {
        // When the point is absent, IndexOf gives -1, which removeDetailPointAt rejects, so the
        // call does nothing.
        removeDetailPointAt( m_detailPoints.IndexOf( detailPoint ), destroy );
    }

    public void updateDetailPointNames()
    {
        if( m_detailPoints.Count > 0 )
        {
            int count = m_detailPoints.Count;
            for( int i = 0; i < count; ++i )
            {
                // Names follow list order, so after an insert or removal, calling this again
                // renumbers them; for example, three entries become detailpoint_0, detailpoint_1
                // and detailpoint_2.
                m_detailPoints[i].name = string.Format( "detailpoint_{0}", i );
            }
        }
    }

    public void useCollider( bool value )
    {
        // Only stores the flag; Update reads it on the next frame.
        if( this.m_useCollider == value )
        {
            return;
        }
        this.m_useCollider = value;
    }

    public bool customCollideSize
    {
        get { return this.m_customCollideSize; }
        set
        {
            if( this.m_customCollideSize == value )
            {
                return;
            }
            this.m_customCollideSize = value;
            // Collide values feed both rectangles, because the touch rectangle falls back to them
            // when no custom touch size is set.
            this.updateAllBaseRect();
        }
    }

    public Vector2 collideSize
    {
        get { return this.m_collideSize; }
        set
        {
            if( this.m_collideSize == value )
            {
                return;
            }
            this.m_collideSize = value;
            this.updateAllBaseRect();
        }
    }

    public Vector2 collideOffset
    {
        get { return this.m_collideOffset; }
        set
        {
            if( this.m_collideOffset == value )
            {
                return;
            }
            this.m_collideOffset = value;
            this.updateAllBaseRect();
        }
    }

    public bool customTouchSize
    {
        get { return this.m_customTouchSize; }
        set
        {
            if( this.m_customTouchSize == value )
            {
                return;
            }
            this.m_customTouchSize = value;
            this.updateTouchBaseRect();
        }
    }

    public Vector2 touchSize
    {
        get { return this.m_touchSize; }
        set
        {
            // Ignored unless customTouchSize is true, so enable it before assigning a touch size.
            if( !this.m_customTouchSize )
            {
                return;
            }
            if( this.m_touchSize == value )
            {
                return;
            }
            this.m_touchSize = value;
            this.updateTouchBaseRect();
        }
    }

    public Vector2 touchOffset
    {
        get { return this.m_touchOffset; }
        set
        {
            if( !this.m_customTouchSize )
            {
                return;
            }
            if( this.m_touchOffset == value )
            {
                return;
            }
            this.m_touchOffset = value;
            this.updateTouchBaseRect();
        }
    }

    public void setPointWeight( int value )
    {
        this.m_weight = value;
    }

    public int getPointWeight()
    {
        return this.m_weight;
    }

    public UIDrawingDetailPointWrapper getDetailPointAt( int index )
    {
        if( index < 0 || index >= m_detailPoints.Count )
        {
            return null;
        }
        return m_detailPoints[index];
    }

    /// <summary>
    /// Returns the local position, relative to this point, of the detail point at index. Returns
    /// false and leaves pos unchanged when the index is out of range.
    /// </summary>
    public bool getDetailPositionAt( int index, ref Vector3 pos )
    {
        if( index < 0 || index >= m_detailPoints.Count )
        {
            return false;
        }
        pos = m_detailPoints[index].transform.localPosition;
        return true;
    }

    public void setLineWrapper( UIDrawingLineWrapper wrapper )
    {
        this.m_lineWrapper = wrapper;
    }

    public UIDrawingLineWrapper getLineWrapper()
    {
        return this.m_lineWrapper;
    }

    public void setPreviousPoint( UIDrawingPointWrapper point )
    {
        this.m_prevPoint = point;
    }

    public void setNextPoint( UIDrawingPointWrapper point )
    {
        this.m_nextPoint = point;
    }

    public UIDrawingPointWrapper getPreviousPoint()
    {
        return this.m_prevPoint;
    }

    public UIDrawingPointWrapper getNextPoint()
    {
        return this.m_nextPoint;
    }

    public bool comparePreviousPoint( UIDrawingPointWrapper point )
    {
        // Returns false when no previous point is linked or when the argument differs from it. A
        // null argument gives false.
        if( m_prevPoint != null && m_prevPoint.Equals( point ) )
        {
            return true;
        }
        return false;
    }

    public bool compareNextPoint( UIDrawingPointWrapper point )
    {
        if( m_nextPoint != null && m_nextPoint.Equals( point ) )
        {
            return true;
        }
        return false;
    }

    public bool isPointBefore( UIDrawingPointWrapper point )
    {
        // Throws if point is null, because its weight is read directly.
        int otherWeight = point.getPointWeight();
        int myWeight = getPointWeight();
        return otherWeight < myWeight;
    }

    public bool isPointBefore( UIDrawingPointWrapper point, int maxGap )
    {
        int otherWeight = point.getPointWeight();
        int myWeight = getPointWeight();
        // For example, with my weight 5 and the other weight 3, the result is true for maxGap 2
        // and false for maxGap 1.
        return otherWeight < myWeight && ( myWeight - otherWeight ) <= maxGap;
    }

    public bool isPointAfter( UIDrawingPointWrapper point )
    {
        int otherWeight = point.getPointWeight();
        int myWeight = getPointWeight();
        return otherWeight > myWeight;
    }

    public bool isPointAfter( UIDrawingPointWrapper point, int maxGap )
    {
        int otherWeight = point.getPointWeight();
        int myWeight = getPointWeight();
        // For example, with my weight 2 and the other weight 6, the result is true for maxGap 4
        // and false for maxGap 3.
        return otherWeight > myWeight && ( otherWeight - myWeight ) <= maxGap;
    }

    public void setSize( float vw, float vh )
    {
        // Ignored when a custom collide size is set, so this automatic sizing cannot overwrite it.
        if( m_customCollideSize )
        {
            return;
        }
        m_collideSize.Set( vw, vh );
        updateAllBaseRect();
    }

    public void setOffset( float vx, float vy )
    {
        if( m_customCollideSize )
        {
            return;
        }
        m_collideOffset.Set( vx, vy );
        updateAllBaseRect();
    }

    /// <summary>
    /// Like the touchSize property, this does nothing unless customTouchSize is true.
    /// </summary>
    public void setTouchSize( float vw, float vh )
    {
        if( !customTouchSize )
        {
            return;
        }
        m_touchSize.Set( vw, vh );
        updateTouchBaseRect();
    }

    public void setTouchOffset( float vx, float vy )
    {
        if( !customTouchSize )
        {
            return;
        }
        m_touchOffset.Set( vx, vy );
        updateTouchBaseRect();
    }

    public void updateAllBaseRect()
    {
        updateMoveBaseRect();
        updateTouchBaseRect();
    }

    protected void updateMoveBaseRect()
    {
        float vx = UIWrapperLayout.instance.pixelToGlobal( m_collideOffset.x );
        float vy = UIWrapperLayout.instance.pixelToGlobal( m_collideOffset.y );
        float vw = UIWrapperLayout.instance.pixelToGlobal( m_collideSize.x );
        float vh = UIWrapperLayout.instance.pixelToGlobal( m_collideSize.y );
        // The rectangle is centred on the offset. Treating pixelToGlobal as the identity for the
        // example, size (40, 20) with offset (10, 0) gives (-10, 10, 30, -10).
        m_moveBaseRect.Set( -vw * 0.5f + vx, +vh * 0.5f + vy, +vw * 0.5f + vx, -vh * 0.5f + vy );
    }

    protected void updateTouchBaseRect()
    {
        float vx = 0;
        float vy = 0;
        float vw = 0;
        float vh = 0;
        // Without a custom touch size, the touch rectangle matches the move rectangle.
        if( m_customTouchSize )
        {
            vx = UIWrapperLayout.instance.pixelToGlobal( m_touchOffset.x );
            vy = UIWrapperLayout.instance.pixelToGlobal( m_touchOffset.y );
            vw = UIWrapperLayout.instance.pixelToGlobal( m_touchSize.x );
            vh = UIWrapperLayout.instance.pixelToGlobal( m_touchSize.y );
        }
        else
        {
            vx = UIWrapperLayout.instance.pixelToGlobal( m_collideOffset.x );
            vy = UIWrapperLayout.instance.pixelToGlobal( m_collideOffset.y );
            vw = UIWrapperLayout.instance.pixelToGlobal( m_collideSize.x );
            vh = UIWrapperLayout.instance.pixelToGlobal( m_collideSize.y );
        }
        m_touchBaseRect.Set( -vw * 0.5f + vx, +vh * 0.5f + vy, +vw * 0.5f + vx, -vh * 0.5f + vy );
    }

    public void setMouseDownCallback( UIStatic.UIDelegate<UIDrawingPointWrapper, bool> callback )
    {
        this.m_mouseDownCallback = callback;
    }

    public void setMouseUpCallback( UIStatic.UIDelegate<UIDrawingPointWrapper> callback )
    {
        this.m_mouseUpCallback = callback;
    }

    protected float m_pressDistance = 0;

    public bool isPressed()
    {
        return m_pressed;
    }

    public float getPressDistance()
    {
        if( m_pressed )
        {
            return m_pressDistance;
        }
        // -1 means not pressed. A real distance is never negative, so callers can test for it.
        return -1;
    }

    /// <summary>
    /// Fires only on the transition from released to pressed. The distance from the point's centre
    /// is recorded once at that moment and is not refreshed while the press continues. The move
    /// flag tells the callback which rectangle was hit.
    /// </summary>
    protected void onPressNow( bool move, float distance )
    {
        if( !m_pressed )
        {
            this.m_pressed = true;
            this.m_pressDistance = distance;
            if( this.m_mouseDownCallback != null )
            {
                m_mouseDownCallback( this, move );
            }
        }
    }

    protected void onReleaseNow()
    {
        // Does nothing if not pressed, so the up callback never fires without a preceding down.
        if( m_pressed )
        {
            this.m_pressed = false;
            if( this.m_mouseUpCallback != null )
            {
                m_mouseUpCallback( this );
            }
        }
    }

    public Vector4 getMoveRect()
    {
        // Rebuilds the same field Update writes and returns it. Vector4 is a struct, so the caller
        // gets a copy.
        Vector3 cachedPos = m_cachedTransform.position;
        m_moveRealRect.Set( cachedPos.x + m_moveBaseRect.x, cachedPos.y + m_moveBaseRect.y, cachedPos.x + m_moveBaseRect.z, cachedPos.y + m_moveBaseRect.w );
        return m_moveRealRect;
    }

    public Vector4 getTouchRect()
    {
        Vector3 cachedPos = m_cachedTransform.position;
        m_touchRealRect.Set( cachedPos.x + m_touchBaseRect.x, cachedPos.y + m_touchBaseRect.y, cachedPos.x + m_touchBaseRect.z, cachedPos.y + m_touchBaseRect.w );
        return m_touchRealRect;
    }

    protected void Update()
    {
        if( !m_useCollider || m_disposed )
        {
            return;
        }

        // When no cached mouse position is available, nothing is tested and the pressed state
        // stays as it was.
        if( TrueUIControllerCenter.instance.getCachedMouseWorldPosition( ref m_cachedMousePosition ) )
        {
            Vector3 cachedPos = m_cachedTransform.position;

            // While the line is moving, the move rectangle is tested and press reports move =
            // true; otherwise the touch rectangle is tested with move = false.
            if( m_lineWrapper != null && m_lineWrapper.isMoving() )
            {
                m_moveRealRect.Set( cachedPos.x + m_moveBaseRect.x, cachedPos.y + m_moveBaseRect.y, cachedPos.x + m_moveBaseRect.z, cachedPos.y + m_moveBaseRect.w );
                if( containsPoint( m_moveRealRect, m_cachedMousePosition ) )
                {
                    onPressNow( true, Vector3.Distance( cachedPos, m_cachedMousePosition ) );
                }
                else
                {
                    onReleaseNow();
                }
            }
            else
            {
                m_touchRealRect.Set( cachedPos.x + m_touchBaseRect.x, cachedPos.y + m_touchBaseRect.y, cachedPos.x + m_touchBaseRect.z, cachedPos.y + m_touchBaseRect.w );
                if( containsPoint( m_touchRealRect, m_cachedMousePosition ) )
                {
                    onPressNow( false, Vector3.Distance( cachedPos, m_cachedMousePosition ) );
                }
                else
                {
                    onReleaseNow();
                }
            }
        }
    }

    /// <summary>
    /// Edges count as inside. Because top is y and bottom is w with y pointing up, a point is
    /// inside when left ≤ x ≤ right and bottom ≤ y ≤ top.
    /// </summary>
    protected bool containsPoint( Vector4 rect, Vector3 pos )
    {
        if( pos.x < rect.x )
        {
            return false;
        }
        if( pos.x > rect.z )
        {
            return false;
        }
        if( pos.y > rect.y )
        {
            return false;
        }
        if( pos.y < rect.w )
        {
            return false;
        }
        return true;
    }
}

/*
 * Holds a shaped volume (Box, Cylinder, Triangle or Quad), built from up to four cached corner
 * points plus a radius and a height, and camera ranges that are each lerped by how far a position
 * lies across that shape. containsPoint calls init before it tests anything, and Start calls init
 * as well; the percent and band methods read the cached points but do not call init themselves.
 * Each public getter first computes this region's own value. When judgeBorders is true, it then
 * tests the top/bottom, left/right and upper/under bands in that order, and returns a blend with
 * the first linked neighbour it finds. That neighbour is queried with judgeBorders false, so
 * blending goes only one level deep.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Region volume with a shape and optional camera values (angles, distance, offset, FOV) read
    /// by position. Near a Box edge, or near its top and bottom in Y, those values can blend into a
    /// linked neighbour region. Transform positions are read once in init and cached; moving the
    /// transforms later has no effect on the cached volume.
    /// </summary>
    public class SceneRegionData : MonoBehaviour
    {
		/// <summary>
		/// The code tests Box with type == 0, so Box must keep the numeric value 0 for those
		/// branches to match.
		/// </summary>
		public enum RegionType
		{
			Box = 0,	//区域不考虑角度正负
			/// <summary>
			/// Only start is read for this shape, as the centre in XZ, together with m_radius. The
			/// middle, end and extra points play no part in the cylinder tests.
			/// </summary>
			Cylinder = 1,
			/// <summary>
			/// containsPoint treats start as the apex with the highest z. It treats middle as the
			/// base vertex at the smallest x and end as the base vertex at the largest x.
			/// </summary>
			Triangle = 2,//区域考虑角度正负
			/// <summary>
			/// The bound checks in containsPoint place start and middle on the low-x side, end and
			/// extra on the high-x side, start and end on the high-z side, and middle and extra on
			/// the low-z side.
			/// </summary>
			Quad = 3,//区域考虑角度正负
		}

        //Editor的功能
        [HideInInspector]
        public bool showBorderLines = true;

        //绑定类别
        [HideInInspector]
        public int buildingType = 0;
        //绑定岛id
        [HideInInspector]
        public int islandId = -1;

		/// <summary>
		/// Selects which branch the percent and containment code takes, and whether the four X/Z
		/// bands exist at all.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private RegionType m_type = RegionType.Box;

		/// <summary>
		/// For every shape, its cached position also gives the base y of the height range used by
		/// containsPoint and by the upper and under bands.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private Transform m_start = null;

		[HideInInspector]
		[SerializeField]
		private Transform m_middle = null;

		[HideInInspector]
		[SerializeField]
		private Transform m_end = null;

		[HideInInspector]
		[SerializeField]
		private Transform m_extra = null;

		/// <summary>
		/// Read only by the Cylinder branches, as the XZ radius around start and as half the span
		/// that the percent is measured across.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private float m_radius = 0;

		/// <summary>
		/// The vertical extent above start.y, so a point is contained only for y in [start.y,
		/// start.y + height].
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private float m_height = 0;

		/// <summary>
		/// Written by init from m_start, or set to zero when m_start is null. Because it is
		/// serialized, it holds its saved value until init runs, and the getters read it without
		/// calling init.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private Vector3	m_startPoint = Vector3.zero;

		[HideInInspector]
		[SerializeField]
		private Vector3 m_middlePoint = Vector3.zero;

		[HideInInspector]
		[SerializeField]
		private Vector3 m_endPoint = Vector3.zero;

		[HideInInspector]
		[SerializeField]
		private Vector3 m_extraPoint = Vector3.zero;

		//SceneRegionData绑定一个CameraRegionData，这样可以在设置区域信息的时候也可以同时配置摄像机区域信息
		[SerializeField]
		[HideInInspector]
		private CameraRegionData m_bindCameraRegion = null;

		[HideInInspector]
		[SerializeField]
		private bool m_replaceCameraColor = false;

		[HideInInspector]
		[SerializeField]
		private Color m_cameraColor = Color.white;

		[HideInInspector]
		[SerializeField]
		private bool m_useBindBigSkillJumpZ = false;

		[HideInInspector]
		[SerializeField]
		private float m_bindBigSkillJumpZ = 0f;
		
		/// <summary>
		/// Stored for callers; getAngleByZ and getFullAngleByZ compute a value whatever this flag
		/// holds.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		private bool m_enableAngle = true;

		/// <summary>
		/// The value used at percent 0. init adds 360 once if it is negative, so -30 becomes 330
		/// before any lerp.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private float m_angleFrom = 0;
		
		/// <summary>
		/// The value used at percent 1. init does not adjust it, so it may stay negative.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private float m_angleTo = 0;

		/// <summary>
		/// The Ex pair feeds the y component of getFullAngleByZ, lerped by the X percent, not the Z
		/// percent.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private float m_angleExFrom = 0f;

		[SerializeField]
		[HideInInspector]
		private float m_angleExTo = 0f;

		/// <summary>
		/// The Dx pair feeds the z component of getFullAngleByZ, also lerped by the X percent.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		private float m_angleDxFrom = 0f;

		[SerializeField]
		[HideInInspector]
		private float m_angleDxTo = 0f;

		/// <summary>
		/// The enable flags for distance, offset, X offset and FOV are not checked by the matching
		/// getters here; each getter always returns a lerped value.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private bool m_enableDistance = true;
		
		[HideInInspector]
		[SerializeField]
		private float m_distanceFrom = 0;
		
		[HideInInspector]
		[SerializeField]
		private float m_distanceTo = 0;

		[HideInInspector]
		[SerializeField]
		private bool m_enableOffset = true;

		/// <summary>
		/// Lerped component by component with the Z percent, so all three axes move together toward
		/// offsetTo.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		private Vector3 m_offsetFrom = Vector3.zero;
		
		[HideInInspector]
		[SerializeField]
		private Vector3 m_offsetTo = Vector3.zero;

		[HideInInspector]
		[SerializeField]
		private bool m_enableXOffset = false;

		/// <summary>
		/// Unlike the other ranges, this pair is lerped by the X percent.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private float m_offsetXFrom = 0f;

		[SerializeField]
		[HideInInspector]
		private float m_offsetXTo = 0f;

		[HideInInspector]
		[SerializeField]
		private bool m_enableFOV = false;

		[HideInInspector]
		[SerializeField]
		private float m_fovFrom = 0f;

		[HideInInspector]
		[SerializeField]
		private float m_fovTo = 0f;

		/// <summary>
		/// The width of the band inside a Box next to start.x. A width of 0 turns the band off.
		/// When blending, it is added to the linked neighbour's borderRight to form the full blend
		/// span.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		private float m_borderLeft = 0;
		
		[HideInInspector]
		[SerializeField]
		private float m_borderRight = 0;

		/// <summary>
		/// The top band lies below start.z and the bottom band lies above end.z, matching the Box
		/// convention where start has the larger z.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private float m_borderTop = 0;
		
		[HideInInspector]
		[SerializeField]
		private float m_borderBottom = 0;

		/// <summary>
		/// The upper and under widths cut bands from the top and bottom of the height range. Unlike
		/// the four X/Z bands, they exist for every shape.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private float m_borderUpper = 0f;

		[HideInInspector]
		[SerializeField]
		private float m_borderUnder = 0f;
		
		/// <summary>
		/// A neighbour that a value blends toward inside the left band. It is asked for its own
		/// value with judgeBorders false and is never initialised from here.
		/// </summary>
		[HideInInspector]
		[SerializeField]
		private SceneRegionData m_leftRegion = null;

		[HideInInspector]
		[SerializeField]
		private SceneRegionData m_rightRegion = null;

		[HideInInspector]
		[SerializeField]
		private SceneRegionData m_topRegion = null;
		
		[HideInInspector]
		[SerializeField]
		private SceneRegionData m_bottomRegion = null;

		[SerializeField]
		[HideInInspector]
		private SceneRegionData m_upperRegion = null;

		[HideInInspector]
		[SerializeField]
		private SceneRegionData m_underRegion = null;

        /// <summary>
        /// Guards init so the transforms are copied into the cached points only once per component
        /// instance.
        /// </summary>
        private bool m_init = false;

		//type属性
		public RegionType type { get { return m_type; } set { m_type = value; } }
		/// <summary>
		/// Setting start, middle, end or extra after init changes only the transform reference. The
		/// cached points keep their old positions, because init returns early on any later call.
		/// </summary>
		public Transform start { get { return m_start; } set { m_start = value; } }
		public Transform middle { get { return m_middle; } set { m_middle = value; } }
		public Transform end { get { return m_end; } set { m_end = value; } }
		public Transform extra { get { return m_extra; } set { m_extra = value; } }
		/// <summary>
		/// radius and height are read directly on every call, so changing them takes effect at
		/// once, unlike the cached points.
		/// </summary>
		public float radius { get { return m_radius; } set { m_radius = value; } }
		public float height { get { return m_height; } set { m_height = value; } }
		
		//2016-6-1新增
		public CameraRegionData bindCameraRegion { get { return m_bindCameraRegion; } set { m_bindCameraRegion = value; } }
		public bool replaceCameraColor { get { return m_replaceCameraColor; } set { m_replaceCameraColor = value; } }
		public Color cameraColor { get { return m_cameraColor; } set { m_cameraColor = value; } }
		public bool useBindBigSkillJumpZ { get { return m_useBindBigSkillJumpZ; } set { m_useBindBigSkillJumpZ = value; } }
		public float bindBigSkillJumpZ { get { return m_bindBigSkillJumpZ; } set { m_bindBigSkillJumpZ = value; } }

		//angle属性
        public bool enableAngle { get { return m_enableAngle; } set { m_enableAngle = value; } }
		/// <summary>
		/// This setter bypasses the normalisation in init, so a negative value set after init stays
		/// negative.
		/// </summary>
		public float angleFrom { get { return m_angleFrom; } set { m_angleFrom = value; } }
		public float angleTo { get { return m_angleTo; } set { m_angleTo = value; } }
		public float angleExFrom { get { return m_angleExFrom; } set { m_angleExFrom = value; } }
		public float angleExTo { get { return m_angleExTo; } set { m_angleExTo = value; } }
		public float angleDxFrom { get { return m_angleDxFrom; } set { m_angleDxFrom = value; } }
		public float angleDxTo { get { return m_angleDxTo; } set { m_angleDxTo = value; } }

		//distance属性
		public bool enableDistance { get { return m_enableDistance; } set { m_enableDistance = value; } }
		public float distanceFrom { get { return m_distanceFrom; } set { m_distanceFrom = value; } }
		public float distanceTo { get { return m_distanceTo; } set { m_distanceTo = value; } }
					
		//offset属性
		public bool enableOffset { get { return m_enableOffset; } set { m_enableOffset = value; } }
		public Vector3 offsetFrom { get { return m_offsetFrom; } set { m_offsetFrom = value; } }
		public Vector3 offsetTo { get { return m_offsetTo; } set { m_offsetTo = value; } }
		public bool enableXOffset { get { return m_enableXOffset; } set { m_enableXOffset = value; } }
		public float offsetXFrom { get { return m_offsetXFrom; } set { m_offsetXFrom = value; } }
		public float offsetXTo { get { return m_offsetXTo; } set { m_offsetXTo = value; } }

		//fov属性
		public bool enableFOV { get { return m_enableFOV; } set { m_enableFOV = value; } }
		public float fovFrom { get { return m_fovFrom; } set { m_fovFrom = value; } }
		public float fovTo { get { return m_fovTo; } set { m_fovTo = value; } }

		//边界属性
		public float borderLeft { get { return m_borderLeft; } set { m_borderLeft = value; } }
		/// <summary>
		/// The getters read a neighbour's widths through these properties, for example this
		/// region's borderTop plus topRegion.borderBottom.
		/// </summary>
		public float borderRight { get { return m_borderRight; } set { m_borderRight = value; } }
		public float borderTop { get { return m_borderTop; } set { m_borderTop = value; } }
		public float borderBottom { get { return m_borderBottom; } set { m_borderBottom = value; } }
		public float borderUpper { get { return m_borderUpper; } set { m_borderUpper = value; } }
		public float borderUnder { get { return m_borderUnder; } set { m_borderUnder = value; } }

		//边界关联的区域
		public SceneRegionData leftRegion { get { return m_leftRegion; } set { m_leftRegion = value; } }
		/// <summary>
		/// Each link is read only from this side. A neighbour does not need a link back for this
		/// region to blend toward it.
		/// </summary>
		public SceneRegionData rightRegion { get { return m_rightRegion; } set { m_rightRegion = value; } }
		public SceneRegionData topRegion { get { return m_topRegion; } set { m_topRegion = value; } }
		public SceneRegionData bottomRegion { get { return m_bottomRegion; } set { m_bottomRegion = value; } }
		public SceneRegionData upperRegion { get { return m_upperRegion; } set { m_upperRegion = value; } }
		public SceneRegionData underRegion { get { return m_underRegion; } set { m_underRegion = value; } }

		/// <summary>
		/// Unity calls Start once before the first frame update. Until then, only containsPoint
		/// forces init; the value getters use whatever the cached points currently hold.
		/// </summary>
		void Start() { init();}

		//初始化
		protected void init()
        {
            // A second call, for example from containsPoint after Start, must not copy the
            // transforms again, because the cached points are meant to stay fixed.
            if (m_init == true)
            {
                return;
            }

            m_init = true;

			// A missing transform yields the world origin, which then acts as a real corner; for
			// example, a Cylinder with no start is centred at (0,0).
			m_startPoint = m_start == null ? Vector3.zero : m_start.position;
			m_middlePoint = m_middle == null ? Vector3.zero : m_middle.position;
			m_endPoint = m_end == null ? Vector3.zero : m_end.position;
			m_extraPoint = m_extra == null ? Vector3.zero : m_extra.position;

            //如果角度起点是负数，则直接加360度
            if (m_angleFrom < 0)
            {
                // This runs only once, because of the guard above, so m_angleFrom is shifted by
                // 360 at most one time.
                m_angleFrom += 360f;
            }
        }

		//获取当前world坐标的角度值
		public Vector3 getAngleByZ(Vector3 vPos, bool judgeBorders = true)
        {
			// Only x is filled in here, so y and z of the result stay 0 unless a neighbour's
			// blended vector supplies them, and a neighbour's y and z are also 0.
			Vector3 retAngle = new Vector3();

			retAngle.x = getAngleByZInner(vPos.z);

			// With judgeBorders false, the region's own value is returned unchanged. Neighbour
			// calls below pass false, so two regions linked to each other cannot recurse.
			if (judgeBorders)
			{
				float dis = 0f;
				float disVal = 0f;
				// If the point is in the top band but topRegion is null, the bottom band is
				// skipped because of the else, and checking continues at left/right. The first
				// band whose neighbour is set decides the result, so a corner point in both the
				// top and left bands blends only with topRegion.
				if (isInTopArea(vPos, out dis))
				{
					if (m_topRegion != null)
					{
						// Example: borderTop 3 and a neighbour borderBottom 2 give a disVal of 5.
						// At the band's inner edge dis is 0, so t is 1 and the result is this
						// region's own value. At start.z dis is 3, so t is 0.4, giving 60%
						// neighbour and 40% own. Vector3.Lerp clamps t to [0,1].
						disVal = borderTop + m_topRegion.borderBottom;
						//需要插值
						return Vector3.Lerp(m_topRegion.getAngleByZ(vPos, false), retAngle, (disVal - dis) / disVal);
					}
				}
				else if (isInBottomArea(vPos, out dis))
				{
					if (m_bottomRegion != null)
					{
						// Here the weight goes toward the neighbour as dis grows. Past end.z, dis
						// can exceed borderBottom, but the clamp in Lerp stops at the neighbour's
						// value.
						disVal = borderBottom + m_bottomRegion.borderTop;

						// The weight grows with depth into the bottom band. Example: dis 1 with
						// disVal 5 gives 0.2 toward the bottom region.
						return Vector3.Lerp(retAngle, m_bottomRegion.getAngleByZ(vPos, false), dis / disVal);
					}
				}


				// Reached when neither vertical band returned, either because the point lies in
				// neither band or because that band's neighbour is unset.
				if (isInLeftArea(vPos, out dis))
				{
					if (m_leftRegion != null)
					{
						// Same shape as the top case: t is (borderLeft + neighbour borderRight -
						// dis) / that sum, so t is 1 at the band's inner edge and this region's
						// value is used there.
						disVal = borderLeft + m_leftRegion.borderRight;
						//需要插值
						return Vector3.Lerp(m_leftRegion.getAngleByZ(vPos, false), retAngle, (disVal - dis) / disVal);
					}
				}
				else if (isInRightArea(vPos, out dis))
				{
					if (m_rightRegion != null)
					{
						disVal = borderRight + m_rightRegion.borderLeft;
						return Vector3.Lerp(retAngle, m_rightRegion.getAngleByZ(vPos, false), dis / disVal);
					}
				}
				
				// The height bands are checked last, so they only blend when no top, bottom, left
				// or right blend has already returned.
				if (isInUpperArea(vPos, out dis))
				{
					if (m_upperRegion != null)
					{
						disVal = borderUpper + m_upperRegion.borderUnder;
						
						return Vector3.Lerp(retAngle, m_upperRegion.getAngleByZ(vPos, false), dis / disVal);
					}
				}
				else if (isInUnderArea(vPos, out dis))
				{
					if (m_underRegion != null)
					{
						disVal = borderUnder + m_underRegion.borderUpper;
						//需要插值
						return Vector3.Lerp(m_underRegion.getAngleByZ(vPos, false), retAngle, (disVal - dis) / disVal);
					}
				}
			}

			// No band blended, either because judgeBorders was false or because no band containing
			// the point has a linked neighbour.
			return retAngle;
		}

		/// <summary>
		/// Like getAngleByZ, but y and z come from the Ex and Dx ranges lerped along X, while x is
		/// still lerped along Z. The same band order and single-neighbour rule apply.
		/// </summary>
		public Vector3 getFullAngleByZ(Vector3 vPos, bool judgeBorders = true)
		{
			Vector3 retAngle = new Vector3();
			
			retAngle.x = getAngleByZInner(vPos.z);
			// Ex and Dx are both driven by getPercentByX, so y and z change across X while x
			// changes along Z.
			retAngle.y = getAngleByEXInner(vPos.x);
			retAngle.z = getAngleByDXInner(vPos.x);
			
			if (judgeBorders)
			{
				float dis = 0f;
				float disVal = 0f;
				if (isInTopArea(vPos, out dis))
				{
					if (m_topRegion != null)
					{
						disVal = borderTop + m_topRegion.borderBottom;
						// The neighbour returns its full three-component vector, so all three
						// angles are blended with the same weight.
						return Vector3.Lerp(m_topRegion.getFullAngleByZ(vPos, false), retAngle, (disVal - dis) / disVal);
					}
				}
				else if (isInBottomArea(vPos, out dis))
				{
					if (m_bottomRegion != null)
					{
						disVal = borderBottom + m_bottomRegion.borderTop;
						
						return Vector3.Lerp(retAngle, m_bottomRegion.getFullAngleByZ(vPos, false), dis / disVal);
					}
				}
				
				
				if (isInLeftArea(vPos, out dis))
				{
					if (m_leftRegion != null)
					{
						disVal = borderLeft + m_leftRegion.borderRight;
						//需要插值
						return Vector3.Lerp(m_leftRegion.getFullAngleByZ(vPos, false), retAngle, (disVal - dis) / disVal);
					}
				}
				else if (isInRightArea(vPos, out dis))
				{
					if (m_rightRegion != null)
					{
						disVal = borderRight + m_rightRegion.borderLeft;
						return Vector3.Lerp(retAngle, m_rightRegion.getFullAngleByZ(vPos, false), dis / disVal);
					}
				}
				
				if (isInUpperArea(vPos, out dis))
				{
					if (m_upperRegion != null)
					{
						disVal = borderUpper + m_upperRegion.borderUnder;
						
						return Vector3.Lerp(retAngle, m_upperRegion.getFullAngleByZ(vPos, false), dis / disVal);
					}
				}
				else if (isInUnderArea(vPos, out dis))
				{
					if (m_underRegion != null)
					{
						disVal = borderUnder + m_underRegion.borderUpper;
						//需要插值
						return Vector3.Lerp(m_underRegion.getFullAngleByZ(vPos, false), retAngle, (disVal - dis) / disVal);
					}
				}
			}
			
			// Unlike getAngleByZ, the y and z components here are real values from this region's
			// Ex and Dx ranges.
			return retAngle;
		}

		/// <summary>
		/// Camera distance lerped along Z, using the same border blending as getAngleByZ.
		/// </summary>
		public float getDistanceByZ(Vector3 vPos, bool judgeBorders = true)
		{
			// Mathf.Lerp clamps its weight to [0,1] in every blend below, so a distance reading
			// beyond a band's width cannot overshoot the neighbour's value.
			float retDis = getDistanceByZInner(vPos.z);
			
			if (judgeBorders)
			{
				float dis = 0f;
				float disVal = 0f;
				if (isInTopArea(vPos, out dis))
				{
					if (m_topRegion != null)
					{
						disVal = borderTop + m_topRegion.borderBottom;
						//需要插值
						return Mathf.Lerp(m_topRegion.getDistanceByZ(vPos, false), retDis, (disVal - dis) / disVal);
					}
				}
				else if (isInBottomArea(vPos, out dis))
				{
					if (m_bottomRegion != null)
					{
						disVal = borderBottom + m_bottomRegion.borderTop;
						
						return Mathf.Lerp(retDis, m_bottomRegion.getDistanceByZ(vPos, false), dis / disVal);
					}
				}
				
				
				if (isInLeftArea(vPos, out dis))
				{
					if (m_leftRegion != null)
					{
						disVal = borderLeft + m_leftRegion.borderRight;
						//需要插值
						return Mathf.Lerp(m_leftRegion.getDistanceByZ(vPos, false), retDis, (disVal - dis) / disVal);
					}
				}
				else if (isInRightArea(vPos, out dis))
				{
					if (m_rightRegion != null)
					{
						disVal = borderRight + m_rightRegion.borderLeft;
						return Mathf.Lerp(retDis, m_rightRegion.getDistanceByZ(vPos, false), dis / disVal);
					}
				}
				
				if (isInUpperArea(vPos, out dis))
				{
					if (m_upperRegion != null)
					{
						disVal = borderUpper + m_upperRegion.borderUnder;
						
						return Mathf.Lerp(retDis, m_upperRegion.getDistanceByZ(vPos, false), dis / disVal);
					}
				}
				else if (isInUnderArea(vPos, out dis))
				{
					if (m_underRegion != null)
					{
						disVal = borderUnder + m_underRegion.borderUpper;
						//需要插值
						return Mathf.Lerp(m_underRegion.getDistanceByZ(vPos, false), retDis, (disVal - dis) / disVal);
					}
				}
			}
			
			return retDis;
		}

		/// <summary>
		/// Camera offset lerped along Z, using the same border blending as getAngleByZ.
		/// </summary>
		public Vector3 getOffsetByZ(Vector3 vPos, bool judgeBorders = true)
		{
			// Vector3.Lerp blends all three offset axes with the same band weight as the scalar
			// getters use.
			Vector3 retOffset = getOffsetByZInner(vPos.z);
			
			if (judgeBorders)
			{
				float dis = 0f;
				float disVal = 0f;
				if (isInTopArea(vPos, out dis))
				{
					if (m_topRegion != null)
					{
						disVal = borderTop + m_topRegion.borderBottom;
						return Vector3.Lerp(m_topRegion.getOffsetByZ(vPos, false), retOffset, (disVal - dis) / disVal);
					}
				}
				else if (isInBottomArea(vPos, out dis))
				{
					if (m_bottomRegion != null)
					{
						disVal = borderBottom + m_bottomRegion.borderTop;
						
						return Vector3.Lerp(retOffset, m_bottomRegion.getOffsetByZ(vPos, false), dis / disVal);
					}
				}
				
				
				if (isInLeftArea(vPos, out dis))
				{
					if (m_leftRegion != null)
					{
						disVal = borderLeft + m_leftRegion.borderRight;
						//需要插值
						return Vector3.Lerp(m_leftRegion.getOffsetByZ(vPos, false), retOffset, (disVal - dis) / disVal);
					}
				}
				else if (isInRightArea(vPos, out dis))
				{
					if (m_rightRegion != null)
					{
						disVal = borderRight + m_rightRegion.borderLeft;
						return Vector3.Lerp(retOffset, m_rightRegion.getOffsetByZ(vPos, false), dis / disVal);
					}
				}
				
				if (isInUpperArea(vPos, out dis))
				{
					if (m_upperRegion != null)
					{
						disVal = borderUpper + m_upperRegion.borderUnder;
						
						return Vector3.Lerp(retOffset, m_upperRegion.getOffsetByZ(vPos, false), dis / disVal);
					}
				}
				else if (isInUnderArea(vPos, out dis))
				{
					if (m_underRegion != null)
					{
						disVal = borderUnder + m_underRegion.borderUpper;
						//需要插值
						return Vector3.Lerp(m_underRegion.getOffsetByZ(vPos, false), retOffset, (disVal - dis) / disVal);
					}
				}
			}
			
			return retOffset;
		}

		/// <summary>
		/// FOV lerped along Z, using the same border blending as getAngleByZ.
		/// </summary>
		public float getFOVByZ(Vector3 vPos, bool judgeBorders = true)
		{
			// The band tests and weights are identical to getDistanceByZ; only the base value and
			// the neighbour call differ.
			float retFOV = getFOVByZInner(vPos.z);
			
			if (judgeBorders)
			{
				float dis = 0f;
				float disVal = 0f;
				if (isInTopArea(vPos, out dis))
				{
					if (m_topRegion != null)
					{
						disVal = borderTop + m_topRegion.borderBottom;
						//需要插值
						return Mathf.Lerp(m_topRegion.getFOVByZ(vPos, false), retFOV, (disVal - dis) / disVal);
					}
				}
				else if (isInBottomArea(vPos, out dis))
				{
					if (m_bottomRegion != null)
					{
						disVal = borderBottom + m_bottomRegion.borderTop;
						
						return Mathf.Lerp(retFOV, m_bottomRegion.getFOVByZ(vPos, false), dis / disVal);
					}
				}
				
				
				if (isInLeftArea(vPos, out dis))
				{
					if (m_leftRegion != null)
					{
						disVal = borderLeft + m_leftRegion.borderRight;
						//需要插值
						return Mathf.Lerp(m_leftRegion.getFOVByZ(vPos, false), retFOV, (disVal - dis) / disVal);
					}
				}
				else if (isInRightArea(vPos, out dis))
				{
					if (m_rightRegion != null)
					{
						disVal = borderRight + m_rightRegion.borderLeft;
						return Mathf.Lerp(retFOV, m_rightRegion.getFOVByZ(vPos, false), dis / disVal);
					}
				}
				
				if (isInUpperArea(vPos, out dis))
				{
					if (m_upperRegion != null)
					{
						disVal = borderUpper + m_upperRegion.borderUnder;
						
						return Mathf.Lerp(retFOV, m_upperRegion.getFOVByZ(vPos, false), dis / disVal);
					}
				}
				else if (isInUnderArea(vPos, out dis))
				{
					if (m_underRegion != null)
					{
						disVal = borderUnder + m_underRegion.borderUpper;
						//需要插值
						return Mathf.Lerp(m_underRegion.getFOVByZ(vPos, false), retFOV, (disVal - dis) / disVal);
					}
				}
			}
			
			return retFOV;
		}

		/// <summary>
		/// X offset lerped along X, not Z. It still uses the same band blending.
		/// </summary>
		public float getOffsetXByX(Vector3 vPos, bool judgeBorders = true)
		{
			// The base value follows X, but the band weights still come from the band distances,
			// so a top/bottom blend mixes two X-driven values using a Z distance.
			float retOffsetX = getOffsetXByXInner(vPos.x);
			
			if (judgeBorders)
			{
				float dis = 0f;
				float disVal = 0f;
				if (isInTopArea(vPos, out dis))
				{
					if (m_topRegion != null)
					{
						disVal = borderTop + m_topRegion.borderBottom;
						//需要插值
						return Mathf.Lerp(m_topRegion.getOffsetXByX(vPos, false), retOffsetX, (disVal - dis) / disVal);
					}
				}
				else if (isInBottomArea(vPos, out dis))
				{
					if (m_bottomRegion != null)
					{
						disVal = borderBottom + m_bottomRegion.borderTop;
						
						return Mathf.Lerp(retOffsetX, m_bottomRegion.getOffsetXByX(vPos, false), dis / disVal);
					}
				}
				
				
				if (isInLeftArea(vPos, out dis))
				{
					if (m_leftRegion != null)
					{
						disVal = borderLeft + m_leftRegion.borderRight;
						//需要插值
						return Mathf.Lerp(m_leftRegion.getOffsetXByX(vPos, false), retOffsetX, (disVal - dis) / disVal);
					}
				}
				else if (isInRightArea(vPos, out dis))
				{
					if (m_rightRegion != null)
					{
						disVal = borderRight + m_rightRegion.borderLeft;
						return Mathf.Lerp(retOffsetX, m_rightRegion.getOffsetXByX(vPos, false), dis / disVal);
					}
				}
				
				if (isInUpperArea(vPos, out dis))
				{
					if (m_upperRegion != null)
					{
						disVal = borderUpper + m_upperRegion.borderUnder;
						
						return Mathf.Lerp(retOffsetX, m_upperRegion.getOffsetXByX(vPos, false), dis / disVal);
					}
				}
				else if (isInUnderArea(vPos, out dis))
				{
					if (m_underRegion != null)
					{
						disVal = borderUnder + m_underRegion.borderUpper;
						//需要插值
						return Mathf.Lerp(m_underRegion.getOffsetXByX(vPos, false), retOffsetX, (disVal - dis) / disVal);
					}
				}
			}
			
			return retOffsetX;
		}

		//Inner
		protected float getAngleByZInner(float vZ)
		{
			// getPercentByZ is clamped to [0,1], so the result always lies between m_angleFrom and
			// m_angleTo.
			return Mathf.Lerp(m_angleFrom, m_angleTo, getPercentByZ(vZ));
		}

		/// <summary>
		/// Same clamped X percent as getAngleByDXInner and getOffsetXByXInner, so all three move in
		/// step across the shape.
		/// </summary>
		protected float getAngleByEXInner(float vX)
		{
			return Mathf.Lerp(m_angleExFrom, m_angleExTo, getPercentByX(vX));
		}

		protected float getAngleByDXInner(float vX)
		{
			return Mathf.Lerp(m_angleDxFrom, m_angleDxTo, getPercentByX(vX));
		}

		protected float getDistanceByZInner(float vZ)
		{
			return Mathf.Lerp(m_distanceFrom, m_distanceTo, getPercentByZ(vZ));
		}

		protected Vector3 getOffsetByZInner(float vZ)
		{
			return Vector3.Lerp(m_offsetFrom, m_offsetTo, getPercentByZ(vZ));
		}

		protected float getFOVByZInner(float vZ)
		{
			return Mathf.Lerp(m_fovFrom, m_fovTo, getPercentByZ(vZ));
		}

		protected float getOffsetXByXInner(float vX)
		{
			return Mathf.Lerp(m_offsetXFrom, m_offsetXTo, getPercentByX(vX));
		}

		/// <summary>
		/// Only Box regions have top, bottom, left and right bands. A width of 0 disables a band.
		/// </summary>
		public bool hasTopBorder()
		{
			// Cylinder, Triangle and Quad return false before the width is read, so their X/Z
			// bands never blend, however their widths are set.
			if (type != RegionType.Box)
			{
				return false;
			}

			// An exact float comparison: any non-zero width, including a negative one, counts as a
			// band.
			if (borderTop == 0)
			{
				return false;
			}

			return true;
		}

		public bool hasBottomBorder()
		{
			if (type != RegionType.Box)
			{
				return false;
			}
			
			if (borderBottom == 0)
			{
				return false;
			}
			
			return true;
		}

		public bool hasLeftBorder()
		{
			if (type != RegionType.Box)
			{
				return false;
			}
			
			if (borderLeft == 0)
			{
				return false;
			}
			
			return true;
		}

		public bool hasRightBorder()
		{
			if (type != RegionType.Box)
			{
				return false;
			}
			
			if (borderRight == 0)
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Upper and under bands apply to every region type. Only a zero width disables them.
		/// </summary>
		public bool hasUppderBorder()
		{
			// No shape check is made here, unlike the X/Z bands, so every region type can blend
			// vertically.
			if ( borderUpper == 0)
			{
				return false;
			}
			
			return true;
		}

		public bool hasUnderBorder()
		{
			if (borderUnder == 0)
			{
				return false;
			}
			
			return true;
		}

		protected bool isInTopArea(Vector3 vPos, out float distance)
		{
			// The distance is 0 whenever false is returned, and the callers ignore it in that
			// case.
			distance = 0f;
			
			if (!hasTopBorder())
			{
				return false;
			}
			
			// The band is the last borderTop units below start.z. The distance is measured from
			// the band's inner edge, so it is 0 there and borderTop at start.z.
			if (vPos.z > m_startPoint.z - borderTop)
			{
				// Example: start.z 10 and borderTop 3 put the threshold at 7, so z 8 gives a
				// distance of 1. There is no upper limit, so z 12 still returns true with a
				// distance of 5, and the callers' Lerp clamp caps the effect.
				distance = vPos.z - (m_startPoint.z - borderTop);
				if (distance < 0)
				{
					distance = -distance;
				}
				
				return true;
			}
			
			return false;
		}

		protected bool isInBottomArea(Vector3 vPos, out float distance)
		{
			distance = 0f;
			
			if (!hasBottomBorder())
			{
				return false;
			}
			
			// The band covers the first borderBottom units above end.z. The distance grows as z
			// drops toward end.z.
			if (vPos.z < m_endPoint.z + borderBottom)
			{
				// Example: end.z 0 and borderBottom 4 put the threshold at 4, so z 1 gives a
				// distance of 3.
				distance = m_endPoint.z + borderBottom - vPos.z;
				if (distance < 0)
				{
					distance = -distance;
				}
				
				return true;
			}
			
			return false;
		}

		protected bool isInLeftArea(Vector3 vPos, out float distance)
		{
			distance = 0f;
			
			if (!hasLeftBorder())
			{
				return false;
			}
			
			// The band covers the first borderLeft units to the right of start.x.
			if (vPos.x < m_startPoint.x + borderLeft)
			{
				// Example: start.x 0 and borderLeft 2 put the threshold at 2, so x 0.5 gives a
				// distance of 1.5.
				distance = m_startPoint.x + borderLeft - vPos.x;
				if (distance < 0)
				{
					distance = -distance;
				}
				
				return true;
			}
			
			return false;
		}

		protected bool isInRightArea(Vector3 vPos, out float distance)
		{
			distance = 0f;
			
			if (!hasRightBorder())
			{
				return false;
			}
			
			// The band covers the last borderRight units to the left of end.x.
			if (vPos.x > m_endPoint.x - borderRight)
			{
				// Example: end.x 20 and borderRight 5 put the threshold at 15, so x 18 gives a
				// distance of 3.
				distance = vPos.x - (m_endPoint.x - borderRight);
				if (distance < 0)
				{
					distance = -distance;
				}
				
				return true;
			}
			
			return false;
		}

		protected bool isInUpperArea(Vector3 vPos, out float distance)
		{
			distance = 0f;
			
			if (!hasUppderBorder())
			{
				return false;
			}
			
			// The band covers the top borderUpper units of the height range.
			if (vPos.y > (m_startPoint.y + m_height - borderUpper))
			{
				// Example: start.y 0, height 10 and borderUpper 2 put the threshold at 8, so y 9
				// gives a distance of 1.
				distance = vPos.y - (m_startPoint.y + m_height - borderUpper);
				if (distance < 0)
				{
					distance = -distance;
				}
				
				return true;
			}
			
			return false;
		}

		protected bool isInUnderArea(Vector3 vPos, out float distance)
		{
			distance = 0f;
			
			if (!hasUnderBorder())
			{
				return false;
			}
			
			// The band covers the bottom borderUnder units above the base y.
			if (vPos.y < m_startPoint.y + borderUnder)
			{
				// Example: start.y 0 and borderUnder 2 put the threshold at 2, so y 0.5 gives a
				// distance of 1.5.
				distance = m_startPoint.y + borderUnder - vPos.y;
				if (distance < 0)
				{
					distance = -distance;
				}
				
				return true;
			}
			
			return false;
		}

		//获取百分比
		protected float getPercentByZ(float vZ)
        {
            float ret = 0;

			// Comparing with 0 matches RegionType.Box, whose value is 0.
			if (type == 0)
			{
				// Measured from start, which is the high-z corner of a Box. Example: start.z 10,
				// end.z 0 and vZ 7.5 give 2.5/10, which is 0.25.
				ret = Mathf.Abs(vZ - m_startPoint.z) / Mathf.Abs(m_endPoint.z - m_startPoint.z);
			}
			else if (type == RegionType.Cylinder)
			{
				// Measured across the diameter from start.z - radius. Example: radius 5, start.z
				// 0, vZ 2 gives (2+5)/10 = 0.7.
				ret = Mathf.Abs(vZ - (m_startPoint.z - m_radius)) / Mathf.Abs((m_startPoint.z + m_radius) - (m_startPoint.z - m_radius));
			}
			else if (type == RegionType.Triangle)
			{
				// Divided by the larger z span from the apex to either base vertex, so the farther
				// vertex maps to 1.
				ret = Mathf.Abs(vZ - m_startPoint.z) / Mathf.Max(Mathf.Abs(m_startPoint.z - m_endPoint.z), Mathf.Abs(m_startPoint.z - m_middlePoint.z));
			}
			else if (type == RegionType.Quad)
			{
				// Only the start-to-middle z span is used, so the percent follows the low-x edge
				// of the quad. Example: start.z 10, middle.z 0 and vZ 4 give 0.6.
				ret = Mathf.Abs(vZ - m_startPoint.z) / Mathf.Abs(m_middlePoint.z - m_startPoint.z);
			}

			// The clamp pins positions outside the span to the ends; for example, a Box with
			// start.z 10 and end.z 0 at vZ -5 gives 1.5, which becomes 1.
			if (ret < 0)
			{
				ret = 0;
			}
			else if (ret > 1)
			{
				ret = 1;
			}

			return ret;
		}

		/// <summary>
		/// The X counterpart of getPercentByZ, clamped to [0,1]. It drives the Ex, Dx and X-offset
		/// values. Box example: start.x 0, end.x 20, vX 5 gives 0.25.
		/// </summary>
		protected float getPercentByX(float vX)
		{
			float ret = 0;
			
			if (type == 0)
			{
				ret = Mathf.Abs(vX - m_startPoint.x) / Mathf.Abs(m_endPoint.x - m_startPoint.x);
			}
			else if (type == RegionType.Cylinder)
			{
				// As with Z, the percent is 0 at start.x - radius and 1 at start.x + radius.
				ret = Mathf.Abs(vX - (m_startPoint.x - m_radius)) / Mathf.Abs((m_startPoint.x + m_radius) - (m_startPoint.x - m_radius));
			}
			else if (type == RegionType.Triangle)
			{
				// The apex-relative distance is divided by the larger x span to either base
				// vertex, mirroring the Z branch.
				ret = Mathf.Abs(vX - m_startPoint.x) / Mathf.Max(Mathf.Abs(m_startPoint.x - m_endPoint.x), Mathf.Abs(m_startPoint.x - m_middlePoint.x));
			}
			else if (type == RegionType.Quad)
			{
				// This uses the start-to-end x span, the high-z edge, while the Z branch uses
				// start to middle.
				ret = Mathf.Abs(vX - m_startPoint.x) / Mathf.Abs(m_endPoint.x - m_startPoint.x);
			}
			
			if (ret < 0)
			{
				ret = 0;
			}
			else if (ret > 1)
			{
				ret = 1;
			}
			
			return ret;
		}

        //判断点是否在区域内
        public bool containsPoint(Vector3 point)
        {
            // init is called here so that containment works even when called before Start, for
            // example from another component's Awake.
            init();

            //如果Y坐标不符合要求，则直接返回false
            if (point.y < m_startPoint.y || point.y > (m_startPoint.y + m_height))
            {
                return false;
            }

            // The Box and Cylinder branches clear this flag. The Triangle and Quad branches return
            // false directly on rejection and fall through to it only when accepted.
            bool isContain = true;
			
			// Box bounds imply start is the min-x / max-z corner and end is the max-x / min-z
			// corner. The border bands below use the same convention: top near start.z, bottom
			// near end.z, left near start.x, right near end.x.
			if (type == 0)
			{
				//如果x坐标不符合要求，则直接返回false
				if (point.x < m_startPoint.x || point.x > m_endPoint.x)
				{
					isContain = false;
				}
				//如果z坐标不符合要求，则直接返回false
				else if (point.z < m_endPoint.z || point.z > m_startPoint.z)
				{
					isContain = false;
				}
			}
			else if (type == RegionType.Cylinder)
			{
				//计算点到柱的中心点的距离 
				float dis = Vector2.Distance(new Vector2(point.x, point.z), new Vector2(m_startPoint.x, m_startPoint.z));

				//如果dis大于半径，则直接返回false
				if (dis > m_radius)
				{
					// A point exactly on the circle, with dis equal to m_radius, is still
					// contained.
					isContain = false;
				}
			}
			else if (type == RegionType.Triangle)
			{
				//如果大于顶点z则直接false
				if (point.z > m_startPoint.z)
				{
					return false;
				}
				
				//如果小于两个z则直接false
				if (point.z < m_endPoint.z && point.z < m_middlePoint.z)
				{
					return false;
				}

				//如果小于x方向顶点则直接false
				if (point.x < m_middlePoint.x)
				{
					return false;
				}

				//如果大于x方向底点则直接false
				if (point.x > m_endPoint.x)
				{
					return false;
				}

				//上半部分
				if (point.x < m_startPoint.x)
				{
					// The left half compares angles from the Z axis. Example: apex (0,10) and
					// middle (-4,0) give an edge angle of atan(0.4), about 0.38 rad. Point (-2,5)
					// gives atan(0.4), which is not greater, so it is kept. Point (-3,5) gives
					// atan(0.6), about 0.54, so it is rejected.
					float subZVal1 = Mathf.Abs(m_middlePoint.z - m_startPoint.z);
					// If the edge has no z extent, the edge angle is taken as 90 degrees, so no point
					// below the apex in this half is rejected by the angle.
					float mTan = subZVal1 == 0 ? Mathf.PI * 0.5f : Mathf.Atan(Mathf.Abs(m_middlePoint.x - m_startPoint.x) / subZVal1);//m_ab与Z轴夹角
					float subZVal2 = Mathf.Abs(point.z - m_startPoint.z);
					// A point level with the apex gets angle 0, so the angle test never rejects
					// it.
					float tTan = subZVal2 == 0 ? 0f : Mathf.Atan(Mathf.Abs(point.x - m_startPoint.x) / subZVal2);//点与Z轴夹角
					if (tTan > mTan)
					{
						return false;
					}
				}
				//下半部分
				else if(point.x > m_startPoint.x)
				{
					// This mirrors the left half, using the apex-to-end edge. A point whose x
					// equals the apex x skips both halves and stays contained.
					float subZVal1 = Mathf.Abs(m_endPoint.z - m_startPoint.z);
					float mTan = subZVal1 == 0 ? Mathf.PI * 0.5f : Mathf.Atan(Mathf.Abs(m_endPoint.x - m_startPoint.x) / subZVal1);//m_bc与Z轴夹角
					float subZVal2 = Mathf.Abs(point.z - m_startPoint.z);
					float tTan = subZVal2 == 0 ? 0f : Mathf.Atan(Mathf.Abs(point.x - m_startPoint.x) / subZVal2);//点与Z轴夹角
					if (tTan > mTan)
					{
						return false;
					}
				}
			}
			else if (type == RegionType.Quad)
			{
				//如果小于x方向左侧则直接false
				if (point.x < m_startPoint.x && point.x < m_middlePoint.x)
				{
					// The four checks below reject anything outside the bounding box of the four
					// corners before any angle tests are made.
					return false;
				}

				//如果大于x方向右侧则直接false
				if (point.x > m_endPoint.x && point.x > m_extraPoint.x)
				{
					return false;
				}

				//如果大于z方向上侧则直接false
				if (point.z > m_startPoint.z && point.z > m_endPoint.z)
				{
					return false;
				}

				//如果小于z方向下侧则直接false
				if (point.z < m_middlePoint.z && point.z < m_extraPoint.z)
				{
					return false;
				}
				
				//中部判断，判断所处位置必须属于四顶点的水平垂直范围内
				if (point.x >= m_startPoint.x && point.x >= m_middlePoint.x && point.x <= m_endPoint.x && point.x <= m_extraPoint.x &&
				    point.z >= m_middlePoint.z && point.z >= m_extraPoint.z && point.z <= m_startPoint.z && point.z <= m_endPoint.z)
				{
					// Inside the rectangle shared by all four corners, no slanted edge can exclude
					// the point, so the edge tests are skipped.
					return true;
				}
				
				//水平方向
				if (isPointInHorizonHalf(m_startPoint, m_middlePoint, point, true))
				{
					// A true result means the point is on the outer side of the low-x edge (start
					// to middle). The calls below do the same for the high-x edge (end to extra),
					// the high-z edge (start to end) and the low-z edge (middle to extra).
					return false;
				}
				if (isPointInHorizonHalf(m_endPoint, m_extraPoint, point, false))
				{
					return false;
				}
				
				//垂直方向
				if (isPointInVerticalHalf(m_startPoint, m_endPoint, point, true))
				{
					return false;
				}
				if (isPointInVerticalHalf(m_middlePoint, m_extraPoint, point, false))
				{
					return false;
				}
			}

            // For a Quad, this is reached only after all four edge tests have passed, with
            // isContain still true.
            return isContain;
        }

		/// <summary>
		/// Compares, in the XZ plane, the angle from the point to the edge against the edge's own
		/// angle, measured against back or forward depending on the edge direction. If start.x
		/// equals end.x, the point's x is compared with the edge's x instead.
		/// </summary>
		protected bool isPointInHorizonHalf(Vector3 start, Vector3 end, Vector3 point, bool leftOrRight)
		{
			// A vertical edge has no slope, so a plain x comparison decides. A point on the edge
			// line is not outside.
			if (start.x == end.x)
			{
				return leftOrRight ? point.x < start.x : point.x > start.x;
			}
			if (start.x < end.x)
			{
				Vector3 subVal = end - start;
				subVal.y = 0f;
				Vector3 pVal = new Vector3(point.x - start.x, 0f, point.z - start.z);
				
				// Vector3.Angle returns an unsigned angle in degrees. Example: edge (0,10) to
				// (2,0) makes 11.3° with back. Point (1.5,5) makes 16.7°, which is greater, so it
				// is not outside. Point (0.5,5) makes 5.7°, so it is outside.
				float angle1 = Vector3.Angle(subVal, Vector3.back);
				float angle2 = Vector3.Angle(pVal, Vector3.back);
				//如果是左侧直线则大于直线逆向夹角认为前提false
				if (leftOrRight)
				{
					if (angle2 > angle1)
					{
						return false;
					}
				}
				//如果是右侧直线则小于直线逆向夹角认为前提false
				else
				{
					// On the high-x edge, the inner side is toward -x, so the comparison is
					// reversed.
					if (angle2 < angle1)
					{
						return false;
					}
				}
			}
			else if (start.x > end.x)
			{
				// Measured from end toward start, against forward, so the same angle comparison
				// applies when the edge leans the other way.
				Vector3 subVal = start - end;
				subVal.y = 0f;
				Vector3 pVal = new Vector3(point.x - end.x, 0f, point.z - end.z);
				
				float angle1 = Vector3.Angle(subVal, Vector3.forward);
				float angle2 = Vector3.Angle(pVal, Vector3.forward);
				//如果是左侧直线则大于直线逆向夹角认为前提false
				if (leftOrRight)
				{
					if (angle2 > angle1)
					{
						return false;
					}
				}
				//如果是右侧直线则小于直线逆向夹角认为前提false
				else
				{
					if (angle2 < angle1)
					{
						return false;
					}
				}
			}
			
			// Returning true means the point lies on the outer side of this edge, which makes
			// containsPoint reject it.
			return true;
		}

		protected bool isPointInVerticalHalf(Vector3 start, Vector3 end, Vector3 point, bool topOrBottom)
		{
			if (start.z == end.z)
			{
				// A flat edge reduces to a z comparison. For the high-z edge, anything above it is
				// outside.
				return topOrBottom ? point.z > start.z : point.z < start.z;
			}
			if (start.z < end.z)
			{
				Vector3 subVal = end - start;
				subVal.y = 0f;
				Vector3 pVal = new Vector3(point.x - start.x, 0f, point.z - start.z);
				
				// Example: edge (0,10) to (10,12) makes about 168.7° with left. Point (8,11.5)
				// makes about 169.4°, which is greater, so it is not outside. Point (8,11.8) makes
				// about 167.3°, so it is outside.
				float angle1 = Vector3.Angle(subVal, Vector3.left);
				float angle2 = Vector3.Angle(pVal, Vector3.left);
				//如果是上侧直线则大于直线逆向夹角认为前提false
				if (topOrBottom)
				{
					if (angle2 > angle1)
					{
						return false;
					}
				}
				//如果是下侧直线则小于直线逆向夹角认为前提false
				else
				{
					if (angle2 < angle1)
					{
						return false;
					}
				}
			}
			else if (start.z >= end.z)
			{
				// Equal z values have already returned above, so this branch only handles start.z
				// greater than end.z, measured from end against right.
				Vector3 subVal = start - end;
				subVal.y = 0f;
				Vector3 pVal = new Vector3(point.x - end.x, 0f, point.z - end.z);
				
				float angle1 = Vector3.Angle(subVal, Vector3.right);
				float angle2 = Vector3.Angle(pVal, Vector3.right);
				//如果是上侧直线则大于直线逆向夹角认为前提false
				if (topOrBottom)
				{
					if (angle2 > angle1)
					{
						return false;
					}
				}
				//如果是下侧直线则小于直线逆向夹角认为前提false
				else
				{
					if (angle2 < angle1)
					{
						return false;
					}
				}
			}
			
			// As in isPointInHorizonHalf, true means the point lies outside this edge.
			return true;
		}
	}

}

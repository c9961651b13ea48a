/*
 * Extends ModelUILiner with a break-apart animation. startAnimation copies the line into two
 * helper renderers, A from the start point and B from the end point, and clears the main line's
 * texture. While the animation runs, Update drives updateLinerAnimation instead of the base
 * update, pulling both halves outward and downward as they fade. After m_animationTime,
 * onAnimationComplete restores the state and calls the stored callback once.
 */
using UnityEngine;

public class WeaponModelBuffLiner : ModelUILiner
{
	[SerializeField]
	private float m_animationTime = 1;
	
	[SerializeField]
	private float m_animationBackSpeed = 0.2f;
	
	[SerializeField]
	private float m_animationDownSpeed = 0.5f;
	
	[SerializeField]
	private float m_animationDelay = 0.02f;

	[SerializeField]
	private UIDrawingLineRenderer m_aniLinerRendererA;

	[SerializeField]
	private UIDrawingLineRenderer m_aniLinerRendererB;

	/// <summary>
	/// Set by startAnimation and cleared by clearAnimation or onAnimationComplete; while it is
	/// true, base.Update is skipped.
	/// </summary>
	private bool m_animating;

	private float m_animationTimeCount;

	private EventDelegate.Callback m_animationCallback;
	
	protected override void Awake()
	{
		base.Awake();

		// These assignments replace any serialized values, so the timing is always 1, 0.2, 0.5 and
		// 0.02.
		m_animationTime = 1;
		m_animationBackSpeed = 0.2f;
		m_animationDownSpeed = 0.5f;
		m_animationDelay = 0.02f;

		if(m_aniLinerRendererA == null)
		{
			// A missing helper is created under this object's parent and named after the main line
			// renderer with an "_aniA" or "_aniB" suffix.
			m_aniLinerRendererA = NGUITools.AddChild<UIDrawingLineRenderer>(transform.parent.gameObject);
			m_aniLinerRendererA.name = string.Format("{0}_aniA", m_lineRenderer.name);
			m_aniLinerRendererA.sliceMaterial = false;
			m_aniLinerRendererA.lookAtCamera = true;
			m_aniLinerRendererA.useLineWidth4 = true;
		}
		
		if(m_aniLinerRendererB == null)
		{
			m_aniLinerRendererB = NGUITools.AddChild<UIDrawingLineRenderer>(transform.parent.gameObject);
			m_aniLinerRendererB.name = string.Format("{0}_aniB", m_lineRenderer.name);
			m_aniLinerRendererB.sliceMaterial = false;
			m_aniLinerRendererB.lookAtCamera = true;
			m_aniLinerRendererB.useLineWidth4 = true;
		}

		m_lineRenderer.alpha = 1;
		m_aniLinerRendererA.alpha = 1;
		m_aniLinerRendererB.alpha = 1;
	}
	
	protected override void Update()
	{
		if(m_animating)
		{
			updateLinerAnimation(Time.deltaTime);
		}
		else
		{
			base.Update();
		}
	}

	public bool isPlayingAnimation()
	{
		return m_animating;
	}

	public void startAnimation(EventDelegate.Callback callback)
	{
		// A call made while animating is ignored, and the first callback is kept.
		if(m_animating)
		{
			return;
		}
		m_animating = true;
		m_animationTimeCount = 0;
		m_animationCallback = callback;

		// Points are split between the halves. Example: m_segment 5 gives 6 points, half 3, other
		// 3; m_segment 4 gives 5 points, half 2, other 3, so B covers the extra middle point.
		int halfCount = m_segment + 1;
		int halfCountHalf = (int)(halfCount * 0.5f);
		int halfCountOther = Mathf.Max(halfCountHalf, halfCount - halfCountHalf);
		m_aniLinerRendererA.setMaterial(m_lineRenderer.getMaterial());
		// A's widths run from the line's first width to the midpoint toward its third. B mirrors
		// this from the last width, so both halves taper toward the middle.
		m_aniLinerRendererA.lineWidth4 = new Vector4(m_lineRenderer.lineWidth4.x, 
		                                             m_lineRenderer.lineWidth4.x + (m_lineRenderer.lineWidth4.y - m_lineRenderer.lineWidth4.x) * 0.5f, 
		                                             m_lineRenderer.lineWidth4.y, 
		                                             m_lineRenderer.lineWidth4.y + (m_lineRenderer.lineWidth4.z - m_lineRenderer.lineWidth4.y) * 0.5f);
		m_aniLinerRendererA.setPositionCount(halfCountHalf);
		

		m_aniLinerRendererB.setMaterial(m_lineRenderer.getMaterial());
		m_aniLinerRendererB.lineWidth4 = new Vector4(m_lineRenderer.lineWidth4.w, 
		                                             m_lineRenderer.lineWidth4.w + (m_lineRenderer.lineWidth4.z - m_lineRenderer.lineWidth4.w) * 0.5f, 
		                                             m_lineRenderer.lineWidth4.z, 
		                                             m_lineRenderer.lineWidth4.z + (m_lineRenderer.lineWidth4.y - m_lineRenderer.lineWidth4.z) * 0.5f);
		m_aniLinerRendererB.setPositionCount(halfCountHalf);
		
		m_aniLinerRendererB.setPositionCount(halfCountOther);

		updateSegmentPointCount(m_reverse);
		
		// Starting positions lie on the straight line. Example: a length of 10 and m_segment 5
		// give a step of 2, so A places points at 0 and 2 from the start and B at 0, 2 and 4 back
		// from the end.
		Vector3 dir = Vector3.Normalize(m_endPoint - m_startPoint);
		float maxDistance = Vector3.Distance(m_endPoint, m_startPoint);
		float stepDistance = maxDistance / m_segment;
		for(int i=0 ; i<halfCountOther ; ++i)
		{
			if(i == 0)
			{
				m_aniLinerRendererA.setPositionAt(i, m_startPoint);
				m_aniLinerRendererB.setPositionAt(i, m_endPoint);
			}
			else
			{
				if(i < halfCountHalf)
				{
					m_aniLinerRendererA.setPositionAt(i,  m_startPoint + dir * stepDistance * i);
				}
				m_aniLinerRendererB.setPositionAt(i,  m_endPoint - dir * stepDistance * i);
			}
			
		}

		m_aniLinerRendererA.alpha = 1;
		m_aniLinerRendererB.alpha = 1;
		
		m_aniLinerRendererA.updateTexture();
		m_aniLinerRendererB.updateTexture();
		// Only the two helper halves stay visible during the animation.
		m_lineRenderer.clearTexture();
	}
	
	public void clearAnimation()
	{
		// Stops without calling the stored callback.
		m_animating = false;
		m_animationTimeCount = 0;
		m_animationCallback = null;
		m_aniLinerRendererA.alpha = 1;
		m_aniLinerRendererB.alpha = 1;
	}
	
	public void updateLinerAnimation(float deltaTime)
	{
		m_animationTimeCount += deltaTime;
		
		int halfCount = m_segment + 1;
		int halfCountHalf = (int)(halfCount * 0.5f);
		int halfCountOther = Mathf.Max(halfCountHalf, halfCount - halfCountHalf);
		ModelUILiner.SegmentPoint segPoint = null;
		ModelUILiner.SegmentPoint segPointReverse = null;
		Vector3 dir = Vector3.Normalize(m_endPoint - m_startPoint);
		Vector3 offset = Vector3.zero;
		float offsetY = 0;
		for(int i=0 ; i<halfCountOther ; ++i)
		{
			// The delay grows toward the outer ends, so points near the middle move first. The
			// horizontal offset has no vertical part; A subtracts it to move toward the start, and
			// B adds it to move toward the end. The clamp stops the drop from going negative.
			// Example: with other 3 at t=0.1, point 2 drops 0.05 and point 1 drops 0.03.
			offset = dir * m_animationTimeCount * m_animationBackSpeed - dir * m_animationDelay * (halfCountOther - 1 - i);
			offset.y = 0;
			offsetY = Mathf.Max(0, m_animationTimeCount * m_animationDownSpeed - m_animationDelay * (halfCountOther - 1 - i));
			if(i == 0) 
			{
				m_aniLinerRendererA.setPositionAt(i,  m_startPoint);
				m_aniLinerRendererB.setPositionAt(i,  m_endPoint);
			}
			else
			{
				// A reads the base segment points from the front, and B reads them from the back.
				segPoint = m_segmentPoints[i - 1];
				segPointReverse = m_segmentPoints[m_segmentPoints.Count - i];
				if(i < halfCountHalf)
				{
					m_aniLinerRendererA.setPositionAt(i, segPoint.curPos - new Vector3(0, offsetY, 0) - offset);
				}
				m_aniLinerRendererB.setPositionAt(i, segPointReverse.curPos - new Vector3(0, offsetY, 0) + offset);
			}
		}
		// Alpha falls linearly to 0. Example: at t=0.25 with a time of 1, alpha is 0.75.
		float alpha = 1 - Mathf.Min(1, m_animationTimeCount / m_animationTime);
		m_aniLinerRendererA.alpha = alpha;
		m_aniLinerRendererB.alpha = alpha;
		
		m_aniLinerRendererA.updateTexture();
		m_aniLinerRendererB.updateTexture();

		if(m_animationTimeCount >= m_animationTime)
		{
			onAnimationComplete();
		}
	}

	protected void onAnimationComplete()
	{
		m_animating = false;
		m_animationTimeCount = 0;
		m_aniLinerRendererA.alpha = 1;
		m_aniLinerRendererB.alpha = 1;
		if(m_animationCallback != null)
		{
			// The callback runs after the state is reset, so it can start a new animation right
			// away; the reference is cleared before the call.
			EventDelegate.Callback callback = m_animationCallback;
			m_animationCallback = null;
			callback();
		}
	}

	/// <summary>
	/// Also clears both helpers and restores every alpha to 1, so a later startAnimation begins
	/// fully opaque.
	/// </summary>
	public override void clear()
	{
		base.clear();
		m_aniLinerRendererA.clearTexture();
		m_aniLinerRendererB.clearTexture();

		m_lineRenderer.alpha = 1;
		m_aniLinerRendererA.alpha = 1;
		m_aniLinerRendererB.alpha = 1;
	}
}

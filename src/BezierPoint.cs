/*
 * Stores a point with two handles, kept as offsets from the point, and evaluates curves through
 * such points by repeated linear interpolation. The two-point form blends each end toward its
 * handle, and the three-point form nests one more level of blending. calculatePositions handles
 * any number of points: it evaluates each neighbouring pair into a position, then lerps the
 * resulting positions pairwise again and again until two remain, and their lerp is the answer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BezierPoint
{
	public Vector3 value = Vector3.zero;
	/// <summary>
	/// Handle offsets are relative to value, and getLH and getRH add them to it. For example, value
	/// (1,0,0) with m_rh (0,2,0) gives a right handle at (1,2,0).
	/// </summary>
	public Vector3 m_lh = Vector3.zero;
	public Vector3 m_rh = Vector3.zero;

	public BezierPoint ()
	{
	}

	public BezierPoint (Vector3 vPoint, Vector3 vLh, Vector3 vRh)
	{
		value = vPoint;
		m_lh = vLh;
		m_rh = vRh;
	}

	/// <summary>
	/// Lerps A toward its right handle and B's left handle toward B, then lerps between those two
	/// results. Percent 0 returns pointA.value and percent 1 returns pointB.value.
	/// </summary>
	public static Vector3 calculatePosition (BezierPoint pointA, BezierPoint pointB, float percent)
	{
		Vector3 vAH = Vector3.zero;
		Vector3 vLB = Vector3.zero;

		vAH = Vector3.Lerp (pointA.value, pointA.getRH (), percent);
		vLB = Vector3.Lerp (pointB.getLH (), pointB.value, percent);

		return Vector3.Lerp (vAH, vLB, percent);
	}

	public static Vector3 calculatePosition (Vector3 pointA, Vector3 pointAHandle, Vector3 pointB, Vector3 pointBHandle, float percent)
	{
		Vector3 vAH = Vector3.zero;
		Vector3 vLB = Vector3.zero;

		vAH = Vector3.Lerp (pointA, pointAHandle, percent);
		vLB = Vector3.Lerp (pointBHandle, pointB, percent);

		return Vector3.Lerp (vAH, vLB, percent);
	}

	/// <summary>
	/// Tracing the steps gives pointA.value at percent 0 and pointC.value at percent 1, with
	/// pointB's handles shaping the middle.
	/// </summary>
	public static Vector3 calculatePosition (BezierPoint pointA, BezierPoint pointB, BezierPoint pointC, float percent)
	{
		Vector3 vAH = Vector3.zero;
		Vector3 vLB = Vector3.zero;
		Vector3 vBH = Vector3.zero;
		Vector3 vLC = Vector3.zero;
		Vector3 vCtrlB = Vector3.zero;
		Vector3 vCtrlC = Vector3.zero;

		vAH = Vector3.Lerp (pointA.value, pointA.getRH (), percent);
		vLB = Vector3.Lerp (pointB.getLH (), pointB.value, percent);
		vBH = Vector3.Lerp (pointB.value, pointB.getRH (), percent);
		vLC = Vector3.Lerp (pointC.getLH (), pointC.value, percent);

		// This must be computed before vLB and vBH are overwritten below, because it needs their
		// first-level values.
		vCtrlB = Vector3.Lerp (vLB, vBH, percent);
		vLB = Vector3.Lerp (vAH, vLB, percent);
		vBH = Vector3.Lerp (vBH, vLC, percent);
		vLB = Vector3.Lerp (vLB, vCtrlB, percent);
		vBH = Vector3.Lerp (vCtrlB, vBH, percent);

		return Vector3.Lerp (vLB, vBH, percent);
	}

	/// <summary>
	/// Empty input gives Vector3.zero and one point gives its value. With four points, three pair
	/// positions are made, then the Vector3 overload lerps them down to two and then to one.
	/// </summary>
	public static Vector3 calculatePositions (float percent, params BezierPoint[] points)
	{
		if (points.Length <= 0) {
			return Vector3.zero;
		}

		if (points.Length <= 1) {
			return points [0].value;
		}

		if (points.Length <= 2) {
			return calculatePosition (points [0], points [1], percent);
		}

		List<Vector3> vPositions = new List<Vector3> ();
		int arrCount = points.Length;
		for (int i = 0; i < arrCount; ++i) {
			if (i < arrCount - 1) {
				vPositions.Add (calculatePosition (points [i], points [i + 1], percent));
			}
		}

		return calculatePositions (percent, vPositions);
	}

	public static Vector3 calculatePositions (float percent, List<BezierPoint> points)
	{
		if (points.Count <= 0) {
			return Vector3.zero;
		}

		if (points.Count <= 1) {
			return points [0].value;
		}

		if (points.Count <= 2) {
			return calculatePosition (points [0], points [1], percent);
		}

		List<Vector3> vPositions = new List<Vector3> ();
		int arrCount = points.Count;
		for (int i = 0; i < arrCount; ++i) {
			if (i < arrCount - 1) {
				vPositions.Add (calculatePosition (points [i], points [i + 1], percent));
			}
		}

		return calculatePositions (percent, vPositions);
	}

	public static Vector3 calculatePositions (float percent, List<Vector3> points)
	{
		if (points.Count <= 0) {
			return Vector3.zero;
		}

		if (points.Count <= 1) {
			return points [0];
		}

		if (points.Count <= 2) {
			return Vector3.Lerp (points [0], points [1], percent);
		}

		List<Vector3> vPositions = new List<Vector3> ();
		int arrCount = points.Count;
		for (int i = 0; i < arrCount; ++i) {
			if (i < arrCount - 1) {
				vPositions.Add (Vector3.Lerp (points [i], points [i + 1], percent));
			}
		}

		// The recursion ends because each pass shortens the list by one until two or fewer
		// positions remain.
		return calculatePositions (percent, vPositions);
	}

	#region Handle-Offset

	public void setLH (Vector3 value)
	{
		m_lh = value;
	}

	public void setRH (Vector3 value)
	{
		m_rh = value;
	}

	public Vector3 getLHOffset ()
	{
		return m_lh;
	}

	public Vector3 getRHOffset ()
	{
		return m_rh;
	}

	public Vector3 getLH ()
	{
		return value + m_lh;
	}

	public Vector3 getRH ()
	{
		return value + m_rh;
	}

	public Vector3 getLH (Vector3 baseValue)
	{
		return baseValue + m_lh;
	}

	public Vector3 getRH (Vector3 baseValue)
	{
		return baseValue + m_rh;
	}

	#endregion
}

/*
 * Rotates a point by an angle in radians about an axis, which must be unit length for a pure
 * rotation.
 */
using UnityEngine;

public class UIDrawingHelper
{
	public static Vector3 rotatePoint(Vector3 pot, Vector3 axis, float angle)
	{
		Quaternion q = new Quaternion();
		q.w = Mathf.Cos(angle*0.5f);
		q.x = axis.x*Mathf.Sin(angle*0.5f);
		q.y = axis.y*Mathf.Sin(angle*0.5f);
		q.z = axis.z*Mathf.Sin(angle*0.5f);
		
		return q*pot;
	}

}

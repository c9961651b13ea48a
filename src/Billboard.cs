/*
 * Turns the object each frame toward a target transform, or the main camera if no target is set.
 * The chosen local axis is the side that faces the target. It can turn only about the vertical,
 * add a spin that builds up over time about the facing axis, and can end by copying the target's
 * rotation with one axis kept.
 */
using UnityEngine;

public enum BillboardNormalDirection
{
	X,
	Y,
	Z
}

public enum BillboardRotateAxis
{
	axisRelative,
	axisAbsolute
}

public enum BillboardLockDirection
{
	None,
	X,
	Y,
	Z,
}

[ExecuteInEditMode]
public class Billboard : MonoBehaviour
{
	private Vector3 m_oldRotation = Vector3.zero;
	public BillboardNormalDirection normalDirection = BillboardNormalDirection.Z;
	public BillboardRotateAxis rotateAxis;
	public BillboardLockDirection lockDirection;
	public float rotateSpeed = 0;
	float rotateAngle = 0;
	public Transform dummy;

	void Start () {
	}
	
	void Update () {
		if (dummy == null && Camera.main != null)
		{
			dummy = Camera.main.transform;
		}

		if (dummy == null)
			return;

		// Saved before the LookAt below, so the lock step can restore one component of the
		// rotation the object had coming into this frame.
		m_oldRotation = transform.eulerAngles;

		switch(normalDirection)
		{
		case BillboardNormalDirection.X:
			if (rotateAxis == BillboardRotateAxis.axisRelative)
			{
				transform.LookAt(dummy);
				// LookAt points local +Z at the target; turning -90 degrees about local up swings
				// local +X onto that line instead.
				transform.Rotate(Vector3.up, -90);
			}
			else
			{
				// Raising the target to the object's own height keeps LookAt from tilting, so
				// absolute mode only turns the object about the world vertical.
				Vector3 flatPosition = dummy.position;
				flatPosition.y = transform.position.y;
				transform.LookAt(flatPosition);
				transform.Rotate(Vector3.up, -90);
			}
			transform.Rotate(Vector3.right, rotateAngle);
			break;
		case BillboardNormalDirection.Y:
			if (rotateAxis == BillboardRotateAxis.axisRelative)
			{
				transform.LookAt(dummy);
				transform.Rotate(Vector3.left, -90);
			}
			else
			{
				Vector3 flatPosition = dummy.position;
				flatPosition.y = transform.position.y;
				transform.LookAt(flatPosition);
				transform.Rotate(Vector3.left, -90);
			}
			transform.Rotate(Vector3.up, rotateAngle);
			break;
		case BillboardNormalDirection.Z:
			if (rotateAxis == BillboardRotateAxis.axisRelative)
			{
				transform.LookAt(dummy);
			}
			else
			{
				Vector3 flatPosition = dummy.position;
				flatPosition.y = transform.position.y;
				transform.LookAt(flatPosition);
			}
			transform.Rotate(Vector3.forward, rotateAngle);
			break;
		default:
			if (rotateAxis == BillboardRotateAxis.axisRelative)
			{
				transform.LookAt(dummy);
			}
			else
			{
				Vector3 flatPosition = dummy.position;
				flatPosition.y = transform.position.y;
				transform.LookAt(flatPosition);
			}
			transform.Rotate(Vector3.forward, rotateAngle);
			break;
		}

		rotateAngle += rotateSpeed * Time.deltaTime % 360;

		// With a lock set, the billboard result above is replaced: the object takes the target's
		// Euler angles, except the locked component, which comes from the saved rotation.
		if (lockDirection != BillboardLockDirection.None)
		{
			Vector3 angle = dummy.eulerAngles;
			if (lockDirection == BillboardLockDirection.X)
			{
				angle.x = m_oldRotation.x;
			}
			if (lockDirection == BillboardLockDirection.Y)
			{
				angle.y = m_oldRotation.y;
			}
			if (lockDirection == BillboardLockDirection.Z)
			{
				angle.z = m_oldRotation.z;
			}
			transform.eulerAngles = angle;
		}
	}
	
}

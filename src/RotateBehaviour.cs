using UnityEngine;

public class RotateBehaviour : MonoBehaviour
{
	public Vector3		RotationAmount;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Degrees per second per axis in local space, e.g. (0, 90, 0) gives a quarter turn each
		// second.
		transform.Rotate(RotationAmount *Time.deltaTime);
	}
}

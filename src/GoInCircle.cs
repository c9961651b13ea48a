using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class GoInCircle : MonoBehaviour
{
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Orbits the world origin about Y at one degree per second, also in edit mode.
		transform.RotateAround (Vector3.zero, Vector3.up, Time.deltaTime);
	}
}

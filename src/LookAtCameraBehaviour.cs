using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( null == Camera.main )
		{
			return;
		}
		// Uses its own height for the camera point, so it only turns about the vertical axis.
		transform.LookAt(new Vector3(Camera.main.transform.position.x,transform.position.y,Camera.main.transform.position.z) );
	}
}

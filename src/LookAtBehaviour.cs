using UnityEngine;

public class LookAtBehaviour : MonoBehaviour 
{
	public Transform	Target;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Points local +Z at Target every frame; with no Target the rotation is left as is.
		if ( Target != null )
		{
			transform.LookAt(Target);
		}
	}
}

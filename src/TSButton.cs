using UnityEngine;

/// <summary>
/// Placeholder component with empty Start and Update methods.
/// </summary>
public class TSButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

[System.Serializable]
public class ProjectorRotateFullscreen : MonoBehaviour
{
	public 	Projector projector; // Our projector object

	// Use this for initialization
	public virtual void Start () {
		projector = (Projector) GetComponent (typeof(Projector));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Reassigned each frame to pick up whatever texture SmartWaterBrain currently holds.
		projector.material.SetTexture ("_MainTex", SmartWaterBrain.causticsTexture);
	}
}

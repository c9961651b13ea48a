using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]
public class ProjectorRotateCaustics : MonoBehaviour
{
	public 	Projector projector; // Our projector object

	// Use this for initialization
	public virtual void Start () {
		// Start replaces any projector assigned in the inspector.
		projector = (Projector) GetComponent (typeof(Projector));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		Transform waterObject = transform.parent;
		if (!waterObject)
			print ("Object has no parent");
		
		SmartWaterBrain brain = (SmartWaterBrain) waterObject.GetComponent (typeof(SmartWaterBrain));
		if (!brain)
			print ("Parent has no SmartWaterBrain script");
		
		// The texture is a static field on SmartWaterBrain, so every projector shares it.
		projector.material.SetTexture ("_MainTex", SmartWaterBrain.causticsTexture);
}
}

using UnityEngine;

[System.Serializable]
public class ColorChange : MonoBehaviour {

	public float ChangeSpeed=0f;
	public float Internsity=0f;
	float Alpha;
	
	float SinX;
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		SinX += ChangeSpeed*Time.deltaTime;
		if(SinX>Mathf.PI)
		SinX = -Mathf.PI;

		// With Internsity 4, alpha swings between 0.05 and 0.55 as SinX runs.
		Alpha = (Mathf.Sin(SinX)+1)/Internsity+0.05f;
		gameObject.renderer.material.SetColor("_TintColor", new Vector4(1,1,1,Alpha));
	
	}
}

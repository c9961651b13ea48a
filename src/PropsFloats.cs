/*
 * Bobs the object vertically around height high by stepping a phase 0.01 per frame from -3.14 to
 * 3.14.
 */
using UnityEngine;

[System.Serializable]
public class PropsFloats : MonoBehaviour
{
	
	public float floats=0f;
	public float high=0f;
		
		
		float pai;
		public virtual void Start ()
		{
	
		}
	
		public virtual void Update ()
		{
				// At pai near pi/2 the offset peaks at 1.3 times floats.
				gameObject.transform.position = new Vector3 (gameObject.transform.position.x, high + floats * Mathf.Sin (pai) * (Mathf.Sin (pai) + 0.3f), gameObject.transform.position.z);
				pai = pai + 0.01f;
				if (pai > 3.14f)
						pai = -3.14f;
		}
}

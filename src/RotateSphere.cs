/*
 * Rotates the object each frame by speedx, speedy and speedz degrees per second about its local
 * axes.
 */
using UnityEngine;

[System.Serializable]
public class RotateSphere : MonoBehaviour {
	
	public float speedx = 1;
	public float speedy = 1;
	public float speedz = 1;
	
	// Update is called once per frame
	public virtual void Update () {
		transform.Rotate(speedx*Time.deltaTime,speedy*Time.deltaTime,speedz*Time.deltaTime);
        
	}
}

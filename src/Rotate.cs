/*
 * Spins the object about its own y axis at speed degrees per second, 10 unless changed.
 */
using UnityEngine;

[System.Serializable]
public class Rotate : MonoBehaviour
{

		public int speed;

		public Rotate() {
			speed = 10;
		}

		public virtual void Start ()
		{
	
		}

		public virtual void Update ()
		{
				gameObject.transform.Rotate (0, speed * Time.deltaTime, 0, Space.Self);
		}
}

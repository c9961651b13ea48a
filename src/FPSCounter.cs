/*
 * Measures frames per second over windows of 1/updateRate seconds and draws the latest value as a
 * GUI label.
 */
using UnityEngine;

[System.Serializable]
public class FPSCounter : MonoBehaviour
{
		public int frameCount = 0;
		public float dt = 0.0f;
		public float fps = 0.0f;
		public float updateRate = 4.0f;  // 4 updates per sec
		
		public FPSCounter ()
		{
				updateRate = 4.0f;
		}

		public virtual void Update ()
		{
				frameCount++;
				dt += Time.deltaTime;
				if (dt > 1.0f / updateRate) {
						fps = frameCount / dt;
						frameCount = 0;
						// With updateRate 4, dt 0.27 becomes 0.02, carrying the overshoot into the
						// next window.
						dt -= 1.0f / updateRate;
				}
		}

		public virtual void OnGUI ()
		{
				GUI.Label (new Rect (30, 30, 1000, 20), "FPS: " + fps);
		}
}

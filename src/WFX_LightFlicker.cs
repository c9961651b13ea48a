/*
 * Toggles the light, then waits at least `time` seconds across frames before the next toggle. At
 * 60 fps, 0.05 seconds spans three frames.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Light))]
public class WFX_LightFlicker : MonoBehaviour {
    float timer;

    public float time = 0.05f;

	// Use this for initialization
	void Start () {
        timer = time;
        StartCoroutine("Flicker");
	}
	
    IEnumerator Flicker() {
        while (true)
        {
            light.enabled = !light.enabled;
            do
            {
                timer -= Time.deltaTime;
                yield return null;
            }
            while (timer > 0.0f);
            timer = time;
        }
    }
}

/*
 * Publishes the Transforms under this object as the static waypoint array that FlyCam follows, and
 * draws them as gizmos. GetComponentsInChildren includes this object's own Transform, so that
 * Transform is waypoint 0.
 */
using UnityEngine;

public class WaypointCam : MonoBehaviour
{
    public static Transform[] waypoints;
    public Color WaypointsColor = new Color(1, 0, 0, 1);
    public bool draw = true;
	// Use this for initialization
    void Awake()
    {
        waypoints = gameObject.GetComponentsInChildren<Transform>();
    }

	void OnDrawGizmos ()
	{
	    if (draw)
	    {
	        // The array is refreshed on every gizmo draw so editor changes show, and this also
	        // overwrites the static array that FlyCam reads.
	        waypoints = gameObject.GetComponentsInChildren<Transform>();

	        foreach (Transform waypoint in waypoints)
	        {
	            Gizmos.color = WaypointsColor;
	            Gizmos.DrawSphere(waypoint.position, 1);
	            Gizmos.color = WaypointsColor;
	            Gizmos.DrawWireSphere(waypoint.position, 6);
	        }
	    }
	}
}

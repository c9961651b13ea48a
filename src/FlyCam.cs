/*
 * Flies its object through the shared WaypointCam.waypoints each frame. It turns toward the
 * current waypoint and moves forward along its own facing. Once close enough, it advances to the
 * next waypoint, wrapping to the first after the last.
 */
using UnityEngine;

public class FlyCam : MonoBehaviour
{
    int currentWaypoint = 0;
    public float rotateSpeed = 1;
    public float moveSpeed = 10;
    public float magnitudeMax = 10;
	// Update is called once per frame
	void Update () {
	     if (WaypointCam.waypoints.Length > 0)
         {
             // Distance is measured in this object's local space and before this frame's move, so
             // the object's scale affects it.
             Vector3 relativePos = transform.InverseTransformPoint(new Vector3(WaypointCam.waypoints[currentWaypoint].position.x, WaypointCam.waypoints[currentWaypoint].position.y, WaypointCam.waypoints[currentWaypoint].position.z));

             Vector3 waypointPos = new Vector3(WaypointCam.waypoints[currentWaypoint].position.x, WaypointCam.waypoints[currentWaypoint].position.y, WaypointCam.waypoints[currentWaypoint].position.z);
             Quaternion targetRotation = Quaternion.LookRotation(waypointPos - transform.position);
             // Slerping by deltaTime times rotateSpeed turns a fraction of the way each frame
             // instead of snapping to face the waypoint.
             transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotateSpeed);

             Vector3 forwardDir = transform.TransformDirection(Vector3.forward);
             transform.position += forwardDir * moveSpeed * Time.deltaTime;

             // With 5 waypoints, reaching index 4 wraps back to 0.
             if (relativePos.magnitude < magnitudeMax)
             {
                 currentWaypoint++;
                 if (currentWaypoint >= WaypointCam.waypoints.Length)
                 {
                     currentWaypoint = 0;
                 }
             }
         }
	}
}

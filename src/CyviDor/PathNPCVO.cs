/*
 * Stores an NPC id with a find position and a leave position and rotation, all given to the
 * constructor; npcId defaults to -1.
 */
using UnityEngine;

namespace CyviDor {
	public class PathNPCVO {
		
		public int npcId = -1;
		
		public Vector3 findPosition = Vector3.zero;
		public Vector3 leavePosition = Vector3.zero;
		public Vector3 leaveRotation = Vector3.zero;
		public PathNPCVO(int vNPCId, Vector3 vFindPos, Vector3 vLeavePos, Vector3 vLeaveRotation) {
			npcId = vNPCId;
			findPosition = vFindPos;
			leavePosition = vLeavePos;
			leaveRotation = vLeaveRotation;
		}
	}
}

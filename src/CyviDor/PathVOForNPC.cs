/*
 * Extends PathVO with success and failure notifications and bodies for a path that targets an NPC.
 * The NPC is picked either by id or by type plus parameter.
 */
using UnityEngine;

namespace CyviDor {
	public class PathVOForNPC : PathVO {

		public object successBody = null;
		public object failedBody = null;
		public int npcId = -1;
		public int npcType = -1;
		public int npcParam = -1;
		public string successNotification = string.Empty;
		public string failedNotification = string.Empty;
		
		/// <summary>
		/// Targets the NPC by id, so npcType and npcParam stay -1.
		/// </summary>
		public PathVOForNPC(int vNpcId, string vSuccessNoti, string vFailedNoti, object vSuccessBody = null, object vFailedBody = null) {
			npcId = vNpcId;
			successNotification = vSuccessNoti;
			failedNotification = vFailedNoti;
			successBody = vSuccessBody;
			failedBody = vFailedBody;
		}
		
		/// <summary>
		/// Targets by type and parameter, so npcId stays -1. Neither constructor sets pathID, which
		/// stays 0.
		/// </summary>
		public PathVOForNPC(int vNpcType, int vNpcParam, 
								string vSuccessNoti, string vFailedNoti, 
								object vSuccessBody = null, object vFailedBody = null) {
			npcType = vNpcType;
			npcParam = vNpcParam;
			successNotification = vSuccessNoti;
			failedNotification = vFailedNoti;
			successBody = vSuccessBody;
			failedBody = vFailedBody;
		}
	}
}

/*
 * Per-room scene cell data: the hosted role, a pet stand point, an AI behaviour pool and a side
 * flag.
 */
using UnityEngine;

namespace CyviDor
{
	public class BoatRoomCellConfig : SceneCellConfig
	{
        public RoleData                     hookRoleData = null;   
		public StandPoint					petBorn = null;
        public CityAIBehaviorPool           aiBehavior = null;
        public bool                         isLeftRoom = true;
	}
}

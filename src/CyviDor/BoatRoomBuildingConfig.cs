/*
 * Inspector-filled data for a building of stacked rooms, with no logic of its own. It holds
 * trigger points for moving the view up and down the rooms and for reaching the player's own room,
 * plus a spawn transform for rank changes. It also holds lists of room cells, hook transforms and
 * labels, kept separately for the left and right sides. Other code reads these references.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class BoatRoomBuildingConfig : ScenePartConfigData
	{	
		public SceneObjectTriggerPoint      upRoomsObjectTrigger;
		public SceneCameraTriggerPoint		upRoomsCameraTrigger;
		public SceneObjectTriggerPoint 		downRoomsObjectTrigger;
		public SceneCameraTriggerPoint		downRoomsCameraTrigger;		
		public SceneObjectTriggerPoint 		downMyRoomObjectTrigger;
		public SceneObjectTriggerPoint      upMyRoomObjectTrigger;
		public Transform myRankChangeBorn;
		
        /// <summary>
        /// Every list starts empty rather than null, so readers can loop over it even when the
        /// scene assigns nothing.
        /// </summary>
        public List<BoatRoomCellConfig> rankUpRooms = new List<BoatRoomCellConfig>();
		public List<BoatRoomCellConfig> leftRooms = new List<BoatRoomCellConfig>();
		public List<BoatRoomCellConfig> rightRooms = new List<BoatRoomCellConfig>();

		public List<Transform> leftRoomHookPoint = new List<Transform>();
		public List<Transform> rightRoomHookPoint = new List<Transform>();

        public List<BoatRoomLabelConfig> leftRoomLabels  = new List<BoatRoomLabelConfig>();
        public List<BoatRoomLabelConfig> rightRoomLabels = new List<BoatRoomLabelConfig>();
	}
}

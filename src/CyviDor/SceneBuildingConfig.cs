/*
 * Describes a building loaded into the scene: its type, birth and guide positions, regions, NPC,
 * monster, path and trigger lists, and its cabins. On Awake it announces itself with a
 * BUILDING_LOAD_COMPLETE notification carrying this component. show, hide and getVisual act on
 * realContainer when it is set, and on the component's own GameObject otherwise.
 */
using System.Collections.Generic;

using UnityEngine;

namespace CyviDor
{
	public class SceneBuildingConfig : MonoBehaviour 
	{
	    /// <summary>
	    /// 建筑物类别
	    /// </summary>
	    public enum BuildingType
	    {
	        Unknown = 0,
	        Bar = 1,
	        BoatRoom = 2,
	        Secret = 3
	    }

	    /// <summary>
	    /// Stays Unknown unless set in the inspector.
	    /// </summary>
	    public BuildingType type = BuildingType.Unknown;

		public Transform bornPosition = null;
		
		public Transform guidePosition = null;
		
		public GameObject realContainer = null;
		
		public List<SceneRegionData> regions = new List<SceneRegionData>();
		
		public List<RoleSpriteConfig> npcList = new List<RoleSpriteConfig>();
		
		public List<SceneNPCObject> staticNpcList = new List<SceneNPCObject>();

		public List<PathPoint> pathPoints = new List<PathPoint>();

		public List<RoleSpriteConfig> monsterList = new List<RoleSpriteConfig>();
		
		public List<SceneTriggerPoint> openingTriggers = new List<SceneTriggerPoint>();
		
		/// <summary>
		/// Defaults to empty; this class never reads it.
		/// </summary>
		public string guidePosCondition = string.Empty;
	    /// <summary>
	    /// 飞船内的船舱
	    /// </summary>
	    public List<BoatRoomCellConfig> normalRooms = new List<BoatRoomCellConfig>();

		void Awake()
		{
			// Sent from Awake, which Unity calls before Start, so listeners hear of the building
			// as soon as it is instantiated.
			ApplicationFacade.getInstance().SendNotification("BUILDING_LOAD_COMPLETE", this);
		}
		/// <summary>
		/// Get the visual.
		/// </summary>
		/// <returns>The visual.</returns>
		public GameObject getVisual() 
		{
			if(realContainer != null)
			{
	            return realContainer;
			}
			return gameObject;
		}
		
		public void show() 
		{
			if(realContainer != null) 
			{
				realContainer.SetActive(true);
			}
			else 
			{
				gameObject.SetActive(true);
			}
		}
		
		public void hide() 
		{
			if(realContainer != null) 
			{
				realContainer.SetActive(false);
			}
			else 
			{
				gameObject.SetActive(false);
			}
		}
	}
}

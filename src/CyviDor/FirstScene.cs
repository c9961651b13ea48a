/*
 * Scene component that hands itself to the application when it starts, so handlers can read the
 * camera, body, dummy player, triggers and camera regions set on it.
 */
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
	public class FirstScene : MonoBehaviour
	{
		public HostCameraBase firstCamera;

		public GameObject firstSceneBody;

		public GameObject dummyPlayer;

		public SceneCameraTriggerPoint openingTrigger;

		public SceneObjectTriggerPoint openingSubTrigger;

		public SceneCameraTriggerPoint endingTrigger;

		public SceneObjectTriggerPoint resetTrigger;

		public List<SceneRegionData> cameraRegions = new List<SceneRegionData>();

		/// <summary>
		/// Runs once at Unity start; the notification carries this component as its body.
		/// </summary>
		private void Start()
		{
			ApplicationFacade.getInstance().SendNotification("FIRST_SCENE_PREPARED", this);
		}
	}
}

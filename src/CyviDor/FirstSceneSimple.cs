/*
 * Announces this scene and its camera through the same notification as FirstScene.
 */
using UnityEngine;
namespace CyviDor
{
	public class FirstSceneSimple : MonoBehaviour
	{
		public Camera cam;

		private void Start()
		{
			ApplicationFacade.getInstance().SendNotification("FIRST_SCENE_PREPARED", this);
		}
	}
}

/*
 * Holds one object trigger point and one camera trigger point.
 */
using UnityEngine;

namespace CyviDor
{
	public class SceneTriggerPair :
		MonoBehaviour
	{
		public SceneObjectTriggerPoint objectTrigger;
		
		public SceneCameraTriggerPoint cameraTrigger;
	}
}

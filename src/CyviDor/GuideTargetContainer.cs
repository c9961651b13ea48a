/*
 * Groups GuideTargets under a container name and registers itself with the guide controller in
 * Start. It unregisters in OnDestroy or in dispose. dispose runs only once; it disposes each
 * target and then clears the list.
 */
using System.Collections.Generic;
using UnityEngine;
using CyviDor;

namespace CyviDor
{
	public class GuideTargetContainer : MonoBehaviour
	, IDispose
	{
		public string containerName = string.Empty;

		public List<GuideTarget> targets = new List<GuideTarget>();


		private bool m_disposed = false;


		void Start()
		{
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargets(this);
		}


		void OnDestroy()
		{
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargets(this);
		}


		public void dispose(bool destroy)
		{
			if (m_disposed)
			{
				return;
			}

			m_disposed = true;

			ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargets(this);

			if(targets.Count > 0){
				int count = targets.Count;
				for(int i = 0; i < count; i++){
					// Null entries, including destroyed Unity objects that compare equal to null,
					// are skipped.
					if (targets[i] == null) 
					{
						continue;
					}

					targets[i].dispose(destroy);
				}
				targets.Clear();
			}
		}
	}
}

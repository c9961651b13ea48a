/*
 * Holds one inspector-assigned birth position and has no logic.
 */
using UnityEngine;

namespace CyviDor
{
	public class SceneCellConfig : MonoBehaviour 
	{	
	    /// <summary>
	    /// 出生点
	    /// </summary>
		public Transform bornPosition;	
	}
}

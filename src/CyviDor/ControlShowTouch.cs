/*
 * Component holding one public stick GameObject field, with no behaviour.
 */
using UnityEngine;

namespace CyviDor
{
	public class ControlShowTouch : MonoBehaviour 
	{
		public GameObject stick;
	}
}

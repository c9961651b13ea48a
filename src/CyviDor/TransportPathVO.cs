/*
 * Wraps one path id, which is -1 when the parameterless constructor is used.
 */
using UnityEngine;

namespace CyviDor
{
	public class TransportPathVO
	{
		public int pathID = -1;

		public TransportPathVO ()
		{
		}
	
		public TransportPathVO(int vPathId)
		{
			pathID = vPathId;
		}
	}
}

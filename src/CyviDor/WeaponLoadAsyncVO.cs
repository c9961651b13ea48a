/*
 * Request data for an asynchronous weapon load. Its three name strings start empty rather than
 * null.
 */
using UnityEngine;

namespace CyviDor
{
	public class WeaponLoadAsyncVO
	{
		public int id;
		public GameObject avatar;

		public string m_sScrFile = string.Empty;
		public string m_sScrBrone = string.Empty;
		public string m_sDestBone = string.Empty;
	}
}

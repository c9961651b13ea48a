/*
 * Holds one role's collision box sizes, offsets, visual object and last contact point, along with
 * the uids of the partners it currently touches; RoleCollisionApplicationController fills and
 * updates it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class RoleCollisionInfo
	{
		#region Property
		public int uid;
		public float hitRadiusX;
		public float hitRadiusZ;
		public float hitOffsetX;
		public float hitOffsetY;
		public float hitOffsetZ;
		public float height;
		public float radius;
		public GameObject body;
		public Vector3 hitPosition = Vector3.zero;
		#endregion

		/// <summary>
		/// Partner uids without duplicates; hasHitMember is true while any remain.
		/// </summary>
		private List<int> m_hitMembers = new List<int> ();

		public RoleCollisionInfo ()
		{
			
		}

		public bool hasHitMember ()
		{
			return m_hitMembers.Count > 0;
		}

		public void addHitMember (int uid)
		{
			if (!m_hitMembers.Contains (uid)) {
				m_hitMembers.Add (uid);
			}
		}

		public void removeHitMember (int uid)
		{
			if (m_hitMembers.Contains (uid)) {
				m_hitMembers.Remove (uid);
			}
		}
	}
}

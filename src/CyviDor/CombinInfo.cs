/*
 * Holds a combined skinned mesh with its material, parts and bones, plus a user count. When the
 * last user is removed, Time.time is stored in m_fTime, so callers can tell how long the entry has
 * had no users.
 */
using UnityEngine;

namespace CyviDor
{
	public class CombinInfo
	{
		public Mesh mesh;

		public Material mat;

		public CombineInstance[] lCombines;

		public Transform[] lBones;

		public SkinnedMeshRenderer mainRender;

		public SkinQuality quality = SkinQuality.Bone2;

		private int m_nUserCount;

		public float m_fTime;

		public CombinInfo()
		{
			this.mesh = null;
			this.m_nUserCount = 0;
		}

		public void addUser()
		{
			this.m_nUserCount++;
		}

		public void removeUser()
		{
			// Removals at zero are ignored, so the count never goes negative and the idle time is
			// not stamped again.
			if (this.m_nUserCount > 0)
			{
				this.m_nUserCount--;
				if (this.m_nUserCount == 0)
				{
					this.m_fTime = Time.time;
				}
			}
		}

		public int userCount
		{
			get
			{
				return this.m_nUserCount;
			}
		}
	}
}

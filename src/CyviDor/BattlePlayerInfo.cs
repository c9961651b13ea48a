/*
 * Per-player battle tally holding a uid, accumulated damage and a duplicate-free list of killed
 * uids.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class BattlePlayerInfo
	{
		public int uid;
		public int damage;
		public List<int> kills = new List<int>();

		public BattlePlayerInfo()
		{
		}

		public void addKill(int killUID)
		{
			if(kills.IndexOf(killUID) == -1)
			{
				kills.Add(killUID);
			}
		}
	}
}

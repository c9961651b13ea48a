/*
 * Collects BattlePlayerInfo records keyed by uid, creating a record on the first damage or kill
 * seen for that uid; reset empties the whole map.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class BattleProgressInfo
	{
		public Dictionary<int,BattlePlayerInfo> playerInfos = new Dictionary<int,BattlePlayerInfo>();

		public BattleProgressInfo()
		{
		}

		public void addPlayerDamage(int uid,int damage)
		{
			BattlePlayerInfo info = null;
			if(!playerInfos.TryGetValue(uid,out info))
			{
				info = new BattlePlayerInfo();
				info.uid = uid;
				playerInfos.Add(uid,info);
			}
			// Damage accumulates across calls, so calls with 30 and then 50 leave damage at 80.
			info.damage += damage;
		}

		public void addPlayerKill(int uid,int killUID)
		{
			BattlePlayerInfo info = null;
			if(!playerInfos.TryGetValue(uid,out info))
			{
				info = new BattlePlayerInfo();
				info.uid = uid;
				playerInfos.Add(uid,info);
			}
			info.addKill(killUID);
		}

		public void reset()
		{
			playerInfos.Clear();
		}
	}
}

/*
 * Plain data holders with public fields: a monster spawn record (uid, config id, transform), a
 * battle disruption entry whose ids list is read by position, and a lazy-load download entry.
 */
using System.Collections.Generic;
using UnityEngine;


namespace CyviDor
{
	public class GenerateMonsterVO 
	{
		public int uid;
		public int configId;
		public Transform loc;
		
		/// <summary>
		/// Stores the three arguments as given; loc holds a reference to the Transform, not a copy.
		/// </summary>
		public GenerateMonsterVO( int vUid, int vConfigId, Transform vLoc )
		{
			uid = vUid;
			configId = vConfigId;
			loc = vLoc;
		}
	}	
	
	/// <summary>
	/// 战场界面扰乱系统,对应扰乱表
	/// </summary>
	public class BattleLemmaVO
	{
		public string name = string.Empty;
		public string icon = string.Empty;
		/// <summary>
		/// 0  怪物类型配合List<int>怪物索引
		/// 1	怪物出生装数
		/// 2	战斗时长(秒)
		/// 3	动态障碍类型(0是陷阱 1是宝箱，2是不可攻击)
		/// 4	每10s刷新一次陷阱
		/// 5	物陷值
		/// 6	法陷值
		/// </summary>
		public List<int> ids = new List<int> ();
		public int type = 0;
		public int totalValue = 0;
		public int activeCond = 0;//激活条件
		public int languageID = 0;//描述对应语言包ID
		public List<int> activeIDs = new List<int>(); 
	}
	
	public class LazyLoadVO
	{
		public int version = 0;
		public string file = string.Empty;
		public string extension = string.Empty;
		public string saveFile = string.Empty;
		public string downloadFile = string.Empty;
	}
}

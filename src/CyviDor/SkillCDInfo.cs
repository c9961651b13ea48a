using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 技能冷却CD时间信息
	/// </summary>
	public class SkillCDInfo
	{
		public int skillID;
		/// <summary>
		/// 冷却时间
		/// </summary>
		public float cdTime;
		/// <summary>
		/// 当前时间
		/// </summary>
		public float currentTime;
		
		/// <summary>
		/// 是否冷却中
		/// </summary>
		public bool cd;
		
		/// <summary>
		/// 需要mp值
		/// </summary>
		public int costMP;
		
		/// <summary>
		/// 是否有足够MP
		/// </summary>
		public bool mpEnough;
		
		/// <summary>
		/// 穿梭技能ID
		/// </summary>
		public int skillInSkyID = -1;
		
		public SkillCDInfo()
		{
			
		}
		
		/// <summary>
		/// Also matches the alternate ID, but only when it is positive, so the default of -1 and 0
		/// never match.
		/// </summary>
		public bool compareSkillID(int id)
		{
			if(skillID == id)
			{
				return true;
			}
			if(skillInSkyID > 0 && skillInSkyID == id)
			{
				return true;
			}
			return false;
		}
	}
}

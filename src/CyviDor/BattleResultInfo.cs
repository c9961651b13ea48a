/*
 * Holds the outcome of one battle: win flag, stars, times, combo and HP scores, achievement flags,
 * progress, and three int-to-int maps. reset zeroes the scalar scores and flags and sets
 * achievement types 1 through 8 to 0. copyID, timeMSec, leftPkKv, cachedAchieves and any other
 * achieves keys keep their values through reset. setAchieve takes a value from cachedAchieves over
 * the value it is given, until clearCache empties that cache.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	/**
	 * 战斗结果信息
	 * */ 
	public class BattleResultInfo
	{
		public const int HP_PERCENT_BASE = 10000;//剩余血百分比基值
		
		public int copyID;//副本副本
		public bool bWin;//true 胜利
		
		public int star;//几星
		public int timeSec;//通关秒数
		public int timeMSec;//通关毫秒数
		public int battleType;//0:普通 1:无伤 2：快速(10秒)
		public int maxCombo;//最大连击数
		public int hpRemain;//剩余血 万分比
		
		public int timeScore;//通关时间评分时评分，如果失败此项无效
		public int comboScore;//通关时评分
		public int hpScore;//通关时评分
		
		public int tensecAchieve;//十秒成就 1:达成 0:失败
		public int conhitAchieve;//连击成就
		public int nothitedAchieve;//无伤成就 1:达成 0:失败
		
		//过关进度 例如1/3 为2,3
		public int progressPass;//通过的数量
		public int progressTotal;//总数量
		public int useHPBottle;//是否使用了药水 1:使用 0:未使用

		public Dictionary<int,int> achieves;//每帧发送的成就类型<类型,类型目标值>

		public Dictionary<int,int> cachedAchieves;	

		public Dictionary<int,int> leftPkKv;//战斗剩余宝箱 存放治愈药水 提供战场使用
		
		public BattleResultInfo()
		{
			achieves = new Dictionary<int, int>();
			cachedAchieves = new Dictionary<int, int>();
			leftPkKv = new Dictionary<int, int>();
		}		

		/**
		 * 重置常规领域
		 * */ 
		public void reset()
		{
			bWin = false;
			star = 0;
			timeSec = 0;
			battleType = 0;
			maxCombo = 0;
			hpRemain = 0;
			
			timeScore = 0;
			comboScore = 0;
			hpScore = 0;
			
			tensecAchieve = 0;
			conhitAchieve = 0;
			nothitedAchieve = 0;
			
			progressPass = 0;
			progressTotal = 0;
			
			useHPBottle = 0;

			// Writing through the indexer adds keys 1 to 8 if they are absent, so after reset
			// achieves always contains those eight keys.
			for (int i = 1; i < 9; i++) 
			{
				achieves[i]=0;
			}
		}
		/**
		 * 重置本帧缓存的成就
		 * */ 
		public void clearCache()
		{
			cachedAchieves.Clear();
		}
		
		/**
		 * 设置成就数值，缓存中有值时使用缓存值
		 * */ 
		public void setAchieve(int type, int value)
		{
			// value is replaced only when the cache holds this type; for example, with cache
			// {3:5}, setAchieve(3, 9) stores 5.
			getCachedAchieve(type, ref value);
			if (!achieves.ContainsKey(type))
			{
				achieves.Add(type, value);
			}
			else 
			{
				achieves[type] = value;
			}
		}
		
		/**
		 * 获取成就数值，不存在返回0
		 * */ 
		public int getAchieve(int type)
		{
			if (achieves.ContainsKey(type))
			{
				return achieves[type];
			}
			return 0;
		}

		public void setCachedAchieve(int type, int value)
		{
			if (!cachedAchieves.ContainsKey(type)) 
			{
				cachedAchieves.Add(type, value);
			}
			else 
			{
				cachedAchieves[type] = value;
			}
		}

		public bool getCachedAchieve(int type,ref int value)
		{
			if (cachedAchieves.ContainsKey(type)) 
			{
				value = cachedAchieves[type];
				return true;
			}
			else 
			{
				return false;
			}
		}
	}
}

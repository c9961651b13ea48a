using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// 血量同步数据
	/// </summary>
	public class HPSyncData
	{
		/// <summary>
		/// 攻击发起者
		/// </summary>
		public int attacker;
		/// <summary>
		/// 发起者血量
		/// </summary>
		public int attacker_hp;
		/// <summary>
		/// 每双方血量同步列表
		/// </summary>
		public List<HPSyncCellData> syncDatas;
		/// <summary>
		/// 暴击表
		/// </summary>
		public List<bool> isCritical;
		/// <summary>
		/// 总伤害血量
		/// </summary>			
		public float total_hurt_hp;
		/// <summary>
		/// 技能ID
		/// </summary>
		public int skillID;
		/// <summary>
		/// 技能帧
		/// </summary>
		public int frame;
		
		/// <summary>
		/// Both lists start empty and not null, so callers can add entries without checking.
		/// </summary>
		public HPSyncData()
		{
			syncDatas = new List<HPSyncCellData>();
			isCritical = new List<bool>();
		}
		/// <summary>
		/// 查询本方数据
		/// </summary>
		/// <returns>
		/// The cell data.
		/// </returns>
		/// <param name='uid'>
		/// Uid.
		/// </param>
		protected HPSyncCellData getCellData(int uid)
		{
			for(int i=0, len=syncDatas.Count; i<len; i++)
			{
				if(syncDatas[i].uid == uid)
				{
					return syncDatas[i];
				}
			}
			HPSyncCellData _cellData = new HPSyncCellData();
			_cellData.uid = uid;
			syncDatas.Add(_cellData);
			return _cellData;
		}
		/// <summary>
		/// 添加血量信息
		/// </summary>
		/// <param name='uid'>
		/// Uid.
		/// </param>
		/// <param name='hp'>
		/// Hp.
		/// </param>
		public void addHPInfo(int uid, int hp)
		{
			// Later calls for the same uid overwrite the HP; nothing is summed.
			HPSyncCellData _cellData = getCellData(uid);
			_cellData.setHP(hp);
		}
		/// <summary>
		/// 添加伤害血量信息
		/// </summary>
		/// <param name='uid'>
		/// Uid.
		/// </param>
		/// <param name='destUID'>
		/// Dest.
		/// </param>
		/// <param name='hurt'>
		/// Hurt.
		/// </param>
		public void addDamageInfo(int uid, int destUID, int hurt)
		{
			// Damage from repeated calls is summed, but only the latest destUID is kept.
			HPSyncCellData _cellData = getCellData(uid);
			_cellData.addDamage(hurt, destUID);
		}
		/// <summary>
		/// 添加击杀信息
		/// </summary>
		/// <param name='uid'>
		/// Uid.
		/// </param>
		/// <param name='kill'>
		/// Kill.
		/// </param>
		public void addKillInfo(int uid, int kill)
		{
			// Kills add up over calls for the same uid.
			HPSyncCellData _cellData = getCellData(uid);
			_cellData.addKill(kill);
		}
		
		/// <summary>
		/// 添加伤害信息
		/// </summary>
		/// <param name='uid'>
		/// Uid.
		/// </param>
		/// <param name='hurt'>
		/// Hurt.
		/// </param>
		public void addHurtInfo(int uid, int hurt)
		{
			// Hurt adds up over calls for the same uid.
			HPSyncCellData _cellData = getCellData(uid);
			_cellData.addHurt(hurt);
		}
		
		/// <summary>
		/// 血量信息数据
		/// </summary>
		public class HPSyncCellData
		{
			/// <summary>
			/// ID
			/// </summary>
			public int uid;
			private bool m_hasHP;
			private int m_hp;
			
			private bool m_hasDamage;
			private int m_damage;
			/// <summary>
			/// 伤害目标ID
			/// </summary>
			private int m_destUID;
			
			private bool m_hasKill;
			private int m_kill;
			
			private bool m_hasHurt;
			private int m_hurt;
			
			public HPSyncCellData()
			{
				
			}
			/// <summary>
			/// Gets a value indicating whether this instance has HP.
			/// </summary>
			/// <value>
			/// <c>true</c> if this instance has HP; otherwise, <c>false</c>.
			/// </value>
			public bool hasHP()
			{
				return m_hasHP;
			}
			/// <summary>
			/// Sets the HP.
			/// </summary>
			/// <param name='value'>
			/// Value.
			/// </param>
			public void setHP(int value)
			{
				m_hasHP = true;
				m_hp = value;
			}
			/// <summary>
			/// Gets the HP.
			/// </summary>
			/// <returns>
			/// The HP.
			/// </returns>
			public int getHP()
			{
				return m_hp;
			}
			/// <summary>
			/// Gets a value indicating whether this instance has damage.
			/// </summary>
			/// <value>
			/// <c>true</c> if this instance has damage; otherwise, <c>false</c>.
			/// </value>
			public bool hasDamage()
			{
				return m_hasDamage;
			}
			/// <summary>
			/// Adds the damage.
			/// </summary>
			/// <param name='value'>
			/// Value.
			/// </param>
			public void addDamage(int value, int dest)
			{
				// Adds to the running total; for example 30 then 20 gives 50 with the second
				// target as dest.
				m_hasDamage = true;
				m_damage += value;
				m_destUID = dest;
			}
			/// <summary>
			/// Sets the damage.
			/// </summary>
			/// <param name='value'>
			/// Value.
			/// </param>
			public void setDamage(int value, int dest)
			{
				// Replaces the total instead of adding to it, unlike addDamage.
				m_hasDamage = true;
				m_damage = value;
				m_destUID = dest;
			}
			/// <summary>
			/// Gets the damage.
			/// </summary>
			/// <returns>
			/// The damage.
			/// </returns>
			public int getDamage()
			{
				return m_damage;
			}
			/// <summary>
			/// Gets the damage object ID.
			/// </summary>
			/// <returns>
			/// The damage object ID.
			/// </returns>
			public int getFirstDamageDest()
			{
				return m_destUID;
			}
			/// <summary>
			/// Gets a value indicating whether this instance has kill.
			/// </summary>
			/// <value>
			/// <c>true</c> if this instance has kill; otherwise, <c>false</c>.
			/// </value>
			public bool hasKill()
			{
				return m_hasKill;
			}
			/// <summary>
			/// Adds the kill.
			/// </summary>
			/// <param name='value'>
			/// Value.
			/// </param>
			public void addKill(int value)
			{
				m_hasKill = true;
				m_kill += value;
			}
			/// <summary>
			/// Gets the kill.
			/// </summary>
			/// <returns>
			/// The kill.
			/// </returns>
			public int getKill()
			{
				return m_kill;
			}
			/// <summary>
			/// Gets a value indicating whether this instance has hurt.
			/// </summary>
			/// <value>
			/// <c>true</c> if this instance has hurt; otherwise, <c>false</c>.
			/// </value>
			public bool hasHurt()
			{
				return m_hasHurt;
			}
			/// <summary>
			/// Adds the hurt.
			/// </summary>
			/// <param name='value'>
			/// Value.
			/// </param>
			public void addHurt(int value)
			{
				m_hasHurt = true;
				m_hurt += value;
			}
			/// <summary>
			/// Gets the hurt.
			/// </summary>
			/// <returns>
			/// The hurt.
			/// </returns>
			public int getHurt()
			{
				return m_hurt;
			}
		}
	}
}

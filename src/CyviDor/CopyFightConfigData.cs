/*
 * Adds fight settings to a copy's base configuration: the auto-fight mode, effects to preload,
 * revive rules and three ability flags. initData calls the base parsing first and then reads each
 * value with ConfigDataUtility. The getters return the stored values directly.
 */
using System;

namespace CyviDor
{
	public class CopyFightConfigData : BaseCopyConfigData
	{
		public const int AUTOFIGHT_NONE = 0;		// none 不支持自动战斗
		public const int AUTOFIGHT_AVAILABLE = 1;	// available 支持（用户不可以选择是否开启自动战斗）
		public const int AUTOFIGHT_SELECT = 2;		// select 支持（用户可选择是否开启自动战斗）
        
		private int m_autoFight;

		/// <summary>
		/// Stays null when pre_effect is missing or empty, so callers of getPreloadEffects must
		/// handle null as well as an array.
		/// </summary>
		private string[] m_preloadEffects;

		private bool m_canRevive;
		/// <summary>
		/// Parsed from revive_consume by splitting on '|'; the object is always created, even when
		/// the attribute is empty.
		/// </summary>
		private KeyValuePair m_reviveConsume;	//复活消耗
		private int m_freeRevive;
		private int m_totalRevive;

		/// <summary>
		/// initData overwrites these true initializers, so after parsing, each flag is true only
		/// when its attribute reads exactly 1.
		/// </summary>
		private bool m_canDodge = true;  //允许闪避
		private bool m_canMagicSkill = true; //允许法宝技能
        private bool m_canLingShou = true; //允许灵兽技能

		public CopyFightConfigData(System.Security.SecurityElement xmlObj) : base(xmlObj)
		{
		}

		public override void initData(System.Security.SecurityElement xmlObj)
		{
			base.initData(xmlObj);
			// The raw value is kept as it is; it should be one of the AUTOFIGHT_* codes, but it is
			// not checked.
			m_autoFight = ConfigDataUtility.getIntXmlAttribute(xmlObj, "autoFight");

			
			string preEffect = ConfigDataUtility.getXmlAttribute(xmlObj, "pre_effect");
			if (!string.IsNullOrEmpty(preEffect))
			{
				m_preloadEffects = preEffect.Split(',');
			}

			m_canRevive = ConfigDataUtility.getIntXmlAttribute(xmlObj, "revive") == 1;
			
			string consume = ConfigDataUtility.getXmlAttribute(xmlObj, "revive_consume");
			m_reviveConsume = new KeyValuePair();
			ConfigDataUtility.parseKeyValuePair(consume, ref m_reviveConsume, '|');
			
			m_freeRevive = ConfigDataUtility.getIntXmlAttribute(xmlObj, "free_revive");
			m_totalRevive = ConfigDataUtility.getIntXmlAttribute(xmlObj, "total_revive");

			m_canDodge = ConfigDataUtility.getIntXmlAttribute(xmlObj, "can_dodge") == 1;
			m_canMagicSkill = ConfigDataUtility.getIntXmlAttribute(xmlObj, "can_magiccall") == 1;
            m_canLingShou = ConfigDataUtility.getIntXmlAttribute(xmlObj, "can_lingshou") == 1;
		}

		public int getAutoFightType()
		{
			return m_autoFight;
		}

		public string[] getPreloadEffects()
		{
			return m_preloadEffects;
		}

		public bool getCanRevive()
		{
			return m_canRevive;
		}

		public bool getCanDodge()
		{
			return m_canDodge;
		}

		public bool getCanMagicSkill()
		{
			return m_canMagicSkill;
		}

        public bool getCanLingShou()
        {
            return m_canLingShou;
        }
        
		public KeyValuePair getReviveConsume()
		{
			return m_reviveConsume;
		}
		
		public int getFreeRevive()
		{
			return m_freeRevive;
		}

		public int getTotalRevive()
		{
			return m_totalRevive;
		}
	}
}

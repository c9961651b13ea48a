/*
 * Describes one lemma, a copy modifier, with its type, value, name, language ID, the IDs it works
 * against, its activation condition and its icon. initData converts the configured integer into a
 * fraction, storing both the display integer and the float. The two static maps are shared by all
 * instances; clear() empties them both.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
	public class CopyLemmaConfigData : BaseXmlConfigData
	{

		// 1 - hp lose, 2 - hurt + n, 3 - bati lose, 4 - wudi_monster, 5 - wudi_boss, 6 - jili + n(no impact), 7 - cuyong + n, 8 - fury multi, 9 - mp_cost
		public const int TYPE_HP = 1;
		public const int TYPE_HURT = 2;
		public const int TYPE_BATI = 3;
		public const int TYPE_WUDI_MONSTER = 4;
		public const int TYPE_WUDI_BOSS = 5;
		public const int TYPE_JILI = 6;
		public const int TYPE_CUYONG = 7;
		public const int TYPE_FURY = 8;
		public const int TYPE_MP_COST = 9;
		
		public const int ACTIVE_COND_ALWAYS = 0;
		public const int ACTIVE_COND_HAS_MONSTER = 1;
		public const int ACTIVE_COND_HAS_BOSS = 2;
		public const int ACTIVE_COND_HAS_BOSS_AND_MONSTER = 3;
		
		private int m_type;
		private float m_value;
		private int m_visualValue;	// for server simplicity
		private string m_name;	// store alpha code
		private int m_languageID;
		
		private List<int> m_againstIDs;	// all against ids
		private int m_activeCondition;	// while dothis will active this lemma, 1 - once more monster show, 2 - boss show up, 3 - both can active 
		private string m_icon = string.Empty;

		public CopyLemmaConfigData(System.Security.SecurityElement xmlObj) : base(xmlObj)
		{
			
		}
		
		public static Dictionary<int, string> lemmaDescMap = new Dictionary<int, string>();
		public static Dictionary<int, string> lemmaTypeDescMap = new Dictionary<int, string>();
		
		/// <summary>
		/// Empties both shared maps at once; every instance sees the change because the maps are
		/// static.
		/// </summary>
		public static void clear()
		{
			lemmaDescMap.Clear();
			lemmaTypeDescMap.Clear();
		}
		
		public override void initData(System.Security.SecurityElement xmlObj)
		{
			m_type = IntUtils.parse(xmlObj.Attribute("type"));
			m_visualValue = ConfigDataUtility.getIntXmlAttribute(xmlObj, "value");
			
			// Fury values are divided by 100 with integer division, which truncates: 1500 becomes
			// 15 and 150 becomes 1.
			if (m_type == TYPE_FURY)
			{
				m_visualValue /= 100;	// need to be calculated
			} 
			
			// The display integer is scaled to a fraction: 20 gives 0.2, and a fury value of 1500
			// ends up as 0.15.
			m_value = m_visualValue * 0.01f;
			m_name = ConfigDataUtility.getXmlAttribute(xmlObj, "name");
			m_languageID = ConfigDataUtility.getIntXmlAttribute(xmlObj, "language");
			
			m_againstIDs = new List<int>();
			// The list is created just before parsing, so getAgainstIDs returns a list even when
			// against_ids is empty.
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("against_ids"), ref m_againstIDs);
			
			m_activeCondition = ConfigDataUtility.getIntXmlAttribute(xmlObj, "active_cond");
			m_icon = ConfigDataUtility.getXmlAttribute(xmlObj, "icon");
		}
		
		public List<int> getAgainstIDs()
		{
			return m_againstIDs;
		}
		
		public int getType()
		{
			return m_type;
		}
		
		public float getValue()
		{
			return m_value;
		}
		
		public string getName()
		{
			return m_name;
		}
		
		public int getActiveCondition()
		{
			return m_activeCondition;
		}
		
		public string getIcon()
		{
			return m_icon;
		}

		public int getLanguagenID()
		{
			return m_languageID;
		}
        
		public int getVisualValue()
		{
			return m_visualValue;
		}
	}
}

/*
 * Reads the id, skill_id, level and attrs attributes of one XML row and exposes them through
 * getters; attrs is kept as a single KeyValueVO.
 */
using System;
using UnityEngine;
using System.Security;

namespace CyviDor
{
	public class ShouSkillLevelConfigData : BaseXmlConfigData
	{
		private int m_skillID;
		private int m_level;
		

		private KeyValueVO m_AddOn;

		public ShouSkillLevelConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
			
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_skillID = int.Parse(xmlObj.Attribute("skill_id"));
			m_level = int.Parse(xmlObj.Attribute("level"));
			
			m_AddOn = new KeyValueVO(0, 0);
			m_AddOn.setKeyValue(xmlObj.Attribute("attrs"), '|');
		
			
		}
		
		public int getSkillID()
		{
			return m_skillID;
		}
		
		public int getLevel()
		{
			return m_level;
		}
		
		/// <summary>
		/// Always returns 0; this row type reads no add_factor attribute.
		/// </summary>
		public int getAddonPercent()
		{
			return 0;
		}
		/// <summary>
		/// Returns only the value of the attrs pair.
		/// </summary>
		public int getAddonValue()
		{
			return m_AddOn.m_value;
		}
	}
}

/*
 * Parses id, skill_id, level and add_factor from one XML row with int.Parse and returns them
 * unchanged through getters; a missing or non-integer attribute makes initData throw.
 */
using System;
using UnityEngine;
using System.Security;

namespace CyviDor
{
	public class ShouSkillRankConfigData : BaseXmlConfigData
	{
		private int m_skillID;
		private int m_level;
		private int m_addOnPercent;
		
		public ShouSkillRankConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_skillID = int.Parse(xmlObj.Attribute("skill_id"));
			m_level = int.Parse(xmlObj.Attribute("level"));
			m_addOnPercent = int.Parse(xmlObj.Attribute("add_factor"));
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
		/// Holds add_factor as parsed, with no scaling applied.
		/// </summary>
		public int getAddonPercent()
		{
			return m_addOnPercent;
		}
	}
}

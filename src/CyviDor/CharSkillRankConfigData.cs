/*
 * Reads one skill-rank row from an XML element into typed fields and exposes them through getters.
 * initData parses the numeric attributes with int.Parse and lets only aoyi_sec fall back to 0 when
 * it is empty. It stores consume as one KeyValueVO and folds the multi-valued attr attribute into
 * a key-to-value dictionary.
 */
using System;
using UnityEngine;
using System.Security;
using System.Collections.Generic;

namespace CyviDor {
	public class CharSkillRankConfigData:BaseXmlConfigData {
		private int m_skillid;
		private int m_rankLevel;
		private int m_innerRankLevel;
		private int m_maxInnerStar;
		private int m_iconScale;
		private int m_rank;

		private int m_lastSecs;

		private int m_addOnPercent;
		
		public static int INNER_MAX_STAR = 4;
		
		
		private KeyValueVO 	m_consume;
		private int m_needRoleRank;

		private Dictionary<int, int> m_AttDic;
		
		public CharSkillRankConfigData(SecurityElement xmlObj):base(xmlObj) {
			
		}
		
		public override void initData(SecurityElement xmlObj) {
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_skillid = int.Parse(xmlObj.Attribute("skill_id"));
			
			m_rankLevel = int.Parse(xmlObj.Attribute("rank_level"));
			m_innerRankLevel = int.Parse(xmlObj.Attribute("inner_rank_level"));
			m_iconScale = int.Parse(xmlObj.Attribute("icon_scale"));
			m_maxInnerStar = int.Parse(xmlObj.Attribute("max_inner_star"));
			m_rank = int.Parse(xmlObj.Attribute("rank"));
			// Only an empty aoyi_sec gives 0; Equals is called on the attribute value, so the
			// attribute itself must still be present.
			if(!xmlObj.Attribute("aoyi_sec").Equals(string.Empty))
			{
				m_lastSecs = int.Parse(xmlObj.Attribute("aoyi_sec"));
			}
			else
			{
				m_lastSecs = 0;
			}
			
			m_addOnPercent = int.Parse(xmlObj.Attribute("add_factor"));
			
			m_needRoleRank = int.Parse(xmlObj.Attribute("need_role_rank"));
			m_consume = new KeyValueVO(0, 0);
			m_consume.setKeyValue(xmlObj.Attribute("consume"), '|');
		
			m_AttDic = new Dictionary<int, int>();
			List<string> lst = new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("attr"), ref lst); 
			foreach(string entry in lst)
			{
				KeyValueVO vo = new KeyValueVO(0, 0);
				vo.setKeyValue(entry, '|');
			
				// Indexer assignment lets a repeated key overwrite the earlier one: two entries
				// with key 5 and values 10 then 20 leave 5 mapped to 20.
				m_AttDic[vo.m_key] = vo.m_value;
			}
			
		}
		
		/// <summary>
		/// Returns the stored dictionary itself, so changes a caller makes to it show up in later
		/// calls.
		/// </summary>
		public Dictionary<int, int> getAddAttrDic()
		{
			return m_AttDic;
		}
		public KeyValueVO getConsume() {
			return m_consume;
		}
		public int getSkillID() {
			return m_skillid;
		}
		
		public int getRankLevel()
		{
			return m_rankLevel;
		}
		
		public int getInnerLevel()
		{
			return m_innerRankLevel;
		}
		
		public int getMaxInnerStar()
		{
			return m_maxInnerStar;
		}
		public int geticonScale() {
			return m_iconScale;
		}
		public int getRank() {
			return m_rank;
		}
		public int getLastSecs()
		{
			return m_lastSecs;
		}
		
		public int getAddonPercent() {
			return m_addOnPercent;
		}	
		public int getNeedRoleRank() {
			return m_needRoleRank;
		}
	}
}

/*
 * Reads one skill-level row from an XML element into typed fields and hands them out through
 * getters. initData parses each numeric attribute with int.Parse, fills one KeyValueVO for consume
 * and one for attrs, and turns the multi-valued vattrs attribute into a list of pairs; every
 * getter just returns what initData stored.
 */
using System;
using UnityEngine;
using System.Security;
using System.Collections.Generic;

namespace CyviDor {
	  public class CharSkillLevelConfigData:BaseXmlConfigData {
		private int m_skillID;
		private int m_level;
		private int m_needRoleLv;

		private int m_addOnPercent;

		private KeyValueVO m_consume;
		private KeyValueVO m_AddOn;

		private int m_buffLv;

		private int m_realSkillID;
		
		private int m_Cd;
		private List<KeyValueVO> m_attrList;

		public CharSkillLevelConfigData(SecurityElement xmlObj):base(xmlObj) {
			
		}
		
		/// <summary>
		/// Each int.Parse throws if its attribute is absent or not an integer, so every attribute
		/// read here must be present in the row.
		/// </summary>
		public override void initData(SecurityElement xmlObj) {
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_skillID = int.Parse(xmlObj.Attribute("skill_id"));
			m_level = int.Parse(xmlObj.Attribute("level"));
			m_needRoleLv = int.Parse(xmlObj.Attribute("need_role_lv"));
			
			m_buffLv = int.Parse(xmlObj.Attribute("buff_level"));
			
			m_realSkillID = int.Parse(xmlObj.Attribute("realskillid"));
			
			m_Cd = int.Parse(xmlObj.Attribute("cd"));
			
			m_consume = new KeyValueVO(0, 0);
			m_consume.setKeyValue(xmlObj.Attribute("consume"), '|');

			m_AddOn = new KeyValueVO(0, 0);
			m_AddOn.setKeyValue(xmlObj.Attribute("attrs"), '|');
			m_addOnPercent = int.Parse(xmlObj.Attribute("add_factor"));
			
			m_attrList = new List<KeyValueVO>();
			
			List<string>  lst = new List<string>();
			
			ConfigDataUtility.parseMultiValue( xmlObj.Attribute("vattrs"), ref lst);
			
			// One KeyValueVO per vattrs entry, kept in entry order; unlike the rank row's
			// dictionary, repeated keys stay as separate items.
			foreach(string pair in lst)
			{
				KeyValueVO vo = new KeyValueVO(0,0);
				vo.setKeyValue(pair, '|');
				
				m_attrList.Add(vo);
			}
		}
		
		public List<KeyValueVO> getAttrList()
		{
			return m_attrList;
		}
		
		public int getBuffLevel() {
			return m_buffLv;
		}
		
		public int getRealSkillID()
		{
			return m_realSkillID;
		}
		
		
		public int getCD()
		{
			return m_Cd;
		}
		
		public int getSkillID() {
			return m_skillID;
		}

		
		public int getLevel() {
			return m_level;
		}

		public int getNeedRoleLv() {
			return m_needRoleLv;
		}

		public KeyValueVO getConsmue() {
			return m_consume;
		}
		
		/// <summary>
		/// Only the value half of the attrs pair is returned; its key is dropped.
		/// </summary>
		public int getAddonValue()
		{
			return m_AddOn.m_value;
		}
		
		public int getAddonPercent() {
			return m_addOnPercent;
		}
	  }
}

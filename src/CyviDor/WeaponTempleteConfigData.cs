/*
 * Holds one weapon template: level, default attribute count, stone slot count, linked enhance and
 * refine template ids, a buff id list and a list of stone types. initData sets m_id itself without
 * calling base.initData. The stone types are read per slot index by getStoneType and checked for
 * membership by isStoneType.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class WeaponTempleteConfigData : BaseXmlConfigData
	{
		public WeaponTempleteConfigData(SecurityElement xmlObj)
		: base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.level = int.Parse(xmlObj.Attribute("level"));
			this.attr_count = int.Parse(xmlObj.Attribute("default_count"));
			this.stone_count = int.Parse(xmlObj.Attribute("stone_count"));

			this.enhance_tmp = int.Parse(xmlObj.Attribute("enhance_templete_id"));
			this.refine_tmp = int.Parse(xmlObj.Attribute("refine_templete_id"));

			List<string> data = new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("buf"), ref data);

			m_buffList = new List<int>();
			// Each buf entry is parsed with setThreeKeyValue and only its m_key is kept, in the
			// order read, so getFirstBuff returns the key of the first entry.
			foreach(string key in data)
			{
				KeyValueVO kv = new KeyValueVO(0,0);
				kv.setThreeKeyValue(key,'|');

				m_buffList.Add(kv.m_key);
			}
			m_stoneTypeList = new List<int>();
			ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "stone_type"),ref m_stoneTypeList);
		}

		public List<int> getStoneTypeList()
		{
			return m_stoneTypeList;
		}

		public bool isStoneType(int type)
		{
			if(m_stoneTypeList.Contains(type) )
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Slot is a zero-based index into the stone_type list; a slot outside the list, such as 2
		/// for a two-entry list, returns 0.
		/// </summary>
		public int getStoneType( int slot)
		{
			if(slot >= 0 && slot < m_stoneTypeList.Count)
			{
				return m_stoneTypeList[slot];
			}
			return 0;
		}
		/// <summary>
		/// Returns 0 when buf had no entries.
		/// </summary>
		public int getFirstBuff()
		{
			if(m_buffList.Count >0 )
			{
				return m_buffList[0];
			}
			return 0;
		}
		
		public int getLevel()
		{
			return this.level;
		} 
		
		public int getAttrCount()
		{
			return this.attr_count;
		}
		
		public int getStoneConut()
		{
			return this.stone_count;
		}

		public int getEnhanceTemplete()
		{
			return this.enhance_tmp;
		}
		
		public int getRefineTemplete()
		{
			return this.refine_tmp;
		}
        int level;
        int attr_count;
        int stone_count;
        int enhance_tmp;
        int refine_tmp;
        List<int> m_buffList;
		List<int> m_stoneTypeList;
	}
}

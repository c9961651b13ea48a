/*
 * Holds one refine entry for a weapon template and level: the enhance level it needs, a table of
 * attribute ranges and a table of drop-back entries. Both tables are keyed by the m_key of each
 * setThreeKeyValue result. The getters look up these tables by attribute id and fall back to 0 or
 * null for unknown ids.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class WeaponRefineConfigData : BaseXmlConfigData
	{
		public WeaponRefineConfigData(SecurityElement xmlObj)
		: base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.m_templete = int.Parse(xmlObj.Attribute("templete_id"));
			this.m_level = int.Parse(xmlObj.Attribute("level"));
			this.m_needEnhance = int.Parse(xmlObj.Attribute("need_enhance"));

			List<string> rangeList = new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("attr_range"), ref rangeList);
			m_attriList = new Dictionary<int, KeyValueVO>();
			// A repeated attribute key overwrites the earlier entry rather than throwing; the same
			// holds for drop_back below.
			foreach(string key in rangeList)
			{
				KeyValueVO kv = new KeyValueVO(0,0);
				kv.setThreeKeyValue(key,'|');

				m_attriList[kv.m_key] = kv;
			}

			rangeList = new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("drop_back"), ref rangeList);
			m_dropList = new Dictionary<int, KeyValueVO>();
			foreach(string key in rangeList)
			{
				KeyValueVO kv = new KeyValueVO(0,0);
				kv.setThreeKeyValue(key,'|');
				
				m_dropList[kv.m_key] = kv;
			}
		}
		
		public int getTemplete()
		{
			return m_templete;
		}

		public int getLevel()
		{
			return this.m_level;
		}

		public int getNeedEnhanceLv()
		{
			return m_needEnhance;
		}

		public KeyValueVO getDropBy(int attr)
		{
			if(m_dropList.ContainsKey(attr))
			{
				return m_dropList[attr];
			}
			return null;
		}

		/// <summary>
		/// Max comes from m_value2 and min from m_value. An entry with key 3, value 10 and value2
		/// 50 gives getAttrMinValue(3) 10 and getAttrMaxValue(3) 50; an unknown id gives 0 for
		/// both.
		/// </summary>
		public int getAttrMaxValue(int attr)
		{
			if(m_attriList.ContainsKey(attr))
			{
				return m_attriList[attr].m_value2;
			}

			return 0;
		}

		public int getAttrMinValue(int attr)
		{
			if(m_attriList.ContainsKey(attr))
			{
				return m_attriList[attr].m_value;
			}
			
			return 0;
		}
		
		int m_templete;
		int m_level;
		int m_needEnhance;
		Dictionary<int,KeyValueVO> m_attriList;
		Dictionary<int,KeyValueVO> m_dropList;
	} 
}

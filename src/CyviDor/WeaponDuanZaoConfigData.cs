/*
 * Holds one configuration row for a weapon template and level: attribute add-on, buff level, a
 * drop id, two consume pairs and a table of attribute ranges keyed by attribute id. initData
 * assigns m_id itself without calling base.initData. Every attribute is read with
 * xmlObj.Attribute, so the int.Parse fields must be present and numeric.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class WeaponDuanZaoConfigData : BaseXmlConfigData
	{
		public WeaponDuanZaoConfigData(SecurityElement xmlObj)
		: base (xmlObj)
		{
		}

		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			m_templete = int.Parse(xmlObj.Attribute("templete_id"));
			m_level = int.Parse(xmlObj.Attribute("level"));
			m_addPercnet = int.Parse(xmlObj.Attribute("attr_addon"));
			this.bufflevel = int.Parse(xmlObj.Attribute("buff_level"));

			// Only the key half of be_eat_drop is kept; the rest of the parsed pair is discarded.
			KeyValueVO data = new KeyValueVO(0,0);
			data.setKeyValue(xmlObj.Attribute("be_eat_drop"),'|');
			m_eatDrop = data.m_key;

			m_consume = new KeyValueVO(0,0);
			m_consume.setKeyValue(xmlObj.Attribute("consume"),'|');

			m_fail_save_consume = new KeyValueVO(0,0);
			m_fail_save_consume.setKeyValue(xmlObj.Attribute("use_item_count"),'|');

			List<string> rangeList = new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("refine_range"), ref rangeList);
			m_attriList = new Dictionary<int, KeyValueVO>();
			// Each entry goes through setThreeKeyValue and is stored under its m_key. A repeated
			// key overwrites the earlier entry, so the last one wins.
			foreach(string key in rangeList)
			{
				KeyValueVO kv = new KeyValueVO(0,0);
				kv.setThreeKeyValue(key,'|');

				m_attriList[kv.m_key] = kv;
			}
		}

		public int getEatDrop()
		{
			return m_eatDrop;
		}

		public int getTemplete()
		{
			return this.m_templete;
		}
		public int getLevel()
		{
			return this.m_level;
		}
		public int getAddPercent()
		{
			return this.m_addPercnet;
		}
		public int getBuffLevel()
		{
			return this.bufflevel;
		}

		/// <summary>
		/// Returns null, not an empty range, when the attribute id had no refine_range entry.
		/// </summary>
		public KeyValueVO getAttrRange(int attr)
		{
			if (m_attriList.ContainsKey(attr))
			{
				return m_attriList[attr];
			}
			
			return null;
		}
		
		public KeyValueVO getSaveConsmue()
		{
			return this.m_fail_save_consume;
		}
		
		public KeyValueVO getConsmue()
		{
			return this.m_consume;
		}
		
		int m_templete;
		int m_level;
		KeyValueVO m_consume;
		int m_addPercnet;
		KeyValueVO m_fail_save_consume;
		Dictionary<int,KeyValueVO> m_attriList;
		int bufflevel;
		int m_eatDrop;
	}
}

/*
 * Holds one weapon gamble option from an XML element: a direct-use flag, normal and direct consume
 * pairs, and the count of integer values parsed from drop_1. initData sets m_id itself without
 * calling base.initData.
 */
using System;
using System.Security;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class WeaponGambelConfigData : BaseXmlConfigData
	{
		public const int ID_1 = 1;
		public const int ID_2 = 2;
		public const int ID_3 = 3;
		public const int ID_4 = 4;
		public const int ID_5 = 5;
		public WeaponGambelConfigData(SecurityElement xmlObj)
		: base(xmlObj)
		{
		}

		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.pro = int.Parse(xmlObj.Attribute("pro")); 
			// Any positive can_direct enables the direct option; 0 or negative disables it.
			int temp = int.Parse(xmlObj.Attribute("can_direct")); 
			if(temp>0)
			{
				can_direct = true;
			}
			else
			{
				can_direct = false;
			}

			string refindata = xmlObj.Attribute("consume");
			consume = new KeyValueVO(0,0);
			this.consume.setKeyValue(refindata, '|');

			refindata = xmlObj.Attribute("consume_direct");
			this.consume_direct = new KeyValueVO(0,0);
			this.consume_direct.setKeyValue(refindata, '|');                    

			List<int> drop11 = new List<int>();
			refindata = xmlObj.Attribute("drop_1");
			// Only the number of parsed drop ids is kept: if drop_1 parses into three values, the
			// total drop count is 3.
			ConfigDataUtility.parseMultiValueInt(refindata, ref drop11);
            this.totleDropCount = drop11.Count;
		} 

		public KeyValueVO getDirectConsume()
		{
			return this.consume_direct;
		}

		public KeyValueVO getConsume()
		{
			return this.consume;
		}

		public int getTotleDropCount()
		{
			return this.totleDropCount;
		}

		public bool canDirect()
		{
			return can_direct;
		}

		int pro;
		bool can_direct;
		public KeyValueVO consume_direct;
		KeyValueVO consume;
		int  totleDropCount;
	}
}

/*
 * Reads seven numbered PK attribute values from one XML row into a dictionary and answers lookups
 * by attribute type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security;

namespace CyviDor
{
	public class PkPowerConfigData : BaseXmlConfigData
	{
		public PkPowerConfigData(SecurityElement xmlObj ):base(xmlObj)
		{
		}
        private Dictionary<int, int> m_powerDic;
        private string m_desc;

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_powerDic = new Dictionary<int, int>();
            // i runs from 1 through 7, so the keys are pkattr_1 to pkattr_7, and getValue returns
            // 0 for any other type.
            for (int i = 1; i < 8; i++)
            {
                string apName = StringUtils.combine("pkattr_", i);
                int apValue = ConfigDataUtility.getIntXmlAttribute(xmlObj, apName);
                m_powerDic[i] = apValue;
            }
        }
        public int getValue(int attrType)
        {
            if (m_powerDic.ContainsKey(attrType))
            {
                return m_powerDic[attrType];
            }
            return 0;
        }
	}
}

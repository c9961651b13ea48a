/*
 * For one id, reads five consume columns, parses each on '|' into a KeyValueVO, and files them in
 * a dictionary under their kValueType. getConsumeBy looks a type up there and returns null for any
 * type not among those five. It needs initData first, which creates the dictionary.
 */
using System.Collections.Generic;
using System.Security;
using com.bridano.v2.enm;

namespace CyviDor
{
    public class BuyAttriConfigData : BaseXmlConfigData
    {

        public BuyAttriConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public Dictionary<int, KeyValueVO> m_attriConsumeDic;

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_attriConsumeDic = new Dictionary<int, KeyValueVO>();
            // A fresh KeyValueVO for each column keeps the five dictionary entries as separate
            // objects.
            KeyValueVO kv = new KeyValueVO(0, 0);
            string strCon = xmlObj.Attribute("attr_13");
            kv.setKeyValue(strCon, '|');
            // Column "attr_13" is stored under enmValueType_Aoyi; the column names and enum values must
            // stay paired like this.
            m_attriConsumeDic[(int)kValueType.enmValueType_Aoyi] = kv;

            kv = new KeyValueVO(0, 0);
            strCon = xmlObj.Attribute("attr_9");
            kv.setKeyValue(strCon, '|');
            m_attriConsumeDic[(int)kValueType.enmValueType_Coin] = kv;

            kv = new KeyValueVO(0, 0);
            strCon = xmlObj.Attribute("attr_11");
            kv.setKeyValue(strCon, '|');
            m_attriConsumeDic[(int)kValueType.enmValueType_Energy] = kv;


            kv = new KeyValueVO(0, 0);
            strCon = xmlObj.Attribute("attr_100");
            kv.setKeyValue(strCon, '|');
            m_attriConsumeDic[(int)kValueType.enmValueType_MagicPoint] = kv;

            kv = new KeyValueVO(0, 0);
            strCon = xmlObj.Attribute("attr_wanou");
            kv.setKeyValue(strCon, '|');
            m_attriConsumeDic[(int)kValueType.enmValueType_Wine] = kv;
        }

        public KeyValueVO getConsumeBy(kValueType type)
        {
            // Checked first because the dictionary indexer throws KeyNotFoundException for a
            // missing key.
            if (!m_attriConsumeDic.ContainsKey((int)type))
            {
                return null;
            }
            return m_attriConsumeDic[(int)type];
        }
    }
}

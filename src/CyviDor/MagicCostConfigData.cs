/*
 * Reads one magic cost entry from an XML element: id, type and coin addon as integers, and the
 * consume and time_range attributes as key/value pairs split on '|'. The getters return the stored
 * values, and the KeyValueVO getters return the stored objects themselves.
 */
using System.Security;
using UnityEngine;
using LitJson;
using CyviDor;

namespace CyviDor
{
    public class MagicCostConfigData : BaseXmlConfigData
    {
        int m_mgType;   //魔法类型
        int m_coinAddon;    //魔法加成
        KeyValueVO m_consume;  //消耗
        KeyValueVO m_range;  //范围

        public MagicCostConfigData(SecurityElement xmlObj) : base(xmlObj)
        { }

        public override void initData(SecurityElement xmlObj)
        {
            m_id          = int.Parse(xmlObj.Attribute("id")); 
            m_mgType      = int.Parse(xmlObj.Attribute("type"));
            m_coinAddon   = int.Parse(xmlObj.Attribute("coin_addon"));

            // Both pairs start at 0,0, and setKeyValue is then given the '|'-separated attribute
            // text.
            m_consume = new KeyValueVO(0,0);
            m_consume.setKeyValue(xmlObj.Attribute("consume"), '|');

            m_range = new KeyValueVO(0, 0);
            m_range.setKeyValue(xmlObj.Attribute("time_range"), '|');
        }

        public int getMgType()
        {
            return m_mgType;
        }

        public int getCoinAddon()
        {
            return m_coinAddon;
        }

        public KeyValueVO getRange()
        {
            return m_range;
        }

        public KeyValueVO getConsume()
        {
            return m_consume;
        }
    }
}

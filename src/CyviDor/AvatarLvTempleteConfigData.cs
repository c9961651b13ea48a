/*
 * Reads one XML element into a level row: an id, a level, a template id, one consume pair and a
 * list of attribute pairs, all exposed unchanged through getters.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using System.Security;

    public class AvatarLvTempleteConfigData : BaseXmlConfigData
    {
        private int templete;
        private int level;
        private KeyValueVO m_consume;
        private List<KeyValueVO> m_attriList;

        public AvatarLvTempleteConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            // id, level and templete_id are required: SecurityElement.Attribute returns null for a
            // missing attribute and int.Parse then throws.
            this.m_id = int.Parse(xmlObj.Attribute("id"));
            this.level = int.Parse(xmlObj.Attribute("level"));
            this.templete = int.Parse(xmlObj.Attribute("templete_id"));
            this.m_consume = new KeyValueVO(0, 0);
            // consume holds exactly one pair, read by setKeyValue with '|' as separator, whereas
            // attr may hold several entries.
            this.m_consume.setKeyValue(xmlObj.Attribute("consume"), '|');
            this.m_attriList = new List<KeyValueVO>();
            string key = "attr";
            List<string> srcData = new List<string>();
            // Each entry from parseMultiValue becomes its own KeyValueVO, kept in the order the
            // entries come back.
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute(key), ref srcData);
            foreach (string entry in srcData)
            {
                KeyValueVO item = new KeyValueVO(0, 0);
                item.setKeyValue(entry, '|');
                this.m_attriList.Add(item);
            }
        }

        public List<KeyValueVO> getAttrList()
        {
            return this.m_attriList;
        }

        public KeyValueVO getConsume()
        {
            return this.m_consume;
        }

        public int getLevel()
        {
            return this.level;
        }

        public int getTemplete()
        {
            return this.templete;
        }
    }
}

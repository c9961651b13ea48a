/*
 * Reads one elite floor row from an XML element: an id, a name, a client entry copy id, extra
 * awards keyed by count, and a list of copy ids. initData fills the fields. The getters return
 * them, and the two list getters hand out the stored lists themselves, not copies.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class EliteFloorConfigData : BaseXmlConfigData
    {
        public EliteFloorConfigData(SecurityElement xmlObj) : base(xmlObj) { }

        private int m_clientEnterCopyID;
        private List<KeyValueVO> m_extraAwardList;
        private List<int> m_copyList;
        private string m_name;

        /// <summary>
        /// Every int.Parse attribute here must be present and numeric, or loading throws.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            // m_id is not declared in this class, so it is inherited from BaseXmlConfigData.
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_clientEnterCopyID = int.Parse(xmlObj.Attribute("client_enter_copy"));
            m_name = xmlObj.Attribute("name");

            // extra_award
            m_extraAwardList = new List<KeyValueVO>();
            List<string> srcData = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("extra_award"), ref srcData);
            foreach (string entry in srcData)
            {
                // Each "key|value" entry becomes one pair.
                KeyValueVO vo = new KeyValueVO(0, 0);
                vo.setKeyValue(entry, '|');
                m_extraAwardList.Add(vo);
            }

            // A fresh list is created on each call, so entries from an earlier load are not kept.
            m_copyList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("copys"), ref m_copyList);
        }

        public int getID()
        {
            return m_id;
        }

        public string getName()
        {
            return m_name;
        }

        public int getClientEnterCopyID()
        {
            return m_clientEnterCopyID;
        }

        /// <summary>
        /// Returns the award for an exact count match; the first match wins and no match yields 0.
        /// </summary>
        public int getExtraAwardDropBy(int count)
        {
            foreach (KeyValueVO vo in m_extraAwardList)
            {
                // For example, with entries "3|100" and "5|200", a count of 5 returns 200 and a
                // count of 4 returns 0.
                if (vo.m_key == count)
                {
                    return vo.m_value;
                }
            }
            return 0;
        }

        public List<KeyValueVO> getExtraDropList()
        {
            // Callers that change this list also change what getExtraAwardDropBy finds.
            return m_extraAwardList;
        }

        public List<int> getCopyList()
        {
            return m_copyList;
        }
    }
}

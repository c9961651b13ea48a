/*
 * Holds one pet-assist row read from XML: a quality value, a role-level range and a pair of assist
 * values. initData runs the base parsing first and then fills these fields. containsRoleLv tests a
 * level against the range, and the assist getters read fixed list positions, returning 0 when a
 * position is absent.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{

    public class PetAssistConfigData : BaseXmlConfigData
    {

        private int m_quality;
        /// <summary>
        /// Role-level bounds parsed from role_lv. Index 0 is the inclusive minimum and index 1 the
        /// inclusive maximum; -1 or a missing second value means there is no upper limit.
        /// </summary>
        private List<int> m_roleLv;
        private List<int> m_assist;

        public PetAssistConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
            m_roleLv = new List<int>();
            m_assist = new List<int>();
        }

        public override void initData(SecurityElement xmlObj)
        {
            base.initData(xmlObj);
            m_quality = ConfigDataUtility.getIntXmlAttribute(xmlObj, "quality");
            ConfigDataUtility.parseMultiKeyInt(ConfigDataUtility.getXmlAttribute(xmlObj, "role_lv"), ref m_roleLv);
            ConfigDataUtility.parseMultiKeyInt(ConfigDataUtility.getXmlAttribute(xmlObj, "assist"), ref m_assist);
        }

        public int getQuality()
        {
            return m_quality;
        }

        public bool containsRoleLv(int lv)
        {
            // Example: [10, 20] accepts 15 and rejects 5 and 25. [10, -1] or [10] accepts every
            // level from 10 up. An empty list accepts nothing.
            if (m_roleLv.Count <= 0)
            {
                return false;
            }
            if (lv >= m_roleLv[0])
            {
                if (m_roleLv.Count <= 1 || m_roleLv[1] == -1)
                {
                    return true;
                }
                return lv <= m_roleLv[1];
            }
            return false;
        }

        public int getHPAssist()
        {
            // Index 0 of assist feeds HP and index 1 feeds MP.
            if (m_assist != null && m_assist.Count > 0)
            {
                return m_assist[0];
            }
            return 0;
        }

        public int getMPAssist()
        {
            if (m_assist != null && m_assist.Count > 1)
            {
                return m_assist[1];
            }
            return 0;
        }
    }
}

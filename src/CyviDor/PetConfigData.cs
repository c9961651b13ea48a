/*
 * Holds one pet row from XML with a type, a linked config id and, for non-zero types only, rate
 * and plus value lists. initData calls the base parsing first, and that parsing supplies m_id. The
 * getters read list positions by index and fall back to 0 when a list was never created or is too
 * short.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class PetConfigData : BaseXmlConfigData
    {
        private int m_type;
        private int m_configId;
        private List<int> m_rate;
        private List<int> m_plus;

        public PetConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            base.initData(xmlObj);
            m_type = ConfigDataUtility.getIntXmlAttribute(xmlObj, "type");
            m_configId = ConfigDataUtility.getIntXmlAttribute(xmlObj, "config_id");
            // Type 0 skips the rate and plus lists and leaves them null, so every rate and plus
            // getter returns 0 for such rows.
            if (m_type != 0)
            {
                m_rate = new List<int>();
                ConfigDataUtility.parseMultiKeyInt(ConfigDataUtility.getXmlAttribute(xmlObj, "rate"), ref m_rate);
                m_plus = new List<int>();
                ConfigDataUtility.parseMultiKeyInt(ConfigDataUtility.getXmlAttribute(xmlObj, "plus"), ref m_plus);
            }
        }

        public int getType()
        {
            return m_type;
        }

        public int getConfigId()
        {
            return m_configId;
        }

        public int getQuality()
        {
            // For type 0 the row id doubles as the quality, while every other type reports quality
            // 1; for example, a type-0 row with id 3 has quality 3.
            if (m_type == 0)
            {
                return m_id;
            }
            return 1;
        }

        public int getHPRate()
        {
            // Positions in rate are 0 for HP, 1 for MP and 2 for SP; the plus list uses 0 for HP
            // and 1 for MP.
            if (m_rate != null && m_rate.Count > 0)
            {
                return m_rate[0];
            }
            return 0;
        }

        public int getMPRate()
        {
            if (m_rate != null && m_rate.Count > 1)
            {
                return m_rate[1];
            }
            return 0;
        }

        public int getSPRate()
        {
            if (m_rate != null && m_rate.Count > 2)
            {
                return m_rate[2];
            }
            return 0;
        }


        public int getHPPlus()
        {
            if (m_plus != null && m_plus.Count > 0)
            {
                return m_plus[0];
            }
            return 0;
        }

        public int getMPPlus()
        {
            if (m_plus != null && m_plus.Count > 1)
            {
                return m_plus[1];
            }
            return 0;
        }
    }
}

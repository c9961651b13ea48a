/*
 * Guess-number settings read through ConfigDataUtility helpers. Number size and the "same_size"
 * value are integers, and the change time is a float, so it can hold fractions.
 */
using System.Security;

namespace CyviDor
{
    public class GuessNumConfigData : BaseXmlConfigData
    {

        public GuessNumConfigData(SecurityElement xmlobj) : base(xmlobj)
        {
        }

        protected int m_numSize;
        protected float m_changeTime;
        protected int m_sameNum;

        public override void initData(SecurityElement xmlObj)
        {
            m_numSize = ConfigDataUtility.getIntXmlAttribute(xmlObj, "num_size");
            m_changeTime = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "change_time");
            m_sameNum = ConfigDataUtility.getIntXmlAttribute(xmlObj, "same_size");
        }

        public int getNumSize()
        {
            return m_numSize;
        }

        public float getChangeTime()
        {
            return m_changeTime;
        }

        public int getSameNum()
        {
            return m_sameNum;
        }
    }
}

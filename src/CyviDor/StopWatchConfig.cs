/*
 * Stopwatch game settings. initData reads "count_secs" into the value getTimeRange returns and
 * "start_secs" into the value getMinStartTime returns, both as floats through ConfigDataUtility.
 */
using System.Security;

namespace CyviDor
{
    public class StopWatchConfig : BaseXmlConfigData
    {

        public StopWatchConfig(SecurityElement xmlobj) : base(xmlobj)
        {
        }


        protected float m_roundTime;

        protected float m_minStartTime;
        public override void initData(SecurityElement xmlObj)
        {
            m_roundTime = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "count_secs");
            m_minStartTime = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "start_secs");
        }

        public float getTimeRange()
        {
            return m_roundTime;
        }

        public float getMinStartTime()
        {
            return m_minStartTime;
        }

    }
}

/*
 * Ninja game settings. initData parses four integers: move count, base play time, play time
 * increment and count seconds. The getters return them unchanged.
 */
using System.Security;

namespace CyviDor
{
    public class GameNinjiaConfigData : BaseXmlConfigData
    {
        private int m_moveTimes;
        private int m_playBaseTime;
        private int m_playIncTime;
        private int m_countSecs;

        public GameNinjiaConfigData(SecurityElement xmlobj) : base(xmlobj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            // int.Parse throws on a missing or non-decimal attribute, leaving the later fields at
            // 0.
            m_moveTimes = int.Parse(xmlObj.Attribute("move_times"));
            m_playBaseTime = int.Parse(xmlObj.Attribute("play_base_time"));
            m_playIncTime = int.Parse(xmlObj.Attribute("play_inc_time"));
            m_countSecs = int.Parse(xmlObj.Attribute("count_secs"));
        }

        public int getMoveTimes()
        {
            return m_moveTimes;
        }

        public int getCountSecs()
        {
            return m_countSecs;
        }

        public int getPlayBaseTime()
        {
            return m_playBaseTime;
        }

        public int getPlayIncTime()
        {
            return m_playIncTime;
        }
    }
}

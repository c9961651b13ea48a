/*
 * Hat game settings. initData parses five integers and turns "move_times_hats" into a dictionary
 * from the first number of each pair to the second. The dictionary is created once in the
 * constructor and only added to, so a single initData call must fill it.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class GameHatConfigData : BaseXmlConfigData
    {
        private int m_hatsNum;
        private int m_moveTimes;
        private int m_playBaseTime;
        private int m_playIncTime;
        private int m_countSecs;
        private Dictionary<int, int> m_moveTimesHats;

        public GameHatConfigData(SecurityElement xmlobj) : base(xmlobj)
        {
            m_moveTimesHats = new Dictionary<int, int>();
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_hatsNum = int.Parse(xmlObj.Attribute("hat_num"));
            m_moveTimes = int.Parse(xmlObj.Attribute("move_times"));
            m_playBaseTime = int.Parse(xmlObj.Attribute("play_base_time"));
            m_playIncTime = int.Parse(xmlObj.Attribute("play_inc_time"));
            m_countSecs = int.Parse(xmlObj.Attribute("count_secs"));
            string moveTimesHats = xmlObj.Attribute("move_times_hats");

            // Pairs are split on ',' and then ':'. "3:4,5:6" gives key 3 with value 4 and key 5
            // with value 6, while pieces without exactly one colon, such as "" or "7" or "1:2:3",
            // are skipped.
            string[] strs = moveTimesHats.Split(',');
            foreach (string pair in strs)
            {
                string[] temp = pair.Split(':');
                if (temp.Length != 2)
                {
                    continue;
                }
                // Dictionary.Add throws ArgumentException on a repeated key, whether the key
                // repeats inside the attribute or comes from a second initData call.
                m_moveTimesHats.Add(int.Parse(temp[0]), int.Parse(temp[1]));
            }
        }

        public int getHatsNum()
        {
            return m_hatsNum;
        }

        public int getMoveTimes()
        {
            return m_moveTimes;
        }

        public int getPlayBaseTime()
        {
            return m_playBaseTime;
        }

        public int getPlayIncTime()
        {
            return m_playIncTime;
        }

        public int getCountSecs()
        {
            return m_countSecs;
        }

        public Dictionary<int, int> getMoveTimesHats()
        {
            return m_moveTimesHats;
        }
    }
}

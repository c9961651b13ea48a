//活动表,配置
using System.Security;
using System.Collections.Generic;

namespace CyviDor
{
    public class ActivityConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// Named activity type ids. ACT_SPECIAL (999) is far from the small ids. These are static
        /// fields, not const, so they cannot be used as switch case labels.
        /// </summary>
        public static int ACT_WORLD_BOSS = 6;
        public static int ACT_GANG_TIME_SHIP = 19;
        public static int ACT_DA_TI = 8;
        public static int ACT_UP_100 = 20;
        public static int ACT_FORWARD_100 = 21;
        public static int ACT_CAMPUS_GAME = 22;
        public static int ACT_GANG_BATTLE = 23;
        public static int ACT_TVT = 24;
        public static int ACT_SPECIAL = 999;

        private int m_actType; //活动类型
        private int m_actClass; //活动分类
        private int m_needLvMin; //活动等级限制
        private int m_needLvMax;
        private int m_gangLv;//仙盟等级限制
        /// <summary>
        /// Raw judge_gang value. judgeGang() treats only 1 as true, so 0, 2 or -1 all read as
        /// false.
        /// </summary>
        private int m_judgeGang;
        private bool m_showInList;//是否在战斗界面的次数列表显示
        private int m_icon;
        private string m_name;
        private string m_desc;
        private string m_weekDesc;
        private string m_timeDesc;
        private List<KeyValueVO> m_showAwardList;
        private int m_preNoticeSces; //活动提前通知剩余多少秒
        //活动开启周几，只用于显示周几开启，真正活动管理器需要维护一个内部的数据结构列表
        private List<int> m_weekList;
        /// <summary>
        /// The start_time attribute split on '-'. m_startTimeStr is built from the first two pieces
        /// only, and the full list stays available through getStartTimeList.
        /// </summary>
        private List<string> m_startTimeStrList;
        private List<string> m_endTimeStrList;
        private string m_startTimeStr;
        private string m_endTimeStr;
        private int m_sort;
        private int m_readyTime;
        private int m_readyLeftSecs; // 战斗开始前剩余多少秒可进入战场

        private int m_enter_in_ready_time;

        private int m_param;

        private int m_systemdid;

        /// <summary>
        /// Notices parsed from sys_msg. The key is matched against an activity state in
        /// getNoticeBy, and m_param holds the message text after '|'.
        /// </summary>
        private List<KeyValueVO> m_noticeList;
        /// <summary>
        /// Notices parsed from ready_secs_msg. The key is a seconds count that getReadyNoticeBySecs
        /// must match exactly.
        /// </summary>
        private List<KeyValueVO> m_ready_noticeList;

        private int m_pathID;

        public ActivityConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }

        /// <summary>
        /// Fills every field from one XML element. Each attribute read through int.Parse is
        /// required: SecurityElement.Attribute returns null for a missing attribute, and int.Parse
        /// then throws, as it also does for non-numeric text. One bad row therefore aborts the
        /// whole parse.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            base.initData(xmlObj);

            // This runs after base.initData, so the id attribute here replaces whatever the base
            // assigned to m_id.
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_actType = int.Parse(xmlObj.Attribute("type"));
            m_actClass = int.Parse(xmlObj.Attribute("class")); ;
            m_needLvMin = int.Parse(xmlObj.Attribute("need_lv"));
            m_needLvMax = int.Parse(xmlObj.Attribute("need_lv_max"));
            m_gangLv = int.Parse(xmlObj.Attribute("gang_lv"));
            m_icon = int.Parse(xmlObj.Attribute("icon"));
            m_judgeGang = int.Parse(xmlObj.Attribute("judge_gang"));

            m_name = xmlObj.Attribute("name");
            m_desc = xmlObj.Attribute("desc");
            m_weekDesc = xmlObj.Attribute("week_day_desc");
            m_timeDesc = xmlObj.Attribute("time_desc");

            m_preNoticeSces = int.Parse(xmlObj.Attribute("pre_notice_secs"));

            m_showAwardList = new List<KeyValueVO>();
            string award_show = "award_show";
            List<string> tmpAwards = new List<string>();
            // Each award entry is turned into a KeyValueVO by setKeyValue with '|' as the
            // separator.
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute(award_show),ref tmpAwards);
            foreach (string award in tmpAwards)
            {
                KeyValueVO kvo = new KeyValueVO(0,0);
                kvo.setKeyValue(award, '|');
                m_showAwardList.Add(kvo);
            }

            m_showInList = false;
            // Any positive show_in_list shows the activity in the list. Zero or a negative value
            // hides it.
            int showInList = int.Parse(xmlObj.Attribute("show_in_list"));
            if (showInList > 0)
            {
                m_showInList = true;
            }
            m_weekList = new List<int>();
            //解析活动开启的周一周日来
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("week_day"), ref m_weekList);
            //解析开启时间
            string start_time = xmlObj.Attribute("start_time");
            m_startTimeStrList = new List<string>();
            ConfigDataUtility.splitLite(start_time, '-', ref m_startTimeStrList);
            //解析结束时间
            string end_time = xmlObj.Attribute("end_time");
            m_endTimeStrList = new List<string>();
            ConfigDataUtility.splitLite(end_time, '-', ref m_endTimeStrList);
            // Joins the first two '-' pieces with ':'. For example, a start_time split into "20"
            // and "30" becomes "20:30". Fewer than two pieces makes the indexer throw
            // ArgumentOutOfRangeException. Any extra pieces stay in the list but are left out of
            // the string.
            m_startTimeStr = StringUtils.combine(m_startTimeStrList[0], ":", m_startTimeStrList[1]);
            m_endTimeStr = StringUtils.combine(m_endTimeStrList[0], ":", m_endTimeStrList[1]);

            m_readyTime = int.Parse(xmlObj.Attribute("ready_time"));//单位，分钟

            m_readyLeftSecs = int.Parse(xmlObj.Attribute("ready_left_secs"));//显示战场信息

            m_param = int.Parse(xmlObj.Attribute("param"));

            m_systemdid = int.Parse(xmlObj.Attribute("open_system_id"));

            m_sort = int.Parse(xmlObj.Attribute("sort"));
            m_pathID = int.Parse(xmlObj.Attribute("pathid"));
            m_noticeList = new List<KeyValueVO>();
            List<string> systemMsgs = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("sys_msg"),ref systemMsgs);
            foreach(string systemMsg in systemMsgs)
            {
                List<string> list = new List<string>();
                // Each sys_msg entry needs a number before the first '|' and text after it; for
                // example, an entry beginning "1|" gives key 1. A missing second piece throws, and
                // a non-numeric key fails int.Parse.
                ConfigDataUtility.splitLite(systemMsg,'|',ref list);
                KeyValueVO kvo = new KeyValueVO(0,0);
                kvo.m_key = int.Parse(list[0]);
                kvo.m_param = list[1];
                m_noticeList.Add(kvo);
            }

            m_ready_noticeList = new List<KeyValueVO>();

            List<string> readyNoticeMsgs = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("ready_secs_msg"), ref readyNoticeMsgs);
            foreach (string readyNoticeMsg in readyNoticeMsgs)
            {
                List<string> list = new List<string>();
                // Same shape as sys_msg: the seconds value before '|', the message text after it.
                ConfigDataUtility.splitLite(readyNoticeMsg, '|', ref list);
                KeyValueVO kvo = new KeyValueVO(0, 0);
                kvo.m_key = int.Parse(list[0]);
                kvo.m_param = list[1];
                m_ready_noticeList.Add(kvo);
            }
        }

        /// <summary>
        /// Linear search that returns the first notice whose key equals actState. With duplicate
        /// keys, later entries are never reached. Returns null when nothing matches, so callers
        /// must check the result.
        /// </summary>
        public KeyValueVO getNoticeBy(int actState)
        {
            foreach(KeyValueVO kv in m_noticeList)
            {
                if (kv.m_key == actState)
                {
                    return kv;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy. Changes a caller makes alter this config for
        /// every later reader. The other list getters behave the same way.
        /// </summary>
        public List<KeyValueVO> getAwards()
        {
            return m_showAwardList;
        }

        /// <summary>
        /// Same first-match lookup as getNoticeBy, over the ready notices. Only an exact seconds
        /// match hits: 29 does not find an entry keyed 30. Returns null when there is no match.
        /// </summary>
        public KeyValueVO getReadyNoticeBySecs(int secs)
        {
            foreach (KeyValueVO kv in m_ready_noticeList)
            {
                if (kv.m_key == secs)
                {
                    return kv;
                }
            }
            return null;
        }

        public int getActType()
        {
            return m_actType;
        }

        public int getClass()
        {
            return m_actClass;
        }

        public int getMinLv()
        {
            return m_needLvMin;
        }

        public int getMaxLv()
        {
            return m_needLvMax;
        }

        public int getGangLv()
        {
            return m_gangLv;
        }

        public int getIcon()
        {
            return m_icon;
        }

        public int getPreNoticeSecs()
        {
            return m_preNoticeSces;
        }

        /// <summary>
        /// True only when judge_gang is exactly 1.
        /// </summary>
        public bool judgeGang()
        {
            if (m_judgeGang == 1)
            {
                return true;
            }
            return false;

        }

        public bool showInList()
        {
            return m_showInList;
        }

        public string getName()
        {
            return m_name;
        }

        public string getDesc()
        {
            return m_desc;
        }

        public string getWeekDesc()
        {
            return m_weekDesc;
        }

        public string getTimeDesc()
        {
            return m_timeDesc;
        }

        public List<int> getWeekList()
        {
            return m_weekList;
        }

        /// <summary>
        /// The ':'-joined string built in initData from the first two start_time pieces, e.g.
        /// "20:30".
        /// </summary>
        public string getStartTimeStr()
        {
            return m_startTimeStr;
        }

        /// <summary>
        /// Built the same way from end_time, so an end_time split into "21" and "00" gives "21:00".
        /// </summary>
        public string getEndTimeStr()
        {
            return m_endTimeStr;
        }

        public List<string> getStartTimeList()
        {
            return m_startTimeStrList;
        }

        public List<string> getEndTimeList()
        {
            return m_endTimeStrList;
        }

        public int getReadyTime()
        {
            return m_readyTime;
        }

        public int getReadyLeftSecs()
        {
            return m_readyLeftSecs;
        }

        public int getParam()
        {
            return m_param;
        }

        public int getSystemid()
        {
            return m_systemdid;
        }

        public int getReadyEnterTime()
        {
            return m_enter_in_ready_time;
        }

        public int getPathID()
        {
            return m_pathID;
        }

        public int getSort()
        {
            return m_sort;
        }
    }
}

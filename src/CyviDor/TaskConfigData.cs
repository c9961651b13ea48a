/*
 * Holds one task definition read from an XML element. initData turns the element's attributes into
 * private fields once, and derives the main-task and real-sub-task flags from the imt, ac and qt
 * values while doing so. The getters then return those values unchanged. Most numeric attributes
 * go through int.Parse with no check, so they must be present and numeric. The attributes p1 and
 * p2 fall back to 0 when empty, and afl, rfl and nn fall back to 0 or false when missing or empty.
 * The target list and the follow list are built from delimited text.
 */
using System.Security;
using System.Security.Permissions;

using System;
using System.Collections.Generic;

namespace CyviDor
{
    public class TaskConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// The type codes run from 0 to 10, with TYPE_ACHIEVE set apart at 21. The value of
        /// TYPE_SUB, 2, is the one initData compares m_type against as a literal.
        /// </summary>
        public const int TYPE_ALL = 0;

        public const int TYPE_MAIN = 1;

        public const int TYPE_SUB = 2;

        public const int TYPE_ALIVE = 3;

        public const int TYPE_DAILY = 4;

        public const int TYPE_WANTED = 5;

        public const int TYPE_GANG = 6;

        public const int TYPE_ACHIEVE = 21;

        public const int TASK_TYPE_JUQING = 7;

        public const int TASK_TYPE_TIME = 8;

        public const int TASK_TYPE_RISKS = 9;

        public const int TASK_TYPE_ZHIYIN = 10;

        public const int SHOW_KEY_TASK = 1;

        public const int SHOW_KEY_LEVEL = 2;

        public const int SHOW_KEY_COPY = 3;

        /// <summary>
        /// These state codes are not read or stored anywhere in this class, which keeps no task
        /// state of its own.
        /// </summary>
        public const int STATE_NONE = 0;

        public const int STATE_CAN_ACCEPT = 1;

        public const int STATE_DOING = 2;

        public const int STATE_FINISH = 3;

        public const int STATE_COMMIT = 4;

        public const int STATE_ABANDON = 5;

        public const int STATE_SHOW = 6;

        private string m_name;

        private string m_desc;

        private string m_title;

        /// <summary>
        /// Holds the integer form of m_title, or 0 when the title text is not an integer.
        /// </summary>
        private int m_titleIndex;

        private string m_targetdesc;

        private int m_type;

        /// <summary>
        /// Derived in initData rather than read directly: true only when imt is positive and ac is
        /// 0.
        /// </summary>
        private bool m_bMainTask;

        /// <summary>
        /// Derived in initData: true only for a type-2 task that is not main and has ac equal to 0.
        /// </summary>
        private bool m_bRealSubTask;

        private int m_achieveID;

        private int m_starNpc;

        private int m_starNpcPathID;

        private int m_endNpc;

        private int m_endNpcPathID;

        private int m_quality;

        private int m_auto_accept;

        private int m_isOpen;

        private KeyValueVO m_showKV;

        private KeyValueVO m_acceptKV;

        private List<int> m_targetIDList;

        private int m_dropID;

        private int m_abandon;

        private int m_param;

        private int m_param2;

        private int m_showNoticeInCopy;

        private bool m_noshow_complete_notice;

        private string m_paramStr;

        private int m_taskPriod;

        private int m_nextAutoAcceptTaskID;

        /// <summary>
        /// Built from the fl attribute split on '|', unlike the target list, which is split on ','.
        /// </summary>
        private List<int> m_follows;

        private int m_addFollows;

        private int m_removeFollows;

        public TaskConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            // A missing attribute makes SecurityElement.Attribute return null, and int.Parse then
            // throws ArgumentNullException; empty or non-numeric text throws FormatException.
            // Either way, initialization stops partway and later fields are left unset.
            this.m_id = int.Parse(xmlObj.Attribute("id"));
            this.m_name = xmlObj.Attribute("qn");
            this.m_type = int.Parse(xmlObj.Attribute("qt"));
            this.m_title = xmlObj.Attribute("t");
            this.m_titleIndex = 0;
            // When the title is not an integer, TryParse writes 0, so t="12" gives 12 and t="abc"
            // gives 0. m_title keeps the raw text in both cases.
            int.TryParse(this.m_title, out this.m_titleIndex);
            string descText = xmlObj.Attribute("dc");
            List<string> descParts = new List<string>();
            // The dc text holds the description and the target description, separated by '|'.
            // Parts after the second are ignored by the indexing below.
            ConfigDataUtility.splitLite(descText, '|', ref descParts);
            this.m_desc = string.Empty;
            // With exactly one part, the target description becomes empty. With no parts, m_desc
            // stays empty and m_targetdesc is not assigned by this method.
            if (descParts.Count == 1)
            {
                this.m_desc = descParts[0];
                this.m_targetdesc = string.Empty;
            }
            else if (descParts.Count > 1)
            {
                this.m_desc = descParts[0];
                this.m_targetdesc = descParts[1];
            }
            this.m_bMainTask = false;
            this.m_bRealSubTask = false;
            // Example: imt=1 with ac=0 makes a main task, but imt=1 with ac=7 does not, so a task
            // with an achievement ID is never main.
            int mainTaskValue = int.Parse(xmlObj.Attribute("imt"));
            this.m_achieveID = int.Parse(xmlObj.Attribute("ac"));
            if (mainTaskValue > 0 && this.m_achieveID == 0)
            {
                this.m_bMainTask = true;
            }
            // This must run after m_bMainTask is set. Example: qt=2, imt=0, ac=0 gives true, while
            // qt=2 with ac=3 or with imt=1 gives false.
            if (this.m_type == 2 && !this.m_bMainTask && this.m_achieveID == 0)
            {
                this.m_bRealSubTask = true;
            }
            this.m_starNpc = int.Parse(xmlObj.Attribute("sn"));
            this.m_starNpcPathID = int.Parse(xmlObj.Attribute("snp"));
            this.m_endNpc = int.Parse(xmlObj.Attribute("en"));
            this.m_endNpcPathID = int.Parse(xmlObj.Attribute("enp"));
            this.m_quality = int.Parse(xmlObj.Attribute("q"));
            this.m_auto_accept = int.Parse(xmlObj.Attribute("aa"));
            this.m_isOpen = int.Parse(xmlObj.Attribute("io"));
            // Both key-value objects start at (0, 0) and then take their pairs from skv and akv,
            // with '|' as the separator.
            this.m_showKV = new KeyValueVO(0, 0);
            this.m_showKV.setKeyValue(xmlObj.Attribute("skv"), '|');
            this.m_acceptKV = new KeyValueVO(0, 0);
            this.m_acceptKV.setKeyValue(xmlObj.Attribute("akv"), '|');
            this.m_targetIDList = new List<int>();
            ConfigDataUtility.splitIntLite(xmlObj.Attribute("tar"), ',', ref this.m_targetIDList);
            this.m_dropID = int.Parse(xmlObj.Attribute("d"));
            this.m_abandon = int.Parse(xmlObj.Attribute("ab"));
            this.m_nextAutoAcceptTaskID = int.Parse(xmlObj.Attribute("nt"));
            this.m_showNoticeInCopy = int.Parse(xmlObj.Attribute("sc"));
            // The p1 value is kept twice: as raw text for getParamStr and as an integer for
            // getParam and getWantedRank. Empty text gives 0 instead of a parse error.
            this.m_paramStr = xmlObj.Attribute("p1");
            if (!this.m_paramStr.Equals(string.Empty))
            {
                this.m_param = int.Parse(this.m_paramStr);
            }
            else
            {
                this.m_param = 0;
            }
            // As with p1, an empty p2 gives 0. Other text must be an integer.
            string param2Str = xmlObj.Attribute("p2");
            if (!param2Str.Equals(string.Empty))
            {
                this.m_param2 = int.Parse(param2Str);
            }
            else
            {
                this.m_param2 = 0;
            }
            this.m_taskPriod = int.Parse(xmlObj.Attribute("qp"));
            this.m_follows = new List<int>();
            string followsStr = xmlObj.Attribute("fl");
            ConfigDataUtility.splitIntLite(followsStr, '|', ref this.m_follows);
            this.m_addFollows = 0;
            this.m_removeFollows = 0;
            // The afl and rfl attributes are optional. Missing or empty text leaves 0, and any
            // other text must parse as an integer.
            if (!string.IsNullOrEmpty(xmlObj.Attribute("afl")))
            {
                this.m_addFollows = int.Parse(xmlObj.Attribute("afl"));
            }
            if (!string.IsNullOrEmpty(xmlObj.Attribute("rfl")))
            {
                this.m_removeFollows = int.Parse(xmlObj.Attribute("rfl"));
            }
            this.m_noshow_complete_notice = false;
            // nn="0" gives false, any other integer gives true, and a missing or empty nn leaves
            // false.
            if (!string.IsNullOrEmpty(xmlObj.Attribute("nn")))
            {
                this.m_noshow_complete_notice = (int.Parse(xmlObj.Attribute("nn")) != 0);
            }
        }

        /// <summary>
        /// Returns the same p1 value as getParam.
        /// </summary>
        public int getWantedRank()
        {
            return this.m_param;
        }

        /// <summary>
        /// Returns the integer parsed from p2, or 0 when p2 was empty.
        /// </summary>
        public int getGangGold()
        {
            return this.m_param2;
        }

        public string getParamStr()
        {
            return this.m_paramStr;
        }

        public int getTitleIndex()
        {
            return this.m_titleIndex;
        }

        public string getTitle()
        {
            return this.m_title;
        }

        public string getName()
        {
            return this.m_name;
        }

        public string getDesc()
        {
            return this.m_desc;
        }

        public string getTargetDesc()
        {
            return this.m_targetdesc;
        }

        public int getNextAutoTaskID()
        {
            return this.m_nextAutoAcceptTaskID;
        }

        /// <summary>
        /// Any positive sc value turns this on, while 0 or a negative value turns it off.
        /// </summary>
        public bool showNoticeInCopy()
        {
            return this.m_showNoticeInCopy > 0;
        }

        public bool noShowCompleteNotice()
        {
            return this.m_noshow_complete_notice;
        }

        public int getTaskPriod()
        {
            return this.m_taskPriod;
        }

        public int getParam()
        {
            return this.m_param;
        }

        public int getType()
        {
            return this.m_type;
        }

        public int getAchieveID()
        {
            return this.m_achieveID;
        }

        public bool isRealSubTask()
        {
            return this.m_bRealSubTask;
        }

        public bool isMainTask()
        {
            return this.m_bMainTask;
        }

        public int getStartNpc()
        {
            return this.m_starNpc;
        }

        public int getStartNpcPathID()
        {
            return this.m_starNpcPathID;
        }

        public int getEndNpc()
        {
            return this.m_endNpc;
        }

        public int getEndNpcPathID()
        {
            return this.m_endNpcPathID;
        }

        public int getQuality()
        {
            return this.m_quality;
        }

        /// <summary>
        /// Only aa=1 counts as auto-accept. The values 0, 2 or any other number give false.
        /// </summary>
        public bool isAutoAccept()
        {
            return this.m_auto_accept == 1;
        }

        /// <summary>
        /// Only io=1 gives true.
        /// </summary>
        public bool isOpen()
        {
            return this.m_isOpen == 1;
        }

        public KeyValueVO getShowKV()
        {
            return this.m_showKV;
        }

        public KeyValueVO getAcceptKV()
        {
            return this.m_acceptKV;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so a caller that changes it changes this
        /// task's targets.
        /// </summary>
        public List<int> getTargetList()
        {
            return this.m_targetIDList;
        }

        public int getDropID()
        {
            return this.m_dropID;
        }

        /// <summary>
        /// Only ab=1 allows abandoning. Any other value gives false.
        /// </summary>
        public bool canAbadon()
        {
            return this.m_abandon == 1;
        }

        /// <summary>
        /// Returns the stored follow list itself, so changes made by a caller stay on this object.
        /// </summary>
        public List<int> getFollows()
        {
            return this.m_follows;
        }

        public int getAddFollows()
        {
            return this.m_addFollows;
        }

        public int getRemoveFollows()
        {
            return this.m_removeFollows;
        }
    }
}

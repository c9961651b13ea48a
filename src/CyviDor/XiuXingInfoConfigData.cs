/*
 * Holds one training stage row and groups loaded rows by type in two static collections. initData
 * parses the row and then adds it to typeInfoMap under its type. The first row seen for each type
 * also goes into typeMainInfoList, so that list has one entry per type, in load order. clear()
 * empties both collections and should run before a reload, or rows pile up. getDiffStr turns the
 * difficulty number into localized text on first use. The real-consume pair is not read from XML,
 * and only its setters change it.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class XiuXingInfoConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// Holds the first loaded row of each type, in the order the types first appeared.
        /// </summary>
        public static List<XiuXingInfoConfigData> typeMainInfoList = new List<XiuXingInfoConfigData>();
        /// <summary>
        /// Maps each type to all of its rows, in load order. Its first entry is the same row as
        /// that type's entry in typeMainInfoList.
        /// </summary>
        public static Dictionary<int, List<XiuXingInfoConfigData>> typeInfoMap = new Dictionary<int, List<XiuXingInfoConfigData>>();

        #region static methods
        public static void clear()
        {
            typeMainInfoList.Clear();
            typeInfoMap.Clear();
        }
        #endregion

        private int m_gateCount;
        private int m_level;
        private List<int> m_dropList;
        private KeyValuePair m_consume;
        private KeyValuePair m_multiConsume;
        private int m_type;
        private int m_difficulty;
        private int m_teamIcon;
        private int m_copy;
        private List<int> m_showDropList;
        private int m_showAwardItemID;

        /// <summary>
        /// An empty string means the text has not been resolved yet. getDiffStr fills it.
        /// </summary>
        private string m_difficultyStr = string.Empty;
        private string m_name = string.Empty;

        /// <summary>
        /// Not set by initData. These fields keep whatever setRealConsume and setRealMultiConsume
        /// last stored.
        /// </summary>
        private KeyValuePair m_realConsume;
        private KeyValuePair m_realMultiConsume;

        public XiuXingInfoConfigData(SecurityElement xmlObj) : base(xmlObj) { }

        /// <summary>
        /// Resolves the text only while it is empty, and afterwards returns the cached string.
        /// Difficulties 1, 2 and 3 map to common strings 1996, 1997 and 1998.
        /// </summary>
        public string getDiffStr()
        {
            if (m_difficultyStr.Equals(string.Empty))
            {
                // Any other difficulty leaves the text empty. That value is then returned, and the
                // switch runs again on the next call.
                switch (m_difficulty)
                {
                    case 1:
                        m_difficultyStr =LanguageConfig.instance.getCommonString(1996);
                        break;
                    case 2:
                        m_difficultyStr = LanguageConfig.instance.getCommonString(1997);
                        break;
                    case 3:
                        m_difficultyStr = LanguageConfig.instance.getCommonString(1998);
                        break;
                }
            }
            return m_difficultyStr;
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_gateCount = ConfigDataUtility.getIntXmlAttribute(xmlObj, "gate");
            m_level = ConfigDataUtility.getIntXmlAttribute(xmlObj, "level");
            m_dropList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "droplist"), ref m_dropList);
            // Both consume pairs are parsed as key|value. For example, "1|30" gives key 1 and
            // value 30.
            m_consume = new KeyValuePair();
            ConfigDataUtility.parseKeyValuePair(ConfigDataUtility.getXmlAttribute(xmlObj, "consume"), ref m_consume, '|');
            m_multiConsume = new KeyValuePair();
            ConfigDataUtility.parseKeyValuePair(ConfigDataUtility.getXmlAttribute(xmlObj, "multi_consume"), ref m_multiConsume, '|');
            m_type = ConfigDataUtility.getIntXmlAttribute(xmlObj, "type");
            m_difficulty = ConfigDataUtility.getIntXmlAttribute(xmlObj, "difficulty");
            m_name = ConfigDataUtility.getXmlAttribute(xmlObj, "name");
            m_copy = ConfigDataUtility.getIntXmlAttribute(xmlObj, "copy");
            m_teamIcon = ConfigDataUtility.getIntXmlAttribute(xmlObj, "team_icon");
            // Reset so that getDiffStr resolves the text again for the newly parsed difficulty.
            m_difficultyStr = string.Empty;
            m_showDropList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "show_drop"), ref m_showDropList);
            m_showAwardItemID = ConfigDataUtility.getIntXmlAttribute(xmlObj, "show_award");

            // save to static data
            if (!typeInfoMap.ContainsKey(m_type))
            {
                typeInfoMap.Add(m_type, new List<XiuXingInfoConfigData>());
                // Only the row that creates a type's list is added here, which gives exactly one
                // main row per type.
                typeMainInfoList.Add(this);
            }
            // Every row, including the first, is appended to its type's list.
            typeInfoMap[m_type].Add(this);
        }

        public int getGateCount()
        {
            return m_gateCount;
        }

        public int getLevel()
        {
            return m_level;
        }

        public int getTeamIcon()
        {
            return m_teamIcon;
        }

        public List<int> getDropList()
        {
            return m_dropList;
        }

        public KeyValuePair getConsume()
        {
            return m_consume;
        }

        public KeyValuePair getMultiConsume()
        {
            return m_multiConsume;
        }

        public int getType()
        {
            return m_type;
        }

        public int getDifficulty()
        {
            return m_difficulty;
        }

        public string getName()
        {
            return m_name;
        }

        public int getCopy()
        {
            return m_copy;
        }

        public List<int> getShowDrops()
        {
            return m_showDropList;
        }

        public int getShowAwardItemID()
        {
            return m_showAwardItemID;
        }

        #region real consume methods

        public KeyValuePair getRealConsume()
        {
            return m_realConsume;
        }

        /// <summary>
        /// Replaces the stored pair. getConsume still returns the pair parsed from XML.
        /// </summary>
        public void setRealConsume(KeyValuePair value)
        {
            m_realConsume = value;
        }

        public KeyValuePair getRealMultiConsume()
        {
            return m_realMultiConsume;
        }

        public void setRealMultiConsume(KeyValuePair value)
        {
            m_realMultiConsume = value;
        }

        #endregion
    }
}

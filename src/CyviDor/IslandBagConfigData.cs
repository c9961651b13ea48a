/*
 * Holds one island row read from XML: scene, sea bag, landing, icons, name, a list of copy bag
 * IDs, island type, open system ID, open conditions and star awards. The open conditions and star
 * awards are parsed the same way: the attribute is split into entries, and each entry is turned
 * into a KeyValueVO with '|' as the separator. getOpenPreCopyID and getOpenTaskID search the
 * condition list for a key that matches a CopyConfigData open type and return that entry's value.
 * The static constants give island type codes and star-reward states for callers to compare
 * against.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class IsLandBagConfigData : BaseXmlConfigData
    {
        #region Type
        public static int ISLAND_ELITE = 500;
        public static int ISLAND_OTHER = 00071;
        public static int ISLAND_TYPE_BIG = 1;
        public static int ISLAND_TYPE_NEWBIE = 2;
        #endregion

        #region star rank
        /// <summary>
        /// Star-reward states for callers to compare with: already drawn, drawable now, and not yet
        /// open.
        /// </summary>
        public static int HAS_DRAW = 1;
        public static int CAN_DRAW = 2;
        public static int NOT_OPEN = 3;
        #endregion

        int m_scendid;
        int m_seabag;
        int m_landingid;
        int m_icon;
        int m_teamIcon;
        string m_name;
        List<int> m_List;
        List<KeyValueVO> m_starAwardList;
        List<KeyValueVO> m_openConditionList;
        int m_type;
        int m_sysID;

        public IsLandBagConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
            // The list is created here because initData passes it by ref to parseMultiValueInt to
            // be filled.
            m_List = new List<int>();
        }

        /// <summary>
        /// Sets m_id directly and does not call base.initData. Every attribute read with int.Parse
        /// must be present and numeric, or parsing throws.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {

            m_id = int.Parse(xmlObj.Attribute("id"));
            m_scendid = int.Parse(xmlObj.Attribute("scene_id"));
            m_seabag = int.Parse(xmlObj.Attribute("seabag"));
            m_teamIcon = int.Parse(xmlObj.Attribute("team_icon"));
            m_landingid = int.Parse(xmlObj.Attribute("landing"));
            m_name = xmlObj.Attribute("name");
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("list"), ref m_List);
            // conditions
            m_openConditionList = new List<KeyValueVO>();
            // Each entry becomes one KeyValueVO whose key is the condition type and whose value is
            // its argument, split on '|'. The getOpen* methods below search this list by key.
            List<string> entries = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("pre_id"), ref entries);
            foreach (string entry in entries)
            {
                KeyValueVO vo = new KeyValueVO(0, 0);
                vo.setKeyValue(entry, '|');
                m_openConditionList.Add(vo);
            }

            m_type = int.Parse(xmlObj.Attribute("island_type"));
            m_sysID = int.Parse(xmlObj.Attribute("open_id"));
            // star awards
            m_starAwardList = new List<KeyValueVO>();
            // The list is reused with a fresh instance so the star-award entries don't mix with
            // the condition entries parsed above.
            entries = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("star_award"), ref entries);
            foreach (string entry in entries)
            {
                KeyValueVO vo = new KeyValueVO(0, 0);
                vo.setKeyValue(entry, '|');
                m_starAwardList.Add(vo);
            }

            m_icon = ConfigDataUtility.getIntXmlAttribute(xmlObj, "icon");
        }

        public List<KeyValueVO> getStarAwardList()
        {
            return m_starAwardList;
        }

        public int getOpenSysID()
        {
            return m_sysID;
        }

        public int getIslandType()
        {
            return m_type;
        }

        public int getID(){
            return m_id;
        }

        public int getSceneID()
        {
            return m_scendid;
        }

        public int getTeamIcon()
        {
            return m_teamIcon;
        }

        public int getSeaBagID()
        {
            return m_seabag;
        }

        public string getName()
        {
            return m_name;
        }

        public List<int> getCopyBagList()
        {
            return m_List;
        }

        /// <summary>
        /// Returns the value of the first condition whose key is OPEN_TYPE_PRE_COPY, or 0 when
        /// there is none. A 0 result can't be told apart from a stored value of 0.
        /// </summary>
        public int getOpenPreCopyID()
        {
            foreach (KeyValueVO vo in m_openConditionList)
            {
                if (vo.m_key == CopyConfigData.OPEN_TYPE_PRE_COPY)
                {
                    return vo.m_value;
                }
            }
            return 0;
        }

        /// <summary>
        /// Works like getOpenPreCopyID, but matches OPEN_TYPE_TASK. It returns the first match, or
        /// 0.
        /// </summary>
        public int getOpenTaskID()
        {
            foreach (KeyValueVO vo in m_openConditionList)
            {
                if (vo.m_key == CopyConfigData.OPEN_TYPE_TASK)
                {
                    return vo.m_value;
                }
            }
            return 0;
        }

        public List<KeyValueVO> getOpenCondition()
        {
            return m_openConditionList;
        }

        public int getLandingId()
        {
            return m_landingid;
        }

        public int getIcon()
        {
            return m_icon;
        }
    }
}

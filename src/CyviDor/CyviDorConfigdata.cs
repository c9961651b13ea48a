/*
 * Groups several small data holders with three table-row types. The FT* classes and FbAward are
 * plain containers with public fields and field defaults, except FTSkuDetails, which fills its
 * private fields from a JSON string. AvatarConfigdata parses four effect groups per row into a
 * nested lookup. BehaviorConfigData reads one behavior row and offers static mappings between
 * owner actions, avatar types and behavior types. WeaponModelConfigdata maps behavior ids to
 * avatar id lists and, through the avatar table, collects the avatar files those ids point to.
 */
using System;
using System.Collections.Generic;
using System.Security;
using LitJson;
using UnityEngine;

namespace CyviDor
{
    public class FTDataVo
    {
        public FTDataVo()
        {
        }
    }

    public class FTFaceBookGiftVo
    {
        public bool bEnable;
        public int nCount;

        public FTFaceBookGiftVo()
        {
            bEnable = false;
            nCount = 0;
        }
    }

    public class FTSelectRoleVo
    {
        public string sZone;
        public string sZoneName;
        public string sNickName;

        public FTSelectRoleVo()
        {
        }
    }

    public class FTDoPayVo
    {
        public string product_id;
        /// <summary>
        /// Both parameters start as empty strings, so a vo whose params are never set reads ""
        /// rather than null.
        /// </summary>
        public string param1 = String.Empty;
        public string param2 = String.Empty;

        public FTDoPayVo()
        {
        }
    }

    public class FbAward
    {
        public enum FbAwardType
        {
            FbAwardTypeLike = 1,
            FbAwardTypeShare = 2,
            FbAwardTypeInvite = 3,
        }

        /// <summary>
        /// Kept as a plain int. A new FbAward holds 0 here, which matches none of the FbAwardType
        /// values, because they start at 1.
        /// </summary>
        public int nType;
        public bool bResult;

        public FbAward()
        {
        }
    }

    public class FTSkuDetails
    {
        string mItemType;
        string mid;
        string mType;
        string mPrice;
        long mPriceAmountMicros;
        string mCurrency;
        string mTitle;
        string mDescription;
        string mJson;

        public FTSkuDetails()
        {
        }

        /// <summary>
        /// Each key is read straight from the parsed root with no presence check. The string fields
        /// are cast directly from JsonData, so every key except price_amount_micros is expected to
        /// hold a string.
        /// </summary>
        public void fromJson(string json)
        {
            JsonData root = JsonMapper.ToObject(json);
            mid = (string) root["productId"];
            mType = (string) root["type"];
            mPrice = (string) root["price"];
            // The micros value may be parsed as an int or a long; both are kept as a long.
            JsonData micros = root["price_amount_micros"];
            mPriceAmountMicros = micros.IsLong ? (long) micros : (int) micros;
            mCurrency = (string) root["price_currency_code"];
            mTitle = (string) root["title"];
            mDescription = (string) root["description"];
        }
    }

    public class AvatarConfigdata : BaseXmlConfigData
    {
        /// <summary>
        /// The bone names and the avatar file path come straight from dest_bone, src_bone and file.
        /// m_sScrFile is what WeaponModelConfigdata collects into its file list.
        /// </summary>
        public string m_sDestBone;
        public string m_sScrBrone;
        public string m_sScrFile;
        /// <summary>
        /// The outer key is the group number 1 to 4, matching attributes effect1 to effect4. The
        /// inner key is the first number of each entry in that group, which getEffect looks up as
        /// nLevel.
        /// </summary>
        Dictionary<int, Dictionary<int, WeaponEffectInfo>> m_dEffects;

        public AvatarConfigdata(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_sDestBone = xmlObj.Attribute("dest_bone");
            m_sScrFile  = xmlObj.Attribute("file");
            m_sScrBrone = xmlObj.Attribute("src_bone");
            m_dEffects  = new Dictionary<int, Dictionary<int, WeaponEffectInfo>>();
            Dictionary<int, WeaponEffectInfo> tmp;
            var tmpList = new List<string>();
            // The loop runs for i = 1 to 4, so exactly four groups are built per row.
            for (int i = 1; i < 5; i++)
            {
                tmp = new Dictionary<int, WeaponEffectInfo>();
                tmpList.Clear();
                // string.Format("effect{0:D}", i) yields names like effect1. Each attribute is cut
                // on ',' into entries before each entry is split again on ':'.
                ConfigDataUtility.split(ConfigDataUtility.getXmlAttribute(xmlObj, string.Format("effect{0:D}", i)), ',',
                                        ref tmpList);
                foreach (var item in tmpList)
                {
                    var tmpList2 = new List<string>();
                    ConfigDataUtility.splitLite(item, ':', ref tmpList2);
                    // Entries that split into fewer than three parts are skipped, and parts beyond
                    // the third are ignored. For the parts "3", "12" and "hand", key 3 maps to
                    // nEffect 12 with sBody "hand".
                    if (tmpList2.Count > 2)
                    {
                        var info = new WeaponEffectInfo();
                        info.nEffect = Int32.Parse(tmpList2[1]);
                        info.sBody   = tmpList2[2];
                        // Dictionary.Add throws ArgumentException if one group lists the same
                        // first number twice, and Int32.Parse throws FormatException on
                        // non-numeric parts.
                        tmp.Add(Int32.Parse(tmpList2[0]), info);
                    }
                }

                // The group is added even when it is empty, so after initData the keys 1 to 4 are
                // always present.
                m_dEffects.Add(i, tmp);
            }
        }

        /// <summary>
        /// Looks up the group nProperty, then nLevel inside it. Any miss returns a fresh default
        /// WeaponEffectInfo on each call, so the result is never null.
        /// </summary>
        public WeaponEffectInfo getEffect(int nProperty, int nLevel)
        {
            if (m_dEffects.ContainsKey(nProperty))
            {
                if (m_dEffects[nProperty].ContainsKey(nLevel))
                {
                    return m_dEffects[nProperty][nLevel];
                }
            }

            return new WeaponEffectInfo();
        }

        public string getFile()
        {
            return m_sScrFile;
        }
    }

    public class BehaviorConfigData : BaseXmlConfigData
    {
        public const int BEHAVIOR_STEP_START = 0;
        public const int BEHAVIOR_STEP_PRE   = 1;
        public const int BEHAVIOR_STEP_ING   = 2;
        public const int BEHAVIOR_STEP_BACK  = 3;
        public const int BEHAVIOR_STEP_END   = 4;

        public const int BEHAVIOR_TYPE_IDLE = 0;
        public const int BEHAVIOR_TYPE_MAX  = 1;

        public const int BEHAVIOR_STYLE_CONNECT = 0;
        public const int BEHAVIOR_STYLE_PLAY    = 1;

        private int    m_career;
        private int    m_type;
        private int    m_style;
        private string m_preBehavior   = string.Empty;
        private string m_backBehavior  = string.Empty;
        private string m_behaviorName  = string.Empty;
        private float  m_waitTime;
        private bool   m_isAssetbundle;

        public BehaviorConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        /// <summary>
        /// Only avatar type 5 maps to a behavior type, BEHAVIOR_TYPE_IDLE; any other value gives
        /// -1. getAvatarTypeByBehavior is the reverse mapping.
        /// </summary>
        public static int getBehaviorTypeByAvatar(int avatarType)
        {
            if (avatarType == 5)
            {
                return BehaviorConfigData.BEHAVIOR_TYPE_IDLE;
            }

            return -1;
        }

        /// <summary>
        /// Maps an owner action to a behavior type, with a different action number for each mode.
        /// inActivity true accepts 1 and false accepts 7, each giving BEHAVIOR_TYPE_IDLE;
        /// everything else gives -1. For example, getBehaviorOwner(getBehaviorTypeByOwner(7,
        /// false), false) gives 7 back.
        /// </summary>
        public static int getBehaviorTypeByOwner(int ownerAction, bool inActivity)
        {
            if (inActivity)
            {
                if (ownerAction == 1)
                {
                    return BEHAVIOR_TYPE_IDLE;
                }
            }
            else
            {
                if (ownerAction == 7)
                {
                    return BEHAVIOR_TYPE_IDLE;
                }
            }

            return -1;
        }

        /// <summary>
        /// Inverse of getBehaviorTypeByOwner. BEHAVIOR_TYPE_MAX and any other type give -1 in both
        /// modes.
        /// </summary>
        public static int getBehaviorOwner(int behaviorType, bool inActivity)
        {
            if (inActivity)
            {
                if (behaviorType == BEHAVIOR_TYPE_IDLE)
                {
                    return 1;
                }
            }
            else
            {
                if (behaviorType == BEHAVIOR_TYPE_IDLE)
                {
                    return 7;
                }
            }

            return -1;
        }

        /// <summary>
        /// Unlike the other mappings, a miss returns 0 rather than -1, so BEHAVIOR_TYPE_MAX gives
        /// avatar type 0.
        /// </summary>
        public static int getAvatarTypeByBehavior(int behaviorType)
        {
            if (behaviorType == BEHAVIOR_TYPE_IDLE)
            {
                return 5;
            }

            return 0;
        }

        public override void initData(SecurityElement xmlObj)
        {
            // The base initData runs first. The behavior fields are then read through
            // ConfigDataUtility helpers rather than direct int.Parse calls.
            base.initData(xmlObj);
            m_career       = ConfigDataUtility.getIntXmlAttribute(xmlObj, "career");
            m_type         = ConfigDataUtility.getIntXmlAttribute(xmlObj, "type");
            m_style        = ConfigDataUtility.getIntXmlAttribute(xmlObj, "style");
            m_preBehavior  = ConfigDataUtility.getXmlAttribute(xmlObj, "pre_name");
            m_backBehavior = ConfigDataUtility.getXmlAttribute(xmlObj, "back_name");
            m_behaviorName = ConfigDataUtility.getXmlAttribute(xmlObj, "name");
            m_waitTime     = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "wait_time");
            // Only an assetbundle value of exactly 1 sets the flag; 0, 2 or any other value leaves
            // it false.
            m_isAssetbundle =
                ConfigDataUtility.getIntXmlAttribute(xmlObj, "assetbundle") == 1 ? true : false;
        }

        public int getCareer()
        {
            return m_career;
        }

        public int getType()
        {
            return m_type;
        }

        public int getStyle()
        {
            return m_style;
        }

        public string getPreBehavior()
        {
            return m_preBehavior;
        }

        public string getBackBehavior()
        {
            return m_backBehavior;
        }

        public string getBehaviorName()
        {
            return m_behaviorName;
        }

        public float getWaitTime()
        {
            return m_waitTime;
        }

        public bool isAssetbundle()
        {
            return m_isAssetbundle;
        }
    }

    public class WeaponModelConfigdata : BaseXmlConfigData
    {
        /// <summary>
        /// Static, so one list of behavior ids is shared by every WeaponModelConfigdata row. It is
        /// built from whichever row is parsed first and then reused.
        /// </summary>
        protected static List<int>                   m_ltKeys;
        protected        List<int>                   m_listDefaultAvatar;
        protected        string                      m_strDefaultAvatar;
        /// <summary>
        /// For each behavior id, these hold the parsed avatar ids and the raw attribute text they
        /// came from. Only behaviors with a non-empty b attribute in this row get an entry.
        /// </summary>
        protected        Dictionary<int, List<int>>  m_dicBehavior2Avator;
        protected        Dictionary<int, string>     m_dicBehavior2AvatorStr;
        /// <summary>
        /// Holds the distinct avatar ids from the default list and every behavior list, sorted
        /// ascending once initData ends.
        /// </summary>
        protected        List<int>                   m_allAvatars;
        /// <summary>
        /// Holds the distinct non-empty file names of those avatars, in the order they were first
        /// met; this list is not sorted.
        /// </summary>
        protected        List<string>                m_allAvatarFiles;

        public WeaponModelConfigdata(SecurityElement xmlObj) : base(xmlObj)
        {

        }

        /// <summary>
        /// Order matters here. The default list is parsed and added first, initKeyList must run
        /// before the loop reads m_ltKeys, and the sort comes last. With default ids 3 and 1 and a
        /// b2 attribute giving 1 and 5, m_allAvatars ends as 1, 3, 5.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_listDefaultAvatar = new List<int>();
            m_strDefaultAvatar = xmlObj.Attribute("default");
            ConfigDataUtility.parseMultiValueInt(m_strDefaultAvatar, ref m_listDefaultAvatar);
            initKeyList(xmlObj);
            m_dicBehavior2Avator = new Dictionary<int, List<int>>();
            m_dicBehavior2AvatorStr = new Dictionary<int, string>();
            m_allAvatars = new List<int>();
            m_allAvatarFiles = new List<string>();
            addToAllAvatars(m_listDefaultAvatar);
            int cnt = m_ltKeys.Count;
            for (int i = 0; i < cnt; i++)
            {
                int behaviorId = m_ltKeys[i];
                string strAvatarList = xmlObj.Attribute("b" + behaviorId);
                // A missing attribute (null) or empty text gets no entry, so the getters fall back
                // to the default list for that behavior.
                if (strAvatarList != null && strAvatarList.Length > 0)
                {
                    List<int> listAvatar = new List<int>();
                    ConfigDataUtility.parseMultiValueInt(strAvatarList, ref listAvatar);
                    // m_ltKeys holds each id once, so these Add calls cannot meet a duplicate key
                    // within one row.
                    m_dicBehavior2Avator.Add(behaviorId, listAvatar);
                    m_dicBehavior2AvatorStr.Add(behaviorId, strAvatarList);
                    addToAllAvatars(listAvatar);
                }
            }
            if (m_allAvatars.Count > 0)
            {
                m_allAvatars.Sort();
            }
        }

        /// <summary>
        /// Adds each id not yet in m_allAvatars and looks it up in the avatar table. The file is
        /// recorded only when the lookup yields an AvatarConfigdata whose m_sScrFile is non-empty
        /// and not already listed.
        /// </summary>
        protected void addToAllAvatars(List<int> avatars)
        {
            if (avatars.Count <= 0)
            {
                return;
            }
            AvatarConfigdata avatarData = null;
            int cnt = avatars.Count;
            for (int i = 0; i < cnt; i++)
            {
                if (!m_allAvatars.Contains(avatars[i]))
                {
                    // The as cast gives null for any result that is not an AvatarConfigdata. The
                    // avatar table therefore has to be resolvable when these rows are parsed, or
                    // no files are collected for those ids.
                    avatarData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.AVATAR_CONFIG, avatars[i]) as AvatarConfigdata;
                    if(avatarData != null)
                    {
                        if (!string.IsNullOrEmpty(avatarData.m_sScrFile) && !m_allAvatarFiles.Contains(avatarData.m_sScrFile))
                        {
                            m_allAvatarFiles.Add(avatarData.m_sScrFile);
                        }
                    }
                    // The id is added whether or not its avatar data was found, so m_allAvatars
                    // can hold ids that have no file.
                    m_allAvatars.Add(avatars[i]);
                }
            }
        }

        /// <summary>
        /// Scans only while m_ltKeys is null; later calls return at once. As a result, b attributes
        /// that appear in later rows but were absent from the first row's scan are never read.
        /// </summary>
        protected void initKeyList(SecurityElement xmlObj)
        {
            if(m_ltKeys != null)
            {
                return;
            }
            m_ltKeys = new List<int>();
            // Probes the attribute names b0 to b3030 and keeps each id whose attribute exists,
            // even when its value is empty.
            for (int i = 0; i < 3031; i++)
            {
                if (xmlObj.Attribute("b" + i) != null)
                {
                    m_ltKeys.Add(i);
                }
            }
        }

        /// <summary>
        /// 获取某个动作的阵法信息
        /// </summary>
        /// <returns>阵法表中的ID</returns>
        public List<int> getBehaviorAvatars(int behavior)
        {
            // Returns the stored list itself, not a copy, and returns the default list when this
            // row has no entry for behavior. A caller that changes the result therefore changes
            // the config.
            if (m_dicBehavior2Avator.ContainsKey(behavior))
            {
                return m_dicBehavior2Avator[behavior];
            }

            return m_listDefaultAvatar;
        }

        public string getBehaviorAvatarsStr(int behavior)
        {
            // Uses the same fallback as getBehaviorAvatars, but returns the unparsed attribute
            // text.
            if (m_dicBehavior2AvatorStr.ContainsKey(behavior))
            {
                return m_dicBehavior2AvatorStr[behavior];
            }

            return m_strDefaultAvatar;
        }

        public List<int> getAllAvatars()
        {
            return m_allAvatars;
        }

        public List<string> getAllAvatarFiles()
        {
            return m_allAvatarFiles;
        }
    }
}

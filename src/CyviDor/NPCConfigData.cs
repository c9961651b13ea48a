/*
 * Turns one XML element describing a map character or spot into typed fields, and hands them out
 * unchanged through getters. initData reads plain attributes through ConfigDataUtility or
 * SecurityElement.Attribute. It splits the compound prompt, area and res attributes on '|' and
 * ',', and parses each res item into its own NPCResData. The integer constants are the codes that
 * the type, trigger_type, prompt and resource attributes are written in. The getters do no work of
 * their own, so every value they return is whatever initData last stored.
 */
using System.Collections.Generic;
using System.Security;
using UnityEngine;
using CyviDor;
using System;

namespace CyviDor
{
    /// <summary>
    /// Config record for one map character or spot, built from a single XML row; every field is
    /// filled in initData and read through getters only.
    /// </summary>
    public class NPCConfigData : BaseXmlConfigData
	{
        //NPC类型
        public const int TYPE_NORMAL = 1;
        public const int TYPE_GUIDE_WALL = 2;
        public const int TYPE_BUILDING_ENTRY = 3;
        public const int TYPE_BUILDING_EXIT = 4;
        public const int TYPE_FUNCTION_NPC = 5;
        public const int TYPE_PK_FIGHT_NPC = 6;
        public const int TYPE_TASK_NPC = 7;
        public const int TYPE_TREASURE = 8;
        public const int TYPE_TRIGGER = 9;      //trigger触发类npc, 需要发协议等
        public const int TYPE_YZ_FIGHT_NPC = 10;
        public const int TYPE_YZ_ENTER_NPC = 11;
        public const int TYPE_YZ_ENTER_EXPEDITION = 12;
        public const int TYPE_GUIDE_LOCATION = 13;//打开定位界面
        public const int TYPE_MAGIC_PATH_POINT = 14;
        public const int TYPE_TASK_TALK = 15; //对话spot
        public const int TYPE_LANDING_ENTRY = 16;//登陆入口
        public const int TYPE_TASK_FOLLOW_ENDING = 17; //结束任务时的跟随Spot
        //special type for ignore
        public const int TYPE_CONTINENT = 95;
        public const int SEA_ENTER = 97;        //出海
        public const int TYPE_CITY_ENTER = 98;
        public const int TYPE_COPYSPOT = 99;
        public const int TYPE_ISLAND_BAG_SPOT = 100;
        public const int TYPE_COPY_BAG_BORN_SPOT = 101;
        public const int TYPE_MAGIC_BOX = 102;
        public const int TYPE_EXPEDITION_BOX = 103;
        public const int TYPE_EXPEDITION_NPC = 104;
        public const int TYPE_COPY_CAI_JI = 105;
        public const int TYPE_CITY_QING_LI = 106;
        public const int TYPE_MAGIC_BOX_TASK_NPC = 107;
        public const int TYPE_GNAG_BUSINESS = 108;  //帮派商会
        public const int TYPE_ELITE_SPOT = 109;
        public const int TYPE_DIRECT_ENTER_COPY = 111;
        public const int TYPE_ONCE_TREASURE = 112;
        public const int TYPE_TRANSPORT_SPOT = 113;
        public const int TYPE_ONCE_RANDOM_TREASURE = 114;
        public const int TYPE_SEA_DRIFT_BOTTLE = 115;
        //campus spot 200001 为新生boss 加学院战的点
        public const int TYPE_CAMPUS_SPOT = 200001;
        //学院spot 和新生spot 200201
        public const int TYPE_FRESHMAN_SPOT = 200201;
        //觉醒福地判断
        public const int TYPE_JJC_SPOT = 200301;
        public const int TYPE_ENTER_CAMPUS_SPOT = 200401; 
        public const int TYPE_CAMPUS_SMALLGAME_NEW = 200501;
        /// <summary>
        /// Codes 116 and 117 come after the 2000xx group in the source, but numerically they follow
        /// 115 in the small-number spot range.
        /// </summary>
        public const int TYPE_ENTITY_WANTED_COPY = 116;
        public const int TYPE_ENTITY_NPC_TRIGGER_ENTER = 117;
        /// <summary>
        /// The 301 to 323 block is a separate numbering range from the 1 to 117 spot types and the
        /// 2000xx campus codes, so no value here collides with those.
        /// </summary>
        public const int NPC_TYPE_NPC_POP = 301;
        public const int NPC_TYPE_FAVOUR_NPC = 302;
        public const int NPC_TYPE_FAVOUR_NPC_POP = 303;
        public const int NPC_TYPE_FAVOUR_NPC_POP_DISAPPEAR = 304;
        public const int NPC_TYPE_FAVOUR_NPC_POP_CAVE = 305;
        public const int NPC_TYPE_ONLY_TO_NPC = 306;
        public const int NPC_TYPE_ONLY_TO_NPC_POP = 307;
        public const int NPC_TYPE_CAMPUS_BROTHER = 308;
        public const int NPC_TYPE_CAMPUS_DYNAMIC = 309;
        public const int NPC_TYPE_CAMPUS_ENTRY_EXIT_CITY = 310;
        public const int NPC_TYPE_DYNAMIC = 311;
        public const int NPC_TYPE_HEAD_EFFECT = 312;
        public const int NPC_TYPE_ISLAND_LANDING = 313;
        /// <summary>
        /// This is an alias, so its value is 16, the same as TYPE_LANDING_ENTRY. A switch on
        /// getType() cannot list both names as separate case labels, because C# rejects duplicate
        /// case values.
        /// </summary>
        public const int NPC_TYPE_ISLAND_LAND_NEWPLAYER = TYPE_LANDING_ENTRY;
        public const int NPC_TYPE_KAICHENG_CAMPUS_GATE = 314;
        public const int NPC_TYPE_KAICHENG_ENTRANCE = 315;
        public const int NPC_TYPE_KAICHENG_EXIT = 316;
        public const int NPC_TYPE_KAICHENG_GATE_NORTH = 317;
        public const int NPC_TYPE_KAICHENG_STAR_GATE = 318;
        public const int NPC_TYPE_LIMITED_TIME_NPC = 319;
        public const int NPC_TYPE_NORTH_CANNON = 320;
        public const int NPC_TYPE_RESOURCE_ISLAND_GATE = 321;
        public const int NPC_TYPE_WANTED = 322;
        public const int TYPE_YUN_BIAO = 323;
        //功能ID
        public const int PARAM_SHOP = 1;
        public const int PARAM_EQUIPWARE = 2;       //炼化，附魂
        public const int PARAM_SECRET = 3;          //密藏系统

        //navigation
        public const int LOCATION_SELF = 1;
        public const int LOCATION_PLAYER = 2;

        // func NPC Mediator for Type
        public const int FUNCTION_NPC_BOARD         = 1;
        public const int FUNCTION_NPC_SHOP          = 2;            // 普通商店
        public const int FUNCTION_NPC_AVATAR_SHOP   = 3;            // 时装店

        //NPC头顶三点
        public const int PROMPT_TASK_COMMON = 1;
        public const int PROMPT_TASK_DOING = 4;
        public const int PROMPT_TASK_FINISH = 5;

        //触发类参数
        public const int TRIGGER_PARAM_FOREVER = 0;     //无限次
        public const int TRIGGER_PARAM_ONCE = 1;        //一次
        /// <summary>
        /// These three are static fields, not const, unlike the other codes here. They can be
        /// reassigned at runtime, and they cannot be used as switch case labels. Their values 0, 1
        /// and 2 are the same numbers described on m_trgger_type.
        /// </summary>
        public static int TRIGGER_TYPE_NONE = 0;     //不发协议
        public static int TRIGGER_TYPE_MEDIATOR = 1; //打开mediator
        public static int TRIGGER_TYPE_NOTI = 2;     //发送消息 (NPC协议中管理类型)
 
        /// <summary>
        /// NPCResData.type holds whatever integer the first field of a res entry contains; parse
        /// does not check it against these three codes.
        /// </summary>
        public const int RES_TYPE_ROLE = 1;
        public const int RES_TYPE_EFFECT = 2;
        public const int RES_TYPE_NPC = 3;

		protected string m_name;
        protected RoleConfigData m_roleConfigData;
        protected int m_roleID;
        protected int m_type;
        /// <summary>
        /// Set from m_paramStr with TryParse, so "12" gives 12, while "" or "abc" leaves 0.
        /// </summary>
        protected int m_param;
        /// <summary>
        /// The string fields start as string.Empty, but initData overwrites them with whatever
        /// getXmlAttribute returns.
        /// </summary>
        protected string m_paramStr = string.Empty;
        protected string m_defaultTalk = string.Empty;
        protected bool m_allowEvent;
		protected string m_eventText = string.Empty;
        protected string m_uneventText = string.Empty;
        protected int m_promptLoc;
        protected int m_promptType;
        /// <summary>
        /// Falls back to m_promptType when the prompt attribute has only two parts.
        /// </summary>
        protected int m_promptTypeReverse;
        protected int m_trgger_type;//0 不发协议 1 发送协议打开mediator 2 发送消息广播等处理
		/// <summary>
		/// Stays null when the res attribute is empty. A res value made only of commas, such as
		/// ",", creates the list but adds nothing, so callers can get either null or an empty list.
		/// </summary>
		protected List<NPCResData> m_resList;
        /// <summary>
        /// Both area vectors stay at zero when the area attribute is absent.
        /// </summary>
        protected Vector3 m_resSize = Vector3.zero;
        protected Vector3 m_resCenter = Vector3.zero;
        protected Vector3 m_pos = Vector3.zero;
        protected int m_islandId;
        protected int m_sceneId;
        protected bool m_bFunNpc;//是否功能npc
        protected string m_defaultTalkAudio = string.Empty;
        private string m_npcAtlasID = string.Empty;    //头顶聊天气泡结果图ID

        /// <summary>
        /// One 3D resource attached to the NPC, parsed from a '|' separated entry: type|res|pos
        /// xyz|rotation xyz|scale xyz.
        /// </summary>
        public class NPCResData
        {
            public int type;
            public string res = string.Empty;
            public Vector3 localPos = Vector3.zero;
            public Vector3 localRotation = Vector3.zero;
            /// <summary>
            /// Defaults to Vector3.one rather than zero, so an entry that omits scale keeps the
            /// resource at its normal size.
            /// </summary>
            public Vector3 localScale = Vector3.one;

            public NPCResData() { }

            public void parse(string config)
            {
                // Trailing fields are optional and keep their defaults (zero position and
                // rotation, unit scale). An entry with a single field is skipped entirely, leaving
                // type 0 and an empty res. A non-numeric field throws FormatException.
                string[] subDataAry = config.Split('|');
                // At least the type and res fields must be present. For example, "3|fx_a|0|1"
                // gives type 3, res "fx_a", localPos (0,1,0), zero rotation and unit scale.
                if (subDataAry != null && subDataAry.Length > 1)
                {
                    int index = 0;
                    // The post-increment walks the array in a fixed order. Fields are positional,
                    // so a later field such as scale can only be given if every field before it is
                    // also written out.
                    this.type = int.Parse(subDataAry[index++]);
                    this.res = subDataAry[index++];
                    if (subDataAry.Length > index) this.localPos.x = float.Parse(subDataAry[index++]);
                    if (subDataAry.Length > index) this.localPos.y = float.Parse(subDataAry[index++]);
                    if (subDataAry.Length > index) this.localPos.z = float.Parse(subDataAry[index++]);

                    if (subDataAry.Length > index) this.localRotation.x = float.Parse(subDataAry[index++]);
                    if (subDataAry.Length > index) this.localRotation.y = float.Parse(subDataAry[index++]);
                    if (subDataAry.Length > index) this.localRotation.z = float.Parse(subDataAry[index++]);

                    if (subDataAry.Length > index) this.localScale.x = float.Parse(subDataAry[index++]);
                    if (subDataAry.Length > index) this.localScale.y = float.Parse(subDataAry[index++]);
                    if (subDataAry.Length > index) this.localScale.z = float.Parse(subDataAry[index++]);
                }
            }
        }

        /// <summary>
        /// The element is passed straight to the base constructor; this class adds nothing at
        /// construction time.
        /// </summary>
        public NPCConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
            
        }

        /// <summary>
        /// Attributes are read independently of each other, so their order here matters only for
        /// the prompt fallback, which needs m_promptType before m_promptTypeReverse is assigned.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            // The raw param string is kept for callers that need text; the int copy stays 0 when
            // the text is empty or not a number, because TryParse is used.
            m_paramStr = ConfigDataUtility.getXmlAttribute(xmlObj, "param");
            if (!string.IsNullOrEmpty(m_paramStr))
            {
                int.TryParse(m_paramStr, out m_param);
            }
            m_trgger_type = ConfigDataUtility.getIntXmlAttribute(xmlObj, "trigger_type");
            m_type = ConfigDataUtility.getIntXmlAttribute(xmlObj, "type");
			// Read through SecurityElement.Attribute, which returns null when the attribute is
			// missing. m_name can therefore be null, unlike the string fields filled through
			// getXmlAttribute.
			m_name = xmlObj.Attribute("name");
            int isFunNpc = ConfigDataUtility.getIntXmlAttribute(xmlObj, "is_fun_npc");
            // Any positive value marks a function NPC; 0 or a negative number clears the flag.
            if (isFunNpc>0)
            {
                m_bFunNpc = true;
            }
            else
            {
                m_bFunNpc = false;
            }

            // Also read through SecurityElement.Attribute, so a missing prompt arrives as null,
            // and the IsNullOrEmpty check skips parsing for it.
            string prompt = xmlObj.Attribute("prompt");
            if (!string.IsNullOrEmpty(prompt))
            {
                // Format is loc|type|reverse. When the third value is absent, reverse falls back
                // to type, so "2|4" gives loc 2, type 4, reverse 4. When the attribute is missing,
                // all three stay 0.
                string[] tempAry = prompt.Split('|');
                if (tempAry.Length > 0)
                {
                    // int.Parse is used here, unlike the TryParse used for param, so an empty or
                    // non-numeric segment such as the first part of "|4" throws FormatException.
                    m_promptLoc = int.Parse(tempAry[0]);
                }
                if (tempAry.Length > 1)
                {
                    m_promptType = int.Parse(tempAry[1]);
                }
                if (tempAry.Length > 2)
                {
                    m_promptTypeReverse = int.Parse(tempAry[2]);
                }
                else
                {
                    m_promptTypeReverse = m_promptType;
                }
            }

            this.m_npcAtlasID = ConfigDataUtility.getXmlAttribute(xmlObj, "npcatlas_id");
            this.m_defaultTalk = ConfigDataUtility.getXmlAttribute(xmlObj, "talk");
            this.m_defaultTalkAudio = ConfigDataUtility.getXmlAttribute(xmlObj, "audio");
            // Only the exact value 1 enables events; 2 or any other nonzero value counts as
            // disabled.
            m_allowEvent = ConfigDataUtility.getIntXmlAttribute(xmlObj, "event") == 1;
            m_eventText = ConfigDataUtility.getXmlAttribute(xmlObj, "event_txt");
            m_uneventText = ConfigDataUtility.getXmlAttribute(xmlObj, "unevent_txt");
            // Format is size xyz followed by center xyz, separated by '|'. Missing components stay
            // 0, so "2|3" gives size (2,3,0) and center (0,0,0).
            string areaConfig = ConfigDataUtility.getXmlAttribute(xmlObj, "area");
            string[] vec3dDataAry;
            if (!string.IsNullOrEmpty(areaConfig))
            {
                vec3dDataAry = areaConfig.Split('|');
                if (vec3dDataAry != null && vec3dDataAry.Length > 0)
                {
                    // Once area is non-empty, the first component is always parsed, so a value
                    // like "|2" throws on the empty size.x segment.
                    m_resSize.x = float.Parse(vec3dDataAry[0]);
                    if (vec3dDataAry.Length > 1)
                    {
                        m_resSize.y = float.Parse(vec3dDataAry[1]);
                    }
                    if (vec3dDataAry.Length > 2)
                    {
                        m_resSize.z = float.Parse(vec3dDataAry[2]);
                    }
                    if (vec3dDataAry.Length > 3)
                    {
                        m_resCenter.x = float.Parse(vec3dDataAry[3]);
                    }
                    if (vec3dDataAry.Length > 4)
                    {
                        m_resCenter.y = float.Parse(vec3dDataAry[4]);
                    }
                    if (vec3dDataAry.Length > 5)
                    {
                        m_resCenter.z = float.Parse(vec3dDataAry[5]);
                    }
                }
            }

            // Resources are separated by ',' and the fields inside each one by '|'. Empty entries,
            // for example from a trailing comma, are skipped. The list stays null when the
            // attribute is empty.
            string config = ConfigDataUtility.getXmlAttribute(xmlObj, "res");
            if (!string.IsNullOrEmpty(config))
            {
                string[] tempAry = config.Split(',');
                if (tempAry != null && tempAry.Length > 0)
                {
                    NPCResData data = null;
                    // The list is only created when it is still null, so running initData twice on
                    // the same object appends the second set of resources after the first.
                    if (m_resList == null)
                    {
                        m_resList = new List<NPCResData>();
                    }
                    for (int i = 0, size = tempAry.Length; i < size; ++i)
                    {
                        if (string.IsNullOrEmpty(tempAry[i]))
                        {
                            continue;
                        }
                        // Each entry gets its own NPCResData, so no two list elements share state.
                        data = new NPCResData();
                        data.parse(tempAry[i]);
                        m_resList.Add(data);
                    }
                }
            }

            // m_pos is passed by ref so the helper can write the parsed components straight into
            // the field.
            ConfigDataUtility.parseVector3(ConfigDataUtility.getXmlAttribute(xmlObj, "pos"), ref m_pos);
            this.m_islandId = ConfigDataUtility.getIntXmlAttribute(xmlObj, "islandId");
            this.m_sceneId = ConfigDataUtility.getIntXmlAttribute(xmlObj, "sceneId");
        }

        protected void initRoleConfigData()
        {
        }

		/// <summary>
		/// initData never assigns m_roleID, so this returns the default 0 unless a subclass writes
		/// the protected field.
		/// </summary>
		public int getRoleID()
		{
			return m_roleID;
		}

        public int getTriggerType()
        {
            return m_trgger_type;
        }

        public int getType()
        {
            return m_type;
        }

        /// <summary>
        /// These getters all return the same m_param; which one applies depends on the NPC type.
        /// </summary>
        public int getCaiJiCopyID()
        {
            return m_param;
        }

        public int getCopyBagID()
        {
            return m_param;
        }

        public int getCopyID()
        {
            return m_param;
        }

        public int getBoxID()
        {
            return m_param;
        }

        public int getEliteSpot()
        {
            return m_param;
        }

        public bool isFunNpc()
        {
            return m_bFunNpc;
        }

        public int getEnterCityID()
        {
            return m_param;
        }

        public int getMagicBoxID()
        {
            return m_param;
        }

        public string getNPCAtlasID()
        {
            return m_npcAtlasID;
        }

        public int getNPCFuncParam()
        {
            return m_param;
        }

        /// <summary>
        /// Returns the text as written. For "12a", this returns "12a" while getNPCFuncParam returns
        /// 0.
        /// </summary>
        public string getNPCFuncParamStr()
        {
            return m_paramStr;
        }

		public string getNpcName()
		{
			return m_name;
		}

        public int getNpcPromptLoc()
        {
            return m_promptLoc;
        }

        public int getNpcPromptType()
        {
            return m_promptType;
        }

        /// <summary>
        /// Equal to getNpcPromptType() whenever the prompt attribute has fewer than three parts.
        /// </summary>
        public int getNpcPromptTypeReverse()
        {
            return m_promptTypeReverse;
        }
        public string getNpcDefaultTalk()
        {
            return m_defaultTalk;
        }

        public bool getAllowEvent()
        {
            return m_allowEvent;
        }

        public string getEventText()
        {
            return m_eventText;
        }
        public string getUnEventText()
        {
            return m_uneventText;
        }

        /// <summary>
        /// Returns the stored List itself, so any change a caller makes to it changes this config's
        /// data. It may also be null, as described on m_resList.
        /// </summary>
        public List<NPCResData> getResList()
        {
            return m_resList;
        }

        /// <summary>
        /// Vector3 is a struct, so the caller gets a copy, and changing the returned value leaves
        /// m_resSize as it is; getResCenter and getPos behave the same way.
        /// </summary>
        public Vector3 getResSize()
        {
            return m_resSize;
        }

        public Vector3 getResCenter()
        {
            return m_resCenter;
        }

        public Vector3 getPos()
        {
            return m_pos;
        }

        /// <summary>
        /// Both ids come from getIntXmlAttribute, so they take whatever value that helper returns
        /// for a missing attribute.
        /// </summary>
        public int getIslandId()
        {
            return m_islandId;
        }

        public int getSceneId()
        {
            return m_sceneId;
        }

        /// <summary>
        /// Read from the "audio" attribute, separate from the "talk" text returned by
        /// getNpcDefaultTalk.
        /// </summary>
        public string getNpcDefaultTalkAudio()
        {
            return m_defaultTalkAudio;
        }
	}	
}

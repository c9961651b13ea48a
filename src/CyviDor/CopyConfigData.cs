/*
 * Holds one copy's configuration, read from a SecurityElement XML node. initData runs after the
 * base class has parsed the node. It fills scalar fields with int.Parse, fills lists through
 * ConfigDataUtility, and turns condition entries into KeyValueVO records split on '|'. The
 * drop_bags attribute is parsed twice: once into the flat m_allDropList, and once through
 * initDropBags, parseTypeDropValues and addDropList into four lazily created dictionaries that
 * getDropBags and getNPCDropBags read later. The getters return the stored lists themselves, so a
 * caller that changes a returned list changes this object. The static helpers classify a copy only
 * by ranges of its ID.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
	public class CopyConfigData : BaseCopyConfigData
	{
		public const int COPY_FIGHT_COND_THREE_STAR = 1;
		public const int MAX_STAR = 3;
		/// <summary>
		/// Inclusive bounds of the ID range that the static getCopyType reports as a tower copy;
		/// for example 4000500 is inside and 4001001 is not.
		/// </summary>
		public const int TOWER_COPY_START = 4000000;
		public const int TOWER_COPY_END = 4001000;

		//子类型
		public const int SUBTYPE_NORMAL = 1;      // 普通
		public const int SUBTYPE_BALANCE = 2;     // 走钢丝
		public const int SUBTYPE_PARKOUR = 3;     // 跑酷
		public const int SUBTYPE_BALANCE_DOUBLE = 4;  // 攻平衡
		public const int COPY_SUBTYPE_PLATFORM = 5;
		public const int COPY_SUBTYPE_PLATFORM_MOVEUP = 6;
		public const int COPY_SUB_TYPE_ARENA = 7;
		public const int COPY_SUB_TYPE_BOAT = 8;
		public const int COPY_SUB_TYPE_CAVE_II = 9;

		//关卡状态
		public const int NOT_START = 0;
		public const int NOT_FINISH = 1;
		public const int FINISH_CHALLENGE = 2;

		public const int COPY_PARAM_CAN_SELECT = 1;
		public const int COPY_SESSION_ESCORTCHAR_MONSTER = 2;

		//副本类型 (getCopyType) 中 CopyDefine 没有的
		public const int COPY_TYPE_CALAMITY_TOWER = 60;
		public const int COPY_TYPE_CHALLENGE = 61;
		public const int COPY_TYPE_DIABLO = 62;
		public const int COPY_TYPE_TEAM_COPY_DIABLO = 63;
		public const int COPY_TYPE_DAY_COPY_TEAM = 64;
		public const int COPY_TYPE_ACTIVITY_TEAM_PVE_HARD = 65;
		public const int COPY_TYPE_PVP_WCBT = 69;
		public const int COPY_TYPE_WAR = 70;
		public const int COPY_TYPE_STAR = 71;
		public const int COPY_TYPE_SKY_TOWER = 72;
		public const int COPY_TYPE_TEAM_ACTIVITY = 73;
		public const int COPY_TYPE_TEAM_COPY = 74;
		public const int COPY_TYPE_WANTED_BACKFLOW = 75;
		public const int COPY_TYPE_WANTED_ENDLESS = 76;
		public const int COPY_TYPE_SPECIAL_HORROR = 77;
		public const int COPY_TYPE_INFINITY = 78;
		public const int COPY_TYPE_PVE = 79;
		public const int COPY_TYPE_ARENA = 80;
		public const int COPY_TYPE_EXPEDITION_SCENARIO = 81;
		public const int COPY_TYPE_EXPEDITION_SCENARIO_TRU3D = 82;
		public const int COPY_TYPE_EXPEDITION_FINAL = 85;
		public const int COPY_TYPE_TOMBED = 86;
		public const int COPY_TYPE_PK_STAR = 87;
		public const int COPY_TYPE_LADDER = 88;
		public const int COPY_TYPE_PK_DYMIC = 89;
		public const int COPY_TYPE_PK_DYMIC_TEAM = 90;
		public const int COPY_TYPE_TEAM_EXPEDITION = 91;
		public const int COPY_TYPE_ESCORT = 92;
		public const int COPY_TYPE_ESCORTCHAR = 93;
		public const int COPY_TYPE_FALLEN = 94;
		public const int COPY_TYPE_NEW_FALLEN = 95;
		public const int COPY_TYPE_NEXT_FALLEN = 96;
		public const int COPY_TYPE_HUNT_MONSTER = 97;
		public const int COPY_TYPE_TRANSPORT = 98;
		public const int COPY_TYPE_GANG_CITY = 99;
		public const int COPY_TYPE_ENERGY = 100;
		public const int COPY_TYPE_BIANFENG = 101;
		public const int COPY_TYPE_TEAM_FAKE = 102;
		public const int COPY_TYPE_COPY_OPERATE = 103;
		public const int COPY_TYPE_OPERA_MASK_OPERATE = 104;
		public const int COPY_TYPE_NEW_HAND_COMPETITION = 105;
		public const int COPY_TYPE_NEW_HAND_PLAYER_TEST = 106;
		// The pet copy played as a small-game scene over the current one (TerrainApplicationController); the pet isle's fight, a level, is CopyDefine.COPY_TYPE_PET.
		public const int COPY_TYPE_PET_COPY = 107;
	
		private string	m_name;          
		private string	m_title;		 
		/// <summary>
		/// initData sets this field and m_PassDesc to String.Empty instead of reading an attribute,
		/// and nothing else in the class assigns them, so after initData getCopyDesc and
		/// getPassDesc return an empty string.
		/// </summary>
		private string	m_desc;			
		private string	m_PassDesc;			
		private int		m_suggestPkPower;
		
		/// <summary>
		/// Read from monster_list and monster_list_num as two separate lists; nothing here ties
		/// their lengths together, so pairing them by index relies on the configuration.
		/// </summary>
		private List<int>	m_vMonsters;		//建议配置
		private List<int>	m_vMonsterCount;
	
	
		private List<int> m_nShowFirstDrop;		//首次显示掉落包
		private List<int> m_nShowtDrop;         //显示掉落包
		private List<int> m_nFirstDrop;         //首次随机掉落包（会作掉落展示）
		private List<int> m_nFirstAllStarDrop;  //首次通关三星随机掉落包（会作掉落展示）
		private List<int> m_nDrap;              //随机掉落包

		private int m_nEnergy;					//消耗耐力
		private int m_nCopyType;				//副本类型
		private int m_nBossID;

		private string m_sAutoTime;				// 关卡扫荡要等待的时间

		private int m_nTeamCopy;                //是否属于组队副本
		private int m_nOpenLevel;               //开启等级
		private int m_nTeamLimit;				//组队人数
		private int m_nCopyLevel;				//副本等级
		private List<List<KeyValuePair>> m_starJudge;

		protected int m_nEnergyLevel;
		protected int m_nGrowLevel;

		private int m_param;

		private int m_nCopyBag;					//结算掉落包
		private int m_nisLand;					//是否登陆副本

		private KeyValueVO m_wipeConsume;		//扫荡消耗

		// pre_id: x1,x2,x3 : x为关卡类型
		//	1: 0 : 无任何限制
		//	1: id : 前置关卡id
		// 	2: id : 前置任务id
		private List<KeyValueVO> m_openConditionList;
		private int m_maxCount;

		private int m_sceneID;

		/// <summary>
		/// Holds one record per non-empty drop_bags entry, keeping only that entry's third and
		/// fourth '|' fields as key and value; the full bag lists for an entry go into the
		/// dictionaries below.
		/// </summary>
		private List<KeyValueVO> m_allDropList;
		/// <summary>
		/// Only addDropList fills these, creating each one the first time it is needed, so each
		/// stays null when drop_bags has no entry of its category; the drop getters check for null
		/// before reading.
		/// </summary>
		private Dictionary<int, List<int>> m_dropCategorys;
		private Dictionary<int, List<int>> m_dropRoles;
		private Dictionary<int, List<int>> m_dropNPCIds;
		private Dictionary<int, List<int>> m_dropNPCUIds;

		/// <summary>
		/// Created together with the object, so the box getters return a count of 0 and -1 instead
		/// of throwing when no list has been parsed.
		/// </summary>
		private List<int> m_boxList = new List<int>();
		private List<int> m_magicBoxList = new List<int>();

		private int m_monsterType;

		public static int MAX_COUNT = 99999;

		/// <summary>
		/// Together these make getFootStep remember its result: after the first call sets the flag,
		/// m_footstep is never fetched again.
		/// </summary>
		private bool m_bHasLoadFootstep;
		private	string m_footstep = string.Empty;
		
		private bool m_autoFight;
		private bool m_noAutoFight;
        private bool m_noMagic;
		
		private int m_hurtDamage;

		private int m_nHostAni;

		private List<int> m_lLemma;

		private List<KeyValuePair> m_fightConditions;

		/// <summary>
		/// These match the key of an entry parsed from pre_id, as the open-condition comment above
		/// describes; getOpenPreCopyID and getOpenTaskID search by them.
		/// </summary>
		public static int OPEN_TYPE_PRE_COPY = 1;
		public static int OPEN_TYPE_TASK = 2;
		private List<KeyValueVO> m_passConditionList;	//过关条件

		public CopyConfigData(System.Security.SecurityElement xmlObj): base(xmlObj)
		{
			m_nType = 2;
			m_starJudge = new List<List<KeyValuePair>>();
			m_vMonsters = new List<int>();
			m_vMonsterCount = new List<int>();
		}
		
		public override void initData(System.Security.SecurityElement xmlObj)
		{
			// The base parsing must come first; the code below then assigns the inherited fields
			// m_copyGateList, m_nSubType, m_loadGrowID and m_copyLimitTime along with this class's
			// own fields.
			base.initData(xmlObj);
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("copy_gate_list"), ref m_copyGateList);
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("monster_list"), ref m_vMonsters);
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("monster_list_num"), ref m_vMonsterCount);
			
			// SecurityElement.Attribute returns null for a missing name, and int.Parse throws on
			// null or on text that is not a whole number, so every attribute read this way must be
			// present and numeric.
			m_nSubType = int.Parse(xmlObj.Attribute("subytype"));
			m_name = xmlObj.Attribute("name");       
			m_title = xmlObj.Attribute("title");     
			m_PassDesc = String.Empty;
			m_desc = String.Empty;   
			m_suggestPkPower = int.Parse(xmlObj.Attribute("suggest_pkpower"));
            
			// 初始化开启条件
			m_openConditionList = new List<KeyValueVO>();
			
			List<string> preIDList = new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("pre_id"), ref preIDList);
			// Each pre_id entry becomes one KeyValueVO; for example, an entry that setKeyValue
			// turns into key 1 and value 1001 makes getOpenPreCopyID return 1001.
			foreach (string openCondition in preIDList)
			{
				KeyValueVO openCond = new KeyValueVO(0, 0);
				openCond.setKeyValue(openCondition, '|');
				m_openConditionList.Add(openCond);
			}
			
			// 初始化扫荡消耗
			string wipeConsume = xmlObj.Attribute("wipe_consume");
			// Always created, so getWipeConsume returns an object after initData even when
			// wipe_consume is absent or empty.
			m_wipeConsume = new KeyValueVO(0, 0);
			m_wipeConsume.setKeyValue(wipeConsume, '|');
			
			m_sceneID = int.Parse(xmlObj.Attribute("scene_id"));
		
		
			m_nShowFirstDrop = new List<int>();
			m_nShowtDrop = new List<int>();
			m_nFirstDrop = new List<int>();
			m_nDrap = new List<int>(); 
	        m_nFirstAllStarDrop = new List<int>();
		
		
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("firstdropbagid"), ref m_nFirstDrop);
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("dropbagid"), ref m_nDrap);
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("first_allstar_drop"), ref m_nFirstAllStarDrop);
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("sfdb"), ref m_nShowFirstDrop);
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("sdb"), ref m_nShowtDrop);


			m_nEnergy = int.Parse(xmlObj.Attribute("need_energy"));

			m_nBossID = int.Parse(xmlObj.Attribute("boss_id"));
			
			m_sAutoTime = xmlObj.Attribute("auto_time");


			m_nOpenLevel = int.Parse(xmlObj.Attribute("open_level"));
			m_nTeamLimit = int.Parse(xmlObj.Attribute("teamlimit"));
			m_nCopyLevel = int.Parse(xmlObj.Attribute("copy_level"));
			m_nCopyBag = int.Parse(xmlObj.Attribute("copybag"));
			m_nisLand = int.Parse(xmlObj.Attribute("islandbag"));

			m_monsterType = int.Parse(xmlObj.Attribute("monster_type"));


			m_loadGrowID = false;
			m_nCopyType = int.Parse(xmlObj.Attribute("type"));
			m_copyLimitTime = int.Parse(xmlObj.Attribute("limit_time"));
			m_nEnergyLevel = int.Parse(xmlObj.Attribute("energy_level"));
			m_nGrowLevel = int.Parse(xmlObj.Attribute("grow_id")); 
			m_param = int.Parse(xmlObj.Attribute("param"));
			m_maxCount = int.Parse(xmlObj.Attribute("max_count"));
			
			// 初始化过关条件
			m_passConditionList = new List<KeyValueVO>();
			List<string> passConditionList = new List<string>();
			// star_condition entries are split on '|' in the same way as pre_id; isInPassCondition
			// then matches on each record's key.
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("star_condition"), ref passConditionList);
			
			foreach (string passCondition in passConditionList)
			{
				KeyValueVO passCond = new KeyValueVO(0, 0);
				passCond.setKeyValue(passCondition, '|');
				
				m_passConditionList.Add(passCond);
			}
			
			m_allDropList = new List<KeyValueVO>();
			// The list is reused here as a fresh buffer for the drop_bags entries.
			passConditionList = new List<string>();
			
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("drop_bags"), ref passConditionList);
			
			foreach (string passCondition in passConditionList)
			{
				// Empty entries are skipped because the indexing below needs at least four fields
				// in each entry.
				if (passCondition.Equals(string.Empty))
				{
					continue;
				}
				KeyValueVO sVO = new KeyValueVO(0, 0);
				
				List<string> keyList = new List<string>();
				// For an entry "1|500|7|9001|9002", this record gets key 7 and value 9001; the
				// first two fields and any bag IDs after the fourth are not kept here.
				ConfigDataUtility.splitLite(passCondition, '|', ref keyList);
				sVO.m_key = int.Parse(keyList[2]);
				sVO.m_value = int.Parse(keyList[3]);
				
				m_allDropList.Add(sVO);
			}

			// The same attribute is parsed a second time: this pass keeps the category in field 0,
			// the target in field 1 and every bag ID from field 3 onward.
			initDropBags(xmlObj.Attribute("drop_bags"));

			// Splits on ',' explicitly; box IDs are later read by index through getBoxId.
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("boxlist"), ',', ref m_boxList);
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("magicboxlist"), ',', ref m_magicBoxList);

			// Only the value 1 turns a flag on; 0, 2 or any other value leaves it false.
			m_autoFight = ConfigDataUtility.getIntXmlAttribute(xmlObj, "autoFight") == 1;
			m_noAutoFight = ConfigDataUtility.getIntXmlAttribute(xmlObj, "noAutoFight") == 1;
            m_noMagic = ConfigDataUtility.getIntXmlAttribute(xmlObj, "noMagic") == 1;
			m_hurtDamage = ConfigDataUtility.getIntXmlAttribute(xmlObj, "hurt_damage");

			m_lLemma = new List<int>();
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("lemma_list"), ref m_lLemma);

			m_nHostAni = ConfigDataUtility.getIntXmlAttribute(xmlObj, "host_ani");
			m_fightConditions = new List<KeyValuePair>();
			// Entries in fight_cond are parsed into KeyValuePair items using the two separators
			// ',' and '|'.
			ConfigDataUtility.parseKeyValuePairList(ConfigDataUtility.getXmlAttribute(xmlObj, "fight_cond"), ref m_fightConditions, ',', '|');
		}

		public List<int> getCopyLemma()
		{
			return m_lLemma;
		}

		/// <summary>
		/// 获取副本的子类型
		/// </summary>
		/// <returns></returns>
		public int getSubType()
		{
			return m_nSubType;
		}

		public int getSceneID()
		{
			return m_sceneID;
		}

		/// <summary>
		/// The first call fixes the result: if configData is given, its footstep is copied in; if
		/// it is null, the value stays empty. Every later call returns that stored string and
		/// ignores its argument, even when a different config is passed.
		/// </summary>
		public override string getFootStep(BaseCopyConfigData configData = null)
		{
			if (!m_bHasLoadFootstep)
			{
				m_bHasLoadFootstep = true;
				if (configData != null)
				{
					m_footstep = configData.getFootStep();
				}
			}
			return m_footstep;
		}

		public int getID()
		{
			return m_id;
		}

		public string getCopyName()
		{
			return m_name;
		}

		public string getTitle()
		{
			return m_title;
		}

		public string getCopyDesc()
		{
			return m_desc;
		}

		public int GetHostAni()
		{
			return m_nHostAni;
		}

		public string getPassDesc()
		{
			return m_PassDesc;
		}

		public int getSuggestPKPower()
		{
			return m_suggestPkPower;
		}
		
		/// <summary>
		/// The type is decided from the ID alone and can only be tower or single: 4000000 gives
		/// COPY_TYPE_TOWER (2) and 3999999 gives COPY_TYPE_SINGLE (1). The instance getCopyType
		/// below returns the configured type attribute instead.
		/// </summary>
		public static int getCopyType(int copyid)
		{
			if (copyid >= TOWER_COPY_START && copyid <= TOWER_COPY_END)
			{
				return (int)CopyDefine.COPY_TYPE_TOWER;
			}
			
			return (int)CopyDefine.COPY_TYPE_SINGLE;
		}

		/// <summary>
		/// Returns the value of the first open condition whose key is OPEN_TYPE_PRE_COPY, or 0 when
		/// there is none; later matches are ignored.
		/// </summary>
		public int getOpenPreCopyID()
		{
			foreach (KeyValueVO kv in m_openConditionList)
			{
				if (kv.m_key == OPEN_TYPE_PRE_COPY)
				{
					return kv.m_value;
				}
			}
			return 0;
		}
		
		public KeyValueVO getWipeConsume()
		{
			return m_wipeConsume;
		}

		/// <summary>
		/// Works like getOpenPreCopyID but matches key OPEN_TYPE_TASK; returns 0 when no task
		/// condition exists.
		/// </summary>
		public int getOpenTaskID()
		{
			foreach (KeyValueVO kv in m_openConditionList)
			{
				if (kv.m_key == OPEN_TYPE_TASK)
				{
					return kv.m_value;
				}
			}
			return 0;
		}

		public List<KeyValueVO> getOpenCondition()
		{
			return m_openConditionList;
		}
		
		public List<KeyValueVO> getPassConditionList()
		{
			return m_passConditionList;
		}
		
		/// <summary>
		/// Does a linear search over the parsed star_condition records and compares only the key,
		/// so the value part of each record plays no role.
		/// </summary>
		public bool isInPassCondition(int key)
		{
			foreach (KeyValueVO v in m_passConditionList)
			{
				if (v.m_key == key)
				{
					return true;
				}
			}
			return false;
		}
		
		public List<KeyValueVO> getAllMonsterDropList()
		{
			return m_allDropList;
		}
		
		public List<int> getMonsterList()
		{
			return m_vMonsters;
		}
		
		public List<int> getMonsterNum()
		{
			return m_vMonsterCount;
		}

		public List<int> getFirstDropBag()
		{
			return m_nFirstDrop;
		}
		
		public List<int> getFirstAllStarDropBag()
		{
			return m_nFirstAllStarDrop;
		}

		public List<int> getDropBag()
		{
			return m_nDrap;
		}

		public List<int> getShowDropBag()
		{
			return m_nShowtDrop;
		}

		public List<int> getFirstShowDropBag()
		{
			return m_nShowFirstDrop;
		}

		public int needEnergy()
		{
			return m_nEnergy;
		}

		/// <summary>
		/// 判断副本是否是精英副本 
		/// </summary>
		/// <param name="copyid"></param>
		/// <returns></returns>
		public static bool isEliteCopy(int copyid)
		{
			// Both bounds are inclusive: 20000000 and 30000000 both count as elite.
			if (copyid >= 20000000 && copyid <= 30000000)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 判断副本是否是主线副本
		/// </summary>
		/// <param name="copyid"></param>
		/// <returns></returns>
		public static bool isMainCopy(int copyid)
		{
			// Checks two inclusive ranges: 10000 to 50000 and 70000 to 79999. For example, 50000
			// returns true, 60000 returns false and 75000 returns true.
			if (copyid >= 10000 && copyid <= 50000)
			{
				return true;
			}
			
			if(copyid >= 70000 && copyid <= 79999)
			{
				return true;
			}
			
			return false;
		}

		public int getCopyType()
		{
			return m_nCopyType;
		}

		public int getBossID()
		{
			return m_nBossID;
		}

		public string needTime()
		{
			return m_sAutoTime;
		}

		public int getCopyID()
		{
			return m_id;
		}

		public int getIslandID()
		{
			return m_nisLand;
		}

		public int getCopyBag()
		{

			return m_nCopyBag;
		}

		public int getOpenLevel()
		{
			return m_nOpenLevel;
		}

		public int getCopyLevel()
		{
			return m_nCopyLevel;
		}

		public List<List<KeyValuePair>> getStarConditionList()
		{

			return m_starJudge;
		}

		public int getEnergyLevel()
		{
			return m_nEnergyLevel;
		}

		public int getMaxcount()
		{
			return m_maxCount;
		}

		public int getParam()
		{
			return m_param;
		}

		public int getGrowID()
		{
			return m_nGrowLevel;
		}

		public int getGrowIDLevel()
		{
			return m_nCopyLevel;
		}



		/// <summary>
		/// Collects bags from two sources: first the bags listed under the target's config ID, then
		/// those listed under its unique ID. If both exist, the result holds both; if neither
		/// exists, it is empty. A new list is returned each time.
		/// </summary>
		public List<int> getDropBags(int configID, int uniqueID)
		{
			List<int> allDropBag = new List<int>();
			if (m_dropCategorys != null)
			{
				if (m_dropCategorys.ContainsKey(configID))
				{
					if (m_dropCategorys[configID] != null)
					{
                        allDropBag.AddRange(m_dropCategorys[configID]);
					}
				}
			}
			
			if (m_dropRoles != null)
			{
				if (m_dropRoles.ContainsKey(uniqueID))
				{
					if (m_dropRoles[uniqueID] != null)
					{
                        allDropBag.AddRange(m_dropRoles[uniqueID]);
					}
				}
			}

			return allDropBag;
		}

		/// <summary>
		/// The UID entry takes precedence. As soon as npcUId is a key, only its bags are returned
		/// and the NPC ID lookup is skipped, even when that UID's list is empty.
		/// </summary>
		public List<int> getNPCDropBags(int npcId, int npcUId)
		{
			List<int> allDropBag = new List<int>();
			
			if (m_dropNPCUIds != null)
			{
				if (m_dropNPCUIds.ContainsKey(npcUId))
				{
					if (m_dropNPCUIds[npcUId] != null)
					{
                        allDropBag.AddRange(m_dropNPCUIds[npcUId]);
					}
					return allDropBag;
				}
			}
			
			if (m_dropNPCIds != null)
			{
				if (m_dropNPCIds.ContainsKey(npcId))
				{
					if (m_dropNPCIds[npcId] != null)
					{
                        allDropBag.AddRange(m_dropNPCIds[npcId]);
					}
				}
			}
			
			return allDropBag;
		}

        /// <summary>
        /// Each comma-separated entry is handed to parseTypeDropValues on its own; a null or empty
        /// attribute adds nothing.
        /// </summary>
        protected void initDropBags(string value)
        {
			if (string.IsNullOrEmpty(value))
			{
				return;
			}
			
			string[] entries = value.Split(',');
			if (entries == null || entries.Length <= 0)
			{
				return;
			}
			
			int size = entries.Length;
			for (int i = 0; i < size; i++)
			{
				parseTypeDropValues(entries[i]);
			}
        }

		/// <summary>
		/// An entry with fewer than four '|' fields is ignored. Field 0 selects the dictionary,
		/// field 1 is its key, field 2 is not read, and fields 3 onward are the bag IDs; for
		/// example, "1|500|7|9001|9002" adds [9001, 9002] under config ID 500.
		/// </summary>
		protected void parseTypeDropValues(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return;
			}

			string[] vList = value.Split('|');

			if (vList == null || vList.Length < 4)
			{
				return;
			}

			int type = int.Parse(vList[0]);
			int typeValue = int.Parse(vList[1]);

			List<int> dropList = new List<int>();

			int size = vList.Length;
			
			// Starts at field 3 and skips empty fields, so a trailing '|' adds no bag.
			for (int i = 3; i < size; ++i)
			{
				if (string.IsNullOrEmpty(vList[i]))
				{
					continue;
				}
				dropList.Add(int.Parse(vList[i]));
			}

			addDropList(type, typeValue, dropList);
		}

        /// <summary>
        /// Routes a parsed list by the CopyDefine.DROP_CATEGORY_* values; any other type is dropped
        /// without error. When the same target appears in several entries, the lists are joined in
        /// the order they were read.
        /// </summary>
        protected void addDropList(int type, int typeValue, List<int> dropList)
        {
            if (type == (int)CopyDefine.DROP_CATEGORY_ROLE_CONFIG)
            {
				if (m_dropCategorys == null)
				{
					m_dropCategorys = new Dictionary<int, List<int>>();
				}
				if (m_dropCategorys.ContainsKey(typeValue))
				{
                    // Inserting at Count appends, so the bags of earlier entries keep their place
                    // at the front.
                    m_dropCategorys[typeValue].InsertRange(m_dropCategorys[typeValue].Count, dropList);
				}
				else
				{
					// The list object itself is stored as the first list for this key, so later
					// entries for the same key extend that same object.
					m_dropCategorys.Add(typeValue, dropList);
				}
            }
            else if (type == (int)CopyDefine.DROP_CATEGORY_ROLE_UID)
            {
				if (m_dropRoles == null)
				{
					m_dropRoles = new Dictionary<int, List<int>>();
				}
				if (m_dropRoles.ContainsKey(typeValue))
				{
                    m_dropRoles[typeValue].InsertRange(m_dropRoles[typeValue].Count, dropList);
				}
				else
				{
					m_dropRoles.Add(typeValue, dropList);
				}
            }
            else if (type == (int)CopyDefine.DROP_CATEGORY_NPC_ID)
            {
				if (m_dropNPCIds == null)
				{
					m_dropNPCIds = new Dictionary<int, List<int>>();
				}
				if (m_dropNPCIds.ContainsKey(typeValue))
				{
                    m_dropNPCIds[typeValue].InsertRange(m_dropNPCIds[typeValue].Count, dropList);
				}
				else
				{
					m_dropNPCIds.Add(typeValue, dropList);
				}
            }
            else if (type == (int)CopyDefine.DROP_CATEGORY_NPC_UID)
            {
				if (m_dropNPCUIds == null)
				{
					m_dropNPCUIds = new Dictionary<int, List<int>>();
				}
				if (m_dropNPCUIds.ContainsKey(typeValue))
				{
                    m_dropNPCUIds[typeValue].InsertRange(m_dropNPCUIds[typeValue].Count, dropList);
				}
				else
				{
					m_dropNPCUIds.Add(typeValue, dropList);
				}
            }
        }

		/// <summary>
		/// Returns -1 when the index is past the end; a negative index is not checked and reaches
		/// the list indexer, which throws.
		/// </summary>
		public int getBoxId(int index)
		{
			if (index < m_boxList.Count)
			{
				return m_boxList[index];
			}
			return -1;
		}

		public int getBoxCount()
		{
			return m_boxList.Count;
		}

		public List<int> getBoxList()
		{
			return m_boxList;
		}
		
		/// <summary>
		/// Same contract as getBoxId, but over the list parsed from magicboxlist.
		/// </summary>
		public int getMagicBoxId(int index)
		{
			if (index < m_magicBoxList.Count)
			{
				return m_magicBoxList[index];
			}
			return -1;
		}
		
		public int getMagicBoxCount()
		{
			return m_magicBoxList.Count;
		}
		
		public List<int> getMagicBoxList()
		{
			return m_magicBoxList;
		}
		
		public bool getEnableAutoFight()
		{
			return m_autoFight;
		}

		public bool getNoAutoFight()
		{
			return m_noAutoFight;
		}

        public bool getNoMagic()
		{
			return m_noMagic;
		}

		public int getHurtDamage()
		{
			return m_hurtDamage;
		}

		public int getMonsterType()
		{
			return m_monsterType;
		}

		public List<KeyValuePair> getFightConditions()
		{
			return m_fightConditions;
		}
	}
}

/*
 * Holds the runtime state of one role of any RoleType by merging static RoleConfigData, server
 * character records and values computed from them. Config arrives through the constructor and
 * setConfigData. Server data arrives through setCharBaseinfo: a ClientCharBaseInfo for the local
 * player, whose uniqueID equals GameCommonInfo.MY_UID, or a ClientCharPublicInfo for anyone else.
 * Most getters choose between those two records by comparing uniqueID with MY_UID, and
 * setCharBaseinfo creates the attribute, setting, talent, pet, decoration and skill containers
 * that many of them read, so it has to run first. Roles with missile or summon owner info pass
 * level, config, attribute and skill-attack lookups to the owner, and buff and revive bonuses are
 * parts of 10000. Equipped suit, boat, car, airship and behavior models are cached lazily by
 * initAvatarList, where a state of -1 means not yet scanned, 0 means none and 1 means present.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    public class RoleData : BaseDomainData
    {
		/// <summary>
		/// Numbering starts at 1 and each later member counts up, so TYPE_MONSTER is 2 and
		/// TYPE_SYNC_PARTNER is 10. setType casts any int without checking it, so 0 or 11 gives a
		/// value that matches no member and fails every type test in this class.
		/// </summary>
		public enum RoleType : int
		{
			TYPE_PLAYER = 1,
			TYPE_MONSTER,
			TYPE_NPC,
			TYPE_DUMMY,
			TYPE_MISSILE,
			TYPE_DROP,
			TYPE_BOX,
			TYPE_DECORATOR,		// 装饰者
			TYPE_STORY_PLAYER,	// 剧情角色
            TYPE_SYNC_PARTNER   // 同步的玩家
		}
        /// <summary>
        /// Written only by asPKPlayer and read only by isPK; nothing else in this class looks at
        /// it.
        /// </summary>
        protected bool m_isPK = false;
		public float	mpCostInc = 0;	// 释放技能会增加mp消耗
		/// <summary>
		/// Fallback used by the petid property only when the record that matches uniqueID is not
		/// present.
		/// </summary>
		private int					m_configPetID = 0; //宠物静态资料
		/// <summary>
		/// Scratch list that every initAvatarList call clears and refills. getAvatarList hands out
		/// this same list, so a caller that keeps it sees it change on the next scan.
		/// </summary>
		private List<int> 			m_tempAvatarIDList = null;
		private List<int>			m_configAvatarIDList = null;	// 编辑器用
		private RoleClothConfigData	m_suitCfg = null;
		private BoatModelConfigData	m_boatCfg = null;
		private BoatModelConfigData	m_carCfg = null;
		private BoatModelConfigData	m_airshipCfg = null;
		/// <summary>
		/// Arrays indexed by behavior type, from 0 to BEHAVIOR_TYPE_MAX-1. States follow the same
		/// -1/0/1 rule as the suit and carrier states, m_behaviorCfgs holds what the last scan
		/// found, and an m_configBehaviorIDs entry above 0 overrides the scan in getBehaviorConfig.
		/// </summary>
		private int[]				m_behaviorStates = null;
		private BehaviorConfigData[]	m_behaviorCfgs = null;
		private int[]				m_configBehaviorIDs = null;	// 编辑器用
        /// <summary>
        /// -2 means not yet computed. getCanProtectedTime fills it on the first call and returns
        /// the cached value after that, so a later change of multi-role section does not change the
        /// result.
        /// </summary>
        private float m_canProtectedTime = -2f;

		/// <summary>
		/// Buffs reported by the server for this role. getBuffVOValueByType reads them for players
		/// other than the local one, and setBuffs replaces the contents but keeps the same list
		/// object.
		/// </summary>
		protected List<com.bridano.v2.buff.ClientBuffInfo> m_buffs = new List<com.bridano.v2.buff.ClientBuffInfo>();
		/// <summary>
		/// -1 means the equipped avatars have not been scanned, 0 means they were scanned and
		/// nothing of this kind was found, 1 means one was found. Getters call initAvatarList
		/// whenever they see a negative value.
		/// </summary>
		private int m_suitState = -1;
		private int m_boatState = -1;
		private int m_carState = -1;
		private int m_airshipState = -1;
		/// <summary>
		/// An id above 0 makes getBoatModel, getCarModel or getAirshipModel read that id from the
		/// Boat config table instead of using the scanned equipment.
		/// </summary>
		private int m_configBoatId = -1;	// 编辑器用
		private int m_configCarId = -1;	// 编辑器用
		private int m_configAirshipId = -1;	// 编辑器用
		private int m_npcState = 3;//NPC功能状态
        /// <summary>
        /// Cache for getRealModelID, where -1 means not resolved. It is filled only when a suit
        /// model is found, and clearRealModelID resets it.
        /// </summary>
        public int m_realModelID = -1;
        public int nHitCombo = 0;
        public int nMaxCombo = 0;
        public float nComboTime = 0;
        public int nComboBreak = 0;
        /// <summary>
        /// isEnemyPlayer treats groupID 2 as the enemy side.
        /// </summary>
        public int groupID = 0;
        public int subGroupID = 0;

		protected RoleType m_type;
        /// <summary>
        /// The subtype decides several things: forwarding to the summoner in getPkAttrBy and the
        /// skill-attack lookups, which roles setDamageValue ignores, and the HostPet cache level in
        /// getCacheLevel.
        /// </summary>
        protected CopyItemConfig.ItemSubType m_subType = 0;
		protected com.bridano.v2.character.MessageSendCanDrawPeriodEnergyInfo m_awardEnergyMsg = null;
		protected com.bridano.v2.gang.MessageSendCanDrawGangFuLiInfo m_awardGangMsg = null;
		protected int m_keepProtectedState;
		/// <summary>
		/// Also serves as the career. updateBaseInfo and updatePublicInfo overwrite it with
		/// info.career, setCharBaseinfo loads the role config under it, and getRealModelID falls
		/// back to it as a model id.
		/// </summary>
		protected int m_configID;
		protected int m_npcID = -1;
		protected string m_configName = string.Empty;
		protected int m_aiID;
        protected int m_petConfigID;
        protected int m_petQuality;
 
        /// <summary>
        /// Compared with GameCommonInfo.MY_UID throughout to choose between the local player's base
        /// record and another role's public record. setCharBaseinfo assigns it.
        /// </summary>
        public int uniqueID = -1;
        private int m_changeID = -1;

		/// <summary>
		/// setCurrentHP moves the previous m_currentHP here before storing the new value.
		/// saveLastHP copies the current value here without changing it.
		/// </summary>
		private float m_lastHP = 0;
		private float m_currentHP = 0;

		private float m_currentMP = 0;
		private float m_currentSP = 0;
 		/// <summary>
 		/// Running sum of HP changes made through setCurrentHP (new value minus old value), plus
 		/// anything passed to addCheckLostHP. A loss of 150 adds -150. Only resetCheckLostHP clears
 		/// it.
 		/// </summary>
 		private float m_checkLostHP = 0;
		/// <summary>
		/// Grows through increaseTempMPRecover and is replaced by setTempMPRecover; nothing in this
		/// class reduces it over time.
		/// </summary>
		private float m_tempMPRecover = 0;//散气
		/// <summary>
		/// Filled from the GROW_ATTRI config in setConfigData for TYPE_PLAYER only; every other
		/// type keeps 0.
		/// </summary>
		private float m_mpRecover = 0;
		private float m_attackMPRecover = 0;
		private float m_beattackMPRecover = 0;

		private Vector2 m_lastPosition = new Vector2();		
		private int m_currentCity = 0;
		private int m_currentSea = 0;
		private int m_currentScene = 0;
		private int m_lastCopy = 0;

		private int m_lingQiLv = 1;
		private int m_syncLandingID = 0;
		private int m_syncLandingIndex = 0;

		private bool m_enterProtectedState = false;

		public int localZ = 0;

		public bool canSync = true;
		public bool selfBehavior = false;

		private int m_configLevel = -1;		// 如果是-1表示配置文件里的等级无效
		/// <summary>
		/// When m_configHP or m_configMP is not -1, it replaces the attribute-based total in getHP
		/// or getMP. m_initConfigHP holds the snapshot taken by saveInitHP.
		/// </summary>
		private float m_configHP = -1;
		private float m_configMP = -1;
		private float m_configSP = -1;
		private float m_initConfigHP = -1;
		private int m_configEnergyLevel = -1;	// 如果是-1表示配置文件里的体力等级无效
		private int m_configGrowID = -1;		// 如果是-1表示配置文件里的成长ID无效
		private float m_protectedTime = 0;
		private RoleConfigData.ProtecType m_protectedState = RoleConfigData.ProtecType.PROTECT_TYPE_BUBAOHU;

		private string m_nickname = "NICK";
		private int m_configWeaponID = -1;			// 如果是0或-1表示配置文件里的武器ID无效
		protected int m_commonAttackSection = 0;

		/// <summary>
		/// Created in the constructor and never replaced in this class. setRoleWeaponInfo copies
		/// fields into it, so a reference returned by getWeaponInfo stays current.
		/// </summary>
		private com.bridano.v2.item.ClientWeapon m_WeaponInfo = null;
		/// <summary>
		/// Weapon buff pair set by updateWeaponBuff; hasWeaponBuff is true only when both are
		/// non-null.
		/// </summary>
		private WeaponBuffConfigData m_weaponBuffConfig = null;
		private WeaponBuffLvConfigData m_weaponBuffLvConfig = null;
		/// <summary>
		/// Magic-skill caches; each is replaced only when the id or level it was built for changes.
		/// </summary>
		private WeaponBuffConfigData m_magicSkillBuffConfig = null;
		private WeaponBuffLvConfigData m_magicSkillBuffLvConfig = null;
		private CharSkillLevelConfigData m_magicSkillLvConfig = null;

		private int m_lingQiSlot = 0;
		private int m_dayAlivePoints = 0;
		/// <summary>
		/// Award ids already drawn, each stored as a key. It stays null until setAliveDrawList
		/// runs.
		/// </summary>
		private Dictionary<int, bool> m_aliveDrawDic = null;

		private MissileOwnInfo m_missileOwnInfo = null;
		private float m_damageValue = 0;
		private int m_dropID = 0;

		private int m_gateIndex = 0;

		private Vector2 m_transportPoint = Vector2.zero;	// 落地点
		private int m_transportMaxCount = 0;
		private int m_transportGate = 0;					// 0表示橙门，1表示绿门
		private bool m_isFall = false;						// 是否已经摔地上了
		private int m_fallState = -1;						// 摔地上方式 0-正常
		private int m_partnerIndex = -1;					// 0-传送的sp 1-跑动的sp
		private int m_transportCount = 0;					// 摔倒形成绿门个数
		private bool m_needRandomTalk = true;
		private int m_ownerId = -1;						// 宠物真正拥有者

		// ActionConfig
		private RoleConfigData m_mRoleConfigData = null;

		private com.bridano.v2.character.ClientCharBaseInfo 	m_charBaseInfo = null;		// For Myself
		private com.bridano.v2.character.ClientCharPublicInfo 	m_charPublicInfo = null;	// For Other

		private List<int> m_equipTitleList = null;

		private List<int> m_usedGuideIDList = null;

		/// <summary>
		/// Combat attributes keyed by kPKAttr values, filled from info.vAttr and the setPkAttri
		/// methods. It is null until setCharBaseinfo or setPkAttriByDict creates it, so setPkAttri
		/// and getRealPkAttr need one of those to run first.
		/// </summary>
		private Dictionary<int, int> m_pkAttrKeyValueDict = null;

		/// <summary>
		/// Numeric values keyed by kValueType, such as level, gold and the two halves of exp. Only
		/// setCharBaseinfo creates it, and getNumAttriBy and getRoleRankLevel depend on that.
		/// </summary>
		private Dictionary<int, int> m_attrKeyValueDict = null;

		private Dictionary<int, int> m_clientKeyValue = null;//客户端存的某些设置

		/// <summary>
		/// Maps a slot to an item unique id. An empty string or "0" marks an empty slot, and
		/// emptying a slot stores an empty string instead of removing the key.
		/// </summary>
		private Dictionary<int, string> m_PetEquipDic = null;
		private Dictionary<int, string> m_DecorateEquipDic = null;//装饰物

		/// <summary>
		/// Built once by initDefaultSysSetList and copied into m_clientKeyValue while that
		/// dictionary is still empty.
		/// </summary>
		private Dictionary<int, int> m_defaultSysSetClientKvList = null;//客户端默认设置

		private Dictionary<int, int> m_TalantKeyValueDic = null;

		/// <summary>
		/// Skill records keyed by their id, which getSlotSkillDataBy and getSkillBy treat as the
		/// slot. setSkillList adds or merges entries and never removes any.
		/// </summary>
		private Dictionary<int, com.bridano.v2.skill.ClientSkillInfo> m_hostSkillList = null;
		/// <summary>
		/// Attack numbers keyed by real skill id, computed by RoleUtility.getSkillTotleAttact.
		/// updateSkillListAttr also stores each number under the skill's in-sky variant id.
		/// </summary>
		private Dictionary<int, int> m_hostSkillAttackList = null;

		private List<com.bridano.v2.skill.ClientSkillInfo> m_equipMagicSkillList = null;

		/// <summary>
		/// Shou skill records keyed by slot. The attack list beside it is keyed by skill_id
		/// instead.
		/// </summary>
		private Dictionary<int, com.bridano.v2.skill.ClientLingShouSkillInfo> m_hostShouSkillList = null;
		private Dictionary<int, int> m_hostShouSkillAttackList = null;

		/// <summary>
		/// Skill ids reported as open. setOpenSkillList only ever adds to it.
		/// </summary>
		private List<int> m_openSkillList = null;
		private List<int> m_newopenSkillList = null;

		private	Dictionary<int, int> m_actPayDic = null;

		private int					m_mainAttackTarget = 0;
		private float				m_bigSkillDistance = 0;
		private Vector3				m_bigSkillDestination = Vector3.zero;
		private Vector3				m_bigSkillDirection = Vector3.zero;
		private Vector3				m_bigSkillPosition = Vector3.zero;
		private Vector3				m_bigSkillForward = Vector3.zero;
		private float				m_bigSkillAngle = 0;
		/// <summary>
		/// Rebuilt by setSkillList from m_hostSkillList in ascending id order, leaving out
		/// magic-type skills. getSkillsAttackList returns it for players outside the editor, and it
		/// is null before the first setSkillList.
		/// </summary>
		private List<int> 			m_skillAttackList = null;
		private List<int> 			m_skillAttackInSkyList = null;
		/// <summary>
		/// Set by setSkillList when a TYPE_AOYI skill arrives; getUniqueSkillID returns it outside
		/// the editor.
		/// </summary>
		private int 				m_uniqueSkillID = -1;
		private int 				m_uniqueSkillRemainTime = 0;

		private List<int> 			m_skillAttackListForEditor = null;
		private List<int>			m_uniqueSkillListForEditor = null;
		private List<int>			m_uniqueSkillTimeListForEditor = null;

		/// <summary>
		/// Indexed by shou skill slot and holding that slot's skill_id, with gaps padded with 0. In
		/// the editor, initCallSkillList instead fills it with every SHOU_SKILL id.
		/// </summary>
		private List<int> m_callSkillList = null;
		private List<int>			m_magicSkillListForEditor = null;

		// Only In BattleScene
		private bool				m_isSummon = false;
		private SummonOwnInfo		m_summonOwnInfo = null;
		/// <summary>
		/// Fallback gang and band values, used only when neither a base record nor a public record
		/// can take the value. The getters check for a non-zero id or non-empty name here first.
		/// </summary>
		private int					m_configGangID = 0;
		private string				m_configGangName = string.Empty;
		private int					m_configGangJob = 0;
		private int					m_configBandID = 0;
		private string				m_configBandName = string.Empty;

		/// <summary>
		/// Multi-role progression state. m_currentRoleSection is the active section and is null
		/// before the first advance. m_nextRoleSection is the section next2MultiRoleSection will
		/// switch to, and m_nextRoleID is the current section's nextRoleID.
		/// </summary>
		private MultiRoleConfigData	m_currentRoleSection = null;
		private MultiRoleConfigData	m_nextRoleSection = null;
		private int					m_nextRoleID = -1;

		/// <summary>
		/// Built lazily by isSkillOpen. It maps the slot each CHAR_SKILL config reports for the
		/// career to that config's id.
		/// </summary>
		private Dictionary<int, int>	m_defaultSlotSkill;
		protected bool				m_isLeftPlayer = true;
		private List<int>			m_testData;
        /// <summary>
        /// m_type is stored first because setConfigData, called partway through, branches on it.
        /// m_mpRecover and m_attackMPRecover are zeroed before that call, so the values it reads
        /// from the grow config are kept. For player, story player, monster, NPC and dummy types, a
        /// non-null configData that is not a RoleConfigData fails the cast inside setConfigData.
        /// </summary>
        public RoleData(RoleType type = RoleType.TYPE_PLAYER, BaseConfigData configData = null) : base()
		{
			m_type = type;
			m_configID = -1;
			m_aiID = -1;
			m_missileOwnInfo = null;
			m_configMP = -1;
			m_npcID = -1;

			uniqueID = -1;
			m_changeID = -1;
			groupID = 0;
			subGroupID = 0;
            nHitCombo = 0;
            nComboTime = 0;

			canSync = true;
			selfBehavior = false;
			
			m_lastHP = 0f;
			m_currentHP = 0f;
			m_currentMP = 0f;
			m_currentSP = 0f;
			m_checkLostHP = 0f;
			m_mpRecover = 0f;
			m_attackMPRecover = 0;

			m_currentCity = 0;
			m_currentScene = 0;

			m_configLevel = -1;
			m_configHP = -1;
			m_initConfigHP = -1;
			m_configMP = -1;
			m_configSP = -1;
			m_configEnergyLevel = -1;
			m_configGrowID = -1;

			m_protectedTime = 0;
			m_protectedState = RoleConfigData.ProtecType.PROTECT_TYPE_BUBAOHU;
			m_keepProtectedState = 0;
			m_missileOwnInfo = null;
			m_summonOwnInfo = null;

			m_aiID = -1;

			m_damageValue = 0;

			m_dropID = 0;

			m_gateIndex = 0;

			m_transportMaxCount = 0;
			m_transportGate = 0;

			localZ = 0;

			m_enterProtectedState = false;

			m_configWeaponID = -1;
			// The weapon object exists from construction on, so setRoleWeaponInfo can copy into it
			// without creating one.
			m_WeaponInfo = new com.bridano.v2.item.ClientWeapon();
			m_WeaponInfo.weaponid = 0;

			m_isFall = false;
			m_fallState = -1;
			m_partnerIndex = -1;
			m_transportCount = 0;

			m_needRandomTalk = true;
			m_ownerId = -1;

			m_damageValue = 0;
			nMaxCombo = 0;
			nComboBreak = 0;

			m_mRoleConfigData = null;

			setConfigData(configData);

			m_commonAttackSection = 0;
			
			m_nickname = "NICK";

			m_uniqueSkillID = -1;
			m_uniqueSkillRemainTime = 0;
			// The guide, title and activity-pay lists are created here because updateBaseInfo and
			// the title methods use them directly. The attribute and equipment dictionaries are
			// created later, in setCharBaseinfo.
			m_usedGuideIDList = new List<int>();
			m_newopenSkillList = new List<int>();
			m_actPayDic = new Dictionary<int, int>();
			m_equipTitleList = new List<int>();
			m_behaviorStates = new int[(int)BehaviorConfigData.BEHAVIOR_TYPE_MAX];
			m_behaviorCfgs = new BehaviorConfigData[(int)BehaviorConfigData.BEHAVIOR_TYPE_MAX];
			m_configBehaviorIDs = new int[(int)BehaviorConfigData.BEHAVIOR_TYPE_MAX];
			// Every behavior slot starts unscanned (-1), with no config and no editor override
			// (0).
			for (int ii = (int)BehaviorConfigData.BEHAVIOR_TYPE_MAX, jj = 0; jj < ii; ++jj)
			{
				m_behaviorStates[jj] = -1;
				m_behaviorCfgs[jj] = null;
				m_configBehaviorIDs[jj] = 0;
			}
			m_configGangID = 0;
			m_configGangName = string.Empty;
			m_configGangJob = 0;
			m_configBandID = 0;
			m_configBandName = string.Empty;
		}
        ~RoleData()
        {

        }
		public void asPKPlayer(bool isPK = true)
        {
            m_isPK = isPK;
        }
		public bool isPK()
        {
            return m_isPK;
        }

		public void setConfigID(int v)
		{
			m_configID = v;
		}

		public int getConfigID()
		{
			return m_configID;
		}

		/// <summary>
		/// Resolution order: the cached m_realModelID first. Next, the suit model from
		/// getSuitModel, written into the cache through ref. With no suit and m_configID at -1, the
		/// role config's model id is used; with no suit and a config id set, m_configID itself is
		/// returned. Only a suit model is cached, so a player with no suit and m_configID 2 gets 2,
		/// recomputed on every call.
		/// </summary>
		public int getRealModelID()
		{
			if (m_realModelID != -1)
            {
				return m_realModelID;
            }
            
            if (!getSuitModel(ref m_realModelID))
            {
                m_realModelID = -1;
            }

            if(m_realModelID == -1 && m_configID == -1 && getRoleConfig() != null)
            {
                return getRoleConfig().getModelID();
            }
            else if (m_realModelID == -1 && m_configID != -1)
            {
                return m_configID;
            }

            return m_realModelID;
		}
		
		/// <summary>
		/// Returns the model id, negated when it is a role suit model that should not be shown in
		/// the current scene; callers tell the two cases apart by sign. For players, ids 1, 2 and 3
		/// are replaced by fixed model ids with a warning about missing avatar data. A non-player
		/// with a suit model always gets the negative id, so 911001 becomes -911001.
		/// </summary>
		public int getRealModelIDByScene()
		{
			int modelID = getRealModelID();
			if (getType() == RoleType.TYPE_PLAYER)
			{
                if (modelID == 1)
                {
                    DebugInfo.LogWarning("Miss avatar data with configID:" + modelID);
                    modelID = 911001;
                }
                else if (modelID == 2)
                {
                    DebugInfo.LogWarning("Miss avatar data with configID:" + modelID);
                    modelID = 921001;
                }
                else if (modelID == 3)
                {
                    DebugInfo.LogWarning("Miss avatar data with configID:" + modelID);
                    modelID = 931001;
                }
			}
            if (ConfigDataManagerCenter.isRoleSuitModel(modelID))
            {
                if (getType() == RoleType.TYPE_PLAYER)
                {
	                if (uniqueID == GameCommonInfo.MY_UID)
	                {
	                    int t_sceneType = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType();
	                    switch (t_sceneType)
	                    {
	                        case 2:
	                            return modelID;
	                        case 7:
	                        case 6:
	                        case 9:
	                            {
	                                // For the local player, scene types 6, 7 and 9 keep the suit
	                                // only inside a copy part. Otherwise the break reaches the
	                                // negated return at the end.
	                                if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData != null)
	                                {
                                        return modelID;
	                                }
	                                break;
	                            }
	                    }
	                }
	                else
	                {
	                    // Other players take the scene type from the scene config of their own
	                    // current scene, not from the terrain controller. A suit model stays
	                    // positive only for types 2, 6, 7 and 9.
	                    SceneConfigData scd = ConfigDataManagerCenter.getInstance().getData(10, getCurrentScene()) as SceneConfigData;
	                    if (scd != null)
	                    {
	                        if (scd.getType() == 2 ||
	                            scd.getType() == 7 ||
	                            scd.getType() == 6 ||
								scd.getType() == 9)
	                        {
	                            return modelID;
	                        }
	                    }
	                }
                }
                return -modelID;
            }
            return modelID;
		}
		/// <summary>
		/// Also resets the suit scan state, so the next getSuitModel rescans the avatars. Carrier
		/// and behavior caches are left as they are.
		/// </summary>
		public void clearRealModelID()
		{
			m_realModelID = -1;
			m_suitState = -1;
			m_suitCfg = null;
		}
		public int getNpcID()
		{
			return m_npcID;
		}

		public void setNpcID(int value)
		{
			m_npcID = value;
		}
		
		/// <summary>
		/// Copies the fields into this role's own MissileOwnInfo, created on first use, so later
		/// edits to the caller's object do not carry over. The role and mediator objects it points
		/// to are shared, not copied. A null info throws NullReferenceException.
		/// </summary>
		public void setMissileOwnInfo(MissileOwnInfo info)
		{
			if (m_missileOwnInfo == null)
			{
				m_missileOwnInfo = new MissileOwnInfo();
			}
			m_missileOwnInfo.ownSkillID = info.ownSkillID;
			m_missileOwnInfo.ownParentSkillID = info.ownParentSkillID;
			m_missileOwnInfo.ownRoleData = info.ownRoleData;
			m_missileOwnInfo.ownDataMediator = info.ownDataMediator;
			m_missileOwnInfo.ownStartSkillInfoConfigData = info.ownStartSkillInfoConfigData;
			m_missileOwnInfo.customSkillID = info.customSkillID;
		}

		public MissileOwnInfo getMissileOwnInfo()
		{
			return m_missileOwnInfo;
		}
		
		/// <summary>
		/// Same copy-in pattern as setMissileOwnInfo, for summons.
		/// </summary>
		public void setSummonOwnInfo(SummonOwnInfo info)
		{
			if (m_summonOwnInfo == null)
			{
				m_summonOwnInfo = new SummonOwnInfo();
			}
			m_summonOwnInfo.ownRoleData = info.ownRoleData;
			m_summonOwnInfo.ownDataMediator = info.ownDataMediator;
			m_summonOwnInfo.skillID = info.skillID;
		}
		public SummonOwnInfo getSummonOwnInfo()
		{
			return m_summonOwnInfo;
		}

        /// <summary>
        /// Null is ignored. For player, story player, monster, NPC and dummy types, the config is
        /// cast to RoleConfigData and given its multi-role table when one is registered under its
        /// id. When that produces a section dictionary, section 1 becomes the next section to
        /// enter. Players also read their three MP recovery rates from the GROW_ATTRI config with
        /// the same id.
        /// </summary>
        public override void setConfigData(BaseConfigData configData)
        {
            if (configData == null) {
                return;
            }

            base.setConfigData(configData);

			if (m_type == RoleType.TYPE_PLAYER || 
				m_type == RoleType.TYPE_STORY_PLAYER || 
				m_type == RoleType.TYPE_MONSTER || 
				m_type == RoleType.TYPE_NPC ||
				m_type == RoleType.TYPE_DUMMY)
			{
				m_mRoleConfigData = (RoleConfigData)configData;
				Dictionary<int, MultiRoleConfigData>	pCfgTable = null;
				bool	bHasMultiCfg = ConfigDataManagerCenter.dictMultiRoleConfigHelper().ContainsKey(m_mRoleConfigData.getId());
				if (bHasMultiCfg)
				{
					pCfgTable = ConfigDataManagerCenter.dictMultiRoleConfigHelper()[m_mRoleConfigData.getId()];
				}
				m_mRoleConfigData.parseMultiRoleConfigData(bHasMultiCfg, pCfgTable);
				if (m_mRoleConfigData.getMultiRoleDictionary() != null)
				{
					m_nextRoleSection = m_mRoleConfigData.getMultiRoleDictionary()[1];
				}
				if (m_type == RoleType.TYPE_PLAYER)
				{
					GrowAttriConfigData cpConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.GROW_ATTRI, m_mRoleConfigData.getId()) as GrowAttriConfigData;
					if (cpConfig != null)
					{
						m_mpRecover = cpConfig.getMPRecover();
						m_attackMPRecover = cpConfig.getAttackMPRecover();
	                    m_beattackMPRecover = cpConfig.getBeAttackMPRecover();
					}
				}
			}
		}
		public RoleType getType()
		{
			return m_type;
		}
        public void setType(int t)
        {
            m_type = (RoleType)t;
        }
        public void setSubType(CopyItemConfig.ItemSubType subtype)
        {
            m_subType = subtype;
        }
        public CopyItemConfig.ItemSubType getSubType()
        {
            return m_subType;
        }
		public void setAIid(int value)
		{
			m_aiID = value;
		}
		/// <summary>
		/// -1 means no explicit AI was set. The role config's auto AI is used instead, or -1 again
		/// when there is no config.
		/// </summary>
		public int getAIid()
		{
			if (m_aiID == -1)
			{
				if (m_mRoleConfigData == null)
				{
					return -1;
				}
		 		return m_mRoleConfigData.getAutoAI();
			}
			return m_aiID;
		}

        public int getPkAIId()
        {
            if(m_mRoleConfigData == null)
            {
                return -1;
            }
            return m_mRoleConfigData.getPKAI();
        }

		public int getUID()
		{
			return uniqueID;
		}

        public float getCurrentHP()
		{
			return m_currentHP;
		}
		public float getLastHP()
		{
			return m_lastHP;
		}
		public void saveLastHP() 
		{
			m_lastHP = m_currentHP;
		}
		/// <summary>
		/// The order matters. The UI controller first checks the old value, the difference goes
		/// into m_checkLostHP, the old value becomes m_lastHP, and then the new value is stored and
		/// reported. Example: going from 800 to 650 adds -150 to m_checkLostHP and sets m_lastHP to
		/// 800. The new value is not clamped to getHP.
		/// </summary>
		public void setCurrentHP(float v)
		{
			ApplicationControllerCenter.getInstance().uiController.judgeRoleCurHPWrong((int)m_currentHP, uniqueID);
			addCheckLostHP(v - m_currentHP);
			m_lastHP = m_currentHP;
			m_currentHP = v;
			ApplicationControllerCenter.getInstance().uiController.saveRoleCurHP((int)m_currentHP, uniqueID);
		}
		public void addCheckLostHP(float v)
		{
			m_checkLostHP += v;
		}
		public void resetCheckLostHP()
		{
			m_checkLostHP = 0;
		}
		public float getCheckLostHP()
		{
			return m_checkLostHP;
		}
		/// <summary>
		/// Works like setCurrentHP but without last-value or loss tracking, and without clamping.
		/// </summary>
		public void setCurrentMP(float v)
		{
			ApplicationControllerCenter.getInstance().uiController.judgeRoleCurMPWrong((int)m_currentMP, uniqueID);
			m_currentMP = v;
			ApplicationControllerCenter.getInstance().uiController.saveRoleCurMP((int)m_currentMP, uniqueID);
		}
		
		public float getCurrentMP()
		{
			return m_currentMP;
		}

		/// <summary>
		/// Capped at getSP(), which is 49% of max HP, but has no lower bound. With getHP at 1000
		/// the cap is 490, so setting 600 stores 490.
		/// </summary>
		public void setCurrentSP(float v)
		{
			m_currentSP = v;
			if (m_currentSP > getSP())
			{
				m_currentSP = getSP();
			}
		}

		/// <summary>
		/// Adds v and applies the same upper cap. A negative v lowers the value with no floor.
		/// </summary>
		public void increaseSP(int v)
		{
			m_currentSP += v;
			if (m_currentSP > getSP())
			{
				m_currentSP = getSP();
			}
		}

		public float getCurrentSP()
		{
			return m_currentSP;
		}
		
		public Vector2 lastPosition()
		{
			return m_lastPosition;
		}

	    public void removeTitle(int titleid)
		{
			if (m_equipTitleList.Contains(titleid))
			{
				m_equipTitleList.Remove(titleid);
			}
		}	

		public bool isTitleEquip(int titleid)
		{
			if (m_equipTitleList.Contains(titleid))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the first equipped title whose TITLE config has the given type, or 0 if there is
		/// none. Equipped ids without a config are skipped.
		/// </summary>
		public int getEquipTypeTitle(int titleType)
		{
			int titleID = 0;
			foreach(int id in m_equipTitleList)
			{
				TitleConfigData cfg = CDMC.instance.getData(ConfigDataType.TITLE, id) as TitleConfigData;
				if(cfg == null)
				{
					continue;
				}
				else if(cfg.getTitleType() == titleType)
				{
					titleID = id;
					break;
				}
			}
			return titleID;
		}

		public List<int> getEquipTitle()
		{
			return m_equipTitleList;
		}

		/// <summary>
		/// Keeps one equipped title per title type: an equipped title of the same type is removed
		/// and the new one is appended. Titles without a config are ignored. Equipping a title that
		/// is already equipped removes it and adds it again at the end.
		/// </summary>
		public void setTitle(int titleid)
		{
			TitleConfigData cfg = CDMC.instance.getData(ConfigDataType.TITLE, titleid) as TitleConfigData;
			if(cfg == null)
			{
				return;
			}

			int equipTitleID = -1;
			foreach(int id in m_equipTitleList)
			{
				TitleConfigData equipCfg = CDMC.instance.getData(ConfigDataType.TITLE, id) as TitleConfigData;
				if(equipCfg == null)
				{
					continue;
				}
				else if(equipCfg.getTitleType() == cfg.getTitleType())
				{
					equipTitleID = id;
					break;
				}
			}
			// -1 from the search above means no title of this type is equipped, so nothing is
			// removed.
			if(equipTitleID > 0)
			{
				m_equipTitleList.Remove(equipTitleID);
			}
			m_equipTitleList.Add(titleid);
		}
		/// <summary>
		/// Writes to the base record for the local player and to the public record for other roles.
		/// If the matching record is not present, the value is dropped; getEquipFlowerTitle then
		/// returns 0.
		/// </summary>
		public void setFlowerTitle(int v)
        {
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				m_charBaseInfo.flowerTitle = v;
			}
			else if (uniqueID != GameCommonInfo.MY_UID && m_charPublicInfo != null)
			{
				m_charPublicInfo.flowerTitle = v;
			}
        }
		public int getEquipFlowerTitle()
		{
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				return m_charBaseInfo.flowerTitle;
			}
			else if (uniqueID != GameCommonInfo.MY_UID && m_charPublicInfo != null)
			{
				return m_charPublicInfo.flowerTitle;
			}
			return 0;
		}

		public void setCurrentCity(int v)
		{
			m_currentCity = v;
		}
		public int getCurrentCity()
		{
			return m_currentCity;
		}

		public int getCurSeaID()
		{
			return m_currentSea;
		}

		/// <summary>
		/// Copies the scene into the local record's lastsceneid, so the record and this field
		/// agree.
		/// </summary>
		public void setCurrentScene(int v)
		{
			m_currentScene = v;
			if (m_charBaseInfo != null)
			{
				m_charBaseInfo.lastsceneid = v;
			}
		}

		public int getCurrentScene()
		{
			return m_currentScene;
		}

		public void setLastCopy(int v)
		{
			m_lastCopy = v;
		}
		public int getLastCopy()
		{
			return m_lastCopy;
		}

		public void setSyncLandingID(int value)
		{
			m_syncLandingID = value;
		}
		public int getSyncLandingID()
		{
			return m_syncLandingID;
		}

		public void setSyncLandingIndex(int value)
		{
			m_syncLandingIndex = value;
		}
		public int getSyncLandingIndex()
		{
			return m_syncLandingIndex;
		}
		public int getRoleCareerID()
		{
			return 0;
		}

		public float protectedTime()
		{
			return m_protectedTime;
		}
		public void setProtectedTime(float v)
		{
			m_protectedTime = v;
		}

		public RoleConfigData.ProtecType getProtectedState()
		{
			return m_protectedState;
		}

		/// <summary>
		/// candraw is copied every time. starttime, endtime and time are copied only when the
		/// message marks them as specified, so an update that leaves a field out keeps the earlier
		/// value. A null msg throws NullReferenceException.
		/// </summary>
		public void setAwardGangMsg(com.bridano.v2.gang.MessageSendCanDrawGangFuLiInfo msg)
		{
			if (m_awardGangMsg == null)
			{
				m_awardGangMsg = new com.bridano.v2.gang.MessageSendCanDrawGangFuLiInfo();
			}
			m_awardGangMsg.candraw = msg.candraw;
			if (msg.starttimeSpecified)
			{
				m_awardGangMsg.starttime = msg.starttime;
			}
			if (msg.endtimeSpecified)
			{
				m_awardGangMsg.endtime = msg.endtime;
			}
			if (msg.timeSpecified)
			{
				m_awardGangMsg.time = msg.time;
			}
		}
		/// <summary>
		/// Never returns null: an empty message is created on first access.
		/// </summary>
		public com.bridano.v2.gang.MessageSendCanDrawGangFuLiInfo getAwardGangMsg()
		{
			if (m_awardGangMsg == null)
			{
				m_awardGangMsg = new com.bridano.v2.gang.MessageSendCanDrawGangFuLiInfo();
			}
			return m_awardGangMsg;
		}

		/// <summary>
		/// candraw is always copied. The time fields are copied only when marked as specified, so
		/// partial updates keep the older values.
		/// </summary>
		public void setAwardEnergyMsg(com.bridano.v2.character.MessageSendCanDrawPeriodEnergyInfo msg)
		{
			if (m_awardEnergyMsg == null)
			{
				m_awardEnergyMsg = new com.bridano.v2.character.MessageSendCanDrawPeriodEnergyInfo();
			}
			m_awardEnergyMsg.candraw = msg.candraw;
			if (msg.starttimeSpecified)
			{
				m_awardEnergyMsg.starttime = msg.starttime;
			}
			if (msg.endtimeSpecified)
			{
				m_awardEnergyMsg.endtime = msg.endtime;
			}
			if (msg.endtimeSpecified)
			{
				m_awardEnergyMsg.energy = msg.energy;
			}
		}
		/// <summary>
		/// Like getAwardGangMsg, this never returns null.
		/// </summary>
		public com.bridano.v2.character.MessageSendCanDrawPeriodEnergyInfo getAwardEnergyMsg()
		{
			if (m_awardEnergyMsg == null)
			{
				m_awardEnergyMsg = new com.bridano.v2.character.MessageSendCanDrawPeriodEnergyInfo();
			}
			return m_awardEnergyMsg;
		}

		public void setKeepProtectedState(int v)
		{
			m_keepProtectedState = v;
		}
		public int getKeepProtectedState()
		{
			return m_keepProtectedState;
		}

		public void setProtectedState(RoleConfigData.ProtecType v)
		{
			m_protectedState = v;
		}

		/// <summary>
		/// The active multi-role section's protect pair takes precedence over the base config's
		/// pair. A role with no config gets PROTECT_TYPE_BUBAOHU.
		/// </summary>
		public RoleConfigData.ProtecType getCanProtectedType()
		{
			if (m_mRoleConfigData != null)
			{
				if (m_currentRoleSection != null)
				{
					return (RoleConfigData.ProtecType)m_currentRoleSection.protectKeyValue.key;
				}
				return (RoleConfigData.ProtecType)m_mRoleConfigData.getProtectPair().key;
			}
			return RoleConfigData.ProtecType.PROTECT_TYPE_BUBAOHU;
		}

		/// <summary>
		/// The pair's value divided by 1000 as a float, so 2500 becomes 2.5, or 0 without a config.
		/// It is computed once and then served from m_canProtectedTime.
		/// </summary>
		public float getCanProtectedTime()
		{
			if (m_canProtectedTime != -2f)
			{
				return m_canProtectedTime;
			}
			if (m_mRoleConfigData != null)
			{
				if (m_currentRoleSection != null)
				{
					m_canProtectedTime = ((float)m_currentRoleSection.protectKeyValue.value)/1000;
				}
				else
				{
					m_canProtectedTime = ((float)m_mRoleConfigData.getProtectPair().value)/1000;
				}
			}
			else
			{
				m_canProtectedTime = 0;
			}
			return m_canProtectedTime;
		}

		/// <summary>
		/// An explicit m_configHP wins. Otherwise the HP attribute is raised by the UpperMaxAdd
		/// buff percentage and, for the local player outside sync-key mode, by the revive buff.
		/// Both are parts of 10000 and each is truncated to int separately. Example: base 10000,
		/// buff 1500 and revive 500 give 10000 + 1500 + 500 = 12000. With no HP attribute the
		/// result is 0.
		/// </summary>
		public int getHP()
		{
			if (m_configHP != -1)
			{
				return (int)m_configHP;
			}
            if (null != m_pkAttrKeyValueDict && m_pkAttrKeyValueDict.ContainsKey((int)com.bridano.v2.enm.kPKAttr.enmPKAttr_HP))
			{
				int nPerHP = m_pkAttrKeyValueDict[(int)com.bridano.v2.enm.kPKAttr.enmPKAttr_HP];
				int buffPct = getBuffVOValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_UpperMaxAdd, com.bridano.v2.enm.kPKAttr.enmPKAttr_HP);
				float tempf = (float)nPerHP * buffPct / 10000f;
				int buffVal = (int)tempf;
				int revBuffVal = 0;
				if (!ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
				{
					if (uniqueID == GameCommonInfo.MY_UID)
					{
						int reviveBuff = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getReviveBuff((int)com.bridano.v2.enm.kPKAttr.enmPKAttr_HP);
						if (reviveBuff > 0)
						{
							float tempf2 = (float)nPerHP * reviveBuff / 10000f;
							revBuffVal = (int)tempf2;
						}
					}
				}
				nPerHP = nPerHP + buffVal + revBuffVal;
				return nPerHP;
			}
			return 0;
		}

		/// <summary>
		/// Any value other than -1 becomes a fixed override for getHP; setting -1 brings back the
		/// computed total.
		/// </summary>
		public void setHP(int v)
		{
			m_configHP = v;
		}

		/// <summary>
		/// Takes a snapshot of getHP now. getInitHP returns that snapshot, or the live getHP while
		/// no snapshot has been taken.
		/// </summary>
		public void saveInitHP()
		{
			m_initConfigHP = getHP();
		}

		public int getInitHP()
		{
			if (m_initConfigHP == -1)
			{
				return getHP();
			}
			return (int)m_initConfigHP;
		}

		public bool getIsFall()
		{
			return m_isFall;
		}
		public void setIsFall(bool v)
		{
			m_isFall = v;
		}

		public int getFallState()
		{
			return m_fallState;
		}
		public void setFallState(int v)
		{
			m_fallState = v;
		}
		
		public int getPartnerIndex()
		{
			return m_partnerIndex;
		}
		public void setPartnerIndex(int v)
		{
			m_partnerIndex = v;
		}

		public Vector2 getTransportPoint()
		{
			return m_transportPoint;
		}
		public void setTransportPoint(Vector2 v)
		{
			m_transportPoint.Set(v.x, v.y);
		}

		public int getTransportMaxCount()
		{
			return m_transportMaxCount;
		}
		public void setTransportMaxCount(int v)
		{
			m_transportMaxCount = v;
		}

		public int getTransportCount()
		{
			return m_transportCount;
		}
		public void setTransportCount(int v)
		{
			m_transportCount = v;
		}

		public bool getNeedRandomTalk()
		{
			return m_needRandomTalk;
		}
		public void setNeedRandomTalk(bool v)
		{
			m_needRandomTalk = v;
		}

		public int getTransportGate()
		{
			return m_transportGate;
		}
		public void setTransportGate(int v)
		{
			m_transportGate = v;
		}

		public int getOwnerId()
		{
			return m_ownerId;
		}
		public void setOwnerId(int v)
		{
			m_ownerId = v;
		}

		public bool isEnterProtectedState()
		{
			return m_enterProtectedState;
		}

		/// <summary>
		/// A missile uses the config of the role that fired it, through m_missileOwnInfo, which
		/// must be set for that type. Every other role returns its own config, which is null for
		/// types that setConfigData does not cast.
		/// </summary>
		public RoleConfigData getRoleConfig()
		{
			if (m_type == RoleType.TYPE_MISSILE)
			{
				return m_missileOwnInfo.parentOwnRoleData().getRoleConfig();
			}
			return m_mRoleConfigData;
		}

		/// <summary>
		/// Only monsters and players track damage; every other type reads 0.
		/// </summary>
		public float getDamageValue()
		{
			if (m_type != RoleType.TYPE_MONSTER && m_type != RoleType.TYPE_PLAYER)
			{
				return 0f;
			}
			return m_damageValue;
		}

		public void setAlivePoints(int points)
		{
			m_dayAlivePoints = points;
		}
		/// <summary>
		/// Replaces the drawn set so that it holds exactly the given ids.
		/// </summary>
		public void setAliveDrawList(List<int> drawList)
		{
			if (m_aliveDrawDic == null)
			{
				m_aliveDrawDic = new Dictionary<int, bool>();
			}
			m_aliveDrawDic.Clear();
			foreach(int id in drawList)
			{
				m_aliveDrawDic[id] = true;
			}
		}

		/// <summary>
		/// Award ids are compared with the day's points as thresholds. Example with 60 points:
		/// award 80 is not open, and award 50 can be accepted if it is not in the drawn set,
		/// otherwise it is already accepted. Before setAliveDrawList has ever run, every award that
		/// has been reached reports STATE_ACCEPT_YET.
		/// </summary>
		public int getAliveState(int awardid)
		{
			int pts = getAlivePoints();
			if (pts < awardid)
			{
				return AliveAwardConfigData.STATE_NOT_OPEN;
			}
			if (m_aliveDrawDic != null && !m_aliveDrawDic.ContainsKey(awardid))
			{
				return AliveAwardConfigData.STATE_CAN_ACCEPT;
			}
            return AliveAwardConfigData.STATE_ACCEPT_YET;
		}

		public int getAlivePoints()
		{
			return m_dayAlivePoints;
		}
		/// <summary>
		/// Only monsters and players outside the Gunner, BattleMonster and EffectMonster subtypes
		/// record damage. The value is clamped to the range 0 to the role config's protected value.
		/// Going above the cap turns m_enterProtectedState on, and anything at or below it turns it
		/// off. Example with a cap of 300: 450 stores 300 and turns protection on, while 300 stores
		/// 300 and leaves it off.
		/// </summary>
		public void setDamageValue(float value)
		{
			if (m_type != RoleType.TYPE_MONSTER && m_type != RoleType.TYPE_PLAYER)
			{
				return;
			}
			if (m_subType == CopyItemConfig.ItemSubType.Gunner ||
			    m_subType == CopyItemConfig.ItemSubType.BattleMonster ||
			    m_subType == CopyItemConfig.ItemSubType.EffectMonster)
			{
				return;
			}

			m_damageValue = Math.Max(0f, value);
			
			if (m_damageValue > getRoleConfig().getProtectedValue())
			{
				m_damageValue = getRoleConfig().getProtectedValue();
				m_enterProtectedState = true;
			}
			else
			{
				m_enterProtectedState = false;
			}
		}

		public int spRecover()
		{
			return 0;
		}

		public void setSP(int v)
        {
            m_configSP = v;
        }

        /// <summary>
        /// Derived from max HP as (int)(getHP * 0.49), so 1000 HP gives 490.
        /// </summary>
        public int getSP()
		{
			return (int)(getHP() * 0.49f);
		}

		public int hpRecover()
		{
			return 0;
		}

		public float mpRecover()
		{
			return m_mpRecover;
		}

		public void increaseTempMPRecover(float r)
		{
			m_tempMPRecover += r;
		}
		public float tempMPRecover()
		{
			return m_tempMPRecover;
		}
		public void setTempMPRecover(float v)
		{
			m_tempMPRecover = v;
		}
		public void setMp(int value)
		{
			m_configMP = value;
		}

		/// <summary>
		/// Same rules as getHP, using the MP attribute, the MP upper-max buff and the MP revive
		/// buff.
		/// </summary>
		public int getMP()
		{
			if (m_configMP != -1)
			{
				return (int)m_configMP;
			}
			if (null != m_pkAttrKeyValueDict && m_pkAttrKeyValueDict.ContainsKey((int)com.bridano.v2.enm.kPKAttr.enmPKAttr_MP))
			{
				int nPerMP = m_pkAttrKeyValueDict[(int)com.bridano.v2.enm.kPKAttr.enmPKAttr_MP];
				int buffPct = getBuffVOValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_UpperMaxAdd, com.bridano.v2.enm.kPKAttr.enmPKAttr_MP);
				float f_temp = (float)nPerMP * buffPct / 10000f;
				int buffVal = (int)f_temp;
				int revBuffVal = 0;
				if (!ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
				{
					if (uniqueID == GameCommonInfo.MY_UID)
					{
						int reviveBuff = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getReviveBuff((int)com.bridano.v2.enm.kPKAttr.enmPKAttr_MP);
						if (reviveBuff > 0)
						{
							float f_temp2 = (float)nPerMP * reviveBuff / 10000f;
							revBuffVal = (int)f_temp2;
						}
					}
				}
				nPerMP = nPerMP + buffVal + revBuffVal;
				return nPerMP;
			}
			return 0;
		}

		public float attackMPRecover()
		{
			return m_attackMPRecover;
		}
		public float beAttackMPRecover()
		{
			return m_beattackMPRecover;
		}
		public int energyLevel()
		{
			return m_configEnergyLevel;
		}

		public void setEnergyLevel(int value)
		{
			m_configEnergyLevel = value;
		}

		public int growID()
		{
			return m_configGrowID;
		}

		public void setGrowID(int value)
		{
			m_configGrowID = value;
		}

		public void setLevel(int value)
		{
			m_configLevel = value;
		}

		public int getLingQiLevel()
		{
			return m_lingQiLv;
		}
		/// <summary>
		/// Turns LingQi experience into a level through getLQLvConfigBy; a null config from that
		/// lookup throws NullReferenceException.
		/// </summary>
		public void setLingQiConfig(int exp)
		{
			LingQLvConfigData cfg = ConfigDataManagerCenter.getLQLvConfigBy(exp);
			m_lingQiLv = cfg.getLevel();
		}
		
		public void setlingQiSlot(int slot)
		{
			m_lingQiSlot = slot;
		}
		public int getLingQiSlot()
		{
			return m_lingQiSlot;
		}

		/// <summary>
		/// True only when the role config sets both the friction factor and the gravity factor to
		/// -1.
		/// </summary>
		public bool isStaticThing()
		{
			if (getRoleConfig() != null &&
			    getRoleConfig().getFrictionFactor() == -1 &&
			    getRoleConfig().getGravityFactor() == -1)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Reads the config list for m_commonAttackSection, which setCommonAttackSection keeps at
		/// 0. Returns null when there is no config. The remote and in-sky variants below work the
		/// same way.
		/// </summary>
		public List<int> getRunAttackList()
		{
			if (m_mRoleConfigData != null)
			{
				updateCommonAttackSectionInEditor();
				return m_mRoleConfigData.getRunAttackList(m_commonAttackSection);
			}
			return null;
		}

		/// <summary>
		/// A running multi-role section supplies its own common attack list instead of the config
		/// section's list.
		/// </summary>
		public List<int> getCommonAttackList()
		{
			if (m_mRoleConfigData != null)
			{
				if (m_currentRoleSection != null)
				{
					return m_currentRoleSection.commonAttackList;
				}
				updateCommonAttackSectionInEditor();
				return m_mRoleConfigData.getCommonAttackList(m_commonAttackSection);
			}
			return null;
		}

		public List<int> getRemoteAttackList()
		{
			if (m_mRoleConfigData != null)
			{
				updateCommonAttackSectionInEditor();
				return m_mRoleConfigData.getRemoteAttackList(m_commonAttackSection);
			}
			return null;
		}

		public List<int> getCommonAttackInSkyList()
		{
			if (m_mRoleConfigData != null)
			{
				updateCommonAttackSectionInEditor();
				return m_mRoleConfigData.getCommonAttackInSkyList(m_commonAttackSection);
			}
			return null;
		}

		public List<int> getCommonRunAttackInSkyList()
		{
			if (m_mRoleConfigData != null)
			{
				updateCommonAttackSectionInEditor();
				return m_mRoleConfigData.getCommonRunAttackInSkyList(m_commonAttackSection);
			}
			return null;
		}

		/// <summary>
		/// Outside the editor, players use the list setSkillList built from their server skills,
		/// which is null until then. Other roles, and everyone in the editor, use the multi-role
		/// section's list or config section 0.
		/// </summary>
		public List<int> getSkillsAttackList()
		{
			if (!GameCommonInfo.bGameEditor && m_type == RoleType.TYPE_PLAYER)
			{
				return m_skillAttackList;
			}
			if (m_mRoleConfigData != null)
			{
				if (m_currentRoleSection != null)
				{
					return m_currentRoleSection.skillAttackList;
				}
				return m_mRoleConfigData.getSkillsAttackList(0);
			}
			return null;
		}

		/// <summary>
		/// In the editor, the first unique skill from the config is returned, which requires
		/// m_mRoleConfigData. Otherwise the id recorded by setSkillList is returned, -1 by default.
		/// </summary>
		public int getUniqueSkillID()
		{
			if (GameCommonInfo.bGameEditor)
			{
				List<int> uniqueList = m_mRoleConfigData.getUniqueSkillsAttackList();
				if (uniqueList != null && uniqueList.Count > 0)
				{
					return uniqueList[0];
				}
			}
			return m_uniqueSkillID;
		}

		/// <summary>
		/// Freshman guide mode reports a fixed 20000 regardless of the stored time.
		/// </summary>
		public int getUniqueSkillRemainTime()
		{
			if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.FRESHMAN_GUIDE_MODE))
			{
				return 20000;
			}
			return m_uniqueSkillRemainTime;
		}

		public List<int> getSkillsAttackInSkyList()
		{
			if (m_mRoleConfigData != null)
			{
				return m_mRoleConfigData.getSkillsAttackInSkyList(0);
			}
			return null;
		}

		/// <summary>
		/// Editor only: while the list is empty, fills it once with every SHOU_SKILL id in
		/// ascending order. Outside the editor the list stays as the shou skill setters built it.
		/// </summary>
		protected void initCallSkillList()
		{
			if (GameCommonInfo.bGameEditor)
			{
				if (m_callSkillList == null)
				{
					m_callSkillList = new List<int>();
				}
				if(m_callSkillList.Count <= 0)
				{
					Dictionary<int, BaseConfigData> skills = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.SHOU_SKILL);
					if (skills != null)
					{
						foreach(ShouSkillConfigData cd in skills.Values)
						{
							m_callSkillList.Add(cd.getId());
						}
					}
					m_callSkillList.Sort();
				}
			}
		}
		public List<int> getCallSkillList()
		{
			initCallSkillList();
			return m_callSkillList;
		}
		/// <summary>
		/// Out-of-range indexes and a null list both give 0.
		/// </summary>
		public int getCallSkillAt(int index)
		{
			initCallSkillList();
			if (m_callSkillList == null)
			{
				return 0;
			}
			if (index < 0 || index >= m_callSkillList.Count)
			{
				return 0;
			}
			return m_callSkillList[index];
		}
		/// <summary>
		/// Returns -1 when the list is empty or does not contain the id.
		/// </summary>
		public int getCallSkillIndex(int skillID)
		{
			initCallSkillList();
			if (m_callSkillList != null && m_callSkillList.Count > 0)
			{
				return m_callSkillList.IndexOf(skillID);
			}
			return -1;
		}

		public com.bridano.v2.character.ClientCharBaseInfo getCharBase()
		{
			return m_charBaseInfo;
		}
		/// <summary>
		/// The first record is adopted by reference. Later records are merged field by field, only
		/// where a Specified flag is set, so a field left out keeps its old value. The steps after
		/// the merge run for every record: titles, pets, decorations, follow targets, career, scene
		/// and sea, guide steps, attributes, client settings and talents. It writes into
		/// dictionaries that setCharBaseinfo creates before calling it.
		/// </summary>
		private void updateBaseInfo(com.bridano.v2.character.ClientCharBaseInfo info)
        {
            if (m_charBaseInfo == null)
            {
                m_charBaseInfo = info;
            }
            else
            {
	            if (info.nameSpecified)
				{
					m_charBaseInfo.name = info.name;
				}
				if (info.careerSpecified)
				{
					m_charBaseInfo.career = info.career;
				}
				if (info.serverstarttimeSpecified)
				{
					m_charBaseInfo.serverstarttime = info.serverstarttime;
				}
				if (info.charcreatetimeSpecified)
				{
					m_charBaseInfo.charcreatetime = info.charcreatetime;
				}
				if (info.serverlocaltimeSpecified)
				{
					m_charBaseInfo.serverlocaltime = info.serverlocaltime;
				}
				if (info.chartypeSpecified)
				{
					m_charBaseInfo.chartype = info.chartype;
				}
				if (info.maskaroundSpecified)
				{
					m_charBaseInfo.maskaround = info.maskaround;
				}
				if (info.maskchatSpecified)
				{
					m_charBaseInfo.maskchat = info.maskchat;
				}
				if (info.flowerTitleSpecified)
				{
					m_charBaseInfo.flowerTitle = info.flowerTitle;
				}
				if (info.weaponidSpecified)
				{
					m_charBaseInfo.weaponid = info.weaponid;
				}
				if (info.petidSpecified)
				{
					m_charBaseInfo.petid = info.petid;
				}
				// The avatar list is replaced as a whole, and only when the record says it was
				// updated; an empty list with the flag set unequips everything.
				if (info.is_avatarsUpdateSpecified && info.is_avatarsUpdate)
				{
					m_charBaseInfo.avatars.Clear();
					foreach (string uID in info.avatars)
					{
						m_charBaseInfo.avatars.Add(uID);
					}
				}
				if (info.gangidSpecified)
				{
					m_charBaseInfo.gangid = info.gangid;
				}
				if (info.gangidSpecified)
				{
					m_charBaseInfo.gangname = info.gangname;
				}
				if (info.bandidSpecified)
				{
					m_charBaseInfo.bandid = info.bandid;
				}
				if (info.bandnameSpecified)
				{
					m_charBaseInfo.bandname = info.bandname;
				}
				if (info.is_cabinSkillUpdateSpecified && info.is_cabinSkillUpdate)
				{
					m_charBaseInfo.cabinskilllist.Clear();
					foreach (com.bridano.v2.character.AttrKeyValue kv in info.cabinskilllist)
					{
						m_charBaseInfo.cabinskilllist.Add(kv);
					}
				}
				// Gang role skills merge by key: an existing key gets the new value, a new key is
				// appended, and keys not in the update stay as they are.
				foreach (com.bridano.v2.character.AttrKeyValue kv in info.gangroleskilllist)
				{
					com.bridano.v2.character.AttrKeyValue oldkv = m_charBaseInfo.gangroleskilllist.Find(x => x.key == kv.key);
					if (oldkv != null)
					{
						oldkv.value = kv.value;
					}
					else
					{
						m_charBaseInfo.gangroleskilllist.Add(kv);
					}
				}
            }

			// Titles are replaced as a whole only when isupdate_title is set.
			if (info.isupdate_title)
			{
				m_equipTitleList.Clear();
				m_equipTitleList.AddRange(info.vtitle);
			}

			// An empty pet or decoration list means no change, not "unequip all".
			if (info.vEquipPet.Count > 0)
			{
				setEquipPetList(info.vEquipPet);
			}
			if (info.vEquipDecoration.Count > 0)
			{
				setEquipDecorateList(info.vEquipDecoration);
			}

			if (info.followpetuniqueidSpecified)
			{
				setFollowPet(info.followpetuniqueid);
			}
			if(info.followlingshouidSpecified)
			{
				setFollowLingShouID(info.followlingshouid);
			}

			// The career is also the config id that setCharBaseinfo uses to load the role config.
			if (info.careerSpecified)
			{
				m_configID = info.career;
			}
			if (info.lastsceneidSpecified)
			{
				setCurrentScene(info.lastsceneid);
			}
			// The sea id also sets the current city through its SEA_BAG config. If there is no
			// such config the city is unchanged, and debug builds log an error.
			if (info.lastseaidSpecified)
			{
			    info.lastseaid = info.lastseaid;
				m_currentSea = info.lastseaid;
				SeaBagConfigData cfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SEA_BAG, m_currentSea) as SeaBagConfigData;
				if (cfg != null)
				{
					setCurrentCity(cfg.getCityID());
				}
				else if (DebugInfo.DEBUG)
				{
					Debug.LogError("Can't find SeaBagConfigData with id:" + m_currentSea);
				}
			}
			// If the prop step is finished but the house step is not, the house step is added to
			// the incoming list before that list is merged into the used guide ids.
			if (!info.finishedleadlist.Contains((int)GameStepInfo.NEW_GAME_STEP.STEP_FRESH_HOUSE) &&
				info.finishedleadlist.Contains((int)GameStepInfo.NEW_GAME_STEP.STEP_FRESH_HOUSE_PROP))
			{
				info.finishedleadlist.Add((int)GameStepInfo.NEW_GAME_STEP.STEP_FRESH_HOUSE);
			}
			setUsedGuideIDList(info.finishedleadlist);
			// Attribute and value lists overwrite only the keys they carry, and omitted keys keep
			// their earlier values. Level and LingQi value also update the state derived from
			// them.
			foreach (com.bridano.v2.character.AttrKeyValue kv in info.vAttr)
			{
				m_pkAttrKeyValueDict[kv.key] = kv.value;
			}
			foreach (com.bridano.v2.character.AttrKeyValue kv in info.vValue)
			{
				m_attrKeyValueDict[kv.key] = kv.value;
				if (kv.key == (int)com.bridano.v2.enm.kValueType.enmValueType_Level)
				{
					setLevel(kv.value);
				}
				else if (kv.key == (int)com.bridano.v2.enm.kValueType.enmValueType_LingQiValue)
				{
					setLingQiConfig(kv.value);
				}
			}

			// The defaults are built once and copied into the client settings only while those are
			// empty, which is on the first record. Server values then override them key by key.
			if(m_defaultSysSetClientKvList == null)
			{
				initDefaultSysSetList();
			}

			if(m_clientKeyValue.Count == 0)
			{
				 foreach (int key in m_defaultSysSetClientKvList.Keys)
				 {
				     int value = m_defaultSysSetClientKvList[key];
				     m_clientKeyValue[key] = value;
				 }
			}


			foreach (com.bridano.v2.character.AttrKeyValue kv in info.vClient)
			{
				m_clientKeyValue[kv.key] = kv.value;
			}


			foreach (com.bridano.v2.character.AttrKeyValue kv in info.vTalents)
			{
				m_TalantKeyValueDic[kv.key] = kv.value;
			}
			updateCommonAttackSection();
		}

		//单独设置天赋
		public void setTalant(List<com.bridano.v2.character.AttrKeyValue> vTalants)
		{
			foreach (com.bridano.v2.character.AttrKeyValue kv in vTalants)
			{
				m_TalantKeyValueDic[kv.key] = kv.value;
			}
		}


		/// <summary>
		/// Only the local player's base record stores a follow pet unique id; for any other role
		/// this does nothing.
		/// </summary>
		public void setFollowPet(string uid)
		{
			if(GameCommonInfo.MY_UID == uniqueID)
			{
				if(m_charBaseInfo != null)
				{
					m_charBaseInfo.followpetuniqueid = uid;
				}
			}
		}

		/// <summary>
		/// The server value "0" means no pet and is returned as an empty string. Every role other
		/// than the local player also gets an empty string.
		/// </summary>
		public string getMyFollowPetUID()
		{
			if(GameCommonInfo.MY_UID == uniqueID)
			{
				if (m_charBaseInfo != null)
				{
					if (m_charBaseInfo.followpetuniqueid.Equals("0"))
					{
						return string.Empty;
					}
					return m_charBaseInfo.followpetuniqueid;
				}
			}
			return string.Empty;
		}
		/// <summary>
		/// Matches on item base id across all decoration slots. Empty slots and items the item
		/// controller cannot find are skipped. The dictionary exists only after setCharBaseinfo.
		/// </summary>
		public bool isEquipDecorateItemID(int itemiD)
		{
			foreach (string val in m_DecorateEquipDic.Values)
			{
				if (val.Equals(string.Empty))
				{
					continue;
				}
				
				com.bridano.v2.item.ClientItem clientItem = AppCC.instance.itemController.getItem(val);
				if (clientItem == null)
				{
					continue;
				}
				if (clientItem.base_id == itemiD)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The slot is the decoration template type, found through the item's config and the
		/// DECORATION_TEMPLETE table. If any step of that lookup finds nothing, the method returns
		/// without change. Unequipping stores an empty string in the slot.
		/// </summary>
		public void setEquipDecorate(string uid,bool isEquip)
		{
			int lumbersex = 0;
			
			com.bridano.v2.item.ClientItem clientItem = AppCC.instance.itemController.getItem(uid);
			if (clientItem == null)
			{
				return ;
			}
			
			ItemConfigData cfg = ConfigDataManagerCenter.getItemConfig(clientItem.base_id);
			if (cfg == null)
			{
				return ;
			}
			
			DecorateTempleteConfigData templete = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.DECORATION_TEMPLETE, cfg.getDecorateTemplete()) as DecorateTempleteConfigData;
			if(templete == null)
			{
				return ;
			}
			lumbersex = templete.getDeType();

			if(isEquip)
			{
				m_DecorateEquipDic[lumbersex] = uid;
			}
			else
			{
				m_DecorateEquipDic[lumbersex] = string.Empty;
			}
		}

		/// <summary>
		/// List index i goes to slot i; slots past the end of the list keep their previous uid.
		/// </summary>
		public void setEquipDecorateList(List<string> petList)
		{
			for (int i = 0; i < petList.Count; i ++)
			{
				m_DecorateEquipDic[i] = petList[i];
			}
		}

		/// <summary>
		/// A pet can occupy only one slot: its old slot, if it has one, is emptied before the new
		/// slot is set. An empty or "0" uid skips the search.
		/// </summary>
		public void setEquipPet(int slot, string uid)
		{
			int oldslot = getEquipPetSlot(uid);
			if (oldslot >= 0)
			{
				m_PetEquipDic[oldslot] = string.Empty;
			}
			m_PetEquipDic[slot] = uid;
		}

		/// <summary>
		/// Empties every slot first, then fills slots 0 to n-1 from the list.
		/// </summary>
		public void setEquipPetList(List<string> petList)
		{
			m_PetEquipDic.Clear();
			for (int i = 0; i < petList.Count; i ++)
			{
				setEquipPet(i, petList[i]);
			}
		}

		/// <summary>
		/// Uses the same adopt-then-merge scheme as updateBaseInfo, for roles other than the local
		/// player and with fewer fields. Guide steps, pets, decorations, client settings and
		/// talents are not read here.
		/// </summary>
		private void updatePublicInfo(com.bridano.v2.character.ClientCharPublicInfo info)
        {
            if (m_charPublicInfo == null)
            {
                m_charPublicInfo = info;
            }
			else
			{
				if (info.nameSpecified)
				{
					m_charPublicInfo.name = info.name;
				}
				if (info.careerSpecified)
				{
					m_charPublicInfo.career = info.career;
				}
				if (info.channeltypeSpecified)
				{
					m_charPublicInfo.channeltype = info.channeltype;
				}
				if (info.pf_viplevelSpecified)
				{
					m_charPublicInfo.pf_viplevel = info.pf_viplevel;
				}
				if(info.maskchatSpecified)
				{
					m_charPublicInfo.maskchat = info.maskchat;
				}
				if (info.flowerTitleSpecified)
				{
					m_charPublicInfo.flowerTitle = info.flowerTitle;
				}
				if (info.weaponidSpecified)
				{
					m_charPublicInfo.weaponid = info.weaponid;
				}
				if (info.petidSpecified)
				{
					m_charPublicInfo.petid = info.petid;
				}
				if (info.gang_jobSpecified)
				{
					m_charPublicInfo.gang_job = info.gang_job;
				}
				// The numeric avatarids list is replaced whenever is_avatarsUpdate is true. The
				// string avatars list below also requires the Specified flag.
				if(info.is_avatarsUpdate)
				{
					m_charPublicInfo.avatarids.Clear();
					foreach (int uID in info.avatarids)
					{
						m_charPublicInfo.avatarids.Add(uID);
					}
				}
				if (info.followpetidSpecified)
				{
					m_charPublicInfo.followpetid = info.followpetid;
				}
				if(info.followlingshouidSpecified)
				{
					m_charPublicInfo.followlingshouid = info.followlingshouid;
				}
				if (info.is_avatarsUpdateSpecified && info.is_avatarsUpdate)
				{
					m_charPublicInfo.avatars.Clear();
					foreach (string uID in info.avatars)
					{
						m_charPublicInfo.avatars.Add(uID);
					}
				}
				if (info.gangidSpecified)
				{
					m_charPublicInfo.gangid = info.gangid;
				}
				if (info.gangnameSpecified)
				{
					m_charPublicInfo.gangname = info.gangname;
				}
				if (info.bandidSpecified)
				{
					m_charPublicInfo.bandid = info.bandid;
				}
				if (info.bandnameSpecified)
				{
					m_charPublicInfo.bandname = info.bandname;
				}
				// Cabin skills and gang role skills are replaced as a whole on every merge, unlike
				// the key-by-key merge used for the local player.
				m_charPublicInfo.cabinskilllist.Clear();
				foreach (com.bridano.v2.character.AttrKeyValue kv in info.cabinskilllist)
				{
					m_charPublicInfo.cabinskilllist.Add(kv);
				}
				m_charPublicInfo.gangroleskilllist.Clear();
				foreach (com.bridano.v2.character.AttrKeyValue kv in info.gangroleskilllist)
				{
					m_charPublicInfo.gangroleskilllist.Add(kv);
				}
			}

			if (info.isupdate_title)
			{
				m_equipTitleList.Clear();
				m_equipTitleList.AddRange(info.vtitle);
			}

			if (info.careerSpecified)
			{
				m_configID = info.career;
			}
			foreach (com.bridano.v2.character.AttrKeyValue kv in info.vAttr)
			{
				m_pkAttrKeyValueDict[kv.key] = kv.value;
				// The current HP attribute is written straight into m_currentHP, skipping
				// setCurrentHP and its UI calls and loss tracking.
				if (kv.key == (int)com.bridano.v2.enm.kPKAttr.enmPKAttr_CurrHP)
					m_currentHP = kv.value;
			}
			foreach (com.bridano.v2.character.AttrKeyValue kv in info.vValue)
			{
				m_attrKeyValueDict[kv.key] = kv.value;
				if (kv.key == (int)com.bridano.v2.enm.kValueType.enmValueType_Level)
				{
					setLevel(kv.value);
				}
			}
			updateCommonAttackSection();
		}

		public Dictionary<int,int> getPkDic()
		{
			return m_pkAttrKeyValueDict;
		}

		public void maskChat(bool isMask)
		{
			if (m_charBaseInfo != null)
			{
				m_charBaseInfo.maskchat = isMask;
			}
		}

		public bool isMaskChat()
		{
			if (m_charBaseInfo != null)
			{
				return m_charBaseInfo.maskchat;
			}
			return false;
		}

		/// <summary>
		/// Adds the default client settings. Keys 1 to 7 are fixed. Keys 10 and 11 are on unless
		/// the machine level is LOW, key 12 only from GOOD up, and key 13 only from HIGH up, by
		/// enum order. It uses Add, so a second call on the same dictionary throws
		/// ArgumentException; updateBaseInfo calls it only while the field is null.
		/// </summary>
		private void initDefaultSysSetList()
		{
			if(m_defaultSysSetClientKvList == null)
			{
				m_defaultSysSetClientKvList = new Dictionary<int, int>();
			}

			com.bridano.v2.character.AttrKeyValue kv = new com.bridano.v2.character.AttrKeyValue();
			kv.key = 1;
			kv.value = 50;
			m_defaultSysSetClientKvList.Add(kv.key,kv.value);

			kv = new com.bridano.v2.character.AttrKeyValue();
			kv.key = 2;
			kv.value = 0;
			m_defaultSysSetClientKvList.Add(kv.key,kv.value);

			kv = new com.bridano.v2.character.AttrKeyValue();
			kv.key = 3;
			kv.value = 50;
			m_defaultSysSetClientKvList.Add(kv.key,kv.value);

			kv = new com.bridano.v2.character.AttrKeyValue();
			kv.key = 4;
			kv.value = 1;
			m_defaultSysSetClientKvList.Add(kv.key,kv.value);

			kv = new com.bridano.v2.character.AttrKeyValue();
			kv.key = 5;
			kv.value = 0;
			m_defaultSysSetClientKvList.Add(kv.key,kv.value);

			kv = new com.bridano.v2.character.AttrKeyValue();
			kv.key = 6;
			kv.value = 1;
			m_defaultSysSetClientKvList.Add(kv.key,kv.value);

			kv = new com.bridano.v2.character.AttrKeyValue();
			kv.key = 7;
			kv.value = 0;
			m_defaultSysSetClientKvList.Add(kv.key,kv.value);

			kv = new com.bridano.v2.character.AttrKeyValue();
			kv.key = 10;
			kv.value = (GameCommonInfo.nGraphicLevel == GameCommonInfo.MachineLevel.LOW)? 0 : 1;
			m_defaultSysSetClientKvList.Add(kv.key,kv.value);

			kv = new com.bridano.v2.character.AttrKeyValue();
			kv.key = 11;
			kv.value = (GameCommonInfo.nGraphicLevel == GameCommonInfo.MachineLevel.LOW)? 0 : 1;
			m_defaultSysSetClientKvList.Add(kv.key,kv.value);

			kv = new com.bridano.v2.character.AttrKeyValue();
			kv.key = 12;
			kv.value = (GameCommonInfo.nGraphicLevel >= GameCommonInfo.MachineLevel.GOOD)? 1 : 0;
			m_defaultSysSetClientKvList.Add(kv.key,kv.value);

			kv = new com.bridano.v2.character.AttrKeyValue();
			kv.key = 13;
			kv.value = (GameCommonInfo.nGraphicLevel >= GameCommonInfo.MachineLevel.HIGH)? 1 : 0;
			m_defaultSysSetClientKvList.Add(kv.key,kv.value);
		}

		public Dictionary<int, int> getDefaultSysSetSvList()
		{
			return m_defaultSysSetClientKvList;
		}

		/// <summary>
		/// Returns 0 for unknown keys. The dictionary exists only after updateBaseInfo has run
		/// once.
		/// </summary>
		public int getDefaultSysSetValue(int key)
		{
			if (m_defaultSysSetClientKvList.ContainsKey(key))
			{
				return m_defaultSysSetClientKvList[key];
			}
			return 0;
		}

		/// <summary>
		/// Main entry point for server character data. For the local player's uid only a
		/// ClientCharBaseInfo is accepted; anything else is ignored before uniqueID is even set.
		/// Otherwise the uid is stored, each missing container is created, and the record goes to
		/// updateBaseInfo or updatePublicInfo by its runtime type. If no role config exists yet,
		/// one is loaded by m_configID, which that update may have just set from the career.
		/// </summary>
		public void setCharBaseinfo(object info, int uid)
		{
			com.bridano.v2.character.ClientCharBaseInfo cbi = info as com.bridano.v2.character.ClientCharBaseInfo;
			com.bridano.v2.character.ClientCharPublicInfo cpi = info as com.bridano.v2.character.ClientCharPublicInfo;
			if(uid == GameCommonInfo.MY_UID && cbi == null)
			{
				return;
			}
			
			uniqueID = uid;

			if(m_pkAttrKeyValueDict == null)
			{
				m_pkAttrKeyValueDict = new Dictionary<int, int>();
			}
			if(m_attrKeyValueDict == null)
			{
				m_attrKeyValueDict = new Dictionary<int, int>();
			}


			if(m_clientKeyValue == null)
			{
				m_clientKeyValue = new Dictionary<int, int>();
			}

			if(m_TalantKeyValueDic == null)
			{
				m_TalantKeyValueDic = new Dictionary<int, int>();
			}

			if(m_PetEquipDic == null)
			{
				m_PetEquipDic = new Dictionary<int, string>();
			}

			if(m_DecorateEquipDic == null)
			{
				m_DecorateEquipDic = new Dictionary<int, string>();
				// Decoration slots are created up front as empty strings up to MAX_SLOT, so slot
				// lookups and getEquipDecorateCount see every slot.
				for(int i = 0; i < DecorateTempleteConfigData.MAX_SLOT; i ++)
				{
					m_DecorateEquipDic[i] = string.Empty;
				}
			}

			if(m_equipTitleList == null)
			{
				m_equipTitleList = new List<int>();
			}

			if(m_hostSkillList == null)
			{
                m_hostSkillList = new Dictionary<int, com.bridano.v2.skill.ClientSkillInfo>();
			}


			if(m_equipMagicSkillList == null)
			{
				m_equipMagicSkillList = new List<com.bridano.v2.skill.ClientSkillInfo>();
			}

			if(m_hostSkillAttackList == null)
			{
				m_hostSkillAttackList = new Dictionary<int, int>();
			}

			if(m_hostShouSkillAttackList == null)
			{
				m_hostShouSkillAttackList = new Dictionary<int, int>();
			}


			if(m_hostShouSkillList == null)
			{
				m_hostShouSkillList = new Dictionary<int, com.bridano.v2.skill.ClientLingShouSkillInfo>();
			}
			if(m_callSkillList == null)
			{
				m_callSkillList = new List<int>();
			}
			if(m_openSkillList == null)
			{
				m_openSkillList = new List<int>();
			}

			if (cbi != null)
			{
				updateBaseInfo(cbi);
			}
			else if (cpi != null)
			{
				updatePublicInfo(cpi);
			}

			if (m_mRoleConfigData == null)
			{
				m_mRoleConfigData = (RoleConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_DATA_ROLE, m_configID);
			}
		}
		/// <summary>
		/// Chooses the base or public record by uid. Only when that record is not present does it
		/// fall back to m_configPetID, which the setter also writes in that case.
		/// </summary>
		public int petid
		{
			get{
				if(uniqueID == GameCommonInfo.MY_UID)
				{
					if(m_charBaseInfo != null)
					{
						return m_charBaseInfo.petid;
					}
				}
				else
				{
					if(m_charPublicInfo != null)
					{
						return m_charPublicInfo.petid;
					}
				}
				return m_configPetID;
			}
			set{
				if(uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
				{
					m_charBaseInfo.petid = value;
				}
				else if(uniqueID != GameCommonInfo.MY_UID && m_charPublicInfo != null)
				{
					m_charPublicInfo.petid = value;
				}
				else
				{
					m_configPetID = value;
				}
			}
		}

		/// <summary>
		/// Copies the elements, so later changes to the caller's list are not seen here. Passing
		/// null throws ArgumentNullException.
		/// </summary>
		public void setBuffs(List<com.bridano.v2.buff.ClientBuffInfo> buffs)
		{
			m_buffs.Clear();
			m_buffs.AddRange(buffs);
		}

		public List<com.bridano.v2.buff.ClientBuffInfo> getBuffs()
		{
			return m_buffs;
		}

		/// <summary>
		/// A null weapon is logged and ignored. The fields are copied into the existing weapon
		/// object, and only the first buff id, or 0 when there are none, is used to resolve the
		/// weapon buff.
		/// </summary>
		public void setRoleWeaponInfo(com.bridano.v2.item.ClientWeapon weapon)
		{
			if (weapon == null)
			{
				Debug.LogError("Weapon is Null");
				return;
			}
			
			m_WeaponInfo.uniqueid = weapon.uniqueid;
			m_WeaponInfo.status = weapon.status;
			m_WeaponInfo.weaponid = weapon.weaponid;
			m_WeaponInfo.enhance = weapon.enhance;
			m_WeaponInfo.advanced = weapon.advanced;
			m_WeaponInfo.enhance_level = weapon.enhance;
			m_WeaponInfo.buffs.Clear();		// remove old buffers
			m_WeaponInfo.buffs.AddRange(weapon.buffs);
			int buffid = 0;
			if (m_WeaponInfo.buffs.Count > 0)
			{
				buffid = m_WeaponInfo.buffs[0];
			}
			updateWeaponBuff(m_WeaponInfo.weaponid, m_WeaponInfo.enhance_level, buffid);
		}

		/// <summary>
		/// Clears both configs first, so any early return leaves hasWeaponBuff false. No weapon
		/// config stops there; a positive buffid with no WEAPON_BUFF config stops after a debug
		/// log. The level config is looked up from buff id, enhance level, weapon quality and
		/// weapon id.
		/// </summary>
		protected void updateWeaponBuff(int weaponId, int enhance_lv, int buffid)
		{
			m_weaponBuffConfig = null;
			m_weaponBuffLvConfig = null;
			WeaponConfigData weapCfgData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.WEAPON, weaponId) as WeaponConfigData;
			if (weapCfgData == null)
			{
				return;
			}
			m_weaponBuffConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.WEAPON_BUFF, buffid) as WeaponBuffConfigData;
			if (m_weaponBuffConfig == null && buffid > 0)
			{
			    if (DebugInfo.DEBUG)
			    {
			        Debug.LogError(string.Format("找不到对应的WeaponBuffConfig: {0}", buffid));
			    }
				return;
			}
			m_weaponBuffLvConfig = WeaponBuffLvConfigData.getWeaponBuffLvConfigBy(buffid, enhance_lv,
				weapCfgData.getQuality(), weapCfgData.getId());
			if (m_weaponBuffLvConfig == null && buffid > 0)
			{
				return;
			}
		}

		public bool hasWeaponBuff()
		{
			return m_weaponBuffConfig != null && m_weaponBuffLvConfig != null;
		}

		public WeaponBuffConfigData getWeaponBuffConfig()
		{
			return m_weaponBuffConfig;
		}

		public int getWeaponBuffRate()
		{
			if (!hasWeaponBuff())
			{
				return 0;
			}
			return m_weaponBuffLvConfig.getRate();
		}

		/// <summary>
		/// The countdown is zeroed first, so a role with no weapon buff leaves the library with no
		/// time left. With a buff, lifetime and countdown both start at the configured time.
		/// </summary>
		public void updateWeaponBuffDataLibrary(BattleBuffDataLibrary buffData)
		{
			buffData.lifeTimeCountDown = 0;
			if (!hasWeaponBuff())
			{
				return;
			}
			buffData.buffType = BattleBuffDataLibrary.BuffType.Weapon;
			buffData.buffId = m_weaponBuffConfig.getId();
			buffData.attrKey = m_weaponBuffLvConfig.getBuffAttr().m_key;
			buffData.attrValue = m_weaponBuffLvConfig.getBuffAttr().m_value;
			buffData.lifeTime = m_weaponBuffLvConfig.getTime();			// 总时间
			buffData.lifeTimeCountDown = buffData.lifeTime;		// 计时器
			buffData.config = m_weaponBuffConfig;
		}

		/// <summary>
		/// Always null in the editor. Otherwise it follows the first equipped magic skill and is
		/// reloaded only when that skill's id or level differs from the cached config's, so a
		/// level-up is picked up on the next call.
		/// </summary>
		protected void updateMagicSkillLvConfig()
		{
			if (GameCommonInfo.bGameEditor)
			{
				m_magicSkillLvConfig = null;
			}
			else if (m_equipMagicSkillList != null && m_equipMagicSkillList.Count > 0)
			{
				// 检查是否需要重置（需要额外维护，因为技能可能会升级）
				if (m_magicSkillLvConfig == null ||
					m_magicSkillLvConfig.getSkillID() != m_equipMagicSkillList[0].id ||
					m_magicSkillLvConfig.getLevel() != m_equipMagicSkillList[0].level)
				{
						m_magicSkillLvConfig = ConfigDataManagerCenter.getSkillLevelConfig(m_equipMagicSkillList[0].id,
																							m_equipMagicSkillList[0].level);
				}
			}
			else
			{
				m_magicSkillLvConfig = null;
			}
		}
		/// <summary>
		/// Reloaded only when the requested buff id differs from the cached one.
		/// </summary>
		protected void updateMagicSkillBuffConfig(int buffID)
		{
			if (m_magicSkillBuffConfig == null || m_magicSkillBuffConfig.getId() != buffID)
			{
				m_magicSkillBuffConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.WEAPON_BUFF,
																					   buffID) as WeaponBuffConfigData;
			}
		}
		/// <summary>
		/// Reloaded when either the buff id or the level differs from the cached config.
		/// </summary>
		protected void updateMagicSkillBuffLvConfig(int buffID, int level)
		{
			if (m_magicSkillBuffLvConfig == null ||
				m_magicSkillBuffLvConfig.getBuffID() != buffID ||
				m_magicSkillBuffLvConfig.getLevel() != level)
			{
				m_magicSkillBuffLvConfig = WeaponBuffLvConfigData.getWeaponBuffLvConfigByIDLevel(buffID, level);
			}
		}

		/// <summary>
		/// Goes through an equipped magic skill, then its level config, then the buff level config
		/// at the buff level that skill level names. If any step finds nothing, the rate is 0.
		/// </summary>
		public int getMagicSkillBuffRate(int buffID)
		{
			if (getEquipMagicSkillID() <= 0)
			{
				return 0;
			}
			// 检查更新法宝的配置
			updateMagicSkillLvConfig();
			if (m_magicSkillLvConfig == null)
			{
				return 0;
			}
			// 检查更新buff的配置
			updateMagicSkillBuffLvConfig(buffID, m_magicSkillLvConfig.getBuffLevel());
			if (m_magicSkillBuffLvConfig == null)
			{
				return 0;
			}
			return m_magicSkillBuffLvConfig.getRate();
		}

		/// <summary>
		/// Goes through the same steps as getMagicSkillBuffRate and copies the resolved buff into
		/// the library. The countdown is zeroed first, so an early exit leaves no time.
		/// </summary>
		public void updateMagicSkillBuffDataLibrary(int buffID, BattleBuffDataLibrary buffData)
		{
			buffData.lifeTimeCountDown = 0;
			if (getEquipMagicSkillID() <= 0)
			{
				return;
			}
			// 检查更新法宝的配置
			updateMagicSkillLvConfig();

			if (m_magicSkillLvConfig == null)
			{
				return;
			}
			// 检查更新buff的配置
			updateMagicSkillBuffConfig(buffID);
			updateMagicSkillBuffLvConfig(buffID, m_magicSkillLvConfig.getBuffLevel());

			buffData.buffType = BattleBuffDataLibrary.BuffType.MagicSkill;
			buffData.buffId = m_magicSkillBuffConfig.getId();
			buffData.attrKey = m_magicSkillBuffLvConfig.getBuffAttr().m_key;
			buffData.attrValue = m_magicSkillBuffLvConfig.getBuffAttr().m_value;
			buffData.lifeTime = m_magicSkillBuffLvConfig.getTime();
			buffData.lifeTimeCountDown = buffData.lifeTime;
			buffData.config = m_magicSkillBuffConfig;
		}
		
		public com.bridano.v2.item.ClientWeapon getWeaponInfo()
		{
			return m_WeaponInfo;
		}

		/// <summary>
		/// Same record choice as petid. With neither record, a configured weapon id other than -1
		/// is used, otherwise 0.
		/// </summary>
		public int weaponid
		{
			get{
				if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
				{
					return m_charBaseInfo.weaponid;
				}
				else if (uniqueID != GameCommonInfo.MY_UID && m_charPublicInfo != null)
				{
					return m_charPublicInfo.weaponid;
				}
				if (m_configWeaponID != -1)
				{
					return m_configWeaponID;
				}
				return 0;
			}
			set {
				if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
				{
					m_charBaseInfo.weaponid = value;
				}
				else if (uniqueID != GameCommonInfo.MY_UID && m_charPublicInfo != null)
				{
					m_charPublicInfo.weaponid = value;
				}
				else
				{
					m_configWeaponID = value;
				}
			}
		}
		
		/// <summary>
		/// Returns 0 when the record that matches the uid is not present.
		/// </summary>
		public int getCareer()
		{
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				return m_charBaseInfo.career;
			}
			else if (uniqueID != GameCommonInfo.MY_UID && m_charPublicInfo != null)
			{
				return m_charPublicInfo.career;
			}
			return 0;
		}

        /// <summary>
        /// These three build sprite names by combining a fixed prefix with the career number
        /// through StringUtils.combine.
        /// </summary>
        public static string getCareerHeadStr(int career)
        {
            return StringUtils.combine("CareerHead", career);
        }

        public static string getCareerHalfHeadStr(int career)
        {
            return StringUtils.combine("HalfHead", career);
        }
        public static string getCareerIconStr(int career)
        {
            return StringUtils.combine("roleIcon_", career);
        }


        public string getCareerSprieteHeadStr()
        {
            int career = getCareer();
            return getCareerHeadStr(career);
        }

		/// <summary>
		/// Create time, server start time and char type come only from the local player's record;
		/// every other role reads 0.
		/// </summary>
		public int getRoleCreateTime()
		{
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				return m_charBaseInfo.charcreatetime;
			}
			return 0;
		}
		
		public int getServerStartTime()
		{
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				return m_charBaseInfo.serverstarttime;
			}
			return 0;
		}
		public int getCharType()
		{
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				return m_charBaseInfo.chartype;
			}
			return 0;
		}

		/// <summary>
		/// Experience is split across two ints: the low part under Exp and the high part under the
		/// next key, weighted by 200000000. Example: low 5 and high 2 give 400000005. Casting high
		/// to long before multiplying keeps a high part of 20 (4000000000) from overflowing int.
		/// </summary>
		public long getCurExp()
		{
			int low = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_Exp);
			int high = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_Exp+1);
			long exp = low + (long)high * 200000000;
            return exp;
		}

		public int getPkMatchScore()
		{
			int point = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_PKMatch);
			return point;
		}

		public int getBusinessMoney()
		{
			int hostcash = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_GangBusinessMoney);
			return hostcash;
		}

		public int getBangGong()
		{
			int point = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_GangContribute);
			return point;
		}

		public int getBuyGoldCount()
		{
			int point = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_BuyGoldCount);
			return point;
		}

		public int getGold()
		{
			int gold = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_Gold);
			return gold;
		}

		public int getReputation()
		{
			int reputation = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_ReputationValue);
			return reputation;
		}

		public void setTimeTotlePay(int totle,int actid)
		{
			m_actPayDic[actid] = totle;
		}

		public int getTimeTotlePay(int actid)
		{
			if(m_actPayDic.ContainsKey(actid))
			{
				return m_actPayDic[actid];
			}
			return 0;
		}

		public int getPrayLuckyValue()
		{
			int zhanghun = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_PrayLuckyValue);
			return zhanghun;
		}

		public int getWishPoint()
		{
			int wishpoint = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_PrayPoint);
			return wishpoint;
		}

		public int getLingQiExp()
		{
			int lingqiexp = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_LingQiValue);
			return lingqiexp;
		}

		/// <summary>
		/// A role with a missile owner takes that owner's level; otherwise it returns the stored
		/// level, which is -1 when never set.
		/// </summary>
		public int getLevel()
		{
			if (m_missileOwnInfo != null &&
			    m_missileOwnInfo.parentOwnRoleData() != null)
			{
				return m_missileOwnInfo.parentOwnRoleData().getLevel();
			}
			if (m_configLevel != -1)
			{
				return m_configLevel;
			}
			return m_configLevel;
		}

		/// <summary>
		/// Same two-part scheme as getCurExp, with the low part under Gold+1 and the high part
		/// under Gold+2.
		/// </summary>
		public long getCoin()
		{
			int low = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_Gold+1);
			int high = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_Gold+2);
			long exp = low + (long)high * 200000000;
			return exp;
		}

		public int getEnergy()
		{
			int energy = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_Energy);
			return energy;
		}

		public int getWood()
		{
			int wood = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_WoodsValue);
			return wood;
		}

		public int getRishPoints()
		{
			int point = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_RiskPoint);
			return point;
		}

		public int getXiangQi()
		{
			int xiangqi = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_Xiangqi);
			return xiangqi;
		}
		public int getFlowerCount()
		{
			int flowerCount = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_Flower);
			return flowerCount;
		}

		public int getVipLevel()
		{
			int viplv = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_VipLevel);
			return viplv;
		}


		public int getPkScoreCount()
		{
			int pkScore = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_PKBandScoreFight);
            return pkScore;
		}

		public int getSingleScoreCount()
		{
			int pkScore = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_SinglePKScoreFight);
			return pkScore;
		}

		public int getVipExp()
		{
			int exp = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_TotalPay);
			return exp;
		}

		public int getPKPower()
		{
			int pkpower = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_FightPoint);
			return pkpower;
		}

		public int getCampusScore()
		{
			int point = getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_CampusScore);
			return point;
		}

		/// <summary>
		/// Only the local player's record holds avatar unique ids; every other role gets an empty
		/// list and so returns false.
		/// </summary>
		public bool isAvatarEquip(string itemUniqueID)
		{
			List<string> avatarUIDList = getAvatarUniqueIDList();
			if(avatarUIDList.IndexOf(itemUniqueID) != -1)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Expects m_charBaseInfo to be set, so it is meant for the local player after
		/// setCharBaseinfo. Returns the first equipped avatar whose AVATAR config has the requested
		/// type, or an empty string.
		/// </summary>
		public string getTypeEquipAvatarUID(int avatarType)
		{
			foreach (string avatarUID in m_charBaseInfo.avatars)
			{
				com.bridano.v2.item.ClientItem avatar = AppCC.instance.itemController.getItem(avatarUID);
				if(avatar == null)
				{
					continue;
				}

				RoleClothConfigData cfg = CDMC.instance.getData(ConfigDataType.AVATAR, avatar.base_id) as RoleClothConfigData;
				if(cfg.getAvatarType() == avatarType)
				{
					return avatarUID;
				}
			}
			return string.Empty;
		}
		public List<string> getAvatarUniqueIDList()
		{
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				return m_charBaseInfo.avatars;
			}
            return new List<string>();
		}

		/// <summary>
		/// Local player only. It updates the first entry that has the same key and a different
		/// value; when there is no such entry, a new key/value entry is appended.
		/// </summary>
		public void setGangRoleSkill(com.bridano.v2.character.AttrKeyValue gangRoleSkillKV)
		{
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				bool isExist = false;
				foreach(com.bridano.v2.character.AttrKeyValue skillKV in m_charBaseInfo.gangroleskilllist)
				{
					if(skillKV.key == gangRoleSkillKV.key && skillKV.value != gangRoleSkillKV.value)
					{
						skillKV.value = gangRoleSkillKV.value;
						isExist = true;
						break;
					}
				}

				if(!isExist)
				{
					com.bridano.v2.character.AttrKeyValue newSkillKV = new com.bridano.v2.character.AttrKeyValue();
					newSkillKV.key = gangRoleSkillKV.key;
					newSkillKV.value = gangRoleSkillKV.value;
					m_charBaseInfo.gangroleskilllist.Add(newSkillKV);
				}
			}
		}

		/// <summary>
		/// Reads the base record for the local player and the public record for everyone else;
		/// returns 0 when the skill is not there.
		/// </summary>
		public int getGangRoleSkillLv(int gangroleskillid)
		{
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				foreach(com.bridano.v2.character.AttrKeyValue kv in m_charBaseInfo.gangroleskilllist)
				{
					if(kv.key == gangroleskillid)
					{
						return kv.value;
					}
				}
			}
			else
			{
				foreach(com.bridano.v2.character.AttrKeyValue kv in m_charPublicInfo.gangroleskilllist)
				{
					if(kv.key == gangroleskillid)
					{
						return kv.value;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Falls back to a new empty list, so changes made to that result are not stored anywhere.
		/// </summary>
		public List<com.bridano.v2.character.AttrKeyValue> getGangRoleSkillList()
		{
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				return m_charBaseInfo.gangroleskilllist;
			}
			else if(m_charPublicInfo != null)
			{
				return m_charPublicInfo.gangroleskilllist;
			}

			return new List<com.bridano.v2.character.AttrKeyValue>();
		}

		public List<com.bridano.v2.character.AttrKeyValue> getCabinSkillList()
		{
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				return m_charBaseInfo.cabinskilllist;
			}
			else if(m_charPublicInfo != null)
			{
				return m_charPublicInfo.cabinskilllist;
			}

			return new List<com.bridano.v2.character.AttrKeyValue>();
		}

		/// <summary>
		/// Clears the fallback first, then writes to the local player's base record, or else to any
		/// public record. Only when neither record exists is the value kept in m_configBandID. The
		/// gang id and name setters below follow the same order.
		/// </summary>
		public void setBandID(int bandid)
		{
			m_configBandID = 0;
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				m_charBaseInfo.bandid = bandid;
			}
			else if(m_charPublicInfo != null)
			{
				m_charPublicInfo.bandid = bandid;
			}
			else
			{
				m_configBandID = bandid;
			}
		}
		public void setBandName(string bandName)
		{
			m_configBandName = string.Empty;
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				m_charBaseInfo.bandname = bandName;
			}
			else if (m_charPublicInfo != null)
			{
				m_charPublicInfo.bandname = bandName;
			}
			else
			{
				m_configBandName = bandName;
			}
		}

		public void setGangID(int gangid)
		{
			m_configGangID = 0;
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				m_charBaseInfo.gangid = gangid;
			}
			else if(m_charPublicInfo != null)
			{
				m_charPublicInfo.gangid = gangid;
			}
			else
			{
				m_configGangID = gangid;
			}
		}
		public void setGangName(string gangName)
		{
			m_configGangName = string.Empty;
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				m_charBaseInfo.gangname = gangName;
			}
			else if (m_charPublicInfo != null)
			{
				m_charPublicInfo.gangname = gangName;
			}
			else
			{
				m_configGangName = gangName;
			}
		}

		/// <summary>
		/// Only the public record holds a gang job; without one, the value goes to the fallback.
		/// </summary>
		public void setGangJob(int gangJob)
		{
			m_configGangJob = 0;
			if(m_charPublicInfo != null)
			{
				m_charPublicInfo.gang_job = gangJob;
			}
			else
			{
				m_configGangJob = gangJob;
			}
		}

		/// <summary>
		/// A non-zero fallback takes precedence over the records, which matters for roles that
		/// never received server data.
		/// </summary>
		public int getBandID()
		{
			if (m_configBandID != 0)
			{
				return m_configBandID;
			}
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				return m_charBaseInfo.bandid;
			}
			else if(m_charPublicInfo != null)
			{
				return m_charPublicInfo.bandid;
			}
			return 0;
		}

		public int getGangID()
		{
			if (m_configGangID != 0)
			{
				return m_configGangID;
			}
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				return m_charBaseInfo.gangid;
			}
			else if(m_charPublicInfo != null)
			{
				return m_charPublicInfo.gangid;
			}
			return 0;
		}

		/// <summary>
		/// For the local player, the job comes from the gang controller's member entry, looked up
		/// only when getGangID is above 0. Other roles read gang_job from their public record.
		/// </summary>
		public int getGangJob()
		{
			if (m_configGangJob != 0)
			{
				return m_configGangJob;
			}
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				int gangid = getGangID();
				if(gangid > 0)
				{
					com.bridano.v2.gang.ClientGangMemberInfo memberInfo = AppCC.instance.gangController.getGangMember(uniqueID);
					if(memberInfo != null)
					{
						return (int)memberInfo.job;
					}
				}
			}
			else if(m_charPublicInfo != null)
			{
				return m_charPublicInfo.gang_job;
			}
			return 0;
		}

		/// <summary>
		/// Returns an empty string when there is no gang. With a job name from CABIN_JOB_DESC it
		/// formats common string 1754 with the gang name and job; without one it formats 1737 with
		/// the gang name alone.
		/// </summary>
		public string getGangNameWithJob()
		{
			if (getGangID() <= 0)
			{
				return string.Empty;
			}
			int job = getGangJob();
			string jobStr = string.Empty;
			CabinJobDescConfigData jobDesc = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CABIN_JOB_DESC,job) as CabinJobDescConfigData;
			if(jobDesc != null)
			{
				jobStr = jobDesc.getName();
			}
			if(string.IsNullOrEmpty(jobStr))
			{
				return LanguageConfig.instance.getCommonString(1737, getGangName());
			}
			else
			{
				return LanguageConfig.instance.getCommonString(1754, getGangName(), jobStr);
			}
		}
		/// <summary>
		/// A stored fallback name wins. Otherwise the record's name and id go through
		/// getServerMergeGangName. Returns an empty string when getBandID is not positive.
		/// </summary>
		public string getBandName()
		{
			if (getBandID() <= 0)
			{
				return string.Empty;
			}
			if (!string.IsNullOrEmpty(m_configBandName))
			{
				return m_configBandName;
			}
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				return ConfigDataManagerCenter.getServerMergeGangName(m_charBaseInfo.bandname, m_charBaseInfo.bandid);
			}
			else if(uniqueID != GameCommonInfo.MY_UID && m_charPublicInfo != null)
			{
				return ConfigDataManagerCenter.getServerMergeGangName(m_charPublicInfo.bandname, m_charPublicInfo.bandid);
			}
			return string.Empty;
		}

		/// <summary>
		/// Like getBandName, except that for other players the zone id is also passed in.
		/// </summary>
		public string getGangName()
		{
			if (getGangID() <= 0)
			{
				return string.Empty;
			}
			if (!string.IsNullOrEmpty(m_configGangName))
			{
				return m_configGangName;
			}
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
                return ConfigDataManagerCenter.getServerMergeGangName(m_charBaseInfo.gangname, m_charBaseInfo.gangid);
			}
			else if(uniqueID != GameCommonInfo.MY_UID && m_charPublicInfo != null)
			{
				return ConfigDataManagerCenter.getServerMergeGangName(m_charPublicInfo.gangname, m_charPublicInfo.gangid, m_charPublicInfo.zoneid);
			}
			return string.Empty;
		}

		/// <summary>
		/// An editor list set by setAvatarList takes precedence. Otherwise initAvatarList rescans,
		/// which also resets the suit, carrier and behavior caches, and its scratch list is
		/// returned.
		/// </summary>
		public List<int> getAvatarList()
		{
			if (m_configAvatarIDList != null)
			{
				return m_configAvatarIDList;
			}
			initAvatarList();
			return m_tempAvatarIDList;
		}
		/// <summary>
		/// Keeps only ids whose cloth config has the AVATAR type, so carriers and behaviors are
		/// dropped; null clears the editor override.
		/// </summary>
		public void setAvatarList(List<int> value)
		{
			if (value != null)
			{
				m_configAvatarIDList = new List<int>();
				RoleClothConfigData clothCfg = null;
				for (int cnt = value.Count, ii = 0; ii < cnt; ++ii)
				{
					clothCfg = ConfigDataManagerCenter.getRoleClothConfig(value[ii]);
					if (clothCfg == null)
					{
						continue;
					}
					if (clothCfg.getAvatarType() != (int)RoleClothConfigData.AVATAR)
					{
						continue;
					}
					m_configAvatarIDList.Add(value[ii]);
				}
			}
			else
			{
				m_configAvatarIDList = value;
			}
		}
		/// <summary>
		/// Uses only the first configured avatar; returns false when the list is empty or that
		/// avatar has no cloth config.
		/// </summary>
		public bool getConfigAvatarModel(ref int modelId)
		{
			if (m_configAvatarIDList != null)
			{
				if (m_configAvatarIDList.Count > 0)
				{
					RoleClothConfigData clothCfg = ConfigDataManagerCenter.getRoleClothConfig(m_configAvatarIDList[0]);
					if (clothCfg != null)
					{
						modelId = clothCfg.getAvatarID();
						return true;
					}
				}
				return false;
			}
			return false;
		}
		/// <summary>
		/// When the editor list is set, it alone decides the result. Otherwise the equipment is
		/// scanned once after each reset, and the suit config found there gives the model id.
		/// </summary>
		public bool getSuitModel(ref int modelId)
		{
			if (m_configAvatarIDList != null)
			{
				return getConfigAvatarModel(ref modelId);
			}
			if (m_suitState < 0)
			{
				initAvatarList();
			}
			if (m_suitCfg != null)
			{
				modelId = m_suitCfg.getAvatarID();
				return true;
			}
			return false;
		}
		public void setConfigBoatId(int id)
		{
			m_configBoatId = id;
		}
		public void setConfigCarId(int id)
		{
			m_configCarId = id;
		}
		public void setConfigAirshipId(int id)
		{
			m_configAirshipId = id;
		}
		/// <summary>
		/// Types outside 0 to BEHAVIOR_TYPE_MAX-1 are ignored.
		/// </summary>
		public void setConfigBehaviorID(int behaviorType, int behaviorId)
		{
			if (behaviorType < 0 || behaviorType >= m_behaviorStates.Length)
			{
				return;
			}
			m_configBehaviorIDs[behaviorType] = behaviorId;
		}
		/// <summary>
		/// Carrier type 2 is the boat, 3 the car and 4 the airship; any other type has no model.
		/// </summary>
		public bool getCarrierModel(int carrierType, ref int modelId)
		{
			if (carrierType == 2)
			{
				return getBoatModel(ref modelId);
			}
			else if (carrierType == 3)
			{
				return getCarModel(ref modelId);
			}
			else if (carrierType == 4)
			{
				return getAirshipModel(ref modelId);
			}
			return false;
		}
		
		public bool hasCarrier(int carrierType)
		{
			if (carrierType == 2)
			{
				return hasBoat();
			}
			else if (carrierType == 3)
			{
				return hasCar();
			}
			else if (carrierType == 4)
			{
				return hasAirship();
			}
			return false;
		}
		/// <summary>
		/// Each has* check scans the equipment the first time its state is -1, and that one scan
		/// refreshes every category at once.
		/// </summary>
		public bool hasBoat() 		// 是否有坐骑
		{
			if (m_boatState < 0)
			{
				initAvatarList();
			}
			return m_boatState == 1;
		}
		public bool hasCar() 		// 是否有坐骑
		{
			if (m_carState < 0)
			{
				initAvatarList();
			}
			return m_carState == 1;
		}
		public bool hasAirship()	// 是否有飞行器
		{
			if (m_airshipState < 0)
			{
				initAvatarList();
			}
			return m_airshipState == 1;
		}
		public bool hasBehavior(int behaviorType)
		{
			if (behaviorType < 0 || behaviorType >= m_behaviorStates.Length)
			{
				return false;
			}
			if (m_behaviorStates[behaviorType] < 0)
			{
				initAvatarList();
			}
			return m_behaviorStates[behaviorType] == 1;
		}

		/// <summary>
		/// An editor id above 0 takes precedence even when it has no config, in which case the
		/// result is false. Car and airship configs are also read from the Boat table.
		/// </summary>
		public bool getBoatModel(ref int modelId)
		{
			if (m_configBoatId > 0)
			{
				BoatModelConfigData boat = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.Boat,
																						 m_configBoatId) as BoatModelConfigData;
				if (boat != null)
				{
					modelId = boat.getModel();
					return true;
				}
				return false;
			}
			if (m_boatState < 0)
			{
				initAvatarList();
			}
			if (m_boatCfg != null)
			{
				modelId = m_boatCfg.getModel();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Marks the boat as present even if the id has no config; in that case getBoatModel still
		/// returns false.
		/// </summary>
		public void setBoatInEditor(int boatId)
		{
			m_boatState = 1;
			m_boatCfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.Boat, boatId) as BoatModelConfigData;
		}

		public bool getCarModel(ref int modelId)
		{
			if (m_configCarId > 0)
			{
				BoatModelConfigData ride = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.Boat, m_configCarId) as BoatModelConfigData;
				if (ride != null)
				{
					modelId = ride.getModel();
					return true;
				}
				return false;
			}
			if (m_carState < 0)
			{
				initAvatarList();
			}
			if (m_carCfg != null)
			{
				modelId = m_carCfg.getModel();
				return true;
			}
			return false;
		}

		public bool getAirshipModel(ref int modelId)
		{
			if (m_configAirshipId > 0)
			{
				BoatModelConfigData ride = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.Boat, m_configAirshipId) as BoatModelConfigData;
				if (ride != null)
				{
					modelId = ride.getModel();
					return true;
				}
				return false;
			}
			if (m_airshipState < 0)
			{
				initAvatarList();
			}
			if (m_airshipCfg != null)
			{
				modelId = m_airshipCfg.getModel();
				return true;
			}
			return false;
		}

		/// <summary>
		/// An editor override above 0 is looked up again on every call. Otherwise the scanned
		/// config is returned, scanning first if this type's state is -1.
		/// </summary>
		public BehaviorConfigData getBehaviorConfig(int behaviorType)
		{
			if (behaviorType < 0 || behaviorType >= m_behaviorStates.Length)
			{
				return null;
			}
			if (m_configBehaviorIDs[behaviorType] > 0)
			{
				return ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BEHAVIOR,
																	 m_configBehaviorIDs[behaviorType]) as BehaviorConfigData;
			}
			if (m_behaviorStates[behaviorType] < 0)
			{
				initAvatarList();
			}
			return m_behaviorCfgs[behaviorType];
		}
		/// <summary>
		/// The getExist methods never start a scan; they report 0 until a scan or an editor setter
		/// has filled the config.
		/// </summary>
		public int getExistSuit()
		{
			if (m_suitCfg != null)
			{
				return m_suitCfg.getId();
			}
			return 0;
		}
		public int getExistBoat()
		{
			if (m_boatCfg != null)
			{
				return m_boatCfg.getId();
			}
			return 0;
		}
		public BoatModelConfigData getExistBoatConfig()
		{
			return m_boatCfg;
		}
		public int getExistCar()
		{
			if (m_carCfg != null)
			{
				return m_carCfg.getId();
			}
			return 0;
		}
		public int getExistAirship()
		{
			if (m_airshipCfg != null)
			{
				return m_airshipCfg.getId();
			}
			return 0;
		}
		public int getExistBehavior(int behaviorType)
		{
			if (behaviorType < 0 || behaviorType >= m_behaviorStates.Length)
			{
				return 0;
			}
			if (m_behaviorCfgs[behaviorType] != null)
			{
				return m_behaviorCfgs[behaviorType].getId();
			}
			return 0;
		}
		/// <summary>
		/// Putting a state back to -1 makes the next has* or get*Model call rescan.
		/// </summary>
		public void clearSuitModel()
		{
			m_suitState = -1;
			m_suitCfg = null;
		}
		public void clearCarrierModels()
		{
			clearBoatModel();
			clearCarModel();
			clearAirshipModel();
		}
		public void clearBoatModel()
		{
			m_boatState = -1;
			m_boatCfg = null;
		}
		public void clearCarModel()
		{
			m_carState = -1;
			m_carCfg = null;
		}
		public void clearAirshipModel()
		{
			m_airshipState = -1;
			m_airshipCfg = null;
		}
		public void clearBehavior(int behaviorType)
		{
			if (behaviorType < 0 || behaviorType >= m_behaviorStates.Length)
			{
				return;
			}
			m_behaviorStates[behaviorType] = -1;
			m_behaviorCfgs[behaviorType] = null;
		}
		protected void setBehaviorStatesTo(int value)
		{
			for (int cnt = (int)BehaviorConfigData.BEHAVIOR_TYPE_MAX, ii = 0; ii < cnt; ++ii)
			{	
				m_behaviorStates[ii] = value;
			}
		}
		/// <summary>
		/// Rescans the equipped avatars and rebuilds every cache in one pass, starting with all
		/// states at 0. The local player's record lists item unique ids, turned into base ids
		/// through the item controller; other roles' records list avatar ids directly. Each entry
		/// with a cloth config is sorted by avatar type into suit, boat, car, airship or a behavior
		/// slot, whose state becomes 1; a later entry of the same kind replaces an earlier one. Any
		/// category not found ends with a null config.
		/// </summary>
		protected void initAvatarList()
		{
			if (m_tempAvatarIDList == null)
			{
				m_tempAvatarIDList = new List<int>();
			}
			m_tempAvatarIDList.Clear();
			m_suitState = 0;
			m_boatState = 0;
			m_carState = 0;
			m_airshipState = 0;
			setBehaviorStatesTo(0);
			bool bSuit = false;
			bool bBoat = false;
			bool bCar = false;
            bool bAir = false;
			bool[] arrBehavior = new bool[(int)BehaviorConfigData.BEHAVIOR_TYPE_MAX];
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
				RoleClothConfigData clothCfg = null;
				string itemUID = string.Empty;
				int avatarID = 0;
				int nBehavior = 0;
				for (int cnt = m_charBaseInfo.avatars.Count, ii = 0; ii < cnt; ++ii)
				{
					itemUID = m_charBaseInfo.avatars[ii];
					com.bridano.v2.item.ClientItem item = AppCC.instance.itemController.getItem(itemUID);
					if (item == null)
					{
						continue;
					}
					clothCfg = ConfigDataManagerCenter.getRoleClothConfig(item.base_id);
					if (clothCfg == null)
					{
						continue;
					}
					avatarID = item.base_id;
					m_tempAvatarIDList.Add(avatarID);
					if (clothCfg.getAvatarType() == (int)RoleClothConfigData.AVATAR)
					{
						m_suitState = 1;
						m_suitCfg = clothCfg;
						bSuit = true;
					}
					else if (clothCfg.getAvatarType() == (int)RoleClothConfigData.TRION)
					{
						m_boatState = 1;
						if (m_boatCfg == null || m_boatCfg.getId() != avatarID)
						{
							m_boatCfg = ConfigDataManagerCenter.getBoatModelConfg(avatarID);
						}
						bBoat = true;
					}
					else if (clothCfg.getAvatarType() == (int)RoleClothConfigData.CAR)
					{
						m_carState = 1;
						if (m_carCfg == null || m_carCfg.getId() != avatarID)
						{
							m_carCfg = ConfigDataManagerCenter.getBoatModelConfg(avatarID);
						}
						bCar = true;
					}
					else if (clothCfg.getAvatarType() == (int)RoleClothConfigData.FLY)
					{
						m_airshipState = 1;
						if (m_airshipCfg == null || m_airshipCfg.getId() != avatarID)
						{
							m_airshipCfg = ConfigDataManagerCenter.getBoatModelConfg(avatarID);
						}
						bAir = true;
					}
					else if ((nBehavior = BehaviorConfigData.getBehaviorTypeByAvatar(clothCfg.getAvatarType())) != -1)
					{
						m_behaviorStates[nBehavior] = 1;
						if (m_behaviorCfgs[nBehavior] == null || m_behaviorCfgs[nBehavior].getId() != clothCfg.getAvatarID())
						{
							m_behaviorCfgs[nBehavior] = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BEHAVIOR,
																									  clothCfg.getAvatarID()) as BehaviorConfigData;
						}
						arrBehavior[nBehavior] = true;
					}
				}
			}
			else if (uniqueID != GameCommonInfo.MY_UID && m_charPublicInfo != null)
			{
				RoleClothConfigData clothCfg = null;
				int avatarID = 0;
				int nBehavior = 0;
				for (int cnt = m_charPublicInfo.avatarids.Count, ii = 0; ii < cnt; ++ii)
				{
					avatarID = m_charPublicInfo.avatarids[ii];
					clothCfg = ConfigDataManagerCenter.getRoleClothConfig(avatarID);
					if (clothCfg == null)
					{
						continue;
					}
					m_tempAvatarIDList.Add(avatarID);
					if (clothCfg.getAvatarType() == (int)RoleClothConfigData.AVATAR)
					{
						m_suitState = 1;
						m_suitCfg = clothCfg;
						bSuit = true;
					}
					else if (clothCfg.getAvatarType() == (int)RoleClothConfigData.TRION)
					{
						m_boatState = 1;
						if (m_boatCfg == null || m_boatCfg.getId() != avatarID)
						{
							m_boatCfg = ConfigDataManagerCenter.getBoatModelConfg(avatarID);
						}
						bBoat = true;
					}
					else if (clothCfg.getAvatarType() == (int)RoleClothConfigData.CAR)
					{
						m_carState = 1;
						if (m_carCfg == null || m_carCfg.getId() != avatarID)
						{
							m_carCfg = ConfigDataManagerCenter.getBoatModelConfg(avatarID);
						}
						bCar = true;
					}
					else if (clothCfg.getAvatarType() == (int)RoleClothConfigData.FLY)
					{
						m_airshipState = 1;
						if (m_airshipCfg == null || m_airshipCfg.getId() != avatarID)
						{
							m_airshipCfg = ConfigDataManagerCenter.getBoatModelConfg(avatarID);
						}
						bAir = true;
					}
					else if ((nBehavior = BehaviorConfigData.getBehaviorTypeByAvatar(clothCfg.getAvatarType())) != -1)
					{
						m_behaviorStates[nBehavior] = 1;
						if (m_behaviorCfgs[nBehavior] == null || m_behaviorCfgs[nBehavior].getId() != clothCfg.getAvatarID())
						{
							m_behaviorCfgs[nBehavior] = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BEHAVIOR,
																									  clothCfg.getAvatarID()) as BehaviorConfigData;
						}
						arrBehavior[nBehavior] = true;
					}
				}
			}
			if (!bSuit)
			{
				m_suitCfg = null;
			}
			if (!bBoat)
			{
				m_boatCfg = null;
			}
			if (!bCar)
			{
				m_carCfg = null;
			}
			if (!bAir)
			{
				m_airshipCfg = null;
			}
			for (int ii = 0; ii < (int)BehaviorConfigData.BEHAVIOR_TYPE_MAX; ++ii)
			{
				if (!arrBehavior[ii])
				{
					m_behaviorCfgs[ii] = null;
				}
			}
		}

		/// <summary>
		/// Priority: the configured name when uniqueID equals the negated MY_UID; then the local or
		/// other player's server name, passed through getServerMergeName with uid and zone; then
		/// any configured name; then the RoleConfigData name; and finally the literal WHOAMI.
		/// </summary>
		public string getName()
		{
			if (uniqueID == -GameCommonInfo.MY_UID && !string.IsNullOrEmpty(m_configName))
			{
				return m_configName;
			}
			if (uniqueID == GameCommonInfo.MY_UID && m_charBaseInfo != null)
			{
                return GameFunction.getServerMergeName(m_charBaseInfo.name, uniqueID, m_charBaseInfo.zoneid);
			}
			else if (uniqueID != GameCommonInfo.MY_UID && m_charPublicInfo != null)
			{
                return GameFunction.getServerMergeName(m_charPublicInfo.name, uniqueID, m_charPublicInfo.zoneid);
			}
			else if(!string.IsNullOrEmpty(m_configName))
			{
				return m_configName;
			}
			string name = string.Empty;
			if (m_configData is RoleConfigData)
			{
				name = (m_configData as RoleConfigData).getName();
			}
			if (!string.IsNullOrEmpty(name))
			{
				return name;
			}

			return "WHOAMI";
		}
		
		public void setName(string value)
		{
			m_configName = value;
		}

		public void setNpcState(int state)
		{
			m_npcState = state;
		}

		// NpcConfigData.NPCFun
		public int getNpcState()
		{
			return m_npcState;
		}
        
		/// <summary>
		/// Ids already in the list are not added again.
		/// </summary>
		public void setUsedGuideID(int id)
		{
			if(!m_usedGuideIDList.Contains(id))
			{
				m_usedGuideIDList.Add(id);
			}
		}

		public void setUsedGuideIDList(List<int> list)
		{
			foreach(int id in list)
			{
				setUsedGuideID(id);
			}
		}

		public List<int> getUsedIDList()
		{
			return m_usedGuideIDList;
		}

		public bool isGuideIDUsed(int id)
		{
			return m_usedGuideIDList.Contains(id);
		}

		/// <summary>
		/// Merges key by key without clearing existing entries; null input is ignored.
		/// </summary>
		public void setPkAttriByDict(Dictionary<int,int> dict)
		{
			if(dict == null)
			{
				return ;
			}

			if(m_pkAttrKeyValueDict == null)
			{
				m_pkAttrKeyValueDict = new Dictionary<int, int>();
			}

			foreach(int key in dict.Keys)
			{
				m_pkAttrKeyValueDict[key] = dict[key];
			}
		}

		public void setPkAttri(int key, int value)
		{
			m_pkAttrKeyValueDict[key] = value;
		}

		/// <summary>
		/// Setting level, LingQi value or rank also updates the state derived from it.
		/// </summary>
		public void setNumAttri(int key, int value)
		{
			m_attrKeyValueDict[key] = value;
			if (key == (int)com.bridano.v2.enm.kValueType.enmValueType_Level)
			{
				setLevel(value);
			}
			else if (key == (int)com.bridano.v2.enm.kValueType.enmValueType_LingQiValue)
			{
				setLingQiConfig(value);
			}
			if (key == (int)com.bridano.v2.enm.kValueType.enmValueType_Rank)
			{
				updateCommonAttackSection();
			}
		}

		private void updateCommonAttackSection()
		{
			int rankLv = getRoleRankLevel();
			RoleRankConfigData cfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_RANK, rankLv) as RoleRankConfigData;
			int rank = 1;
			if (cfg != null)
			{
				// getRoleRankLevel是从1开始
				rank = cfg.getRank();
			}
		}

		private void updateCommonAttackSectionInEditor()
		{
			if (!GameCommonInfo.bGameEditor)
			{
				return;
			}
			if (getConfigID() >= 10)
			{
				return;
			}
		}

		/// <summary>
		/// Returns whether the stored value changed, treating a key that was not there as -1.
		/// Example: a new key set to 3 returns true, and a new key set to -1 returns false.
		/// </summary>
		public bool setTalantKV(int key, int value)
		{
			int oldvalue = -1;
			if (m_TalantKeyValueDic.ContainsKey(key))
			{
				oldvalue = m_TalantKeyValueDic[key];
			}
			m_TalantKeyValueDic[key] = value;
			if (oldvalue != value)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A talent whose prerequisite id is 0 is always open; otherwise the prerequisite must be
		/// at its max level. Example: with a prerequisite max of 5, current level 5 opens it and 4
		/// does not. A talent with no config is closed.
		/// </summary>
		public bool isTalantOpen(int talantid)
		{
			RoleTalantConfigData talantCfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_TALANT, talantid) as RoleTalantConfigData;
			if (talantCfg == null)
			{
				return false;
			}
			bool isOpen = false;
			int preid = talantCfg.getPreID();
			if (preid == 0)
			{
				isOpen = true;
			}
			else
			{
				RoleTalantConfigData preTalant = (RoleTalantConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_TALANT, preid);
				int preMaxLv = preTalant.getMaxLv();
				int preLv = getTalantValue(preid);
				if (preLv >= preMaxLv)
				{
					isOpen = true;
				}
			}
			return isOpen;
		}


		/// <summary>
		/// Both "0" and a slot that is not in the dictionary mean the slot is empty.
		/// </summary>
		public string getEquipPetUID(int slot)
		{
			if (m_PetEquipDic.ContainsKey(slot))
			{
				string uid = m_PetEquipDic[slot];
				if (uid.Equals("0"))
				{
					return string.Empty;
				}
				return uid;
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns -1 for an empty or "0" uid, or when no slot holds the uid.
		/// </summary>
		public int getEquipPetSlot(string petuid)
		{
			if (petuid.Equals(string.Empty) || petuid.Equals("0"))
			{
				return -1;
			}
			foreach (int slot in m_PetEquipDic.Keys)
			{
				string uid = m_PetEquipDic[slot];
				if (uid.Equals(petuid))
				{
					return slot;
				}
			}
			return -1;
		}


		public string getEquipDecorateUID(int slot)
		{
			if (m_DecorateEquipDic.ContainsKey(slot))
			{
				string uid = m_DecorateEquipDic[slot];
				if (uid.Equals("0"))
				{
					return string.Empty;
				}
				return uid;
			}
			return string.Empty;
		}

		public int getEquipDecorateSlot(string petuid)
		{
			if (petuid.Equals(string.Empty) || petuid.Equals("0"))
			{
				return -1;
			}
			foreach (int slot in m_DecorateEquipDic.Keys)
			{
				string uid = m_DecorateEquipDic[slot];
				if (uid.Equals(petuid))
				{
					return slot;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Counts slots that hold a real uid, skipping empty and "0" entries.
		/// </summary>
		public int getEquipDecorateCount()
		{
			int number = 0;
			
			foreach (string uid in m_DecorateEquipDic.Values)
			{
				if (uid.Equals(string.Empty) || uid.Equals("0"))
				{
					continue;
				}
				
				number++;
			}
			
			return number;
		}

		/// <summary>
		/// Only the public record holds a follow pet base id; the local player's id is derived from
		/// the item in getFollowPetBaseID.
		/// </summary>
		public void setFollowPetBaseID(int value)
		{
			if (m_charPublicInfo != null)
			{
				m_charPublicInfo.followpetid = value;
			}
		}

		/// <summary>
		/// The local player looks up the followed pet's unique id through the item controller.
		/// Other roles use followpetid only when the server sent it. Otherwise the result is 0.
		/// </summary>
		public int getFollowPetBaseID()
		{
			if(GameCommonInfo.MY_UID == uniqueID && m_charBaseInfo != null)
			{
				com.bridano.v2.item.ClientItem item = AppCC.instance.itemController.getItem(m_charBaseInfo.followpetuniqueid);
				if (item != null)
				{
					return item.base_id;
				}
			}
			else if (m_charPublicInfo != null && m_charPublicInfo.followpetidSpecified)
			{
				return m_charPublicInfo.followpetid;
			}
			return 0;
		}

		public void setFollowLingShouID(int baseID)
		{
			if (GameCommonInfo.MY_UID == uniqueID && m_charBaseInfo != null)
			{
				m_charBaseInfo.followlingshouid = baseID;
			}
			else if (GameCommonInfo.MY_UID != uniqueID && m_charPublicInfo != null)
			{
				m_charPublicInfo.followlingshouid = baseID;
			}
		}

		public int getFollowLingShouBaseID()
		{
			if (GameCommonInfo.MY_UID == uniqueID && m_charBaseInfo != null)
			{
				return m_charBaseInfo.followlingshouid;
			}
			else if (GameCommonInfo.MY_UID != uniqueID && m_charPublicInfo != null)
			{
				return m_charPublicInfo.followlingshouid;
			}
			return 0;
		}

		public int getTalantValue(int key)
		{
			if (m_TalantKeyValueDic.ContainsKey(key))
			{
				return m_TalantKeyValueDic[key];
			}
			return 0;
		}

		public Dictionary<int, int> getTalantDic()
		{
			return m_TalantKeyValueDic;
		}

		/// <summary>
		/// Returns the stored attribute as is: no buffs, no forwarding to an owner and no revive
		/// bonus. The attribute dictionary must already exist.
		/// </summary>
		public int getRealPkAttr(com.bridano.v2.enm.kPKAttr key)
		{
			bool haveAdd = m_pkAttrKeyValueDict.ContainsKey((int)key);
			
			if(haveAdd)
			{
				int addvalue = m_pkAttrKeyValueDict[(int)key];
				return addvalue;
			}
			return 0;
		}

		/// <summary>
		/// Roles with a missile owner, and the four summon subtypes with a summon owner, return the
		/// owner's value. HP and MP add only the upper-max buff percentage; other attributes add
		/// the flat AttrAdd value plus the AttrPercentAdd percentage. The local player outside
		/// sync-key mode also gets the revive percentage. Example: attack 2000, flat 100, percent
		/// 1000 and revive 0 give 2000 + 100 + 200 = 2300.
		/// </summary>
		public int getPkAttrBy(com.bridano.v2.enm.kPKAttr key)
		{
			if (m_missileOwnInfo != null &&
			    m_missileOwnInfo.parentOwnRoleData() != null)
			{
				return m_missileOwnInfo.parentOwnRoleData().getPkAttrBy(key);
			}
			// 特殊情况：如果是召唤兽，那么会采用伤害协议来决定攻击力的大小
			if (getSubType() == CopyItemConfig.ItemSubType.SummonBuilding ||
			    getSubType() == CopyItemConfig.ItemSubType.SummonMonster ||
			    getSubType() == CopyItemConfig.ItemSubType.SummonBuildingAuto ||
			    getSubType() == CopyItemConfig.ItemSubType.SummonBuildingNoAlarm)
			{
				if (m_summonOwnInfo != null &&
			        m_summonOwnInfo.parentOwnRoleData() != null)
				{
					return m_summonOwnInfo.parentOwnRoleData().getPkAttrBy(key);
				}
			}
			if (m_pkAttrKeyValueDict != null)
			{
				bool haveAdd = m_pkAttrKeyValueDict.ContainsKey((int)key);
				if (haveAdd)
				{
					int addvalue = m_pkAttrKeyValueDict[(int)key];
					int buffval = 0, buffPct = 0;
					float tempbuff = 0f;
					int buffabs = 0;
					int revBuffVal = 0;
					float reviveBuff = 0f;
					int absRevBuffVal = 0;
					if (key == com.bridano.v2.enm.kPKAttr.enmPKAttr_HP)
					{
						buffPct = getBuffVOValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_UpperMaxAdd, key);
						tempbuff = (float)addvalue * buffPct / 10000f;
						buffabs = (int)tempbuff;
					}
					else if (key == com.bridano.v2.enm.kPKAttr.enmPKAttr_MP)
					{
						buffPct = getBuffVOValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_UpperMaxAdd, key);
						tempbuff = (float)addvalue * buffPct / 10000f;
						buffabs = (int)tempbuff;
					}
					else
					{
						buffval = getBuffVOValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_AttrAdd, key);
						buffPct = getBuffVOValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_AttrPercentAdd, key);
						tempbuff = (float)addvalue * buffPct / 10000f;
						buffabs = (int)tempbuff;
					}
					if (!ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
					{
						if (uniqueID == GameCommonInfo.MY_UID)
						{
							revBuffVal = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getReviveBuff((int)key);
							reviveBuff = (float)addvalue * revBuffVal / 10000f;
							absRevBuffVal = (int)reviveBuff;
						}
					}
					addvalue = addvalue + buffval + buffabs + absRevBuffVal;
					return addvalue;
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns 0 for a key that is not present; needs the value dictionary created by
		/// setCharBaseinfo.
		/// </summary>
		public int getNumAttriBy(com.bridano.v2.enm.kValueType key)
		{
			bool haveAdd = m_attrKeyValueDict.ContainsKey((int)key);
			
			if (haveAdd)
			{
				return m_attrKeyValueDict[(int)key];
			}
			return 0;
		}

		/// <summary>
		/// Ranks start at 1, which is also returned when the server sent no rank.
		/// </summary>
		public int getRoleRankLevel()
		{
			if (m_attrKeyValueDict.ContainsKey((int)com.bridano.v2.enm.kValueType.enmValueType_Rank))
			{
				return m_attrKeyValueDict[(int)com.bridano.v2.enm.kValueType.enmValueType_Rank];
			}
			return 1;	// 从1开始
		}


		public void setClientValue(com.bridano.v2.character.AttrKeyValue kv)
		{
			m_clientKeyValue[kv.key] = kv.value;
		}

		/// <summary>
		/// This and getClientValue read the same merged settings and return 0 for unknown keys.
		/// </summary>
		public int getClientSysSetValue(int key)
		{
			bool haveAdd = m_clientKeyValue.ContainsKey(key);
			
			if(haveAdd)
			{
				return m_clientKeyValue[key];
			}
			return 0;
		}

		public int getClientValue(int key)
		{
			bool haveAdd = m_clientKeyValue.ContainsKey(key);
			
			if(haveAdd)
			{
				return m_clientKeyValue[key];
			}
			return 0;
		}

        public void setPetConfig(int value)
        {
            m_petConfigID = value;
        }

        public int getPetConfig()
        {
            return m_petConfigID;
        }

        public void setPetQuality(int value)
        {
            m_petQuality = value;
        }

        public int getPetQuality()
        {
            return m_petQuality;
        }

		/// <summary>
		/// Rewinds to before the first section: no current section, section 1 next and no next role
		/// id. Does nothing for roles without multi-role data.
		/// </summary>
		public void clearMultiRoleSection()
		{
			if (m_mRoleConfigData != null && m_mRoleConfigData.getMultiRoleDictionary() != null)
			{
				m_currentRoleSection = null;
				m_nextRoleSection = m_mRoleConfigData.getMultiRoleDictionary()[1];
				m_nextRoleID = -1;
			}
		}

		public bool isMultiRoleSection()
		{
			if (m_mRoleConfigData != null && m_mRoleConfigData.getMultiRoleDictionary() != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Makes the pending section current, records its nextRoleID and queues section+1 if it
		/// exists. Example with sections 1 to 3: successive calls make 1, 2 and 3 current; after 3
		/// nothing is queued, isLastMultiRoleSection becomes true and further calls return false.
		/// </summary>
		public bool next2MultiRoleSection()
		{
			if (m_nextRoleSection != null)
			{
				m_currentRoleSection = m_nextRoleSection;
				if (m_currentRoleSection != null)
				{
					m_nextRoleID = m_currentRoleSection.nextRoleID;
				}

				m_nextRoleSection = null;
				if (m_mRoleConfigData.getMultiRoleDictionary().ContainsKey(m_currentRoleSection.section + 1))
				{
					m_nextRoleSection = m_mRoleConfigData.getMultiRoleDictionary()[m_currentRoleSection.section + 1];
				}
				return true;
			}
			return false;
		}

		public bool isLastMultiRoleSection()
		{
			if (m_nextRoleSection != null)
			{
				return false;
			}
			return true;
		}

		public int getNextRoleID()
		{
			return m_nextRoleID;
		}

		public MultiRoleConfigData getCurrentMultiRoleSection()
		{
			return m_currentRoleSection;
		}
		public MultiRoleConfigData getNextMultiRoleSection()
		{
			return m_nextRoleSection;
		}

		/// <summary>
		/// Adds ids not already present; nothing is ever removed here.
		/// </summary>
		public void setOpenSkillList(List<int> list)
		{
			foreach(int skillid in list)
			{
				if(!m_openSkillList.Contains(skillid))
				{
					m_openSkillList.Add(skillid);
				}
			}
		}

		public List<int> getOpenSkillList()
		{
			return m_openSkillList;
		}

		/// <summary>
		/// The map is built once, using the career at the first call: every CHAR_SKILL config is
		/// stored under the slot getDefaultSkillBy reports for that career, so a later config with
		/// the same slot replaces an earlier one. The skillID is then used as a key into that map.
		/// If it leads to a config whose system is not open, the skill is closed; otherwise it is
		/// open only when it is in m_openSkillList.
		/// </summary>
		public bool isSkillOpen(int skillID)
		{
			if (m_defaultSlotSkill == null)
			{
				int career = getCareer();
				m_defaultSlotSkill = new Dictionary<int, int>();
				Dictionary<int, BaseConfigData> skillTable = CDMC.instance.getDataArray(ConfigDataType.CHAR_SKILL);
	            foreach (CharSkillConfigData cfg in skillTable.Values)
	            {
	            	int slot = cfg.getDefaultSkillBy(career);
	                m_defaultSlotSkill[slot] = cfg.getId();
	            }
			}
			int slotid = -1;
			if (m_defaultSlotSkill.ContainsKey(skillID))
			{
				slotid = m_defaultSlotSkill[skillID];
			}
			CharSkillConfigData skillCfg = CDMC.instance.getData(ConfigDataType.CHAR_SKILL, slotid) as CharSkillConfigData;
			if (skillCfg != null)
			{
				bool isSysOpen = AppCC.instance.myPlayerController.isSysOpen(skillCfg.getSys());
				if (!isSysOpen)
				{
					return false;
				}
			}
			return m_openSkillList.Contains(skillID);
		}

		/// <summary>
		/// Returns -1 when no slot holds a skill with that lingshou id.
		/// </summary>
		public int getShouSkillSetSlot(int lingshouid)
		{
			foreach (int slot in m_hostShouSkillList.Keys)
			{
				com.bridano.v2.skill.ClientLingShouSkillInfo skill = m_hostShouSkillList[slot];
				if (lingshouid == skill.lingshouid)
				{
					return slot;
				}
			}
			return -1;
		}

		/// <summary>
		/// Clears the shou skill records, their attack numbers and the call list together, so the
		/// three stay in step.
		/// </summary>
		public void clearShouSkill()
		{
			m_hostShouSkillList.Clear();
			m_hostShouSkillAttackList.Clear();
			m_callSkillList.Clear();
		}

		public com.bridano.v2.skill.ClientLingShouSkillInfo getSlotShouSkillDataBy(int slot)
		{
			if (m_hostShouSkillList.ContainsKey(slot))
			{
				return m_hostShouSkillList[slot];
			}
			return null;
		}

		/// <summary>
		/// Recomputes every slot's attack number and stores it under the slot's skill_id.
		/// </summary>
		public void updateShouSkillListAttr()
		{
			foreach (com.bridano.v2.skill.ClientLingShouSkillInfo skillInfo in m_hostShouSkillList.Values)
			{
				int number = RoleUtility.getSkillTotleAttact(skillInfo, this);
				m_hostShouSkillAttackList[skillInfo.skill_id] = number;
			}
		}

		/// <summary>
		/// Pads the call list with zeros up to the slot, so slot 3 on an empty list gives [0, 0, 0,
		/// id].
		/// </summary>
		public void setShouSkillBy(com.bridano.v2.skill.ClientLingShouSkillInfo skill, int slot)
		{
			m_hostShouSkillList[slot] = skill;
			while (slot >= m_callSkillList.Count)
			{
				m_callSkillList.Add(0);
			}
			m_callSkillList[slot] = skill.skill_id;
		}

		/// <summary>
		/// Replaces every slot, using the list index as the slot, then recomputes the attack
		/// numbers.
		/// </summary>
		public void setShouSkillList(List<com.bridano.v2.skill.ClientLingShouSkillInfo> skillInfoList)
		{
			m_hostShouSkillList.Clear();
			m_callSkillList.Clear();
			for (int ii = 0; ii < skillInfoList.Count; ++ii)
			{
				com.bridano.v2.skill.ClientLingShouSkillInfo skill = skillInfoList[ii];
                setShouSkillBy(skill, ii);
			}
			updateShouSkillListAttr();
		}

		public bool hasShowSkill()
		{
			return m_hostShouSkillList.Count > 0;
		}

		private Dictionary<int, com.bridano.v2.skill.ClientLingShouSkillInfo> getShouSkillDic()
		{
			return m_hostShouSkillList;
		}

		/// <summary>
		/// Refreshes each slot's level, rank and skill id from the item controller and the LINGSHOU
		/// config, then rebuilds the call list by slot. A slot with no config keeps its old data
		/// and leaves 0 in the call list.
		/// </summary>
		public void updateShouSkillList()
		{
			m_callSkillList.Clear();
			foreach (KeyValuePair<int, com.bridano.v2.skill.ClientLingShouSkillInfo> kvp in m_hostShouSkillList)
			{
				com.bridano.v2.item.ClientLingShouInfo lingshoudata = AppCC.instance.itemController.getLingShou(kvp.Value.lingshouid);
				LingShouConfigData cfg = CDMC.instance.getData(ConfigDataType.LINGSHOU, kvp.Value.lingshouid) as LingShouConfigData;
				if (cfg == null)
				{
					continue;
				}
				kvp.Value.level = lingshoudata.level;
				kvp.Value.ranklevel = lingshoudata.rank;
				kvp.Value.skill_id = cfg.getSkill();
				while (kvp.Key >= m_callSkillList.Count)
				{
					m_callSkillList.Add(0);
				}
				m_callSkillList[kvp.Key] = kvp.Value.skill_id;
			}
			updateShouSkillListAttr();
		}

		/// <summary>
		/// Finds the record whose realSkillID matches and returns its id, which is the slot key, or
		/// -1.
		/// </summary>
		public int getSkillSetSlot(int realSkillID)
		{
			foreach (com.bridano.v2.skill.ClientSkillInfo skillInfo in m_hostSkillList.Values)
			{
				if (realSkillID == skillInfo.realSkillID)
				{
					return skillInfo.id;
				}
			}
			return -1;
		}

		public com.bridano.v2.skill.ClientSkillInfo getSlotSkillDataBy(int slot)
		{
			if (m_hostSkillList.ContainsKey(slot))
			{
				return m_hostSkillList[slot];
			}
			return null;
		}
		
		/// <summary>
		/// Needs the role config, which also gives the in-sky variant id; when that id is above 0
		/// it gets the same attack number.
		/// </summary>
		public void updateSkillListAttr()
		{
			int inskyrealskillid = -1;
			foreach (com.bridano.v2.skill.ClientSkillInfo skillInfo in m_hostSkillList.Values)
			{
				int number = RoleUtility.getSkillTotleAttact(skillInfo, this);
				m_hostSkillAttackList[skillInfo.realSkillID] = number;
				inskyrealskillid = m_mRoleConfigData.GetSkillInSkyBySkill(skillInfo.realSkillID);
				if(inskyrealskillid > 0)
				{
					m_hostSkillAttackList[inskyrealskillid] = number;
				}
			}
		}

		/// <summary>
		/// Keeps only ids already present in m_hostSkillList and shares those record objects.
		/// </summary>
		public void setEquipMagicSkill(List<int> equips)
		{
			m_equipMagicSkillList.Clear();
			foreach(int charskillid in equips)
			{
				com.bridano.v2.skill.ClientSkillInfo skill = getSkillBy(charskillid);
				if(skill == null)
				{
					continue;
				}
				else
				{
					m_equipMagicSkillList.Add(skill);
				}
			}
		}

		/// <summary>
		/// Uses the given records as they are, sets each realSkillID from its level config when one
		/// exists, and stores each attack number under that id.
		/// </summary>
		public void setEquipMagicSkill(List<com.bridano.v2.skill.ClientSkillInfo> equips)
		{
			m_equipMagicSkillList.Clear();
			com.bridano.v2.skill.ClientSkillInfo skill = null;
			CharSkillLevelConfigData levelConfig = null;
			int number = 0;
			for (int ii = equips.Count, jj = 0; jj < ii; ++jj)
			{
				skill = equips[jj];
				levelConfig = ConfigDataManagerCenter.getSkillLevelConfig(skill.id, skill.level);
				if (levelConfig != null)
				{
					skill.realSkillID = levelConfig.getRealSkillID();
				}
				m_equipMagicSkillList.Add(skill);
				number = RoleUtility.getSkillTotleAttact(skill, this);
				m_hostSkillAttackList[skill.realSkillID] = number;
			}
		}

		public List<com.bridano.v2.skill.ClientSkillInfo> getEquipMagicSkillList()
		{
			return m_equipMagicSkillList;
		}

		/// <summary>
		/// In the editor, returns the head of the rotating editor list. Otherwise returns the first
		/// equipped magic skill's real id, or 0 when none is equipped.
		/// </summary>
		public int getEquipMagicSkillID()
		{
			if (GameCommonInfo.bGameEditor)
			{
				initMagicSkillListInEditor();
				if (m_magicSkillListForEditor.Count > 0)
				{
					return m_magicSkillListForEditor[0];
				}
				return 0;
			}
			if (m_equipMagicSkillList != null && m_equipMagicSkillList.Count > 0)
			{
				return m_equipMagicSkillList[0].realSkillID;
			}
			return 0;
		}

		public int getEquipMagicSkillSlotID()
		{
			if (GameCommonInfo.bGameEditor)
			{
				return 0;
			}
			if (m_equipMagicSkillList != null && m_equipMagicSkillList.Count > 0)
			{
				return m_equipMagicSkillList[0].id;
			}
			return 0;
		}

		/// <summary>
		/// Rotates the editor list by one, so [a, b, c] becomes [b, c, a]; a list of one or fewer
		/// entries is left alone.
		/// </summary>
		public void increaseMagicSkillInEditor()
		{
			if (m_magicSkillListForEditor.Count <= 1)
			{
				return;
			}
			int index = m_magicSkillListForEditor[0];
			m_magicSkillListForEditor.RemoveAt(0);
			m_magicSkillListForEditor.Add(index);
		}

		/// <summary>
		/// Built once: the real skill ids of every level config whose skill id is 40 or more and
		/// whose real skill has a skill config, without duplicates and sorted ascending.
		/// </summary>
		protected void initMagicSkillListInEditor()
		{
			if (m_magicSkillListForEditor != null)
			{
				return;
			}
			m_magicSkillListForEditor = new List<int>();
			CharSkillLevelConfigData cfg = null;
			SkillInfoConfigData configData = null;
			Dictionary<int, BaseConfigData> skillTable = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.CHAR_SKILL_LEVEL);
			foreach (KeyValuePair<int, BaseConfigData> kvp in skillTable)
			{
				cfg = kvp.Value as CharSkillLevelConfigData;
				if (cfg == null)
				{
					continue;
				}
				if (cfg.getSkillID() < 40)
				{
					continue;
				}
				if (m_magicSkillListForEditor.IndexOf(cfg.getRealSkillID()) == -1)
				{
					configData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_DATA_SKILL, cfg.getRealSkillID()) as SkillInfoConfigData;
					if (configData == null)
					{
						continue;
					}
					m_magicSkillListForEditor.Add(cfg.getRealSkillID());
				}
			}
			m_magicSkillListForEditor.Sort();
		}

		public bool isEquipMgSkill(int charskillid)
		{
			foreach (com.bridano.v2.skill.ClientSkillInfo skill in m_equipMagicSkillList)
			{
				if (skill.id == charskillid)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Replaces the list with the records as given, without resolving real ids or computing
		/// attack numbers.
		/// </summary>
		public void setOtherEquipMagicSkill(List<com.bridano.v2.skill.ClientSkillInfo> skillInfoList)
		{
			m_equipMagicSkillList.Clear();
			foreach (com.bridano.v2.skill.ClientSkillInfo skillInfo in skillInfoList)
			{
				m_equipMagicSkillList.Add(skillInfo);
			}
		}

		/// <summary>
		/// Merges server skill records by id. Magic-type skills get their real id from the level
		/// config, but a realSkillID the server marked as specified takes precedence. New ids get a
		/// fresh record; known ids take the specified level and rank, and the method returns true
		/// if any real id differs from the stored one. A TYPE_AOYI skill sets the unique skill id
		/// to the server's specified real id, or -1, and the remaining time to 1.
		/// </summary>
		public bool setSkillList(List<com.bridano.v2.skill.ClientSkillInfo> skillInfoList)
		{
			bool isUp = false;
			foreach (com.bridano.v2.skill.ClientSkillInfo skillInfo in skillInfoList)
			{
				CharSkillConfigData charSkillCfg = CDMC.instance.getData(ConfigDataType.CHAR_SKILL, skillInfo.id) as CharSkillConfigData;
				if (charSkillCfg.getType() == (int)CharSkillConfigData.TYPE_MAGIC)
				{
					// 如果是法宝
					CharSkillLevelConfigData levelConfig = ConfigDataManagerCenter.getSkillLevelConfig(skillInfo.id, skillInfo.level);
					if (levelConfig != null)
					{
						skillInfo.realSkillID = levelConfig.getRealSkillID();
					}
				}
				int realSkillID = -1;
				if (skillInfo.realSkillIDSpecified)
				{
					realSkillID = skillInfo.realSkillID;
				}
				if (realSkillID != -1)
				{
					skillInfo.realSkillID = realSkillID;
				}
				com.bridano.v2.skill.ClientSkillInfo oldSkillInfo = getSkillBy(skillInfo.id);
				if (oldSkillInfo == null)
				{
					oldSkillInfo = new com.bridano.v2.skill.ClientSkillInfo();
					oldSkillInfo.id = skillInfo.id;
					oldSkillInfo.level = skillInfo.level;
					oldSkillInfo.ranklevel = skillInfo.ranklevel;
					oldSkillInfo.realSkillID = skillInfo.realSkillID;
				}
				else
				{
					if (skillInfo.levelSpecified)
					{
						oldSkillInfo.level = skillInfo.level;
					}
					if (skillInfo.ranklevelSpecified)
					{
						oldSkillInfo.ranklevel = skillInfo.ranklevel;
					}
					if (oldSkillInfo.realSkillID != skillInfo.realSkillID)
					{
						isUp = true;
					}
					if (skillInfo.realSkillIDSpecified)
					{
						oldSkillInfo.realSkillID = skillInfo.realSkillID;
					}
				}	
				m_hostSkillList[oldSkillInfo.id] = oldSkillInfo;
				if (charSkillCfg != null && charSkillCfg.getType() == (int)CharSkillConfigData.TYPE_AOYI)
                {
					m_uniqueSkillID = realSkillID;
                    m_uniqueSkillRemainTime = 1;
                }
			}
			updateSkillListAttr();
			if(m_skillAttackList == null)
			{
				m_skillAttackList = new List<int>();
			}
			m_skillAttackList.Clear();
			List<int> slotIDList = new List<int>();
			foreach(int slotID in m_hostSkillList.Keys)
			{
				slotIDList.Add(slotID);
			}
			// Ascending id order, leaving out magic-type skills, so the attack list does not
			// depend on dictionary order.
			slotIDList.Sort(sortIDCompare);
			CharSkillConfigData skillConfigData = null;
			foreach(int slotID in slotIDList)
			{
				com.bridano.v2.skill.ClientSkillInfo skill = m_hostSkillList[slotID];
				skillConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CHAR_SKILL, skill.id) as CharSkillConfigData;
                if (skillConfigData != null && skillConfigData.getType() == (int)CharSkillConfigData.TYPE_MAGIC)
				{
					continue;
				}
				int realSkillID = skill.realSkillID;
                m_skillAttackList.Add(realSkillID);
			}
			return isUp;
		}

		/// <summary>
		/// Missiles go through their owner. Without a start skill config they use the parent skill
		/// id when positive, else the custom skill id when non-zero, else the owner's skill id.
		/// With a start skill config they use its skill id and ignore the argument. The two auto
		/// summon building subtypes ask their summoner. Otherwise the stored number gets flat and
		/// percent buffs keyed on enmPKAttr_Off, plus the revive percentage for the local player
		/// outside sync-key mode.
		/// </summary>
		public int getSkillAttackNumberByRealSkillID(int realSkillID)
		{
			if (m_type == RoleType.TYPE_MISSILE)
			{
				if (m_missileOwnInfo.parentOwnStartSkillInfoConfigData() == null)
				{
					if (m_missileOwnInfo.ownParentSkillID > 0)
					{
						return m_missileOwnInfo.parentOwnRoleData().getSkillAttackNumberByRealSkillID(m_missileOwnInfo.ownParentSkillID);
					}
					else if(m_missileOwnInfo.customSkillID != 0)
					{
						return m_missileOwnInfo.parentOwnRoleData().getSkillAttackNumberByRealSkillID(m_missileOwnInfo.customSkillID);
					}
					return m_missileOwnInfo.parentOwnRoleData().getSkillAttackNumberByRealSkillID(m_missileOwnInfo.parentOwnSkillID());
				}
				return m_missileOwnInfo.parentOwnRoleData().getSkillAttackNumberByRealSkillID(m_missileOwnInfo.parentOwnStartSkillInfoConfigData().getSkillID());
			}
			if(getSubType() == CopyItemConfig.ItemSubType.SummonBuildingAuto ||
               getSubType() == CopyItemConfig.ItemSubType.SummonBuildingNoAlarm)
			{
				if (m_summonOwnInfo != null &&
				    m_summonOwnInfo.parentOwnRoleData() != null)
				{
					return m_summonOwnInfo.parentOwnRoleData().getSkillAttackNumberByRealSkillID(realSkillID);
				}
			}
			if (m_hostSkillAttackList != null && m_hostSkillAttackList.ContainsKey(realSkillID))
			{
				int addvalue = m_hostSkillAttackList[realSkillID];
				int buffval = 0, buffPct = 0;
				float tempbuff = 0f;
				int buffabs = 0;
				int revBuffVal = 0;
				float reviveBuff = 0f;
				int absRevBuffVal = 0;
				com.bridano.v2.enm.kPKAttr key = com.bridano.v2.enm.kPKAttr.enmPKAttr_Off;
				buffval = getBuffVOValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_AttrAdd, key);
				buffPct = getBuffVOValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_AttrPercentAdd, key);
				tempbuff = (float)addvalue * buffPct / 10000f;
				buffabs = (int)tempbuff;
				if (!ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
				{
					if (uniqueID == GameCommonInfo.MY_UID)
					{
						revBuffVal = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getReviveBuff((int)key);
						reviveBuff = (float)addvalue * revBuffVal / 10000f;
						absRevBuffVal = (int)reviveBuff;
					}
				}
				addvalue = addvalue + buffval + buffabs + absRevBuffVal;
				return addvalue;
			}
			return 0;
		}
		/// <summary>
		/// Only the SummonBuilding subtype forwards to its summoner; every other role reads its own
		/// table and gets 0 when the skill is not there.
		/// </summary>
		public int getShouSkillAttackNumberBySkillID(int realSkillID)
		{
			if (getSubType() == CopyItemConfig.ItemSubType.SummonBuilding && m_summonOwnInfo != null && m_summonOwnInfo.parentOwnRoleData() != null)
			{
				return m_summonOwnInfo.parentOwnRoleData().getShouSkillAttackNumberBySkillID(realSkillID);
			}
			if (m_hostShouSkillAttackList != null && m_hostShouSkillAttackList.ContainsKey(realSkillID))
			{
				return m_hostShouSkillAttackList[realSkillID];
			}
			return 0;
		}
		//排序函数
		private int sortIDCompare(int a, int b)
		{
			if(a > b) return 1;
			else if(a < b) return -1;
			return 0;
		}

		/// <summary>
		/// Returns null for unknown ids.
		/// </summary>
		public com.bridano.v2.skill.ClientSkillInfo getSkillBy(int uniqueSlotID)
		{
			if (!m_hostSkillList.ContainsKey(uniqueSlotID))
			{
				return null;
			}
			return m_hostSkillList[uniqueSlotID];
		}

		public Dictionary<int, com.bridano.v2.skill.ClientSkillInfo> getSkillList()
		{
			return m_hostSkillList;
		}

		/// <summary>
		/// Returns -1 when there is no role config.
		/// </summary>
		public int GetSkySkillBySkill(int nSkill)
		{
			if (m_mRoleConfigData != null)
			{
				return m_mRoleConfigData.GetSkillInSkyBySkill(nSkill);
			}
			return -1;
		}

		public void setCommonAttackSection(int section)
		{
			// 现在全部从A开始
			m_commonAttackSection = 0;
		}
		public int getCommonAttackSection()
		{
			return m_commonAttackSection;
		}

		public void setMainAttackTarget(int value)
		{
			m_mainAttackTarget = value;
		}
		
		public int getMainAttackTarget()
		{
			return m_mainAttackTarget;
		}
		
		public void setBigSkillDistance(float dist)
		{
			m_bigSkillDistance = dist;
		}

		public float getBigSkillDistance()
		{
			return m_bigSkillDistance;
		}
		
		public void setBigSkillDestination(Vector3 dest)
		{
			m_bigSkillDestination = dest;
		}

		public Vector3 getBigSkillDestination()
		{
			return m_bigSkillDestination;
		}
		
		public void setBigSkillDirection(Vector3 dir)
		{
			m_bigSkillDirection = dir;
		}

		public Vector3 getBigSkillDirection()
		{
			return m_bigSkillDirection;
		}
		
		public void setBigSkillPosition(Vector3 rotate)
		{
			m_bigSkillPosition = rotate;
		}

		public Vector3 getBigSkillPosition()
		{
			return m_bigSkillPosition;
		}

		public void setBigSkillForward(Vector3 forward)
		{
			m_bigSkillForward = forward;
		}
		
		public Vector3 getBigSkillForward()
		{
			return m_bigSkillForward;
		}
		
		public void setBigSkillAngle(float angle)
		{
			m_bigSkillAngle = angle;
		}

		public float getBigSkillAngle()
		{
			return m_bigSkillAngle;
		}
		/// <summary>
		/// Same as getCarrierFieldAddition(2); returns 0 when there is no boat config.
		/// </summary>
		public float getBoatFieldAddition()
		{
			if (m_boatCfg != null)
			{
				return m_boatCfg.getFieldAddition();
			}
			return 0;
		}
		/// <summary>
		/// Tilt values exist only for the boat (2) and the airship (4); the car always reports 0
		/// here and in the two tilt getters that follow.
		/// </summary>
		public float getCarrierTilt(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getTilt();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getTilt();
			}
			return 0;
		}
		public float getCarrierTiltSpeed(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getTiltSpeed();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getTiltSpeed();
			}
			return 0;
		}
		public float getCarrierTiltResume(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getTiltResume();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getTiltResume();
			}
			return 0;
		}
		/// <summary>
		/// From here on, each carrier getter reads the config for type 2, 3 or 4 and returns 0,
		/// false or Vector2.zero when the type is unknown or that carrier has no config.
		/// </summary>
		public float getCarrierFieldAddition(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getFieldAddition();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getFieldAddition();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getFieldAddition();
			}
			return 0;
		}
		public float getCarrierAccTime(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getAccTime();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getAccTime();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getAccTime();
			}
			return 0;
		}

		public float getCarrierRotSpeedMove(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getRotSpeedMove();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getRotSpeedMove();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getRotSpeedMove();
			}
			return 0;
		}
		public float getCarrierRotSpeedKeep(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getRotSpeedKeep();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getRotSpeedKeep();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getRotSpeedKeep();
			}
			return 0;
		}
		public Vector2 getCarrierSize(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getSize();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getSize();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getSize();
			}
			return Vector2.zero;
		}
		public Vector2 getCarrierOffset(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getOffset();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getOffset();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getOffset();
			}
			return Vector2.zero;
		}
		public Vector2 getCarrierParkourSize(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getParkourSize();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getParkourSize();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getParkourSize();
			}
			return Vector2.zero;
		}
		public Vector2 getCarrierParkourOffset(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getParkourOffset();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getParkourOffset();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getParkourOffset();
			}
			return Vector2.zero;
		}
		public float getCarrierParkourForwardAngle(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getParkourForwardAngle();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getParkourForwardAngle();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getParkourForwardAngle();
			}
			return 0;
		}
		public float getCarrierPlusAccSpeed(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getPlusAccSpeed();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getPlusAccSpeed();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getPlusAccSpeed();
			}
			return 0;
		}
		public float getCarrierMinusAccSpeed(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getMinusAccSpeed();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getMinusAccSpeed();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getMinusAccSpeed();
			}
			return 0;
		}
		public float getCarrierParkourRotSpeedMove(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getParkourRotSpeedMove();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getParkourRotSpeedMove();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getParkourRotSpeedMove();
			}
			return 0;
		}
		public float getCarrierParkourRotSpeedAcc(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getParkourRotSpeedAcc();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getParkourRotSpeedAcc();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getParkourRotSpeedAcc();
			}
			return 0;
		}
		public float getCarrierReboundRate(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getReboundRate();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getReboundRate();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getReboundRate();
			}
			return 0;
		}
		public int getCarrierGearsCount(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getGearsCount();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getGearsCount();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getGearsCount();
			}
			return 0;
		}
		/// <summary>
		/// gearsIndex is passed straight to the config, which handles any range checking.
		/// </summary>
		public float getCarrierGearsSpeed(int carrierType, int gearsIndex)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getGearsSpeed(gearsIndex);
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getGearsSpeed(gearsIndex);
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getGearsSpeed(gearsIndex);
			}
			return 0;
		}
		public float getCarrierGearsCameraDistance(int carrierType, int gearsIndex)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getGearsCameraDistance(gearsIndex);
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getGearsCameraDistance(gearsIndex);
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getGearsCameraDistance(gearsIndex);
			}
			return 0;
		}
		public float getCarrierGearsCameraSpeed(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getGearsCameraSpeed();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getGearsCameraSpeed();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getGearsCameraSpeed();
			}
			return 0;
		}
		public float getCarrierGearsTilt(int carrierType, int gearsIndex)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getGearsTilt(gearsIndex);
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getGearsTilt(gearsIndex);
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getGearsTilt(gearsIndex);
			}
			return 0;
		}
		public float getCarrierGearsTiltSpeed(int carrierType, int gearsIndex)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getGearsTiltSpeed(gearsIndex);
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getGearsTiltSpeed(gearsIndex);
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getGearsTiltSpeed(gearsIndex);
			}
			return 0;
		}
		public float getCarrierGearsTiltResume(int carrierType, int gearsIndex)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getGearsTiltResume(gearsIndex);
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getGearsTiltResume(gearsIndex);
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getGearsTiltResume(gearsIndex);
			}
			return 0;
		}
		public bool getCarrierHasAccGears(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.hasAccGears();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.hasAccGears();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.hasAccGears();
			}
			return false;
		}
		public float getCarrierAccGearsSpeed(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getAccGearsSpeed();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getAccGearsSpeed();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getAccGearsSpeed();
			}
			return 0;
		}
		public float getCarrierAccGearsCameraDistance(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getAccGearsCameraDistance();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getAccGearsCameraDistance();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getAccGearsCameraDistance();
			}
			return 0;
		}
		public float getCarrierAccGearsKeepTime(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getAccGearsKeepTime();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getAccGearsKeepTime();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getAccGearsKeepTime();
			}
			return 0;
		}
		public float getCarrierAccGearsCDTime(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getAccGearsCDTime();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getAccGearsCDTime();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getAccGearsCDTime();
			}
			return 0;
		}
		public float getCarrierAccGearsTilt(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getAccGearsTilt();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getAccGearsTilt();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getAccGearsTilt();
			}
			return 0;
		}
		public float getCarrierAccGearsTiltSpeed(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getAccGearsTiltSpeed();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getAccGearsTiltSpeed();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getAccGearsTiltSpeed();
			}
			return 0;
		}
		public float getCarrierAccGearsTiltResume(int carrierType)
		{
			if (carrierType == 2 && m_boatCfg != null)
			{
				return m_boatCfg.getAccGearsTiltResume();
			}
			else if (carrierType == 3 && m_carCfg != null)
			{
				return m_carCfg.getAccGearsTiltResume();
			}
			else if (carrierType == 4 && m_airshipCfg != null)
			{
				return m_airshipCfg.getAccGearsTiltResume();
			}
			return 0;
		}

		/// <summary>
		/// Boat speed scaled by the sea move buff, so a buff of 1500 multiplies it by 1.15. The
		/// buff is 0 for every role other than the local player.
		/// </summary>
		public Vector2 getSeaSpeed()
		{
			if (m_boatCfg != null)
			{
				float rate = getBuffValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_SeaMoveSpeedUp)/10000f;
				return m_boatCfg.getSpeed() * (1 + rate);
			}
			return Vector2.zero;
		}

		/// <summary>
		/// The airship uses the sea move buff as well.
		/// </summary>
		public Vector2 getSkySpeed()
		{
			if (m_airshipCfg != null)
			{
				float rate = getBuffValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_SeaMoveSpeedUp)/10000f;
				return m_airshipCfg.getSpeed() * (1 + rate);
			}
			return Vector2.zero;
		}

		/// <summary>
		/// The car is scaled by the town move buff instead.
		/// </summary>
		public Vector2 getCarSpeed()
		{
			if (m_carCfg != null)
			{
				float rate = getBuffValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_TownMoveSpeedUp)/10000f;
				return m_carCfg.getSpeed() * (1 + rate);
			}
			return Vector2.zero;
		}

		/// <summary>
		/// Reads the walk speed from m_configData as a RoleConfigData, so a role config must be
		/// present; the town buff applies as in getCarSpeed.
		/// </summary>
		public Vector2 getCityWalkSpeed()
		{
			float rate = getBuffValueByType(com.bridano.v2.buff.kBuffFuncType.kBuffFuncType_TownMoveSpeedUp)/10000f;
			
			return (m_configData as RoleConfigData).getCityWalkSpeed()*(1+rate);
		}

		/// <summary>
		/// 20 plus the career, so career 2 gives 22.
		/// </summary>
		public int getChildModel()
		{
			return 20 + getCareer();
		}

		/// <summary>
		/// Uses the base record whenever it exists, whatever the uid.
		/// </summary>
		public int getZoneId()
		{
			if (m_charBaseInfo != null)
			{
				return m_charBaseInfo.zoneid;
			}
			else if (m_charPublicInfo != null)
			{
				return m_charPublicInfo.zoneid;
			}
			return 0;
		}

		/// <summary>
		/// Only the local player has equipment buffs; every other role reports none.
		/// </summary>
		public bool existBuffByType(com.bridano.v2.buff.kBuffFuncType bufType)
		{
			if (uniqueID != GameCommonInfo.MY_UID)
			{
				return false;
			}
			else
			{
				return AppCC.instance.myPlayerController.existEquipBuffByType(bufType);
			}
		}

		public int getBuffValueByType(com.bridano.v2.buff.kBuffFuncType bufType)
		{
			if (uniqueID != GameCommonInfo.MY_UID)
			{
				return 0;
			}
			else
			{
				return AppCC.instance.myPlayerController.geEquiptBuffValueByType(bufType);
			}
		}
		/// <summary>
		/// The local player defers to the player controller. Other players scan their server buff
		/// list for the first buff whose config function type matches and whose add-parameter key
		/// is the attribute, and return its value. Non-players, and searches that find nothing,
		/// give 0.
		/// </summary>
		public int getBuffVOValueByType(com.bridano.v2.buff.kBuffFuncType bufType, com.bridano.v2.enm.kPKAttr attr)
		{
			if (uniqueID != GameCommonInfo.MY_UID)
			{
				if (getType() == RoleType.TYPE_PLAYER)
				{
					for (int cnt = m_buffs.Count, ii = 0; ii < cnt; ++ii)
					{
					    com.bridano.v2.buff.ClientBuffInfo buff = m_buffs[ii];
						BuffConfigData buffCfg = ConfigDataManagerCenter.getInstance().getData(
							(int)ConfigDataType.BUFF, buff.buffid) as BuffConfigData;
						if (buffCfg != null && buffCfg.getFunType() == (int)bufType)
						{
							KeyValueVO vo = buffCfg.getAddParamVO();
							if (vo.m_key == (int)attr)
							{
								return vo.m_value;
							}
						}
					}
				}
				return 0;
			}
			else
			{
				return AppCC.instance.myPlayerController.getBuffVOValueByType(bufType, attr);
			}
		}
		/// <summary>
		/// groupID 2 marks the enemy side.
		/// </summary>
		public bool isEnemyPlayer()
		{
			return groupID == 2;
		}

		public void setIsSummon(bool value)
		{
			m_isSummon = value;
		}
		public bool getIsSummon() { return m_isSummon; }
		/// <summary>
		/// Priority: the local player, then other players, then monsters (with the local player's
		/// summoned monster as HostPet), then missiles (split by whether the local player fired
		/// them), then NPCs, and None for the rest.
		/// </summary>
		public CacheManager.CacheLevel getCacheLevel()
		{
			if (uniqueID == GameCommonInfo.MY_UID)
			{
				return CacheManager.CacheLevel.Host;
			}
			else if (getType() == RoleType.TYPE_PLAYER)
			{
				return CacheManager.CacheLevel.Player;
			}
			else if (getType() == RoleType.TYPE_MONSTER)
			{
				if (getSubType() == CopyItemConfig.ItemSubType.SummonMonster && getOwnerId() == GameCommonInfo.MY_UID)
				{
					return CacheManager.CacheLevel.HostPet;
				}
				return CacheManager.CacheLevel.Monster;
			}
			else if (getType() == RoleType.TYPE_MISSILE)
			{
				if (getMissileOwnInfo() != null &&
				    getMissileOwnInfo().ownRoleData.uniqueID == GameCommonInfo.MY_UID)
				{
					return CacheManager.CacheLevel.HostMissile;
				}
				return CacheManager.CacheLevel.Missile;
			}
			else if (getType() == RoleType.TYPE_NPC)
			{
				return CacheManager.CacheLevel.NPC;
			}
			return CacheManager.CacheLevel.None;
		}

		/// <summary>
		/// Player config ids below 10 are the player roles; ids above this one are configured
		/// (monster-like) roles.
		/// </summary>
		public const int DEFAULT_ROLE_ID = 9;

		/// <summary>
		/// Key of the MP value in a public info value list built on the client.
		/// </summary>
		public const int SERVER_ATTRIBUTE_CHAR_MP = (int)com.bridano.v2.enm.kPKAttr.enmPKAttr_MP;

		/// <summary>
		/// Keys of the client settings stored on the server (see initDefaultSysSetList; 8 and 9
		/// hold weekdays).
		/// </summary>
		public enum ClientSysSetKeyDefine
		{
			MUSIC_VOLUM = 1,
			ROLE_INWAR_ALLOW_REVIVE = 2,
			EFFECT_VOLUM = 3,
			SHOW_ROLE_BUFFER = 4,
			IGNORE_STRANGER_SPEAK = 5,
			SHOW_BOSS_EFFECT = 6,
			IGNORE_TEAM_REQUEST = 7,
			SHOW_ROLE = 10,
			SHOW_ROLE_TITLE = 11,
			SHOW_ROLE_FOLLOW_PET = 12,
			SHOW_ROLE_FOLLOW_LINGSHOU = 13,
		}
    }
}

// Part of the project's config-table store (ConfigDataManagerCenter): the names callers use for table ids; each value is the id InfoConfigInitializer registers for that table.
namespace CyviDor
{
	/// <summary>
	/// Table ids by name (values as registered in InfoConfigInitializer).
	/// </summary>
	public enum ConfigDataType
	{
		/// <summary>
		/// Several names share one number, as SKILLINFO does here. They are the same value, so a
		/// comparison cannot tell them apart, and one switch may not list two of them as separate
		/// cases.
		/// </summary>
		CONFIG_DATA_SKILL = 1,
		SKILLINFO = 1,
		CONFIG_DATA_ROLE = 2,
		CONFIG_NPC = 8,
		NPC = 8,
		TYPE_CONFIG_NPC = 8,
		/// <summary>
		/// Converting 9 to a string can give COPY, Copy or TYPE_COPY_CONFIG, and no particular name
		/// is guaranteed, so logs or lookups by name must not depend on which one appears.
		/// </summary>
		COPY = 9,
		Copy = 9,
		TYPE_COPY_CONFIG = 9,
		SCENE = 10,
		CONFIG_DATA_TYPE_SHAKE = 15,
		CONFIG_COPY_BAG_SPOT = 17,
		ISLAND_BAG = 18,
		SEA_BAG = 19,
		ROLE_TALANT = 27,
		ROLE_TALANT_PAGE = 29,
		CITY = 31,
		CONFIG_DATA_MONSTER_AICONFIG = 52,
		CONFIG_TASK = 53,
		CONFIG_TASK_TARGET = 54,
		VIP = 56,
		TOWERCOPY = 66,
		TYPE_CONFIG_TOWER_COPY = 66,
		BATTLE = 82,
		Battle = 82,
		PET = 89,
		ConfigDataTemplateTable = 94,
		ConfigDataHatGameTable = 96,
		PATH = 103,
		QUEST = 105,
		MAGIC_BOX = 121,
		TYPE_MAGIC_BOX = 121,
		CONFIG_TASK_NPC = 123,
		SECRETCOPY = 127,
		COPYMONSTERBAG = 129,
		Boat = 133,
		GANG_CONST = 136,
		TYPE_CONFIG_SUMMON = 140,
		NPET = 194,
		RECHARGE_ACT = 201,
		RECHARGE = 202,
		RECHARGE_ID = 202,
		ONLINE_DAY_ACT = 205,
		VIP_LEVEL_ACT = 206,
		MONTH_CARD = 208,
		CONSUME_ACT = 209,
		CONSUME_PAY_WELLFARE = 209,
		LOGIN_AWRAD = 210,
		LOOP_PAY = 211,
		LOOP_PAY_ACT = 211,
		KAIFU_DROP_ACT = 221,
		GAME_URL_CONFIG_DATA = 228,
		TYPE_CONFIG_COPY_LEMMA = 240,
		Boat_Active = 244,
		Xiuxing = 250,
		PkScoreLvRule = 264,
		PkScoreRankRule = 266,
		TYPE_PK_SCORE_BAND_NPC = 268,
		CONTEST = 276,

		/// <summary>
		/// Not a table: the const-table row of the daily sign-in (read with getConstConfig).
		/// </summary>
		CONST_CONFIG_DAY_SIGN = 151,

		/// <summary>
		/// From here on the members are not in numeric order. Each has an explicit value, so moving
		/// a line changes nothing. A member added without a value takes the one before it plus one:
		/// placed right after TITLE = 214, it would be 215, which RANK_NAME already holds.
		/// </summary>
		MISSILE = 3,
		MISSILE_EMITTER = 4,
		MISSILE_UPDATER = 5,
		MISSILE_CLEANER = 6,
		SOUND_BACKGROUND = 23,
		SOUND_EFFECT = 24,
		ROLE_LEVEL = 25,
		ROLE_RANK = 26,
		ROLE_TALANT_LV = 28,
		ITEM = 32,
		PACKAGE = 37,
		CONSUME = 40,
		GROW_ATTRI = 42,
		CHAR_SKILL = 45,
		WEAPON = 48,
		WEAPON_BUFF = 49,
		AVATAR = 57,
		SHAPE_COLOR = 58,
		FLOWER = 62,
		MAGIC_SHOP_ITEM = 78,
		MAP = 85,
		OPEN_SYS = 88,
		CAMPUS_GRADE = 93,
		ATTACK_EFFECT = 101,
		GUIDE_STEP = 107,
		GUIDE_TRIGGER = 108,
		UI_TRIGGER = 113,
		MAGIC = 115,
		BUFF = 117,
		PKMATCH_NPC = 119,
		BOAT_LEVEL = 132,
		COPY_FIGHT = 161,
		COPY_BOSS = 168,
		SOUND_UI = 171,
		SOUND_ENVIRONMENT = 172,
		SOUND_BANK = 173,
		SOUND_EFFECT_TO_ID = 174,
		SOUND_FRAME = 175,
		ACTIVITY = 187,
		JIANCE_COMPUTE = 193,
		NPET_SLOT = 198,
		RANK_NAME = 215,
		DECORATION_TEMPLETE = 233,
		DECORATION_SUIT = 234,
		LINGQI = 235,
		LINGQI_LEVEL = 236,
		LINGSHOU = 237,
		SHOU_SKILL = 242,
		BOAT_TALENT = 245,
		WEAPON_TEMPLETE = 246,
		WEAPON_REFINE = 248,
		PK_POWER = 262,
		COPY_ANIMATION = 273,
		BUY_GOLD = 275,
		GB_SCORE = 278,
		GB_RANK = 279,
		AVATAR_CONFIG = 30,
		LANGUAGE_NUM_ATTRI = 38,
		DROP_BAG = 41,
		CHAR_SKILL_LEVEL = 46,
		MAGIC_SHOP = 75,
		LANGUAGE_NAME = 79,
		LANGUAGE_HELP = 87,
		NINJIA_GAME = 97,
		CAMPUS_ENTRANCE = 100,
		ALIVE_AWARD = 102,
		EXPEDITION_FINAL_BOSS = 125,
		REPLACE_SKILL = 137,
		GANG_ROLE_SKILL = 148,
		GANG_ACT = 152,
		CABIN_JOB_DESC = 153,
		WEAPON_DRAW = 162,
		AVATAR_ATTR = 163,
		GANG_HOUSE = 212,
		BEHAVIOR = 217,
		RANK_AWARD = 220,
		WORLD_BOSS_RANK_AWARD = 225,
		FACEBOOK = 229,
		ACHIEVE_CONFIG = 252,
		ACHIEVE_TYPE = 253,
		GANG_COPY = 261,
		ACTIVITY_RANK_AWARD = 263,
		GROW_FUND = 274,
		CONST = 43,
		MAP_NPC = 86,
		GAME_SHAPE = 98,
		TITLE = 214,

		/// <summary>
		/// EquipConfigData rows: InfoConfigInitializer registers no table with this id (yet), so lookups find no row.
		/// </summary>
		EQUIP = 286,
	}

	public partial class ConfigDataManagerCenter
	{
		/// <summary>
		/// Plain int constants need no cast where an int table id is expected, unlike the enum
		/// members. TaskConfig and GANG_TASK both hold 53, the same id as CONFIG_TASK.
		/// </summary>
		public const int TaskConfig = 53;
		public const int CONFIG_TYPE_NPC = 8;
		public const int CONFIG_TYPE_COPY = 9;
		public const int COPY_TABLE = 9;
		public const int COPY_INFO = 9;
		public const int COPYBAG_TABLE = 17;
		public const int CONFIG_TYPE_COPY_BAG = 17;
		public const int ISLAND_DATA_TABLE = 18;
		public const int CONFIG_TYPE_CONSUME = 40;
		public const int WEAPON_INFO = 48;
		public const int GANG_TASK = 53;
		public const int CONFIG_TYPE_TASK_TARGET = 54;
		public const int VIP_CONFIG_DATA = 56;
		public const int GROUP_CODE_PK_MATCH_RANK = 71;
		public const int GROUP_CODE_LANG_MAIL = 80;
		public const int CONFIG_TYPE_LANGUAGE_TASK = 105;
		public const int CONFIG_TYPE_MAGICBOX = 121;
		public const int GANG_DONATE = 145;
		public const int CABIN_JOB_DESC = 153;
		public const int COPYBOSS_TABLE = 168;
		public const int GROUP_CODE_BOTTLE = 184;
		public const int GANG_HOUSE_CONFIG = 212;
		public const int CONFIG_TYPE_XIUXINGS_INFO = 250;

		/// <summary>
		/// Not a table: the open-system id (kSysID) of the merchant ("risks") tasks.
		/// </summary>
		public const int SYS_OPEN_TASK_WEISHANG = 37;

		/// <summary>
		/// The nested enums repeat ids from the namespace-level enum under other names:
		/// CT_STR_COPY, CopyConfig and CopyData are all 9, like COPY. Nothing ties the copies
		/// together, so a changed table id must be edited everywhere it appears.
		/// </summary>
		public enum ConfigType
		{
			CT_STR_SKILL = 1,
			CT_STR_ROLE = 2,
			CT_MISSILE = 3,
			CT_MISSILEUPDATER = 5,
			CT_STR_COPY = 9,
			CopyConfig = 9,
			CopyData = 9,
			CT_STR_SCENE = 10,
			CopyBagConfig = 17,
			CT_Sound = 24,
			CONFIG_ROLE_LEVEL = 25,
			CT_ITEM_WEAPON = 48,
			TaskData = 53,
			CONFIG_VIP = 56,
			CONFIG_TOWER_COPY = 66,
			CT_ITEM_WEAPON_MODEL = 69,
			MagicShopItemInfoData = 78,
			CT_PET = 89,
			CampusGameTempleteConfig = 94,
			CT_ATTACK_EFFECT = 101,
			CampusLangConfig = 111,
			CT_STR_BUILDING = 114,
			CT_MAGICBOX = 121,
			CT_COPY_MONSTER_BAG = 129,
			CT_SUMMON = 140,
			CT_COPY_FIGHT = 161,
			EliteFloorConfig = 166,
			CT_COPY_BOSS = 168,
			CT_SKILLEFFECT = 178,
			CT_MONSTEREFFECT = 179,
		}

		/// <summary>
		/// Inside ConfigDataManagerCenter, the simple name ConfigDataType means this nested enum
		/// and not the namespace-level one, so code in the class that needs the outer enum must
		/// write CyviDor.ConfigDataType. The two are distinct types, and their members compare only
		/// after a cast to int.
		/// </summary>
		public enum ConfigDataType
		{
			NPC = 8,
			NpcConfigData = 8,
			CONFIG_DATA_SCENE = 10,
			Scene = 10,
			SceneConfigData = 10,
			CopyBag = 17,
			IsLandBag = 18,
			IslandConfigData = 18,
			SeaBag = 19,
			City = 31,
			ITEM = 32,
			CONFIG_DATA_CONST_VALUE = 43,
			CONFIG_DATA_ROLE_MONSTER_AI = 52,
			MapConfigData = 85,
			MapNpcConfigData = 86,
			ExpeditionConfigData = 91,
			Path = 103,
			PathConfigData = 103,
			SecretCopyConfigData = 127,
		}

		public enum ConfigDataPath
		{
			COPY_CONFIG = 9,
			COPY_BAG_CONFIG = 17,
			ROLE_RANK_CONFIG = 26,
			CHAR_SKILL_CONFIG = 45,
		}

		public enum CONFIG_DATA_TYPE
		{
			SCENE_TYPE = 10,
			CONST_TYPE = 43,
			MAP_TYPE = 85,
			ALIVE_SHOW_TYPE = 156,
			CONFIG_DATA_TITLE = 214,
			POP_IMAGE_TYPE = 224,
		}

		public enum CONFIG_TYPE
		{
			UITWEENER = 81,
		}

		public enum TableFileEnum
		{
			COPY_TABLE = 9,
			COPY_FIGHT_TABLE = 161,
			/// <summary>
			/// 249 appears in no other enum or constant here.
			/// </summary>
			REVIVE_ATTR_TABLE = 249,
		}

		public enum ConfigData
		{
			Copy_Bag_ConfigData = 17,
			Language_Num_Attri_ConfigData = 38,
			Weapon_ConfigData = 48,
			Weapon_Buff_ConfigData = 49,
			Path_ConfigData = 103,
			NPET_ConfigData = 194,
			Weapon_Templete_ConfigData = 246,
		}

		public enum ConfigDataId
		{
			configData_GuessShapesColorConfigData = 58,
			configData_GuessShapesConfigData = 59,
			configData_CampusGameTempleteConfigData = 94,
			configData_GameShapeConfigData = 98,
		}

		public enum CONFIG_DATA_INDEX
		{
			ItemConfigData = 32,
			DecorateTempleteConfigData = 233,
		}

		public enum UIType
		{
			WEAPON_BUFF = 49,
		}

		public enum DataType
		{
			cdTimeList = 44,
		}

		/// <summary>
		/// Const-table row ids (read with getConstConfig).
		/// </summary>
		public enum ConstConfig
		{
			/// <summary>
			/// This row id is not a table id: used as a table id, 150 names no table in these
			/// enums.
			/// </summary>
			VIP_REMOVE_COST_DIAMOND = 150,
		}
	}
}

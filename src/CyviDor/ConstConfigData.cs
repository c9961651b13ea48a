/*
 * Wraps one row of a constants table read from an XML element. initData takes the row's id and
 * const_type, then splits its value attribute on ',' into a list of ints through
 * ConfigDataUtility.parseMultiValueInt. The getters read that parsed list by position and fall
 * back to 0 or an empty string when the row is shorter. The list is null until initData has run,
 * so every getter except getConstType throws if it is called earlier.
 */
using System.Security;
using System.Collections.Generic;
namespace CyviDor
{
	/// <summary>
	/// One row of the constants table. The public ids below name rows, and each row holds a
	/// ','-separated list of ints.
	/// </summary>
	public class ConstConfigData : BaseXmlConfigData
	{
		/// <summary>
		/// Each value here must stay distinct, since two names on one number would read the same
		/// row. The numbers are not kept in order below (75 follows 76, 114 comes before 104) and
		/// some numbers are skipped, so check the whole list before adding one.
		/// </summary>
		public const int AOYI = 1;

		public const int INIT_WEAPON = 2;

		public const int ENERGY = 3;

		public const int INIT_AVATAR = 4;

		public const int HP_SPLIT = 5;

		public const int COMBO_SPLIT = 6;

		public const int CHAT_COMSUME = 7;

		public const int BLACK_MAX = 8;

		public const int DAY_MAX_SEND_FLOWER = 9;

		//一键扫荡副本上限 id
		public const int TOWER_ONE_KEY = 10;

		public const int TOWER_REVIEV = 11;

		public const int TOWER_ADD_TIME = 12;

		public const int TOWER_SEND_AWARD = 13;

		//爬塔后打猎包/运镖保护stoneCnt起始
		public const int TOWER_SEZI = 14;

		public const int DAY_EXP = 16;

		public const int DAY_GOLD = 17;

		public const int COMMON_BUTTON_SCALE = 20;

		public const int MAX_ROLE_CREATE = 21;

		public const int TALK_SPEED = 23;

		public const int PET_FOLLOW_DISTANCE = 25;

		public const int SECRET_COPY_ADD_TIME_CONSUME = 31;

		public const int UI_DESTROY_TIME = 32;

		public const int ADD_ENERGY = 33;

		public const int MAX_WEAPON = 34;

		public const int ELEMENT_ATK_A = 35;

		public const int ELEMENT_ATK_B = 36;

		public const int RETURN_ISLAND_COPY = 37;

		public const int RETURN_CITY_COPY = 38;

		public const int DAY_RESULT_SHOW = 39;

		public const int MAX_MAIL = 40;

		public const int AOYI_ADD = 41;

		public const int MAGIC_ADD = 42;

		public const int JING_LING_GONG_DIAN_ONLY = 44;

		public const int JING_LING_GONG_AUTO_COMMIT = 45;

		public const int NO_SHOW_TASK_COMMIT = 46;

		public const int MAX_MONSTER_LOCATE = 47;

		public const int BIG_SKILL_ICON_SETTINGS = 48;

		public const int SEA_BOX_FIELD_RANGE = 49;

		public const int SEA_BOTTLE_FIELD_RANGE = 51;

		public const int BOTTLE_MAX_NUM = 52;

		public const int NEAR_FRFRESH = 55;

		//职业首次加天赋点
		public const int CAREER_POINTS = 56;

		//职业首次置顶武器ID
		public const int CAREER_WEAPON_ROTATIONS = 57;

		public const int INVITE_PK = 59;

		public const int WEAPON_DRAW_FINAL_IDS = 60;

		//申请停泊时间
		public const int CARGO_APPLY = 61;

		public const int AUDIO_LISTENER_DIST = 63;

		public const int PET_ITEM = 65;

		//每日指点一键扫荡id
		public const int DAY_ONE_KEY = 66;

		//炼器背包武器格子数量
		public const int BAG_WEAPON_SHOW = 67;

		//灵兽背包格子数量
		public const int BAG_NPET_SHOW = 68;

		//灵兽置换铜钱显示
		public const int PET_EXCHANGE_SHOW_TYPE = 69;

		//每日指点开打引导
		public const int DAY_FIGHT_GUIDE_ID = 70;

		//最多携带灵兽数量
		public const int MAX_PET = 71;

		//背包炼器数量背包格子
		public const int MAX_WEAPON_COUNT = 72;

		//炼器厂消耗
		public const int LA_BA_CONSUME = 76;

		//师徒出师需要等级
		public const int FOSTER_PASS_ROLE_LV = 77;

		//背包原石容量
		public const int MAX_STONE_COUNT = 75;

		//资源找回上限
		public const int MAX_LAST = 78;

		//七天奖励跳转奖励id
		public const int DAY_7_WEAPON = 81;

		//灵兽孵化花费
		public const int NPET_NEED_COIN = 83;

		//每日档位点击上限
		public const int MAX_DAILY_STAR = 84;

		//每日祈福保底次数
		public const int UPDATE_AWARD_ITEM = 85;

		//公会默认背景
		public const int DEFAULT_GANG_BG = 86;

		//BeatAttack被击延迟上浮动画
		public const int BEATTACK_FLOAT_TIME_DELAY = 87;

		//monster.NcReact接收到跳跃指令之前会先播放被击动画
		public const int JUMP_FLOAT_TIME_DELAY = 88;

		//场景里走路速度调整比例
		public const int WALK_SPEED_IN_ISLAND_SCALE = 89;

		//万分比数值【目前暂用于引导岛掷骰子的频率】
		public const int SYNC_POSITION_DIRECT = 90;

		//在世界BOSS出生前CD消除所用元宝数【主城称之为世界BOSS】
		public const int WORLD_BOSS_CD_COST = 91;

		//Pk战力判定差值
		public const int PK_POWER = 92;

		public const int DYNAMIC_PLAYER_LOAD_TIME = 93;

		//拉霸开启所需VIP等级
		public const int LA_BA_VIP = 94;

		//海船所需冷却时间
		public const int SHIP_CD = 95;

		//海船可抢夺玩家数目
		public const int SHIP_ROB_COUNT = 96;

		//海船抢夺后剩余宝箱数量
		public const int SHIP_ROB_PERCENT = 97;

		//海上抢船配置战船模型总数量
		public const int SHIP_MODEL_TOTAL = 105;

		public const int SHIP_VISUAL_CD = 114;

		public const int REVIVE_WUDI_TIME = 104;

		public const int PET_COPY_DIFFICULTIES = 107;

		public const int WEAPON_TI_LIAN = 108;

		public const int WEAPON_TI_LIAN_CONSUME = 109;

		public const int WASH_QUALITY = 111;

		public const int HIDE_FRESH_KEY = 112;

		public const int PET_COPY_HINT_QULITY = 113;

		//每日点赞次数
		public const int ZAN_COUNT = 115;

		public const int FORBIT_CRITICAL_LEVEL = 118;

		public const int PAY_WAIT_SECS = 119;

		//parkour pkScore count
		public const int MAX_PKSCORE_COUNT = 121;

		public const int SHOW_SIGN_LEVEL = 122;

		public const int SERVER_SECS = 123;
		public const int MY_SECS = 124;
		public const int PRE_MONSTER_BAGS = 125;

		public const int CHAT_LIMIT = 126;

		//防沉迷跳过副本表
		public const int WG_COPY_TYPE = 127;

		public const int RISK_ACT = 128;

		//首次进灵脉时先手动选择的灵气次数
		public const int LING_QI_NOTICE = 129;

		//2014老玩家等级
		public const int LB_OLDPLAYER_LEVEL = 130;

		public const int SINGLE_PK_TIME = 131;

		public const int SINGLE_SCORE_TIME = 132;

		public const int SINGLE_SCORE_AWARD = 133;
		public const int TEAM_CAPY_PERCENT_ENERGY = 134;


		public const int CAPTAIN_OUT = 136;
		public const int CHECK_IN_SECS = 137;

		public const int HIDE_TEAM_COPY_IDS = 138;

		public const int PVP_HURT_ADJUST_LINGSHOU = 139;

		public const int SECRET_TEAM_BEI = 140;

		public const int GROW_FUND = 141;

		public const int TVT = 144;

		public const int NPET_TUI = 145;

		public const int GF_ACT = 146;

		public const int BUY_GOLD_ACT = 147;

		public const int PVP_QIECUO_WIN_COUNT = 148;

		public const int EXTRA_BAG_IDS = 149;
		public const int NO_end_COPY_ID = 152;
		public const int UNLOCK_COPY_BAG = 153;
		public const int UNLOCK_CITY_COPY = 154;
		public const int DAY_COPY_LIST = 155;
		public const int DAY_TIATA_ONKEY = 156;
		public const int DAY_VICTORY_ONKEY = 157;
		public const int MY_ITEM_SHOW_COUNT = 158;
		public const int BAG_CLASS_ITEM_IDS = 159;
		public const int MATERIAL_BAG_SHOWITEM_IDS = 160;
		public const int MY_BAG_SHOWITEM_IDS = 161;
		public const int EXP_ITEM = 162;
		public const int PET_CIRCLE = 163;
		public const int PET_EXP_OVER = 164;
		public const int COMPOSUE_STONE_MAX_LEVEL = 165;
		public const int LINGQI_JINGJIE = 166;
		public const int PET_AI_DROP_PERCENT = 167;
		public const int PET_AI_DROP_EACH_COUNT = 168;
		public const int PET_AI_DROP_TIME = 169;
		public const int COPY_REEXIT_OR_REVIVE_PACK_CHECK = 170;
		public const int MAX_BATTLE_MULTIPLE = 171;
		public const int MIN_VIP_LEVEL_OF_BATTLE_MULTIPLE_OPEN = 172;
		/// <summary>
		/// Read from const_type by initData and only handed back by getConstType; it is 0 until
		/// then.
		/// </summary>
		private int m_constType;
		/// <summary>
		/// Null until initData runs; after that it is always a list, and empty when the row has no
		/// value.
		/// </summary>
		private List<int> m_valueList;

		/// <summary>
		/// The body adds nothing, so both fields keep their defaults until initData is called.
		/// </summary>
		public ConstConfigData(SecurityElement xmlObj)
			: base(xmlObj)
		{
		}

		/// <summary>
		/// Each call builds a new list, so a second call drops the earlier values, while a list a
		/// caller already got from getValueList keeps the old ones.
		/// </summary>
		override public void initData(SecurityElement xmlObj)
		{
			// id and const_type are required. int.Parse throws if either is missing or not an
			// integer.
			m_id = int.Parse(xmlObj.Attribute("id"));
			// m_id is set before this parse, so a bad const_type throws after m_id has changed but
			// before m_valueList is replaced.
			m_constType = int.Parse(xmlObj.Attribute("const_type"));
			// A missing value attribute gives null here; the parse wrapper then returns at once
			// and leaves the fresh list empty.
			string content = xmlObj.Attribute("value");
			// Built before the parse because the wrapper only fills a list it is given and creates
			// none on empty input.
			m_valueList = new List<int>();
			ConfigDataUtility.parseMultiValueInt(content, ref m_valueList);
		}

		/// <summary>
		/// Indexed getters return 0 or "" when the index is past the end of the list, so a short
		/// row cannot be told apart from a stored 0.
		/// </summary>
		public int getFirstIntValue()
		{
			// For the row "5,8" this gives 5, and getFirstStringValue gives "5"; for an empty row
			// they give 0 and "".
			if (m_valueList.Count > 0)
			{
				return m_valueList[0];
			}
			return 0;
		}
		public string getFirstStringValue()
		{
			if (m_valueList.Count > 0)
			{
				return m_valueList[0].ToString();
			}
			return string.Empty;
		}
		public int getSecondIntValue()
		{
			// A Count above 1 means a second entry exists; for the row "5" alone this returns 0.
			if (m_valueList.Count > 1)
			{
				return m_valueList[1];
			}
			return 0;
		}
		public string getSecondStringValue()
		{
			if (m_valueList.Count > 1)
			{
				return m_valueList[1].ToString();
			}
			return string.Empty;
		}

		public int getThirdIntValue()
		{
			// For "4,7,9" index 2 gives 9; for "4,7" this falls back to 0.
			if (m_valueList.Count > 2)
			{
				return m_valueList[2];
			}
			return 0;
		}
		public string getThirdStringValue()
		{
			if (m_valueList.Count > 2)
			{
				return m_valueList[2].ToString();
			}
			return string.Empty;
		}
		/// <summary>
		/// Returns the live list, so changes made by a caller affect every later read.
		/// </summary>
		public List<int> getValueList()
		{
			return m_valueList;
		}

		/// <summary>
		/// For the row "4,7,9", index 3 equals Count and returns 0, while index 1 gives 7.
		/// </summary>
		public int getValueBy(int index)
		{
			// Only the upper bound is checked; a negative index throws.
			if (index < m_valueList.Count)
			{
				return m_valueList[index];
			}
			return 0;
		}
		public string getStringValueBy(int index)
		{
			// Uses the same upper-bound check as getValueBy, so a negative index throws here too.
			if (index < m_valueList.Count)
			{
				return m_valueList[index].ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns the const_type read by initData, which is kept apart from the row id held in
		/// m_id.
		/// </summary>
		public int getConstType()
		{
			return m_constType;
		}
	}
}

/*
 * Shared integer codes for copies. They cover star-judge kinds, drop-target categories,
 * pass-condition types, tower pass conditions and copy type IDs, plus two effect names. The
 * DROP_CATEGORY values are the field-0 codes that CopyConfigData.addDropList accepts from
 * drop_bags, and the static CopyConfigData.getCopyType returns COPY_TYPE_SINGLE or
 * COPY_TYPE_TOWER. Type IDs not listed here go on from 60 in CopyConfigData.
 */
namespace CyviDor
{
	public class CopyDefine
	{
		public const int STAR_JUDGE_NONE = 0;		// none judge

		public const int STAR_JUDGE_HP = 1;			//HP
		public const int STAR_JUDGE_TIME = 2;		//time
		public const int STAR_JUDGE_COMBO = 3;		//combo
		public const int STAR_JUDGE_SCORE = 4;		//score

		/// <summary>
		/// These must match field 0 of each drop_bags entry; an entry with any other value is
		/// dropped by addDropList.
		/// </summary>
		public const int DROP_CATEGORY_ROLE_CONFIG = 1;	//靶子ConfigID
		public const int DROP_CATEGORY_ROLE_UID = 2;	//靶子UID
		public const int DROP_CATEGORY_NPC_ID = 3;		//NPCID
		public const int DROP_CATEGORY_NPC_UID = 4;		//NPCUID

		public const int	MAX_STAR			= 3;
		
		public const int PASS_LEFT_BLOOD = 1;
		public const int PASS_IN_TIME = 2;
		public const int PASS_COMBO = 3;
		public const int PASS_ALL_TREASURE = 4;
		public const int PASS_PASS_COPY = 5;
		public const int PASS_LESS_BEATTACK = 6;
		public const int PASS_IN_TIME2 = 7;     //不与PASS_IN_TIME冲突的通关限时条件type
		public const int PASS_USE_HPBOTTLE = 8; //使用药品条件
		/// <summary>
		/// One above the highest pass type, so a loop over types 1 to PASS_MAX - 1 covers every
		/// condition.
		/// </summary>
		public const int PASS_MAX = 9;

		/// <summary>
		/// Tower conditions are negative so they can never collide with the positive PASS_* types.
		/// </summary>
		public const int TOWER_PASS_IN_TIME = -1;
		public const int TOWER_PASS_NO_HIT = -2;
		public const int TOWER_PASS_COMBO = -3;
		
		/// <summary>
		/// The static getCopyType returns only this value or COPY_TYPE_TOWER, depending on the copy
		/// ID range.
		/// </summary>
		public const int COPY_TYPE_SINGLE = 1;
		public const int COPY_TYPE_TOWER = 2;
		public const int COPY_TYPE_QIANGHUASHI = 3;
		public const int COPY_TYPE_GOLD = 4;
		
		public const int COPY_TYPE_ELITE = 5;
		
		public const int COPY_TYPE_TEAM_PVE = 6;
		public const int COPY_TYPE_TEAM_PVP = 7;
		public const int COPY_TYPE_TEAM_PK = 8;
		
		public const int COPY_TYPE_EXPEDITION = 9;

		public const int COPY_TYPE_CAMPUS = 10;
		public const int COPY_TYPE_FRESHMAN = 11;
		public const int COPY_TYPE_SECRET = 13;
		public const int COPY_TYPE_WANTED = 14;
		public const int COPY_TYPE_BUSINESS = 15;

		public const int COPY_TYPE_QI_E = 16;
		public const int COPY_TYPE_BOAT_PARKOUR = 17;
		public const int COPY_TYPE_ROB_SHIP = 18;

		public const int COPY_TYPE_DAY1 = 19;
		public const int COPY_TYPE_DAY2 = 20;
		public const int COPY_TYPE_DAY3 = 21;

		public const int COPY_TYPE_WORLD_BOSS = 22;
		public const int COPY_TYPE_TEAM_GVG = 23;
		public const int COPY_TYPE_DA_TI = 25;
		public const int COPY_TYPE_XIUXING = 26;
		public const int COPY_TYPE_BOAT = 27;
		public const int COPY_TYPE_PET = 28;
		public const int COPY_TYPE_PIRATE = 29;

		public const int COPY_TYPE_100FLOOR = 30;
		public const int COPY_TYPE_100METER = 31;
		public const int COPY_TYPE_PK_SCORE = 32;
		public const int COPY_TYPE_SINGLE_SCORE = 33;
        public const int COPY_TYPE_TEAM_SECRET = 34;
		public const int COPY_TYPE_GANG_BATTLE = 35;
        public const int COPY_TYPE_TVT = 36;
        // Copy types whose rankings show the clear time (RankItemWrapper); numbered after the copy types COPY_TYPE and CopyType name.
        public const int TYPE_EVENT = 48;
        public const int TYPE_INSTANCE = 49;

		public const string BOSS_APPEAR_EFFECT = "fx_bosscsong";
		public const string MONSTER_APPEAR_EFFECT = "fx_xiaobcsong";
	}
}

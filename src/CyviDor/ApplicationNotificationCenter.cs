/*
 * Gathers the program's notification names into one class of public string constants, grouped
 * under short headings by feature: start-up and windows, scene changes, battles, bands and gangs,
 * shops and payment, copies, items and pets, chat, guidance, and SDK callbacks. A sender and a
 * listener agree on a notification only by holding equal strings, so each value matters and the
 * field that holds it does not. A reply's value is often built from its request's value in one of
 * two ways. One changes the last word, as GET_FRIEND_DO becomes GET_FRIEND_END. The other also
 * drops GET_, as GET_FRIEND_LOG_DO becomes FRIEND_LOG_NOTI. Each feature picks its own form, and
 * some use both. Several values depart from their names; MULTI_ROLE_SECTION_CHANGE_END, for one,
 * holds just MRSCE.
 */
namespace CyviDor
{
	/// <summary>
	/// Holds the notification names as string constants and nothing else. Only the string value is
	/// seen by a comparison, never the field name. Where a name and its value differ, as with
	/// several fields below, code that builds or matches the text must use the value. Two fields
	/// with equal values cannot be told apart by a string comparison, so a new entry needs a value
	/// no other field uses if it is to stay distinct. Because these are const, C# copies each value
	/// into every call site at compile time. A changed value reaches another assembly only after
	/// that assembly is rebuilt.
	/// </summary>
	public class ApplicationNotificationCenter
	{
		/// <summary>
		/// APP_START_UP and APP_LUA_START_UP differ only by LUA_, so a Contains test for START_UP
		/// matches both while an exact comparison keeps them apart. APP_INIT_STARTUP far below
		/// writes STARTUP as one word, so that Contains test misses it.
		/// </summary>
		public const string APP_START_UP="APP_START_UP";
		public const string APP_LUA_START_UP="APP_LUA_START_UP";

		/// <summary>
		/// These two, the two START_UP values above and APP_INIT_STARTUP further down all begin
		/// with APP_, so StartsWith on "APP_" gathers all five. OPEN_APP_MARKET_DO, which has APP_
		/// later in its value, stays outside that test.
		/// </summary>
		public const string APP_FOCUS_NOTI = "APP_FOCUS_NOTI";
		public const string APP_PAUSE_NOTI = "APP_PAUSE_NOTI";

		//所有UIMediator都走这几个消息通告
		public const string WINDOW_JUST_SHOW ="WINDOW_JUST_SHOW";
		/// <summary>
		/// The WINDOW_ values come in show/hide pairs: JUST_SHOW with JUST_HIDE, DO_SHOW with
		/// DO_HIDE, DO_SHOW_VISUAL with DO_HIDE_VISUAL, and START_SHOW with START_HIDE. Replacing
		/// SHOW with HIDE in any of them gives its partner; WINDOW_DO_SHOW_VISUAL becomes
		/// WINDOW_DO_HIDE_VISUAL.
		/// </summary>
		public const string WINDOW_DO_SHOW ="WINDOW_DO_SHOW";
		/// <summary>
		/// WINDOW_DO_DESTROY is the one WINDOW_ value with neither SHOW nor HIDE in it, so a test
		/// for either word does not match it, and swapping SHOW for HIDE gives it no partner.
		/// </summary>
		public const string WINDOW_DO_DESTROY ="WINDOW_DO_DESTROY";
		public const string WINDOW_DO_HIDE ="WINDOW_DO_HIDE";
		public const string WINDOW_JUST_HIDE ="WINDOW_JUST_HIDE";
		/// <summary>
		/// WINDOW_DO_SHOW is a prefix of WINDOW_DO_SHOW_VISUAL, and WINDOW_DO_HIDE of
		/// WINDOW_DO_HIDE_VISUAL. A StartsWith test on the plain value therefore also fires for the
		/// _VISUAL one; only an exact comparison tells them apart.
		/// </summary>
		public const string WINDOW_DO_SHOW_VISUAL ="WINDOW_DO_SHOW_VISUAL";
		public const string WINDOW_DO_HIDE_VISUAL ="WINDOW_DO_HIDE_VISUAL";
		/// <summary>
		/// A search for WINDOW_DO_ skips this START_ pair and the JUST_ pair. Only the full WINDOW_
		/// prefix covers every window value in this group.
		/// </summary>
		public const string WINDOW_START_SHOW ="WINDOW_START_SHOW";
		public const string WINDOW_START_HIDE ="WINDOW_START_HIDE";

		//游戏辅助系列消息
		public const string OPEN_WINDOW_HELP = "OPEN_WINDOW_HELP";
		//表示有新的系統开启
		public const string OPEN_NEW_SYS_OPEN = "OPEN_NEW_SYS_OPEN";
		//表示需要提示 系统弹出框图标
		public const string POP_SYSTEM_ICON = "POP_SYSTEM_ICON";
		
		//create role
		public const string CREATE_ROLE_DO ="CREATE_ROLE_DO";
		/// <summary>
		/// The request CREATE_ROLE_DO has two replies here, _END and _ERROR. A listener for only
		/// the _END value never sees the _ERROR value, since the two strings share no more than the
		/// CREATE_ROLE_ prefix.
		/// </summary>
		public const string CREATE_ROLE_END ="CREATE_ROLE_END";
		public const string CREATE_ROLE_ERROR ="CREATE_ROLE_ERROR";
		/// <summary>
		/// RANDOM_CREATE_NAME does not begin with CREATE_ROLE_, so StartsWith on "CREATE_ROLE_"
		/// gathers the request and its two replies but leaves this value out.
		/// </summary>
		public const string RANDOM_CREATE_NAME ="RANDOM_CREATE_NAME";
		
		//new system open
		public const string NEW_SYS_OPEN_END ="NEW_SYS_OPEN_END";
		/// <summary>
		/// Five separate values mention a new system opening: OPEN_NEW_SYS_OPEN, NEW_SYS_OPEN_END,
		/// this one, SYS_OPEN_INFO_NOTI and OPEN_NEW_SYSTEM_OPEN far below. Contains on
		/// "NEW_SYS_OPEN" matches the first three, but not the last, which writes SYSTEM in full.
		/// </summary>
		public const string NEW_SYS_OPEN_NOTI ="NEW_SYS_OPEN_NOTI";
		//get all game server list 
		public const string SERVER_LIST_NOTI = "SERVER_LIST_NOTI";
		//获取服务器的当前时间
		public const string SERVER_TIME_NOTI = "SERVER_TIME_NOTI";		
		//设置用户Ngui键值对，并储存到永久缓存
		public const string SYS_OPEN_INFO_NOTI = "SYS_OPEN_INFO_NOTI";
		
		//在选择服务器页面获取用户角色列表
		public const string GET_SERVER_ROLE_LIST_DO ="GET_SERVER_ROLE_LIST_DO";
		/// <summary>
		/// Replacing the trailing DO of GET_SERVER_ROLE_LIST_DO with END gives this value. Many
		/// request and reply pairs below follow the same swap.
		/// </summary>
		public const string GET_SERVER_ROLE_LIST_END ="GET_SERVER_ROLE_LIST_END";
		//请求进入地图
		public const string REQ_SERVER_ENTER_SCENE_DO ="REQ_SERVER_ENTER_SCENE_DO";
		//服务器告知玩家现在已经可以进入地图
		public const string SERVER_TOLD_ENTER_SCENE_NOTI ="SERVER_TOLD_ENTER_SCENE_NOTI";
		
		//多角色场景切换开始
		public const string MULTI_ROLE_SECTION_CHANGE_START ="MULTI_ROLE_SECTION_CHANGE_START";
		//多角色场景切换结束
		public const string MULTI_ROLE_SECTION_CHANGE_END ="MRSCE";
		
		
		//进入地图场景
		public const string ENTER_SCENE ="ENTER_SCENE";
		//进入地图子场景 （用于海域）
		public const string ENTER_SUB_SCENE = "ENTER_SUB_SCENE";
		//进入主城
		public const string ENTER_MAIN_CITY ="ENTER_MAIN_CITY";
		//进入航海王副本
		public const string ENTER_SEABAG ="ENTER_SEABAG";
		//进入藏宝副本场景
		public const string  ENTER_ISLAND_BAG = "ENTER_ISLAND_BAG";
		
		//尝试进入副本
		public const string TRY_ENTER_COPY="TRY_ENTER_COPY";
		
		//进入远征场景
		public const string ENTER_EXPEDITION_SCENE = "ENTER_EXPEDITION_SCENE";
		// 进大学+
		public const string ENTER_CAMPUS_SCENE = "ENTER_CAMPUS_SCENE";
		//进入远征场景
		public const string ENTER_PK_MATCH_COPY = "ENTER_PK_MATCH_COPY";
		/// <summary>
		/// ENTER_PK_MATCH_COPY, this value and ENTER_CAMPUS_COPY end in _COPY, while
		/// ENTER_PK_MATCH_SCENE and ENTER_CAMPUS_SCENE nearby end in _SCENE. PK_MATCH and CAMPUS
		/// each have both forms as separate strings; PK_SCORE has only the _COPY form.
		/// </summary>
		public const string ENTER_PK_SCORE_COPY = "ENTER_PK_SCORE_COPY";
		public const string ENTER_CAMPUS_COPY = "ENTER_CAMPUS_COPY";
		// 进入 PVP 场景( 斗技, 比武等 )
		public const string ENTER_PK_MATCH_SCENE = "ENTER_PK_MATCH_SCENE";
		//进入秘境副本
		public const string ENTER_SECRET_COPY = "ENTER_SECRET_COPY";
		// 秘境内传送
		public const string GOTO_THE_NEXT_SECRET_COPY = "GOTO_THE_NEXT_SECRET_COPY";
		//从比武要出
		public const string BACK_FROM_PK_MATCH_COPY = "BACK_FROM_PK_MATCH_COPY";
		//进入帮派场景
		public const string ENTER_GANG_SCENE = "ENTER_GANG_SCENE";
		//退出秘境场景
		public const string EXIT_SECRET_SCENE = "EXIT_SECRET_SCENE";
		// 二十级副本
		public const string TRY_ENTER_CUR_20COPY = "TRY_ENTER_CUR_20COPY";
		// 二十一级副本
		public const string TRY_ENTER_CUR_21COPY = "TRY_ENTER_CUR_21COPY";
		//时之塔
		public const string TRY_ENTER_TIME_HAT = "TRY_ENTER_TIME_HAT";
		//尝试进入远征副本
		public const string ENTER_EXPEDITION_COPY = "ENTER_EXPEDITION_COPY";
		//远征副本后出去
		public const string BACK_FROM_EXPEDITION_COPY = "BACK_FROM_EXPEDITION_COPY";
		//进入船舶交易场景
		public const string ENTER_SHIP_SCENE = "ENTER_SHIP_SCENE";
		//进入船舶劫持副本
		public const string ENTER_SHIP_ROB_COPY = "ENTER_SHIP_ROB_COPY";
		//从船舶副本后出去
		public const string BACK_FROM_SHIP_ROB_COPY = "BACK_FROM_SHIP_ROB_COPY";
		//退出副本
		public const string EXIT_COPY="EXIT_COPY";
		//直接退出副本
		public const string EXIT_COPY_DIRECTLY="EXIT_COPY_DIRECTLY";
		//退出活动副本
		public const string EXIT_ACTIVITY_COPY="EXIT_ACTIVITY_COPY";
		//因客户端断线原因退出组队副本
		public const string EXIT_TEAM_COPY_ON_DISCONNECT ="EXIT_TEAM_COPY_ON_DISCONNECT";
		//回城
		public const string GO_BACK_CITY = "GO_BACK_CITY";
		
		//打怪退出场景
		public const string EXIT_BATTLE_COPY_NOTI = "EXIT_BATTLE_COPY_NOTI";
		
		/// <summary>
		/// PAUSE_BATTLE pairs with RESUME_BATTLE by its first word, and neither carries the _NOW
		/// ending used by the start, end and tween values that follow.
		/// </summary>
		public const string PAUSE_BATTLE="PAUSE_BATTLE";
		public const string RESUME_BATTLE="RESUME_BATTLE";
		
		/// <summary>
		/// START_BATTLE_NOW pairs with END_BATTLE_NOW, but the tween pair uses START and STOP.
		/// Replacing START with END in START_BATTLE_TWEEN_NOW gives END_BATTLE_TWEEN_NOW, which no
		/// field holds; the partner is STOP_BATTLE_TWEEN_NOW.
		/// </summary>
		public const string START_BATTLE_NOW="START_BATTLE_NOW";
		public const string END_BATTLE_NOW="END_BATTLE_NOW";
		public const string START_BATTLE_TWEEN_NOW="START_BATTLE_TWEEN_NOW";
		public const string STOP_BATTLE_TWEEN_NOW="STOP_BATTLE_TWEEN_NOW";
		/// <summary>
		/// START_TEAM_BATTLE_NOW has no END_ or STOP_ partner declared beside it, unlike the two
		/// pairs above.
		/// </summary>
		public const string START_TEAM_BATTLE_NOW="START_TEAM_BATTLE_NOW";
		/// <summary>
		/// RESET_BATTLE_VISUAL and RESET_BATTLE_SKILL_VISUAL further down both start with
		/// RESET_BATTLE_ and end with _VISUAL. An EndsWith test on "_VISUAL" also matches the
		/// WINDOW_DO_SHOW_VISUAL and WINDOW_DO_HIDE_VISUAL values.
		/// </summary>
		public const string RESET_BATTLE_VISUAL="RESET_BATTLE_VISUAL"; 
		
		/// <summary>
		/// UNLOCK_BATTLE_UI_NOW ends with the whole of LOCK_BATTLE_UI_NOW, so an EndsWith or
		/// Contains test on the lock value also matches the unlock value. Only an exact comparison
		/// tells them apart.
		/// </summary>
		public const string LOCK_BATTLE_UI_NOW="LOCK_BATTLE_UI_NOW";
		public const string UNLOCK_BATTLE_UI_NOW="UNLOCK_BATTLE_UI_NOW";
		//强制关闭 战斗系统
		public const string CLOSE_BATTLE_NOW="CLOSE_BATTLE_NOW";
		
		//do when role init or width skill level up
		public const string RESET_BATTLE_SKILL_VISUAL ="RESET_BATTLE_SKILL_VISUAL";
		
		//clear pk records
		public const string CLEAR_PK_RECORDS="CLEAR_PK_RECORDS";
		//break kill enemy sp skill
		public const string BREAK_PVP_BATTLE="BREAK_PVP_BATTLE";
		
		/// <summary>
		/// This value puts DO_ at the front instead of ending with _DO, so a test on the _DO suffix
		/// misses it. DO_PAY further down does the same, beside PAY_DO, which ends with _DO.
		/// </summary>
		public const string DO_START_BATTLE_ON_SERVER_TOLD = "DO_START_BATTLE_ON_SERVER_TOLD";
		// self do 
		public const string BATTLE_LOAD_TIME_OUT = "BATTLE_LOAD_TIME_OUT";
		
		// time out while pvp load
		public const string BATTLE_OTHERS_LOAD_TIME_OUT ="BATTLE_OTHERS_LOAD_TIME_OUT";

		// give icon list
		public const string BATTLE_CONSUME_NOT_ENOUGH ="BATTLE_CONSUME_NOT_ENOUGH";

		/// <summary>
		/// Each of the two pairs here differs only in the HIDE or SHOW at the start. Swapping that
		/// word gives the partner: HIDE_BATTLE_BOSS_HP_BAR becomes SHOW_BATTLE_BOSS_HP_BAR.
		/// </summary>
		public const string HIDE_BATTLE_BOSS_HP_BAR = "HIDE_BATTLE_BOSS_HP_BAR";
		public const string SHOW_BATTLE_BOSS_HP_BAR = "SHOW_BATTLE_BOSS_HP_BAR";
		public const string HIDE_BATTLE_CONTROL_RELATED = "HIDE_BATTLE_CONTROL_RELATED";
		public const string SHOW_BATTLE_CONTROL_RELATED = "SHOW_BATTLE_CONTROL_RELATED";
		
		public const string SET_BATTLE_AUTO_FIGHT_STATE = "SET_BATTLE_AUTO_FIGHT_STATE";
		
		/// <summary>
		/// COUNT_DOWN is two words here, in ACT_COUNT_DOWN and in MG_COUNT_DOWN.
		/// INVITE_PK_CD_COUNTDOWN, WEAPON_DRAW_CD_COUNTDOWN and TEAM_COPY_REVIVE_COUNTDOWN write it
		/// as one word, and CD_COUNT_DONW has its own spelling. A search for one form misses the
		/// others.
		/// </summary>
		public const string BATTLE_TIME_LEFT_COUNT_DOWN = "BATTLE_TIME_LEFT_COUNT_DOWN";
		
		//if self player  is dead 
		public const string BATTLE_PLAYER_IS_DEAD = "BATTLE_PLAYER_IS_DEAD";
		
		//为战斗准备数据。。同步所有玩家残血状态
		public const string BATTLE_PREPARE_DATA = "BATTLE_PREPARE_DATA";
		
		public const string BATTLE_ROLE_DATA_UPDATE ="BATTLE_ROLE_DATA_UPDATE";
		
		//用户信息获取完成，如果是在船上的话，可以解锁此界面，否则不能解锁
		public const string USER_FETCH_INFO_END = "USER_FETCH_INFO_END";
		
		//跳day事件
		public const string SKIP_DAY_NOTI = "SKIP_DAY_NOTI";
		//重置游戏事件
		public const string RESET_GAME_NOTI = "RESET_GAME_NOTI";
		//维护时候划船出去时发
		public const string MAINTENANCE_NOTI = "MAINTENANCE_NOTI";
		
		//自动做主线任务
		public const string AUTO_DO_MAIN_TASK = "AUTO_DO_MAIN_TASK";
		
		//从服务器端拉取开放地图信息
		public const string GET_OPEN_CITY_DO ="GET_OPEN_CITY_DO";
		/// <summary>
		/// This END keeps the GET_ of its request, as GET_SERVER_ROLE_LIST_END does. Many replies
		/// below drop GET_ and end in _NOTI instead, as GET_BAND_LIST_DO is answered by
		/// BAND_LIST_NOTI. Code that derives a reply's name from its request has to know which form
		/// each feature uses.
		/// </summary>
		public const string GET_OPEN_CITY_END ="GET_OPEN_CITY_END";
		
		//LAUNCH_FIRST_SCENE
		public const string LAUNCH_FIRST_SCENE_DO = "LAUNCH_FIRST_SCENE_DO";
		/// <summary>
		/// This LAUNCH_FIRST_SCENE_ pair is separate from FIRST_SCENE_PREPARED and
		/// FIRST_SCENE_RETURN in the loading group below; a Contains test for FIRST_SCENE finds all
		/// four.
		/// </summary>
		public const string LAUNCH_FIRST_SCENE_END = "LAUNCH_FIRST_SCENE_END";
		
		//角色切换场景，当前玩家，加入指定场景
		public const string SCENE_ADD_PLAYER = "SCENE_ADD_PLAYER";
		//角色切换场景，当前玩家，从指定场景中被移除
		public const string SCENE_REMOVE_PLAYER = "SCENE_REMOVE_PLAYER";
		//刷新其他玩家所在地图位置快照
		public const string SCENE_MOVE_PLAYER ="SCENE_MOVE_PLAYER";
		
		//角色切换场景，NPC加入指定场景
		public const string SCENE_ADD_NPC = "SCENE_ADD_NPC";
		//角色切换场景，NPC从指定场景中被移除
		public const string SCENE_REMOVE_NPC = "SCENE_REMOVE_NPC";

		//sync other player move
		public const string SYNC_PLAYER_MOVE="SYNC_PLAYER_MOVE";
		
		//刷新自己所在位置感兴趣的地图元素
		public const string SCENE_MOVE_PLAYER_REGION ="SCENE_MOVE_PLAYER_REGION";
		
		//玩家进入城镇区域
		public const string ENTER_CITY_REGION_NOTI = "ENTER_CITY_REGION_NOTI";
		//玩家离开城镇区域
		public const string LEAVE_CITY_REGION_NOTI = "LEAVE_CITY_REGION_NOTI";
		
		//船靠岸
		public const string LANDING_ISLAND_DO = "LANDING_ISLAND_DO";
		
		//自己的玩家模型已经自由
		public const string MY_PLAYER_MOVE = "MY_PLAYER_MOVE";
		
		//登录完毕
		public const string CHAR_LOGIN_SUCCESS_PREPARED	="CHAR_LOGIN_SUCCESS_PREPARED";
		/// <summary>
		/// CHAR_LOGIN_SUCCESS_PREPARED just above begins with this whole value, so a StartsWith
		/// test on CHAR_LOGIN_SUCCESS matches both. Compare exactly to keep them apart.
		/// </summary>
		public const string CHAR_LOGIN_SUCCESS	="CHAR_LOGIN_SUCCESS";	
		
		/// <summary>
		/// Contains on "LOGIN_SUCCESS" matches this value, CHAR_LOGIN_SUCCESS,
		/// COMMON_SDK_LOGIN_SUCCESS and COMMON_SDK_RELOGIN_SUCCESS alike, because RELOGIN ends in
		/// LOGIN. Exact comparison is needed to separate a relogin from a first login.
		/// </summary>
		public const string CHAR_RELOGIN_SUCCESS	="CHAR_RELOGIN_SUCCESS";
		
		/// <summary>
		/// Of the CHAR_ change values that follow, CHAR_PK_VALUE_CHANGE holds CHAR_PKVALUE_CHANGE,
		/// with no underscore between PK and VALUE, so text built from the field name does not
		/// equal it. CHAR_NUM_VALUE_CHANGE keeps its underscore in the value.
		/// </summary>
		public const string CHAR_BASE_INFO_CHANGE = "CHAR_BASE_INFO_CHANGE";
		//pk值发生改变
		public const string CHAR_PK_VALUE_CHANGE = "CHAR_PKVALUE_CHANGE";
		//element 发生改变
		public const string CHAR_NUM_VALUE_CHANGE = "CHAR_NUM_VALUE_CHANGE";

		//帮派角色技能发生改变
		public const string GANG_ROLE_SKILL_CHANGE = "GANG_ROLE_SKILL_CHANGE";

		//打开帮派界面
		public const string OPEN_GANG_TECH = "OPEN_GANG_TECH";
		
		//打开领取界面
		public const string OPEN_GANG_SALARY = "OPEN_GANG_SALARY";

		// 打开签到
		public const string OPEN_GANG_SIGN = "OPEN_GANG_SIGN";
		// 打开帮派商店
		public const string OPEN_GANG_SHOP = "OPEN_GANG_SHOP";
		
		//打开帮派日常界面
		public const string OPEN_GANG_TASK = "OPEN_GANG_TASK";
		//打开帮派周奖励
		public const string OPEN_GANG_WEEK_AWARD = "OPEN_GANG_WEEK_AWARD";
		
		//提交奖励码
		public const string SUBMIT_AWARD_CODE_DO = "SUBMIT_AWARD_CODE_DO";
		/// <summary>
		/// The submit request has _ERROR and _NOTI replies but no _END. The accept request below
		/// has _END and _ERROR but no _NOTI. The two award-code flows end their success case with
		/// different suffixes.
		/// </summary>
		public const string SUBMIT_AWARD_CODE_ERROR = "SUBMIT_AWARD_CODE_ERROR";
		public const string SUBMIT_AWARD_CODE_NOTI = "SUBMIT_AWARD_CODE_NOTI";
		//领取奖励码
		public const string ACCEPT_AWARD_CODE_DO = "ACCEPT_AWARD_CODE_DO";
		public const string ACCEPT_AWARD_CODE_END = "ACCEPT_AWARD_CODE_END";
		public const string ACCEPT_AWARD_CODE_ERROR = "ACCEPT_AWARD_CODE_ERROR";
		
		//GM instruct
		public const string GM_DO_SOMETHINE_DO ="GM_DO_SOMETHINE_DO";


		//尝试进入帮派战
		public const string TRY_ENTER_GANG_BATTLE ="TRY_ENTER_GANG_BATTLE";
		//get my gang man  clone info
		public const string GET_GB_SINGLE_INFO_DO ="GET_GB_SINGLE_INFO_DO";
		/// <summary>
		/// This value answers GET_GB_SINGLE_INFO_DO by dropping GET_ and changing DO to NOTI.
		/// GET_GB_WINNER_INFO_DO with GB_WINNER_INFO_NOTI follows the same rule, and so does
		/// GET_MY_GB_INFO_DO with MY_GB_INFO_NOTI.
		/// </summary>
		public const string GB_SINGLE_INFO_NOTI ="GB_SINGLE_INFO_NOTI";
		
		//get gang battle winner info
		public const string GET_GB_WINNER_INFO_DO ="GET_GB_WINNER_INFO_DO";
		public const string GB_WINNER_INFO_NOTI ="GB_WINNER_INFO_NOTI";

		//开始匹配
		public const string GB_START_MATCH_DO = "GB_START_MATCH_DO";
		//取消匹配
		public const string GB_CANCEL_MATCH_DO = "GB_CANCEL_MATCH_DO";
		/// <summary>
		/// Only the start request has an END here. GB_CANCEL_MATCH_DO just above and
		/// TVT_START_MATCH_DO below have none declared beside them.
		/// </summary>
		public const string GB_START_MATCH_END = "GB_START_MATCH_END";
		//try match 3v3
		public const string TVT_START_MATCH_DO ="TVT_START_MATCH_DO";

		//获取我的帮派战信息
		public const string GET_MY_GB_INFO_DO = "GET_MY_GB_INFO_DO";
		public const string MY_GB_INFO_NOTI = "MY_GB_INFO_NOTI";

		//打开帮派战领奖面板
		public const string OPEN_GB_AWARD = "OPEN_GB_AWARD";
	
		//打开帮派战的爵士岛
		public const string OPEN_GB_ISLAND = "OPEN_GB_ISLAND";

		//打开邀请面板
		public const string OPEN_GB_INVITE ="OPEN_GB_INVITE";
		/// <summary>
		/// OPEN_GB_INVITE and OPEN_TVT_INVITE differ only in the GB or TVT segment. The same two
		/// segments appear in GB_START_MATCH_DO and TVT_START_MATCH_DO, so swapping the segment
		/// maps a value of one feature onto the other's, where both are declared.
		/// </summary>
		public const string OPEN_TVT_INVITE ="OPEN_TVT_INVITE";

		//获取船队列表
		public const string GET_BAND_LIST_DO ="GET_BAND_LIST_DO";
		public const string BAND_LIST_NOTI ="BAND_LIST_NOTI";
		
		//get my band
		public const string GET_MY_BAND_DO ="GET_MY_BAND_DO";
		/// <summary>
		/// This value answers GET_MY_BAND_DO by dropping GET_. MY_BAND_DETAILS_NOTI and
		/// MY_BAND_INFO_CHANGE_NOTI further down also begin with MY_BAND_, so StartsWith on
		/// "MY_BAND_" gathers three values.
		/// </summary>
		public const string MY_BAND_NOTI ="MY_BAND_NOTI";
		//开启船队
		public const string START_BAND_DO ="START_BAND_DO";
		//创建船队
		public const string CREATE_BAND_DO ="CREATE_BAND_DO";
		
		//邀请船队
		public const string INIVITE_BAND_DO ="INIVITE_BAND_DO";
		//退出船队
		public const string EXIT_BAND_DO ="EXIT_BAND_DO";
		
		//船队成员发生改变
		public const string BAND_CHANGE_NOTI ="BAND_CHANGE_NOTI";
		//踢出船队
		public const string KICK_BAND_DO ="KICK_BAND_DO";
		
		//T船长
		public const string REPLACE_BAND_CAP_DO ="REPLACE_BAND_CAP_DO";
		
		//转让船队
		public const string BAND_LEADER_TRANSFER_DO ="BAND_LEADER_TRANSFER_DO";
		
		//try kick band meber
		public const string TRY_KICK_BAND_MEMBER ="TRY_KICK_BAND_MEMBER";
		//try replace band captain
		public const string TRY_REPLACE_BAND_CAPTAIN ="TRY_REPLACE_BAND_CAPTAIN";
		//replace band captain error
		public const string REPLACE_BAND_CAPTAIN_ERROR ="REPLACE_BAND_CAPTAIN_ERROR";

		
		//打开船队面板
		public const string OPEN_BAND_WINDOW ="OPEN_BAND_WINDOW";
		
		
		/// <summary>
		/// This value answers GET_APPLY_BAND_MEMBER_DO below by dropping GET_, though it is
		/// declared before its request. INIVITE_BAND_DO above and INVITE_JOIN_BAND_DO far below
		/// both concern band invitations but spell INVITE differently, so a search for INVITE_
		/// misses the first.
		/// </summary>
		public const string APPLY_BAND_MEMBER_NOTI ="APPLY_BAND_MEMBER_NOTI";
		//申请加入船队
		public const string APPLY_JOIN_BAND_DO ="APPLY_JOIN_BAND_DO";
		//取消加入船队
		public const string CANCEL_JOIN_BAND_DO ="CANCEL_JOIN_BAND_DO";
		//获取申请船队人员
		public const string GET_APPLY_BAND_MEMBER_DO ="GET_APPLY_BAND_MEMBER_DO";
		//同意申请船队
		public const string AGREE_JOIN_BAND_DO = "AGREE_JOIN_BAND_DO";
		//拒绝申请
		public const string REFUSE_JOIN_BAND_DO = "REFUSE_JOIN_BAND_DO";
		//获取自己的申请列表
		public const string GET_MY_APPLY_BAND_DO ="GET_MY_APPLY_BAND_DO";
		
		//get born kick band
		public const string GET_BAND_BE_KICK_DO ="GET_BAND_BE_KICK_DO";
		
		//edit band bulletin
		public const string EDIT_BAND_BULLETIN_DO ="EDIT_BAND_BULLETIN_DO";

		//销毁我的船队
		public const string DESTORY_MY_BAND_NOTI	= "DESTORY_MY_BAND_NOTI";	
		//开启船队
		public const string START_BAND_NOTI ="START_BAND_NOTI";
		//创建船队
		public const string CREATE_BAND_NOTI ="CREATE_BAND_NOTI";
		// 自己加入船队
		public const string PLAYER_ME_JOIN_BAND_NOTI	= "PLAYER_ME_JOIN_BAND_NOTI";
		//船队里有新人加入
		public const string PLAYER_JOIN_BAND_NOTI ="PLAYER_JOIN_BAND_NOTI";
		//当前用户被t出 船队
		public const string PLAYER_BE_KICK_BAND_NOTI ="PLAYER_BE_KICK_BAND_NOTI";
		//退出船队
		public const string PLAYER_EXIT_BAND_NOTI ="PLAYER_EXIT_BAND_NOTI";
		//当前船队被解散
		public const string DISMISS_BAND_NOTI ="DISMISS_BAND_NOTI";
		//我的船队信息
		public const string MY_BAND_DETAILS_NOTI ="MY_BAND_DETAILS_NOTI";
			//我的船队信息发生改变，船长拉人等
		public const string	MY_BAND_INFO_CHANGE_NOTI  = "MY_BAND_INFO_CHANGE_NOTI";	
		
		//主角特长发生改变
		public const string	CHAR_TALANT_VALUE_CHANGE  = "CHAR_TALANT_VALUE_CHANGE";	
		
		//主角属性发生改变
		public const string HOST_ATTRI_CHANGE = "HOST_ATTRI_CHANGE";
		//等级提升
		public const string ROLE_LEVEL_UP="ROLE_LEVEL_UP";
		/// <summary>
		/// ROLE_LEVEL_UP and ROLE_RANK_UP differ only in LEVEL or RANK. ROLE_RANK_UP_DO and
		/// ROLE_RANK_UP_ANI_CHANGE_NOTI further down both begin with this value, so a StartsWith
		/// test on ROLE_RANK_UP also fires for them.
		/// </summary>
		public const string ROLE_RANK_UP="ROLE_RANK_UP";
		
		//体力值发生改变
		public const string ENERGY_CHANGE = "ENERGY_CHANGE";
		
		public const string TWEEN_COIN_COMPLETE ="TWEEN_COIN_COMPLETE";
		
		/// <summary>
		/// SHOW_THREE_STAR pairs with HIDE_THREE_STAR_TIPS far below, which adds _TIPS, so swapping
		/// SHOW for HIDE does not reach it. The TALANT_ values that follow spell ANiMATION with a
		/// lowercase i in name and value. C# string equality is case-sensitive, so text written as
		/// ANIMATION does not match them.
		/// </summary>
		public const string SHOW_THREE_STAR = "SHOW_THREE_STAR";
		
		//特长开启动画结束
		public const string TALANT_UNLOCK_ANiMATION_END ="TALANT_UNLOCK_ANiMATION_END";

		//特长加线动画结束
		public const string TALANT_XIAN_ANiMATION_END ="TALANT_XIAN_ANiMATION_END";
		//特长升级动画结束
		public const string TALANT_LEVEL_UP_ANiMATION_END ="TALANT_LEVEL_UP_ANiMATION_END";
		//特长升级动画结束 与解锁的那个特长
		public const string TALANT_LEVEL_UP_ANiMATION_END_WITH_UNLOCK ="TALANT_LEVEL_UP_ANiMATION_END_WITH_UNLOCK";
		
		//特长11动画开始
		public const string TALANT_11_START = "TALANT_11_START";
		//特长11动画结束
		public const string TALANT_11_END = "TALANT_11_END";
		
		
		//人物特长移动到中心
		public const string ROLE_TALAN_MOVE_CENTER = "ROLE_TALAN_MOVE_CENTER";
		// 中大技能 15 技能 //中技能 12 技能
		public const string ROLE_RANKUP_ANI_SMALL_ALL_END = "ROLE_RANKUP_ANI_SMALL_ALL_END";
		
		//pk力值发生改变
		public const string PK_POWER_CHANGE = "PK_POWER_CHANGE";
		
		//打开升级界面
		public const string OPEN_LEVEL_UP ="OPEN_LEVEL_UP";
		
		//try open level up
		public const string TRY_OPEN_LEVEL_UP = "TRY_OPEN_LEVEL_UP";
		
		//only for mediator close
		public const string LEVEL_UP_CLOSE ="LEVEL_UP_CLOSE";
		
		/// <summary>
		/// START_SHOW_COMMIT_TASK pairs with CANCEL_SHOW_COMMIT_TASK, not with an END or STOP
		/// value. RECORD_START_COMMIT_TASK_STATE below does not contain START_SHOW_, so a search
		/// for that stem finds only this pair.
		/// </summary>
		public const string START_SHOW_COMMIT_TASK ="START_SHOW_COMMIT_TASK";
		public const string CANCEL_SHOW_COMMIT_TASK ="CANCEL_SHOW_COMMIT_TASK";
		//record start commit task state
		public const string RECORD_START_COMMIT_TASK_STATE = "RECORD_START_COMMIT_TASK_STATE";
		
		//突破提示框
		public const string OPEN_ROLE_RANK_UP_PROMPT="OPEN_ROLE_RANK_UP_PROMPT";
		/// <summary>
		/// The role and skill prompts each have their own open value but share one close value
		/// below. Swapping OPEN for CLOSE gives nothing declared, since the close value drops both
		/// the OPEN_ and the ROLE_ or SKILL_ part.
		/// </summary>
		public const string OPEN_SKILL_RANK_UP_PROMPT="OPEN_SKILL_RANK_UP_PROMPT";
		/// <summary>
		/// RANK_UP_PROMPT_CLOSE names neither the role nor the skill prompt, so the string alone
		/// does not say which of the two was closed.
		/// </summary>
		public const string RANK_UP_PROMPT_CLOSE="RANK_UP_PROMPT_CLOSE";

		//副本结算时满足升级条件，打开升级界面
		public const string OPEN_LEVEL_UP_WITH_COPYEND = "OPEN_LEVEL_UP_WITH_COPYEND";
		
		//打开vip 面板
		public const string OPEN_VIP = "OPEN_VIP";
		//打开vip 特权面板
		public const string OPEN_VIP_TEQUAN = "OPEN_VIP_TEQUAN";
		
		//vip面板显示了
		public const string VIP_IS_SHOW = "VIP_IS_SHOW";
		/// <summary>
		/// VIP_IS_SHOW and VIP_IS_HIDE differ only in SHOW or HIDE. StartsWith on "VIP_IS_" selects
		/// just these two. StartsWith on "VIP_" adds VIP_LEVEL_UP but misses OPEN_VIP and the ASK_
		/// values that put VIP later.
		/// </summary>
		public const string VIP_IS_HIDE = "VIP_IS_HIDE";
		public const string VIP_LEVEL_UP = "VIP_LEVEL_UP";
		
		//visual change
		public const string XIANG_QI_CHANGE  = "XIANG_QI_CHANGE";
		
		//open_d_shop_
		public const string OPEN_D_SHOP_  ="OPEN_D_SHOP_";
		
		/// <summary>
		/// OPEN_D_SHOP_ declared above is the shared prefix of these values: the prefix followed by
		/// "5" is exactly OPEN_D_SHOP_5. Only the suffixes 1, 3, 5, 6, 8, 9 and 12 have a field,
		/// and they are not declared in numeric order. A name built with any other number, such as
		/// OPEN_D_SHOP_2, matches none of them.
		/// </summary>
		public const string OPEN_D_SHOP_1  ="OPEN_D_SHOP_1";
		/// <summary>
		/// Every value in this run, and the bare OPEN_D_SHOP_ itself, starts with OPEN_D_SHOP_. A
		/// StartsWith test on the prefix field therefore matches the prefix field too, while
		/// OPEN_D_SHOPBY, which lacks that underscore, matches none of them.
		/// </summary>
		public const string OPEN_D_SHOP_3  ="OPEN_D_SHOP_3";
		public const string OPEN_D_SHOP_5  ="OPEN_D_SHOP_5";
		public const string OPEN_D_SHOP_6  ="OPEN_D_SHOP_6";
		/// <summary>
		/// OPEN_D_SHOP_1 is a prefix of OPEN_D_SHOP_12, so StartsWith on OPEN_D_SHOP_1 fires for
		/// both. The suffix must be compared whole: 12 selects this field, and 1 selects
		/// OPEN_D_SHOP_1 only under an exact match.
		/// </summary>
		public const string OPEN_D_SHOP_12  ="OPEN_D_SHOP_12";
		public const string OPEN_D_SHOP_9  ="OPEN_D_SHOP_9";
		public const string OPEN_D_SHOP_8  ="OPEN_D_SHOP_8";
		/// <summary>
		/// This value has no underscore before BY. The prefix OPEN_D_SHOP_ followed by "BY" gives
		/// OPEN_D_SHOP_BY, which is not this value.
		/// </summary>
		public const string OPEN_D_SHOPBY  ="OPEN_D_SHOPBY";
		
		//获取限制信息
		public const string GET_DAY_LIMIT_DO = "GET_DAY_LIMIT_DO";
		/// <summary>
		/// The day limit request has both reply forms at once: GET_DAY_LIMIT_END keeps GET_, and
		/// DAY_LIMIT_NOTI drops it. DAY_LIMIT_CHANGE is a fourth value on the same stem.
		/// </summary>
		public const string GET_DAY_LIMIT_END = "GET_DAY_LIMIT_END";
		public const string DAY_LIMIT_NOTI = "DAY_LIMIT_NOTI";
		//主角信息发生改变
		public const string DAY_LIMIT_CHANGE = "DAY_LIMIT_CHANGE";
		/// <summary>
		/// BOTTLE_PICK_LIMIT_CHANGE shares only the LIMIT_CHANGE ending with DAY_LIMIT_CHANGE.
		/// WINE_LIMIT_CHANGE_NOTI further down adds _NOTI, so EndsWith on "LIMIT_CHANGE" matches
		/// these two but not the wine value.
		/// </summary>
		public const string BOTTLE_PICK_LIMIT_CHANGE = "BOTTLE_PICK_LIMIT_CHANGE";
		
		//打开开服活动
		public const string OPEN_KAIFU_BY ="OPEN_KAIFU_BY";	
		
		//打开活动
		public const string OPEN_HUO_DONG_BY ="OPEN_HUO_DONG_BY";
		
    //打开神秘鹏鹏酬神面板
		public const string SHOW_GET_NPET="SHOW_GET_NPET";
		/// <summary>
		/// SHOW_GET_NPET and HIDE_GET_NPET differ only in the first word. OPEN_NPET further down
		/// shares the NPET word but is a separate value that neither swap reaches.
		/// </summary>
		public const string HIDE_GET_NPET="HIDE_GET_NPET";
		//打开充值活动面板
		public const string OPEN_RECHARGE_ACT_BY="OPEN_RECHARGE_ACT_BY";
		//打开充值界面
		public const string OPEN_RECHARGE ="OPEN_RECHARGE";
		//开启月卡界面
		public const string OPEN_RECHARGE_MONTH_CARD ="OPEN_RECHARGE_MONTH_CARD";
		
		//获取在线有奖信息
		public const string GET_ONLINE_AWARD_DO="GET_ONLINE_AWARD_DO";
		//领取在线有奖
		public const string DRAW_ONLINE_AWARD_DO="DRAW_ONLINE_AWARD_DO";
		//在线有奖通知
		public const string ONLINE_AWARD_NOTI="ONLINE_AWARD_NOTI";
		
		//获取登录有奖信息
		public const string GET_LOGIN_AWARD_DO="GET_LOGIN_AWARD_DO";
		//领取登录有奖
		public const string DRAW_LOGIN_AWARD_DO="DRAW_LOGIN_AWARD_DO";
		//在线有奖通知
		public const string LOGIN_AWARD_NOTI="LOGIN_AWARD_NOTI";
		
		//获得成长基金
		public const string GET_GROW_FUND_DO="GET_GROW_FUND_DO";
		/// <summary>
		/// This value answers GET_GROW_FUND_DO by dropping GET_. The BUY_ and DRAW_ requests below
		/// share the GROW_FUND stem, but neither has an _END or _NOTI declared with it.
		/// </summary>
		public const string GROW_FUND_NOTI="GROW_FUND_NOTI";
		//开启成长基金
		public const string BUY_GROW_FUND_DO="BUY_GROW_FUND_DO";
		//领取成长奖励
		public const string DRAW_GROW_FUND_DO="DRAW_GROW_FUND_DO";
		
		
		//购买贝里
		public const string BUY_GOLD_DO="BUY_GOLD_DO";
		/// <summary>
		/// BUY_GOLD_DO is answered by BUY_GOLD_END, while the history request BUY_GOLD_HIS_DO is
		/// answered by BUY_GOLD_HIS_NOTI. Within this one feature the reply suffix changes from END
		/// to NOTI.
		/// </summary>
		public const string BUY_GOLD_END="BUY_GOLD_END";
		//获取购买贝里历史记录
		public const string BUY_GOLD_HIS_DO="BUY_GOLD_HIS_DO";
		public const string BUY_GOLD_HIS_NOTI="BUY_GOLD_HIS_NOTI";
		
		
		//获取周期充值信息
		public const string GET_LOOP_PAY_DO="GET_LOOP_PAY_DO";
		//周期充值通知
		public const string LOOP_PAY_NOTI="LOOP_PAY_NOTI";
		
		
		//获取卡牌信息
		public const string GET_ROTATE_DO="GET_ROTATE_DO";
		//获取卡牌的通知给客户端
		public const string ROTATE_NOTI="ROTATE_NOTI";
		//翻牌
		public const string DRAW_ROTATE_DO="DRAW_ROTATE_DO";
		//充值重置卡牌
		public const string RESET_ROTATE_DO="RESET_ROTATE_DO";
		//翻牌获得新牌
		public const string NEW_ROTATE_DRAW_NOTI="NEW_ROTATE_DRAW_NOTI";


		//获取月卡信息
		public const string GET_MONTH_CARD_DO="GET_MONTH_CARD_DO";
		//月卡通知
		public const string MONTH_CARD_NOTI="MONTH_CARD_NOTI";
		//领取月卡奖励
		public const string DRAW_MONTH_CARD_DO="DRAW_MONTH_CARD_DO";
		

		//充值
		public const string PAY_DO="PAY_DO";
		public const string PAY_END="PAY_END";
		/// <summary>
		/// PAY_DO and DO_PAY hold the same two words in opposite order and are different values. A
		/// test on the _DO suffix catches PAY_DO only.
		/// </summary>
		public const string DO_PAY="DO_PAY";
		
		
		//获取充值限制信息
		public const string GET_PAY_LIMIT_DO="GET_PAY_LIMIT_DO";
		/// <summary>
		/// This value answers GET_PAY_LIMIT_DO by dropping GET_. Unlike GET_DAY_LIMIT_DO above,
		/// this request has no _END declared beside it.
		/// </summary>
		public const string PAY_LIMIT_NOTI="PAY_LIMIT_NOTI";
		
		//获取活动信息
		public const string GET_ACT_DO="GET_ACT_DO";
		/// <summary>
		/// StartsWith on "ACT_" picks up ACT_NOTI, the two ACT_COUNT_ values, ACT_TOTLE_PAY_NOTI,
		/// ACT_RANK_DATA_NOTI and ACT_MY_DATA_NOTI. It misses ACTIVITY_ and ACITIVITY_ values,
		/// which go on with a letter after ACT.
		/// </summary>
		public const string ACT_NOTI="ACT_NOTI";
		public const string ACT_COUNT_DOWN="ACT_COUNT_DOWN";
		/// <summary>
		/// ACT_COUNT_DOWN pairs with ACT_COUNT_END, not with ACT_COUNT_DOWN_END. MG_COUNT_DOWN and
		/// MG_COUNT_END have the same shape, whereas ACTIVITY_PREPER_COUNT_DOWN pairs with a value
		/// that appends _END to the whole countdown name.
		/// </summary>
		public const string ACT_COUNT_END="ACT_COUNT_END";

		//活动时间内的充值限制
		public const string GET_ACT_TOTLE_PAY="GET_ACT_TOTLE_PAY";
		/// <summary>
		/// Name and value spell TOTLE here, as do GET_TOTLE_SIGN_AWARD_DO, DIG_TOTLE_AWARD_NOTI and
		/// the TOTLE_LOGIN_ values, so a search for TOTAL finds none of them.
		/// </summary>
		public const string ACT_TOTLE_PAY_NOTI="ACT_TOTLE_PAY_NOTI";

		//开服活动界面
		//清除打怪倒计时
		public const string CLEAR_CD_DO ="CLEAR_CD_DO";

		
		/// <summary>
		/// The CD info request has all three forms: GET_CD_INFO_DO, GET_CD_INFO_END and
		/// CD_INFO_NOTI. CLEAR_CD_DO above is a separate request with no reply declared beside it.
		/// </summary>
		public const string GET_CD_INFO_DO = "GET_CD_INFO_DO";
		public const string GET_CD_INFO_END = "GET_CD_INFO_END";
		public const string CD_INFO_NOTI = "CD_INFO_NOTI";
		
		/// <summary>
		/// This value and END_CD_COUNT_DONW below both spell DONW, so only that spelling finds
		/// them. The end value puts END_ in front, unlike ACT_COUNT_END, which puts END last.
		/// </summary>
		public const string CD_COUNT_DONW ="CD_COUNT_DONW";
		public const string END_CD_COUNT_DONW = "END_CD_COUNT_DONW";
		
		
		//获取副本进度
		public const string FETCH_COPY_PROGRESS_DO="FETCH_COPY_PROGRESS_DO";
		/// <summary>
		/// This reply keeps the FETCH_ of its request. GET_COPY_PROGRESS_DO further down uses GET_
		/// for a separate request whose reply is COPY_PROGRESS_NOTI, so the two progress flows
		/// share no value.
		/// </summary>
		public const string FETCH_COPY_PROGRESS_END="FETCH_COPY_PROGRESS_END";
		
		//进入副本申请
		public const string ENTER_COPY_DO ="ENTER_COPY_DO";
		//进入副本提交
		public const string ENTER_COPY ="ENTER_COPY";
		//实际进入副本地图
		public const string ENTER_CITY_SUCCESS = "ENTER_CITY_SUCCESS";
		/// <summary>
		/// ENTER_COPY above has no suffix and is a prefix of both ENTER_COPY_DO and
		/// ENTER_COPY_SUCCESS, so StartsWith on "ENTER_COPY" matches all three. Exact comparison is
		/// needed to pick one.
		/// </summary>
		public const string ENTER_COPY_SUCCESS ="ENTER_COPY_SUCCESS";
		public const string ENTER_JJC_SCENE_SUCCESS ="ENTER_JJC_SCENE_SUCCESS";
		

		//提醒客户端当前做某事，例如：写纸条，客户端收到之后该打开面板的打开面板
		public const string PLAYER_ON_ENTER_CITY_UI_NOTI ="PLAYER_ON_ENTER_CITY_UI_NOTI";
		//点击相应的做某事UI
		public const string ON_CLICK_DOING_SOME_EVNET ="ON_CLICK_DOING_SOME_EVNET";

		//打开游戏商店
		public const string OPEN_GANG_BUSINESS_SHOP="OPEN_GANG_BUSINESS_SHOP";
		//商路战
		public const string OPEN_GANG_BUSINESS_FIGHT="OPEN_GANG_BUSINESS_FIGHT";
		
		//邀请对方pk
		public const string INVITE_PK_DO ="INVITE_PK_DO";
		/// <summary>
		/// Each PK invitation request here has its own _END: INVITE_PK_DO, CANCEL_INVITE_PK_DO and
		/// ANSWER_INVITE_PK_DO, and START_PK_DO with START_PK_END. The notifications further down
		/// use _NOTI instead, from INVITE_PK_NOTI to READY_PK_NOTI.
		/// </summary>
		public const string INVITE_PK_END ="INVITE_PK_END";
		//取消邀请PK
		public const string CANCEL_INVITE_PK_DO="CANCEL_INVITE_PK_DO";
		public const string CANCEL_INVITE_PK_END ="CANCEL_INVITE_PK_END";
		//开始pk
		public const string START_PK_DO="START_PK_DO";
		//开始pk
		public const string START_PK_END="START_PK_END";
		//邀请pk应言 ,一起pk
		public const string ANSWER_INVITE_PK_DO="ANSWER_INVITE_PK_DO";
		/// <summary>
		/// StartsWith on "ANSWER_INVITE_" gathers this value together with ANSWER_INVITE_LOG_END,
		/// ANSWER_INVITE_CAMPUS_END and ANSWER_INVITE_PVE_END further down. PK answers can only be
		/// told from the others by exact comparison.
		/// </summary>
		public const string ANSWER_INVITE_PK_END="ANSWER_INVITE_PK_END";
		
		//取消邀请PK
		public const string CANCEL_INVITE_PK_NOTI="CANCEL_INVITE_PK_NOTI";
		//邀请pk的通知
		public const string INVITE_PK_NOTI="INVITE_PK_NOTI";
		//取消邀请Pk的通知
		public const string REMOVE_INVITE_PK_NOTI="REMOVE_INVITE_PK_NOTI";
		//通知客户端 邀请人选择了应战还是拒绝
		public const string ANSWER_INVITE_PK_NOTI="ANSWER_INVITE_PK_NOTI";
		//通知客户端可以进入战斗啦
		public const string READY_PK_NOTI="READY_PK_NOTI";
		
		//显示接受邀请页面
		public const string SHOW_ANSWER_INVITE_PK="SHOW_ANSWER_INVITE_PK";
		
		//邀请PK倒计时
		public const string INVITE_PK_CD_COUNTDOWN="INVITE_PK_CD_COUNTDOWN";
		
		
	
		//获取活动排行榜信息
		public const string GET_ACT_RANK_DATA_DO="GET_ACT_RANK_DATA_DO";
		/// <summary>
		/// This value answers GET_ACT_RANK_DATA_DO by dropping GET_. ACT_MY_DATA_NOTI below has no
		/// request declared beside it.
		/// </summary>
		public const string ACT_RANK_DATA_NOTI="ACT_RANK_DATA_NOTI";
		//活动记录自己的数据（积分，排名什么什么的）
		public const string ACT_MY_DATA_NOTI="ACT_MY_DATA_NOTI";
		
		//检查是否提外挂
		public const string CHECK_WAI_GUA_DO="CHECK_WAI_GUA_DO";
		/// <summary>
		/// Only the last word changes between this value and CHECK_WAI_GUA_DO; the CHECK_ prefix
		/// stays, since only a GET_ prefix is dropped in the pairs that drop one.
		/// </summary>
		public const string CHECK_WAI_GUA_NOTI="CHECK_WAI_GUA_NOTI";
		
		//获取组队秘境信息
		public const string GET_TEAM_SECRET_DO="GET_TEAM_SECRET_DO";
		public const string TEAM_SECRET_NOTI="TEAM_SECRET_NOTI";
		
		//尝试进入组队秘境
		public const string TRY_TEAM_SECRET_NEXT_COPY="TRY_TEAM_SECRET_NEXT_COPY";
		/// <summary>
		/// The error reply for TRY_TEAM_SECRET_NEXT_COPY drops both TRY_ and SECRET_. Neither a
		/// TRY_ search nor a TEAM_SECRET_ search finds it, but a search for NEXT_COPY does.
		/// </summary>
		public const string TEAM_NEXT_COPY_ERROR="TEAM_NEXT_COPY_ERROR";


		//获取活动信息
		public const string GET_ACITIVITY_DO="GET_ACITIVITY_DO";
		/// <summary>
		/// GET_ACITIVITY_DO is answered both by GET_ACITIVITY_END and by ACITIVITY_NOTI. These, and
		/// the JOIN_ and LEAVE_ACITIVITY values below, spell ACITIVITY in name and value, so a
		/// search for ACTIVITY misses them and finds only the ACTIVITY_ values that follow.
		/// </summary>
		public const string GET_ACITIVITY_END="GET_ACITIVITY_END";
		public const string ACITIVITY_NOTI="ACITIVITY_NOTI";
		
		//参加活动
		public const string JOIN_ACITIVITY_DO="JOIN_ACITIVITY_DO";
		//退出活动
		public const string LEAVE_ACITIVITY_DO="LEAVE_ACITIVITY_DO";
		/// <summary>
		/// Only the leave request has an _END; JOIN_ACITIVITY_DO has none declared beside it.
		/// </summary>
		public const string LEAVE_ACITIVITY_END="LEAVE_ACITIVITY_END";

		
		//倒计时相关
		public const string ACTIVITY_PREPER_COUNT_DOWN ="ACTIVITY_PREPER_COUNT_DOWN";
		/// <summary>
		/// This value appends _END to the whole countdown value, so StartsWith on
		/// ACTIVITY_PREPER_COUNT_DOWN matches both the start and its end. The RUN pair below has
		/// the same shape.
		/// </summary>
		public const string ACTIVITY_PREPER_COUNT_DOWN_END="ACTIVITY_PREPER_COUNT_DOWN_END";
		
		public const string ACTIVITY_RUN_COUNT_DOWN="ACTIVITY_RUN_COUNT_DOWN";
		public const string ACTIVITY_RUN_COUNT_DOWN_END="ACTIVITY_RUN_COUNT_DOWN_END";
		
		
		//活动准备开始后台通知
		public const string ADD_ACTIVITY_READY_NOTICE="ADD_ACTIVITY_READY_NOTICE";
		
		
		//获取船信息
		public const string GET_CARGO_INFO_DO ="GET_CARGO_INFO_DO";
		/// <summary>
		/// This value answers GET_CARGO_INFO_DO by dropping GET_. SHIP_MOVE_ON and SHIP_REMOVE
		/// below use SHIP_ rather than CARGO_, as do ENTER_SHIP_SCENE and ENTER_SHIP_ROB_COPY far
		/// above, so a search by one word misses the other set.
		/// </summary>
		public const string CARGO_INFO_NOTI="CARGO_INFO_NOTI";
		//移动
		public const string SHIP_MOVE_ON="SHIP_MOVE_ON";
		public const string SHIP_REMOVE="SHIP_REMOVE";
		
		//获得我的押镖日志信息
		public const string GET_MY_CARGO_ROB_LOG_DO ="GET_MY_CARGO_ROB_LOG_DO";
		//我的押镖日志通知
		public const string CARGO_ROB_LOG_NOTI ="MY_CARGO_ROB_LOG_NOTI";
		//单个押镖日志通知
		public const string SINGLE_CARGO_ROB_LOG_NOTI ="SINGLE_CARGO_ROB_LOG_NOTI";
		
		
		//加速
		public const string SPEED_UP_CARGO_DO ="SPEED_UP_CARGO_DO";
		
		//购买抢劫次数
		public const string BUY_ROB_DO ="BUY_ROB_DO";
		
		//获得镖局邀请船队
		public const string GET_CARGO_APPLY_DO ="GET_CARGO_APPLY_DO";
		/// <summary>
		/// This value answers GET_CARGO_APPLY_DO. The broadcast and agree requests below each take
		/// an _END by swapping the last word. Earlier in this group, CARGO_ROB_LOG_NOTI holds
		/// MY_CARGO_ROB_LOG_NOTI, with MY_ in front, which text built from the field name would not
		/// match.
		/// </summary>
		public const string CARGO_APPLY_NOTI ="CARGO_APPLY_NOTI";
		public const string BROADCAST_CARGO_APPLY_DO ="BROADCAST_CARGO_APPLY_DO";
		public const string BROADCAST_CARGO_APPLY_END ="BROADCAST_CARGO_APPLY_END";
		public const string AGREE_JOIN_CARGO_APPLY_DO ="AGREE_JOIN_CARGO_APPLY_DO";
		public const string AGREE_JOIN_CARGO_APPLY_END ="AGREE_JOIN_CARGO_APPLY_END";
		
		//开始运镖
		public const string START_CARGO_DO ="START_CARGO_DO";
		/// <summary>
		/// START_CARGO_ here and START_ROB_ below both pair _DO with _END. SPEED_UP_CARGO_DO and
		/// BUY_ROB_DO have no replies declared beside them.
		/// </summary>
		public const string START_CARGO_END ="START_CARGO_END";
		
		
		//协助镖车
		public const string TRY_CARGO_ASSIT="TRY_CARGO_ASSIT";
		
		//开始抢劫
		public const string START_ROB_DO ="START_ROB_DO";
		public const string START_ROB_END ="START_ROB_END";
		
		//刷新镖车类型
		public const string REFRESH_CARGO_TYPE_DO ="REFRESH_CARGO_TYPE_DO";
		/// <summary>
		/// REFRESH_CARGO_TYPE_DO and GET_CARGO_TYPE_DO are two requests on one stem, and
		/// CARGO_TYPE_NOTI answers GET_ by dropping that prefix. Nothing in the names ties the
		/// refresh request to a reply.
		/// </summary>
		public const string GET_CARGO_TYPE_DO ="GET_CARGO_TYPE_DO";
		public const string CARGO_TYPE_NOTI ="CARGO_TYPE_NOTI";

		/// <summary>
		/// ADD_CARGO_INFO_NOTI and REMOVE_CARGO_INFO_NOTI both end with CARGO_INFO_NOTI, so
		/// EndsWith on that value matches all three. REMOVE_ALL_CARGO_NOTI far below matches none
		/// of them.
		/// </summary>
		public const string ADD_CARGO_INFO_NOTI ="ADD_CARGO_INFO_NOTI";
		
		//remove_cargo_info
		public const string REMOVE_CARGO_INFO_NOTI ="REMOVE_CARGO_INFO_NOTI";

		
		//打开运镖面板，开始运镖那个
		public const string OPEN_SHIP_START ="OPEN_SHIP_START";
		//打开索要奖励界面
		public const string OPEN_SHIP_AWARD ="OPEN_SHIP_AWARD";

		//获得知识信息
		public const string GET_KNOWLEDGE_DO="GET_KNOWLEDGE_DO";
		/// <summary>
		/// The knowledge reply spells KONWLEDGE_NOTI in both name and value, unlike the KNOWLEDGE
		/// of the requests here. A search for KNOWLEDGE_NOTI does not find it.
		/// </summary>
		public const string GET_KNOWLEDGE_END="GET_KNOWLEDGE_END";
		//知识升级
		public const string LEVEL_UP_KNOWLEDGE_DO="LEVEL_UP_KNOWLEDGE_DO";
		//知识培养
		public const string FOSTER_KNOWLEDGE_DO="FOSTER_KNOWLEDGE_DO";
		//保存培养结果
		public const string SAVE_FOSTER_KNOWLEDGE_DO="SAVE_FOSTER_KNOWLEDGE_DO";
		//知识升阶
		public const string RANK_UP_KNOWLEDGE_DO="RANK_UP_KNOWLEDGE_DO";

		//知识信息通知
		public const string KONWLEDGE_NOTI="KONWLEDGE_NOTI";

		//获得帮派列表信息
		public const string GET_GANG_LIST_DO="GET_GANG_LIST_DO";
		/// <summary>
		/// This value answers GET_GANG_LIST_DO by dropping GET_. The gang requests that follow use
		/// different forms: CREATE_GANG_DO has CREATE_GANG_END, SEARCH_GANG_DO has
		/// SEARCH_GANG_NOTI, and DISMISS_GANG_DO has none declared beside it.
		/// </summary>
		public const string GANG_LIST_NOTI="GANG_LIST_NOTI";
		//创建帮派
		public const string CREATE_GANG_DO ="CREATE_GANG_DO";
		public const string CREATE_GANG_END ="CREATE_GANG_END";
		//查找帮派
		public const string SEARCH_GANG_DO="SEARCH_GANG_DO";
		public const string SEARCH_GANG_NOTI="SEARCH_GANG_NOTI";
		//尝试转让帮主
		public const string TRY_TRANS_GANG_CAPTAIN="TRY_TRANS_GANG_CAPTAIN";

		//解散帮派 
		public const string DISMISS_GANG_DO="DISMISS_GANG_DO";

		//购买船只
		public const string BUY_BOAT_DO="BUY_BOAT_DO";
		//使用船只
		public const string USE_BOAT_DO="USE_BOAT_DO";
		//升级船只
		public const string UPGRADE_BOAT_DO="UPGRADE_BOAT_DO";

		//申请加入帮派
		public const string APPLY_JOIN_GANG_DO="APPLY_JOIN_GANG_DO";
		//取消加入帮派
		public const string CANCEL_JOIN_GANG_DO="CANCEL_JOIN_GANG_DO";	
		//获得申请帮派列表
		public const string GET_APPLY_GANG_MEMBER_DO="GET_APPLY_GANG_MEMBER_DO";	
		/// <summary>
		/// This value answers GET_APPLY_GANG_MEMBER_DO. The band group has the same pair in
		/// GET_APPLY_BAND_MEMBER_DO and APPLY_BAND_MEMBER_NOTI, so swapping GANG for BAND maps one
		/// onto the other.
		/// </summary>
		public const string APPLY_GANG_MEMBER_NOTI="APPLY_GANG_MEMBER_NOTI";	
		//同意加入帮派
		public const string AGREE_JOIN_GANG_DO="AGREE_JOIN_GANG_DO";	
		//拒绝加入帮派
		public const string REFUSE_JOIN_GANG_DO="REFUSE_JOIN_GANG_DO";	

		//获取自己的申请帮派列表
		public const string GET_MY_APPLY_GANG_DO="GET_MY_APPLY_GANG_DO";
		/// <summary>
		/// This value answers GET_MY_APPLY_GANG_DO. The band group declares GET_MY_APPLY_BAND_DO
		/// but no MY_APPLY_BAND_NOTI, so the GANG to BAND swap fails for this reply.
		/// </summary>
		public const string MY_APPLY_GANG_NOTI="MY_APPLY_GANG_NOTI";

		//取消申请成功
		public const string CANCEL_APPLY_ERROR="CANCEL_APPLY_ERROR";

		
		// 获取帮派被踢出信息
		public const string GET_GANG_BE_KICK_DO="GET_BE_GANG_BE_KICK_DO";
		/// <summary>
		/// The request above is named GET_GANG_BE_KICK_DO but its value is GET_BE_GANG_BE_KICK_DO,
		/// while this reply's value matches its name.
		/// </summary>
		public const string GANG_BE_KICK_NOTI="GANG_BE_KICK_NOTI";

		// 踢出成员
		public const string KICK_GANG_MEMBER_DO="KICK_GANG_MEMBER_DO";	
		//取消踢出成员
		public const string CANCEL_KICK_GANG_MEMBER_DO="CANCEL_KICK_GANG_MEMBER_DO";	
		//船力影响帮派建设度
		public const string CABIN_WORK_DO="CABIN_WORK_DO";	
		//献帮派贝里
		public const string DONATIE_GANG_GOLD_DO="DONATIE_GANG_GOLD_DO";	
		/// <summary>
		/// Name and value spell DONATIE. TRY_OPEN_GANG_DONATE far below uses DONATE, so each is
		/// found only by its own spelling.
		/// </summary>
		public const string DONATIE_GANG_GOLD_END="DONATIE_GANG_GOLD_END";	

		//退出帮派
		public const string EXIT_GANG_DO="EXIT_GANG_DO";	

		//获取我的帮派信息
		public const string GET_MY_GANG_DO="GET_MY_GANG_DO";
		/// <summary>
		/// GET_MY_GANG_DO has both GET_MY_GANG_END and MY_GANG_NOTI. StartsWith on "MY_GANG_" also
		/// picks up MY_GANG_INFO_CHANGE_NOTI, MY_GANG_DETAILS_NOTI and MY_GANG_DESTORY_NOTI further
		/// down.
		/// </summary>
		public const string GET_MY_GANG_END="GET_MY_GANG_END";
		//我的帮派信息刷新
		public const string MY_GANG_NOTI="MY_GANG_NOTI";

		// 编辑帮派宣言
		public const string EDIT_GANG_BULLETIN_DO="EDIT_GANG_BULLETIN_DO";

		/// <summary>
		/// The gang bulletin edit has an _END here, while its band counterpart,
		/// EDIT_BAND_BULLETIN_DO, has none declared in the band group.
		/// </summary>
		public const string EDIT_GANG_BULLETIN_END="EDIT_GANG_BULLETIN_END";

		//修改自己在帮派的职位
		public const string CHANGE_CABIN_ROLE_DO="CHANGE_CABIN_ROLE_DO";	

		//获取帮派权限
		public const string GET_CABIN_LIMIT_DO="GET_CABIN_LIMIT_DO";	
		/// <summary>
		/// This value answers GET_CABIN_LIMIT_DO by dropping GET_.
		/// </summary>
		public const string CABIN_LIMIT_NOTI="CABIN_LIMIT_NOTI";

		/// <summary>
		/// The value is GET_CABIN_LIMIT_DO, the same string as the GET_CABIN_LIMIT_DO field above.
		/// By value the two requests are one notification: a match on either also fires for the
		/// other, and the string alone cannot tell which was sent.
		/// </summary>
		public const string GET_GANG_MEMBER_DO="GET_CABIN_LIMIT_DO";

		/// <summary>
		/// Dropping GET_ from GET_GANG_MEMBER_DO's name and swapping DO for NOTI gives this value.
		/// The same steps on that field's value, GET_CABIN_LIMIT_DO, give CABIN_LIMIT_NOTI instead.
		/// </summary>
		public const string GANG_MEMBER_NOTI="GANG_MEMBER_NOTI";

		
		// 获取我的帮派日志
		public const string GET_GANG_LOG_DO="GET_GANG_LOG_DO";
		/// <summary>
		/// This reply keeps DO inside its value, before _NOTI. Dropping GET_ from GET_GANG_LOG_DO
		/// and changing DO to NOTI gives GANG_LOG_NOTI, which is not this value.
		/// </summary>
		public const string GANG_LOG_DO_NOTI="GANG_LOG_DO_NOTI";
		//领取帮派俸禄
		public const string GAIN_GANG_SALARY_DO="GAIN_GANG_SALARY_DO";
		// 领取帮派俸禄结束
		public const string GAIN_GANG_SALARY_END="GAIN_GANG_SALARY_END";
		//升级帮派船舱
		public const string UPGRADE_GANG_HOUSE_DO="UPGRADE_GANG_HOUSE_DO";
		//升级帮派船舱结束
		public const string UPGRADE_GANG_HOUSE_END="UPGRADE_GANG_HOUSE_END";

		//帮派签到
		public const string GANG_SIGN_DO="GANG_SIGN_DO";
		/// <summary>
		/// This value pairs with GANG_SIGN_DO. A little further down, START_GANG_BUSINESS_DO holds
		/// START_BUSINESS_DO, without GANG_, while COMMIT_, BUY_ and GET_GANG_BUSINESS_DO keep
		/// GANG_ in their values.
		/// </summary>
		public const string GANG_SIGN_END="GANG_SIGN_END";

		//修改帮派规则点击接受加入 --- //申请随机一个帮派
		public const string SET_GANG_DO="SET_GANG_DO";
		// 自动加入帮派
		public const string AUTO_JOIN_GANG_DO="AUTO_JOIN_GANG_DO";
		//	自动加入成功
		public const string AUTO_JOIN_GANG_NOTI="AUTO_JOIN_GANG_NOTI";

		//升级帮派科技
		public const string UP_GANG_TECH_DO="UP_GANG_TECH_DO";
		//升级剧情信任度
		public const string UP_GANG_ROLE_SKILL_DO="UP_GANG_ROLE_SKILL_DO";
	
		//帮派商业市场  开始
		public const string START_GANG_BUSINESS_DO="START_BUSINESS_DO";
		//帮派商业市场  结束
		public const string COMMIT_GANG_BUSINESS_DO="COMMIT_GANG_BUSINESS_DO";
		//购买商路
		public const string BUY_GANG_BUSINESS_DO="BUY_GANG_BUSINESS_DO";
		//获取帮派商业战
		public const string GET_GANG_BUSINESS_DO="GET_GANG_BUSINESS_DO";
		
		//获取帮派boss
		public const string GET_GANG_BOSS_DO="GET_GANG_BOSS_DO";
		/// <summary>
		/// This value answers GET_GANG_BOSS_DO by dropping GET_. RESET_GANG_BOSS_DO below has no
		/// reply declared beside it.
		/// </summary>
		public const string GANG_BOSS_NOTI="GANG_BOSS_NOTI";
		//重置帮派boss
		public const string RESET_GANG_BOSS_DO="RESET_GANG_BOSS_DO";
		
		//商路战通知
		public const string GANG_BUSINESS_NOTI="GANG_BUSINESS_NOTI";

		
		//获取帮派成员头像
		public const string GET_GANG_MEMBER_AVATAR_DO="GET_GANG_MEMBER_AVATAR_DO";
		//帮派成员头像通知
		public const string GANG_MEMBER_AVATAR_NOTI="GANG_MEMBER_AVATAR_NOTI";
		
		//获得好友信息
		public const string GET_FRIEND_LOG_DO="GET_FRIEND_LOG_DO";
		/// <summary>
		/// This value answers GET_FRIEND_LOG_DO. GET_INVITE_LOG_DO below is answered by
		/// INVITE_LOG_NOTI, and SINGLE_ and REMOVE_INVITE_LOG_NOTI share that ending, so EndsWith
		/// on "INVITE_LOG_NOTI" matches all three.
		/// </summary>
		public const string FRIEND_LOG_NOTI="FRIEND_LOG_NOTI";
		//邀请通知
		public const string GET_INVITE_LOG_DO="GET_INVITE_LOG_DO";
		
		//好友信息通知
		public const string INVITE_LOG_NOTI="INVITE_LOG_NOTI";
		//单个好友
		public const string SINGLE_INVITE_LOG_NOTI="SINGLE_INVITE_LOG_NOTI";
		//删除
		public const string REMOVE_INVITE_LOG_NOTI="REMOVE_INVITE_LOG_NOTI";
		
		// 应言玩家
		public const string ANSWER_INVITE_LOG_DO="ANSWER_INVITE_LOG_DO";
		
		//玩家应言 之后的响应时间 帮派
		public const string ANSWER_INVITE_LOG_END="ANSWER_INVITE_LOG_END";
		//玩家应言 之后的响应时间 同学
		public const string ANSWER_INVITE_CAMPUS_END="ANSWER_INVITE_CAMPUS_END";
		//尝试同学应言
		public const string TRY_ANSWER_INVITE_CAMPUS ="TRY_ANSWER_INVITE_CAMPUS";
		//pve completion
		public const string ANSWER_INVITE_PVE_END="ANSWER_INVITE_PVE_END";
		
		//邀请进帮派
		public const string INVITE_JOIN_GANG_DO="INVITE_JOIN_GANG_DO";
		public const string INVITE_JOIN_GANG_END="INVITE_JOIN_GANG_END";
		
		/// <summary>
		/// The INVITE_JOIN_GANG_ and INVITE_JOIN_BAND_ pairs differ only in GANG or BAND, and each
		/// pairs _DO with _END.
		/// </summary>
		public const string INVITE_JOIN_BAND_DO ="INVITE_JOIN_BAND_DO";
		public const string INVITE_JOIN_BAND_END ="INVITE_JOIN_BAND_END";

		//领取累计签到
		public const string GET_TOTLE_SIGN_AWARD_DO="GET_TOTLE_SIGN_AWARD_DO";
		
		//获取签到信息
		public const string GET_SIGN_DO="GET_SIGN_DO";
		//领取奖励
		public const string SIGN_DO="SIGN_DO";
		//补签
		public const string RE_SIGN_DO="RE_SIGN_DO";
		//重置签到信息
		public const string SIGN_INFO_NOTI="SIGN_INFO_NOTI";
		
		//打开累计签到奖励view
		public const string SHOW_SIGN_TOTLE_AWARD ="SHOW_SIGN_TOTLE_AWARD";
		//打开每日签到奖励view
		public const string SHOW_SIGN_DAY_AWARD ="SHOW_SIGN_DAY_AWARD";
		
		
		//获取称号库
		public const string GET_TITLE_DO ="GET_TITLE_DO";
		//装备称号
		public const string EUIQP_TITLE_DO ="EUIQP_TITLE_DO";
		//卸载称号
		public const string UNEUIQP_TITLE_DO ="UNEUIQP_TITLE_DO";
		/// <summary>
		/// The title requests above spell EUIQP and UNEUIQP, but these replies spell EQUIP.
		/// Changing DO to END in EUIQP_TITLE_DO gives EUIQP_TITLE_END, which matches no reply; the
		/// reply is EQUIP_TITLE_END.
		/// </summary>
		public const string GET_TITLE_END ="GET_TITLE_END";
		public const string EQUIP_TITLE_END ="EQUIP_TITLE_END";
		public const string UNEQUIP_TITLE_END ="UNEQUIP_TITLE_END";
		//称号通知
		public const string TITLE_NOTI ="TITLE_NOTI";
		//装备称号发生变化
		public const string EQUIP_TITLE_CHANGE ="EQUIP_TITLE_CHANGE";
		
		//获取红包
		public const string GAIN_HONG_BAO_DO ="GAIN_HONG_BAO_DO";
		//hong_bao_noti
		public const string HONG_BAO_NOTI ="HONG_BAO_NOTI";
		//捡红包通知
		public const string PICK_HONG_BAO_NOTI ="PICK_HONG_BAO_NOTI";
		
		
		//首页做准备（开帮派活动）
		public const string PREPARE_FOR_ENTER_TITLE_UI="PREPARE_FOR_ENTER_TITLE_UI";
		/// <summary>
		/// PREPARE_FOR_ENTER_TITLE_UI and this value differ only in ENTER or LEAVE.
		/// </summary>
		public const string PREPARE_FOR_LEAVE_TITLE_UI="PREPARE_FOR_LEAVE_TITLE_UI";
		
		//打开帮派活动管理界面
		public const string OPEN_GANG_ACT ="OPEN_GANG_ACT";
		
		//我的帮派信息发生改变
		public const string MY_GANG_INFO_CHANGE_NOTI = "MY_GANG_INFO_CHANGE_NOTI";
		//创建帮派
		public const string CREATE_GANG_NOTI ="CREATE_GANG_NOTI";
		//加入帮派
		public const string PLAYER_ME_JOIN_GANG_NOTI	= "PLAYER_ME_JOIN_GANG_NOTI";
		//帮派里加入新成员
		public const string PLAYER_JOIN_GANG_NOTI	="PLAYER_JOIN_GANG_NOTI";
		//踢出帮派
		public const string PLAYER_BE_KICK_GANG_NOTI ="PLAYER_BE_KICK_GANG_NOTI";
		//退出帮派
		public const string PLAYER_EXIT_GANG_NOTI ="PLAYER_EXIT_GANG_NOTI";
		//解散帮派
		public const string DISMISS_GANG_NOTI ="DISMISS_GANG_NOTI";
		//我的帮派信息
		public const string MY_GANG_DETAILS_NOTI ="MY_GANG_DETAILS_NOTI";
		//销毁我的帮派
		public const string MY_GANG_DESTORY_NOTI	= "MY_GANG_DESTORY_NOTI";	
			//c++ 发给mideator
		public const string OPEN_MYGANG_WINDOW			= "OPEN_MYGANG_WINDOW";	
		public const string REFRESH_CABIN_INNER = "REFRESH_CABIN_INNER";
		// c++ --> mideator
		public const string SHOW_CABIN_SKILL_TIPS = "SHOW_CABIN_SKILL_TIPS";
		
		//自己变色 后台通知
		public const string CHANGE_GANG_BOAT_MODEDL_SHOW="CHANGE_GANG_BOAT_MODEDL_SHOW";
		
		// 找到任务
		public const string FIND_GANG_TASK_NPC="FIND_GANG_TASK_NPC";
		
		//打开组队系统界面（）
		public const string OPEN_TEAM_VIEW = "OPEN_TEAM_VIEW";
		//自己名字下的队伍按钮被点击
		public const string OPEN_MY_TEAM_VIEW = "OPEN_MY_TEAM_VIEW";

		//try secret team copy
		public const string TRY_SECRET_TEAM_COPY ="TRY_SECRET_TEAM_COPY";
		//try elit main team copy
		public const string TRY_ELITE_MAIN_TEAM_COPY ="TRY_ELITE_MAIN_TEAM_COPY";
		//尝试进入组队武器材料副本
		public const string TRY_WEAPON_TEAM_COPY = "TRY_WEAPON_TEAM_COPY";
		
		//界面切换
		public const string SHOW_TEAM_SECRET="SHOW_TEAM_SECRET";
		/// <summary>
		/// SHOW_TEAM_SECRET, SHOW_TEAM_WEAPON and SHOW_TEAM_ELITE_MAIN line up with
		/// TRY_SECRET_TEAM_COPY, TRY_WEAPON_TEAM_COPY and TRY_ELITE_MAIN_TEAM_COPY above. TEAM
		/// comes before the kind here and after it there, so a prefix swap cannot turn one into the
		/// other.
		/// </summary>
		public const string SHOW_TEAM_WEAPON="SHOW_TEAM_WEAPON";
		public const string SHOW_TEAM_ELITE_MAIN="SHOW_TEAM_ELITE_MAIN";

		
		//获取队伍列表（通过类型来获取, 支持分页获取）
		public const string GET_TEAM_LIST_DO ="GET_TEAM_LIST_DO";
		/// <summary>
		/// StartsWith on "TEAM_LIST_" matches both replies. The delete value puts DELETE_ before
		/// _NOTI rather than using a REMOVE_ prefix as REMOVE_INVITE_LOG_NOTI does.
		/// </summary>
		public const string TEAM_LIST_NOTI ="TEAM_LIST_NOTI";
		public const string TEAM_LIST_DELETE_NOTI="TEAM_LIST_DELETE_NOTI";

		
		
		//创建精英副本
		public const string CREATE_ELITE_TEAM_DO="CREATE_ELITE_TEAM_DO";
		//创建组队
		public const string CREATE_TEAM_DO ="CREATE_TEAM_DO";
		/// <summary>
		/// CREATE_TEAM_DO has an _END, while CREATE_ELITE_TEAM_DO above has none. CREATE_TEAM_TRY
		/// and CREATE_COPY_TEAM_DO further down are separate values on nearby stems.
		/// </summary>
		public const string CREATE_TEAM_END ="CREATE_TEAM_END";

		
		//尝试加入
		public const string TRY_JOIN_TEAM_DO ="TRY_JOIN_TEAM_DO";
		//加入组队
		public const string JOIN_TEAM_DO ="JOIN_TEAM_DO";
		//直接进入组队副本院
		public const string JOIN_COPY_TEAM_DO = "JOIN_COPY_TEAM_DO";
		//队员加入组队队伍发通知
		public const string JOIN_TEAM_NOTI ="JOIN_TEAM_NOTI";
		//本人加到组队队伍发通知
		public const string ME_JOIN_TEAM_NOTI ="ME_JOIN_TEAM_NOTI";
		//别人加入组队通知
		public const string OTHER_JOIN_TEAM_NOTI ="OTHER_JOIN_TEAM_NOTI";
		//我的组队信息
		public const string MY_TEAM_INFO_NOTI ="MY_TEAM_INFO_NOTI";
		//从其他队伍 跳到自己的队伍
		public const string BACK_TO_MY_TEAM ="BACK_TO_MY_TEAM";
		

		//组队队伍解散通知	
		public const string DISMISS_TEAM_NOTI ="DISMISS_TEAM_NOTI";
		//组队离开队伍
		public const string CAMPUST_TEAM_EXIT_NOTI ="CAMPUST_TEAM_EXIT_NOTI";
		//被踢出队伍
		public const string KICK_TEAM_PLAYER_NOTI ="KICK_TEAM_PLAYER_NOTI";
		//try create tvt
		public const string TRY_CREATE_TVT ="TRY_CREATE_TVT";


		//拉秘境碎片副本
		public const string GET_SECRET_COPY_DO="GET_SECRET_COPY_DO";
		/// <summary>
		/// Here the _NOTI reply keeps GET_. GET_SECRET_COPY_DO yields GET_SECRET_COPY_NOTI, not
		/// SECRET_COPY_NOTI, unlike CARGO_INFO_NOTI and other replies that drop GET_.
		/// </summary>
		public const string GET_SECRET_COPY_END="GET_SECRET_COPY_END";
		public const string GET_SECRET_COPY_NOTI="GET_SECRET_COPY_NOTI";


		//尝试打秘境
		public const string TRY_OPEN_SECRET_FIGHT="TRY_OPEN_SECRET_FIGHT";
		//投币复活，开启宝箱
		public const string OPEN_EXTRA_SECRET="OPEN_EXTRA_SECRET";
		//投币复活继续
		public const string OPEN_EXTRA_SECRET_CONTINUE="OPEN_EXTRA_SECRET_CONTINUE";
		
		//离开队伍
		public const string EXIT_TEAM_DO ="EXIT_TEAM_DO";
		/// <summary>
		/// EXIT_TEAM_DO and EXIT_TEAM_NOTI differ only in the last word. EXIT_TEAM_COPY_DO and
		/// EXIT_TEAM_COPY_ON_DISCONNECT also begin with EXIT_TEAM_, so StartsWith on "EXIT_TEAM_"
		/// takes all four.
		/// </summary>
		public const string EXIT_TEAM_NOTI ="EXIT_TEAM_NOTI";

		//解散队伍（自己是队长）
		public const string DISMISS_TEAM_DO ="DISMISS_TEAM_DO";
		//t人（自己是队长）
		public const string KICK_TEAM_PLAYER_DO ="KICK_TEAM_PLAYER_DO";

		//尝试添加pve次数
		public const string TRY_ADD_PVE_COUNT ="TRY_ADD_PVE_COUNT";

		//主动开始前尝试创建组队队伍
		public const string CREATE_TEAM_TRY ="CREATE_TEAM_TRY";
		//主动开始前尝试快速加入组队队伍
		public const string QUICK_JOIN_TEAM_TRY ="QUICK_JOIN_TEAM_TRY";
		

		//获取组队队伍副本剩余次数信息 
		public const string BUY_PVE_COUNT_DO ="BUY_PVE_COUNT_DO";
		//获取组队队伍副本剩余次数信息
		public const string GET_PVE_COUNT_DO ="GET_PVE_COUNT_DO";
		//组队队伍副本剩余次数信息通知
		public const string PVE_COUNT_NOTI ="PVE_COUNT_NOTI";
		//queue broadCast
		public const string REFRESH_BATTLE_TEAM_LIST ="REFRESH_BATTLE_TEAM_LIST";
		
		//聊天时候，邀请点击
		public const string CHAT_TEAM_INVATE_CLICK ="CHAT_TEAM_INVATE_CLICK";
		//发送给队伍所有玩家的邀请
		public const string PUBLISH_INIVITE_TEAM_DO ="PUBLISH_INIVITE_TEAM_DO";
		//组队副本邀请面板
		public const string COPY_TEAM_INVITE_DO ="COPY_TEAM_INVITE_DO";
		public const string COPY_TEAM_INVITE_END ="COPY_TEAM_INVITE_END";
		//组队副本邀请聊天框
		public const string COPY_TEAM_INVITE_CHATBOX_DO ="COPY_TEAM_INVITE_CHATBOX_DO";
		/// <summary>
		/// COPY_TEAM_INVITE_CHATBOX_DO begins with COPY_TEAM_INVITE_, so StartsWith on
		/// "COPY_TEAM_INVITE_" matches both the panel values and the chat box values. Compare the
		/// whole value to tell them apart.
		/// </summary>
		public const string COPY_TEAM_INVITE_CHATBOX_END ="COPY_TEAM_INVITE_CHATBOX_END";
		//继续副本
		public const string CONTINUE_TEAM_COPY_DO ="CONTINUE_TEAM_COPY_DO";
		


		//队伍倍数发生改变
		public const string SET_TEAM_SECRET_BEI_DO="SET_TEAM_SECRET_BEI_DO";
		public const string SET_TEAM_SECRET_BEI_END="SET_TEAM_SECRET_BEI_END";
		//进入组队副本
		public const string ENTER_TEAM_COPY_DO ="ENTER_TEAM_COPY_DO";
		//退出组队副本
		public const string EXIT_TEAM_COPY_DO ="EXIT_TEAM_COPY_DO";

		
		//s--> c 玩家进入组队副本副本
		public const string SERVER_TOLD_TEAM_PLAYER_ENTER_COPY_NOTI ="SERVER_TOLD_TEAM_PLAYER_ENTER_COPY_NOTI";
		//组队副本、pvp副本前，加载完毕之后：告诉服务器已经加载完毕
		public const string TELL_SERVER_ENTER_LOAD_FINISH_DO ="TELL_SERVER_ENTER_LOAD_FINISH_DO";
		//组队副本、pvp副本：服务器通知客户端开始战斗
		public const string SERVER_TOLD_TEAM_START_FIGHT_NOTI ="SERVER_TOLD_TEAM_START_FIGHT_NOTI";
		
		//组队副本、pvp副本：服务器通知客户端开始连接中继服务器
		public const string SERVER_TOLD_TEAM_START_LOGIN_RELAYSERVER_NOTI ="SERVER_TOLD_TEAM_START_LOGIN_RELAYSERVER_NOTI";
		//组队副本、pvp副本：客户端通过token连接中继服务器成功
		public const string LOGIN_RELAYSERVER_SUCCESS_NOTI ="LOGIN_RELAYSERVER_SUCCESS_NOTI";
		


		//一键挑战副本类型副本
		public const string DAILY_COPY_ONE_KEY_DO="DAILY_COPY_ONE_KEY_DO";
		/// <summary>
		/// This pair uses DAILY_ where values such as GET_DAY_COPY_DO and OPEN_DAY_ONE_KEY use
		/// DAY_. A search for DAY_COPY does not reach it.
		/// </summary>
		public const string DAILY_COPY_ONE_KEY_END="DAILY_COPY_ONE_KEY_END";
		//获得精英副本列表
		public const string GET_ELITE_COPY_DO="GET_ELITE_COPY_DO";
		public const string GET_ELITE_COPY_END="GET_ELITE_COPY_END";
		
		//一键挑战之后的重置副本
		public const string RESET_COPY_DO="RESET_COPY_DO";
		
		//购买副本次数
		public const string BUY_COPY_COUNT_DO="BUY_COPY_COUNT_DO";
		public const string BUY_COPY_COUNT_END="BUY_COPY_COUNT_END";
		
		//扫荡副本
		public const string BUY_ELITE_COPY_DO ="BUY_ELITE_COPY_DO";
		
		//打开精英副本
		public const string OPEN_ELITE_COPY="OPEN_ELITE_COPY";
		/// <summary>
		/// These are OPEN_ELITE_COPY with a digit from 1 to 5 appended and no separator:
		/// OPEN_ELITE_COPY followed by "3" is OPEN_ELITE_COPY3. The unsuffixed OPEN_ELITE_COPY
		/// above is a separate value, and no field exists for 0 or for 6 and above.
		/// </summary>
		public const string OPEN_ELITE_COPY1="OPEN_ELITE_COPY1";
		public const string OPEN_ELITE_COPY2="OPEN_ELITE_COPY2";
		public const string OPEN_ELITE_COPY3="OPEN_ELITE_COPY3";
		public const string OPEN_ELITE_COPY4="OPEN_ELITE_COPY4";
		public const string OPEN_ELITE_COPY5="OPEN_ELITE_COPY5";
		
		//尝试打开精英副本 合法性
		public const string TRY_ENTER_ELITE_COPY="TRY_ENTER_ELITE_SCENE";
		/// <summary>
		/// The field above is named TRY_ENTER_ELITE_COPY but its value is TRY_ENTER_ELITE_SCENE.
		/// This field and the next keep their names as values, so the three values do not follow
		/// one pattern.
		/// </summary>
		public const string TRY_ENTER_REAL_ELITE_COPY="TRY_ENTER_REAL_ELITE_COPY";	
		/// <summary>
		/// TRY_ENTER_REAL_ELITE_COPY and TRY_EXIT_REAL_ELITE_COPY differ only in ENTER or EXIT.
		/// </summary>
		public const string TRY_EXIT_REAL_ELITE_COPY="TRY_EXIT_REAL_ELITE_COPY";	
		/// <summary>
		/// DO_INIT_ puts DO_ first, as do DO_INIT_WORLD_BOSS_COPY, DO_INIT_ANSWER_COPY,
		/// DO_INIT_FLOOR_100_COPY and DO_INIT_METER_100_COPY further down. StartsWith on "DO_INIT_"
		/// gathers them, and a _DO suffix test misses all of them.
		/// </summary>
		public const string DO_INIT_ELITE_COPY ="DO_INIT_ELITE_COPY";
		public const string DO_ELITE_COPY_SHOW_TIME ="DO_ELITE_COPY_SHOW_TIME";
		
		/// <summary>
		/// OPEN_ELITE_COPY is a prefix of this reply as well as of the five numbered values, so
		/// StartsWith on "OPEN_ELITE_COPY" also catches OPEN_ELITE_COPY_END.
		/// </summary>
		public const string OPEN_ELITE_COPY_END="OPEN_ELITE_COPY_END";
		public const string ELITE_COPY_NOTI="ELITE_COPY_NOTI";
		
		
		//添加怪物击杀目标
		public const string ADD_DYNAMIC_KILL_TARGET="ADD_DYNAMIC_KILL_TARGET";
		//移除怪物击杀目标
		public const string REMOVE_DYNAMIC_KILL_TARGET="REMOVE_DYNAMIC_KILL_TARGET";
		//清空
		public const string CLEAR_DYNAMIC_KILL_TARGETS="CLEAR_DYNAMIC_KILL_TARGETS";

		//激活动态击杀怪物目标达成指引窗
		public const string ACTIVE_DYNAMIC_KILL_PASS="ACTIVE_DYNAMIC_KILL_PASS";
		/// <summary>
		/// DEACTIVE_DYNAMIC_KILL_PASS ends with ACTIVE_DYNAMIC_KILL_PASS, so EndsWith or Contains
		/// on the active value matches both. DEACTIVE_SUB_CONTROLPANEL further down has the same
		/// shape.
		/// </summary>
		public const string DEACTIVE_DYNAMIC_KILL_PASS="DEACTIVE_DYNAMIC_KILL_PASS";
		
		//选择天数
		public const string OPEN_DAY_SELECT ="OPEN_DAY_SELECT";
		
		//开启日常玩法
		public const string OPEN_DAY_ONE_KEY="OPEN_DAY_ONE_KEY";
		


		//获得祈祷信息
		public const string PRAY_DO ="PRAY_DO";	
		/// <summary>
		/// PRAY_DO and PRAY_NOTI differ only in the last word. EndsWith on "PRAY_DO" matches this
		/// request, the GET_PRAY_DO held by GET_SERVER_PRAY_DO, and START_SERVER_PRAY_DO.
		/// </summary>
		public const string PRAY_NOTI ="PRAY_NOTI";	
		
		//获得某个玩家的祈祷记录信息
		public const string GET_PRAY_RECORD_DO ="GET_PRAY_RECORD_DO";
		//玩家的祈福信息
		public const string PRAY_RECORD_NOTI ="PRAY_RECORD_NOTI";

		//获取祈文显示信息
		public const string GET_PRAY_SHOW_DO ="GET_PRAY_SHOW_DO";
		public const string PRAY_SHOW_NOTI ="PRAY_SHOW_NOTI";

		//登录
		public const string CHAR_LOGIN_IN_DO ="CHAR_LOGIN_IN_DO";
		//尝试连接失败
		public const string CONNECT_FAILED = "CONNECT_FAILED";
		
		//启动程序
		public const string APP_INIT_STARTUP ="APP_INIT_STARTUP";
		//改变当前选中的服务器
		public const string CHANGE_SELECT_SERVER ="CHANGE_SELECT_SERVER";
		
		//删除角色
		public const string DELETE_CHAR_DO ="DELETE_CHAR_DO";
		public const string DELETE_CHAR_END ="DELETE_CHAR_END";
		
		//突破
		public const string ROLE_RANK_UP_DO ="ROLE_RANK_UP_DO";	
		/// <summary>
		/// ROLE_RANK_UP_DO and ROLE_TALANT_UP_DO differ in RANK or TALANT. ROLE_TALAN_MOVE_CENTER
		/// far above drops the final T, so a search for TALANT misses it.
		/// </summary>
		public const string ROLE_TALANT_UP_DO ="ROLE_TALANT_UP_DO";	
		
		//头像
		public const string AVATAR_REQ_DO ="AVATAR_REQ_DO";	
		public const string AVATAR_REQ_END ="AVATAR_REQ_END";	

		//装备外观改变，客户端显示修改
		public const string EQUIP_AVATAR_CHANGE ="EQUIP_AVATAR_CHANGE";
		//船外观改变
		public const string BOAT_EQUIP_CHANGE ="BOAT_EQUIP_CHANGE";

		// 客户端尝试改变角色外观
		public const string	CLIENT_TRY_AVATAR="CLIENT_TRY_AVATAR";
		//实际的角色模型 改变
		public const string UPDATE_MYPLAYER_MODEL ="UPDATE_MYPLAYER_MODEL";
		/// <summary>
		/// The three UPDATE_MYPLAYER_ values share that prefix. MY_PLAYER_MOVE far above writes
		/// MY_PLAYER with an underscore, so a search for MYPLAYER misses it.
		/// </summary>
		public const string	UPDATE_MYPLAYER_BEHAVIOR ="UPDATE_MYPLAYER_BEHAVIOR";
		public const string UPDATE_MYPLAYER_CARRIER ="UPDATE_MYPLAYER_CARRIER";

		//开始跑
		public const string START_RUN ="START_RUN";
		
		//natural copy show bag
		public const string SHOW_COPY_BAG_VIEW ="SHOW_COPY_BAG_VIEW";
		
		//战斗失败返回
		public const string BATTLE_WIN_BACK="BATTLE_WIN_BACK";
		

		//杂志盒子相关消息
		//准备进入场景
		public const string PRE_ENTER_SCENE_NOTI ="PRE_ENTER_SCENE_NOTI";
		/// <summary>
		/// PRE_ENTER_SCENE_NOTI is not a prefix of this value, since BACK_ sits before _NOTI;
		/// StartsWith on "PRE_ENTER_SCENE_" matches both. ADD_PREENTERSCENE far below holds the
		/// mixed-case AddPreEnterScene and matches neither.
		/// </summary>
		public const string PRE_ENTER_SCENE_BACK_NOTI ="PRE_ENTER_SCENE_BACK_NOTI";
		
		//禁用虚拟摇杆系统
		public const string DISABLE_CONTROLPANEL ="DISABLE_CONTROLPANEL";
		//还原摇杆系统
		public const string ENABLE_CONTROLPANEL ="ENABLE_CONTROLPANEL";
		//隐藏摇杆
		public const string HIDE_CONTROLPANEL ="HIDE_CONTROLPANEL";
		//显示摇杆
		public const string SHOW_CONTROLPANEL ="SHOW_CONTROLPANEL";
		//恢复摇杆隐藏前的状态
		public const string RESET_CONTROLPANEL="RESET_CONTROLPANEL";
		//清空消息
		public const string RESET_CONTROLPANEL_LISTENER="RESET_CONTROLPANEL_LISTENER";
		//看见次级摇杆 长按攻击
		public const string ACTIVE_SUB_CONTROLPANEL="ACTIVE_SUB_CONTROLPANEL";
		/// <summary>
		/// The main panel uses DISABLE_ and ENABLE_, HIDE_ and SHOW_, while the sub panel pair uses
		/// ACTIVE_ and DEACTIVE_. RESET_CONTROLPANEL is a prefix of RESET_CONTROLPANEL_LISTENER, so
		/// a StartsWith test on it fires for both.
		/// </summary>
		public const string DEACTIVE_SUB_CONTROLPANEL="DEACTIVE_SUB_CONTROLPANEL";
		
		//开场cg 初始化完毕
		public const string OPENING_CG_PREPARED="OPENING_CG_PREPARED";
		//播放完毕以后发的消息
		public const string OPENING_CG_COMPLETE="OPENING_CG_COMPLETE";
		//客户端跳过cg
		public const string OPENING_CG_SKIP="OPENING_CG_SKIP";
		//cg可以跳过
		public const string CG_CAN_COMPLETE ="CG_CAN_COMPLETE";
		//显示CG跳过按钮
		public const string CG_SKIP_SHOW="CG_SKIP_SHOW";
		//隐藏CG跳过按钮
		public const string CG_SKIP_HIDE="CG_SKIP_HIDE";
		//重启使用遥控器
		public const string CG_SKIP_RESTART="CG_SKIP_RESTART";
		
		//用游戏的版本去更新服务器启动项
		public const string STARTUP_UPDATE_BEGIN="STARTUP_UPDATE_BEGIN";
		/// <summary>
		/// The STARTUP_UPDATE_ and RESOURCE_UPDATE_ pairs both join BEGIN with COMPLETE rather than
		/// START with END. STARTUP is one word here, unlike the START_UP of APP_START_UP.
		/// </summary>
		public const string STARTUP_UPDATE_COMPLETE="STARTUP_UPDATE_COMPLETE";
		//客户端资源更新开始
		public const string RESOURCE_UPDATE_BEGIN="RESOURCE_UPDATE_BEGIN";
		//客户端资源更新完毕
		public const string RESOURCE_UPDATE_COMPLETE="RESOURCE_UPDATE_COMPLETE";
		//客户端发起 资源更新请求
		public const string RESOURCE_UPDATE_TRY="RESOURCE_UPDATE_TRY";
        //客户端发起 资源更新请求:进入新场景
        public const string RESOURCE_UPDATE_TRY_BY_ENTER_SCENE="RESOURCE_UPDATE_TRY_BY_ENTER_SCENE";
        //客户端发起 资源更新请求:进入打本
        public const string RESOURCE_UPDATE_TRY_BY_ENTER_COPY="RESOURCE_UPDATE_TRY_BY_ENTER_COPY";
		//客户端改变加载背景图片
		public const string RESOURCE_UPDATE_CHANGE_LOADING_BG="RESOURCE_UPDATE_CHANGE_LOADING_BG";
		//跟改变加载界面的提示信息
		public const string RESOURCE_UPDATE_CHANGE_LOADING_TIPS="RESOURCE_UPDATE_CHANGE_LOADING_TIPS";
		
		//大部分场景 加载完毕的回调
		public const string LOAD_SCENE_SUCCESS="LOAD_SCENE_SUCCESS";
		
		//大部分场景 加载完毕的回调
		public const string LOAD_SCENE_SUCCESS_TEST="LOAD_SCENE_SUCCESS_TEST";
		
		//ngui资源更新完成
		public const string ON_UPDATE_RESOURE_COMPLETE="ON_UPDATE_RESOURE_COMPLETE";
		//重置游戏
		public const string RESET_GAME="RESET_GAME";
		
		//loadScene 数据准备完毕
		public const string LOAD_SCENE_PREPARED ="LOAD_SCENE_PREPARED";
		
		//loginscene 创建资源完毕
		public const string LOGIN_SCENE_PREPARED ="LOGIN_SCENE_PREPARED";
		//进入登录场景
		public const string LOGIN_SCENE_ENTER ="LOGIN_SCENE_ENTER";
		//登录场景基础数据准备完毕
		public const string LOGIN_SCENE_CREATE_NOTI="LOGIN_SCENE_CREATE_NOTI";
		
		//初始化完成
		public const string LOGIN_SCENE_INIT_NOTI="LOGIN_SCENE_INIT_NOTI";
		
		//主城场景资源加载开始
		public const string FIRST_SCENE_PREPARED="FIRST_SCENE_PREPARED";
		//主城加载完毕
		public const string FIRST_SCENE_RETURN ="FIRST_SCENE_RETURN";

		//loadScene 数据准备完毕
		public const string EMPTY_SCENE_PREPARED ="EMPTY_SCENE_PREPARED";
		
		//切换场景 部分场景加载完毕
		public const string SCENE_PART_LOAD_COMPLETE="SCENE_PART_LOAD_COMPLETE";
		
		//建筑物加载完毕
		public const string BUILDING_LOAD_COMPLETE="BUILDING_LOAD_COMPLETE";
		
		//切换场景：进入建筑物
		//申请进入住建物
		public const string ENTER_BUILDING_REQUEST ="ENTER_BUILDING_REQUEST";
		//开始切换场景
		public const string ENTER_BUILDING_START="ENTER_BUILDING_START";
		//切换场景成功
		public const string ENTER_BUILDING_SUCCESS="ENTER_BUILDING_SUCCESS";
		
		//切换场景：离开建筑物
		//申请返回主场景
		public const string LEAVE_BUILDING_REQUEST="LEAVE_BUILDING_REQUEST";
		//离开建筑物场景开始
		public const string LEAVE_BUILDING_START="LEAVE_BUILDING_START";
		//离开建筑物场景成功
		public const string LEAVE_BUILDING_SUCCESS ="LEAVE_BUILDING_SUCCESS";
		
		//进入场景或者副本建筑内场景的数据已经准备好了 可以显示了
		public const string BUILDING_DATA_PREPARED ="BUILDING_DATA_PREPARED";
		//上岛前到会--
		public const string REMOVE_OLD_TERRAIN_NOTI ="REMOVE_OLD_TERRAIN_NOTI";

		//ui清理，UI资源加载完毕
		public const string UI_SCENE_LOAD_COMPLETE ="UI_SCENE_LOAD_COMPLETE";
		//被告知要把链接返回重新连接了
		public const string RETURN_SERVER_BY_NOTI ="RETURN_SERVER_BY_NOTI";
		
		//vo 准备加载： 后端不许花时间处理
		public const string LOADING_BEFORE_START ="LOADING_BEFORE_START";
		//开始加载 
		public const string LOADING_REQUEST ="LOADING_START_REQUEST";
		//开始实施加载
		public const string LOADING_START ="LOADING_START";
		//加载准备完毕
		public const string LOADING_ACTIVATED ="LOADING_ACTIVATED";

		//加载本地数据准备 resource load表、 lua ，prefab 等
		public const string LOADING_LOCAL_DATA_PREPARE_REQUEST ="LOADING_LOCAL_DATA_PREPARE_REQUEST";
		/// <summary>
		/// Each PREPARE_REQUEST here pairs with a PREPARE_END made by swapping the last word, so
		/// LOADING_LATE_DATA_PREPARE_REQUEST becomes LOADING_LATE_DATA_PREPARE_END. Above,
		/// LOADING_REQUEST holds LOADING_START_REQUEST, so StartsWith on "LOADING_START" matches it
		/// and LOADING_START.
		/// </summary>
		public const string LOADING_LOCAL_DATA_PREPARE_END="LOADING_LOCAL_DATA_PREPARE_END";
		//远程数据请求 数据结构为 Basic..Basic
		public const string LOADING_REMOTE_DATA_PREPARE_REQUEST ="LOADING_REMOTE_DATA_PREPARE_REQUEST";
		public const string LOADING_REMOTE_DATA_PREPARE_END="LOADING_REMOTE_DATA_PREPARE_END";
		//远程数据请求 数据结构为 二级类型键值对 map<eBasicType,Basic>
		public const string LOADING_LATE_DATA_PREPARE_REQUEST ="LOADING_LATE_DATA_PREPARE_REQUEST";
		public const string LOADING_LATE_DATA_PREPARE_END="LOADING_LATE_DATA_PREPARE_END";
		//往resourceManager里面添加资源缓存
		public const string LOADING_ADD_APPEND_RES="LOADING_ADD_APPEND_RES";
		
		//all prepared
		public const string	 LOADING_END="LOADING_END";
		
		//loading_service
		public const string LOADING_HIDE="LOADING_HIDE";
		/// <summary>
		/// LOADING_HIDE and LOADING_SHOW differ only in the last word. StartsWith on "LOADING_"
		/// matches every loading value in this group, including LOADING_BEFORE_START,
		/// LOADING_ACTIVATED and LOADING_END.
		/// </summary>
		public const string LOADING_SHOW="LOADING_SHOW";
		
		
		//场景物体进入完毕
		public const string SCENE_WINDOW_SHOWN="SCENE_WINDOW_SHOWN";
		
		//场景打开主线进度
		public const string OPEN_COPY_PANEL_BY_COPYBAG="OPEN_COPY_PANEL_BY_COPYBAG";
		//打开副本详情
		public const string OPEN_COPY_DETAILS="OPEN_COPY_DETAILS";
		//赏金榜打开副本详情
		public const string OPEN_WANTED_COPY_DETAILS="OPEN_WANTED_COPY_DETAILS";
		
		//漂浮文字效果
		public const string TEXT_UP_FLOAT_EFFECT="TEXT_UP_FLOAT_EFFECT";
		
		//打开好友界面
		public const string OPEN_FRIEND="OPEN_FRIEND";
		/// <summary>
		/// OPEN_FRIEND and CLOSE_FRIEND differ only in OPEN or CLOSE. The other friend values put
		/// FRIEND after more words, so neither StartsWith test reaches them.
		/// </summary>
		public const string CLOSE_FRIEND="CLOSE_FRIEND";

		//大招相关事件
		public const string BIGSKILL_START="BIGSKILL_START";
		/// <summary>
		/// BIGSKILL_START and BIGSKILL_END differ only in the last word, and the ATTACK_ pair below
		/// repeats that split. StartsWith on "BIGSKILL_" gathers all four, but EndsWith on "_END"
		/// cannot tell the two ends apart.
		/// </summary>
		public const string BIGSKILL_END="BIGSKILL_END";
		
		public const string BIGSKILL_ATTACK_START="BIGSKILL_ATTACK_START";
		public const string BIGSKILL_ATTACK_END="BIGSKILL_ATTACK_END";
		
		/// <summary>
		/// The shop group that follows opens with ClIENT_ENTER_CITY_SCENE_NOTIFICATION, whose name
		/// and value have a lowercase l in ClIENT. C# string equality is case-sensitive, so text
		/// spelled CLIENT_ENTER_CITY_SCENE_NOTIFICATION does not match it.
		/// </summary>
		public const string  SIMULATE_BIGSKILL_TOUCH="SIMULATE_BIGSKILL_TOUCH";
		
		// 获取玩家公共信息
		public const string GET_CHAR_PUBLIC_INFO_DO="GET_CHAR_PUBLIC_INFO_DO";
		// 玩家公共信息通知
		public const string CHAR_PUBLIC_INFO_NOTI="CHAR_PUBLIC_INFO_NOTI";
		//打开查看角色面板
		public const string CHECK_ROLE_DETAILS ="CHECK_ROLE_DETAILS";

		//商店相关
		//client进入主城镇场景的时候
		public const string  ClIENT_ENTER_CITY_SCENE_NOTIFICATION="ClIENT_ENTER_CITY_SCENE_NOTIFICATION";
		//商店打开
		public const string  OPEN_BUSINESS_SHOP_BY_NPCID="OPEN_BUSINESS_SHOP_BY_NPCID";
		//获取商店物品信息
		public const string  GET_MG_SHOP_DO="GET_MG_SHOP_DO";
		/// <summary>
		/// This value answers GET_MG_SHOP_DO by dropping GET_. MG_SHOP_ITEM_REFREASH_NOTI below
		/// spells REFREASH, so a search for REFRESH misses it while finding REFRESH_MG_SHOP_DO.
		/// </summary>
		public const string  MG_SHOP_NOTI="MG_SHOP_NOTI";
		//刷新商店某位置物品信息
		public const string  MG_SHOP_ITEM_REFREASH_NOTI="MG_SHOP_ITEM_REFREASH_NOTI";
		//神秘商人是否购买通知
		public const string  MG_SHOP_BUY_JUDGE_NOTI="MG_SHOP_BUY_JUDGE_NOTI";
        //神秘商人 使用通用打开活动的接口打开活动
        public const string  JUDEGE_ACTIVE_NOTICE="JUDEGE_ACTIVE_NOTICE";
        //通用打开活动接口
        public const string  OPEN_SHOP_BY="OPEN_SHOP_BY";
		//刷新神秘商店
		public const string  REFRESH_MG_SHOP_DO="REFRESH_MG_SHOP_DO";
		//购买神秘商店
		public const string  BUY_MG_SHOP_DO="BUY_MG_SHOP_DO";
		//出售物品给神秘商店
		public const string  SELL_MG_SHOP_DO="SELL_MG_SHOP_DO";
		//购买神秘商店物品结束
		public const string  BUY_MG_SHOP_END="BUY_MG_SHOP_END";
		//神秘商店倒计时
		public const string  MG_COUNT_DOWN="MG_COUNT_DOWN";
		/// <summary>
		/// This value pairs with MG_COUNT_DOWN, as ACT_COUNT_END pairs with ACT_COUNT_DOWN.
		/// JUDEGE_ACTIVE_NOTICE above ends in NOTICE, not NOTI, so an EndsWith test on "_NOTI"
		/// skips it.
		/// </summary>
		public const string  MG_COUNT_END="MG_COUNT_END";
		
		//打开排行榜
		public const string OPEN_RANK="OPEN_RANK";
		//通过排行榜列表打开
		public const string OPEN_RANK_BY_RANK_LIST="OPEN_RANK_BY_RANK_LIST";
		/// <summary>
		/// OPEN_RANK is a prefix of OPEN_RANK_BY_RANK_LIST but not of OPEN_ACTIVE_RANK or
		/// OPEN_PK_RANK. StartsWith on "OPEN_RANK" therefore selects two of these four rank-opening
		/// values.
		/// </summary>
		public const string OPEN_ACTIVE_RANK="OPEN_ACTIVE_RANK";

		public const string GET_RANK_DO="GET_RANK_DO";
		/// <summary>
		/// This value answers GET_RANK_DO by dropping GET_. EndsWith on "RANK_NOTI" also matches
		/// other replies such as FLOWER_RANK_NOTI, TOWER_RANK_NOTI and PK_MATCH_RANK_NOTI, so
		/// compare the whole value.
		/// </summary>
		public const string RANK_NOTI="RANK_NOTI";
		//是否打开pk排行榜，需要通知服务器
		public const string OPEN_PK_RANK="OPEN_PK_RANK";


		//pvp（斗技 或者 比武擂台）
		//进入某个房间
		public const string TRY_FIGHT_ROOM="TRY_FIGHT_ROOM";

		//斗技场
		//获得排位赛列表
		public const string GET_PK_MATCH_FIGHT_LIST_DO="GET_PK_MATCH_FIGHT_LIST_DO";
		/// <summary>
		/// The PK_MATCH requests here drop GET_ in their replies. GET_PK_MATCH_FIGHT_LIST_DO,
		/// GET_PK_MATCH_RANK_DO and GET_PK_MATCH_HISTORY_DO are answered by
		/// PK_MATCH_FIGHT_LIST_NOTI, PK_MATCH_RANK_NOTI and PK_MATCH_HISTORY_NOTI.
		/// </summary>
		public const string PK_MATCH_FIGHT_LIST_NOTI="PK_MATCH_FIGHT_LIST_NOTI";
		//玩家排名
		public const string GET_PK_MATCH_RANK_DO="GET_PK_MATCH_RANK_DO";
		public const string PK_MATCH_RANK_NOTI="PK_MATCH_RANK_NOTI";
		//往期盛典 不用连接服务器
		public const string GET_PK_MATCH_HISTORY_DO="GET_PK_MATCH_HISTORY_DO";
		public const string PK_MATCH_HISTORY_NOTI="PK_MATCH_HISTORY_NOTI";
		//购买挑战次数
		public const string PK_MATCH_BUY_DO="PK_MATCH_BUY_DO";
		//刷新次数
		public const string PK_MATCH_REFRESH_DO="PK_MATCH_REFRESH_DO";
		//通用错误码 玩家不在玩家pk列表中
		public const string PK_MATCH_PLAYER_NOT_IN_FIGHTLIST_ERROR="PK_MATCH_PLAYER_NOT_IN_FIGHTLIST_ERROR";
		//比武台
		// 自己正在其他场景
		public const string PK_SCORE_OTHER_FIGHT_ERROR="PK_SCORE_OTHER_FIGHT_ERROR";
		//结束挑战
		public const string PK_SCORE_JIE_SUAN="PK_SCORE_JIE_SUAN";
		/// <summary>
		/// The EXPEDITION_ pairs below have the same START_PK and END_PK shape. Replacing PK_MATCH_
		/// with EXPEDITION_ in any of these four values gives one declared there.
		/// </summary>
		public const string PK_MATCH_START_PK_DO="PK_MATCH_START_PK_DO";
		public const string PK_MATCH_START_PK_END="PK_MATCH_START_PK_END";

		/// <summary>
		/// PK_MATCH_END_PK_END ends in END twice. Splitting it on underscores and reading the last
		/// part gives END, while Contains on "END_PK" finds both the request and its reply.
		/// </summary>
		public const string PK_MATCH_END_PK_DO="PK_MATCH_END_PK_DO";
		public const string PK_MATCH_END_PK_END="PK_MATCH_END_PK_END";

		//尝试亚瑟 主动发
		public const string EXPEDITION_START_PK_DO="EXPEDITION_START_PK_DO";
		public const string EXPEDITION_START_PK_END="EXPEDITION_START_PK_END";

		//亚瑟通知
		public const string EXPEDITION_END_PK_DO="EXPEDITION_END_PK_DO";
		public const string EXPEDITION_END_PK_END="EXPEDITION_END_PK_END";

		// member/char/info 同个服务器获取某个玩家的快照信息
		public const string GET_CHAR_FIGHT_INFO_DO="GET_CHAR_FIGHT_INFO_DO";
		// 接受到了查询的玩家的快照信息
		public const string RECEIVE_CHAR_FIGHT_INFO="RECEIVE_CHAR_FIGHT_INFO";
		//打开查看某个玩家界面
		public const string OPEN_PK_MATCH_FIGHT_BY_CHAR_ID ="OPEN_PK_MATCH_FIGHT_BY_CHAR_ID";
		
		
		
		//开启单人积分赛窗口
		public const string OPEN_SINGLE_SCORE="OPEN_SINGLE_SCORE";
		//获得单人积分赛列表
		public const string GET_SINGLE_SCORE_LIST_DO="GET_SINGLE_SCORE_LIST_DO";
		/// <summary>
		/// The SINGLE_SCORE group and the PK_SCORE group below line up term by term; swapping
		/// SINGLE_SCORE for PK_SCORE in GET_SINGLE_SCORE_LIST_DO gives GET_PK_SCORE_LIST_DO. The
		/// match breaks at CONTINUE_SINGLE_SCORE_DO, which faces REFRESH_PK_SCORE_LIST_DO, and at
		/// CANCEL_SINGLE_SCORE_END and READY_TO_FIGHT_SINGLE_SCORE, which have no counterpart in
		/// that group.
		/// </summary>
		public const string SINGLE_SCORE_LIST_NOTI="SINGLE_SCORE_LIST_NOTI";
		//继续挑战
		public const string CONTINUE_SINGLE_SCORE_DO="CONTINUE_SINGLE_SCORE_DO";
		
		//开始一次单人积分赛
		public const string START_SINGLE_SCORE_DO="START_SINGLE_SCORE_DO";
		public const string START_SINGLE_SCORE_END="START_SINGLE_SCORE_END";
		//放弃挑战
		public const string CANCEL_SINGLE_SCORE_END="CANCEL_SINGLE_SCORE_END";
		
		//单人积分赛 获取历史记录
		public const string GET_SINGLE_SCORE_HISTORY_DO="GET_SINGLE_SCORE_HISTORY_DO";
		public const string SINGLE_SCORE_HISTORY_NOTI="SINGLE_SCORE_HISTORY_NOTI";
		
		//单人积分赛 排行榜
		public const string GET_SINGLE_SCORE_RANK_DO="GET_SINGLE_SCORE_RANK_DO";
		public const string SINGLE_SCORE_RANK_NOTI="SINGLE_SCORE_RANK_NOTI";
		
		//购买积分赛次数
		public const string BUY_SINGLE_SCORE_COUNT_DO="BUY_SINGLE_SCORE_COUNT_DO";
		/// <summary>
		/// The count purchase is answered by a _CHANGE value rather than _END or _NOTI, here and in
		/// PK_SCORE_COUNT_CHANGE below.
		/// </summary>
		public const string SINGLE_SCORE_COUNT_CHANGE="SINGLE_SCORE_COUNT_CHANGE";
		
		//打开积分赛历史
		public const string OPEN_SINGLE_SCORE_HISTORY="OPEN_SINGLE_SCORE_HISTORY";
		//打开积分赛战斗
		public const string OPEN_SINGLE_SCORE_FIGHT="OPEN_SINGLE_SCORE_FIGHT";
		//打开胜率奖励
		public const string OPEN_SINGLE_SCORE_AWARD="OPEN_SINGLE_SCORE_AWARD";

		//准备与对方pk
		public const string READY_TO_FIGHT_SINGLE_SCORE="READY_TO_FIGHT_SINGLE_SCORE";
		
		//pk争霸赛
		//开启单人积分赛窗口
		public const string OPEN_PK_SCORE="OPEN_PK_SCORE";
		//获得单人积分赛列表
		public const string GET_PK_SCORE_LIST_DO="GET_PK_SCORE_LIST_DO";
		public const string PK_SCORE_LIST_NOTI="PK_SCORE_LIST_NOTI";
		//继续挑战
		public const string REFRESH_PK_SCORE_LIST_DO="REFRESH_PK_SCORE_LIST_DO";
		
		//开始一次单人积分赛
		public const string START_PK_SCORE_DO="START_PK_SCORE_DO";
		public const string START_PK_SCORE_END="START_PK_SCORE_END";
		
		//单人积分赛 获取历史记录
		public const string GET_PK_SCORE_HISTORY_DO="GET_PK_SCORE_HISTORY_DO";
		public const string PK_SCORE_HISTORY_NOTI="PK_SCORE_HISTORY_NOTI";
		
		//单人积分赛 排行榜
		public const string GET_PK_SCORE_RANK_DO="GET_PK_SCORE_RANK_DO";
		public const string PK_SCORE_RANK_NOTI="PK_SCORE_RANK_NOTI";
		
		//购买积分赛次数
		public const string BUY_PK_SCORE_COUNT_DO="BUY_PK_SCORE_COUNT_DO";
		public const string PK_SCORE_COUNT_CHANGE="PK_SCORE_COUNT_CHANGE";
		
		//打开积分赛历史
		public const string OPEN_PK_SCORE_HISTORY="OPEN_PK_SCORE_HISTORY";
		//打开积分赛战斗
		public const string OPEN_PK_SCORE_FIGHT="OPEN_PK_SCORE_FIGHT";
		//打开胜率奖励
		public const string OPEN_PK_SCORE_AWARD="OPEN_PK_SCORE_AWARD";
		
		
		
		#region 远征活动 标志以EXPEDITION_开头
		//获取远征活动的信息
		public const string GET_EXPEDITION_INFO_DO="GET_EXPEDITION_INFO_DO";
		//勇士/包含队伍信息
		public const string EXPEDITION_INFO_NOTI="EXPEDITION_INFO_NOTI";
		//领取奖励
		public const string GAIN_EXPEDITION_AWARD_DO="GAIN_EXPEDITION_AWARD_DO";
		/// <summary>
		/// Despite the region heading, many names in it carry EXPEDITION after another word (GET_,
		/// GAIN_, OPEN_, TRY_, PLAY_). EXPEDITION_START_PK_DO and EXPEDITION_END_PK_DO with their
		/// _END values are declared before the region, and ENTER_EXPEDITION_SCENE,
		/// ENTER_EXPEDITION_COPY and BACK_FROM_EXPEDITION_COPY further up still. A search by prefix
		/// misses these; search by the word instead.
		/// </summary>
		public const string GAIN_EXPEDITION_AWARD_END="GAIN_EXPEDITION_AWARD_END";
		//打开奖励版
		public const string OPEN_EXPEDITION_AWARD="OPEN_EXPEDITION_AWARD";
		
		//打开战斗分享战报
		public const string OPEN_EXPEDITION_FIGHT="OPEN_EXPEDITION_FIGHT";
		
		//关闭奖励面板
		public const string EXPEDITION_AWARD_CLOSED="EXPEDITION_AWARD_CLOSED";
		
		//关闭战斗面板
		public const string EXPEDITION_FIGHT_CLOSED="EXPEDITION_FIGHT_CLOSED";
		//领取了奖励
		public const string EXPEDITION_AWARD_DRAWN="EXPEDITION_AWARD_DRAWN";
		
		//尝试战斗
		public const string TRY_FIGHT_EXPEDITION="TRY_FIGHT_EXPEDITION";
		//尝试打开远征
		public const string TRY_OPEN_EXPEDITION="TRY_OPEN_EXPEDITION";
		
		//播放对方队伍进入的动画
		public const string PLAY_EXPEDITION_ENTER_ANIMATION="PLAY_EXPEDITION_ENTER_ANIMATION";
		public const string PLAY_SHOW_EXPEDITION_BOX="PLAY_SHOW_EXPEDITION_BOX";
		
		/// <summary>
		/// StartsWith on "EXPEDITION_AWARD_" matches this value, EXPEDITION_AWARD_CLOSED and
		/// EXPEDITION_AWARD_DRAWN. OPEN_EXPEDITION_AWARD and the GAIN_ pair fall outside it.
		/// </summary>
		public const string EXPEDITION_AWARD_PROMPT_END="EXPEDITION_AWARD_PROMPT_END";
		#endregion
		
		//获取历史排行榜 光柱树排行榜
		public const string GET_TOWER_HISTORY_DO="GET_TOWER_HISTORY_DO";
		/// <summary>
		/// Both tower requests here drop GET_ in their replies: GET_TOWER_HISTORY_DO becomes
		/// TOWER_HISTORY_NOTI and GET_NEW_TOWER_INFO_DO becomes NEW_TOWER_INFO_NOTI.
		/// GET_TOWER_RESCUE_INFO_DO and GET_TOWER_RANK_DO below do the same.
		/// </summary>
		public const string TOWER_HISTORY_NOTI="TOWER_HISTORY_NOTI";
		
		//获取新的光柱树信息
		public const string GET_NEW_TOWER_INFO_DO="GET_NEW_TOWER_INFO_DO";
		public const string NEW_TOWER_INFO_NOTI="NEW_TOWER_INFO_NOTI";
		//播放爻的动画
		public const string PLAY_SE_ZI_ANIMATION="PLAY_SE_ZI_ANIMATION";
		//爻 签词
		public const string TOWER_SE_ZI_DO="TOWER_SE_ZI_DO";
		//一键通关光柱树
		public const string TOWER_ONE_KEY_PASS_DO="TOWER_ONE_KEY_PASS_DO";
		
		/// <summary>
		/// This value pairs with TOWER_ONE_KEY_PASS_DO. The SE_ZI request above is answered further
		/// down by TOWER_SE_ZI_NOTI and SE_ZI_ERROR; the error lacks TOWER_, so StartsWith on
		/// "TOWER_SE_ZI" misses it.
		/// </summary>
		public const string TOWER_ONE_KEY_PASS_END="TOWER_ONE_KEY_PASS_END";
		
		//光柱内购买需要
        public const string GET_TOWER_RESCUE_INFO_DO="GET_TOWER_RESCUE_INFO_DO";
        public const string TOWER_RESCUE_INFO_NOTI="TOWER_RESCUE_INFO_NOTI";
        /// <summary>
        /// COPY_RESCUE_DO has an _END. COPY_RESCUE_REQUEST and COPY_RESCUE_TIME_OUT are separate
        /// values on the same stem, so StartsWith on "COPY_RESCUE_" matches four.
        /// </summary>
        public const string COPY_RESCUE_DO="COPY_RESCUE_DO";
        public const string COPY_RESCUE_END="COPY_RESCUE_END";
        /// <summary>
        /// OPEN_COPY_BOX_DO has both OPEN_COPY_BOX_NOTI and OPEN_COPY_BOX_END, and both keep the
        /// OPEN_ of the request.
        /// </summary>
        public const string OPEN_COPY_BOX_DO="OPEN_COPY_BOX_DO";
        public const string OPEN_COPY_BOX_NOTI="OPEN_COPY_BOX_NOTI";
		public const string OPEN_COPY_BOX_END="OPEN_COPY_BOX_END";
        /// <summary>
        /// SHOW_BIG_SKILL_BUTTON writes BIG_SKILL with an underscore, so a search for BIGSKILL
        /// misses it.
        /// </summary>
        public const string SHOW_BIG_SKILL_BUTTON="SHOW_BIG_SKILL_BUTTON";
        public const string COPY_RESCUE_REQUEST="COPY_RESCUE_REQUEST";
         
        
        public const string GET_TOWER_RANK_DO="GET_TOWER_RANK_DO";
        public const string TOWER_RANK_NOTI="TOWER_RANK_NOTI";
        /// <summary>
        /// GET_CHAR_TOWER_RANK_DO ends with TOWER_RANK_DO, and CHAR_TOWER_RANK_NOTI ends with
        /// TOWER_RANK_NOTI. EndsWith tests on the plain tower values also match these CHAR_ ones.
        /// </summary>
        public const string GET_CHAR_TOWER_RANK_DO="GET_CHAR_TOWER_RANK_DO";
        public const string CHAR_TOWER_RANK_NOTI="CHAR_TOWER_RANK_NOTI";
        
		//登上光柱
		public const string CONFIRM_MOVE_ON_DO="CONFIRM_MOVE_ON_DO";
		
		//爻 签词
		public const string TOWER_SE_ZI_NOTI="TOWER_SE_ZI_NOTI";
		//爻 签词后 副本通知
		public const string TOWER_LAYER_AWARD_NOTI="TOWER_LAYER_AWARD_NOTI";
		//爻 签词错误数量
		public const string SE_ZI_ERROR="SE_ZI_ERROR";
		//展示奖励
		public const string SHOW_TOWER_AWARD="SHOW_TOWER_AWARD";
		//关闭弹至奖励界面 剧情关볶卤
		public const string CLOSE_RESULT_AND_RETURN_CITY="CLOSE_RESULT_AND_RETURN_CITY";
		
		//超时通知
		public const string COPY_RESCUE_TIME_OUT="COPY_RESCUE_TIME_OUT";
		//魂飞魂散现象
        public const string OPEN_COPY_DEAD_LIFE="OPEN_COPY_DEAD_LIFE";
        //挂了需要复活时间
        public const string OPEN_COPY_DEAD_TIME="OPEN_COPY_DEAD_TIME";
	
	
		//请求镖车信息
		public const string GET_TRANSPORT_DO="GET_TRANSPORT_DO";
		//notify
		public const string TRANSPORT_NOTI="TRANSPORT_NOTI";
		//培养新镖车
		public const string FOSTER_TRANSPORT_DO="FOSTER_TRANSPORT_DO";

		
		// get capture transport list notify
		public const string TRANSPORT_ADD_NOTI="TRANSPORT_ADD_NOTI";
		
		//灵器经验改变
        public const string LING_QI_EXP_CHANGE="LING_QI_EXP_CHANGE";
        //等级提升
        public const string LING_QI_LEVEL_UP="LING_QI_LEVEL_UP";
        //请求灵器信息
        public const string GET_LINGQI_DO="GET_LINGQI_DO";
        //notify
        public const string LINGQI_NOTI="LINGQI_NOTI";
        /// <summary>
        /// GET_LINGQI_DO, LINGQI_NOTI and this value write LINGQI as one word, while
        /// LING_QI_EXP_CHANGE and LING_QI_LEVEL_UP above split it. A search for one form misses the
        /// other.
        /// </summary>
        public const string START_LINGQI_DO="START_LINGQI_DO";

		/*******************************
		 * 	     new Lingshou          * 
		 ********************************/

		public const string GET_LING_SHOU_DO = "GET_LING_SHOU_DO";
		/// <summary>
		/// This value answers GET_LING_SHOU_DO. LING_SHOU is split here, while SET_FOLLOW_LINGSHOU
		/// and REFRESH_FOLLOW_LINGSHOU_VISUAL further down join it.
		/// </summary>
		public const string LING_SHOU_NOTI = "LING_SHOU_NOTI";
		//改变灵兽技能
		public const string SET_SHOU_SKILL_END="SET_SHOU_SKILL_END";
		//改变灵兽技能
		public const string SET_SHOU_SKILL_DO="SET_SHOU_SKILL_DO";

		/// <summary>
		/// ACTIVE_LS_, ENHANCE_LS_, RANK_LS_ and EQUIP_LS_ each pair _DO with _END. FOLLOW_LS_DO
		/// instead pairs with FOLLOW_LS_CHANGE.
		/// </summary>
		public const string ACTIVE_LS_DO="ACTIVE_LS_DO";
		public const string ACTIVE_LS_END="ACTIVE_LS_END";
		public const string ENHANCE_LS_DO="ENHANCE_LS_DO";
		public const string ENHANCE_LS_END="ENHANCE_LS_END";
		public const string RANK_LS_DO="RANK_LS_DO";
		public const string RANK_LS_END="RANK_LS_END";

		public const string EQUIP_LS_DO="EQUIP_LS_DO";
		public const string EQUIP_LS_END="EQUIP_LS_END";
		public const string FOLLOW_LS_DO="FOLLOW_LS_DO";
		public const string FOLLOW_LS_CHANGE="FOLLOW_LS_CHANGE";
		//尝试灵兽装备操作
		public const string OPEN_EQUIP_LS_SLOT="OPEN_EQUIP_LS_SLOT";
		
		//尝试设置灵兽技能操作
		public const string OPEN_SET_LS_SKILL="OPEN_SET_LS_SKILL";

		/// <summary>
		/// OPEN_LS_LEVELUP writes LEVELUP as one word while OPEN_LS_RANK_UP splits RANK_UP. The two
		/// share no pattern beyond OPEN_LS_.
		/// </summary>
		public const string OPEN_LS_LEVELUP="OPEN_LS_LEVELUP";
		public const string OPEN_LS_RANK_UP="OPEN_LS_RANK_UP";

		//播放动画
		public const string PET_AWARD_1="PET_AWARD_1";
		/// <summary>
		/// Together with PET_AWARD_1 just above, these run PET_AWARD_ followed by 1 to 10 with no
		/// gaps: PET_AWARD_ followed by "7" is PET_AWARD_7. A number outside 1 to 10 matches no
		/// field here.
		/// </summary>
		public const string PET_AWARD_2="PET_AWARD_2";
		public const string PET_AWARD_3="PET_AWARD_3";
		public const string PET_AWARD_4="PET_AWARD_4";
		public const string PET_AWARD_5="PET_AWARD_5";
		public const string PET_AWARD_6="PET_AWARD_6";
		public const string PET_AWARD_7="PET_AWARD_7";
		public const string PET_AWARD_8="PET_AWARD_8";
		public const string PET_AWARD_9="PET_AWARD_9";
		public const string PET_AWARD_10="PET_AWARD_10";

		
		//打开npet界面
		public const string OPEN_NPET = "OPEN_NPET";
		
		//装备宠物改变
		public const string EQUIP_PET_CHANCE_NOTI = "EQUIP_PET_CHANCE_NOTI";
		
		//跟随宠物改变
		public const string FOLLOW_PET_CHANCE_NOTI = "FOLLOW_PET_CHANCE_NOTI";
		
		//宠物信息改变
		public const string PET_INFO_CHANCE_NOTI = "PET_INFO_CHANCE_NOTI";
		
		//获取NPET历史记录信息
		public const string NPET_HISTORY_NOTI = "NPET_HISTORY_NOTI";
		/// <summary>
		/// NPET_HISTORY_ and OTHER_EQUIP_PET_ each declare the _NOTI before the _DO, and each pair
		/// differs only in the last word.
		/// </summary>
		public const string NPET_HISTORY_DO = "NPET_HISTORY_DO";
		
		//获取别人的宠物信息
		public const string OTHER_EQUIP_PET_NOTI = "OTHER_EQUIP_PET_NOTI";
		public const string OTHER_EQUIP_PET_DO = "OTHER_EQUIP_PET_DO";
		
		//隐藏 查看角色 面板
		public const string HIDE_CHECK_ROLE = "HIDE_CHECK_ROLE";
		
		//强化宠物
		public const string ENHANCE_PET_DO = "ENHANCE_PET_DO";
		//进阶宠物
		public const string RANK_UP_PET_DO = "RANK_UP_PET_DO";
		//宠物升星
		public const string STAR_UP_PET_DO = "STAR_UP_PET_DO";
		//宠物投食
		public const string EAT_PET_DO = "EAT_PET_DO";
		
		//宠物装备
		public const string EQUIP_PET_DO = "EQUIP_PET_DO";
		
		//跟随宠物
		public const string FOLLOW_PET_DO = "FOLLOW_PET_DO";
		
		//宠物设置钻石
		public const string SET_PET_DIAMOND_DO = "SET_PET_DIAMOND_DO";
		public const string SET_PET_DIAMOND_END = "SET_PET_DIAMOND_END";
		//尝试虚拟语音
		public const string JUDGE_TEAM_VOICE = "JUDGE_TEAM_VOICE";
		
		//设置头像
		public const string LV_AVATAR_DO = "LV_AVATAR_DO";
		public const string LV_AVATAR_END = "LV_AVATAR_END";

		//开启音量面板
		public const string SHOW_VOICE_WIN = "SHOW_VOICE_WIN";
		/// <summary>
		/// SHOW_VOICE_WIN and HIDE_VOICE_WIN differ only in the first word. CHANGE_VOICE_STATE and
		/// PROCESS_VOICE_CHAT share only VOICE_ with them.
		/// </summary>
		public const string HIDE_VOICE_WIN = "HIDE_VOICE_WIN";
		public const string CHANGE_VOICE_STATE = "CHANGE_VOICE_STATE";
		public const string PROCESS_VOICE_CHAT = "PROCESS_VOICE_CHAT";
		//开启符文的Tips窗口
		public const string SHOW_STONE_TIPS = "SHOW_STONE_TIPS";
		
		/// <summary>
		/// SHOW_STONE_TIPS and SHOW_STONE_COMPOSE share SHOW_STONE_. STONE_COMPOSE_DO, the
		/// STONE_COMPOSE_BEHAVIOR_ values and ENTER_STONE_COMPOSE further down all contain
		/// STONE_COMPOSE, so Contains on that word matches them along with this one.
		/// </summary>
		public const string SHOW_STONE_COMPOSE = "SHOW_STONE_COMPOSE";

		public const string TRY_OPEN_SELECT_PET = "TRY_OPEN_SELECT_PET";
		//跟随宠物
		public const string SET_FOLLOW_PET = "SET_FOLLOW_PET";
		//跟随灵守
		public const string SET_FOLLOW_LINGSHOU = "SET_FOLLOW_LINGSHOU";

		/// <summary>
		/// EndsWith on "_BY" matches this value, OPEN_KAIFU_BY, OPEN_HUO_DONG_BY, OPEN_SHOP_BY and
		/// others. It misses OPEN_D_SHOPBY, which has no underscore before BY.
		/// </summary>
		public const string OPEN_LING_SHOU_BY = "OPEN_LING_SHOU_BY";
		
		//强化
		public const string ENHANCE_PET_END = "ENHANCE_PET_END";
		//进阶
		public const string RANK_UP_PET_END = "RANK_UP_PET_END";
		//升星
		public const string STAR_UP_PET_END = "STAR_UP_PET_END";
		//投食
		public const string EAT_PET_END = "EAT_PET_END";
		
		
		
		//强化
		public const string EHANCE_PET_ANI_COMPLETE="EHANCE_PET_ANI_COMPLETE";
		//进阶
		public const string RANK_PET_ANI_COMPLETE="RANK_PET_ANI_COMPLETE";
		//升星
		public const string STAR_PET_ANI_COMPLETE="STAR_PET_ANI_COMPLETE";
		//投食
		public const string EAT_PET_ANI_COMPLETE="EAT_PET_ANI_COMPLETE";
		
		/// <summary>
		/// STAR_SUC_PET_ANI_COMPLETE does not contain STAR_PET_ANI_COMPLETE, so a match on that
		/// value does not fire for this one. EHANCE_PET_ANI_COMPLETE above spells EHANCE, while
		/// ENHANCE_PET_DO and ENHANCE_PET_END use ENHANCE.
		/// </summary>
		public const string STAR_SUC_PET_ANI_COMPLETE="STAR_SUC_PET_ANI_COMPLETE";
		
		
		/// <summary>
		/// ON_SELECT_PET_FOOD further down begins with this value, so StartsWith on "ON_SELECT_PET"
		/// matches both.
		/// </summary>
		public const string ON_SELECT_PET="ON_SELECT_PET";
		//显示宠物tip
		public const string SHOW_PET_TIPS="SHOW_PET_TIPS";
		//隐藏宠物tip
		public const string HIDE_PET_TIPS="HIDE_PET_TIPS";
		//消耗品宠物
		public const string SHOW_ITEM_PET_TIPS="SHOW_ITEM_PET_TIPS";
		//展示称号tips
		public const string SHOW_TITLE_TIPS = "SHOW_TITLE_TIPS";
		//更新结缘界面上宠物列表
		public const string UPDATE_FOSTER_WRAPPER = "UPDATE_FOSTER_WRAPPER";
	
		//其他玩家宠物信息
		public const string SHOW_OTHER_PET_TIPS="SHOW_OTHER_PET_TIPS";
		
		//加pk力
		public const string ADD_PK_POWER = "ADD_PK_POWER";
		/// <summary>
		/// ADD_PK_POWER is a prefix of ADD_PK_POWER_END, ADD_PK_POWER_UP_END and
		/// ADD_PK_POWER_LOW_END. Only exact comparison separates the plain end from the up and low
		/// ends.
		/// </summary>
		public const string ADD_PK_POWER_END = "ADD_PK_POWER_END";
		//PK 力上升

		public const string ADD_PK_POWER_UP_END = "ADD_PK_POWER_UP_END";
		//PK 力低了
		public const string ADD_PK_POWER_LOW_END = "ADD_PK_POWER_LOW_END";

		//关闭跑马灯动作展示
		public const string PAO_MA_SPE_END = "PAO_MA_SPE_END";
		//喇叭
		public const string PAO_MA_LABA_END = "PAO_MA_LABA_END";
		/// <summary>
		/// PAO_MA_SPE_END and SHOW_SPE_PAO_MA hold the same words in different orders, so neither
		/// can be derived from the other by a prefix or suffix swap.
		/// </summary>
		public const string SHOW_SPE_PAO_MA = "SHOW_SPE_PAO_MA";

		//请求道具信息
		public const string GET_ITEM_INFO_DO="GET_ITEM_INFO_DO";
		//道具信息通知
		public const string ITEM_INFO_NOTI="ITEM_INFO_NOTI";
		
		//获取道具，背包太满了
		public const string NEW_ITEM_GET="NEW_ITEM_GET";
		/// <summary>
		/// NEW_ITEM_GET and NEW_CAN_USE_ITEM_GET both end in ITEM_GET, so EndsWith on that tail
		/// matches both, while StartsWith on "NEW_ITEM" matches only the first.
		/// </summary>
		public const string NEW_CAN_USE_ITEM_GET ="NEW_CAN_USE_ITEM_GET";

		public const string MOVE_ITEM_DO="MOVE_ITEM_DO";
		public const string BUY_ITEM_DO="BUY_ITEM_DO";
		public const string EXPAND_PACKAGE_DO="EXPAND_PACKAGE_DO";
		/// <summary>
		/// PACKAGE_INFO_NOTI has no GET_ request beside it. The package and item requests here have
		/// no _END declared with them.
		/// </summary>
		public const string PACKAGE_INFO_NOTI="PACKAGE_INFO_NOTI";
		public const string SORT_PACKAGE_DO="SORT_PACKAGE_DO";
		public const string USE_ITEM_DO="USE_ITEM_DO";
		
		//消耗品使用
		public const string USE_ALL_ITEM_DO="USE_ALL_ITEM_DO";
		/// <summary>
		/// USE_ITEM_DO is not a prefix of this value, since BY_PICK_INDEX sits before _DO.
		/// StartsWith on "USE_ITEM" matches both, and USE_ALL_ITEM_DO above matches neither test.
		/// </summary>
		public const string USE_ITEM_BY_PICK_INDEX_DO="USE_ITEM_BY_PICK_INDEX_DO";
		
		public const string ITEM_CHANGE_SHOW_NOTI="ITEM_CHANGE_SHOW_NOTI";
		
		//多选 material
		public const string ON_SELECT_PET_FOOD="ON_SELECT_PET_FOOD";
		
		//装备列表获取
		public const string GET_EQUIP_DO="GET_EQUIP_DO";
		/// <summary>
		/// This value answers GET_EQUIP_DO by dropping GET_. EndsWith on "EQUIP_NOTI" also matches
		/// OTHER_PLAYER_EQUIP_NOTI below, but not OTHER_EQUIP_PET_NOTI.
		/// </summary>
		public const string EQUIP_NOTI="EQUIP_NOTI";
		
		//查看其他玩家装备信息
		public const string OTHER_PLAYER_EQUIP_NOTI="OTHER_PLAYER_EQUIP_NOTI";
		
		//宠物改变后隐藏小界面pet OPEN_PET_SHIT_LIST
		public const string PET_CHANGE_END="PET_CHANGE_END";
		public const string OPEN_PET_SHIT_LIST ="OPEN_PET_SHIT_LIST";
		/// <summary>
		/// OPEN_GANG_COPY sits among pet values but shares GANG_COPY with TRY_ENTER_GANG_COPY,
		/// ENTER_GANG_COPY_DO and PROCESS_END_GANG_COPY further down. A search by value finds them
		/// together.
		/// </summary>
		public const string OPEN_GANG_COPY ="OPEN_GANG_COPY";
		
		//break through pet
		public const string REMOVE_PET_SHIT="REMOVE_PET_SHIT";
		/// <summary>
		/// ADD_PET_SHIT is a prefix of ADD_PET_SHIT_WRONG and ADD_PET_SHIT_COMPLETE, so StartsWith
		/// on "ADD_PET_SHIT" matches all three. ADD_OR_REMOVE_PET_SHIT_FINISH below matches none of
		/// them.
		/// </summary>
		public const string ADD_PET_SHIT="ADD_PET_SHIT";
		public const string ADD_PET_SHIT_WRONG="ADD_PET_SHIT_WRONG";
		public const string ADD_PET_SHIT_COMPLETE="ADD_PET_SHIT_COMPLETE";

		//eat pet
		public const string REMOVE_EAT_PET_SHIT="REMOVE_PET_SHIT";
		/// <summary>
		/// This field and the next two reuse the values of ADD_PET_SHIT, ADD_PET_SHIT_WRONG and
		/// ADD_PET_SHIT_COMPLETE above, as REMOVE_EAT_PET_SHIT reuses REMOVE_PET_SHIT. By value,
		/// the eat-pet set and the break-through set are the same four notifications, so anything
		/// that compares the strings treats them alike.
		/// </summary>
		public const string ADD_EAT_PET_SHIT="ADD_PET_SHIT";
		public const string ADD_EAT_PET_SHIT_WRONG="ADD_PET_SHIT_WRONG";
		public const string ADD_EAT_PET_SHIT_COMPLETE="ADD_PET_SHIT_COMPLETE";
		
		public const string ADD_OR_REMOVE_PET_SHIT_FINISH="ADD_OR_REMOVE_PET_SHIT_FINISH"; 

		//强化
		public const string EQUIP_ENHANCE_DO = "EQUIP_ENHANCE_DO";
		//进阶
		public const string EQUIP_RANKUP_DO = "EQUIP_RANKUP_DO";
		//升星
		public const string EQUIP_STARUP_DO = "EQUIP_STARUP_DO";
		//镶嵌符文
		public const string EQUIP_SET_DIAMOND_DO = "EQUIP_SET_DIAMOND_DO";
		//移除符文
		public const string EQUIP_REMOVE_DIAMOND_DO = "EQUIP_REMOVE_DIAMOND_DO";
		//道具合成
		public const string ITEM_COMPOSE_DO = "ITEM_COMPOSE_DO";
		//符文合成
		public const string STONE_COMPOSE_DO = "STONE_COMPOSE_DO";
		/// <summary>
		/// Only ITEM_COMPOSE_DO has an _END here. STONE_COMPOSE_DO just above has none declared
		/// beside it.
		/// </summary>
		public const string ITEM_COMPOSE_END = "ITEM_COMPOSE_END";
		//尝试打开材料合成界面
		public const string TRY_OPEN_COMPOSE = "TRY_OPEN_COMPOSE";
		//开启某个图标
		public const string OPEN_SLOT_DO = "OPEN_SLOT_DO";
		//单个武器部分出售,不会发送物品列表给客户端 C-->M
		public const string SELL_ITEM_DO = "SELL_ITEM_DO";	
		//出售合成的单个武器 C-->M
		public const string SELL_SINGLE_ITEM_DO ="SELL_SINGLE_ITEM_DO";
		
		//符文镶嵌 C-->M		
		public const string DECO_EQUIP_DO = "DECO_EQUIP_DO";
		//符文拆卸 C-->M		
		public const string DECO_UNEQUIP_DO = "DECO_UNEQUIP_DO";
		//符文洗练 C-->M		
		public const string DECO_WASH_DO = "DECO_WASH_DO";
		//符文洗练成功后供mediator使用的 M-->M
		public const string DECO_WASH_NOTI = "DECO_WASH_NOTI";
		
		//符文资源回收 C-->M		
		public const string DECO_RECOVER_DO = "DECO_RECOVER_DO";
		//符文资源回收 M-->C	
		public const string DECO_RECOVER_END = "DECO_RECOVER_END";
		
		//装备传承 C-->M		
		public const string DECO_TRANSFER_DO = "DECO_TRANSFER_DO";
		//装备传承 M-->C	
		public const string DECO_TRANSFER_END = "DECO_TRANSFER_END";
		//符文镶嵌/符文洗练装备发生变化（告诉回收用）	
		public const string DECO_EQUIP_CHANGE_NOTI = "DECO_EQUIP_CHANGE_NOTI";
		
		//显示符文tips
		public const string OPEN_DECO_TIPS = "OPEN_DECO_TIPS";
		//隐藏符文tips
		public const string HIDE_DECO_TIPS = "HIDE_DECO_TIPS";	
			
		//打开船舶特长tips
		public const string OPEN_BOAT_TALANT_TIPS = "OPEN_BOAT_TALANT_TIPS";
		//显示武器tips
		public const string OPEN_WEAPON_TIPS = "OPEN_WEAPON_TIPS";
		//显示武器出售界面
		public const string OPEN_WEAPON_SELL = "OPEN_WEAPON_SELL";
		
		//显示符文出售界面
		public const string OPEN_DECORATE_SELL = "OPEN_DECORATE_SELL";
		//显示武器消耗界面
		public const string OPEN_REFINE_WEAPON = "OPEN_REFINE_WEAPON";
		
		//符文洗练动画结束
		public const string DECO_WASH_ANIMATION_END ="DECO_WASH_ANIMATION_END";
		
		//尝试挖矿
		public const string START_DIG_DO = "START_DIG_DO";
		/// <summary>
		/// END_DIG_DO puts END_ first and is answered by END_DIG_END, whose value contains END
		/// twice. START_DIG_DO has no START_DIG_END. DIG_DO, DIG_EXTRA_DO and DIG_NOTI share only
		/// the DIG_ prefix.
		/// </summary>
		public const string END_DIG_DO = "END_DIG_DO";
		public const string END_DIG_END = "END_DIG_END";
		public const string DIG_DO = "DIG_DO";
		public const string DIG_EXTRA_DO = "DIG_EXTRA_DO";
		public const string DIG_NOTI = "DIG_NOTI";
		public const string DIG_TOTLE_AWARD_NOTI = "DIG_TOTLE_AWARD_NOTI";
		public const string OPEN_DIG = "OPEN_DIG";

		////食物合成界面
		//开始播放动画
		public const string FOOD_COMPOSE_BEHAVIOR_START = "FOOD_COMPOSE_BEHAVIOR_START";
		/// <summary>
		/// Each of the four composition groups, FOOD_, WEAPON_, STONE_ and PET_, runs
		/// BEHAVIOR_START, BEHAVIOR_EXPO and BEHAVIOR_END. Swapping the first word moves between
		/// groups: FOOD_COMPOSE_BEHAVIOR_EXPO becomes PET_COMPOSE_BEHAVIOR_EXPO.
		/// </summary>
		public const string FOOD_COMPOSE_BEHAVIOR_EXPO = "FOOD_COMPOSE_BEHAVIOR_EXPO";
		public const string FOOD_COMPOSE_BEHAVIOR_END = "FOOD_COMPOSE_BEHAVIOR_END";

		//武器合成界面
		
		public const string WEAPON_COMPOSE_BEHAVIOR_START = "WEAPON_COMPOSE_BEHAVIOR_START";
		public const string WEAPON_COMPOSE_BEHAVIOR_EXPO = "WEAPON_COMPOSE_BEHAVIOR_EXPO";
		public const string WEAPON_COMPOSE_BEHAVIOR_END = "WEAPON_COMPOSE_BEHAVIOR_END";

		//符文合成
		public const string STONE_COMPOSE_BEHAVIOR_START = "STONE_COMPOSE_BEHAVIOR_START";
		public const string STONE_COMPOSE_BEHAVIOR_EXPO = "STONE_COMPOSE_BEHAVIOR_EXPO";
		public const string STONE_COMPOSE_BEHAVIOR_END = "STONE_COMPOSE_BEHAVIOR_END";

		public const string PET_COMPOSE_BEHAVIOR_START="PET_COMPOSE_BEHAVIOR_START";
		public const string PET_COMPOSE_BEHAVIOR_EXPO="PET_COMPOSE_BEHAVIOR_EXPO";
		public const string PET_COMPOSE_BEHAVIOR_END="PET_COMPOSE_BEHAVIOR_END";
		

		////进入主界面
		//食物合成界面
		public const string ENTER_FOOD_COMPOSE_START = "ENTER_FOOD_COMPOSE_START";
		/// <summary>
		/// ENTER_FOOD_COMPOSE_START begins with this value, so StartsWith on "ENTER_FOOD_COMPOSE"
		/// matches both. The WEAPON_, PET_ and STONE_ entries below pair the same way.
		/// </summary>
		public const string ENTER_FOOD_COMPOSE = "ENTER_FOOD_COMPOSE";
		//武器合成界面
		public const string ENTER_WEAPON_COMPOSE_START = "ENTER_WEAPON_COMPOSE_START";
		public const string ENTER_WEAPON_COMPOSE = "ENTER_WEAPON_COMPOSE";
		public const string ENTER_PET_COMPOSE_START = "ENTER_PET_COMPOSE_START";
		public const string ENTER_PET_COMPOSE = "ENTER_PET_COMPOSE";
		
		//符文合成
		public const string ENTER_STONE_COMPOSE_START = "ENTER_STONE_COMPOSE_START";
		public const string ENTER_STONE_COMPOSE = "ENTER_STONE_COMPOSE";

		//隐藏物品详情   HIDE_EQUIP_SUB_WINDOW
		public const string HIDE_EQUIP_SUB_WINDOW="HIDE_EQUIP_SUB_WINDOW";
		
		//点击符文按钮，如果符文合成界面开启则关闭
		public const string ON_CLICK_BAG_DIAMOND = "ON_CLICK_BAG_DIAMOND";
		
		//尝试符文合成
		public const string OPEN_FUWEN_COMPOSE = "OPEN_FUWEN_COMPOSE";
		
		//武器信息获取
		public const string GET_WEAPON_DO = "GET_WEAPON_DO";
		/// <summary>
		/// GET_WEAPON_DO is answered by GET_WEAPON_END, while WEAPON_NOTI below carries no GET_.
		/// StartsWith on "WEAPON_" matches WEAPON_NOTI but not GET_WEAPON_END.
		/// </summary>
		public const string GET_WEAPON_END = "GET_WEAPON_END";
		//武器效果改变面板通知
		public const string WEAPON_BUFF_FACTORY_NOTI="WEAPON_BUFF_FACTORY_NOTI";
		//武器发生改变
		public const string WEAPON_NOTI="WEAPON_NOTI";
				
		//武器打造删除通知
		public const string WEAPON_DELETE_NOTI = "WEAPON_DELETE_NOTI";
		//武器强化
		public const string ENHANCE_WEAPON_DO = "ENHANCE_WEAPON_DO";
		//吃武器熔炼
		public const string EAT_WEAPON_DO = "EAT_WEAPON_DO";
		//装备武器
		public const string SET_WEAPON_DO = "SET_WEAPON_DO";
		//待熔炼的武器ID
		public const string ADD_ONE_EAT_WEAPON="ADD_ONE_EAT_WEAPON";
		
		//点击熔炼武器
		public const string ON_SELECT_MELT_WEQPON = "ON_SELECT_MELT_WEQPON";
		
		//熔炼结束通知
		public const string EAT_WEAPON_END = "EAT_WEAPON_END";
		//强化结束通知
		public const string ENHANCE_WEAPON_END = "ENHANCE_WEAPON_END";
		/// <summary>
		/// EAT_WEAPON_DO, EAT_WEAPON_END, this value and the two EAT_WEAPON_MOVE_ values further
		/// down all begin with EAT_WEAPON_. Prefix tests must name the whole value to pick one.
		/// </summary>
		public const string EAT_WEAPON_ANIMATION_END = "EAT_WEAPON_ANIMATION_END";
		public const string OPEN_SAVE_FORGE = "OPEN_SAVE_FORGE";
		
		//强化精炼
		public const string REFINE_WEAPON_DO = "REFINE_WEAPON_DO";	
		//精炼结束通知
		public const string REFINE_WEAPON_END = "REFINE_WEAPON_END";
		//出售武器
		public const string SELL_WEAPON_DO = "SELL_WEAPON_DO";	
		/// <summary>
		/// SELL_WEAPON_DO is not a prefix of this value, since LIST_ sits before _DO. StartsWith on
		/// "SELL_WEAPON_" matches both.
		/// </summary>
		public const string SELL_WEAPON_LIST_DO = "SELL_WEAPON_LIST_DO";	
		//武器进阶
		public const string ADVANCE_WEAPON_END = "ADVANCE_WEAPON_END";
		//武器升级场景动画播放完毕
		public const string WP_LEVEL_UP_SCENE_ANI_END = "WP_LEVEL_UP_SCENE_ANI_END";
		//武器升阶场景动画播放完毕
		public const string WP_RANK_UP_SCENE_ANI_END = "WP_RANK_UP_SCENE_ANI_END";
		//武器升阶UI动画播放完毕
		public const string WP_RANK_UP_UI_ANI_END = "WP_RANK_UP_UI_ANI_END";

		public const string ON_EAT_MOVE_OUT = "ON_EAT_MOVE_OUT";

		/// <summary>
		/// The reply ADVANCE_WEAPON_END is declared above this request; the order of declaration
		/// has no effect on either value.
		/// </summary>
		public const string ADVANCE_WEAPON_DO = "ADVANCE_WEAPON_DO";
		/// <summary>
		/// Changing DO to ERROR here gives CHANGE_WEAPON_BUFF_ERROR, which is not declared.
		/// SET_WEAPON_BUFF_ERROR further down shares WEAPON_BUFF but begins with SET_.
		/// </summary>
		public const string CHANGE_WEAPON_BUFF_DO = "CHANGE_WEAPON_BUFF_DO";
		//上限属性
		public const string SET_REPLACE_WEAPON_INFO = "SET_REPLACE_WEAPON_INFO";
		//尝试武器精炼刷新
		public const string TRY_JING_LIAN_ATTR = "TRY_JING_LIAN_ATTR";
		
		//武器吃在动画播放完毕
		public const string EAT_WEAPON_MOVE_OUT_ANIMATION_END ="EAT_WEAPON_MOVE_OUT_ANIMATION_END";
		//吃后武器的动画播放完毕
		public const string EAT_WEAPON_MOVE_IN_ANIMATION_END ="EAT_WEAPON_MOVE_IN_ANIMATION_END";
		
		//武器改变失败，返回刷新当前装备的武器
		public const string SET_WEAPON_BUFF_ERROR ="SET_WEAPON_BUFF_ERROR";
		
		//npet bag is full
		public const string NPET_BAG_FULL ="NPET_BAG_FULL";
		
		//尝试获取武器抽奖信息
		public const string GET_WEAPON_DRAW_DO = "GET_WEAPON_DRAW_DO";
		//武器抽奖通知
		public const string WEAPON_DRAW_INFO_NOTI = "WEAPON_DRAW_INFO_NOTI";
		//尝试抽奖
		public const string WEAPON_DRAW_DO = "WEAPON_DRAW_DO";
		
		/// <summary>
		/// TRY_ENTER_GANG_COPY, ENTER_GANG_COPY_DO and ENTER_GANG_COPY_NOTI share GANG_COPY with
		/// OPEN_GANG_COPY and PROCESS_END_GANG_COPY elsewhere, so Contains on "GANG_COPY" finds all
		/// of them.
		/// </summary>
		public const string TRY_ENTER_GANG_COPY = "TRY_ENTER_GANG_COPY";
		public const string ENTER_GANG_COPY_DO = "ENTER_GANG_COPY_DO";
		public const string ENTER_GANG_COPY_NOTI = "ENTER_GANG_COPY_NOTI";
		/// <summary>
		/// Every ASK_ value here contains VIP except ASK_OPEN_MAGIC_GET. ASK_UP_VIP is a prefix of
		/// ASK_UP_VIP_GET_MORE_COUNT, and ASK_UPGRADE_VIP of ASK_UPGRADE_VIP_BY, so StartsWith on
		/// either shorter value also fires for the longer one.
		/// </summary>
		public const string ASK_OPEN_VIP = "ASK_OPEN_VIP";
		public const string ASK_UP_VIP_GET_MORE_COUNT = "ASK_UP_VIP_GET_MORE_COUNT";
		public const string ASK_UP_VIP = "ASK_UP_VIP";
		public const string ASK_OPEN_MAGIC_GET = "ASK_OPEN_MAGIC_GET";
		public const string ASK_UPGRADE_VIP = "ASK_UPGRADE_VIP";
		public const string ASK_UPGRADE_VIP_BY = "ASK_UPGRADE_VIP_BY";
		
		//抽奖CD倒计时
		public const string WEAPON_DRAW_CD_COUNTDOWN = "WEAPON_DRAW_CD_COUNTDOWN";
		//抽奖CD倒计时
		public const string WEAPON_DRAW_CD_END = "WEAPON_DRAW_CD_END";
		//抽奖完成
		public const string WEAPON_DRAW_END = "WEAPON_DRAW_END";
		
		//npet抽奖动画完成
        public const string NPET_DRAW_ANIMATION_COMPLETE = "NPET_DRAW_ANIMATION_COMPLETE";
        //抽奖TWEEN动画完成
        public const string NPET_DRAW_TWEEN_OUT_END = "NPET_DRAW_TWEEN_OUT_END";
		
		
		//抽奖领取组队奖励
		public const string DRAW_TEAM_AWARD_DO = "DRAW_TEAM_AWARD_DO";
		public const string DRAW_TEAM_AWARD_NOTI = "DRAW_TEAM_AWARD_NOTI";
		
		
		//多倍抽奖信息
		public const string GET_WEAPON_GAMEBLE_DO = "GET_WEAPON_GAMEBLE_DO";
		/// <summary>
		/// Name and value spell GAMEBLE in these three entries, but GAMBLE in
		/// TRY_OPEN_WEAPON_GAMBLE and the WEAPON_GAMBLE_ values below. A search for WEAPON_GAMBLE
		/// finds only the latter.
		/// </summary>
		public const string WEAPON_GAMEBLE_INFO_NOTI = "WEAPON_GAMEBLE_INFO_NOTI";
		public const string WEAPON_GAMEBLE_DO = "WEAPON_GAMEBLE_DO";
		public const string WEAPON_GAMEBLE_DIRECT_DO="WEAPON_GAMEBLE_DIRECT_DO";
		
		//打开play_act
		public const string TRY_OPEN_WEAPON_GAMBLE="TRY_OPEN_WEAPON_GAMBLE";
		
		//button被选中了
		public const string ON_SELECT_WEAPON_BUFF="ON_SELECT_WEAPON_BUFF";
		
		// wp gamble 
		public const string WEAPON_GAMBLE_MOVE_IN="WEAPON_GAMBLE_MOVE_IN";
		
		public const string WEAPON_GAMBLE_MOVE_OUT="WEAPON_GAMBLE_MOVE_OUT";

		public const string WEAPON_GAMBLE_ITEM_SHOW_OVER="WEAPON_GAMBLE_ITEM_SHOW_OVER";

		//尝试获取好友信息
		public const string GET_FRIEND_DO="GET_FRIEND_DO";
		public const string GET_FRIEND_END="GET_FRIEND_END";
		/// <summary>
		/// GET_FRIEND_DO has both GET_FRIEND_END and FRIEND_INFO_NOTI. Below, GET_RECENT_TALK_DO
		/// holds GET_RECENT_TAKL_DO, with K and L in the other order, while its reply
		/// RECENT_TALK_NOTI keeps TALK; text built from the request's field name does not equal its
		/// value.
		/// </summary>
		public const string FRIEND_INFO_NOTI="FRIEND_INFO_NOTI";
		//添加好友
		public const string ADD_FRIEND_DO="ADD_FRIEND_DO";
		//删除好友
		public const string DELETE_FRIEND_DO="DELETE_FRIEND_DO";
		//获取最近联系人
		public const string GET_RECENT_TALK_DO="GET_RECENT_TAKL_DO";
		//最近联系人
		public const string RECENT_TALK_NOTI="RECENT_TALK_NOTI";
		//获取好友赞
		public const string GET_ZAN_DO="GET_ZAN_DO";
		//获取赞
		public const string ZAN_NOTI="ZAN_NOTI";
		//点赞
		public const string ZAN_DO="ZAN_DO";
		//加好友通知
		public const string ADD_FRIEND_NOTI="ADD_FRIEND_NOTI";
		//删除好友通知
		public const string REMOVE_FRIEND_NOTI="REMOVE_FRIEND_NOTI";
		//给队伍的玩家加好友
		public const string ADD_ONE_RECENT_TALK_CHAR_DO="ADD_ONE_RECENT_TALK_CHAR_DO";
		//加某个好友通知
		public const string ADD_ONE_RECENT_TALK_CHAR_NOTI="ADD_ONE_RECENT_TALK_CHAR_NOTI";
		//获取他们的在线状态
		public const string GET_ONLINE_STATE_DO="GET_ONLINE_STATE_DO";
		//获取他们的在线状态通知
		public const string ONLINE_STATE_NOTI="ONLINE_STATE_NOTI";
		//选中friendwrraper通知
		public const string SELECT_SIMPLE_FRIEND="SELECT_SIMPLE_FRIEND";
		//简易好友界面打开
		public const string OPEN_SIMPLE_FRIEND="OPEN_SIMPLE_FRIEND";
		//鲜花一键选择好友
		public const string ONE_KEY_SELECT_FLOWER_FRIEND="ONE_KEY_SELECT_FLOWER_FRIEND";
		//尝试进入私聊
		public const string TRY_PRIVATE_CHAT="TRY_PRIVATE_CHAT";
		//好友打开查看角色界面
		public const string TRY_CHECK_ROLE_INFO="TRY_CHECK_ROLE_INFO";
		//好友打开 比较伙伴面板界面
		public const string TRY_CHECK_ROLE_COMPARE="TRY_CHECK_ROLE_COMPARE";
		
		//领取每日在线奖励
		public const string GET_DAY_LOGIN_AWARD_DO="GET_DAY_LOGIN_AWARD_DO";
		//领取每日累计奖励
		public const string GET_TOTLE_LOGIN_AWARD_DO="GET_TOTLE_LOGIN_AWARD_DO";
		//获取累计登录奖励信息
		public const string GET_TOTLE_LOGIN_AWARD_INFO_DO="GET_TOTLE_LOGIN_AWARD_INFO_DO";
		//累计登录奖励信息通知
		public const string TOTLE_LOGIN_AWARD_INFO_NOTI="TOTLE_LOGIN_AWARD_INFO_NOTI";

		//打开鲜花赠送界面
		public const string OPEN_FLOWER="OPEN_FLOWER";
		//送花
		public const string SEND_FLOWER_DO="SEND_FLOWER_DO";
		public const string SEND_FLOWER_END="SEND_FLOWER_END";
		//被送花了提示
		public const string BE_SEND_FLOWER_NOTI="BE_SEND_FLOWER_NOTI";
		//获取我送花列表
		public const string	GET_MY_SEND_LIST_DO="GET_MY_SEND_LIST_DO";
		public const string	GET_MY_SEND_LIST_END="GET_MY_SEND_LIST_END";
		public const string MY_SEND_LIST_NOTI="MY_SEND_LIST_NOTI";
		//我被送花列表
		public const string	GET_BE_SEND_LIST_DO="GET_MY_BE_SEND_LIST_DO";
		/// <summary>
		/// The request above is named GET_BE_SEND_LIST_DO but its value is GET_MY_BE_SEND_LIST_DO,
		/// with the MY_ that this reply also carries.
		/// </summary>
		public const string MY_BE_SEND_LIST_NOTI="MY_BE_SEND_LIST_NOTI";
		/// <summary>
		/// MY_BE_SEND_LIST_NOTI above and this value differ only in MY or OTHER, so EndsWith on
		/// "BE_SEND_LIST_NOTI" matches both.
		/// </summary>
		public const string OTHER_BE_SEND_LIST_NOTI="OTHER_BE_SEND_LIST_NOTI";
		
		//增加鲜花通知
		public const string ADD_FLOWER_NOTI="ADD_FLOWER_NOTI";
		//增加被c送鲜花通知
		public const string ADD_OTHER_BE_SEND_NOTI="ADD_OTHER_BE_SEND_NOTI";
		//获取我送花记录列表
		public const string GET_MY_SEND_RECORD_DO="GET_MY_SEND_RECORD_DO";
		public const string MY_SEND_RECORD_NOTI="MY_SEND_RECORD_NOTI";
		
		//排行榜
		public const string GET_FLOWER_RANK_DO="GET_FLOWER_RANK_DO";
		public const string FLOWER_RANK_NOTI="FLOWER_RANK_NOTI";
		
		//鲜花称号
		public const string GET_MY_FLOWER_TITLE_DO="GET_MY_FLOWER_TITLE_DO";
		/// <summary>
		/// This value answers GET_MY_FLOWER_TITLE_DO by dropping GET_.
		/// FLOWER_TITLE_EUIQP_CHANGE_NOTI below spells EUIQP, while EQUIP_FLOWER_TITLE_DO uses
		/// EQUIP, so a search for one spelling misses the other.
		/// </summary>
		public const string MY_FLOWER_TITLE_NOTI="MY_FLOWER_TITLE_NOTI";		
		//装备称号改变
		public const string FLOWER_TITLE_EUIQP_CHANGE_NOTI="FLOWER_TITLE_EUIQP_CHANGE_NOTI";		
		//装备激活
		public const string ACTIVE_FLOWER_TITLE_DO="ACTIVE_FLOWER_TITLE_DO";		
		//装备装备
		public const string EQUIP_FLOWER_TITLE_DO="EQUIP_FLOWER_TITLE_DO";
		
		//副本进度条
		public const string GET_COPY_PROGRESS_DO = "GET_COPY_PROGRESS_DO";
		/// <summary>
		/// The four progress requests here drop GET_ in their replies: GET_COPY_PROGRESS_DO becomes
		/// COPY_PROGRESS_NOTI, and likewise for COPY_BAG_, COPY_ISLAND_ and SEA_. EndsWith on
		/// "COPY_PROGRESS_NOTI" matches only the first, since the others put BAG or ISLAND before
		/// PROGRESS.
		/// </summary>
		public const string COPY_PROGRESS_NOTI = "COPY_PROGRESS_NOTI";
		
		public const string GET_COPY_BAG_PROGRESS_DO = "GET_COPY_BAG_PROGRESS_DO";
		public const string COPY_BAG_PROGRESS_NOTI = "COPY_BAG_PROGRESS_NOTI";
		
		public const string GET_COPY_ISLAND_PROGRESS_DO = "GET_COPY_ISLAND_PROGRESS_DO";
		public const string COPY_ISLAND_PROGRESS_NOTI = "COPY_ISLAND_PROGRESS_NOTI";
		
		public const string GET_SEA_PROGRESS_DO = "GET_SEA_PROGRESS_DO";
		public const string SEA_PROGRESS_NOTI = "SEA_PROGRESS_NOTI";
		
		//尝试进入单人场景 主动发
		public const string ENTER_SINGLE_COPY_DO="ENTER_SINGLE_COPY_DO";
		//进入单人场景
		public const string ENTER_SINGLE_COPY_END="ENTER_SINGLE_COPY_END";
		
		//打开扫荡界面
		public const string OPEN_WIPE_COPY ="OPEN_WIPE_COPY";
		/// <summary>
		/// OPEN_WIPE_COPY is not a prefix of this value. StartsWith on "OPEN_WIPE_" matches both.
		/// </summary>
		public const string OPEN_WIPE_TARGET_ITEM_COPY="OPEN_WIPE_TARGET_ITEM_COPY";
		//副本扫荡
		public const string WIPE_COPY_DO ="WIPE_COPY_DO";
		//副本扫荡完成
		public const string WIPE_COPY_END ="WIPE_COPY_END";
		//副本扫荡奖励
		public const string WIPE_COPY_AWARD_NOTI ="WIPE_COPY_AWARD_NOTI";
		//副本扫荡次数变化
		public const string WIPE_COUNT_CHANGE ="WIPE_COUNT_CHANGE";
		//隐藏提示倒计时窗口
		public const string HIDE_WIPE_WINDOW ="HIDE_WIPE_WINDOW";
		
		//体力
		public const string GET_AWARD_ENTERY_INFO_DO="GET_AWARD_ENTERY_INFO_DO";
		//领取体力
		public const string GAIN_AWARD_ENTERY_DO="GAIN_AWARD_ENTERY_DO";
		/// <summary>
		/// The energy award values spell ENTERY in name and value, while OPEN_AWARD_ENERGY and
		/// AWARD_ENERGY_FINISH use ENERGY. A search for AWARD_ENERGY misses the ENTERY ones.
		/// </summary>
		public const string GAIN_AWARD_ENTERY_END="GAIN_AWARD_ENTERY_END";
		//体力信息通知
		public const string AWARD_ENTERY_INFO_NOTI="AWARD_ENTERY_INFO_NOTI";
		//体力添加
		public const string OPEN_AWARD_ENERGY="OPEN_AWARD_ENERGY";

		//帮派俸禄
		public const string GAIN_AWARD_GANG_DO="GAIN_AWARD_GANG_DO";
		/// <summary>
		/// GAIN_AWARD_GANG_DO has GAIN_AWARD_GANG_END. AWARD_GANG_INFO_NOTI has no GET_ request
		/// beside it, unlike AWARD_ENTERY_INFO_NOTI, whose request sits above.
		/// </summary>
		public const string GAIN_AWARD_GANG_END="GAIN_AWARD_GANG_END";
		public const string AWARD_GANG_INFO_NOTI="AWARD_GANG_INFO_NOTI";
		
		//搜船信息
		public const string GET_FLY_INFO_DO="GET_FLY_INFO_DO";
		/// <summary>
		/// GET_FLY_INFO_DO is answered by FLY_INFO_NOTI. ASK_FLY_DO, GAIN_FLY_DO and START_FLY_DO
		/// have no replies declared beside them.
		/// </summary>
		public const string FLY_INFO_NOTI="FLY_INFO_NOTI";
		public const string ASK_FLY_DO="ASK_FLY_DO";
		public const string GAIN_FLY_DO="GAIN_FLY_DO";
		public const string START_FLY_DO="START_FLY_DO";
		
		//领取体力物品完成
		public const string AWARD_ENERGY_FINISH="AWARD_ENERGY_FINISH";
		
		//删除一个精英副本
		public const string REMOVE_ELITE_BOSS="REMOVE_ELITE_BOSS";
		//新增一个精英
		public const string ADD_ELITE_BOSS="ADD_ELITE_BOSS";
		//打开岛屿奖励
		public const string OPEN_ISLAND_AWARD="OPEN_ISLAND_AWARD";
		
		//领取副本评级奖励
		public const string GAIN_COPY_STAR_AWARD_DO="GAIN_COPY_STAR_AWARD_DO";
		public const string GAIN_COPY_STAR_AWARD_END="GAIN_COPY_STAR_AWARD_END";
		
		//50个兑换码兑换
		public const string RANDOM_SERIAL_NOTI ="RANDOM_SERIAL_NOTI";
		
		//退出副本
		public const string EXIT_SINGLE_COPY_DO="EXIT_SINGLE_COPY_DO";
		//副本过关
		public const string COPY_END_DO="COPY_END_DO";
		/// <summary>
		/// COPY_END_DO has both COPY_END_NOTI and COPY_END_END, and the last contains END twice.
		/// The request is a prefix of neither reply, but StartsWith on "COPY_END_" matches all
		/// three.
		/// </summary>
		public const string COPY_END_NOTI="COPY_END_NOTI";
		public const string COPY_END_END="COPY_END_END";
		
		/// <summary>
		/// Of the eighteen PROCESS_END_ values here, all but PROCESS_END_GANG_BATTLE end in _COPY.
		/// Building PROCESS_END_ plus a kind plus _COPY, as TVT gives PROCESS_END_TVT_COPY, cannot
		/// reach the gang battle value. The 20 and 21 values put an underscore before COPY, unlike
		/// TRY_ENTER_CUR_20COPY.
		/// </summary>
		public const string PROCESS_END_SINGLE_COPY="PROCESS_END_SINGLE_COPY";
		public const string PROCESS_END_TOWER_COPY="PROCESS_END_TOWER_COPY";
		/// <summary>
		/// PROCESS_END_DAY_COPY is not a prefix of PROCESS_END_DAY_FIGHT_COPY, but StartsWith on
		/// "PROCESS_END_DAY_" matches both. The two PROCESS_END_GANG_ values pair the same way.
		/// </summary>
		public const string PROCESS_END_DAY_COPY="PROCESS_END_DAY_COPY";
		public const string PROCESS_END_ELITE_COPY="PROCESS_END_ELITE_COPY";
		public const string PROCESS_END_PVP_COPY="PROCESS_END_PVP_COPY";
		public const string PROCESS_END_WANTED_COPY="PROCESS_END_WANTED_COPY";
		public const string PROCESS_END_DAY_FIGHT_COPY="PROCESS_END_DAY_FIGHT_COPY";
		public const string PROCESS_END_WORLD_BOSS_COPY="PROCESS_END_WORLD_BOSS_COPY";
		public const string PROCESS_END_DA_TI_COPY="PROCESS_END_DA_TI_COPY";
		public const string PROCESS_END_BOAT_FIGHT_COPY="PROCESS_END_BOAT_FIGHT_COPY";
		public const string PROCESS_END_TEAM_COPY="PROCESS_END_TEAM_COPY";
		public const string PROCESS_END_XIUXING_COPY="PROCESS_END_XIUXING_COPY";
		public const string PROCESS_END_PET_COPY="PROCESS_END_PET_COPY";
		public const string PROCESS_END_20_COPY="PROCESS_END_20_COPY";
		public const string PROCESS_END_21_COPY="PROCESS_END_21_COPY";
		public const string PROCESS_END_GANG_COPY="PROCESS_END_GANG_COPY";
		public const string PROCESS_END_GANG_BATTLE="PROCESS_END_GANG_BATTLE";
		public const string PROCESS_END_TVT_COPY="PROCESS_END_TVT_COPY";

		//赏金副本 播放胜利动画 之后飞湍ǖ氖录
		public const string WANTED_PLAY_WIN_ANIMAITON_END="WANTED_PLAY_WIN_ANIMAITON_END";
		/// <summary>
		/// This value and WANTED_PLAY_WIN_ANIMAITON_END above both spell ANIMAITON, so a search for
		/// ANIMATION misses them. EndsWith on "ANIMAITON_END" matches both.
		/// </summary>
		public const string WANTED_ANIMAITON_END="WANTED_ANIMAITON_END";

		
		
		//获取日常副本信息
		public const string GET_DAY_COPY_DO="GET_DAY_COPY_DO";
		/// <summary>
		/// GET_DAY_COPY_DO has GET_DAY_COPY_END and DAY_COPY_NOTI. OPEN_DAY_COPY is a prefix of
		/// OPEN_DAY_COPY_COIN, OPEN_DAY_COPY_STONE and OPEN_DAY_COPY_3 below, so StartsWith on
		/// "OPEN_DAY_COPY" matches all four.
		/// </summary>
		public const string GET_DAY_COPY_END="GET_DAY_COPY_END";
		public const string DAY_COPY_NOTI="DAY_COPY_NOTI";
		public const string OPEN_DAY_COPY="OPEN_DAY_COPY";

		//领取评分奖励
		public const string GET_DAY_COPY_AWARD_DO="GET_DAY_COPY_AWARD_DO";
		/// <summary>
		/// GET_DAY_COPY_AWARD_DO begins with GET_DAY_COPY_, so StartsWith on "GET_DAY_COPY" matches
		/// this award pair along with the list pair above.
		/// </summary>
		public const string GET_DAY_COPY_AWARD_END="GET_DAY_COPY_AWARD_END";
		//点击扫荡按钮
		public const string OPEN_DAY_FIGHT="OPEN_DAY_FIGHT";
		//继续日常副本 活动 继续打
		public const string FIGHT_COPY_AGAIN="FIGHT_COPY_AGAIN";
		
		public const string OPEN_DAY_COPY_COIN="OPEN_DAY_COPY_COIN";
		//打开道念副本
		public const string OPEN_DAY_COPY_STONE="OPEN_DAY_COPY_STONE";
		//打开时之塔 NO 13
		public const string OPEN_DAY_COPY_3="OPEN_DAY_COPY_3";
		//一键扫荡
		public const string OPEN_DAY_FIGHT_ONE_KEY="OPEN_DAY_FIGHT_ONE_KEY";
		//打开副本列表
		public const string OPEN_DAY_FIGHT_LIST ="OPEN_DAY_FIGHT_LIST";

		//连续签到
		public const string OPEN_SIGN="OPEN_SIGN";
		
		//王老虎拉霸文}
		public const string OPEN_LABA="OPEN_LABA";
		
		//掉落宠物玩法
		public const string OPEN_DROP_PET="OPEN_DROP_PET";
		//点击掉落宠物玩法左边按钮 显示第一个界面
		public const string OPEN_FIRST="OPEN_FIRST";
		
		//任务堆放领取图片界面
		public const string OPEN_POP_IMAGE="OPEN_POP_IMAGE";

		//打开一键强化界面
		public const string OPEN_STRONG="OPEN_STRONG";

		//打开使用飞剑界面
		public const string OPEN_FLY="OPEN_FLY";
		//打开物品拾取
		public const string OPEN_ITEM_PICK="OPEN_ITEM_PICK";
		//拾取提示
		public const string OPEN_PAY_NOTICE="OPEN_PAY_NOTICE";
		//攻防提示窗
		public const string OPEN_ATTR="OPEN_ATTR";
		
		//显示活动提示界面
		public const string SHOW_ACT_NOTICE="SHOW_ACT_NOTICE";
		
		//初始化世界boss副本
		public const string DO_INIT_WORLD_BOSS_COPY="DO_INIT_WORLD_BOSS_COPY";
		
		//尝试进入世界boss副本
		public const string TRY_ENTER_WORLD_BOSS_COPY="TRY_ENTER_WORLD_BOSS_COPY";
		//答题副本 尝试答题
		public const string TRY_ENTER_ANSWER_COPY="TRY_ENTER_ANSWER_COPY";
		//答题副本初始化
		public const string DO_INIT_ANSWER_COPY="DO_INIT_ANSWER_COPY";
		//初始化100层副本
		public const string DO_INIT_FLOOR_100_COPY ="DO_INIT_FLOOR_100_COPY";

		/// <summary>
		/// FLOOR_100_COPY_ENTER_NOTI and FLOOR_100_COPY_END share FLOOR_100_COPY with
		/// DO_INIT_FLOOR_100_COPY. The METER_100 values below follow the same pattern, so
		/// FLOOR_100_COPY_END becomes METER_100_COPY_END by swapping one word. UPDATE_100_DATE_DO
		/// fits neither group.
		/// </summary>
		public const string FLOOR_100_COPY_ENTER_NOTI="FLOOR_100_COPY_ENTER_NOTI";

		public const string FLOOR_100_COPY_END ="FLOOR_100_COPY_END";
		//更新重发第几个了
		public const string UPDATE_100_DATE_DO ="UPDATE_100_DATE_DO";
		
		/// <summary>
		/// EndsWith on "_ENTER_NOTI" catches this value and the FLOOR_100, METER_100 and BOSS_COPY
		/// enter values. ANSWER_COPY_ENTER_SCENE_NOTI and ACTIVITY_COPY_ENTER_SCENE_NOTI put SCENE_
		/// before _NOTI and fall outside that test.
		/// </summary>
		public const string CAMPUS_ACTIVITY_ENTER_NOTI="CAMPUS_ACTIVITY_ENTER_NOTI";

		//初始化100米副本 ( 小游戏 )
		public const string DO_INIT_METER_100_COPY="DO_INIT_METER_100_COPY";
		
		public const string METER_100_COPY_ENTER_NOTI="METER_100_COPY_ENTER_NOTI";

		public const string METER_100_COPY_END ="METER_100_COPY_END";
		
		// 6 troll boss
		public const string BOSS_COPY_PROGRESS_NOTI="BOSS_COPY_PROGRESS_NOTI";
		public const string BOSS_COPY_ENTER_NOTI ="BOSS_COPY_ENTER_NOTI";
		
		//复活
		public const string TEAM_COPY_REVIVE_DO="TEAM_COPY_REVIVE_DO";
		//托管自动复活
		public const string TEAM_COPY_REVIVE_AUTO_DO="TEAM_COPY_REVIVE_AUTO_DO";
		//其他成员复活通知
		public const string TEAM_COPY_REVIVE_NOTI="TEAM_COPY_REVIVE_NOTI";
		// team_copy_revive_END
		public const string TEAM_COPY_REVIVE_END="TEAM_COPY_REVIVE_END";
		//组队副本 复活时间倒数
        public const string TEAM_COPY_REVIVE_COUNTDOWN="TEAM_COPY_REVIVE_COUNTDOWN";

		//组队副本 加载进度条
		public const string TEAM_COPY_LOADING_PROGRESS_DO="TEAM_COPY_LOADING_PROGRESS_DO";
		/// <summary>
		/// TEAM_COPY_LOADING_PROGRESS_DO and this value differ only in the last word. StartsWith on
		/// "TEAM_COPY_" gathers the revive, loading and net state values alike.
		/// </summary>
		public const string TEAM_COPY_LOADING_PROGRESS_NOTI="TEAM_COPY_LOADING_PROGRESS_NOTI";

        //组队副本 更新网络状态
        public const string TEAM_COPY_UPDATE_NETSTATE_NOTI="TEAM_COPY_UPDATE_NETSTATE_NOTI";
		
		//查看战斗信息详情
		public const string GET_BATTLE_FIGHT_INFO_DO="GET_BATTLE_FIGHT_INFO_DO";
		//详情详情
		public const string BATTLE_FIGHT_INFO_NOTI="BATTLE_FIGHT_INFO_NOTI";
		//自己信息更新
		public const string MY_FIGHT_INFO_NOTI="MY_FIGHT_INFO_NOTI";

		//退出红名boss副本
		public const string EXIT_WORLD_BOSS="EXIT_WORLD_BOSS";
		
		//副本复活信息请求
		public const string SINGLE_COPY_REVIVE_DO="SINGLE_COPY_REVIVE_DO";
		public const string SINGLE_COPY_REVIVE_END="SINGLE_COPY_REVIVE_END";
		//单怪推进
		public const string SINGLE_COPY_REVIVE_FINISH="SINGLE_COPY_REVIVE_FINISH";
        /// <summary>
        /// SINGLE_COPY_REVIVE_ has FINISH and CANCEL values as well as DO and END. The PART_ pair
        /// below puts PART_ after SINGLE_COPY_, so StartsWith on "SINGLE_COPY_REVIVE" excludes it
        /// while StartsWith on "SINGLE_COPY_" includes it.
        /// </summary>
        public const string SINGLE_COPY_REVIVE_CANCEL="SINGLE_COPY_REVIVE_CANCEL";
        //分部推进（金银岛副本类型，九命猫）
        public const string SINGLE_COPY_PART_REVIVE_FINISH="SINGLE_COPY_PART_REVIVE_FINISH";
        public const string SINGLE_COPY_PART_REVIVE_CANCEL="SINGLE_COPY_PART_REVIVE_CANCEL";

		
		//修行场副本消息
		public const string GET_XIUXING_COPY_INFO_DO="GET_XIUXING_COPY_INFO_DO";
		/// <summary>
		/// This value answers GET_XIUXING_COPY_INFO_DO by dropping GET_. ENTER_XIUXING_COPY_DO
		/// differs from ENTER_SINGLE_XIUXING_COPY_DO below by SINGLE_, and neither is a prefix of
		/// the other.
		/// </summary>
		public const string XIUXING_COPY_INFO_NOTI="XIUXING_COPY_INFO_NOTI";
		public const string ENTER_XIUXING_COPY_DO="ENTER_XIUXING_COPY_DO";

		//尝试个人进入修行场副本
		public const string ENTER_SINGLE_XIUXING_COPY_DO="ENTER_SINGLE_XIUXING_COPY_DO";
		//个人进进入修行场副本成功
		public const string ENTER_SINGLE_XIUXING_COPY_END="ENTER_SINGLE_XIUXING_COPY_END";
		//队伍进进入修行场副本成功
		public const string ENTER_TEAM_XIUXING_COPY_END="ENTER_TEAM_XIUXING_COPY_END";

		//修行场副本顺利通过
		public const string XIUXING_COPY_PASS_SUCCESS="XIUXING_COPY_PASS_SUCCESS";
		
		//开始下一场纯种场副本
		public const string GOTO_NEXT_SINGLE_XIUXING_COPY="GOTO_NEXT_XIUXING_COPY";
		//重新开始修行场副本 client/server
		public const string START_NEW_XIUXING_COPY="RESTART_XIUXING_COPY";
		/// <summary>
		/// START_NEW_XIUXING_COPY above has the value RESTART_XIUXING_COPY, while this failure
		/// value keeps the START_NEW name, so the two values do not share a stem. Likewise,
		/// GOTO_NEXT_SINGLE_XIUXING_COPY above has the value GOTO_NEXT_XIUXING_COPY, without
		/// SINGLE_.
		/// </summary>
		public const string START_NEW_XIUXING_COPY_FAILED="START_NEW_XIUXING_COPY_FAILED";
		//保存修行场副本奖励				//简易界面同步
		public const string SAVE_XIUXING_COPY_REWARD="SAVE_XIUXING_COPY_REWARD";
		/// <summary>
		/// The value says REWARD where the name says AWARDS. It follows the word used in
		/// SAVE_XIUXING_COPY_REWARD above, not the field name.
		/// </summary>
		public const string CLEAR_XIUXING_COPY_AWARDS="CLEAR_XIUXING_COPY_REWARD";
		/// <summary>
		/// This value keeps its name, unlike CLEAR_XIUXING_COPY_AWARDS above. StartsWith on
		/// "CLEAR_XIUXING_COPY_" matches both.
		/// </summary>
		public const string CLEAR_XIUXING_COPY_RECORDS = "CLEAR_XIUXING_COPY_RECORDS";
		//退出副本
		public const string EXIT_XIUXING_COPY="EXIT_XIUXING_COPY";
		//打开修行场副本信息界面
		public const string TRY_OPEN_XIUXING_MEDIATOR_IN_COPY="TRY_OPEN_XIUXING_MEDIATOR_IN_COPY";
		public const string TRY_OPEN_XIUXING_MEDIATOR_IN_TEAM="TRY_OPEN_XIUXING_MEDIATOR_IN_TEAM";

		//editor debug 修行场副本
		public const string PASS_XIUXING_COPY_PART_IN_EDITOR="PASS_XIUXING_COPY_PART_IN_EDITOR";
		
		//神宠副本
		public const string GET_PET_COPY_INFO_DO="GET_PET_COPY_INFO_DO";
		public const string PET_COPY_INFO_NOTI="PET_COPY_INFO_NOTI";
		public const string REFRESH_PET_COPY_DO="REFRESH_PET_COPY_DO";
		

		//大赛
		public const string JOIN_DA_TI="JOIN_DA_TI";
		
		//大赛答题 应言了题目
		public const string ANSWER_DATE_DO="ANSWER_DATE_DO";
        //获取某个玩家所有对的答案
        public const string GET_MY_RIGHT_ANSWER_DATE_DO="GET_MY_RIGHT_ANSWER_DATE_DO";

		/// <summary>
		/// This value answers GET_MY_RIGHT_ANSWER_DATE_DO by dropping GET_. The answer values here
		/// all say DATE in both name and value.
		/// </summary>
		public const string MY_RIGHT_ANSWER_DATE_NOTI="MY_RIGHT_ANSWER_DATE_NOTI";
		
		public const string ANSWER_DATE_NOTI="ANSWER_DATE_NOTI";
        //完成答题 进入下一关倒计时
        public const string ANSWER_COPY_ENTER_SCENE_NOTI="ANSWER_COPY_ENTER_SCENE_NOTI";
        //自己点击answe
        public const string MY_DA_TI_SELECT_ANSWER="MY_DA_TI_SELECT_ANSWER";
        
        /// <summary>
        /// ANSWER_COPY_ENTER_SCENE_NOTI above and this value share the tail COPY_ENTER_SCENE_NOTI,
        /// so EndsWith on that tail matches both.
        /// </summary>
        public const string ACTIVITY_COPY_ENTER_SCENE_NOTI="ACTIVITY_COPY_ENTER_SCENE_NOTI";

		//帮派获取技能信息
		public const string GET_SKILL_LIST_DO ="GET_SKILL_LIST_DO";
		public const string GET_SKILL_LIST_END ="GET_SKILL_LIST_END";

		//升级技能
		public const string UP_SKILL_DO = "UP_SKILL_DO";
		//阶级技能
		public const string RANK_UP_SKILL_DO = "RANK_UP_SKILL_DO";
		//通知
		public const string SKILL_INFO_NOTI = "SKILL_INFO_NOTI";
		public const string SKILL_LEVEL_UP_END = "SKILL_LEVEL_UP_END";
		//技能改变
		public const string EQUIP_SKILL_CHANGE = "EQUIP_SKILL_CHANGE";
		
		//新帮派功能
		//帮派新功能
		public const string ACTIVE_MG_SKILL_DO="ACTIVE_MG_SKILL_DO";
		public const string SET_MG_SKILL_DO="SET_MG_SKILL_DO";
		public const string LEVEL_MG_SKILL_DO="LEVEL_MG_SKILL_DO";
		
		public const string GET_OPEN_SKILL_DO = "GET_OPEN_SKILL_DO";
		public const string GET_OPEN_SKILL_END = "GET_OPEN_SKILL_END";
		public const string OPEN_SKILL_NOTI = "OPEN_SKILL_NOTI";
		public const string NEW_SKILL_OPEN ="NEW_SKILL_OPEN";
		
		public const string CLEAR_NEW_GET_SKILL="CLEAR_NEW_GET_SKILL";
		public const string SET_SKILL_DO="SET_SKILL_DO";
		public const string SET_SKILL_END="SET_SKILL_END";
		
		public const string CLEAR_NEW_SKILL="CLEAR_NEW_SKILL";


		//开服排行榜
		public const string GET_KAI_FU_RANK_NAME_DO="GET_KAI_FU_RANK_NAME_DO";
		public const string KAI_FU_RANK_NAME_NOTI="KAI_FU_RANK_NAME_NOTI";

		//点击写邮件按钮，打开一个写邮件的界面
		public const string OPEN_WRITE_MAIL="OPEN_WRITE_MAIL";
		//客户端提交发送的邮件内容，ＭＳＧ发送
		public const string SEND_MAIL_DO="SEND_MAIL_DO";
		public const string SEND_MAIL_END="SEND_MAIL_END";

		//开服活动领取
		public const string GET_SERVER_PRAY_DO="GET_PRAY_DO";
		/// <summary>
		/// The request above is named GET_SERVER_PRAY_DO but its value is GET_PRAY_DO, without
		/// SERVER_. Only this reply and the next two carry SERVER_ in their values.
		/// </summary>
		public const string SERVER_PRAY_NOTI="SERVER_PRAY_NOTI";
		public const string START_SERVER_PRAY_DO="START_SERVER_PRAY_DO";
		public const string SERVER_PRAY_ANI_END="SERVER_PRAY_ANI_END";

		//阅读一个邮件
		public const string READ_MAIL_DO="READ_MAIL_DO";
		public const string READ_MAIL_END="READ_MAIL_END";

		//阅读邮件列表
		public const string READ_MAIL_LIST_DO="READ_MAIL_LIST_DO";
		public const string MAIL_NOTI="MAIL_NOTI";
		//领取附件
		public const string GET_MAIL_DO="GET_MAIL_DO";
		
		public const string GET_MAIL_END="GET_MAIL_END";

		public const string READ_MAIL_NOTI="READ_MAIL_NOTI";
		//收取附件
		public const string GET_READ_MAIL_DO="GET_READ_MAIL_DO";

		
		//点击进入某岛
		public const string GET_BOTTLE_DO="GET_BOTTLE_DO";
		//获取三十个信息
		public const string BOTTLE_INFO_NOTI="BOTTLE_INFO_NOTI";
		//扔瓶子
		public const string THROW_BOTTLE_DO="THROW_BOTTLE_DO";
		//尝试捡瓶子
		public const string OPEN_BOTTLE_DO="OPEN_BOTTLE_DO";
		public const string OPEN_BOTTLE_INFO_NOTI="OPEN_BOTTLE_INFO_NOTI";
		public const string THROW_BOTTLE_END="THROW_BOTTLE_END";
		
		
		public const string SURE_OPEN_BOTTLE_DO="SURE_OPEN_BOTTLE_DO";
		public const string SURE_OPEN_BOTTLE_END="SURE_OPEN_BOTTLE_END";
		//退订捡瓶子
		public const string CANCEL_OPEN_BOTTLE_DO="CANCEL_OPEN_BOTTLE_DO";
		public const string CANCEL_OPEN_BOTTLE_END="CANCEL_OPEN_BOTTLE_END";
		
		//购买酒
		public const string BUY_WINE_DO="BUY_WINE_DO";
		public const string BUY_WINE_END="BUY_WINE_END";
		
		//领取酒
		public const string DRAW_WINE_DO="DRAW_WINE_DO";
		public const string DRAW_WINE_END="DRAW_WINE_END";
		
		public const string WINE_LIMIT_CHANGE_NOTI="WINE_LIMIT_CHANGE_NOTI";
	
		
		
		
		public const string WINE_ATTR_CHANGE_NOTI="WINE_ATTR_CHANGE_NOTI";
		
		/// <summary>
		/// The value is DOLL_ICON_COUNT_CHANGE_NOTI; only the field name says ITEM.
		/// </summary>
		public const string DOLL_ITEM_CHANGE_NOTI="DOLL_ICON_COUNT_CHANGE_NOTI";
		
	
		//蜃妖副本 倒计时
		public const string WG_COPY_TIME="WG_COPY_TIME";
		//蜃妖属性
		public const string WG_MONSTER_ATTR="WG_MONSTER_ATTR";
		public const string WG_CUR_HP_ATTR="WG_CUR_HP_ATTR";
		//人物属性
		public const string WG_HOST_ATTR="WG_HOST_ATTR";
		//是否发现了蜃妖
		public const string WG_DETECTED="WG_DETECTED";
		
		//获取任务
		public const string FETCH_TASK_LIST_DO="FETCH_TASK_LIST_DO";
		public const string FETCH_TASK_LIST_END="FETCH_TASK_LIST_END";
		//accept task 接收
		public const string ACCEPT_TASK_DO="ACCEPT_TASK_DO";
		//commit_task 交付
		public const string COMMIT_TASK_DO="COMMIT_TASK_DO";
		public const string COMMIT_TASK_DIRECT_DO="COMMIT_TASK_DIRECT_DO";
		//adbaon_task 放弃
		public const string ABADON_TASK_DO="ABADON_TASK_DO";
		//talk to npc 
		public const string TALK_NPC_TASK_DO="TALK_NPC_TASK_DO";
		public const string TALK_NPC_TASK_MAGIC_DO = "TALK_NPC_TASK_MAGIC_DO";
		public const string REFRSH_TASK_DO="REFRSH_TASK_DO";
		
		public const string ACCEPT_TASK_END="ACCEPT_TASK_END";
		//commit_task 交付
		public const string COMMIT_TASK_END="COMMIT_TASK_END";
		//comple完成
		public const string COMPLETE_TASK_END="COMPLETE_TASK_END";


		//赏金相关 begin
		public const string  GET_WANTED_TASK_DO = "GET_WANTED_TASK_DO";
		public const string  GET_WANTED_TASK_END = "GET_WANTED_TASK_END";
		public const string  WANTED_TASK_NOTI = "WANTED_TASK_NOTI";
		
		//重置赏金
		public const string  RESET_WANTED_TASK_DO = "RESET_WANTED_TASK_DO";
		//购买赏金
		public const string  BUY_WANTED_TASK_DO = "BUY_WANTED_TASK_DO";
		
		//重置探险
		public const string RESET_RISK_TASK_DO = "RESET_RISK_TASK_DO";
		//重置探险
		public const string RESET_ELITE_DO = "RESET_ELITE_DO";
		//重置探险
		public const string RESET_GANG_TASK_DO = "RESET_GANG_TASK_DO";

		
		public const string TASK_INFO_NOTI = "TASK_INFO_NOTI";
		
		public const string TASK_PROGRESS_CHANGE = "TASK_PROGRESS_CHANGE";


		
		//找到具体主线任务的目标 找到交付人、寻路到npc位置 , 如果是杀怪更特殊
		public const string MAIN_TASK_FIND_TAEGET = "MAIN_TASK_FIND_TAEGET";
		//自动跳转到 任务的具体分页
		public const string TRY_OPEN_TASK_TAP  = "TRY_OPEN_TASK_TAP";
		//尝试找到活动标签
		public const string TRY_OPEN_ACTIVITY  = "TRY_OPEN_ACTIVITY";
		public const string TRY_OPEN_ALIVE  = "TRY_OPEN_ALIVE";
		public const string TRY_OPEN_ACHIEVE = "TRY_OPEN_ACHIEVE";

		
		//活跃度
		public const string OPEN_ALIVE_AWARD = "OPEN_ALIVE_AWARD";
		public const string ALIVE_INFO_NOTI = "ALIVE_INFO_NOTI";
		public const string GET_ALIVE_INFO_DO = "GET_ALIVE_INFO_DO";
		public const string GAIN_ALIVE_AWARD_DO = "GAIN_ALIVE_AWARD_DO";

		//获取地图刷新的NPC
		public const string  GET_CITY_REFRESH_NPC_DO = "GET_CITY_REFRESH_NPC_DO" ;
		public const string CITY_REFRESH_NPC_NOTI = "CITY_REFRESH_NPC_NOTI";
		public const string  GET_CITY_REFRESH_NPC_END = "GET_CITY_REFRESH_NPC_END" ;
		
		public const string  REMOVE_TASK_NEW_NOTICE = "REMOVE_TASK_NEW_NOTICE" ;

		
		
		//打开界面的时候检测到有任务可以接
		public const string SHOW_TASK_PROMPT="SHOW_TASK_PROMPT";

		//保存当前正在commiit的任务完成状态，客户端暂时使用，解决服务器异步问题
		public const string SAVE_COMMIT_TASKID="SAVE_COMMIT_TASKID";
		
		public const string SHOW_PET_DRAW_AWARD="SHOW_PET_DRAW_AWARD";
		
		public const string HIDE_PET_DRAW_AWARD="HIDE_PET_DRAW_AWARD";

		//神宠获得奖励动画播放完成
		public const string PET_DRAW_AWARD_COMPLETE="PET_DRAW_AWARD_COMPLETE";
		//神宠特效动画播放完成
		public const string PET_DRAW_EFFECT_COMPLETE="PET_DRAW_EFFECT_COMPLETE";





		//药剂相关
		public const string GET_ROLE_BUFF_DO="GET_ROLE_BUFF_DO";
		public const string GET_ROLE_BUFF_END="GET_ROLE_BUFF_END";
		public const string ROLE_BUFF_NOTI="ROLE_BUFF_NOTI";
		public const string DELETE_ROLE_BUFF_DO="DELETE_ROLE_BUFF_DO";
		public const string BAG_MEDIATOR_HIDE="BAG_MEDIATOR_HIDE";
		public const string ROLE_BUFF_DELETE_NOTI="ROLE_BUFF_DELETE_NOTI";
		
		//显示相应的Buff
		public const string OPEN_BUFF_BY_BUFFID="OPEN_BUFF_BY_BUFFID";
		public const string FLASK_BUFF_ICON="FLASK_BUFF_ICON";
		public const string TRY_OPEN_GANG_BUSINESS="TRY_OPEN_GANG_BUSINESS";
        public const string TRY_OPEN_GANG_DONATE="TRY_OPEN_GANG_DONATE";
		//设置K.V值
		public const string SET_CLIENT_KV_DO="SET_CLIENT_KV_DO";
		public const string SET_CLIENT_KV_END="SET_CLIENT_KV_END";

		//改变音乐/声音
		public const string SYSTEM_MUSIC_CHANGE="SYSTEM_MUSIC_CHANGE";
		public const string SYSTEM_VOLUME_CHANGE="SYSTEM_VOLUME_CHANGE";
		
		//购买属性
		public const string TRY_BUY_ENERGY="TRY_BUY_ENERGY";
		public const string TRY_BUY_AOYI="TRY_BUY_AOYI";
		public const string TRY_BUY_MAGIC="TRY_BUY_MAGIC";
		public const string TRY_BUY_GOLD="TRY_BUY_GOLD";
		public const string TRY_BUY_COIN="TRY_BUY_COIN";
		public const string OPEN_BUY_COIN="OPEN_BUY_COIN";
		
		public const string TRY_BUY_BOAT="TRY_BUY_BOAT";
		
		public const string OPEN_NEW_SYSTEM_OPEN="OPEN_NEW_SYSTEM_OPEN";
		public const string OPEN_PET_FIRST_AWARD="OPEN_PET_FIRST_AWARD";
		
		public const string BUY_AO_YI_DO="BUY_AO_YI_DO";
		public const string BUY_ENERGY_DO="BUY_ENERGY_DO";
		public const string BUY_MAGIC_DO="BUY_MAGIC_DO";
		public const string BUY_COIN_DO="BUY_COIN_DO";
		
		public const string OPEN_GET_COIN="OPEN_GET_COIN";
		
		
		//购买属性
		public const string OPEN_BUY_ATTRI="OPEN_BUY_ATTRI";
		//贝里扭蛋界面打开
		public const string OPEN_ATTR_GET="OPEN_ATTR_GET";
		public const string BUY_ATTRI_END="BUY_ATTRI_END";
		//主角属性发生改变
		public const string ROLE_ATTR_CHANGE = "ROLE_ATTR_CHANGE";
		//战力发生改变
		public const string ROLE_POWER_CHANGE = "ROLE_POWER_CHANGE";

		//播放动画
		public const string PLAY_DRAW_MAGIC_FINISH_ANI="PLAY_DRAW_MAGIC_FINISH_ANI";
		
		//打开魔导仪
		public const string OPEN_MAGIC_BY_ID="OPEN_MAGIC_BY_ID";
		
		//打开魔导仪
		public const string OPEN_MAGIC_LOCATE_BY_ID="OPEN_MAGIC_LOCATE_BY_ID";
		//使用通过 vo 打开魔导仪 用于快表
		public const string OPEN_MAGIC_BY_VO="OPEN_MAGIC_BY_VO";
		//设置传送日期
		public const string SET_MAGIC_CHUAN_SONG_DATE= "SET_MAGIC_CHUAN_SONG_DATE";
		
		//client magic 
		public const string CLIENT_START_MAGIC="CLIENT_START_MAGIC";
		public const string CLIENT_COMPLETE_MAGIC="CLIENT_COMPLETE_MAGIC";
		
		//通过传送门传送
		public const string TRANSPORT_WITH_GATE_NPC="TRANSPORT_WITH_GATE_NPC";

		//当前点传送
		public const string TRANSPORT_WITH_PATH_ID="TRANSPORT_WITH_PATH_ID";

		//当前点传送
		public const string OPEN_MAGIC_BOX_NPC="OPEN_MAGIC_BOX_NPC";
		
		//组队显示npc交谈提示框
		public const string START_SHOW_NPC_TALK="START_SHOW_NPC_TALK";
		public const string START_HIDE_NPC_TALK="START_HIDE_NPC_TALK";
		
		//通过npctalk 使用录音
		public const string TRY_NPC_TALK_MAGIC="TRY_NPC_TALK_MAGIC";
		
		//尝试解锁宝箱
		public const string TRY_MAGIC_UNLOCK_BOX="TRY_MAGIC_UNLOCK_BOX";
		//尝试解锁宝箱出错
		public const string TRY_MAGIC_UNLOCK_BOX_FAILED="TRY_MAGIC_UNLOCK_BOX_FAILED";
		//尝试解锁宝箱本任务
		public const string TRY_MAGIC_UNLOCK_BOX_NPC="TRY_MAGIC_UNLOCK_BOX_NPC";
		//尝试使用心之碎片
		public const string TRY_MAGIC_XIN_ZHI_SUI_PIAN="TRY_MAGIC_XIN_ZHI_SUI_PIAN";
		//打开魔导仪 心灵之宇
		public const string TRY_MAGIC_XIN_LING_ZHI_YU="TRY_MAGIC_XIN_LING_ZHI_YU";

		//尝试打开魔导仪 说话来做任务 一次性的记录
		public const string TRY_MAGIC_TALK="TRY_MAGIC_TALK";
		//操系魔导仪 说话来做任务 心灵说话r永久记录
		public const string TRY_MAGIC_HEART_TALK="TRY_MAGIC_HEART_TALK";
		//尝试寻路
		public const string TRY_MAGIC_FIND_PATH="TRY_MAGIC_FIND_PATH";

		//显示魔导仪获取界面
		public const string OPEN_DRAW_MAGIC_BY_ID="OPEN_DRAW_MAGIC_BY_ID";
		
		//使用魔导仪
		public const string USE_MAGIC_DO="USE_MAGIC_DO";
		public const string USE_MAGIC_END="USE_MAGIC_END";
		public const string USE_MAGIC_FAILED="USE_MAGIC_FAILED";
		public const string USE_MAGIC_END_NOTI="USE_MAGIC_END_NOTI";
		
		//获取宝箱られ道具
		public const string GET_MAGIC_BOX_LIST_DO="GET_MAGIC_BOX_LIST_DO";
		public const string GET_MAGIC_BOX_LIST_END="GET_MAGIC_BOX_LIST_END";
		public const string MAGIC_BOX_LIST_NOTI="MAGIC_BOX_LIST_NOTI";
		
		//充值宝箱道具
		public const string REFRESH_MAGIC_BOX_LIST="REFRESH_MAGIC_BOX_LIST";
		//尝试打开宝箱
		public const string OPEN_MAGIC_BOX_DO="OPEN_MAGIC_BOX_DO";
		//打开宝箱结束Return
		public const string OPEN_MAGIC_BOX_END="OPEN_MAGIC_BOX_END";
		
		//打开宝箱界面
		public const string OPEN_MAGIC_BOX_UI="OPEN_MAGIC_BOX_UI";
		
		//获取一次性宝箱道具表（后台没有刷新宝箱道具）
		public const string GET_ONCE_BOX_LIST_DO="GET_ONCE_BOX_LIST_DO";
		public const string GET_ONCE_BOX_LIST_END="GET_ONCE_BOX_LIST_END";
		public const string ONCE_BOX_LIST_NOTI="ONCE_BOX_LIST_NOTI";

		//点击宝箱 通知客户端直接打开再说
		public const string OPEN_ONCE_BOX_END="OPEN_ONCE_BOX_END";
		
		// C-->S 删除目前视野中其他角色(船位置改变，旧位置角色隐藏掉)
		public const string TRY_SHOW_OTHER_PLAYER = "TRY_SHOW_OTHER_PLAYER";	
		// C-->S 重新添加目前视野中其他角色(船位置改变，旧位置角色隐藏掉)
		public const string TRY_HIDE_OTHER_PLAYER = "TRY_HIDE_OTHER_PLAYER";	
		// S-->C 刷新视野中其他角色(船角色可见物品改变)
		public const string REFRESH_OTHER_PLAYER_VISUAL = "REFRESH_OTHER_PLAYER_VISUAL";	
		// S-->C 刷新视野中其他角色称号(船角色可见物品改变)
		public const string REFRESH_TITLE_VISUAL = "REFRESH_TITLE_VISUAL";	
		// S-->C 刷新视野中其他角色宠物(船角色可见物品改变)
		public const string REFRESH_FOLLOW_PET_VISUAL = "REFRESH_FOLLOW_PET_VISUAL";	
		// S-->C 刷新视野中其他角色灵守(船角色可见物品改变)
		public const string REFRESH_FOLLOW_LINGSHOU_VISUAL = "REFRESH_FOLLOW_LINGSHOU_VISUAL";	
		// S-->C 点击船角色
		public const string ON_CLICK_OTHER_PLAYER = "ON_CLICK_OTHER_PLAYER";	
		
		//是否使用引导ID的魔导仪
		public const string SET_USED_GUIDE_ID_DO="SET_USED_GUIDE_ID_DO";
		//获取魔导仪使用次数信息
		public const string GET_MAGIC_USE_TIMES_DO="GET_MAGIC_USE_TIMES_DO";
		
		//魔导仪使用次数信息通知
		public const string GET_MAGIC_USE_TIMES_END="GET_MAGIC_USE_TIMES_END";
		
		//魔导仪使用次数信息通知
		public const string MAGIC_USE_TIMES_NOTI="MAGIC_USE_TIMES_NOTI";
		
		public const string CONTINUE_CURRENT_MAGIC_NOTI="CONTINUE_CURRENT_MAGIC_NOTI";

		//聊天系统
		//发布聊天
		public const string CHAT_DO="CHAT_DO";

		//聊天notify
		public const string CHAT_2_ClIENT_NOTI="CHAT_2_ClIENT_NOTI";
		
		//私聊通知
		public const string PRIVATE_CHAT_2_ClIENT_NOTI="PRIVATE_CHAT_2_ClIENT_NOTI";
		
		//客户端开启聊天信息接收
		public const string START_RECEIVE_CHAT_DO="START_RECEIVE_CHAT_DO";
		//客户端关闭聊天信息接收
		public const string END_RECEIVE_CHAT_DO="END_RECEIVE_CHAT_DO";

		//打开聊天面板
		public const string OPEN_CHAT_INVITE="OPEN_CHAT_INVITE";
		
		//喇叭
		public const string LA_BA_NOTI="LA_BA_NOTI";
		
		public const string LA_BA_END="LA_BA_END";
		
		public const string ADD_SYSTEM_MSG_IN_CHAT="ADD_SYSTEM_MSG_IN_CHAT";

		//获取最近50条消息
		public const string  GET_LAST_50_CHAT_LIST_DO="GET_LAST_50_CHAT_LIST_DO";

		//消息通知
		public const string LAST_50_CHAT_MSG_NOTI="LAST_50_CHAT_MSG_NOTI";
		
		//大喇叭公告通知
		public const string SYSTEM_NOTICE_NOTI = "SYSTEM_NOTICE_NOTI";
		//显示
		public const string ADD_NOTICE_SHOW ="ADD_NOTICE_SHOW";
		//聊天
		public const string CHAT_INVITE_STATE_CHANGE ="CHAT_INVITE_STATE_CHANGE";
		
		//通告系
		public const string NOTICE_SHOW = "NOTICE_SHOW";
		public const string NOTICE_UPDATE = "NOTICE_UPDATE";

		//添加一条完成任务的记录通告
		public const string ADD_ONE_COMPLETE_TASK_NOTICE="ADD_ONE_COMPLETE_TASK_NOTICE";

		//添加一条完成任务进度的记录通告
		public const string ADD_ONE_PROGRESS_COMPLETE_TASK_NOTICE="ADD_ONE_PROGRESS_COMPLETE_TASK_NOTICE";
		
		//交付任务的时候弹出显示任务奖励
		public const string SHOW_COMMIT_TASK_AWARD="SHOW_COMMIT_TASK_AWARD";
		
		//mideator切换时候的事件
		public const string HIDE_HEAD_CHAT="HIDE_HEAD_CHAT";
		//mideator切换时候的事件
		public const string SHOW_HEAD_CHAT="SHOW_HEAD_CHAT";
		
		public const string TEST ="TEST";
		
		//大地图
		public const string  HIDE_BIG_MAP="HIDE_BIG_MAP";
		//点击大地图某个npc
		public const string ON_CLICK_MAP_NPC ="ON_CLICK_MAP_NPC";
		public const string ON_CLICK_SEA_TAP_NPC ="ON_CLICK_SEA_TAP_NPC";
		
		//点击小地图静态的ｙItem
		public const string ONCLICK_MAP_ITEM_STATIC_NPC = "ONCLICK_MAP_ITEM_STATIC_NPC";
		//点击小地图动态的Item
		public const string ONCLICK_MAP_ITEM_DYNAMIC_NPC = "ONCLICK_MAP_ITEM_DYNAMIC_NPC";	
		//点击小地图人物Item
		public const string ONCLICK_MAP_ITEM_HOST = "ONCLICK_MAP_ITEM_HOST";

		public const string GET_CAMPUS_INFO_NOTI ="GET_CAMPUS_INFO_NOTI";
		public const string GET_CAMPUS_INFO_DO ="GET_CAMPUS_INFO_DO";
		//同学录--
		//开始jg
		public const string START_CAMPUS_GAME_DO ="START_CAMPUS_GAME_DO";
		public const string START_CAMPUS_GAME_END="START_CAMPUS_GAME_END";
		//jg开始
		public const string START_CAMPUS_GAME_NOTI ="START_CAMPUS_GAME_NOTI";
		
		//进入jg
		public const string ENTER_CAMPUS_GAME_DO ="ENTER_CAMPUS_GAME_DO";
		
		//记忆小游戏
		public const string LOOP_END_CAMPUS_GAME_DO="LOOP_END_CAMPUS_GAME_DO";
		//开始记忆
		public const string LOOP_START_GAME_NOTI="LOOP_START_GAME_NOTI";
		//记忆阶段信息
		public const string LOOP_GAME_STATINFO_NOTI="LOOP_GAME_STATINFO_NOTI";
		
		//倒计时时间已用完
		public const string CAMPUS_GAME_COUNT_TIME_DO ="CAMPUS_GAME_COUNT_TIME_DO";		
		public const string CAMPUS_COUNT_TIME_OVER_DO="CAMPUS_COUNT_TIME_OVER_DO";
		
		//结算完成
		public const string END_CAMPUS_GAME_DO ="END_CAMPUS_GAME_DO";
		public const string END_CAMPUS_GAME_NOTI ="END_CAMPUS_GAME_NOTI";
		public const string END_CAMPUS_FANPAI_NOTI ="END_CAMPUS_FANPAI_NOTI";
		public const string END_SMALLGAME_TO_CAMPUS_NOTI ="END_SMALLGAME_TO_CAMPUS_NOTI";
		public const string SHOW_SMALL_GAME_DOING_STATE ="SHOW_SMALL_GAME_DOING_STATE";
		public const string HIDE_SMALL_GAME_DOING_STATE ="HIDE_SMALL_GAME_DOING_STATE";
		
		//刷新命的状态
		public const string UPDATE_PLAYER_LIFE_STAT="UPDATE_PLAYER_LIFE_STAT";

		//随机学院
		public const string RANDOM_CAMPUS_ENTRANCE_DO="RANDOM_CAMPUS_ENTRANCE_DO";
        public const string RANDOM_CAMPUS_ENTRANCE_NOTI="RANDOM_CAMPUS_ENTRANCE_NOTI";
        public const string ENTER_CAMPUS_GRADE_DO="ENTER_CAMPUS_GRADE_DO";
        public const string ENTER_CAMPUS_GRADE_END="ENTER_CAMPUS_GRADE_END";
        public const string CREATE_COPY_TEAM_DO="CREATE_COPY_TEAM_DO";

		//通知city 完成小游戏		
		public const string CAMPUS_SMALLGAME_INSTANCE_END="CAMPUS_SMALLGAME_INSTANCE_END";
		
		//下载资源包完毕 bakcend server 使用
		public const string DOWNLOAD_ASSET_SUCCESS="DOWNLOAD_ASSET_SUCCESS";

		public const string FETCH_SERVER_ZONEINFO_SUCCESS="FETCH_SERVER_ZONEINFO_SUCCESS";
		
		public const string FETCH_SERVER_ZONEINFO_FAILED="FETCH_SERVER_ZONEINFO_FAILED";
		
		public const string FETCH_SERVER_ZONE_GROUP_SUCCESS ="FETCH_SERVER_ZONE_GROUP_SUCCESS";
		
		public const string ALREADY_GET_SERVER_LIST ="ALREADY_GET_SERVER_LIST";

		//同学想-初始化
		public const string CAMPUS_COUNTBOX_INIT_BTN = "CAMPUS_COUNTBOX_INIT_BTN";
		public const string CAMPUS_COUNTBOX_RESET_BTN = "CAMPUS_COUNTBOX_RESET_BTN";
		public const string CAMPUS_COUNTBOX_UPDATE_BTN_LISTENER = "CAMPUS_COUNTBOX_UPDATE_BTN_LISTENER";
		// count_num
		public const string CAMPUS_COUNTBOX_COUNT_NUM = "CAMPUS_COUNTBOX_COUNT_NUM";
		//没命了
		public const string CAMPUS_COUNTBOX_NOLIFE_NOTI = "CAMPUS_COUNTBOX_NOLIFE_NOTI";
		//mediator --- c++动画
		public const string CAMPUS_COUNTBOX_START_ANIMATION_DO = "CAMPUS_COUNTBOX_START_ANIMATION_DO";
		public const string CAMPUS_COUNTBOX_END_ANIMATION_DO = "CAMPUS_COUNTBOX_END_ANIMATION_DO";
		
		//同学录=shape ===
		//通知面板上事物不可点
		public const string CAMPUS_SHAPE_INIT_NOTI = "CAMPUS_SHAPE_INIT_NOTI";
		//改变当前分页
		public const string CAMPUS_SHAPE_QUESTION_NOTI = "CAMPUS_SHAPE_QUESTION_NOTI";
		public const string CAMPUS_SHAPE_TITLE_NOTI = "CAMPUS_SHAPE_TITLE_NOTI";
		//mediator---c++
		public const string CAMPUS_SMALLGAME_OPEN_REQUEST = "CAMPUS_SMALLGAME_OPEN_REQUEST";
		public const string TRY_CAMPUS_SMALLGAME_OPEN_REQUEST = "TRY_CAMPUS_SMALLGAME_OPEN_REQUEST";

		//开始记忆
		public const string CAMPUS_COUNTDOWN_OPEN_REQUEST = "CAMPUS_COUNTDOWN_OPEN_REQUEST";
		//小游戏消息
		public const string CAMPUS_SHAPE_ANSWER_NOTI = "CAMPUS_SHAPE_ANSWER_NOTI";

		//小游戏开始播放 小游戏 属于ＵＩ逻辑	
		public const string CAMPUS_SMALLGAME_PLAY_NOTI = "CAMPUS_SMALLGAME_PLAY_NOTI";

		//c-Campus_GRADE_LEVELUP_NOTI
		public const string CAMPUS_SMALLGAME_GRADE_LEVELUP_NOTI = "CAMPUS_SMALLGAME_GRADE_LEVELUP_NOTI";
		//购买命
		public const string CAMPUS_BUY_LIFE_DO = "CAMPUS_BUY_LIFE_DO";
			
		//NPC触发事件开始
		public const string NPC_EVENT_START = "NPC_EVENT_START";
		//NPC触发事件结束，NPC/NornalNPC
		public const string NPC_EVENT_END = "NPC_EVENT_END";
		//打开NPC面板
		public const string SHOW_NPC_EVENT = "SHOW_NPC_EVENT";
		//关闭NPC面板
		public const string HIDE_NPC_EVENT = "HIDE_NPC_EVENT";
		//处理NPC触发事件并发送给ClientSender
		public const string EXECUTE_NPC_EVENT = "EXECUTE_NPC_EVENT";
		//处理任务NPC对话消息返回给对应的AcceptTask和CommitTask
		public const string NPC_TASK_EVENT_END = "NPC_TASK_EVENT_END";
		//处理了一个NPC交互结束之后，判断是否还有下一个交互动作
		public const string NPC_EVENT_ALL_END = "NPC_EVENT_ALL_END";
		//NPC移动到位执行参数中的移动回调通知
		public const string NPC_EVENT_START_COMPLETE = "NPC_EVENT_START_COMPLETE";
		//NPC跑动开始
		public const string NPC_FIND_START = "NPC_FIND_START";
		//NPC跑动结束
		public const string NPC_FIND_END = "NPC_FIND_END";
		
		//尝试退出游戏
		public const string TRY_QUIT_GAME = "TRY_QUIT_GAME";

		//跑到点004：尝试寻路（寻路到客户端和服务器端同时存在的区域）
		public const string TRY_FIND_PATH = "TRY_FIND_PATH";		
		//跑到点003：尝试寻路（寻路到指定pathId触发区域）
		public const string TRY_FIND_PATH_BY_PATHID = "TRY_FIND_PATH_BY_PATHID";
		//跑到点008：尝试寻路（寻路到指定的副本）
		public const string TRY_FIND_PATH_BY_COPYBAG = "TRY_FIND_PATH_BY_COPYBAG";
		//跑到点006：尝试寻路  寻路到指定类型的NPC位置
		public const string TRY_FIND_PATH_BY_NPC_TYPE = "TRY_FIND_PATH_BY_NPC_TYPE";
		//点击岸上NPC离开时关闭TriggerKey
		public const string FIND_PATH_SUCCESS="FIND_PATH_SUCCESS";
		
		public const string TRIGGER_CUR_NPC_CLICK = "TRIGGER_CUR_NPC_CLICK";

		//触发船员上岸/离岸NPC点击事件的消息
		public const string LANDING_COMPLETE = "LANDING_COMPLETE";
		public const string UNLANDING_COMPLETE = "UNLANDING_COMPLETE";
		
		//离岸回调返回查找到的远帆状态离岸NPC
		public const string LANDING_START = "LANDING_START";
		public const string UNLANDING_START = "UNLANDING_START";

		//上下岸触发请求被锁定
		public const string LANDING_LOCK = "LANDING_LOCK";
		public const string LANDING_UNLOCK = "LANDING_UNLOCK";
		//玩家上岸动作完成
		public const string PLAYER_LANDING_END = "PLAYER_LANDING_END";
		public const string PLAYER_UNLANDING_END = "PLAYER_UNLANDING_END";
		
		public const string PLAYER_FIND_PATH_RUN_START = "PLAYER_FIND_PATH_RUN_START";
		//寻路
		public const string START_TRY_FIND_PATH = "START_TRY_FIND_PATH";

		//回到副本前的场景
		public const string FIND_BACK_SCENE_SUCCESS = "FIND_BACK_SCENE_SUCCESS";
		public const string FIND_BACK_SCENE_FAILED = "FIND_BACK_SCENE_FAILED";
		
		//回到服务器给出的副本所在场景
		public const string GOTO_CURRENT_MAIN_CITY_OR_SEA = "GOTO_CURRENT_MAIN_CITY_OR_SEA";
		//回到进入副前的场景
		public const string GO_BACK_LAST_SCENE = "GO_BACK_LAST_SCENE";
		
		//从任务tab寻路到任务NPC
		public const string TRIGGER_TASK_NPC_CLICK = "TRIGGER_TASK_NPC_CLICK";
		
		public const string ON_NPC_TALK_BTN_CLICK = "ON_NPC_TALK_BTN_CLICK";
		//隐藏npctalkmediator
		public const string TRY_HIDE_NPC_TALK_MEDIATOR = "TRY_HIDE_NPC_TALK_MEDIATOR";
		
		//对话框开启
		public const string SHOW_CAMPUS_NPC_EVENT ="SHOW_CAMPUS_NPC_EVENT";
		
		//显示触发InkKey
		public const string SHOW_TRIGGER_KEY_MASK = "SHOW_TRIGGER_KEY_MASK";
		//隐藏触发InkKey
		public const string HIDE_TRIGGER_KEY_MASK = "HIDE_TRIGGER_KEY_MASK";
		
		//触发寻路
		public const string TRY_FIND_POSITION = "TRY_FIND_POSITION";

		//打断寻路
		public const string TRY_BREAK_PATH_FIND = "TRY_BREAK_PATH_FIND";
		//暂停寻路
		public const string TRY_PAUSE_PATH_FIND = "TRY_PAUSE_PATH_FIND";
		//打断暂停的寻路
		public const string TRY_RESUME_PATH_FIND = "TRY_RESUME_PATH_FIND";
		//打断寻路 全部合并成 1 个
		public const string TRY_STOP_ALL_PATH_FIND = "TRY_STOP_ALL_PATH_FIND";
		
		//弹出提示框
		public const string SHOW_PROMPT = "SHOW_PROMPT";
		
		//3500 npctalk包 打开对话框
		public const string NPC_TALK_START="NPC_TALK_START";
		
		//3501 npctalk包 关闭对话框
		public const string NPC_TALK_END_TALK="NPC_TALK_END_TALK";
		
		//触发guide交谈开始
		public const string GUIDE_TALK_START="GUIDE_TALK_START";
		//3502 npctalk包 打开Guide引导对话框
		public const string NPC_GUIDE_TALK_START ="NPC_GUIDE_TALK_START";
		
		public const string REFRESH_COMON_ATTACK_GUIDE_INTRO="REFRESH_COMON_ATTACK_GUIDE_INTRO";
		//3504 npctalk包 打开再说
		public const string NPC_FUNCTION_TALK_START="NPC_FUNCTION_TALK_START";
		
		// 开启ClientWindow左上角小剧情面板
		public const string SHOW_STORY_TALK = "SHOW_STORY_TALK";
		// 关闭ClientWindow左上角小剧情面板
		public const string HIDE_STORY_TALK = "HIDE_STORY_TALK";
		// 处理副本结束关闭剧情
		public const string HIDE_ALL_STORY_TALK = "HIDE_ALL_STORY_TALK";
		
		// 3511 GuideComplete
		public const string GUIDE_COMPLETE_NOTI ="GUIDE_COMPLETE_NOTI";
		
		// 3512 try open guide front arrow
		public const string TRY_SHOW_GUIDE_ARROW="TRY_SHOW_GUIDE_ARROW";
		//3513 show guide arrow							
		public const string SHOW_GUIDE_ARROW="SHOW_GUIDE_ARROW";
		//3514 ui arrow
		public const string HIDE_GUIDE_ARROW="HIDE_GUIDE_ARROW";

		//隐藏ai
		public const string HIDE_ALL_UI="HIDE_ALL_UI";
		//显示
		public const string  RESUME_ALL_UI = "RESUME_ALL_UI";
		
		//对窗口布局做自动调整
		public const string SCREEN_RESIZE_NOTI="SCREEN_RESIZE_NOTI";

		public const string PLAY_PET_EXP_ADD_TWEEN ="PLAY_PET_EXP_ADD_TWEEN";
		
		//赏金被捉到结束做动画
		public const string WANTED_NPC_RUNAWAY_START="WANTED_NPC_RUNAWAY_START";
		public const string WANTED_NPC_RUNAWAY_END="WANTED_NPC_RUNAWAY_END";
		//treasure map NPC prepare 
		public const string  ON_TREASURE_NPC_READY="ON_TREASURE_NPC_READY";

		
		/// <summary>
		/// Only stages 2 and 4 of the small sequence and 2, 4 and 5 of the big one have a value.
		/// ROLE_RANKUP_ANI_SMALL_ALL_END is declared much further up, next to
		/// ROLE_TALAN_MOVE_CENTER, not with this group.
		/// </summary>
		public const string ROLE_RANKUP_ANI_SMALL_2_END ="ROLE_RANKUP_ANI_SMALL_2_END";
		public const string ROLE_RANKUP_ANI_SMALL_4_END="ROLE_RANKUP_ANI_SMALL_4_END";
		public const string ROLE_RANKUP_ANI_BIG_2_END="ROLE_RANKUP_ANI_BIG_2_END";
		public const string ROLE_RANKUP_ANI_BIG_4_END="ROLE_RANKUP_ANI_BIG_4_END";
		public const string ROLE_RANKUP_ANI_BIG_5_END="ROLE_RANKUP_ANI_BIG_5_END";
		/// <summary>
		/// This value and its WEAPON_ counterpart below spell RANK_UP with an underscore, unlike
		/// the RANKUP of the values around them, so a search for RANKUP does not find them.
		/// </summary>
		public const string ROLE_RANK_UP_ANI_CHANGE_NOTI="ROLE_RANK_UP_ANI_CHANGE_NOTI";
		public const string ROLE_RANKUP_ANI_BIG_ALL_END="ROLE_RANKUP_ANI_BIG_ALL_END";

	


		//武器升星动画
		public const string WEAPON_RANKUP_ANI_SMALL_2_END ="WEAPON_RANKUP_ANI_SMALL_2_END";
		/// <summary>
		/// These use the same stage numbers as the ROLE_RANKUP_ANI values above. Here, though, both
		/// the SMALL and the BIG ALL_END values are declared together in this group.
		/// </summary>
		public const string WEAPON_RANKUP_ANI_SMALL_4_END="WEAPON_RANKUP_ANI_SMALL_4_END";
		public const string WEAPON_RANKUP_ANI_BIG_2_END="WEAPON_RANKUP_ANI_BIG_2_END";
		public const string WEAPON_RANKUP_ANI_BIG_4_END="WEAPON_RANKUP_ANI_BIG_4_END";
		public const string WEAPON_RANKUP_ANI_BIG_5_END="WEAPON_RANKUP_ANI_BIG_5_END";
		public const string WEAPON_RANK_UP_ANI_CHANGE_NOTI="WEAPON_RANK_UP_ANI_CHANGE_NOTI";
		public const string WEAPON_RANKUP_ANI_BIG_ALL_END="WEAPON_RANKUP_ANI_BIG_ALL_END";
		public const string WEAPON_RANKUP_ANI_SMALL_ALL_END="WEAPON_RANKUP_ANI_SMALL_ALL_END";
		//进阶动画
		public const string PET_ENHANCE_ANI_START = "PET_ENHANCE_ANI_START";
		/// <summary>
		/// Enhancement stages are numbered from 0 to 3, unlike the rank-up groups above, whose
		/// first stage is 2.
		/// </summary>
		public const string PET_ENHANCE_ANI_0_END = "PET_ENHANCE_ANI_0_END";
		public const string PET_ENHANCE_ANI_1_END = "PET_ENHANCE_ANI_1_END";
		public const string PET_ENHANCE_ANI_2_END = "PET_ENHANCE_ANI_2_END";
		public const string PET_ENHANCE_ANI_3_END = "PET_ENHANCE_ANI_3_END";
		public const string PET_ENHANCE_ANI_ALL_END = "PET_ENHANCE_ANI_ALL_END";
		public const string PET_ENHANCE_ANI_SATIATION_END = "PET_ENHANCE_ANI_SATIATION_END";
		//突破动画
		public const string PET_RANK_UP_SMALL_END="PET_RANK_UP_SMALL_END";
		public const string PET_RANK_UP_ANI_ALL_END="PET_RANK_UP_ANI_ALL_END";
		public const string PET_RANK_UP_ANI_PRE_END="PET_RANK_UP_ANI_PRE_END";
		public const string PET_RANK_UP_ANI_CHANGE_NOTI="PET_RANK_UP_ANI_CHANGE_NOTI";

		//技能突破动画
		public const string SKILL_RANKUP_ANI_SMALL_0_END="SKILL_RANKUP_ANI_SMALL_0_END";
		/// <summary>
		/// Skill rank-up stages are numbered 0 to 2 in both the small and the big sequence, and
		/// each sequence is closed by its own ALL_END.
		/// </summary>
		public const string SKILL_RANKUP_ANI_SMALL_1_END="SKILL_RANKUP_ANI_SMALL_1_END";
		public const string SKILL_RANKUP_ANI_SMALL_2_END="SKILL_RANKUP_ANI_SMALL_2_END";
		public const string SKILL_RANKUP_ANI_SMALL_ALL_END="SKILL_RANKUP_ANI_SMALL_ALL_END";
		
		public const string SKILL_RANKUP_ANI_BIG_0_END="SKILL_RANKUP_ANI_BIG_0_END";
		public const string SKILL_RANKUP_ANI_BIG_1_END="SKILL_RANKUP_ANI_BIG_1_END";
		public const string SKILL_RANKUP_ANI_BIG_2_END="SKILL_RANKUP_ANI_BIG_2_END";
		public const string SKILL_RANKUP_ANI_BIG_ALL_END="SKILL_RANKUP_ANI_BIG_ALL_END";
		//技能 ，大招突破改变技能的动画
		public const string SKILL_RANKUP_ANI_BIG_ALL_END_PRE="SKILL_RANKUP_ANI_BIG_ALL_END_PRE";

		//摄像机移动
		public const string SKILL_BIG_MOVE_IN="SKILL_BIG_MOVE_IN";
		
		//rename rolescroll
		public const string CREATE_ROLE_SCROLL_READY="CREATE_ROLE_SCROLL_READY";
		
		
		//战斗引导
		//点击攻击
		public const string GUIDE_BATTLE_ATTACK_END="GUIDE_BATTLE_ATTACK_END";
		//引导结束N连击
		public const string GUIDE_BATTLE_ATTACK_ALL_END="GUIDE_BATTLE_ATTACK_ALL_END";
		//点击技能1 
		public const string GUIDE_BATTLE_SKILL_1="GUIDE_BATTLE_SKILL_1";
		//点击技能2
		public const string GUIDE_BATTLE_SKILL_2="GUIDE_BATTLE_SKILL_2";
		//点击技能2
		public const string GUIDE_BATTLE_ATTACK_RELEASED="GUIDE_BATTLE_ATTACK_RELEASED";
		//点击技能2
		public const string GUIDE_BATTLE_JUMP_RELEASED="GUIDE_BATTLE_JUMP_RELEASED";
		public const string GUIDE_BATTLE_BOSS_SP_END ="GUIDE_BATTLE_BOSS_SP_END";
		public const string GUIDE_BATTLE_BIG_SKILL="GUIDE_BATTLE_BIG_SKILL";


		//大招引导
		public const string GUIDE_BATTLE_BIG_SKILL_ATTACK="GUIDE_BATTLE_BIG_SKILL_ATTACK";
		public const string GUIDE_BATTLE_BIGSKILL_RELEASED="GUIDE_BATTLE_BIGSKILL_RELEASED";
		public const string GUIDE_BATTLE_BIGSKILL_PRESSED="GUIDE_BATTLE_BIGSKILL_PRESSED";
		
		public const string GUIDE_BATTLE_CALLSKILL_RELEASED="GUIDE_BATTLE_CALLSKILL_RELEASED";
		public const string GUIDE_BATTLE_CALLSKILL_PRESSED="GUIDE_BATTLE_CALLSKILL_PRESSED";
		
		public const string GUIDE_BATTLE_RELEASE_CALLSKILL="GUIDE_BATTLE_RELEASE_CALLSKILL";
		
		//trigger type guide
		public const string GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1="GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1";
		public const string GUIDE_TRIGGER_TYPE_ISLAND_SCENE="GUIDE_TRIGGER_TYPE_ISLAND_SCENE";
		
		public const string GUIDE_COPY_END ="GUIDE_COPY_END";
		
		public const string GUIDE_BACK_MAIN_CITY ="GUIDE_BACK_MAIN_CITY";
		public const string GUIDE_TRANSPORT_TO_FAIRY_ISLAND="GUIDE_TRANSPORT_TO_FAIRY_ISLAND";
		public const string GUIDE_SHOW_SCENE_UI="GUIDE_SHOW_SCENE_UI";
		
		//notify
		public const string NOTI_SERVER_CONNECT_FAILED = "NOTI_SERVER_CONNECT_FAILED";
		public const string NOTI_SERVER_DISCONNECT = "NOTI_SERVER_DISCONNECT";
		public const string NOTI_SERVER_RECONNECTED="NOTI_SERVER_RECONNECTED";
		/// <summary>
		/// The value drops ON_: it is NOTI_SERVER_RECONNECTED_ROLE_SELECT.
		/// </summary>
		public const string NOTI_SERVER_RECONNECTED_ON_ROLE_SELECT="NOTI_SERVER_RECONNECTED_ROLE_SELECT";
		public const string NOTI_KICKED_OUT="NOTI_KICKED_OUT";
		
		//swf 上的PromptMc被点击了
		public const string NOTI_PROMPT_CLICK="NOTI_PROMPT_CLICK";
		public const string  NOTI_COPYSPOT_CLICK ="NOTI_COPYSPOT_CLICK";
		
		//从游戏返回 服务器失去连接
		public const string BACK_ONLINE_NOTI ="BACK_ONLINE_NOTI";
		
		//接触活动当前明都
		public const string REMOVE_ALL_CARGO_NOTI="REMOVE_ALL_CARGO_NOTI";
		
		//接触活动当前明都
		public const string DISCONNEST_ONLINE_NOTI="DISCONNEST_ONLINE_NOTI";
		
		//TriggerWindow
		public const string GUIDE_DETAIL_0_PREPARE="GUIDE_DETAIL_0_PREPARE";
		public const string GUIDE_DETAIL_1_PREPARE="GUIDE_DETAIL_1_PREPARE";
		
		//guide
		public const string TRY_SEND_GUIDE_START_COND="TRY_SEND_GUIDE_START_COND";
		public const string TRY_SEND_GUIDE_END_COND="TRY_SEND_GUIDE_END_COND";
		
		public const string SHOW_BUSY_UI = "SHOW_BUSY_UI";
		public const string HIDE_BUSY_UI = "HIDE_BUSY_UI";
		
		public const string USE_MAGIC_INCOPY_START = "USE_MAGIC_INCOPY_START";
		public const string USE_MAGIC_INCOPY_END = "USE_MAGIC_INCOPY_END";
		
		public const string START_USE_MAGIC_INCOPY = "START_USE_MAGIC_INCOPY";
		public const string END_USE_MAGIC_INCOPY = "END_USE_MAGIC_INCOPY";
		
		// hide three_star tips
		public const string HIDE_THREE_STAR_TIPS = "HIDE_THREE_STAR_TIPS";
		
		//愤怒值
		public const string ENTER_BATTLE_ANGRY_STATE = "ENTER_BATTLE_ANGRY_STATE";
		
		
		//战斗中表演剧情引导
		public const string BATTLE_GUIDE_NOTIFY="BATTLE_GUIDE_NOTIFY";

		// --people server
		//中继服务器-本地方法
		public const string RELAY_SERVER_LOGIN_DO = "RELAY_SERVER_LOGIN_DO";
		public const string RELAY_SERVER_RECONNECT_DO = "RELAY_SERVER_RECONNECT_DO";
		public const string RELAY_SERVER_PLAYER_INPUT_DO = "RELAY_SERVER_PLAYER_INPUT_DO";	
		//中继服务器-通信方法
		public const string RELAY_SERVER_PLAYER_INPUT_NOTI = "RELAY_SERVER_PLAYER_INPUT_NOTI";	
		public const string RELAY_SERVER_PLAYER_DAMAGE_UPLOAD_DO = "RELAY_SERVER_PLAYER_DAMAGE_UPLOAD_DO";	
		public const string RELAY_SERVER_PLAYER_STATUS_UPLOAD_DO = "RELAY_SERVER_PLAYER_STATUS_UPLOAD_DO";
		public const string RELAY_SERVER_PLAYER_KILL_UPLOAD_DO = "RELAY_SERVER_PLAYER_KILL_UPLOAD_DO";
		public const string RELAY_SERVER_PLAYER_END_GAME_DO = "RELAY_SERVER_PLAYER_END_GAME_DO";
		public const string RELAY_SERVER_PLAYER_CUSTOM_DATA_DO = "RELAY_SERVER_PLAYER_CUSTOM_DATA_DO";


		public const string RELAY_SERVER_CONNECT_COUNTDOWN="RELAY_SERVER_CONNECT_COUNTDOWN";
		
		//普通资源包png等 下载完毕
		public const string RESOURCE_PACK_DOWNLOAD_DO="Resource_pack_download_do";
		//下载完毕
		public const string RESOURCE_PACK_DOWNLOAD_END="Resource_pack_downloadEnd";
		//xml文档下载完毕
		public const string  XMLCONFIG_DOWNLOAD_END ="XMLCONFIG_DOWNLOAD_END";
		//xml文档下载完毕ADD_PREENTERSCENE
		public const string  ADD_PREENTERSCENE="AddPreEnterScene";
		
		
		//单机解压文件开始
		public const string GAME_UNZIP_LOCALDATA_START ="GAME_UNZIP_LOCALDATA_START";
		//单机解压文件完成
		public const string GAME_UNZIP_LOCALDATA_END ="GAME_UNZIP_LOCALDATA_END";
		//单机 game hotUpdate Finish
		public const string GAME_UPDATE_FINISH ="GAME_UPDATE_FINISH";

		//android 发过来的。
		public const string FT_INIT_SDK_DO = "FT_INIT_SDK_DO";					// 初始化sdk请求
		public const string FT_INIT_SDK_SUCCESS="FT_INIT_SDK_SUCCESS";			// 初始化sdk成功
		public const string FT_INIT_SDK_FAILED="FT_INIT_SDK_FAILED";			// 初始化sdk失败
		
		/// <summary>
		/// The value is FT_LOGIN, without the _DO that the field name and the neighbouring FT_
		/// request values carry.
		/// </summary>
		public const string FT_LOGIN_DO = "FT_LOGIN";
		public const string FT_LOGIN_SDK_SUCCESS="FT_LOGIN_SDK_SUCCESS";		// 渠道sdk登陆成功
		public const string FT_LOGIN_SDK_FAILED="FT_LOGIN_SDK_FAILED";			// 渠道sdk登陆失败
		
		public const string FT_LOGOUT_DO="FT_LOGOUT_DO";						// FT登出
		public const string FT_LOGOUT_SUCCESS="FT_LOGOUT_SUCCESS";				// FT登出成功
		
		public const string FT_SELECT_PLAYER_DO ="FT_SELECT_PLAYER_DO";		// 玩家选择角色
		
		public const string FT_GET_FB_GIFT_DO="FT_GET_FB_GIFT_DO"; 				// 请求分享礼包数据
		public const string FT_FB_SHOW_GIFT_DO="FT_FB_SHOW_GIFT_DO"; 			// 请求显示分享礼包界面
		/// <summary>
		/// The value is FT_GET_FB_SHOW_GIFT_FAILED, with a SHOW_ that the field name lacks. The
		/// success value FT_GET_FB_GIFT_END on the next line has no SHOW_.
		/// </summary>
		public const string FT_GET_FB_GIFT_FAILED="FT_GET_FB_SHOW_GIFT_FAILED"; // 获取分享数据失败
		public const string FT_GET_FB_GIFT_END="FT_GET_FB_GIFT_END";			// 获取分享数据成功，客户端通知
		
		public const string FT_GET_GOODS_LIST_DO="FT_GET_GOODS_LIST_DO";	// 请求获取商品列表
		public const string FT_GET_GOODS_LIST_END="FT_GET_GOODS_LIST_END";	// 获取商品列表

		/// <summary>
		/// Cancellation has its own value below, distinct from failure, so handling the failure
		/// value alone does not cover a cancelled payment.
		/// </summary>
		public const string FT_GOOGLE_PAY_DO="FT_GOOGLE_PAY_DO";			// FT的google支付请求
		public const string FT_GOOGLE_PAY_SUCCESS="FT_GOOGLE_PAY_SUCCESS";	// 支付成功
		public const string FT_GOOGLE_PAY_FAILED="FT_GOOGLE_PAY_FAILED";	// 支付失败
		public const string FT_GOOGLE_PAY_CANCEL="FT_GOOGLE_PAY_CANCEL";	// 支付取消
		
		public const string FT_LOGIN_SERVER_DO="FT_LOGIN_SERVER_DO";		// 渠道登陆手游服务端请求
		public const string FT_LOGIN_SERVER_SUCCESS ="FT_LOGIN_SERVER_SUCCESS";	// 手游服务端登陆成功
		public const string FT_LOGIN_SERVER_FAILED="FT_LOGIN_SERVER_FAILED";	// 手游服务端登陆失败
		
		public const string LOGIN_NAME_INPUT_SHOW="LOGIN_NAME_INPUT_SHOW";	// 是否显示登陆文字输入框

		public const string SHOW_POPUP_MESSAGE="SHOW_POPUP_MESSAGE";      // 显示弹出栏

		public const string POST_STATISTICS_MESSAGE="POST_STATISTICS_MESSAGE"; 	// 统计接口

		/// <summary>
		/// The value is POST_STATISTICS_LOGIN, without _CHAR, whereas the account entries below
		/// keep _ACCOUNT in their values.
		/// </summary>
		public const string POST_STATISTICS_LOGIN_CHAR = "POST_STATISTICS_LOGIN";	// 统计角色登入
		public const string POST_STATISTICS_LOGIN_ACCOUNT = "POST_STATISTICS_LOGIN_ACCOUNT"; // 统计账号登入
		public const string POST_STATISTICS_LOGOUT_ACCOUNT = "POST_STATISTICS_LOGOUT_ACCOUNT";	// 统计账号登出
		public const string POST_STATISTICS_PAUSE_ACCOUNT = "POST_STATISTICS_PAUSE_ACCOUNT";	// 统计暂停

		public const string OPEN_APP_MARKET_DO ="OPEN_APP_MARKET_DO";	//打开应用商店

		//FT
		public const string FT_DRAW_FB_AWARD="FT_DRAW_FB_AWARD";

		//SDK Common---------------------		
		public const string COMMON_SDK_LOGIN_SUCCESS="COMMON_SDK_LOGIN_SUCCESS";						// SDK登陆成功
		public const string COMMON_SDK_LOGIN_FAILED="COMMON_SDK_LOGIN_FAILED";							// SDK登陆失败
		public const string COMMON_SDK_LOGIN_OUT_FAILED="COMMON_SDK_LOGIN_OUT_FAILED";					// SDK登出失败
		public const string COMMON_SDK_LOGIN_OUT="COMMON_SDK_LOGIN_OUT";								// extra 的退出游戏消息
		
		public const string COMMON_SDK_SWITCH_ACCOUNT="COMMON_SDK_SWITCH_ACCOUNT";						// SDK切换账号
		
		public const string COMMON_SDK_RELOGIN_SUCCESS="COMMON_SDK_RELOGIN_SUCCESS";					// SDK断连回来
		public const string COMMON_SDK_RELOGIN_BACK_SUCCESS="COMMON_SDK_RELOGIN_BACK_SUCCESS";			// SDK登陆回来				

		public const string COMMON_SDK_INIT_SUCCESS="COMMON_SDK_INIT_SUCCESS";							// SDK初始化成功
	
		public const string COMMON_SDK_GUEST_BIND_SUCCESS="COMMON_SDK_GUEST_BIND_SUCCESS"; 				// SDK游客绑定成功
		public const string COMMON_SDK_GUEST_BIND_FAILED="COMMON_SDK_GUEST_BIND_FAILED"; 				// SDK游客绑定失败

		public const string COMMON_SDK_OPEN_APP_MARKET_DO ="COMMON_SDK_OPEN_APP_MARKET_DO";				// 打开AppMarket
		
		//小米的取消
		public const string MI_LOGIN_SDK_CANCEL ="MI_LOGIN_SDK_CANCEL";
		
		public const string SDK_NEED_LOGIN ="SDK_NEED_LOGIN";
		public const string SDK_NEED_SELECT_ACCOUNT ="SDK_NEED_SELECT_ACCOUNT";
		
		//vivi sdk
		public const string SDK_VIVO_LOGIN_SERVER_SUCCESS="SDK_VIVO_LOGIN_SERVER_SUCCESS";
		public const string SDK_VIVO_LOGIN_SERVER_FAILED ="SDK_VIVO_LOGIN_SERVER_FAILED";

		public const string SDK_COMMON_PAY_FAILED ="SDK_COMMON_PAY_FAILED";

		/// <summary>
		/// As with the FT payment values, cancellation here is a separate value from
		/// SDK_COMMON_PAY_FAILED above.
		/// </summary>
		public const string SDK_COMMON_PAY_CANCEL="SDK_COMMON_PAY_CANCEL";
		public const string SDK_COMMON_PAY_SUCCESS="SDK_COMMON_PAY_SUCCESS";
		
		public const string SDK_COMMON_COMMIT_INFO_SUCCESS="SDK_COMMON_COMMIT_INFO_SUCCESS"; //角色信息提交成功
		public const string SDK_COMMON_COMMIT_INFO_FAILED="SDK_COMMON_COMMIT_INFO_FAILED";	//角色信息提交失败	
		
		//SDK 支付宝支付
		public const string SDK_ALIPAY_DO="SDK_ALIPAY_DO";	
		public const string SDK_ALIPAY_NOTY="SDK_ALIPAY_NOTY";	
		

		public const string SDK_OPPO_GETINFO_SUCCESS="SDK_OPPO_GETINFO_SUCCESS";	//获取SDKINFO成功
		public const string SDK_OPPO_GETINFO_FAILED="SDK_OPPO_GETINFO_FAILED";		//获取SDKINFO失败
		
		//Android--
		public const string  SDK_EXIT_GAME="SDK_EXIT_GAME";
		
		public const string SDK_USE_GAME_EXIT ="SDK_USE_GAME_EXIT";
		
		public const string SDK_EXIT_GAME_CANCEL="SDK_EXIT_GAME_CANCEL";	
		
		public const string ANTI_ADDICTION_STATE_CHANGE="ANTI_ADDICTION_STATE_CHANGE";
		
		//ronging client

		//获取融云token成功
		public const string RY_GETTOKEN_SUCCESS="RY_GETTOKEN_SUCCESS";
		//获取融云token失败
		public const string RY_GETTOKEN_FAILED="RY_GETTOKEN_FAILED";
		//连接融云成功
		public const string RY_CONNECTED_SUCCESS="RY_CONNECTED_SUCCESS";
		//连接融云失败
		public const string RY_CONNECTED_FAILED="RY_CONNECTED_FAILED";
		//收到语音消息
		public const string RY_RECEIVE_VOICE="RY_RECEIVE_VOICE";
		//收到文本消息
		public const string RY_RECEIVE_TEXT="RY_RECEIVE_TEXT";
		//发送消息失败
		public const string RY_SEND_FAILED="RY_SEND_FAILED";
		//发送消息成功
		public const string RY_SEND_SUCCESS="RY_SEND_SUCCESS";
		//进入聊天室失败
		public const string RY_JOIN_CHATROOM_FAILED="RY_JOIN_CHATROOM_FAILED";
		//进入聊天室成功
		public const string RY_JOIN_CHATROOM_SUCCESS="RY_JOIN_CHATROOM_SUCCESS";
		//建立语音讨论组失败
		public const string RY_CREATE_TEAM_FAILED="RY_CREATE_TEAM_FAILED";
		//建立语音讨论组成功
		public const string RY_CREATE_TEAM_SUCCESS="RY_CREATE_TEAM_SUCCESS";
		//加入语音讨论组失败
		public const string RY_ADDTO_TEAM_FAILED="RY_ADDTO_TEAM_FAILED";
		//加入语音讨论组成功
		public const string RY_ADDTO_TEAM_SUCCESS="RY_ADDTO_TEAM_SUCCESS";
		//退出语音讨论组失败
		public const string RY_QUIT_TEAM_FAILED="RY_QUIT_TEAM_FAILED";
		//退出语音讨论组成功
		public const string RY_QUIT_TEAM_SUCCESS="RY_QUIT_TEAM_SUCCESS";
		//播放音频结束
		public const string RY_PLAY_VOICE_END="RY_PLAY_VOICE_END";
		//没有录音权限
		public const string NO_RECORD_PERMISSION="NO_RECORD_PERMISSION";
		
		public const string PLAYER_PROTECTED_TYPE="PLAYER_PROTECTED_TYPE";
	}
}

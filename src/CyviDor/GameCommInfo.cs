/*
 * Holds the client's process-wide settings as static fields: server and account values, UI sizes,
 * GameObject tags, layer indices, scene and task ids, and feature and flow flags that other code
 * reads and writes directly. `initGameUIScreen` works out the UI's logical width and height from
 * the screen's aspect ratio and configures the NGUI root to match. Four getters each build a
 * physics layer mask on first use and cache it. `isAntiAddictionPay` checks the current
 * anti-addiction state against a list of states that restrict payment. `GameDistanceInfo` keeps
 * per-session scene positions that `reset` clears, and `ResourceInfo` pairs a path with a postfix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//---------------------------------
// 客户端用公共定义
//---------------------------------
namespace CyviDor
{
    //============================================================
    // 游戏参数定义(全程有效)
    //============================================================
    public class GameCommonInfo
    {
        // 默认字体名
        public static string DEFAULT_FONT_NAME;
        //
        // UnityEngine.Screen 与 path 路径
        //
        public static int CLOSE_ENTER_VALUE;
        public static int GAME_WINDOW_HIGHT;//定义游戏窗口大小
        public static bool LOADING_MODE;
        public static bool TEST_MODE;
        public static DateTime fLoadInit;
        public static DateTime fLoadInitEnd;
        public static DateTime fLoadStart;
        public static DateTime fLoadFinish;
        public static DateTime fLoadEnd;
        public static DateTime fLoadAllEnd;

        public static float m_fSceneHideDistance;

        public static string persistentDataPath;
        public static string appResourcePath;

        //////////////////////////////////////////////////////////////////////////
        //
        // Server 
        //

        // ticket2
        public static string TOKEN2 = string.Empty;

        //token过期时间
        public static string EXPIRES = string.Empty;
        // 平台方式
        public static int PLATFORM_MODE = 0;

        // 平台方式
        public static int PLATFORM = 0;
        
        // 用户ID
        public static string USER_ID = string.Empty;

        // ticket
        public static string TOKEN = string.Empty;

        // 账户UID
        public static int MY_UID = 0;

        // 账户ACCOUNT
        private static string m_ACCOUNT_ID = "demo_user";

        /// <summary>
        /// Plain pass-through to the private field, with no validation. Until something assigns it,
        /// reads return the default account string.
        /// </summary>
        public static string ACCOUNT_ID
        {
            get
            {
                return m_ACCOUNT_ID;
            }
            set
            {
                m_ACCOUNT_ID = value;
            }
        }

        // Server IP
        public static string SERVER_IP = "192.168.10.12";

        // Server Port
        public static int SERVER_PORT = 8088;

        // Server Name
        public static string SERVER_NAME = string.Empty;

        // Server ID
        public static int SERVER_ID = 0;

        // Show Server ID
        public static int SHOW_SERVER_ID = 0;

        // P Account ID
        public static int PF_ID = 0;

        // P Account SUB ID
        public static string PF_SUB = string.Empty;


 

        // 服务器列表 url
        public static string SERVERLIST_URL = "http://203.0.113.10/serverlist.xml";

        // 自己所在服务器 url
        public static string CHAR_ZONEINFO_URL = "http://203.0.113.10/redis/server_update.php";

        // 主界面公告 url
        public static string MAIN_NOTICE_URL = "http://203.0.113.10/redis/main_notice.php";

        // 礼包 url
        public static string GIFT_BASE_URL = "http://203.0.113.10/gift/";

        /// 充值接口URL
        public static string PAY_URL = string.Empty;

        /// 数据統計接口URL
        public static string GAME_STATISTICS_URL = string.Empty;

        // 游戏版本
        public static string GAME_VERSION = string.Empty;

        // 单机模式（保底方案，无需账号密码）
        // 初始值：是否单机、连接时长
        public static bool SINGLE_PLAYER_MODE = true;
        public static float TRY_CONNECT_TIME = 30.0f;
        public static float LANDING_PLAYER_SCALE = 0.3f;
        public static float LANDING_PLAYER_MOVE_SCALE = 0.5f;
        public static float BOAT_HEADER_SCALE = 3f;
        public static float CAR_HEADER_SCALE = 3f;
        public static float AIRSHIP_HEADER_SCALE = 3f;
        public static float LANDING_HEADER_SCALE = 2f;
        public static float PKSCORE_HEADER_SCALE = 1.5f;

        public const string LANDING_PARAM_KEY = "landing";
        public const string LANDING_EXTRA_KEY = "landing_ex";
        public const float LANDING_DELAY = 0.6f;
        public const int LandingInfoSyncVal = 1000;

        public const float V3Precision = 1e-05f;





        //////////////////////////////////////////////////////////////////////////
        //
        // UI
        //

        /// 界面位置相关
        public static int DEFAULT_GAME_WINDOW_WIDTH = 1136;
        public static int DEFAULT_GAME_WINDOW_HEIGHT = 640;

        /// <summary>
        /// Stays null until other code assigns it; nothing in this class sets or reads it.
        /// </summary>
        public static UICamera mainUICamera = null;

        /// <summary>
        /// These four sizes stay 0 until initGameUIScreen runs. After that they hold logical UI
        /// units, not pixels, whenever the NGUI root uses a constrained scaling style.
        /// </summary>
        public static int GAME_UI_WIDTH = 0;
        public static int GAME_UI_HEIGHT = 0;
        public static int GAME_UI_WIDTH_PROTECT = 0;
        public static int GAME_UI_HEIGHT_PROTECT = 0;

        public static bool GAME_UI_FIXED_WIDTH = false;
        public static bool GAME_UI_FIXED_HEIGHT = false;

        /// <summary>
        /// Once-only guard for initGameUIScreen. It is set before any sizing happens, so only a
        /// call with forced = true recomputes the sizes.
        /// </summary>
        private static bool m_initGameUIScreen = false;

        /// <summary>
        /// Added to both the width and the height to give the *_PROTECT sizes. For example, a 1136
        /// x 640 layout becomes 1140 x 644.
        /// </summary>
        public const int GAME_UI_PROTECT_SIZE = 4;

        // 显示服区ID
        public static bool SHOW_SERVER_TITLE = false;

        // 充值开放
        public static bool FORBIT_RECHARGE = false;

        // 区Id实际区id
        public static int MY_ZONE_ID = 0;

        // 不显示公告
        public static bool NOT_SHOW_GONGGAO = false;//是否显示图片公告

        // 不显示弹出图片公告
        public static bool NOT_SHOW_POPIMAGE = false;//是否弹出图片公告

        // 新区提问GM信息
        public static string GM_INFO = string.Empty;

        // 省网检验
        public static bool IS_CHECK_WAI_GUA = true;

        // 是否流量下载
        public static bool m_bMobileNetworkDownload = false;

        // 新增宠开关
        public static bool NEW_PET_OPEN = false;

        //开启更新器是否开启（用于进入游戏时显示禁用更新时的发光效果）
        public static bool turn_on_updater = false;

        //////////////////////////////////////////////////////////////////////////
        //
        // Resource
        //

        // Ui Assetbundle
        public static string ALLUI_ASSETBUNDLE_NAME = "allui";
        public static string ALLUI_RESOURCE_PATH = "Assets/Develop/ui";
        public static string RELEASEUI_RESOURCE_PATH = "Assets/Resources/ui";

        //Effect Assetbundle
        public static string EFFECT_RESOURCE_PATH = "Assets/Develop/effect";
        public static string ALLEFFECT_ASSETBUNDLE_NAME = "alleffect";
        //behavior Assetbundle
        public static string BEHAVIOR_RESOURCE_PATH = "Assets/Develop/behavior";
        //title Assetbundle
        public static string TITLE_RESOURCE_PATH = "Assets/Develop/title";
        //资源加载情况
        public static string LOGFILE_ASSET = "asset_exist.log";

        //////////////////////////////////////////////////////////////////////////
        //
        // Faraway
        //

        public static Vector3 faraway = new Vector3(-1000, -1000, -1000);


        //////////////////////////////////////////////////////////////////////////
        //
        // Common
        //
        #region GAME_TAG_DEFINE

        //////////////////////////////////////////////////////////////////////////
        //
        // GO Tag 定义
        //

        // 登陆按钮
        public static string GAME_TAG_DEFINE_LoginBtn = "LoginBtn";

        // 主角
        public static string GAME_TAG_DEFINE_HostPlayer = "HostPlayer";

        // 所在服务器的其他玩家
        public static string GAME_TAG_DEFINE_SecondPlayer = "SecondPlayer";

        // 出生点
        public static string GAME_TAG_DEFINE_BronPosition = "BronPosition";

        // NPC
        public static string GAME_TAG_DEFINE_NPC = "NPC";

        // Monster
        public static string GAME_TAG_DEFINE_Monster = "Monster";

        // Terrain 地形
        public static string GAME_TAG_DEFINE_Terrain = "Terrain";

        // Seesaw 跷跷板
        public static string GAME_TAG_DEFINE_SEESAW = "Seesaw";

        // NavMesh 寻路
        public static string GAME_TAG_DEFINE_NAVMESH = "NavMesh";

        // IgnoreCollide 服务器端无碰撞(当前角度碰撞计算关闭)
        public static string GAME_TAG_DEFINE_IgnoreCollide = "IgnoreCollide";

        // 模板(编辑器内显示专用，游戏逻辑内不需要此类型)
        public static string GAME_TAG_TEMPLATE = "template";

        // 游戏场景
        public static string GAME_TAG_DEFINE_MainScene = "MainScene";

        // 场景主角特殊状态
        public static string GAME_TAG_DEFINE_ScenePlayer = "ScenePlayer";

        //DynamicObj 场景对象特殊状态
        public static string GAME_TAG_DEFINE_DynamicObj = "DynamicObj";

        // VisibleGroup
        public static string GAME_TAG_VISIBLEGROUP = "VisibleGroup";

        // Default tags
        // Untagged		
        public static string GAME_TAG_DEFINE_Untagged = "Untagged";

        // MainCamera
        public static string GAME_TAG_DEFINE_MainCamera = "MainCamera";

        #endregion

        #region GAME_LAYER_DEFINE

        //////////////////////////////////////////////////////////////////////////
        //
        // GO Layer 定义
        //

        // Default
        public static int GAME_LAYER_DEFINE_Default = 1; // 2 ^ 0
        
        // IgnoreRaycast
        public static int GAME_LAYER_DEFINE_IgnoreRaycast = 2;

        // Water
        public static int GAME_LAYER_DEFINE_Water = 4;

        // UI
        public static int GAME_LAYER_DEFINE_UI = 5;
        
        // Role
        public static int GAME_LAYER_DEFINE_Role = 8;

        // Monster
        public static int GAME_LAYER_DEFINE_Monster = 9;

        // RenderTexture
        public static int GAME_LAYER_DEFINE_RenderTexture = 11;

        // Rigidbody
        public static int GAME_LAYER_DEFINE_Rigidbody = 12;

        // NoShadow
        public static int GAME_LAYER_DEFINE_NoShadow = 19;

        // NoWall
        public static int GAME_LAYER_DEFINE_NoWall = 21;

        /// <summary>
        /// Like the layers above (except Default), these are layer indices in the 0–31 range. The
        /// mask getters turn each one into a bit with 1 &lt;&lt; index.
        /// </summary>
        public static int GAME_LAYER_DEFINE_Missile = 22;

        public static int GAME_LAYER_DEFINE_RoleCollide = 23;

        public static int GAME_LAYER_DEFINE_RoleRed = 24;

        public static int GAME_LAYER_DEFINE_RoleBlue = 25;

        public static int GAME_LAYER_DEFINE_RoleWhite = 26;

        public static int GAME_LAYER_DEFINE_RoleAll = 27;

        public static int GAME_LAYER_DEFINE_RoleHost = 29;

        public static int GAME_LAYER_DEFINE_HostCollider = 30;


        #endregion

        #region GAME_NAVMESH_LAYER_DEFINE

        //////////////////////////////////////////////////////////////////////////
        //
        // GO NAVMESH Layer 定义
        //

        // Ground
        public static int GAME_NAVMESH_LAYER_Ground = 0;

        // NotWalkable
        public static int GAME_NAVMESH_LAYER_NotWalkable = 1;

        // Jump
        public static int GAME_NAVMESH_LAYER_Jump = 0;

        #endregion

        #region GAME_CRATURE_DEFINE

        //////////////////////////////////////////////////////////////////////////
        //
        // Creature定义
        //

        // 碰撞Radius
        public static float GAME_NAVMESH_LAYER_Radius = 0.1f; 

        // 滚动地形爬坡高度
        public static float GAME_COLLISION_MaxStepOffset = 0.3f; 


        #endregion 

        #region CAMPUS_ISLAND define

        public static int CAMPUS_BATTLE_ID = 1000;
        public static int CAMPUS_ACTIVITY_BATTLE_ID = 5000; //校园副本跟随岛id

        public static int CAMPUS_SCENE_BASE = 200000;
        public static int JJC_SCENE = 300001; // 竞技场
        public static int YZ_SCENE = 400001; // 远征
        public static int SHIP_SCENE = 500001; // 星际战场
        public static int FRESHMAN_SCENE = 10000000; // 新手场景
        public static int CAMPUS_ENTRY_NPC_ID = 5200402; //校园离开秘密基地的NPC
        #endregion

        #region EXPEDITION

        public const int EXPEDITION_BOX_ID = 5103001;
        public const int EXPEDITION_NPC_ID = 5104002;

        #endregion

        #region STORY

        public const int STORY_FAIRY_CITY = 2;
        public const int STORY_FAIRY_BOAT_ID = 1001;
        public const int STORY_FAIRY_TRANSPORT_NPC = 5001004;

        #endregion

        #region ISLAND

        public static int LEAVE_ISLAND_TASK_ID = 10002;//新手场景-路飞离开小岛的任务

        #endregion

        #region 执行任务引导

        public static int COMMON_DO_TASK_GUIDE_ID = 320000; //UI引导强指示箭头效果表

        #endregion

        #region GANG_SCENE

        public static int GANG_SCENE_ID = 1001;
        #endregion

        #region PK_SCORE

        public static int PK_SCORE_SCENE = 700001;

        #endregion

        public const int WANTED_TASK_ID = 11140411;
        public const int GAME_PAUSE_BREAK_TIME = 90;
        public const int GUIDE_PET_CONFIG_ID = 700;
        public const int TEAM_COPY_DEFAULT_CD = 30;

        #region Drama

        /// 剧情开关

        /// <summary>
        /// 是否显示道具入口(env)
        /// </summary>
        public static bool bShowPropEntry = false;
        
        public static bool bFullPower = false;

        // 编辑模式
		public static bool bGameEditor = false;
		public static bool bLoginSuccess = false;

        // 是否使用网关连接
        public static bool bUsingInternet = false;

        // 是否屏蔽某些东西用于半岛版本
        public static bool bForBanShu = false;

        // 是否跳过引导
        public static bool bSkipGuide = false;

        // 是否大招演示模式
        public static bool bBigSkillMode = false;

        // 是否显示其他玩家
        public static bool bShowOtherPlayers = false;

        // 始终开启自动战斗模式
        public static bool bAlwaysEnableAutoFight = false;

        // 是否跳过动画
        public static bool bSkipMovies = false;

        // 开始播放第一段动画
        public static bool bPlayFirstAni = false;

        // 是否打开规范门户
        public static bool bOpenGreenPass = false;

        // 开(true)闭(false)点击拾取
        public static bool bClickGetItem = false;
        #endregion

        // 打印LOG信息
        public static bool bPrintLog = true;

        // 是否显示网络通讯信息
        public static bool bShowNetworkInfo = true;

        // 是否开启预加载
        public static bool bOpenPreloadScene = false;

        // 是否启用Lua
        public static bool bUseLua = false;

        // 是否开启同步调试
        public static bool bEnableSyncDebug = false;

        //显示登录信息
        public static bool bShowLoginMsg = true;

        // 开启统计数据
        public static bool bOpenStatistics = true;
 
        /// 隐藏最新职业
        public static bool bHideNewestCareer = false;

        //是否开启中转服务器
        public static bool bEnableRelayServer = false;

        // 场景是否正在构建
        public static bool bBuilding = false;

        // 是否全场景构建
        public static bool bBuildFullGame = false;
        
        // 竞技场1v1引导id
        public static int JJC_GUIDE_ID = 21;

        // 宠物召唤引导解锁
        public static int FIRST_PET_AWARD_GUIDE_ID = 1086;

        // 宠物卡牌引导解锁
        public static int FIRST_PET_CARD_GUIDE_ID = 300039;

        // 硬件操作方式
        public static int GameRunMode = 0;
        /// <summary>
        /// Values that GameRunMode is meant to hold. GameRunMode starts at 0, which matches
        /// RUN_MODE_TEST.
        /// </summary>
        public const int RUN_MODE_TEST = 0;
        public const int RUN_MODE_ANDROID_SDK = 1;
        public const int RUN_MODE_IOS = 2;

        // 音量
        public static int SystemVoice = 7;

        // 设备级别
        public enum MachineLevel
        {
            /// <summary>
            /// The numbers rise from 0 to 5 in order of capability, so levels can be compared
            /// numerically. nMachineLevel, nMemoryLevel and nGraphicLevel all start at the lowest
            /// level, POOR.
            /// </summary>
            POOR = 0,   // 双核及以下/内存 zai 1G 及以下
            LOW = 1,    // 双核/内存2G
            NORMAL = 2, // 四核/内存3G
            MID = 3,    // 八核/内存 zai 3G 及以上
            GOOD = 4,   // 八核/内存 4G 及以上
            HIGH = 5,   // 迅龙及以上
        }

        // CPU级别
        public static MachineLevel nMachineLevel = MachineLevel.POOR;

        // 内存级别
        public static MachineLevel nMemoryLevel = MachineLevel.POOR;

        // 显卡级别
        public static MachineLevel nGraphicLevel = MachineLevel.POOR;

        //////////////////////////////////////////////////////////////////////////
        //
        // FreshMan
        //

        // 新手任务数值
        public const int FRESHMAN_GUIDE_ID_MIN = 100000;
        public const int FRESHMAN_ATTACK_GUIDE_ID = 100001;
        public const int FRESHMAN_SKILL_2_GUIDE_ID = 100003;
        public const int FRESHMAN_JUMP_GUIDE_ID = 100004;

        /// <summary>
        /// FRESHMAN_GUIDE_ID_MIN and this value bound the novice guide ids. The attack, skill and
        /// jump guide ids declared between them fall inside this range.
        /// </summary>
        public const int FRESHMAN_GUIDE_ID_MAX = 100005;

        public const int FRESHMAN_TASK_ID = 10000;

		public const int BIG_SKILL_FRAME = 99;

        //////////////////////////////////////////////////////////////////////////
        //
        // 流程状态
        //

        // 进入游戏
        public static bool bGameStarted = false;

        // 进入游戏
        public static bool bGameConnected = false;

        // Asset更新
        public static bool bGameUpdated = false;

        // 渠道SDK初始化
        public static bool bGameSDKInitialized = false;

        // 游戏
        public static bool bGameSDKLoginIn = false;

        // 第二次登录
        public static bool bGameSDKReLoginInWait = false;

        // 第一次进入游戏,打开教学面板
        public static bool bGameFirstEnter = false;

        //////////////////////////////////////////////////////////////////////////
        //
        // Audio
        //

        // 扩音器90%效果播放音量
        public static float MinAudioDistance = 5.0f;

        // 扩音器20%效果播放音量
        public static float MaxAudioDistance = 20.0f;

        //////////////////////////////////////////////////////////////////////////
        //
        // Function
        //

        private static int m_hitAvailableLayers = -1;
        /// <summary>
        /// For this and the other cached masks, -1 means "not built yet". No built mask can equal
        /// -1, because the highest layer used is 30, which leaves bit 31 clear.
        /// </summary>
        private static int m_hitNoWallAvailableLayers = -1;
        private static int m_bigSkillFocusAvailableLayers = -1;
        private static int m_attackAvailableLayers = -1;

        /// <summary>
        /// Returns true only when three things hold: anti-addiction is switched on, the pay-type
        /// list exists and has entries, and AntiAddictionState appears in that list. For example,
        /// with the list {1, 3}, a state of 1 gives true and a state of 2 gives false.
        /// </summary>
        public static bool isAntiAddictionPay()
        {
            if (!AntiAddictionIsOpen)
            {
                return false;//未开防沉
            }

            // A null or empty list counts as "no payment restriction", not as an error.
            if (null==AntiAddictionPayTypes || AntiAddictionPayTypes.Count<=0)
            {
                return false;//未初始化列表
            }
            // IndexOf returns -1 when the state is absent, so this is a membership test on the
            // list.
            return AntiAddictionPayTypes.IndexOf(AntiAddictionState) == -1 ? false : true;
        }

        /// <summary>
        /// Returns true unconditionally; no device check is made.
        /// </summary>
        public static bool isPhone()
        {
            return true;
        }

        /// <summary>
        /// Stores nothing here; both get and set go straight to the static flag on EasyJoystick.
        /// </summary>
        public static bool bCanUseKeyboard
        {
            get
            {
                return EasyJoystick.bCanUseKeyboard;
            }
            set
            {
                EasyJoystick.bCanUseKeyboard = value;
            }
        }        

        /// <summary>
        /// Must be called with the scene's UIRoot before anything reads the GAME_UI_* sizes. Repeat
        /// calls return immediately unless forced is true, so a later change in screen size needs
        /// forced = true to take effect.
        /// </summary>
        public static void initGameUIScreen(UIRoot uiRoot, bool forced = false)
        {
            // The guard is checked before uiRoot, so a forced call is the only way to redo the
            // sizing with a different root.
            if (!forced && m_initGameUIScreen)
            {
                return;
            }
            // The flag is set even when uiRoot is null, so a first call without a root locks in
            // raw screen sizes until a forced call is made.
            m_initGameUIScreen = true;

            // NGUI显示模式
            if (null != uiRoot && (uiRoot.scalingStyle == UIRoot.Scaling.Constrained || uiRoot.scalingStyle == UIRoot.Scaling.ConstrainedOnMobiles)) 
            {       
                // The screen's aspect ratio as a float. It is compared against the design ratio
                // 1136 / 640 = 1.775.
                float scrFactor = (float)Screen.width / (float)Screen.height;

                // At the design aspect or narrower the width is held at the design width and the height grows.
                // Wider screens hold the height instead, so the design area is never cropped on
                // either axis.
                if (scrFactor <= (float)DEFAULT_GAME_WINDOW_WIDTH / (float)DEFAULT_GAME_WINDOW_HEIGHT)
                {
                    // 宽度固定
                    GAME_UI_FIXED_WIDTH = true;
                    GAME_UI_FIXED_HEIGHT = false;
                    uiRoot.fitWidth = true;
                    uiRoot.fitHeight = false;
                    GAME_UI_WIDTH = DEFAULT_GAME_WINDOW_WIDTH;
                    // The height is rounded up so the UI never ends up shorter than the screen's
                    // proportion needs. For example, a 1280 x 1024 screen gives a ratio of 1.25,
                    // so the height is ceil(1136 / 1.25) = ceil(908.8) = 909.
                    GAME_UI_HEIGHT = Mathf.CeilToInt(GAME_UI_WIDTH / scrFactor);
                    GAME_UI_WIDTH_PROTECT = GAME_UI_WIDTH + GAME_UI_PROTECT_SIZE;
                    GAME_UI_HEIGHT_PROTECT = GAME_UI_HEIGHT + GAME_UI_PROTECT_SIZE;
                }
                else
                {
                    // 高度固定
                    GAME_UI_FIXED_WIDTH = false;
                    GAME_UI_FIXED_HEIGHT = true;
                    uiRoot.fitWidth = false;
                    uiRoot.fitHeight = true;
                    GAME_UI_HEIGHT = DEFAULT_GAME_WINDOW_HEIGHT;
                    // For example, a 1920 x 1080 screen gives a ratio of about 1.7778, which is
                    // above 1.775, so the height stays at 640. The width becomes ceil(640 ×
                    // 1.7778) = ceil(1137.8) = 1138, and the protected sizes become 1142 x 644.
                    GAME_UI_WIDTH = Mathf.CeilToInt(GAME_UI_HEIGHT * scrFactor);
                    GAME_UI_WIDTH_PROTECT = GAME_UI_WIDTH + GAME_UI_PROTECT_SIZE;
                    GAME_UI_HEIGHT_PROTECT = GAME_UI_HEIGHT + GAME_UI_PROTECT_SIZE;
                }
            }
            else
            {
                // 非NGUI显示模式
                GAME_UI_WIDTH = Screen.width;
                // Used when uiRoot is null or not constrained. The sizes are raw screen pixels,
                // the GAME_UI_FIXED_* flags keep their previous values, and the root is not
                // touched.
                GAME_UI_HEIGHT = Screen.height;
                GAME_UI_WIDTH_PROTECT = GAME_UI_WIDTH + GAME_UI_PROTECT_SIZE;
                GAME_UI_HEIGHT_PROTECT = GAME_UI_HEIGHT + GAME_UI_PROTECT_SIZE;
            }
        }

        // NO_AMBIENT_SHADER_NAME
        public static string NO_AMBIENT_SHADER_NAME = "Custom/ToonJMOoutline";

        /// 普通层检测可用性
        public static int getHitAvailableLayers()
        {
            // The mask is built once and then reused. If a layer field is changed after the first
            // call, this cached value does not change with it.
            if (m_hitAvailableLayers == -1)
            {
                // Default is stored as the mask value 1 (bit 0, layer 0), so it is used as a bit
                // directly. Every other layer here is an index that needs shifting.
                m_hitAvailableLayers = GAME_LAYER_DEFINE_Default;
                m_hitAvailableLayers |= (1 << GAME_LAYER_DEFINE_NoShadow);
                m_hitAvailableLayers |= (1 << GAME_LAYER_DEFINE_NoWall);
                m_hitAvailableLayers |= (1 << GAME_LAYER_DEFINE_Water);
				m_hitAvailableLayers |= (1 << GAME_LAYER_DEFINE_HostCollider);
            }
            // With the current values this is 1 | 2^19 | 2^21 | 2^4 | 2^30 = 1076363281.
            return m_hitAvailableLayers;
        }

        /// 技能OBJ检测可用性
        public static int getHitNoWallAvailableLayers()
        {
            // The same as the hit mask but without the NoWall and HostCollider layers. With the
            // current values it is 1 | 2^19 | 2^4 = 524305.
            if (m_hitNoWallAvailableLayers == -1)
            {
                m_hitNoWallAvailableLayers = GAME_LAYER_DEFINE_Default;
                m_hitNoWallAvailableLayers |= (1 << GAME_LAYER_DEFINE_NoShadow);
                m_hitNoWallAvailableLayers |= (1 << GAME_LAYER_DEFINE_Water);
            }
            return m_hitNoWallAvailableLayers;
        }

        /// 大招焦点检测可用性
        public static int getBigSkillFocusAvailableLayers()
        {
            if (m_bigSkillFocusAvailableLayers == -1)
            {
                // Starts from the same ground layers as the no-wall mask (Default, NoShadow,
                // Water) and then adds every role and monster layer, so the ray can stop on
                // characters as well as terrain.
                m_bigSkillFocusAvailableLayers = GAME_LAYER_DEFINE_Default;
                m_bigSkillFocusAvailableLayers |= (1 << GAME_LAYER_DEFINE_NoShadow);
                m_bigSkillFocusAvailableLayers |= (1 << GAME_LAYER_DEFINE_Water);

                m_bigSkillFocusAvailableLayers |= (1 << GAME_LAYER_DEFINE_Role);
                m_bigSkillFocusAvailableLayers |= (1 << GAME_LAYER_DEFINE_Monster);
                m_bigSkillFocusAvailableLayers |= (1 << GAME_LAYER_DEFINE_RoleCollide);
                m_bigSkillFocusAvailableLayers |= (1 << GAME_LAYER_DEFINE_RoleRed);
                m_bigSkillFocusAvailableLayers |= (1 << GAME_LAYER_DEFINE_RoleBlue);
                m_bigSkillFocusAvailableLayers |= (1 << GAME_LAYER_DEFINE_RoleWhite);
                m_bigSkillFocusAvailableLayers |= (1 << GAME_LAYER_DEFINE_RoleHost);
            }
            return m_bigSkillFocusAvailableLayers;
        }

        /// 攻击动画检测可用性
        public static int getAttackAvailableLayers()
        {
            if (m_attackAvailableLayers == -1)
            {
                // Starts from 0 rather than Default, so the attack mask leaves out the default
                // layer and Water. It covers only character, monster, missile and NoShadow layers.
                m_attackAvailableLayers = 0;
                m_attackAvailableLayers |= (1 << GAME_LAYER_DEFINE_Role);
                m_attackAvailableLayers |= (1 << GAME_LAYER_DEFINE_Monster);
                m_attackAvailableLayers |= (1 << GAME_LAYER_DEFINE_Missile);
                m_attackAvailableLayers |= (1 << GAME_LAYER_DEFINE_RoleCollide);
                m_attackAvailableLayers |= (1 << GAME_LAYER_DEFINE_NoShadow);
                m_attackAvailableLayers |= (1 << GAME_LAYER_DEFINE_RoleRed);
                m_attackAvailableLayers |= (1 << GAME_LAYER_DEFINE_RoleBlue);
                m_attackAvailableLayers |= (1 << GAME_LAYER_DEFINE_RoleWhite);
                m_attackAvailableLayers |= (1 << GAME_LAYER_DEFINE_RoleHost);
            }
            return m_attackAvailableLayers;
        }

        public static bool bHideMonthCard = false;

        public static bool bHideGiftBox = false;

        /// <summary>
        /// Compared against the AntiAddiction* constants below and looked up in
        /// AntiAddictionPayTypes by isAntiAddictionPay.
        /// </summary>
        public static int AntiAddictionState = 0;
        public static bool AntiAddictionIsOpen = false;


        public const int AntiAddictionUnkonwn = 0;
        public const int AntiAddictionImmaturity = 1;
        public const int AntiAddictionadult = 2;
        public const int AntiAddictionUnkonwnPlay = 3;
        public const int AntiAddictionUnkonwnQuit = 4;
        /// <summary>
        /// Stays null until other code fills it. While it is null or empty, isAntiAddictionPay
        /// returns false.
        /// </summary>
        public static List<int> AntiAddictionPayTypes = null; 

        // 场景名(Application.LoadLevel)
        public static string LvNameLogin = "LoginScene";
        public static string LvAniNameOpen = "OpenAniScene";
        public static string LvAniNameStormOpen = "StormOpenAniScene";

        // 职业表id上限(不含)：职业 1 到 4
        public const int MAX_CAREER = 5;

        // 主城id(引导回主城)
        public const int WANSH_CITY_ID = 1;

        /// <summary>
        /// Chat channel ids of campus invites: the campus channel (kChannelType_Campus).
        /// </summary>
        public const int MIN_CAMPUS_CHANNEL_ID = (int)com.bridano.v2.s2s.kChannelType.kChannelType_Campus;
        /// <summary>
        /// MIN and MAX are the same value, so a range check from MIN to MAX matches exactly one
        /// channel.
        /// </summary>
        public const int MAX_CAMPUS_CHANNEL_ID = (int)com.bridano.v2.s2s.kChannelType.kChannelType_Campus;

        // 邀请回复：同意(answerInvite 的 agree 为 1)
        public const int SCENE_FRIEND_LIST = 1;

        // 连连看随机方向(rand_look_to)：行、列、列反向
        public const int RANDOM_LIST_TYPE_LINE = 1;
        public const int RANDOM_LIST_TYPE_COL = 3;
        public const int RANDOM_LIST_TYPE_COL_SAME = 4;

        /// <summary>
        /// Scene types and scene move types passed to SPlayer: 4 is the sea (boat) scene; converted
        /// dummies take no scene type; copies and converts move without a carrier (0).
        /// </summary>
        public const int SCENE_TYPE_BOAT = 4;
        public const int SCENE_TYPE_CONYERT = 0;
        public const int ROLE_ON_COPY_SCENE_MOVE = 0;
        public const int ROLE_ON_CONVERT_SCENE_MOVE = 0;

        // 内存级别(与 MachineLevel 数值比较)
        public enum MemorySetting
        {
            /// <summary>
            /// These numbers equal MachineLevel.LOW (1) and MachineLevel.MID (3), which lets them
            /// be compared with a MachineLevel after a cast to int.
            /// </summary>
            Level_1 = 1,
            Level_3 = 3,
        }
    }

    //////////////////////////////////////////////////////////////////////////
    //
    // 场景相关数值的定义(不是永久的,每次进游戏需初期化)
    //
    public class GameDistanceInfo
    {
        // 主角位置
        public static Vector3 m_hostPos = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);

        // 是否忽略显示距离
        public static bool m_ignoreDistance = false;

        // 摄像头距离
        public static Vector3 m_mainCameraPos;

        /// <summary>
        /// 每次进游戏需初期化 
        /// </summary>
        public static void reset()
        {
            // Returns all three fields to their starting values, including the camera position,
            // which is set to zero here even though its field has no explicit initializer.
            m_mainCameraPos = Vector3.zero;
            // Positive infinity marks the host position as unknown. Any distance measured from it
            // is infinite until a real position is written.
            m_hostPos = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            m_ignoreDistance = false;
        }		
    }

    /// <summary>
    /// A simple data holder with a resource path and its postfix, both null until set, and no
    /// behaviour of its own.
    /// </summary>
    public class ResourceInfo
    {
        public string sPath;
        public string sPostfix;
    };
}

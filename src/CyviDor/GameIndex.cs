/*
 * Boots the game from a scene component. It copies inspector fields into static GameCommonInfo,
 * ResourcePath and DebugInfo settings, sorts the device into memory and graphics tiers, starts the
 * application facade and an updater object, applies the URL config, and then loads the LoadScene
 * level. Start runs this chain at once, unless a custom splash is enabled and a texture is set. In
 * that case it shows a full-screen quad, and Update calls onStartInner once m_customSplashTime
 * seconds have passed. The chain always runs onStartInner, then InitGame, then startGame.
 */
using System;
using UnityEngine;
using System.IO;

namespace CyviDor{
    public class GameIndex : MonoBehaviour{
        /// <summary>
        /// When left empty, GameCommonInfo.ACCOUNT_ID keeps whatever value it already had.
        /// </summary>
        public string m_account = string.Empty;
        public bool m_mobile = false;
        public bool m_mobileLoad = false;
        public bool m_internet = false;
        public bool m_forBanShu = false;
        public bool m_usingKeyboard = true;
        public string m_version = String.Empty;
        public bool m_fullPower = false;
        public bool m_skipGuide = false;
        /// <summary>
        /// Applied only when both m_internet and m_forBanShu are false; otherwise bBigSkillMode is
        /// not written at all.
        /// </summary>
        public bool m_bigSkillMode = false;
        public bool m_alwaysEnableAutoFight = false;
        /// <summary>
        /// Forced to false in GameCommonInfo whenever m_internet or m_forBanShu is true, whatever
        /// this field says.
        /// </summary>
        public bool m_showPropEntry = false;
        public bool m_showOtherPlayers = true;
        public bool m_openGreenPass = false;
        public bool m_clickGetItem = false;
        /// <summary>
        /// Decides whether InitGame calls StartDownload on the updater; the MD5 file load runs
        /// either way.
        /// </summary>
        public bool m_turnOnUpdater = false;
        public bool m_openDebug = true; 
        public bool m_skipMovies = false;
        public bool m_showNetworkInfo = true;
        public bool m_showLoginMsg = true;
        public bool m_openSendStatistics = true;
        public bool m_enableRelayServer = true;
        public bool m_printLog = false;
        public bool m_openPreloadScene = false;
        public bool m_enableSyncDebug = false;
        public bool m_hideNewestCareer = false;

        /// <summary>
        /// The splash shows only if this is true and m_customSplash is non-null; otherwise
        /// initialisation runs inside Start.
        /// </summary>
        public bool m_useCustomSplash = false;
        /// <summary>
        /// Seconds, accumulated in Update from Time.deltaTime; for example, at 30 fps and 1.0 the
        /// splash ends on about the 30th frame.
        /// </summary>
        public float m_customSplashTime = 1.0f;
        /// <summary>
        /// A new Material is built from this shader for the splash quad, so it must be set whenever
        /// the splash is used.
        /// </summary>
        public Shader m_customSplashShader;

        /// <summary>
        /// Hidden from the Inspector, so the splash branch in Start only runs if this is assigned
        /// by other means before Start.
        /// </summary>
        [HideInInspector]
        public Texture m_customSplash;

        public bool m_HideMonthCard = false;

        private updater m_http_updater;
        /// <summary>
        /// Only InitLoad writes this; once true it stays true.
        /// </summary>
        private bool m_init = false;
        private Camera m_splashCamera;
        /// <summary>
        /// Gates the timer in Update; it is cleared before onStartInner is called, so
        /// initialisation runs once.
        /// </summary>
        private bool m_splashShowNow = false;
        private float m_splashShowTime;

        void Awake()
        {
            // Awake runs before Start, so the 30 fps cap is in place before any initialisation or
            // splash frame.
            Application.targetFrameRate = 30;
        }

        // Use this for initialization
        void Start () {
            // Written before the splash branch, so these paths are available while the splash is
            // still showing.
            GameCommonInfo.persistentDataPath = Application.persistentDataPath;
            GameCommonInfo.appResourcePath = StringUtils.combine(Application.dataPath, "/Resources/");
            GameCommonInfo.bHideMonthCard = m_HideMonthCard;

            // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming for the
            // whole session.
            Screen.sleepTimeout = -1;

            GameCommonInfo.PLATFORM_MODE = (int)GameConstant.PlatformType.PLATFORM_YINGXIONG;

            {
                // Only the existence of this marker file in the persistent data folder is checked;
                // its contents are never read.
                string koa_flag = PathUtils.combine(Application.persistentDataPath, "hOWdOyOUtURNtHISoN");
                if (File.Exists(koa_flag))
                {
                    GameCommonInfo.GameRunMode = (int)GameConstant.GameRunMode.TEST_FILE_MODE;
                    Debug.Log("KOA Run in Test File Mode");
                }
            }
            if (m_useCustomSplash && null != m_customSplash)
            {

                m_splashShowNow = true;
                m_splashShowTime = 0.0f;

                // The splash camera is created with no parent and given the main-camera tag from
                // GameCommonInfo.
                m_splashCamera = NGUITools.AddChild<Camera>(null);
                m_splashCamera.gameObject.transform.position = Vector3.zero;
                m_splashCamera.gameObject.transform.localScale = Vector3.one;
                m_splashCamera.tag = GameCommonInfo.GAME_TAG_DEFINE_MainCamera;

                m_splashCamera.backgroundColor = Color.clear;
                GameObject splashGo = GameObject.CreatePrimitive(PrimitiveType.Quad);
                splashGo.transform.position = Vector3.zero;
                splashGo.transform.localScale = Vector3.one;
                var render = splashGo.GetComponent<MeshRenderer>();
                render.material = new Material(m_customSplashShader);
                render.material.mainTexture = m_customSplash;

                // The quad is bound to the splash camera at distance 5 and sized to the screen
                // size as it is at Start.
                LookAtCamera lookAtCam = splashGo.AddComponent<LookAtCamera>();
                lookAtCam.fullScreen = true;
                lookAtCam.fullScreenDistance = 5.0f;
                lookAtCam.setBindCam(m_splashCamera, true);
                lookAtCam.setBindScreenSize(new Vector2(Screen.width, Screen.height));
                lookAtCam.updateSelf();

            }
            else
            {
                // No splash, so the settings are copied and the game starts within this same Start
                // call.
                this.onStartInner();
            }
        }

        /// <summary>
        /// Runs exactly once, from Start or from Update when the splash timer expires, and ends by
        /// calling InitGame.
        /// </summary>
        void onStartInner()
        {
            if (!string.IsNullOrEmpty(m_account))
            {
                GameCommonInfo.ACCOUNT_ID = m_account;
            }
            GameCommonInfo.GAME_VERSION = m_version;

            ResourcePath.SIMULATE_MOBILE = m_mobile;
            ResourcePath.SIMULATE_MOBILE_ASSETBUNDLE = m_mobileLoad;
            GameCommonInfo.bUsingInternet = m_internet;
            GameCommonInfo.bForBanShu = m_forBanShu;
            GameCommonInfo.bShowOtherPlayers = m_showOtherPlayers;
            GameCommonInfo.bAlwaysEnableAutoFight = m_alwaysEnableAutoFight;
            GameCommonInfo.bSkipMovies = m_skipMovies;
            // Always true here, independent of any inspector field.
            GameCommonInfo.bPlayFirstAni = true;
            GameCommonInfo.bShowPropEntry = m_showPropEntry;
            GameCommonInfo.bOpenGreenPass = m_openGreenPass;
            GameCommonInfo.bClickGetItem = m_clickGetItem;
            GameCommonInfo.turn_on_updater = m_turnOnUpdater;
            GameCommonInfo.bPrintLog = m_printLog;
            GameCommonInfo.bShowNetworkInfo = m_showNetworkInfo;
            GameCommonInfo.bOpenStatistics = m_openSendStatistics;
            GameCommonInfo.bHideNewestCareer = m_hideNewestCareer;


            if (!m_internet && !m_forBanShu)
            {
                GameCommonInfo.bBigSkillMode = m_bigSkillMode;
            }
            else
            {
                GameCommonInfo.bShowPropEntry = false;
            }

            GameCommonInfo.bCanUseKeyboard = m_usingKeyboard;
            GameCommonInfo.bShowLoginMsg = m_showLoginMsg;

            // checkFirstEnter creates its marker file, so it returns true only on a run where that
            // file did not yet exist. This must happen before startGame, which reads the result.
            GameCommonInfo.bGameFirstEnter = checkFirstEnter();

            GameCommonInfo.bSkipGuide = m_skipGuide;
            DebugInfo.DEBUG = m_openDebug;

            Debug.Log(string.Format("debug log: {0}", DebugInfo.DEBUG));

            // The log object is kept alive with DontDestroyOnLoad because startGame replaces the
            // current level.
            if (GameCommonInfo.bPrintLog)
            {
                LogRegister gameLog = NGUITools.AddChild<LogRegister>(null);
                gameLog.name = "__log__";
                DontDestroyOnLoad(gameLog.gameObject);
            }


            InitGame();
        }

        /// <summary>
        /// Sets m_init on the first call; later calls change nothing.
        /// </summary>
        public void InitLoad()
        {
            if (!m_init)
            {
                m_init = true;
            }
        }

        /// <summary>
        /// Machine tiers are computed first. Facade initialisation and startup follow, then the
        /// updater, URL config and device logging, and startGame comes last.
        /// </summary>
        protected void InitGame()
        {
		    checkMachine();

            ApplicationFacade appFacade = ApplicationFacade.getInstance();
            appFacade.doInitializeController();
            appFacade.startup();

            // The updater object is always created; it has no parent and keeps the fixed name
            // "__updater".
            m_http_updater = NGUITools.AddChild<updater>(null);
            m_http_updater.name = "__updater";

            if (GameCommonInfo.turn_on_updater)
            {
                 m_http_updater.StartDownload();
            }
            m_http_updater.LoadDynamicTextureMD5File();

            // The key depends on ResourcePath.SIMULATE_MOBILE, so onStartInner must already have
            // copied m_mobile.
            int configKey = GameUrlConfig.getConfigKey(ResourcePath.SIMULATE_MOBILE);
            Debug.Log(string.Format("use url config: {0}", configKey));

            GameUrlConfig urlData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.GAME_URL_CONFIG_DATA, configKey) as GameUrlConfig;
            // If no config entry matches the key, the URL fields keep their prior values, but
            // PF_ID is still set to the key below.
            if (null != urlData)
            {
                GameCommonInfo.SERVERLIST_URL = urlData.sServerList;
                GameCommonInfo.CHAR_ZONEINFO_URL = urlData.sCharZone;
                GameCommonInfo.MAIN_NOTICE_URL = urlData.sMainNotice;
                GameCommonInfo.GAME_STATISTICS_URL = urlData.sStatistics;
                GameCommonInfo.GIFT_BASE_URL = urlData.sGiftBaseUrl;
            }
            GameCommonInfo.PF_ID = configKey;


            Debug.Log(string.Format("SystemInfo.graphicsDeviceID: {0}", SystemInfo.graphicsDeviceID));
            Debug.Log(string.Format("SystemInfo.graphicsDeviceName: {0}", SystemInfo.graphicsDeviceName));
            Debug.Log(string.Format("SystemInfo.graphicsDeviceVendor: {0}", SystemInfo.graphicsDeviceVendor));
            Debug.Log(string.Format("SystemInfo.graphicsDeviceVendorID: {0}", SystemInfo.graphicsDeviceVendorID));
            Debug.Log(string.Format("SystemInfo.graphicsDeviceVersion: {0}", SystemInfo.graphicsDeviceVersion));
            Debug.Log(string.Format("SystemInfo.graphicsPixelFillrate: {0}", SystemInfo.graphicsPixelFillrate));
            Debug.Log(string.Format("SystemInfo.graphicsShaderLevel: {0}", SystemInfo.graphicsShaderLevel));

            startGame();
        }

        private void startGame()
        {

            if (GameCommonInfo.bOpenStatistics)
            {
                // Only this initialisation depends on bOpenStatistics; the two sends below run
                // regardless of the flag.
                StatisticsCommand.initInfo();
            }

            if (GameCommonInfo.bGameFirstEnter)
            {
                StatisticsVo.send(1);
            }

            StatisticsVo.send(20);

            // Disabling the component stops Update from running any further.
            enabled = false;

            // Loads the level by name, so a scene called LoadScene must be in the build settings.
            Application.LoadLevel("LoadScene");
        }

        /// <summary>
        /// SystemInfo sizes are in megabytes. Example: 1100 MB of RAM is below 1152, so the machine
        /// and memory tiers are both POOR, with 16-bit depth and ARGB4444 render textures, and the
        /// method returns before nGraphicLevel is ever set.
        /// </summary>
        private void checkMachine()
        {
            if (SystemInfo.systemMemorySize < 1024 + 128)
            { // 1GB以下
                UITextureRenderer.RenderDepth = 16;
                UITextureRenderer.RenderFormat = RenderTextureFormat.ARGB4444;
                GameCommonInfo.nMachineLevel = GameCommonInfo.MachineLevel.POOR;
                GameCommonInfo.nMemoryLevel = GameCommonInfo.MachineLevel.POOR;
                return;
            }
            // RAM bands: 1152 to 1536 MB is LOW, up to 2048 MB is MID, and above that is HIGH.
            if (SystemInfo.systemMemorySize <= 1024 + 512)
            {    // 1.5GB以下
                GameCommonInfo.nMemoryLevel = GameCommonInfo.MachineLevel.LOW;
            }
			else if (SystemInfo.systemMemorySize <= 1024 + 1024) // 2G以下
            {	
                GameCommonInfo.nMemoryLevel = GameCommonInfo.MachineLevel.MID;
            }
			else
            {
                GameCommonInfo.nMemoryLevel = GameCommonInfo.MachineLevel.HIGH;
            }
			
			// From here the machine tier follows graphics memory, not RAM. Example: 2000 MB of RAM
			// with 300 MB of VRAM gives memory MID but machine and graphics NORMAL.
			if (SystemInfo.graphicsMemorySize < 256)
            {
                GameCommonInfo.nMachineLevel = GameCommonInfo.MachineLevel.LOW;
                GameCommonInfo.nGraphicLevel = GameCommonInfo.MachineLevel.LOW;
            }
            else if (SystemInfo.graphicsMemorySize < 512)
            { // 512以下
                GameCommonInfo.nMachineLevel = GameCommonInfo.MachineLevel.NORMAL;
                GameCommonInfo.nGraphicLevel = GameCommonInfo.MachineLevel.NORMAL;
            }
            else if (SystemInfo.graphicsMemorySize < 1024)
            { // 1G以下
                GameCommonInfo.nMachineLevel = GameCommonInfo.MachineLevel.MID;
                GameCommonInfo.nGraphicLevel = GameCommonInfo.MachineLevel.MID;
            }
            else if (SystemInfo.graphicsMemorySize < 2048)
            { // 2G以下
                GameCommonInfo.nMachineLevel = GameCommonInfo.MachineLevel.GOOD;
                GameCommonInfo.nGraphicLevel = GameCommonInfo.MachineLevel.GOOD;
            }
            else
            {
                GameCommonInfo.nMachineLevel = GameCommonInfo.MachineLevel.HIGH;
                GameCommonInfo.nGraphicLevel = GameCommonInfo.MachineLevel.HIGH;
            }
        }

        /// <summary>
        /// The existence of koa.xml marks a prior launch. Any write failure is swallowed and the
        /// method still returns true, so while the file cannot be written, every launch counts as
        /// the first.
        /// </summary>
        private bool checkFirstEnter()
        {
            string koaPath = StringUtils.combine(Application.persistentDataPath, "/koa.xml");

            if (File.Exists(koaPath))
            {
                return false;
            }
            else
            {
                try
                {
                    File.WriteAllText(koaPath, "0");
                }
                catch (Exception)
                { 
                }
                return true;
            }

        }

        // Update is called once per frame
        void Update () {
            // The timer advances only while the splash is active; once it reaches
            // m_customSplashTime, the flag is cleared and initialisation runs.
            if (m_splashShowNow)
            {
                m_splashShowTime += Time.deltaTime;

                if (m_splashShowTime >= m_customSplashTime)
                {
                    m_splashShowNow = false;
                    this.onStartInner();
                }
            }
        }

        void OnDestroy()
        {

        }
    }
}

/*
 * Acts as the game's audio hub on top of FMOD. It loads sound banks, plays background music with a
 * parallel ambience layer, and routes UI, environment and effect sounds to named sound groups.
 * Banks load in three ways: a fixed set in presetup, startup banks in setup, and all others on
 * first use through doPrepareBank. Sound groups report bank use through callbacks that keep a
 * per-bank use count, and that count, together with each bank's dispose type, decides when a bank
 * is unloaded. Before anything is played, event paths from the config tables are turned into GUID
 * strings through a text table loaded in presetup. The calls must run in this order: doInitialize
 * (creates the players), then presetup (volume maps, GUIDs), then setup (bank classification, BGM
 * and UI lookup maps), with updateFixed called every frame after that.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AnimationOrTween;
using FMODUnity;

namespace CyviDor {
    public class AudioApplicationController : IApplicationController,
        ITrueUIAudioController, IAudioApplicationController {
        /// <summary>
        /// Global switch. When false, most public entry points return at once, and presetup and
        /// setup never build their maps, so the lookups that depend on them stay null.
        /// </summary>
        public static bool enableAudio = true;

        /// <summary>
        /// Marker for the default talk sound. The talk methods swap it for the default talk audio
        /// id from GameCommonRes, and isTalkAudioPlaying always reports false for it.
        /// </summary>
        public const string DEFAULT_TALK_AUDIO_MARK = "__word__";
        /// <summary>
        /// Banks loaded by presetup. Entry i pairs with PreSetupBankIDs[i], so the two arrays must
        /// keep the same length and order. setup checks bank names against this list so that these
        /// banks are not loaded a second time.
        /// </summary>
        public static readonly string[] PreSetupBanks = new string[]{
            Settings.Instance.MasterBank,
            "open_cg",
            "ui",
        };
        /// <summary>
        /// Bank ids recorded in m_loadedBankMap for the preset banks. Each entry starts with a null
        /// config and receives its config in setup when a SOUND_BANK entry with the same id names a
        /// preset bank.
        /// </summary>
        public static readonly int[] PreSetupBankIDs = new int[]{
            0,
            499,
            100,
        };

        /// <summary>
        /// The group names below are the keys shared by m_soundGroupMap and both volume scale maps.
        /// "bgm" keys only the volume maps and the standalone BGM player, and "env" keys both the
        /// env FMSoundGroup and the BGM ambience player.
        /// </summary>
        public const string GROUP_NAME_Background = "bgm";
        public const string GROUP_NAME_UI = "ui";
        public const string GROUP_NAME_Environment = "env";
        public const string GROUP_NAME_Effect = "effect";
        public const string PARAMTER_LOOP_STOP = "stop";

        /// <summary>
        /// Used in place of a scene id in BGM keys for UI music, with the UI id in the part slot.
        /// For example, uiId 3 gives the key "-500_3_0_0".
        /// </summary>
        public const int BGM_UI_MAIN_ID = -500;
        /// <summary>
        /// Same scheme for trigger music: triggerId 7 gives the key "-501_7_0_0".
        /// </summary>
        public const int BGM_TRIGGER_MAIN_ID = -501;

        /// <summary>
        /// Set by clearOnLoad and consumed by the next updateFixed, which stops every group,
        /// empties the player and track pools and clears the flag. stopAll also clears it.
        /// </summary>
        private bool m_clearSoundTracks = false;
        private bool m_listening = false;

        /// <summary>
        /// Keeps the group names in insertion order so the per-frame loops can walk the groups by
        /// index. Kept in step with m_soundGroupMap by addGroup.
        /// </summary>
        private List<string> m_groupNames;
        /// <summary>
        /// BGM player kept outside m_soundGroupMap. updateFixed, stopAll and updateGroupVolumeScale
        /// therefore handle it directly.
        /// </summary>
        private FMSoundSingle m_bgmSound;
        /// <summary>
        /// Ambience layer of each BGM config. Its volume follows the "env" group scale.
        /// </summary>
        private FMSoundSimple m_bgmEnvSound;
        private Dictionary<string, FMSoundGroup> m_soundGroupMap;

        /// <summary>
        /// Volume scale chosen by the player in settings, per group name. The effective group
        /// volume is this value times the game scale.
        /// </summary>
        private Dictionary<string, float> m_playerVolumeScaleMap;
        /// <summary>
        /// Volume scale set by game logic, such as ducking by volumeDown, per group name. It is
        /// multiplied with the player scale.
        /// </summary>
        private Dictionary<string, float> m_gameVolumeScaleMap;

        /// <summary>
        /// Scratch fields reused by many methods as the current group, loop name, loop bound and
        /// loop index. m_cachedGroupCount must equal m_groupNames.Count, which addGroup keeps true.
        /// </summary>
        private FMSoundGroup m_cachedSoundGroup;
        private string m_cachedGroupName = string.Empty;
        private int m_cachedGroupCount = 0;
        private int m_cachedGroupIndex = 0;

        /// <summary>
        /// Bank id to config. Any entry, even a null one from presetup, counts as loaded, so
        /// doPrepareBank returns without loading again.
        /// </summary>
        private Dictionary<int, SoundBankConfigData> m_loadedBankMap;
        /// <summary>
        /// Bank id to the number of active users, counted up and down by the sound groups' bank
        /// callbacks.
        /// </summary>
        private Dictionary<int, int> m_loadedBankUseMap;
        /// <summary>
        /// Banks with dispose type LOAD. They are force-unloaded by unloadDynamicBanks during
        /// clearOnLoad.
        /// </summary>
        private List<int> m_clearOnLoadBankList;
        /// <summary>
        /// Battle-startup bank ids collected by setup without loading them. They are handed out by
        /// getBattleBanks.
        /// </summary>
        private List<int> m_battleLoadBankList;
        /// <summary>
        /// Banks with dispose type BATTLE. They are force-unloaded by unloadBattleBanks.
        /// </summary>
        private List<int> m_clearOnBattleBankList;

        /// <summary>
        /// Persistent transform that FMOD uses as the listener, created on the first
        /// setListenerLocation call.
        /// </summary>
        private Transform m_listenerDummy;
        /// <summary>
        /// UI resource name to UI sound string id, built from SOUND_UI configs in setup. The first
        /// config that lists a resource wins.
        /// </summary>
        private Dictionary<string, string> m_uiResToAudioMap;
        /// <summary>
        /// BGM key (see getBgmKey) to background config, built once in setup.
        /// </summary>
        private Dictionary<string, SoundBackgroundConfigData> m_bgmConfigMap;

        /// <summary>
        /// FMOD event path to GUID string, filled by initGUIDs. Every play and stop path resolves
        /// its event through it.
        /// </summary>
        private Dictionary<string, string> m_guidMap = new Dictionary<string, string>();

        /// <summary>
        /// One-shot guards for presetup and setup. They are never reset, so a second call does
        /// nothing.
        /// </summary>
        private bool m_presetup = false;
        private bool m_setup = false;

        //for smooth background sound by volume
        private float maxVol = 1f;
        /// <summary>
        /// Game volume scale applied to the bgm and env groups while at least one user has asked
        /// for ducking. maxVol is the value restored afterwards.
        /// </summary>
        private float volDownRate = 0.5f;
        private float unVolDownRate = 2f;
        /// <summary>
        /// Set of objects currently asking for the background to be ducked. Only the first add and
        /// the last removal change the volume.
        /// </summary>
        private UserManager<object> m_volumeUser = new UserManager<object>();

        public AudioApplicationController() {

        }

        /// <summary>
        /// Creates the BGM players and groups. This must run before updateFixed or any BGM call,
        /// because those use m_bgmSound and m_bgmEnvSound without a null check.
        /// </summary>
        public bool doInitialize() {
            initGroups();
            return true;
        }

        public void doResetController() {
            stopAll();
        }

        /// <summary>
        /// Loads the GUID table, creates the listener, loads the preset banks and creates the
        /// volume maps. It runs at most once, and only while audio is enabled.
        /// </summary>
        public void presetup() {
            if (!enableAudio) {
                return;
            }

            if (m_presetup) {
                return;
            }
            m_presetup = true;

            // Loaded before any bank so that event paths can be resolved as soon as sounds start
            // playing.
            initGUIDs();

            // Creates the listener dummy at the origin. FMOD then has a listener before the first
            // bank loads.
            this.setListenerLocation(Vector3.zero, Vector3.zero);

            string bankName = string.Empty;

            // These collections are created lazily both here and in setup, so whichever of the two
            // runs first creates them.
            if (m_loadedBankMap == null) {
                m_loadedBankMap = new Dictionary<int, SoundBankConfigData>();
            }

            if (m_loadedBankUseMap == null) {
                m_loadedBankUseMap = new Dictionary<int, int>();
            }

            if (m_clearOnLoadBankList == null) {
                m_clearOnLoadBankList = new List<int>();
            }

            if (m_battleLoadBankList == null) {
                m_battleLoadBankList = new List<int>();
            }

            if (m_clearOnBattleBankList == null) {
                m_clearOnBattleBankList = new List<int>();
            }

            int bankCount = PreSetupBanks.Length;
            for (int i = 0; i < bankCount; i++) {
                bankName = PreSetupBanks[i];
                // A bank that fails to load is skipped and not recorded. A later doPrepareBank for
                // that id will try again if a config exists.
                try {
                    FMODUnity.RuntimeManager.LoadBankByPath(bankName,
                        this.onGetBankPath(bankName)
                        );
                } catch {
                    continue;
                }

                // Dictionary.Add throws on a duplicate key, so PreSetupBankIDs must not repeat an
                // id.
                m_loadedBankMap.Add(PreSetupBankIDs[i], null);
            }

            // Volume maps are created only here. setPlayerVolumeScale and setGameVolumeScale index
            // them without a null check, so presetup must come first.
            initVolumeScaleMap();
        }

        /// <summary>
        /// Sorts every SOUND_BANK config: preset banks get their config attached, battle banks are
        /// queued, startup banks are loaded now, and any other type is left for doPrepareBank to
        /// load on first use.
        /// </summary>
        public void setup() {
            if (!enableAudio) {
                return;
            }

            if (m_setup) {
                return;
            }
            m_setup = true;

            this.setListenerLocation(Vector3.zero, Vector3.zero);

            // Dictionary keyed by config id. Each value is cast below, and entries of another type
            // are skipped.
            Dictionary<int, BaseConfigData> soundBankConfigMap =
                ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.SOUND_BANK);
            SoundBankConfigData config = null;
            string bankName = string.Empty;

            if (m_loadedBankMap == null) {
                m_loadedBankMap = new Dictionary<int, SoundBankConfigData>();
            }

            if (m_loadedBankUseMap == null) {
                m_loadedBankUseMap = new Dictionary<int, int>();
            }

            if (m_clearOnLoadBankList == null) {
                m_clearOnLoadBankList = new List<int>();
            }

            if (m_battleLoadBankList == null) {
                m_battleLoadBankList = new List<int>();
            }

            if (m_clearOnBattleBankList == null) {
                m_clearOnBattleBankList = new List<int>();
            }

            foreach (int id in soundBankConfigMap.Keys) {
                config = soundBankConfigMap[id] as SoundBankConfigData;
                if (config == null) {
                    continue;
                }

                // Preset banks were already loaded by presetup, so only the config is recorded
                // here. This gives unloadBank and the dispose logic a config to read.
                if (isPreSetupBank(config.getBankName())) {
                    //在预加载组里的使用预加载的即可
                    if (m_loadedBankMap.ContainsKey(config.getId())) {
                        m_loadedBankMap[config.getId()] = config;
                    }
                    else {
                        m_loadedBankMap.Add(config.getId(), config);
                    }

                    continue;
                }

                //战斗资源，战斗是才能加载
                if (config.getStartupType() == (int)
                     SoundBankConfigData.STARTUP_TYPE_BATTLE) {
                    m_battleLoadBankList.Add(config.getId());
                    continue;
                }

                // Types other than startup, such as on-demand banks, are not loaded here.
                // doPrepareBank loads them the first time a sound needs them.
                if (config.getStartupType() != (int)
                     SoundBankConfigData.STARTUP_TYPE_STARTUP) {
                    continue;
                }

                bankName = config.getBankName();
                try {
                    FMODUnity.RuntimeManager.LoadBankByPath(bankName,
                        this.onGetBankPath(bankName)
                        );
                } catch {
                    continue;
                }

                // Recorded only after a load that did not throw. A failed startup bank therefore
                // stays absent and is retried on demand.
                m_loadedBankMap.Add(config.getId(), config);
            }

            // Both maps need the config tables and are built only once. A second setup call could
            // not rebuild them, because m_setup stops it.
            initUIResToAudioMap();
            initBgmConfigMap();
        }

        /// <summary>
        /// Rebuilds m_guidMap from lines of the form "&lt;guid&gt; &lt;path&gt;". For example, "
        /// G1   event:/bgm/a  " is trimmed, split at the first space into "G1" and "event:/bgm/a",
        /// and stored as path to GUID. Lines without a space, and paths that do not start with
        /// "event:", are ignored. The first line for a path wins.
        /// </summary>
        protected void initGUIDs() {
            m_guidMap.Clear();

            string txt = loadGUIDsTxt();
            if (string.IsNullOrEmpty(txt)) {
                return;
            }

            // Normalises CRLF and lone CR to LF so that one split handles files from any platform.
            txt = txt.Replace("\r\n", "\n");
            txt = txt.Replace("\r", "\n");
            string[] lines = txt.Split(new char[] { '\n' });
            if (lines == null || lines.Length <= 0) {
                return;
            }

            string line = string.Empty;
            string guid = string.Empty;
            string path = string.Empty;
            int index = 0;
            int numLines = lines.Length;
            for (int i = 0; i < numLines; i++) {
                line = lines[i];
                line = line.Trim();

                // Splits at the first space only, so a path that contains spaces survives the
                // split and is trimmed afterwards.
                index = line.IndexOf(" ");
                if (index == -1) {
                    continue;
                }

                guid = line.Substring(0, index);
                path = line.Substring(index + 1);
                path = path.Trim();

                // IndexOf must be 0: the prefix has to open the path, not just appear somewhere
                // inside it.
                if (path.IndexOf("event:") != 0) {
                    continue;
                }

                guid = guid.Trim();

                if (!m_guidMap.ContainsKey(path)) {
                    m_guidMap.Add(path, guid);
                }
            }
        }

        /// <summary>
        /// Returns the GUID table text. When the updater is on and a downloaded copy exists under
        /// persistent data, that copy is used; otherwise the bundled resource is loaded. When
        /// neither is found the result is empty, the GUID map stays empty, and every event lookup
        /// fails, so no sound can play.
        /// </summary>
        protected string loadGUIDsTxt() {
            string resName = "GUIDs";
            string config_res = ResourcePath.getConfigPath(resName);

            string persisDataRoot = PathUtils.combine(GameCommonInfo.persistentDataPath, "Assets");
            string filePath = PathUtils.combine(persisDataRoot, StringUtils.combine(resName, new object[] {
                ".txt"}));

            string result = string.Empty;
            if (GameCommonInfo.turn_on_updater
                && File.Exists(filePath)
                ) {
                config_res = filePath;
                result = File.ReadAllText(config_res);
            }
            else {
                UnityEngine.Object config_obj = null;
                config_obj = Resources.Load(config_res);

                if (config_obj != null) {
                    // TextAsset gives the raw text. Any other asset type falls back to its
                    // ToString().
                    if (config_obj is TextAsset) {
                        result = (config_obj as TextAsset).text;
                    }
                    else {
                        result = config_obj.ToString();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Null or empty paths are returned unchanged. A path missing from the table gives an empty
        /// string, which every caller treats as "event unavailable" and skips.
        /// </summary>
        protected string getGUIDByPath(string path) {
            if (string.IsNullOrEmpty(path)) {
                return path;
            }

            string out_guid = string.Empty;
            if (m_guidMap.TryGetValue(path, out out_guid)) {
                return out_guid;
            }

            return string.Empty;
        }

        /// <summary>
        /// Ordinal comparison against the preset list. A null name matches nothing.
        /// </summary>
        protected bool isPreSetupBank(string name) {
            int count = PreSetupBanks.Length;
            for (int i = 0; i < count; i++) {
                if (PreSetupBanks[i].Equals(name)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds the BGM lookup once. When two configs share a key, the first one enumerated is
        /// kept.
        /// </summary>
        protected void initBgmConfigMap() {
            if (m_bgmConfigMap != null) {
                return;
            }
            m_bgmConfigMap = new Dictionary<string, SoundBackgroundConfigData>();

            Dictionary<int, BaseConfigData> soundBgmConfigMap =
                ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.SOUND_BACKGROUND);
            SoundBackgroundConfigData config = null;
            string key = string.Empty;

            foreach (int id in soundBgmConfigMap.Keys) {
                config = soundBgmConfigMap[id] as SoundBackgroundConfigData;
                if (config == null) {
                    continue;
                }

                key = getBgmKey(config.getSceneId(), config.getPartIndex(),
                    config.getBuildingType(), config.getLandingId());
                if (!m_bgmConfigMap.ContainsKey(key)) {
                    m_bgmConfigMap.Add(key, config);
                }
            }
        }

        /// <summary>
        /// Joins the four ids with underscores. For example, scene 1001, part 2, building 0,
        /// landing 0 gives "1001_2_0_0". Callers that pass zeros select the scene-wide entry.
        /// </summary>
        protected string getBgmKey(int sceneId, int partIndex, int buildingType, int landingId) {
            return StringUtils.combine( sceneId.ToString(), new object[] {
                        "_",
                        partIndex.ToString(),
                        "_",
                        buildingType.ToString(),
                        "_",
                        landingId.ToString()
            });
        }

        /// <summary>
        /// Returns null when audio is off or no config matches the key. Requires setup to have
        /// built m_bgmConfigMap.
        /// </summary>
        protected SoundBackgroundConfigData getBgmConfig(int sceneId, int partIndex,
            int buildingType, int landingId) {

            if (!enableAudio) {
                return null;
            }

            string key = getBgmKey(sceneId, partIndex,
                buildingType, landingId);

            if (m_bgmConfigMap.ContainsKey(key)) {
                return m_bgmConfigMap[key];
            }

            return null;
        }

        /// <summary>
        /// Builds the key from the live scene, part and building type of the terrain controller and
        /// the local player's landing id. It does no enableAudio check, but every caller makes one.
        /// </summary>
        protected SoundBackgroundConfigData getBgmConfigCurrent() {
            string key = getBgmKey(
                ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene(),
                ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentPartIndex(),
                ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType(),
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId());

            if (m_bgmConfigMap.ContainsKey(key)) {
                return m_bgmConfigMap[key];
            }

            return null;
        }

        /// <summary>
        /// On the first call, creates a persistent "_audio_" object that survives scene loads,
        /// enforces FMOD library load order and marks that a listener exists. Every call then moves
        /// the dummy and forwards it to FMOD as the listener position.
        /// </summary>
        public void setListenerLocation(Vector3 pos, Vector3 forward) {
            if (m_listenerDummy == null) {
                m_listenerDummy = NGUITools.AddChild(null).transform;
                m_listenerDummy.name = "_audio_";
                GameObject.DontDestroyOnLoad(m_listenerDummy.gameObject);

                RuntimeUtils.EnforceLibraryOrder();
                FMODUnity.RuntimeManager.HasListener = true;
            }

            m_listenerDummy.transform.position = pos;
            m_listenerDummy.transform.forward = forward;

            FMODUnity.RuntimeManager.SetListenerLocation(m_listenerDummy);
        }

        protected string onGetBankPath(string bankName) {
            string persisDataRoot = PathUtils.combine(Application.persistentDataPath, StringUtils.combine("Assets/", new object[] {
                       bankName,
                       ".bank"}));
            if (File.Exists(persisDataRoot)) {
                if (!persisDataRoot.StartsWith("file://")) {
                    if (persisDataRoot.StartsWith("/") || persisDataRoot.StartsWith("\\")) {
                        persisDataRoot = string.Format("file://{0}", persisDataRoot);
                    }
                    else {
                        persisDataRoot = string.Format("file:///{0}", persisDataRoot);
                    }
                }

                return persisDataRoot;
            }

            string dataRoot = null;
            if (Path.GetExtension(Application.dataPath) == ".apk") {
                dataRoot = "file:///android_asset";
            }
            else {
                dataRoot = string.Format("jar:file://{0}!/assets",
                    Application.dataPath);
            }

            return PathUtils.combine(dataRoot, StringUtils.combine(bankName, new object[] {
                       ".bank"}));
        }

        /// <summary>
        /// Loads a bank ahead of use. The success flag from doPrepareBank is discarded.
        /// </summary>
        public void loadBank(int bankId) {
            doPrepareBank(bankId);
        }

        /// <summary>
        /// Unloads a recorded bank unless its dispose type is NEVER. Without forced, any bank still
        /// in use (use count above 0) is kept. The map entry is removed before FMOD unloads the
        /// bank, so a later doPrepareBank will reload it.
        /// </summary>
        public void unloadBank(int bankId, bool forced = false) {
            if (!m_loadedBankMap.ContainsKey(bankId)) {
                return;
            }

            SoundBankConfigData config = m_loadedBankMap[bankId];
            if (config.getDisposeType() == (int)SoundBankConfigData.DISPOSE_TYPE_NEVER) {
                return;
            }

            if (!forced && this.getBankUseCount(bankId) > 0) {
                return;
            }

            m_loadedBankMap.Remove(bankId);
            FMODUnity.RuntimeManager.UnloadBank(config.getBankName());
        }

        /// <summary>
        /// Force-unloads, in reverse load order, every bank marked for clearing on load, then
        /// empties the list. unloadBank does not change this list, so walking it with an index is
        /// stable.
        /// </summary>
        public void unloadDynamicBanks() {
            if (m_clearOnLoadBankList.Count > 0) {
                int count = m_clearOnLoadBankList.Count;
                for (int i = count - 1; i >= 0; i--) {
                    unloadBank(m_clearOnLoadBankList[i], true);
                }

                m_clearOnLoadBankList.Clear();
            }
        }

        /// <summary>
        /// Same pattern as unloadDynamicBanks, but for banks that doPrepareBank marked with dispose
        /// type BATTLE.
        /// </summary>
        public void unloadBattleBanks() {
            //清理战斗动态中加载的内存
            if (m_clearOnBattleBankList.Count > 0) {
                int count = m_clearOnBattleBankList.Count;
                for (int i = count - 1; i >= 0; i--) {
                    unloadBank(m_clearOnBattleBankList[i], true);
                }

                m_clearOnBattleBankList.Clear();
            }
        }

        /// <summary>
        /// Returns the controller's own list, not a copy, so any change a caller makes to it
        /// changes what this controller holds.
        /// </summary>
        public List<int> getBattleBanks() {
            return m_battleLoadBankList;
        }

        /// <summary>
        /// Banks with no recorded users count as 0.
        /// </summary>
        protected int getBankUseCount(int bankId) {
            if (m_loadedBankUseMap.ContainsKey(bankId)) {
                return m_loadedBankUseMap[bankId];
            }

            return 0;
        }

        protected void increaseBankUseCount(int bankId) {
            if (!m_loadedBankUseMap.ContainsKey(bankId)) {
                m_loadedBankUseMap.Add(bankId, 1);
            }
            else {
                m_loadedBankUseMap[bankId]++;
            }
        }

        /// <summary>
        /// Returns true only when the count drops from 1 to 0. For example, 2 becomes 1 and returns
        /// false, 1 becomes 0 and returns true, and a count already at 0 stays 0 and returns false,
        /// so extra "unused" calls cannot trigger an unload twice.
        /// </summary>
        protected bool decreaseBankUseCount(int bankId) {
            if (m_loadedBankUseMap.ContainsKey(bankId)) {
                int cout = m_loadedBankUseMap[bankId];
                if (cout > 0) {
                    cout--;
                    m_loadedBankUseMap[bankId] = cout;

                    if (cout <= 0) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Ensures a bank is loaded and returns false when it has no SOUND_BANK config or FMOD
        /// throws while loading. Every play path checks this result and skips the sound on false.
        /// Banks it loads are also listed for their dispose trigger.
        /// </summary>
        protected bool doPrepareBank(int bankId) {
            if (m_loadedBankMap.ContainsKey(bankId)) {
                return true;
            }

            SoundBankConfigData config = ConfigDataManagerCenter.getInstance().
                getData((int)ConfigDataType.SOUND_BANK,
                bankId) as SoundBankConfigData;

            if (config == null) {
                return false;
            }

            try {
                FMODUnity.RuntimeManager.LoadBankByPath(config.getBankName(),
                    this.onGetBankPath(config.getBankName())
                    );
            } catch {
                return false;
            }

            m_loadedBankMap.Add(bankId, config);

            //ingore SoundBankConfigData.DisposeType.Never and use the following 
            //process to clear
            if (config.getDisposeType() == SoundBankConfigData.
                    DISPOSE_TYPE_LOAD) {
                m_clearOnLoadBankList.Add(bankId);
            }
            else if (config.getDisposeType() == SoundBankConfigData.
                    DISPOSE_TYPE_BATTLE) {
                m_clearOnBattleBankList.Add(bankId);
            }

            return true;
        }

        /// <summary>
        /// Runs once. It creates the standalone BGM and ambience players, then the three named
        /// groups. Groups are added only through addGroup, so m_groupNames, m_soundGroupMap and
        /// m_cachedGroupCount stay consistent.
        /// </summary>
        protected void initGroups() {
            if (m_soundGroupMap != null) {
                return;
            }

            m_soundGroupMap = new Dictionary<string, FMSoundGroup>();
            m_groupNames = new List<string>();

            m_bgmSound = addSingle(GROUP_NAME_Background);
            m_bgmEnvSound = addSimple(GROUP_NAME_Environment);

            this.addGroup(GROUP_NAME_UI);
            this.addGroup(GROUP_NAME_Environment);
            this.addGroup(GROUP_NAME_Effect);
        }

        /// <summary>
        /// Creates a one-track player whose bank use is reported to the use counters. Unlike
        /// addGroup, the player is not added to m_soundGroupMap.
        /// </summary>
        protected FMSoundSingle addSingle(string name) {
            FMSoundSingle group = new FMSoundSingle(name);
            group.setBankUsedCallback(
                new UIStatic.UIDelegate<int>(onSoundBankUsed));
            group.setBankUnUsedCallback(
                new UIStatic.UIDelegate<int>(onSoundBankUnUsed));

            return group;
        }

        protected FMSoundSimple addSimple(string name) {
            FMSoundSimple group = new FMSoundSimple(name);
            group.setBankUsedCallback(
                new UIStatic.UIDelegate<int>(onSoundBankUsed));
            group.setBankUnUsedCallback(
                new UIStatic.UIDelegate<int>(onSoundBankUnUsed));

            return group;
        }

        /// <summary>
        /// Registers a group once and wires its bank callbacks to the use counters, which is how
        /// bank lifetimes follow the sounds actually playing.
        /// </summary>
        protected void addGroup(string name) {
            if (m_soundGroupMap.ContainsKey(name)) {
                return;
            }

            FMSoundGroup group = new FMSoundGroup(name);
            group.setBankUsedCallback(
                new UIStatic.UIDelegate<int>(onSoundBankUsed));
            group.setBankUnUsedCallback(
                new UIStatic.UIDelegate<int>(onSoundBankUnUsed));

            m_soundGroupMap.Add(name, group);
            m_groupNames.Add(name);

            // The per-frame loops run up to this count, not up to the list length, so it must be
            // updated with every addition.
            m_cachedGroupCount = m_groupNames.Count;
        }

        /// <summary>
        /// Lets config rows name any group. A name not seen before becomes a new group that
        /// updateFixed, stopAll and adjustPitchScale then include.
        /// </summary>
        protected void doPrepareGroup(string groupName) {
            this.addGroup(groupName);
        }

        protected void onSoundBankUsed(int bankId) {
            increaseBankUseCount(bankId);
        }

        /// <summary>
        /// When a bank's last user stops, only banks configured with dispose type UNUSE are
        /// unloaded. The config is read fresh from the config manager, not from m_loadedBankMap.
        /// </summary>
        protected void onSoundBankUnUsed(int bankId) {
            if (decreaseBankUseCount(bankId)) {
                SoundBankConfigData config = ConfigDataManagerCenter.getInstance().
                        getData((int)ConfigDataType.SOUND_BANK, bankId)
                        as SoundBankConfigData;
                if (config != null) {
                    if (config.getDisposeType() == SoundBankConfigData.
                            DISPOSE_TYPE_UNUSE) {
                        unloadBank(config.getId(), true);
                    }
                }
            }
        }

        /// <summary>
        /// True when the configured music for this key is the path the BGM player is currently on.
        /// Both sides use the GUID form of the event, because the player is given GUIDs.
        /// </summary>
        public bool isCurrentBGM(int scene, int part, int building, int landing) {
            SoundBackgroundConfigData config = getBgmConfig(scene, part,
                    building, landing);
            if (config == null) {
                return false;
            }

            string audioEvent = config.getAudioEvent();
            audioEvent = getGUIDByPath(audioEvent);
            return m_bgmSound.isCurrentPath(audioEvent);
        }

        /// <summary>
        /// Plays the scene-wide music entry (part, building and landing all 0). Nothing happens
        /// inside the game editor or while audio is off.
        /// </summary>
        public void playBGMByScene(int sceneId,
            AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate,
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false) {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            playBGM(getBgmConfig(sceneId, 0, 0, 0), startMode,
                stopMode, fadeOutSpeed, fadeOutGradientSpeed,
                stopPause);
        }

        /// <summary>
        /// Plays UI music looked up under BGM_UI_MAIN_ID with the UI id as the part index.
        /// </summary>
        public void playBGMByUI(int uiId,
            AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate,
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false) {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            playBGM(getBgmConfig(BGM_UI_MAIN_ID, uiId, 0, 0), startMode,
                stopMode, fadeOutSpeed, fadeOutGradientSpeed,
                stopPause);
        }

        /// <summary>
        /// Plays trigger music looked up under BGM_TRIGGER_MAIN_ID with the trigger id as the part
        /// index.
        /// </summary>
        public void playBGMByTrigger(int triggerId,
            AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate,
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false) {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            playBGM(getBgmConfig(BGM_TRIGGER_MAIN_ID, triggerId, 0, 0), startMode,
                stopMode, fadeOutSpeed, fadeOutGradientSpeed,
                stopPause);
        }

        public void playBGM(int sceneId, int partIndex, int buildingType, int landingId,
            AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate,
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false) {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            playBGM(getBgmConfig(sceneId, partIndex, buildingType, landingId), startMode,
                stopMode, fadeOutSpeed, fadeOutGradientSpeed,
                stopPause);
        }

        /// <summary>
        /// Plays the music matching where the local player currently is (see getBgmConfigCurrent).
        /// </summary>
        public void playBGMCurrent(
            AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate,
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false) {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            playBGM(getBgmConfigCurrent(), startMode,
                stopMode, fadeOutSpeed, fadeOutGradientSpeed,
                stopPause);
        }

        /// <summary>
        /// Starts the music and the ambience of a config independently: each layer plays only if
        /// its event resolves to a GUID and its bank can be prepared. A null config leaves the
        /// current music alone unless stopOnFailed is set.
        /// </summary>
        public void playBGM(SoundBackgroundConfigData config,
            AudioPlayer.StartMode startMode = AudioPlayer.StartMode.Immediate,
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false,
            bool stopOnFailed = false) {
            if (config == null) {
                if (stopOnFailed) {
                    stopBGM(stopMode, stopPause, fadeOutSpeed, fadeOutGradientSpeed,
                    stopPause);
                }

                return;
            }

            int bankID = config.getBankId();
            string audioEvent = config.getAudioEvent();
            audioEvent = getGUIDByPath(audioEvent);

            if (!string.IsNullOrEmpty(audioEvent)
                && doPrepareBank(bankID)
                ) {
                m_bgmSound.play(bankID, audioEvent,
                    SoundLocation.Type.None,
                    null,
                    0f,
                    0,
                    1f,
                    1f,
                    startMode,
                    stopMode,
                    fadeOutSpeed,
                    fadeOutGradientSpeed,
                    stopPause,
                    true);
            }

            // An ambience bank id of 0 or less reuses the music bank. For example, bank 12 with
            // ambience bank 0 prepares bank 12 for both layers.
            int envBankID = config.getEnvBankId();
            if (envBankID <= 0) {
                envBankID = bankID;
            }

            string envAudioEvent = config.getEnvAudioEvent();
            envAudioEvent = getGUIDByPath(envAudioEvent);

            if (!string.IsNullOrEmpty(envAudioEvent)
                && doPrepareBank(envBankID)
                ) {
                m_bgmEnvSound.play(bankID, envAudioEvent,
                    SoundLocation.Type.None,
                    null,
                    0.5f,
                    0,
                    1f,
                    1f,
                    AudioPlayer.StartMode.Immediate,
                    stopMode,
                    fadeOutSpeed,
                    fadeOutGradientSpeed,
                    true);
            }
        }

        /// <summary>
        /// Stops whichever of the scene-wide entry's events is playing, with the same key
        /// convention as playBGMByScene.
        /// </summary>
        public void stopBGMByScene(int sceneId,
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            bool removeCache = false,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false, bool stopResume = false,
            AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate,
            bool includeEnv = true) {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            stopBGM(getBgmConfig(sceneId, 0, 0, 0),
                    stopMode, removeCache, fadeOutSpeed, fadeOutGradientSpeed,
                    stopPause, stopResume, resumeMode, includeEnv);
        }

        public void stopBGMByUI(int uiId,
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            bool removeCache = false,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false, bool stopResume = false,
            AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate,
            bool includeEnv = true) {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            stopBGM(getBgmConfig(BGM_UI_MAIN_ID, uiId, 0, 0),
                    stopMode, removeCache, fadeOutSpeed, fadeOutGradientSpeed,
                    stopPause, stopResume, resumeMode, includeEnv);
        }

        public void stopBGMByTrigger(int triggerId,
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            bool removeCache = false,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false, bool stopResume = false,
            AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate,
            bool includeEnv = true) {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            stopBGM(getBgmConfig(BGM_TRIGGER_MAIN_ID, triggerId, 0, 0),
                    stopMode, removeCache, fadeOutSpeed, fadeOutGradientSpeed,
                    stopPause, stopResume, resumeMode, includeEnv);
        }

        public void stopBGM(int sceneId, int partIndex, int buildingType, int landingId,
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            bool removeCache = false,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false, bool stopResume = false,
            AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate,
            bool includeEnv = true) {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            stopBGM(getBgmConfig(sceneId, partIndex, buildingType, landingId),
                    stopMode, removeCache, fadeOutSpeed, fadeOutGradientSpeed,
                    stopPause, stopResume, resumeMode, includeEnv);
        }

        /// <summary>
        /// Stops the BGM player whatever it is playing, and the ambience too unless includeEnv is
        /// false. No config lookup is involved.
        /// </summary>
        public void stopBGM(
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            bool removeCache = false,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false, bool stopResume = false,
            AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate,
            bool includeEnv = true) {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            m_bgmSound.stop(stopMode, removeCache, fadeOutSpeed, fadeOutGradientSpeed,
                    stopPause, stopResume, resumeMode);

            if (includeEnv) {
                m_bgmEnvSound.stop(stopMode, fadeOutSpeed, fadeOutGradientSpeed);
            }
        }

        /// <summary>
        /// Stops the music only if it is this config's event. This can load the config's bank and
        /// create its group, because both are prepared before the stop. When this returns false,
        /// nothing is stopped.
        /// </summary>
        public void stopBGM(SoundBackgroundConfigData config,
            AudioPlayer.StopMode stopMode = AudioPlayer.StopMode.FadeOut,
            bool removeCache = false,
            float fadeOutSpeed = -1f, float fadeOutGradientSpeed = -1f,
            bool stopPause = false, bool stopResume = false,
            AudioPlayer.StartMode resumeMode = AudioPlayer.StartMode.Immediate,
            bool includeEnv = true) {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            if (config == null) {
                return;
            }

            if (!doPrepareBank(config.getBankId())) {
                return;
            }

            doPrepareGroup(config.getGroupName());

            int bankID = config.getBankId();
            string audioEvent = config.getAudioEvent();
            audioEvent = getGUIDByPath(audioEvent);

            if (!string.IsNullOrEmpty(audioEvent)
                && doPrepareBank(bankID)
                ) {
                m_bgmSound.stop(audioEvent, stopMode, removeCache,
                    fadeOutSpeed, fadeOutGradientSpeed,
                    stopPause, stopResume, resumeMode);
            }

            if (includeEnv) {
                int envBankID = config.getEnvBankId();
                if (envBankID <= 0) {
                    envBankID = bankID;
                }

                string envAudioEvent = config.getEnvAudioEvent();
                envAudioEvent = getGUIDByPath(envAudioEvent);

                if (!string.IsNullOrEmpty(envAudioEvent)
                    && doPrepareBank(envBankID)
                    ) {
                    m_bgmEnvSound.stop(envAudioEvent, stopMode,
                        fadeOutSpeed, fadeOutGradientSpeed);
                }
            }
        }

        /// <summary>
        /// Clears the BGM player's cache, no matter what is playing.
        /// </summary>
        public void clearBGMCache() {
            if (GameCommonInfo.bGameEditor) {
                return;
            }
            if (!enableAudio) {
                return;
            }

            m_bgmSound.clearCache();
        }

        /// <summary>
        /// Maps a table file name to one of the three sound tables and looks up the string id
        /// there. Any other name gives null. tabName must not be null, since Equals is called on
        /// it.
        /// </summary>
        public SoundConfigData getSoundConfig(string tabName, string audioId) {
            if (tabName.Equals(
                    ConfigDataManagerCenter.getInstance().getFileNameByKey(
                   (int)ConfigDataType.SOUND_UI))
                    ) {
                return ConfigDataManagerCenter.getInstance().
                        getStrData((int)ConfigDataType.SOUND_UI, audioId) as SoundConfigData;
            }
            else if (tabName.Equals(
                      ConfigDataManagerCenter.getInstance().getFileNameByKey(
                      (int)ConfigDataType.SOUND_ENVIRONMENT))
                    ) {
                return ConfigDataManagerCenter.getInstance().
                        getStrData((int)ConfigDataType.SOUND_ENVIRONMENT, audioId) as SoundConfigData;
            }
            else if (tabName.Equals(
                      ConfigDataManagerCenter.getInstance().getFileNameByKey(
                      (int)ConfigDataType.SOUND_EFFECT))
                    ) {
                return ConfigDataManagerCenter.getInstance().
                        getStrData((int)ConfigDataType.SOUND_EFFECT, audioId) as SoundConfigData;
            }

            return null;
        }

        /// <summary>
        /// Splits a talk name at its last '/' into table and key. For example, "tbl/hello" gives
        /// table "tbl" and key "hello", while "hello" is looked up in the UI table. It returns
        /// false only when the key is empty ("tbl/"), and a true result may still carry a null
        /// config.
        /// </summary>
        protected bool getTalkAudioConfig(string name, ref SoundConfigData config) {
            config = null;

            string tableName = string.Empty;
            string configKey = string.Empty;
            int index = name.LastIndexOf("/");
            if (index != -1) {
                tableName = name.Substring(0, index);
                configKey = name.Substring(index + 1);
            }
            else {
                configKey = name;
            }

            if (string.IsNullOrEmpty(configKey)) {
                return false;
            }

            if (!string.IsNullOrEmpty(tableName)) {
                config = getSoundConfig(tableName, configKey);
            }
            else {
                //默认在UI配置表中
                config = ConfigDataManagerCenter.getInstance().
                        getStrData((int)ConfigDataType.SOUND_UI, configKey) as SoundConfigData;
            }

            return true;
        }

        /// <summary>
        /// False for the default marker and for names with an empty key. Otherwise the lookup of
        /// isSoundPlaying decides, and that returns false for a null config.
        /// </summary>
        public bool isTalkAudioPlaying(string name) {
            if (!enableAudio) {
                return false;
            }
            if (name.Equals(DEFAULT_TALK_AUDIO_MARK)) {
                return false;
            }

            SoundConfigData config = null;
            if (!getTalkAudioConfig(name, ref config)) {
                return false;
            }

            return isSoundPlaying(config);
        }

        /// <summary>
        /// Plays a talk line. When the name is empty, the stopOnFailed call passes an empty name,
        /// which stopTalkAudio ignores.
        /// </summary>
        public void playTalkAudio(string name, bool stopOnFailed = true) {
            if (!enableAudio) {
                return;
            }
            if (string.IsNullOrEmpty(name)) {
                if (stopOnFailed) {
                    stopTalkAudio(name, true);
                }

                return;
            }

            // The default marker becomes the default talk UI id and is played as a looping UI
            // sound below (loop true gives a loop count of 0).
            if (name.Equals(DEFAULT_TALK_AUDIO_MARK)) {
                name = GameCommonRes.instance.audioId_uiDefaultTalk;
            }
            else {
                SoundConfigData config = null;
                if (!getTalkAudioConfig(name, ref config)) {
                    if (stopOnFailed) {
                        stopTalkAudio(name, true);
                    }

                    return;
                }
                // A resolved config plays once with Replace style. If the lookup returned no
                // config, the whole name is then tried as a UI sound id below.
                if (config != null) {
                    playSound(config, SoundLocation.Type.None, null, SoundTrack.PlayStyle.Replace,
                        0f, 0f, 1, 1f, 1f, AudioPlayer.StartMode.Immediate,
                        AudioPlayer.StopMode.Immediate,
                        true);
                    return;
                }
            }

            this.playUISound(name, true, stopOnFailed);
        }

        /// <summary>
        /// Picks one name from a comma-separated list. For example, "a,b,c" with index 1 plays "b".
        /// </summary>
        public void playTalkAudio(string names, int index, bool stopOnFailed = true) {
            if (!enableAudio) {
                return;
            }
            if (string.IsNullOrEmpty(names)) {
                if (stopOnFailed) {
                    stopTalkAudio(names, true);
                }

                return;
            }

            playTalkAudio(names.Split(new char[] { ','}), index, stopOnFailed);
        }

        /// <summary>
        /// Out-of-range indexes and null or empty arrays play nothing.
        /// </summary>
        public void playTalkAudio(string[] names, int index, bool stopOnFailed = true) {
            if (!enableAudio) {
                return;
            }
            if (names != null && names.Length > 0
                && index >= 0 && index < names.Length
                ) {
                playTalkAudio(names[index], stopOnFailed);
                return;
            }

            if (stopOnFailed) {
                //empty清空
                stopTalkAudio(string.Empty, true);
            }
        }

        /// <summary>
        /// Resolves the name the same way playTalkAudio does and stops the matching sound at once.
        /// Empty names and names with an empty key do nothing.
        /// </summary>
        public void stopTalkAudio(string name, bool forced = false) {
            if (!enableAudio) {
                return;
            }
            if (string.IsNullOrEmpty(name)) {
                return;
            }
            if (name.Equals(DEFAULT_TALK_AUDIO_MARK)) {
                name = GameCommonRes.instance.audioId_uiDefaultTalk;
            }
            else {
                SoundConfigData config = null;
                if (!getTalkAudioConfig(name, ref config)) {
                    return;
                }
                if (config != null) {
                    stopSound(config, AudioPlayer.StopMode.Immediate);
                    return;
                }
            }

            stopUISound(name);
        }

        /// <summary>
        /// Stops the talk at index when it is in range; otherwise nothing happens.
        /// </summary>
        public void stopTalkAudio(string[] names, int index, bool forced = false) {
            if (!enableAudio) {
                return;
            }
            if (names != null && names.Length > 0
                && index >= 0 && index < names.Length
                ) {
                stopTalkAudio(names[index], forced);
                return;
            }
        }

        /// <summary>
        /// Plays a UI sound unless the game has set the UI scale to 0. loop true gives a loop count
        /// of 0, and false plays once.
        /// </summary>
        public void playUISound(string audioId, bool loop = false, bool stopOnFailed = false) {
            if (!enableAudio) {
                return;
            }

            if (getGameVolumeScale(GROUP_NAME_UI) <= 0f) {
                return;
            }

            SoundConfigData config = ConfigDataManagerCenter.getInstance().
                    getStrData((int)ConfigDataType.SOUND_UI, audioId) as SoundConfigData;
            if (config == null) {
                return;
            }

            playSound(config, SoundLocation.Type.None, null, SoundTrack.PlayStyle.Replace,
                0f, 0f, loop ? 0 : 1, 1f, 1f, AudioPlayer.StartMode.Immediate,
                        AudioPlayer.StopMode.Immediate,
                stopOnFailed);
        }

        /// <summary>
        /// Keyed variant. Unlike the unkeyed one, it does not check the UI game volume scale.
        /// </summary>
        public void playUISound(string audioId, string key, bool loop = false, bool stopOnFailed = false) {
            if (!enableAudio) {
                return;
            }

            SoundConfigData config = ConfigDataManagerCenter.getInstance().
                    getStrData((int)ConfigDataType.SOUND_UI, audioId) as SoundConfigData;
            if (config == null) {
                return;
            }

            playSound(config, key, SoundLocation.Type.None, null, SoundTrack.PlayStyle.Replace,
                0f, 0f, loop ? 0 : 1, 1f, 1f, AudioPlayer.StartMode.Immediate,
                        AudioPlayer.StopMode.Immediate,
                stopOnFailed);
        }

        /// <summary>
        /// Plays once with the given percent, using the default start and pre-stop modes of
        /// playSound.
        /// </summary>
        public void playUISound(string audioId, float percent) {
            if (!enableAudio) {
                return;
            }

            SoundConfigData config = ConfigDataManagerCenter.getInstance().
                    getStrData((int)ConfigDataType.SOUND_UI, audioId) as SoundConfigData;
            if (config == null) {
                return;
            }

            playSound(config, SoundLocation.Type.None, null, SoundTrack.PlayStyle.Replace,
                0f, 0f, 1, 1f, percent);
        }

        /// <summary>
        /// Same as the basic UI overload but with a caller-chosen play style, and without the
        /// volume check.
        /// </summary>
        public void playUISound(string audioId, SoundTrack.PlayStyle style,
            bool loop = false, bool stopOnFailed = false) {
            if (!enableAudio) {
                return;
            }

            SoundConfigData config = ConfigDataManagerCenter.getInstance().
                    getStrData((int)ConfigDataType.SOUND_UI, audioId) as SoundConfigData;
            if (config == null) {
                return;
            }

            playSound(config, SoundLocation.Type.None, null, style,
                0f, 0f, loop ? 0 : 1, 1f, 1f, AudioPlayer.StartMode.Immediate,
                        AudioPlayer.StopMode.Immediate,
                stopOnFailed);
        }

        public void playUISound(string audioId, string key, SoundTrack.PlayStyle style,
            bool loop = false, bool stopOnFailed = false) {
            if (!enableAudio) {
                return;
            }

            SoundConfigData config = ConfigDataManagerCenter.getInstance().
                    getStrData((int)ConfigDataType.SOUND_UI, audioId) as SoundConfigData;
            if (config == null) {
                return;
            }

            playSound(config, key, SoundLocation.Type.None, null, style,
                0f, 0f, loop ? 0 : 1, 1f, 1f, AudioPlayer.StartMode.Immediate,
                        AudioPlayer.StopMode.Immediate,
                stopOnFailed);
        }

        /// <summary>
        /// Stops every playing instance of the UI sound, regardless of key.
        /// </summary>
        public void stopUISound(string audioId) {
            if (!enableAudio) {
                return;
            }

            SoundConfigData config = ConfigDataManagerCenter.getInstance().
                    getStrData((int)ConfigDataType.SOUND_UI, audioId) as SoundConfigData;
            if (config == null) {
                return;
            }

            stopSound(config, AudioPlayer.StopMode.Immediate);
        }

        public void stopUISound(string audioId, string key) {
            if (!enableAudio) {
                return;
            }

            SoundConfigData config = ConfigDataManagerCenter.getInstance().
                    getStrData((int)ConfigDataType.SOUND_UI, audioId) as SoundConfigData;
            if (config == null) {
                return;
            }

            stopSound(config, key, AudioPlayer.StopMode.Immediate);
        }

        /// <summary>
        /// Plays an effect only when SystemVoice is at least 1 and the effect game scale is above
        /// 0. When owner is given, it is set to the group and event so the sound can be addressed
        /// later, and it is cleared again if the group refuses to play.
        /// </summary>
        public void playEffectSound(string audioId, string key, SoundLocation.Type locType, object locParam,
            [Optional, DefaultParameterValue(null)] AudioEffectToken owner,
            [Optional, DefaultParameterValue(SoundTrack.PlayStyle.Replace)] SoundTrack.PlayStyle style,
            float wait = 0f, int loop = 1, bool stopOnFailed = false) {
            if (!enableAudio) {
                return;
            }

            if (GameCommonInfo.SystemVoice < 1
                || getGameVolumeScale(GROUP_NAME_Effect) <= 0f) {
                return;
            }

            SoundConfigData config = ConfigDataManagerCenter.getInstance().
                    getStrData((int)ConfigDataType.SOUND_EFFECT, audioId) as SoundConfigData;
            if (config == null) {
                return;
            }

            string audioEvent = config.getAudioEvent();
            if (string.IsNullOrEmpty(audioEvent)) {
                return;
            }
            audioEvent = getGUIDByPath(audioEvent);
            if (string.IsNullOrEmpty(audioEvent)) {
                return;
            }

            if (!doPrepareBank(config.getBankId())) {
                return;
            }

            doPrepareGroup(config.getGroupName());

            // The group is sure to exist here, because doPrepareGroup has just run for the same
            // name.
            m_cachedSoundGroup = m_soundGroupMap[config.getGroupName()];
            if (owner != null) {
                owner.m_source = m_cachedSoundGroup;
                owner.m_sound = audioEvent;
            }

            // The delay is fixed at 0 and volume and percent at 1 for effects. Whether several
            // instances may overlap comes from the config's multi-sound flag.
            if (!m_cachedSoundGroup.play(config.getBankId(), audioEvent, key, locType, locParam,
                style, wait, 0f, loop, 1f, 1f, AudioPlayer.StartMode.Immediate,
                        AudioPlayer.StopMode.Immediate,
                config.isMultiSound())
                ) {
                if (stopOnFailed) {
                    m_cachedSoundGroup.stop(audioEvent, AudioPlayer.StopMode.Immediate);
                }

                if (owner != null) {
                    owner.m_source = null;
                    owner.m_sound = string.Empty;
                }
            }
        }

        /// <summary>
        /// Stops the keyed instance, or every instance when key is empty (see the keyed stopSound).
        /// </summary>
        public void stopEffectSound(string audioId, string key) {
            if (!enableAudio) {
                return;
            }

            SoundConfigData config = ConfigDataManagerCenter.getInstance().
                    getStrData((int)ConfigDataType.SOUND_EFFECT, audioId) as SoundConfigData;
            if (config == null) {
                return;
            }

            stopSound(config, key, AudioPlayer.StopMode.Immediate);
        }

        /// <summary>
        /// Unkeyed form, which forwards with an empty key.
        /// </summary>
        public void playEnvironmentSound(string audioId, SoundLocation.Type locType, object locParam,
            [Optional, DefaultParameterValue(SoundTrack.PlayStyle.Replace)] SoundTrack.PlayStyle style,
            [Optional, DefaultParameterValue(0f)] float wait,
            [Optional, DefaultParameterValue(0f)] float delay,
            [Optional, DefaultParameterValue(1)] int loop,
            [Optional, DefaultParameterValue(1f)] float volume,
            [Optional, DefaultParameterValue(1f)] float percent,
            [Optional, DefaultParameterValue(AudioPlayer.StartMode.Immediate)] AudioPlayer.StartMode startMode,
            bool stopOnFailed = false) {
            if (!enableAudio) {
                return;
            }

            playEnvironmentSound(audioId, string.Empty, locType, locParam, style, wait, delay,
                loop, volume, percent, startMode,
                stopOnFailed);
        }

        /// <summary>
        /// Looks up the SOUND_ENVIRONMENT row and plays it through the shared playSound pipeline,
        /// with an immediate pre-stop.
        /// </summary>
        public void playEnvironmentSound(string audioId, string key, SoundLocation.Type locType, object locParam,
            [Optional, DefaultParameterValue(SoundTrack.PlayStyle.Replace)] SoundTrack.PlayStyle style,
            [Optional, DefaultParameterValue(0f)] float wait,
            [Optional, DefaultParameterValue(0f)] float delay,
            [Optional, DefaultParameterValue(1)] int loop,
            [Optional, DefaultParameterValue(1f)] float volume,
            [Optional, DefaultParameterValue(1f)] float percent,
            [Optional, DefaultParameterValue(AudioPlayer.StartMode.Immediate)] AudioPlayer.StartMode startMode,
            bool stopOnFailed = false) {
            if (!enableAudio) {
                return;
            }

            SoundConfigData config = ConfigDataManagerCenter.getInstance().
                    getStrData((int)ConfigDataType.SOUND_ENVIRONMENT, audioId) as SoundConfigData;
            if (config == null) {
                return;
            }

            playSound(config, key, locType, locParam, style, wait, delay, loop,
                volume, percent, startMode,
                AudioPlayer.StopMode.Immediate,
                stopOnFailed);
        }

        public void stopEnvironmentSound(string audioId,
            [Optional, DefaultParameterValue(AudioPlayer.StopMode.Immediate)] AudioPlayer.StopMode stopMode) {
            if (!enableAudio) {
                return;
            }

            stopEnvironmentSound(audioId, string.Empty, stopMode);
        }

        /// <summary>
        /// Looks up the environment row and stops the keyed instance, or all instances when key is
        /// empty.
        /// </summary>
        public void stopEnvironmentSound(string audioId, string key,
            [Optional, DefaultParameterValue(AudioPlayer.StopMode.Immediate)] AudioPlayer.StopMode stopMode) {
            if (!enableAudio) {
                return;
            }

            SoundConfigData config = ConfigDataManagerCenter.getInstance().
                    getStrData((int)ConfigDataType.SOUND_ENVIRONMENT, audioId) as SoundConfigData;
            if (config == null) {
                return;
            }

            stopSound(config, key, stopMode);
        }

        /// <summary>
        /// Unkeyed form, which forwards with an empty key.
        /// </summary>
        public void playSound(SoundConfigData config, SoundLocation.Type locType, object locParam,
            [Optional, DefaultParameterValue(SoundTrack.PlayStyle.Replace)] SoundTrack.PlayStyle style,
            [Optional, DefaultParameterValue(0f)] float wait,
            [Optional, DefaultParameterValue(0f)] float delay,
            [Optional, DefaultParameterValue(1)] int loop,
            [Optional, DefaultParameterValue(1f)] float volume,
            [Optional, DefaultParameterValue(1f)] float percent,
            [Optional, DefaultParameterValue(AudioPlayer.StartMode.Immediate)] AudioPlayer.StartMode startMode,
            [Optional, DefaultParameterValue(AudioPlayer.StopMode.Immediate)] AudioPlayer.StopMode preStopMode,
            bool stopOnFailed = false) {
            if (!enableAudio) {
                return;
            }

            if (config == null) {
                return;
            }

            playSound(config, string.Empty, locType, locParam, style, wait, delay, loop,
                volume, percent, startMode, preStopMode,
                stopOnFailed);
        }

        /// <summary>
        /// Shared play pipeline: resolve the event to a GUID, ensure its bank is loaded, create the
        /// group if needed, then hand everything to the group. A failure at any step before the
        /// group call silently plays nothing.
        /// </summary>
        public void playSound(SoundConfigData config, string key, SoundLocation.Type locType, object locParam,
            [Optional, DefaultParameterValue(SoundTrack.PlayStyle.Replace)] SoundTrack.PlayStyle style,
            [Optional, DefaultParameterValue(0f)] float wait,
            [Optional, DefaultParameterValue(0f)] float delay,
            [Optional, DefaultParameterValue(1)] int loop,
            [Optional, DefaultParameterValue(1f)] float volume,
            [Optional, DefaultParameterValue(1f)] float percent,
            [Optional, DefaultParameterValue(AudioPlayer.StartMode.Immediate)] AudioPlayer.StartMode startMode,
            [Optional, DefaultParameterValue(AudioPlayer.StopMode.Immediate)] AudioPlayer.StopMode preStopMode,
            bool stopOnFailed = false) {
            if (!enableAudio) {
                return;
            }

            if (config == null) {
                return;
            }

            string audioEvent = config.getAudioEvent();
            if (string.IsNullOrEmpty(audioEvent)) {
                return;
            }
            audioEvent = getGUIDByPath(audioEvent);
            if (string.IsNullOrEmpty(audioEvent)) {
                return;
            }

            if (!doPrepareBank(config.getBankId())) {
                return;
            }

            doPrepareGroup(config.getGroupName());

            // Kept in m_cachedSoundGroup so that the stopOnFailed branch reuses the same group.
            m_cachedSoundGroup = m_soundGroupMap[config.getGroupName()];

            if (!m_cachedSoundGroup.play(config.getBankId(), audioEvent, key, locType, locParam,
                    style, wait, delay, loop, volume, percent, startMode, preStopMode,
                    config.isMultiSound())
                ) {
                if (stopOnFailed) {
                    m_cachedSoundGroup.stop(audioEvent, AudioPlayer.StopMode.Immediate);
                }
            }
        }

        /// <summary>
        /// Unkeyed form, which checks with an empty key.
        /// </summary>
        public bool isSoundPlaying(SoundConfigData config) {
            if (!enableAudio) {
                return false;
            }

            if (config == null) {
                return false;
            }

            return isSoundPlaying(config, string.Empty);
        }

        public bool isSoundPlaying(SoundConfigData config, string key) {
            if (!enableAudio) {
                return false;
            }

            if (config == null) {
                return false;
            }

            string audioEvent = config.getAudioEvent();
            if (string.IsNullOrEmpty(audioEvent)) {
                return false;
            }

            audioEvent = getGUIDByPath(audioEvent);
            if (string.IsNullOrEmpty(audioEvent)) {
                return false;
            }

            // Even this query loads the bank when it is missing, and it reports false if the bank
            // cannot be loaded.
            if (!doPrepareBank(config.getBankId())) {
                return false;
            }

            // This path never calls doPrepareGroup. A sound whose group was never created cannot
            // be playing.
            if (!m_soundGroupMap.ContainsKey(config.getGroupName())) {
                return false;
            }

            m_cachedSoundGroup = m_soundGroupMap[config.getGroupName()];

            return m_cachedSoundGroup.isPlaying(audioEvent, key);
        }

        /// <summary>
        /// Stops every instance of the config's event in its group. It never creates groups or
        /// loads banks, so a group that does not exist means nothing to stop.
        /// </summary>
        public void stopSound(SoundConfigData config,
            [Optional, DefaultParameterValue(AudioPlayer.StopMode.Immediate)] AudioPlayer.StopMode stopMode) {
            if (!enableAudio) {
                return;
            }

            if (config == null) {
                return;
            }

            if (!m_soundGroupMap.ContainsKey(config.getGroupName())) {
                return;
            }

            m_cachedSoundGroup = m_soundGroupMap[config.getGroupName()];

            string audioEvent = config.getAudioEvent();
            audioEvent = getGUIDByPath(audioEvent);

            m_cachedSoundGroup.stop(audioEvent, stopMode);
        }

        /// <summary>
        /// An empty key stops every instance of the event; otherwise only the instance started with
        /// that key stops.
        /// </summary>
        public void stopSound(SoundConfigData config, string key,
            [Optional, DefaultParameterValue(AudioPlayer.StopMode.Immediate)] AudioPlayer.StopMode stopMode) {
            if (!enableAudio) {
                return;
            }

            if (config == null) {
                return;
            }

            if (!m_soundGroupMap.ContainsKey(config.getGroupName())) {
                return;
            }

            m_cachedSoundGroup = m_soundGroupMap[config.getGroupName()];

            string audioEvent = config.getAudioEvent();
            audioEvent = getGUIDByPath(audioEvent);
            if (string.IsNullOrEmpty(key)) {
                m_cachedSoundGroup.stop(audioEvent, stopMode);
            }
            else {
                m_cachedSoundGroup.stopByKey(audioEvent, key, stopMode);
            }
        }

        public void release() {

        }

        /// <summary>
        /// Advances all players with unscaled time, so audio fades are not affected by game time
        /// scale. The BGM player and ambience come first, then each group in insertion order. A
        /// pending clear stops each group before its update and empties both pools afterwards.
        /// Requires doInitialize.
        /// </summary>
        public void updateFixed(float unscaledDeltaTime) {
            if (!enableAudio) {
                return;
            }

            m_bgmSound.update(unscaledDeltaTime);
            m_bgmEnvSound.update(unscaledDeltaTime);

            m_cachedGroupIndex = 0;
            while (m_cachedGroupIndex < m_cachedGroupCount) {
                m_cachedGroupName = m_groupNames[m_cachedGroupIndex];

                if (m_clearSoundTracks) {
                    m_soundGroupMap[m_cachedGroupName].stop(AudioPlayer.StopMode.Immediate);
                }
                m_soundGroupMap[m_cachedGroupName].update(unscaledDeltaTime);

                m_cachedGroupIndex++;
            }

            if (m_clearSoundTracks) {
                FMAudioPlayer.cachePool.clearMembers();
                FMSoundTrack.cachePool.clearMembers();

                this.m_clearSoundTracks = false;
            }
        }

        /// <summary>
        /// Ducks the music and ambience game scale to volDownRate when this user is newly added or
        /// forced is set. For example, a bgm player scale of 0.8 then plays at 0.8 × 0.5 = 0.4.
        /// </summary>
        public void volumeDown(object user, bool forced = false) {
            if (!enableAudio) {
                return;
            }

            if (m_volumeUser.addUser(user) || forced) {
                setGameVolumeScale(GROUP_NAME_Background, volDownRate);
                setGameVolumeScale(GROUP_NAME_Environment, volDownRate);
            }
        }

        /// <summary>
        /// Restores full game scale only when no ducking users remain. With forced, a removal that
        /// failed still gets that check, but users still registered keep the duck.
        /// </summary>
        public void unVolumeDown(object user, bool forced = false) {
            if (!enableAudio) {
                return;
            }

            if (m_volumeUser.removeUser(user)|| forced) {
                if (m_volumeUser.getUserCount() <= 0) {
                    setGameVolumeScale(GROUP_NAME_Background, maxVol);
                    setGameVolumeScale(GROUP_NAME_Environment, maxVol);
                }
            }
        }

        /// <summary>
        /// Applies the pitch scale to every named group. The standalone BGM player and ambience
        /// player are not included.
        /// </summary>
        public void adjustPitchScale(float pitchScale) {
            m_cachedGroupIndex = 0;
            while (m_cachedGroupIndex < m_cachedGroupCount) {
                m_cachedGroupName = m_groupNames[m_cachedGroupIndex];
                m_soundGroupMap[m_cachedGroupName].setPitchScale(pitchScale);

                m_cachedGroupIndex++;
            }
        }

        /// <summary>
        /// Unknown group names are ignored.
        /// </summary>
        public void adjustPitchScale(string group, float pitchScale) {
            if (!m_soundGroupMap.ContainsKey(group)) {
                return;
            }

            m_cachedSoundGroup = m_soundGroupMap[group];
            m_cachedSoundGroup.setPitchScale(pitchScale);
        }

        /// <summary>
        /// Starts both scale maps at 1 for the four standard groups. Existing maps are kept.
        /// </summary>
        protected void initVolumeScaleMap() {
            if (m_playerVolumeScaleMap == null) {
                m_playerVolumeScaleMap = new Dictionary<string, float>();
                m_playerVolumeScaleMap.Add(GROUP_NAME_Background, 1f);
                m_playerVolumeScaleMap.Add(GROUP_NAME_UI, 1f);
                m_playerVolumeScaleMap.Add(GROUP_NAME_Environment, 1f);
                m_playerVolumeScaleMap.Add(GROUP_NAME_Effect, 1f);
            }

            if (m_gameVolumeScaleMap == null) {
                m_gameVolumeScaleMap = new Dictionary<string, float>();
                m_gameVolumeScaleMap.Add(GROUP_NAME_Background, 1f);
                m_gameVolumeScaleMap.Add(GROUP_NAME_UI, 1f);
                m_gameVolumeScaleMap.Add(GROUP_NAME_Environment, 1f);
                m_gameVolumeScaleMap.Add(GROUP_NAME_Effect, 1f);
            }
        }

        /// <summary>
        /// A group with no player entry, or a call before presetup, gives 1.
        /// </summary>
        protected float getPlayerVolumeScale(string groupName) {
            if (m_playerVolumeScaleMap != null) {
                if (m_playerVolumeScaleMap.ContainsKey(groupName)) {
                    return m_playerVolumeScaleMap[groupName];
                }
            }

            return 1f;
        }

        /// <summary>
        /// Clamps to [0, 1] and snaps anything below 0.06 to silence; for example, 0.05 becomes 0
        /// and 1.3 becomes 1. Players are updated only when the stored value changes or a new group
        /// is added.
        /// </summary>
        public void setPlayerVolumeScale(string groupName, float volumeScale) {
            if (!enableAudio) {
                return;
            }

            if (volumeScale < 0.06f) {
                volumeScale = 0f;
            }
            else if (volumeScale > 1f) {
                volumeScale = 1f;
            }

            if (!m_playerVolumeScaleMap.ContainsKey(groupName)) {
                m_playerVolumeScaleMap.Add(groupName, volumeScale);
                updateGroupVolumeScale(groupName);
            }
            else if (m_playerVolumeScaleMap[groupName] != volumeScale) {
                m_playerVolumeScaleMap[groupName] = volumeScale;
                updateGroupVolumeScale(groupName);
            }
        }

        /// <summary>
        /// A group with no game entry, or a call before presetup, gives 1.
        /// </summary>
        protected float getGameVolumeScale(string groupName) {
            if (m_gameVolumeScaleMap != null) {
                if (m_gameVolumeScaleMap.ContainsKey(groupName)) {
                    return m_gameVolumeScaleMap[groupName];
                }
            }

            return 1f;
        }

        /// <summary>
        /// Clamps to [0, 1] with no snapping. Like the player setter, it only pushes changes to
        /// players when the value actually changes.
        /// </summary>
        protected void setGameVolumeScale(string groupName, float volumeScale) {
            if (volumeScale < 0f) {
                volumeScale = 0f;
            }
            else if (volumeScale > 1f) {
                volumeScale = 1f;
            }

            if (!m_gameVolumeScaleMap.ContainsKey(groupName)) {
                m_gameVolumeScaleMap.Add(groupName, volumeScale);
                updateGroupVolumeScale(groupName);
            }
            else if (m_gameVolumeScaleMap[groupName] != volumeScale) {
                m_gameVolumeScaleMap[groupName] = volumeScale;
                updateGroupVolumeScale(groupName);
            }
        }

        /// <summary>
        /// Pushes player scale × game scale to every player using the group name. "bgm" reaches
        /// only the standalone BGM player, "env" reaches both the ambience player and the env
        /// group, and any other name reaches only its group.
        /// </summary>
        protected void updateGroupVolumeScale(string groupName) {
            float volume = getPlayerVolumeScale(groupName);
            float gameVlume = getGameVolumeScale(groupName);

            if (groupName.Equals(GROUP_NAME_Background)) {
                m_bgmSound.setVolumeScale(volume * gameVlume);
            }
            else if (groupName.Equals(GROUP_NAME_Environment)) {
                m_bgmEnvSound.setVolumeScale(volume * gameVlume);
            }

            if (!m_soundGroupMap.ContainsKey(groupName)) {
                return;
            }

            m_cachedSoundGroup = m_soundGroupMap[groupName];

            m_cachedSoundGroup.setVolumeScale(volume * gameVlume);
        }

        /// <summary>
        /// Turns the role's 0–100 client settings into scales; for example, 75 becomes 0.75, and
        /// values outside the range are clamped. The music setting drives "bgm", and the effect
        /// setting drives "env", "ui" and "effect" alike.
        /// </summary>
        public void initPlayerVolumes() {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();

            //0~100
            //background
            int value = roleData.getClientSysSetValue((
                    int)RoleData.ClientSysSetKeyDefine.MUSIC_VOLUM);
            float volume = value / 100f;
            if (volume < 0f) {
                volume = 0f;
            }
            else if (volume > 1f) {
                volume = 1f;
            }

            setPlayerVolumeScale(GROUP_NAME_Background, volume);

            //environment
            value = roleData.getClientSysSetValue((
                    int)RoleData.ClientSysSetKeyDefine.EFFECT_VOLUM);
            volume = value / 100f;
            if (volume < 0f) {
                volume = 0f;
            }
            else if (volume > 1f) {
                volume = 1f;
            }

            setPlayerVolumeScale(GROUP_NAME_Environment, volume);

            //ui
            setPlayerVolumeScale(GROUP_NAME_UI, volume);

            //effect
            setPlayerVolumeScale(GROUP_NAME_Effect, volume);
        }

        /// <summary>
        /// Prepares for a scene load: force-unloads banks marked LOAD, lifts any forced ducking
        /// that has no users left, and defers the stop of all tracks to the next updateFixed.
        /// </summary>
        public void clearOnLoad() {
            if (!enableAudio) {
                return;
            }

            unloadDynamicBanks();

            // A null user with forced set lets the restore run on the user count alone.
            this.unVolumeDown(null, true);

            m_clearSoundTracks = true;
        }

        /// <summary>
        /// Stops and clears every group, both BGM players and both pools at once. Before
        /// doInitialize the group count is 0, so the loop is skipped, and the null checks cover the
        /// BGM players.
        /// </summary>
        public void stopAll() {
            m_cachedGroupIndex = 0;
            while (m_cachedGroupIndex < m_cachedGroupCount) {
                m_cachedGroupName = m_groupNames[m_cachedGroupIndex];

                m_soundGroupMap[m_cachedGroupName].
                    stop(AudioPlayer.StopMode.Immediate);
                m_soundGroupMap[m_cachedGroupName].
                    clear();

                m_cachedGroupIndex++;
            }

            if (m_bgmSound != null) {
                m_bgmSound.stop(AudioPlayer.StopMode.Immediate);
            }
            if (m_bgmEnvSound != null) {
                m_bgmEnvSound.stop(AudioPlayer.StopMode.Immediate);
            }

            FMAudioPlayer.cachePool.clearMembers();
            FMSoundTrack.cachePool.clearMembers();

            // The stop has just been done here, so any clear still pending from clearOnLoad is
            // dropped.
            this.m_clearSoundTracks = false;
        }


        /************************************************/

        /// <summary>
        /// 播放少量数字显示一起时的声音
        /// </summary>
        public void playDefaultNumberSound() {
            this.playUISound(GameCommonRes.instance.audioId_uiNumber,
                SoundTrack.PlayStyle.Replace);
        }

        /// <summary>
        /// 停止播放少量数字显示一起时的声音
        /// </summary>
        public void stopDefaultNumberSound() {
            this.stopUISound(GameCommonRes.instance.audioId_uiNumber);
        }

        /// <summary>
        /// 播放UI按钮声音
        /// </summary>
        /// <param name="buttonType"></param>
        /// <param name="customAudioId"></param>
        public void playUIButtonSound(UIButtonWrapperDefine.ButtonType buttonType,
            string customAudioId) {
            // Maps the standard button types to their UI sounds from GameCommonRes. Custom uses
            // customAudioId, or the function-change sound when that is empty. Any other type plays
            // nothing.
            if (buttonType == UIButtonWrapperDefine.ButtonType.Close) {
                this.playUISound(GameCommonRes.instance.audioId_uiBtnClose);
            }
            else if (buttonType == UIButtonWrapperDefine.ButtonType.Ok) {
                this.playUISound(GameCommonRes.instance.audioId_uiBtnOk);
            }
            else if (buttonType == UIButtonWrapperDefine.ButtonType.Cancel) {
                this.playUISound(GameCommonRes.instance.audioId_uiBtnCancel);
            }
            else if (buttonType == UIButtonWrapperDefine.ButtonType.System) {
                this.playUISound(GameCommonRes.instance.audioId_uiBtnSystemEntry);
            }
            else if (buttonType == UIButtonWrapperDefine.ButtonType.FuncChange) {
                this.playUISound(GameCommonRes.instance.audioId_uiBtnFunctionChange);
            }
            else if (buttonType == UIButtonWrapperDefine.ButtonType.TabChange) {
                this.playUISound(GameCommonRes.instance.audioId_uiTabChange);
            }
            else if (buttonType == UIButtonWrapperDefine.ButtonType.Custom) {
                if (!string.IsNullOrEmpty(customAudioId)) {
                    this.playUISound(customAudioId);
                }
                else {
                    this.playUISound(GameCommonRes.instance.audioId_uiBtnFunctionChange);
                }
            }
        }

        /// <summary>
        /// 按钮资源名与按钮资源名的映射表查音效，播放UI按钮声音
        /// </summary>
        /// <param name="buttonRes"></param>
        /// <param name="customAudioId"></param>
        public void playUIButtonSound(string buttonRes, string customAudioId) {
            // A sound bound to the button's resource name takes priority; only when none is bound
            // is customAudioId played.
            if (!this.playUISoundByRes(buttonRes)) {
                this.playUISound(customAudioId);
            }
        }

        /// <summary>
        /// Returns false before setup has built the map. When the map exists, res must not be null,
        /// because ContainsKey rejects a null key.
        /// </summary>
        protected bool playUISoundByRes(string res) {
            if (m_uiResToAudioMap != null
                && m_uiResToAudioMap.ContainsKey(res)
                ) {
                playUISound(m_uiResToAudioMap[res]);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the reverse lookup once from every SOUND_UI row.
        /// </summary>
        protected void initUIResToAudioMap() {
            if (m_uiResToAudioMap != null) {
                return;
            }

            m_uiResToAudioMap = new Dictionary<string, string>();

            Dictionary<string, BaseConfigData> soundUiConfigMap =
                ConfigDataManagerCenter.getInstance().getStrDataArray((int)ConfigDataType.SOUND_UI);
            foreach (string id in soundUiConfigMap.Keys) {
                initUIResToAudioMap(m_uiResToAudioMap,
                    soundUiConfigMap[id] as SoundUIConfigData);
            }
        }

        /// <summary>
        /// Adds each non-empty resource name listed by the UI config, mapped to the config's string
        /// id. A name already claimed by an earlier config keeps its first mapping.
        /// </summary>
        protected void initUIResToAudioMap(Dictionary<string, string> map,
            SoundUIConfigData config) {
            if (config.getResList() == null
                || config.getResList().Count <= 0
                ) {
                return;
            }

            List<string> resNames = config.getResList();
            int count = resNames.Count;
            for (int i = 0; i < count; i++) {
                if (string.IsNullOrEmpty(resNames[i])) {
                    continue;
                }

                if (!map.ContainsKey(resNames[i])) {
                    map.Add(resNames[i], config.getStringID());
                }
            }
        }

        /// <summary>
        /// Part index of a scene's trigger-region background music in the background config map.
        /// </summary>
        public const int CHANGE_TRIGGER_BGM = -2;
    }
}

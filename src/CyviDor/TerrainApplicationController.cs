/*
 * Drives the current scene: switching between cities, islands, buildings, copies, sub scenes and
 * scene parts, building the load request for each switch, and running the setup when the public
 * onLoad methods are called. A switch starts in enterScene, enterCopy, enterSubScene,
 * enterSceneBuilding or gotoCurrentPart. These tell listeners what is left, tear down the old
 * terrain, install the new config in m_pCurrentBaseCopyConfigData and send LOADING_START_REQUEST,
 * usually after shown windows close. The onLoad methods then set up cameras, path points, the item
 * processor and listeners, and enter the starting part. Part entry finishes only when loading
 * (onLoadAllComplete) and show time plus opening triggers are both done, which m_loadingFlag and
 * m_showTimeFlag track. The class also keeps the players in the scene, preloads and prewarms
 * effect and missile assets for copies, answers born-position and path queries, and on each global
 * timer tick handles taps and music regions.
 */
using UnityEngine;
using System.Collections.Generic;


using com.bridano.v2.character;
using com.bridano.v2.copy;
using com.bridano.v2.pkmatch;
using com.bridano.v2.scene;

namespace CyviDor
{
    /// <summary>
    /// 场景地形控制器实现，通过调用此类进行各种操作
    /// </summary>
    public class TerrainApplicationController :
        IApplicationController,
        IPlayerShowTimeEventListener,
        ITerrainApplicationController,
        IFightPlayerMoveEventListener,
        IGlobalTimerLocalListener
    {
        #region MEMBERS_VARS
        /// <summary>
        /// Bundle name kept in the battle asset bundle cache for every copy that preloads effects.
        /// startLoadScene adds it to that cache, and to the list handed to the loader, whenever it
        /// is not cached yet.
        /// </summary>
        public const string COMMON_EFFECT_AB = "effect_common";

        /// <summary>
        /// Config of the city, island, building, copy or other scene that is entered or being
        /// loaded. Only initBaseCopyConfig sets it and only doResetController clears it. Most
        /// queries below answer -1, 0, null or false while it is null, and the enter methods
        /// compare against it to skip repeated requests.
        /// </summary>
        protected BaseCopyConfigData m_pCurrentBaseCopyConfigData = null;
        /// <summary>
        /// Config that was current before the last initBaseCopyConfig call. The BGM choice, the
        /// building loader style after an island, and getLastScene and its siblings read it.
        /// </summary>
        protected BaseCopyConfigData m_pLastBaseCopyConfigData = null;

        /// <summary>
        /// Holds the NPCs, monsters and static NPCs of the scene and runs the per-scene and
        /// per-part processing. It is created in doInitialize, so that call must come before any
        /// player is added or any scene is entered.
        /// </summary>
        protected STerrainItemProcessorContainer m_terrainItemProcessor = null;

        /// <summary>
        /// Player whose position drives music regions and whose fighter fires copy triggers.
        /// setMainPlayer sets it and removeOldTerrain clears it, so each new scene needs
        /// setMainPlayer again.
        /// </summary>
        protected IPlayer m_pMainPlayer = null;
        /// <summary>
        /// Listeners told about entering and leaving scenes, copies, parts and buildings, and about
        /// taps. Each notify method locks the list with getListenersList(true) while it iterates
        /// and unlocks it afterwards.
        /// </summary>
        protected ListenersManager<ITerrainApplicationControllerEventListener> m_listeners = null;

        /// <summary>
        /// Root path for prefab scene loading. initSceneChangeType resets it to empty on every
        /// switch and fills it only when a pet or campus copy is entered. startLoadScene then hands
        /// it to the loader as the URL format.
        /// </summary>
        protected string m_scenePrefabPrefix = string.Empty;
        /// <summary>
        /// Part that was current before the last gotoCurrentPart call. processDestroyScenePart
        /// uninitializes it and destroys it when it is flagged destroyOnLoad.
        /// </summary>
        protected ScenePartConfigData m_prePart = null;
        /// <summary>
        /// Part being entered or stood in. gotoCurrentPart picks it from the current scene config's
        /// part list before loading, and many later steps read it without a null check.
        /// </summary>
        protected ScenePartConfigData m_currentPart = null;
        /// <summary>
        /// SceneConfig found in the loaded scene by initTerrainInner. Sub scenes are looked up
        /// through it, and it supplies born points, camera regions, placed buildings and ground
        /// meshes.
        /// </summary>
        protected SceneConfig m_mainSceneConfig = null;
        /// <summary>
        /// Scene config of the main scene or of the sub scene now entered. gotoCurrentPart indexes
        /// its part list.
        /// </summary>
        protected SceneConfig m_currentSceneConfig = null;
        /// <summary>
        /// Scene config left by the last enterSubScene call. The back path reads the stay position
        /// stored on it.
        /// </summary>
        protected SceneConfig m_lastSceneConfig = null;
        protected bool m_listening = false;

        /// <summary>
        /// Saved trigger and object state of copy parts that enterSubScene leaves, keyed by
        /// getScenePartKey. Each entry is applied or discarded once, when the part is entered
        /// again.
        /// </summary>
        protected Dictionary<string, ScenePartCacheData> m_partCacheData = null;
        /// <summary>
        /// Players, NPCs and monsters in the scene, keyed by role uniqueID. Tap handling, effect
        /// preloading and prewarming, and getPlayer read it.
        /// </summary>
        protected Dictionary<int, IPlayer> m_terrainPlayers = null;
        /// <summary>
        /// Root of a prefab scene loaded for a pet or campus copy. Both teardown methods destroy it
        /// and set it back to null.
        /// </summary>
        protected GameObject m_terrainPrefab = null;
        /// <summary>
        /// How the current switch loads. None is a normal scene load, ToPrefabScene is entering a
        /// pet or campus copy, and FromPrefabScene is leaving a pet copy. initSceneChangeType sets
        /// it for each switch.
        /// </summary>
        protected CommonEnumDefine.SceneChangeType m_sceneChangeType = CommonEnumDefine.SceneChangeType.None;

        /// <summary>
        /// Main camera saved when a prefab scene is requested. initPrefabInner hides it when the
        /// prefab brings its own camera, and initTerrainInner shows it again and drops the
        /// reference.
        /// </summary>
        protected Camera m_mainCameraCache = null;

        /// <summary>
        /// Created on first need and kept across scenes. Each scene, island mode or building gives
        /// it new path points.
        /// </summary>
        protected PathFinder m_pathFinder = null;
        /// <summary>
        /// Building configs of the current scene keyed by building type, filled in
        /// initBaseCopyConfig. enterSceneBuilding accepts only types found here.
        /// </summary>
        protected Dictionary<int, BuildingConfigData> m_buildingConfigMap = null;
        /// <summary>
        /// Building objects keyed by building type. They are either placed in the scene and
        /// registered in initTerrainInner, or loaded and recorded by initBuildingInner. Entering a
        /// mapped type reuses the object instead of loading the building resource.
        /// </summary>
        protected Dictionary<int, SceneBuildingConfig> m_buildingResMap = null;
        /// <summary>
        /// Building just left. It stays set until initBuildingInner finishes the return to the
        /// scene, and the leave load request carries it.
        /// </summary>
        protected BuildingConfigData m_lastBuildingConfig = null;
        /// <summary>
        /// Building config being entered or stood in, null while in the open scene.
        /// startLoadBuilding treats null as a leave.
        /// </summary>
        protected BuildingConfigData m_currentBuildingConfig = null;
        /// <summary>
        /// Scene object of the current building. It is null until a placed object is found or a
        /// loaded one is reported.
        /// </summary>
        protected SceneBuildingConfig m_currentSceneBuildingConfig = null;
        /// <summary>
        /// Count of the current part's opening triggers still running. Entry completes when it
        /// reaches 0.
        /// </summary>
        protected int m_opeingTriggerCount = 0;
        /// <summary>
        /// Count of the current building's opening triggers still running.
        /// </summary>
        protected int m_buildingOpeingTriggerCount = 0;

        /// <summary>
        /// Music region the main player is inside, checked every tenth frame by onGlobalTimerLocal.
        /// It is null outside all regions.
        /// </summary>
        protected SoundRegion m_curSoundRegion = null;

        /// <summary>
        /// True from a load request until onLoadAllComplete. Together with m_showTimeFlag it
        /// decides which of the two completions runs processAllComplete.
        /// </summary>
        protected bool m_loadingFlag = false;
        /// <summary>
        /// True while show time for the loaded part may still be running.
        /// processShowTimeAllComplete clears it. Prefab and building loads set it false up front
        /// because they have no show time.
        /// </summary>
        protected bool m_showTimeFlag = false;

        /// <summary>
        /// Camera position, rotation and projection saved when the region overload of switchUIMode
        /// opens. They are restored on close when m_cachedCameraProps is set.
        /// </summary>
        protected Vector3 m_cachedCameraPosition = Vector3.zero;
        protected Vector3 m_cachedCameraRotation = Vector3.zero;
        /// <summary>
        /// Camera position saved by the position overload of switchUIMode and restored when it
        /// closes.
        /// </summary>
        protected Vector3 m_cachedUILockPos = Vector3.zero;

        /// <summary>
        /// True between an open of the region overload of switchUIMode and its close.
        /// </summary>
        protected bool m_cachedCameraProps = false;

        protected bool m_cachedCameraisOrtho = false;

        /// <summary>
        /// True while the position overload of switchUIMode holds the camera. It makes a repeated
        /// open or close do nothing.
        /// </summary>
        protected bool m_uiLockNow = false;

        /// <summary>
        /// Load controller fetched in doInitialize. preloadEffect uses it to map file names to
        /// bundle names.
        /// </summary>
        private ILoadApplicationController m_loadApp = null;
        /// <summary>
        /// Island landing NPCs grouped by landing id.
        /// </summary>
        protected Dictionary<int, List<IslandLandingNPCObject>> m_landingNPCs = null;
        /// <summary>
        /// Animated scene objects whose motion is held until loading completes. The list is created
        /// on first use.
        /// </summary>
        protected List<SceneObject> m_cachedAnimatedSceneobjects = null;
 
        /// <summary>
        /// 临时变量，放在全局避免反复分配堆分配以及内存垃圾
        /// </summary>
        string sAbFile;
        /// <summary>
        /// Scratch region for the music-region search in onGlobalTimerLocal, used with pos3 below.
        /// </summary>
        SoundRegion curRg;
        Vector3 pos3;
        Vector2 pos2;
        /// <summary>
        /// Fighter state at the last move that onFightPlayerMove sent.
        /// </summary>
        uint lastMoveState = 0U;
        /// <summary>
        /// Ground list and its count, reused by onHostPlayerMove on each call.
        /// </summary>
        List<GroundMesh> groudns;
        int nGroundCont;

        Vector3 playerPos;
        #endregion

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public TerrainApplicationController()
        {
            // Every collection is created here, so reset and lookup code can use them without null
            // checks. The item processor is left for doInitialize.
            m_listeners = new ListenersManager<ITerrainApplicationControllerEventListener>(false);
            m_pCurrentBaseCopyConfigData = null;
            m_pLastBaseCopyConfigData = null;
            m_pMainPlayer = null;
            m_terrainItemProcessor = null;
            m_partCacheData = new Dictionary<string, ScenePartCacheData>();
            m_terrainPlayers = new Dictionary<int, IPlayer>();
            m_buildingConfigMap = new Dictionary<int, BuildingConfigData>();
            m_buildingResMap = new Dictionary<int, SceneBuildingConfig>();
            m_landingNPCs = new Dictionary<int, List<IslandLandingNPCObject>>();
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~TerrainApplicationController()
        {
        }

        /// <summary>
        /// 初始化控制器
        /// </summary>
        /// <returns>
        /// 是否初始化成功
        /// </returns>
        public bool doInitialize()
        {
            // The processor is created here rather than in the constructor, so every scene entry
            // needs doInitialize to have run first.
            m_terrainItemProcessor = new STerrainItemProcessorContainer();
            // Registering makes onGlobalTimerLocal run on global timer ticks, where taps and music
            // regions are handled.
            GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
            // Kept for preloadEffect, which maps effect file names to bundle names through it.
            m_loadApp = ApplicationControllerCenter.getInstance().loadApplicationController();
            return true;
        }

        /// <summary>
        /// 重置系统，在切换场景时使用
        /// </summary>
        public void doResetController()
        {
            // Terrain teardown runs first, while the configs it reads, such as the current base
            // config and part, are still set. The fields are cleared only after it.
            removeOldTerrain();
            clearLandingNPCs();
            m_partCacheData.Clear();
            m_terrainPlayers.Clear();
            m_buildingConfigMap.Clear();
            m_buildingResMap.Clear();

            m_prePart = null;
            m_currentPart = null;
            m_mainSceneConfig = null;
            m_currentSceneConfig = null;
            m_lastSceneConfig = null;
            m_lastBuildingConfig = null;
            m_currentBuildingConfig = null;
            m_curSoundRegion = null;
            m_pLastBaseCopyConfigData = null;
            m_pCurrentBaseCopyConfigData = null;
            // All caches are dropped as well, so the next scene loads its assets again.
            CacheManager.instance.removeAllCache();
        }

        #region INTERFACE_IMPLEMENT: ITerrainApplicationController

        /// <summary>
        /// 得到当前地形
        /// </summary>
        /// <returns>当前地形</returns>
        public GameObject getTerrain()
        {
            // A building being stood in takes priority over the current part's terrain. With
            // neither, null is returned.
            if (m_currentSceneBuildingConfig != null)
            {
                return m_currentSceneBuildingConfig.getVisual();
            }
            else if (m_currentPart != null && m_currentPart.characterData != null)
            {
                return m_currentPart.characterData.getVisual();
            }
            return null;
        }
		
		/// <summary>
		/// 显示地形
		/// </summary>
		public void showTerrain()
		{
			// Same priority as getTerrain: the building object if set, otherwise the current
			// part's terrain. switchUIMode hides the terrain when the UI scene camera opens and
			// calls this when it closes.
			if (m_currentSceneBuildingConfig != null)
            {
                m_currentSceneBuildingConfig.show();
            }
            else if (m_currentPart != null && m_currentPart.characterData != null)
            {
                m_currentPart.characterData.show();
            }
		}
		
		/// <summary>
		/// 隐藏地形
		/// </summary>
		public void hideTerrain()
		{
            if (m_currentSceneBuildingConfig != null)
            {
                m_currentSceneBuildingConfig.hide();
            }
            else if (m_currentPart != null && m_currentPart.characterData != null)
            {
                m_currentPart.characterData.hide();
            }
		}

        /// <summary>
        /// 检测移动的点是否在可移动区域内
        /// </summary>
        /// <param name="pos">移动的目标点</param>
        /// <returns>是否可移动</returns>
        public bool isLegalMovePoint(Vector2 pos)
        {
            return true;
        }

        /// <summary>
        /// 检测从当前点到目标点的移动状态
        /// </summary>
        /// <param name="currentPoint">当前点</param>
        /// <param name="destPoint">目标点</param>
        /// <returns>碰撞状态</returns>
        public int isLegalMovePointByState(Vector2 currentPoint, Vector2 destPoint)
        {
            return 0;
        }

        /// <summary>
        /// 是否 AUTO SCROLL
        /// </summary>
        /// <returns>scroll状态</returns>
        public bool isAutoScrolling()
        {
            return false;
        }
        /// <summary>
        /// 取得最近的Bound锚点
        /// </summary>
        /// <param name="pos">场景坐标</param>
        /// <returns>锚点坐标</returns>
        public Vector2 getNearLegalBoundPoint(Vector2 pos)
        {
            return default(Vector2);
        }

        #endregion

        #region player management
        /// <summary>
        /// 场景添加角色(包括怪物、NPC等)
        /// </summary>
        /// <param name="player"></param>
        public void addPlayer(IPlayer player)
        {
            // Players are keyed by their role uniqueID, so a player without role data cannot be
            // registered and is ignored.
            if (player == null)
                return;
            if (player.getRoleData() == null)
                return;
            //
            if (!m_terrainPlayers.ContainsKey(player.getRoleData().uniqueID))
            {
                // A second player with the same uniqueID does not replace the first one in the
                // map, but the registration steps below still run for it.
                m_terrainPlayers.Add(player.getRoleData().uniqueID, player);
            }
            //
            if ((m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_COPY)
                && m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_JJC
                && m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_EXPEDITION)
            {
                // The registration below depends on the current scene type, so a scene must be
                // current before players are added. Outside copies, JJC and expedition, the timer
                // controller gets the player. In JJC and expedition it gets the player only when
                // the current part is not a copy part. In normal copies the timer is skipped. In
                // sync-key mode outside team PvP, every player except the main one gets this
                // controller as move listener, so onFightPlayerMove sends its moves.
                ApplicationControllerCenter.getInstance().timerController.addPlayer(player);
            }
            else if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_JJC || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_EXPEDITION)
            {
                if (!(m_currentPart is CopyPartConfigData))
                {
                    ApplicationControllerCenter.getInstance().timerController.addPlayer(player);
                }
            }
            else if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY
                    && ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode()
                    && ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() != BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP
                    && player != m_pMainPlayer)
            {
                player.getFighter().setFightPlayerMoveEventListener(this);
            }
            // Every accepted player gets a collision entry, whichever branch ran above.
            ApplicationControllerCenter.getInstance().roleCollisionApplicationController().addCollision(player);
        }

        /// <summary>
        /// 场景移除角色(包括怪物、NPC等)
        /// </summary>
        /// <param name="player"></param>
        public void removePlayer(IPlayer player)
        {
            if (player == null)
                return;

            if (player.getRoleData() == null)
                return;

            // The uniqueID is read once and used for the map, the processor and the collision
            // removal below.
            int nID = player.getRoleData().uniqueID;
            if (m_terrainPlayers.ContainsKey(nID))
            {
                m_terrainPlayers.Remove(nID);
            }
            
            // Non-NPC roles are removed as monsters.
            if (player.getRoleData().getType() == RoleData.RoleType.TYPE_NPC)
            {
                // NPC roles and every other role type sit in different processor lists, so the
                // role type chooses the removal.
                m_terrainItemProcessor.removeNPCByID(nID);
            }
            else
            {
                m_terrainItemProcessor.removeMonsterByID(nID);
            }


            //
            if (player != m_pMainPlayer)
            {
                // The main player keeps its move listener, because setMainPlayer owns that hook.
                player.getFighter().setFightPlayerMoveEventListener(null);
            }
            //
            ApplicationControllerCenter.getInstance().timerController.removePlayer(player);

            //remove 碰撞检测
            ApplicationControllerCenter.getInstance().roleCollisionApplicationController().removeCollision(nID);
        }

        /// <summary>
        /// 场景添加静态NPC
        /// </summary>
        /// <param name="npc"></param>
        public void addStaticNPC(ISceneNPCObject npc)
        {
            if (npc == null)
                return;
            // Static NPCs live only in the item processor, not in m_terrainPlayers, so getPlayer
            // never returns them.
            m_terrainItemProcessor.addStaticNPC(npc);
        }

        /// <summary>
        /// 场景移除静态NPC
        /// </summary>
        /// <param name="npc"></param>
        public void removeStaticNPC(ISceneNPCObject npc)
        {
            if (npc == null)
                return;
            m_terrainItemProcessor.removeStaticNPC(npc);
        }
        #endregion

        #region for_searching
        /// <summary>
        /// 根据id找玩家
        /// </summary>
        /// <param name="uid"></param>
        /// <returns>null if not found</returns>
        public IPlayer getPlayer(int uid)
        {
            // Only players added through addPlayer are found. Unknown ids and static NPCs give
            // null.
            if (m_terrainPlayers.ContainsKey(uid))
            {
                return m_terrainPlayers[uid];
            }
            else
                return null;
        }

        /// <summary>
        /// 得到所有的NPCs
        /// </summary>
        /// <returns></returns>
        public List<IPlayer> getNPCs()
        {
            // NPC queries are answered by the item processor, not by m_terrainPlayers.
            return m_terrainItemProcessor.getNPCList();
        }

        /// <summary>
        /// 获取所有静态NPC
        /// </summary>
        /// <returns></returns>
        public List<ISceneNPCObject> getStaticNPCs()
        {
            return m_terrainItemProcessor.getStaticNPCList();
        }

        /// <summary>
        /// 根据NPCID，查找动态NPC
        /// </summary>
        /// <param name="npcId">NPC的id</param>
        /// <returns></returns>
        public IPlayer getNPC(int npcId)
        {
            return m_terrainItemProcessor.getNPC(npcId);
        }

        /// <summary>
        /// 通过动态NPC的UID，查找动态NPC
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public IPlayer getNPCByUID(int uid)
        {
            return m_terrainItemProcessor.getNPCByUID(uid);
        }

        /// <summary>
        /// 根据NPCID，查找静态NPC
        /// </summary>
        /// <param name="npcId">NPC的id</param>
        /// <returns></returns>
        public ISceneNPCObject getStaticNPC(int npcId)
        {
            return m_terrainItemProcessor.getStaticNPC(npcId);
        }

        /// <summary>
        /// 得到所有主城场景
        /// </summary>
        public List<int> getMainCitySceneIds()
        {
            return m_terrainItemProcessor.getMainCitySceneIds();
        }

        /// <summary>
        /// 得到所有海域场景
        /// </summary>
        public List<int> getSeaSceneIds()
        {
            return m_terrainItemProcessor.getSeaSceneIds();
        }

        /// <summary>
        /// Groups landing NPCs by landing id and creates the list on first use. A null NPC is
        /// skipped, and an NPC already in its group is not added again. Groups keep insertion order
        /// until sortLandingNPCs runs.
        /// </summary>
        public void addLandingNPC(int landingId, IslandLandingNPCObject npc)
        {
            if (npc == null)
                return;
            if (!m_landingNPCs.ContainsKey(landingId))
            {
                m_landingNPCs.Add(landingId, new List<IslandLandingNPCObject>());
            }
            if (!m_landingNPCs[landingId].Contains(npc))
            {
                m_landingNPCs[landingId].Add(npc);
            }
        }

        /// <summary>
        /// 获取岛上所有落地NPC
        /// </summary>
        /// <returns></returns>
        public List<IslandLandingNPCObject> getLandingNPCs(int landingId)
        {
            // The stored group is returned, not a copy, so a caller's changes to it change the
            // group. Unknown ids give null.
            if (m_landingNPCs.ContainsKey(landingId))
            {
                return m_landingNPCs[landingId];
            }
            return null;
        }

        /// <summary>
        /// Looks up by position in the group. That position follows configLandingIndex only after
        /// sortLandingNPCs has run.
        /// </summary>
        public IslandLandingNPCObject getLandingNPC(int landingId, int landingIndex)
        {
            if (m_landingNPCs.ContainsKey(landingId))
            {
                // A negative index is clamped to the first NPC. An index past the end gives null.
                if (landingIndex < 0)
                    landingIndex = 0;
                if (landingIndex < m_landingNPCs[landingId].Count)
                {
                    return m_landingNPCs[landingId][landingIndex];
                }
            }
            return null;
        }

        /// <summary>
        /// Sorts every group ascending by configLandingIndex, so indexes 3, 1, 2 become 1, 2, 3.
        /// List.Sort is not stable, so NPCs with equal indexes may change order.
        /// </summary>
        public void sortLandingNPCs()
        {
            foreach (int landingId in m_landingNPCs.Keys)
            {
                m_landingNPCs[landingId].Sort(compareLandingNPC);
            }
        }

        protected int compareLandingNPC(IslandLandingNPCObject npcA, IslandLandingNPCObject npcB)
        {
            // Ascending by configured landing index. Subtraction is fine for small config values.
            return npcA.configLandingIndex - npcB.configLandingIndex;
        }

        /// <summary>
        /// doResetController calls this as part of resetting the controller.
        /// </summary>
        public void clearLandingNPCs()
        {
            m_landingNPCs.Clear();
        }

        /// <summary>
        /// Returns the landing index of the first NPC flagged mainLandingSpot. An unknown id, an
        /// empty group or a group with no flagged NPC gives 0, not the first NPC's index that
        /// getMainLandingNPC would fall back to.
        /// </summary>
        public int getMainLandingIndex(int landingId)
        {
            List<IslandLandingNPCObject> npcs = getLandingNPCs(landingId);
            if (npcs != null && npcs.Count > 0)
            {
                int count = npcs.Count;
                for (int i = 0; i < count; i++)
                {
                    if (npcs[i].mainLandingSpot)
                    {
                        return npcs[i].getLandingIndex();
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the first NPC flagged mainLandingSpot in the group. An unknown id or an empty
        /// group gives null.
        /// </summary>
        public IslandLandingNPCObject getMainLandingNPC(int landingId)
        {
            List<IslandLandingNPCObject> npcs = getLandingNPCs(landingId);
            if (npcs != null && npcs.Count > 0)
            {
                int count = npcs.Count;
                for (int i = 0; i < count; i++)
                {
                    if (npcs[i].mainLandingSpot)
                    {
                        return npcs[i];
                    }
                }
                // With no main landing spot flagged, the first NPC is used.
                return npcs[0];
            }
            return null;
        }
        #endregion

        #region: entering scenes or copies
        /// <summary>
        /// 进入副本
        /// </summary>
        /// <param name="nCopy">副本id</param>
        public void enterCopy(int nCopy)
        {
            if (m_pCurrentBaseCopyConfigData != null)
            {
                // A repeated request for the copy being loaded is ignored while loading is still
                // in progress.
                if (m_pCurrentBaseCopyConfigData.getId() == nCopy && m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY)
                {
                    if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING))
                        return;
                }
            }

            // Copies are looked up in the copy table, unlike enterScene, which uses the scene
            // table. An unknown id returns before anything changes.
            BaseCopyConfigData config = getBaseCopyConfigDataByID(nCopy);
            if (config == null)
                return;

            //资源完整性不合法，则拦截请求
            if (!checkSecene(config.resID()))
            {
                //发送通知
                ApplicationFacade.getInstance().SendNotification("RESOURCE_UPDATE_TRY_BY_ENTER_COPY");
                // Nothing has changed yet, so after the notification the player stays in the
                // current scene.
                return;
            }

            // LOADING is raised before teardown begins. The repeat check at the top and
            // addCachedAniamtedSceneObject read this state.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOADING, true);

            // The change type must be known before leaving, because listeners and the teardown
            // below depend on it.
            initSceneChangeType(m_pCurrentBaseCopyConfigData, config);
            //

            //most likely: copy -> copy
            if (m_currentBuildingConfig != null)
            {
                // A copy can be entered from inside a building. Listeners are told the building is
                // left first, and notifyLeaveBuilding also plays the scene BGM again.
                notifyLeaveBuilding(m_currentBuildingConfig, m_sceneChangeType);
            }
            // The old config is still current here and decides between onLeaveCopy and
            // onLeaveCity. The new copy goes to listeners as the destination.
            notifyLeaveScene(null, config as CopyConfigData, m_sceneChangeType);
            // A pet copy transition keeps the scene and removes only the prefab. A normal change
            // tears down the whole terrain.
            if (m_sceneChangeType != CommonEnumDefine.SceneChangeType.None)
            {
                removeOldPrefabTerrain();
            }
            else
            {
                removeOldTerrain();
            }

            // Installs the new config and requests loading, usually after shown windows close.
            initBaseCopyConfig(config);

            // Copies are not city, so IN_CITY is cleared once the new config is in place.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IN_CITY, false);
        }

        /// <summary>
        /// 进入子场景
        /// </summary>
        /// <param name="nCopy">子场景id</param>
        public void enterSubScene(int nCopy, bool isBack = false)
        {
            // Sub scenes are looked up through the main scene config, which exists only after
            // initTerrainInner has run for the current scene.
            if (m_mainSceneConfig == null)
            {
                return;
            }

            // The processor enters its inner-copy state first. gotoCurrentPartInner cancels that
            // state again when the scene entered is the main one.
            m_terrainItemProcessor.set2InnerCopyState(isBack);

            // The triggers and objects of the current copy part are saved before leaving, so
            // returning restores them.
            processCacheScenePart(m_currentSceneConfig.subSceneId, m_currentPart);

            // Going back restores the scene recorded as the last scene. If that sub scene no
            // longer exists, the main scene is used.
            if (isBack)
            {
                // The sub scene to return to was stored on this config by the forward path below.
                int comeFrom = m_currentSceneConfig.getLastScene();

                // The return link is cleared before leaving, so a later back press does not return
                // here again.
                m_currentSceneConfig.setLastScene(-1);
                m_lastSceneConfig = m_currentSceneConfig;
                m_currentSceneConfig = m_mainSceneConfig.getSubScene(comeFrom);
                if (m_currentSceneConfig == null)
                {
                    m_currentSceneConfig = m_mainSceneConfig;
                }

                // The processor is told which sub scene is entered before its first part is
                // selected.
                m_terrainItemProcessor.processEnterSubCopy(m_pCurrentBaseCopyConfigData, m_currentSceneConfig);

                // Both paths start at the first part of the target scene.
                gotoCurrentPart(1);

                // The stay position is read from the sub scene being left, where the forward path
                // stored it. It is applied after the part switch has been started.
                Vector3 playerPos;
                // The player is put back where it stood before entering the sub scene.
                if (m_lastSceneConfig.getLastStayPosition(out playerPos))
                    m_pMainPlayer.setInitPosition3(playerPos);
            }
            else
            {
                m_lastSceneConfig = m_currentSceneConfig;
                m_currentSceneConfig = m_mainSceneConfig.getSubScene(nCopy);
                if (m_currentSceneConfig == null)
                {
                    m_currentSceneConfig = m_mainSceneConfig;
                }

                // Remember where the player stood and which sub scene was left, for the back path.
                if (m_lastSceneConfig != null)
                {
                    // The position and return link are stored on the sub scene entered, so the
                    // back path later reads them from the config it leaves.
                    m_currentSceneConfig.setLastStayPosition(m_pMainPlayer.getPosition3());
                    m_currentSceneConfig.setLastScene(m_lastSceneConfig.subSceneId);
                }
                m_terrainItemProcessor.processEnterSubCopy(m_pCurrentBaseCopyConfigData, m_currentSceneConfig);

                // Forward entry places no player here. The part's own start placement decides
                // where the player appears.
                gotoCurrentPart(1);
            }
        }

        /// <summary>
        /// 进入场景
        /// </summary>
        /// <param name="scene">场景id</param>
        public void enterScene(int scene)
        {
            if (m_pCurrentBaseCopyConfigData != null)
            {
                // Entering the city-like scene the player is already in is a no-op. Other scene
                // types with the same id reload.
                if (m_pCurrentBaseCopyConfigData.getId() == scene)
                {
                    if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_CITY
                        || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY_ISLAND
                        || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_BUILDING
                        || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_GANG
                        )
                        return;
                }
            }

            // Scenes are looked up in the scene table, unlike enterCopy, which uses the copy
            // table.
            SceneConfigData config = (SceneConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SCENE, scene);
            if (config == null)
                return;

            //资源完整性不合法，则拦截请求
            if (!checkSecene(scene))
            {
                //发送通知
                ApplicationFacade.getInstance().SendNotification("RESOURCE_UPDATE_TRY_BY_ENTER_SCENE");
                return;
            }

            // From here the flow matches enterCopy, except that no building is left first and the
            // leave notice carries the scene as destination.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LOADING, true);

            initSceneChangeType(m_pCurrentBaseCopyConfigData, config);
            //
            notifyLeaveScene(config, null, m_sceneChangeType);
            if (m_sceneChangeType != CommonEnumDefine.SceneChangeType.None)
            {
                removeOldPrefabTerrain();
            }
            else
            {
                removeOldTerrain();
            }
            
            // Loading is requested for the new scene, usually after shown windows close.
            initBaseCopyConfig(config);

            // Scenes are treated as city for spawn and touch handling.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IN_CITY, true);
        }

        /// <summary>
        /// 场景是否可进入(检查资源文件是否有效)
        /// </summary>
        /// <param name="scene">场景id</param>
        /// <returns></returns>
        private bool checkSecene(int scene)
        {
            // Resource names are "Scene" plus the id, for example id 12 gives "Scene12". enterCopy
            // passes the copy's resID, and enterScene passes the scene id itself.
            string name = string.Format("Scene{0}", scene);
            // A scene is blocked only if it belongs to the resource pack and the pack has not been
            // downloaded yet.
            if (updater.GetInstance().isInResourcePack(name) && !updater.GetInstance().ResourcePackDownloaded)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 进入建筑
        /// </summary>
        /// <param name="buildingType">建筑类型</param>
        /// <param name="isBack">是否返回</param>
        public void enterSceneBuilding(int buildingType, bool isBack = false)
        {
            // Leaving a building needs a current building. Entering needs a building config
            // registered for this scene.
            if (isBack)
            {
                // Leaving is possible only from inside a building.
                if (m_currentBuildingConfig == null)
                {
                    return;
                }

                // AI and key input stay off until the building load finishes.
                ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();

                // The building becomes the last building before the current one is cleared.
                // startLoadBuilding decides between leaving and entering from
                // m_currentBuildingConfig being null.
                m_lastBuildingConfig = m_currentBuildingConfig;
                m_currentBuildingConfig = null;
                m_currentSceneBuildingConfig = null;

                // Listeners hear about the leave before loading begins, with change type None.
                notifyLeaveBuilding(m_lastBuildingConfig, CommonEnumDefine.SceneChangeType.None);
                // Loading starts only after shown windows close. startLoadBuilding then finds
                // m_currentBuildingConfig null and requests a leave.
                ApplicationControllerCenter.getInstance().windowApplicationController().closeShownWindows(startLoadBuilding);
            }
            else
            {
                // Only building types configured for the current scene, which initBaseCopyConfig
                // collects, can be entered.
                if (!m_buildingConfigMap.ContainsKey(buildingType))
                {
                    return;
                }

                ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();

                // The current building is set before the windows close, so startLoadBuilding
                // requests an enter.
                m_currentBuildingConfig = m_buildingConfigMap[buildingType];
                // It is cleared first, so a type without a placed object ends with null and the
                // loader fetches the building resource.
                m_currentSceneBuildingConfig = null;
                // A building placed in the scene reuses that object. Otherwise it is loaded from
                // its resource.
                if (m_buildingResMap.ContainsKey(buildingType))
                {
                    m_currentSceneBuildingConfig = m_buildingResMap[buildingType];
                }
                // The enter request is built in startLoadBuidingInner once the shown windows have
                // closed.
                ApplicationControllerCenter.getInstance().windowApplicationController().closeShownWindows(startLoadBuilding);
            }
        }
        #endregion

        #region: private functions: scene loading

        /// <summary>
        /// Decides how the coming switch loads, from the old and new configs, after stopping
        /// dynamic loading. It runs before the leave notices and teardown because both read its
        /// result.
        /// </summary>
        protected void initSceneChangeType(BaseCopyConfigData oldConfig, BaseCopyConfigData newConfig)
        {
            ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().stop();

            // Every call starts from a normal switch with no prefab prefix, and only the checks
            // below change that.
            m_sceneChangeType = CommonEnumDefine.SceneChangeType.None;
            m_scenePrefabPrefix = string.Empty;
            //
            // 起始副本是宠物副本，设置宠物相关
            if (oldConfig != null)
            {
                // Leaving a pet copy marks the change as FromPetCopy. Entering one below overrides
                // it with ToPetCopy.
                if (oldConfig.getType() == BaseCopyConfigData.TYPE_COPY && oldConfig is CopyConfigData && (oldConfig as CopyConfigData).getCopyType() == CopyConfigData.COPY_TYPE_PET_COPY)
                {
                     // Leaving a pet copy sets FromPrefabScene. The check below may still replace
                     // it with ToPrefabScene when the new config is itself a pet or campus copy.
                     m_sceneChangeType = CommonEnumDefine.SceneChangeType.FromPrefabScene;
                }
            }
            //

            if (newConfig != null)
            {
                // Only copy configs can lead into a prefab scene. Any other new config leaves the
                // result from the old-config check.
                if (newConfig.getType() == BaseCopyConfigData.TYPE_COPY)//不考虑宠物目前跳转到场景的问题
                {
                    CopyConfigData pCopyConfigData = newConfig as CopyConfigData;
                    if (pCopyConfigData != null)
                    {
                        // 进入宠物副本 (or a campus game's copy)
                        if (pCopyConfigData.getCopyType() == CopyConfigData.COPY_TYPE_PET_COPY || pCopyConfigData.getCopyType() == CopyDefine.COPY_TYPE_CAMPUS)
                        {
                            //
                            m_sceneChangeType = CommonEnumDefine.SceneChangeType.ToPrefabScene;
                            // A non-empty prefix makes loading use the small-game prefab path
                            // instead of a regular scene.
                            m_scenePrefabPrefix = ResourcePath.getSmallGamePrefabPathRoot();
                        }

                        // Every copy entered is recorded on the host's role data as its last copy,
                        // whatever its copy type.
                        RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                        if (data != null)
                        {
                            data.setLastCopy(pCopyConfigData.getCopyID());
                        }
                    } 
                }
            }
        }

        /// <summary>
        /// 切换到新的场景配置并开始加载
        /// </summary>
        /// <param name="configData"></param>
        protected void initBaseCopyConfig(BaseCopyConfigData configData)
        {
            // The current config becomes the last one before BGM and loading logic read both.
            m_pLastBaseCopyConfigData = m_pCurrentBaseCopyConfigData;
            // The new config is installed here for every kind of switch.
            m_pCurrentBaseCopyConfigData = configData;

            // The current BGM is faded out unless the music playing already fits the new config.
            // processSceneLeaveBGM makes that choice from both configs.
            processSceneLeaveBGM(m_pLastBaseCopyConfigData, m_pCurrentBaseCopyConfigData);

            // Entering a prefab scene with a prefix clears cached windows and starts loading at
            // once, instead of waiting for shown windows to close.
            if (m_sceneChangeType == CommonEnumDefine.SceneChangeType.ToPrefabScene)
            {
                //这个地方不应该close Window,应该是renew,兼容上一帧加载的界面还没有执行预设关闭动作的情况,降低出现界面闪退的情况
                if (!string.IsNullOrEmpty(m_scenePrefabPrefix))
                {
                    ApplicationControllerCenter.getInstance().windowApplicationController().clearCacheWindows();
                    startLoadScene();
                }
                else
                {
                    ApplicationControllerCenter.getInstance().windowApplicationController().closeShownWindows(startLoadScene);
                }
            }
            else if (m_sceneChangeType == CommonEnumDefine.SceneChangeType.FromPrefabScene)
            {
                // Leaving a prefab scene waits for shown windows to close before loading.
                ApplicationControllerCenter.getInstance().windowApplicationController().closeShownWindows(startLoadScene);
            }
            else
            {
                // For a normal change, the buildings of the new scene are indexed by building
                // type. The first config of a type wins.
                m_currentBuildingConfig = null;
                //读取场景建筑配置:用dataman。该处主要是为建筑加载作准备
                List<int> buildings = m_pCurrentBaseCopyConfigData.getBuildings();
                // Buildings are indexed only on a normal switch. Prefab transitions keep the
                // building map the scene already had, since removeOldPrefabTerrain does not clear
                // it.
                if (buildings!=null && buildings.Count > 0)
                {
                    int count = buildings.Count;
                    BuildingConfigData data = null;
                    for (int i = 0; i < count; i++)
                    {
                        //根据id查询场景数据
                        data = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_BUILDING, buildings[i]) as BuildingConfigData;
                        if (data != null && !m_buildingConfigMap.ContainsKey(data.getType()))
                            m_buildingConfigMap.Add(data.getType(), data);
                    }
                }
                // In the editor no loading is started from here.
                if (!GameCommonInfo.bGameEditor)
                {
                    //发出通知,控制各个类型相应做加载这个场景前的事儿
                    ApplicationFacade.getInstance().SendNotification("NPC_EVENT_ALL_END");
                    // NPC_EVENT_ALL_END goes out before the windows close, and the scene load
                    // request follows their closing.
                    ApplicationControllerCenter.getInstance().windowApplicationController().closeShownWindows(startLoadScene);
                }
            }
        }

        /// <summary>
        /// Builds the LoadSceneVo for the installed config and sends it as LOADING_START_REQUEST.
        /// Prefab transitions, copies and other scene types take separate branches. Copies also
        /// gather the bundles, sound banks and models that load with the scene, and other types add
        /// host, pet, weapon or vehicle models.
        /// </summary>
        private void startLoadScene()
        {
            //场景资源加载前通知
            ApplicationFacade.getInstance().SendNotification("LOADING_BEFORE_START", m_pCurrentBaseCopyConfigData);
            //
            GameCommonInfo.fLoadInit = System.DateTime.Now;//test time
            // Both flags are raised for every scene load. onLoadAllComplete and
            // processShowTimeAllComplete clear them, and whichever finishes second runs
            // processAllComplete.
            m_loadingFlag = true;
            m_showTimeFlag = true;

            LoadSceneVo vo = new LoadSceneVo();
            vo.config = m_pCurrentBaseCopyConfigData;
            // Pet copy transitions load a prefab with an empty loader. No show time follows, so
            // the show-time flag is cleared.
            if (m_sceneChangeType != CommonEnumDefine.SceneChangeType.None)
            {
                // Prefab loads use the prefix as URL format and an empty loader view.
                vo.loadingType = LoadSceneVo.LoadingType.Prefab;
                vo.loaderStyle = FullScreenLoaderView.LoaderStyle.Empty;
                vo.urlFormat = m_scenePrefabPrefix;
                if (!string.IsNullOrEmpty(m_scenePrefabPrefix))
                {
                    int sceneId = 0;
                    // A copy's resource id comes from its scene's config, not from the copy config
                    // itself.
                    if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY)
                    {
                        CopyConfigData copyCfg = (CopyConfigData)m_pCurrentBaseCopyConfigData;
                        int scene = copyCfg.getSceneID();
                        SceneConfigData cfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SCENE, scene) as SceneConfigData;
                        sceneId = cfg.resID();
                    }
                    else
                    {
                        sceneId = m_pCurrentBaseCopyConfigData.resID();
                    }
                    vo.sceneResId = sceneId;

                    // The current main camera is remembered so initPrefabInner can hide it while
                    // the prefab's own camera is active.
                    m_mainCameraCache = Camera.main;
                }

                // Prefab scenes have no show time, so clearing the flag lets onLoadAllComplete run
                // processAllComplete without waiting.
                m_showTimeFlag = false;
            }
            else if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY)
            {
                // Platform copies set this false below, which skips all effect preloading.
                bool canpreload = true;

                // The enter style picks the loader look. The copy type below can override it.
                if (m_pCurrentBaseCopyConfigData.getEnterStyle() == 1)
                {
                    vo.loaderStyle = FullScreenLoaderView.LoaderStyle.Glasses;
                }
                else if (m_pCurrentBaseCopyConfigData.getEnterStyle() == 3)
                {
                    vo.loaderStyle = FullScreenLoaderView.LoaderStyle.Absorb;
                }
                else if (m_pCurrentBaseCopyConfigData.getEnterStyle() == 4)
                {
                    vo.loaderStyle = FullScreenLoaderView.LoaderStyle.Whirlpool;
                }
                else if (m_pCurrentBaseCopyConfigData.getEnterStyle() == 2)
                {
                    vo.loaderStyle = FullScreenLoaderView.LoaderStyle.Black;
                }
                else
                {
                    vo.loaderStyle = FullScreenLoaderView.LoaderStyle.Normal;
                }

                // Sound bank ids loaded with the scene. The falling-down sound bank, the career
                // bank and monster banks are added below.
                List<int> audioBanks = new List<int>();
                CopyConfigData copyCfg = (CopyConfigData)m_pCurrentBaseCopyConfigData;
                // World boss and secret copies override the loader style chosen from the enter
                // style.
                if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_WORLD_BOSS)
                {
                    vo.loaderStyle = FullScreenLoaderView.LoaderStyle.Absorb;
                }
                else if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_SECRET)
                {
                    vo.loaderStyle = FullScreenLoaderView.LoaderStyle.Whirlpool;
                }

                // Platform copies load the bank of the falling-down sound, taken from that sound's
                // config.
                if (copyCfg.getSubType() == CopyConfigData.COPY_SUBTYPE_PLATFORM || copyCfg.getSubType() == CopyConfigData.COPY_SUBTYPE_PLATFORM_MOVEUP)
                {
                    SoundConfigData config = ConfigDataManagerCenter.getInstance().getStrData(ConfigDataManagerCenter.ConfigType.CT_Sound, GameCommonRes.instance.audioId_effectFallingDown) as SoundConfigData;
                    if (config != null)
                    {
                        audioBanks.Add(config.getBankId());
                    }
                    canpreload = false;
                }

                int scene = copyCfg.getSceneID();
                SceneConfigData sceneConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SCENE, scene) as SceneConfigData;
                // Every copy's scene id must resolve to a scene config here, because its resource
                // id is read at once.
                vo.sceneResId = sceneConfig.resID();

                vo.preloadScene = true;
                vo.additiveLoad = true;
                
                //预加载资源
                List<string> lsABs = new List<string>();

                // The host's career id is checked with isMonsterPreloadBank and, if accepted,
                // added as a sound bank id, the same way monster role ids are handled in
                // preLoadMonstersEffects.
                int career = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyCareer();
                if (SoundBankConfigData.isMonsterPreloadBank(career))
                {
                    audioBanks.Add(career);
                }

                // Platform copies skip all effect preloading. Only the falling sound bank is added
                // for them.
                if (canpreload)
                {
                    // preLoadEffects clears lsABs and refills it with player, monster and box
                    // bundles, adding monster banks to audioBanks.
                    preLoadEffects(ref lsABs, audioBanks);

                    // Effects listed for this copy type come next, then every bundle that the
                    // gathered bundles depend on.
                    preLoadCopyEffect(lsABs, copyCfg.getCopyType());

                    preloadDependAssets(lsABs);

                    // The gathered bundles become battle caches, and the global wait list filled
                    // by addAssetbundleToList is flushed.
                    CacheManager.instance.addBattleAssetBundleCaches(lsABs, true);
                    CacheManager.instance.flushGlobalAssetBundleCaches();

                    // The common effect bundle is always cached for battles and loaded with the
                    // scene if not cached yet.
                    if (!CacheManager.instance.containsBattleAssetBundleCache(COMMON_EFFECT_AB))
                    {
                        CacheManager.instance.addBattleAssetBundleCache(COMMON_EFFECT_AB);
                        if (!lsABs.Contains(COMMON_EFFECT_AB))
                        {
                            lsABs.Add(COMMON_EFFECT_AB);
                        }
                    }

                }
                //

                vo.appendRes = new List<string>();

                if (lsABs.Count > 0)
                {
                    // Only bundles the load controller knows about are handed to the loader.
                    // Others stay cached or queued only.
                    for (int i = lsABs.Count, j = 0; j < i; j++)
                    {
                        if (ApplicationControllerCenter.getInstance().loadApplicationController().HasAssetBundle(lsABs[j]))
                        {
                            vo.appendRes.Add(lsABs[j]);
                        }
                    }
                }

                // The battle UI prefab is loaded with the scene only if its mediator does not
                // exist yet.
                if (!BattleMediator.exist)
                {
                    vo.appendRes.Add(ResourcePath.getUIPath(WindowMediatorNameDefine.getMediatorResByName("BATTLE_MEDIATOR")));
                }

                //
                if (audioBanks.Count > 0)
                {
                    for (int i = audioBanks.Count, j = 0; j < i; j++)
                    {
                        // Each bank id becomes its bank preload path, for example bank 7 is passed
                        // as the string "7".
                        vo.appendRes.Add(LoadApplicationController.getPreloadPath(LoadApplicationController.LoadAssetType.Bank, audioBanks[j].ToString()));
                    }
                }
                //
                List<int> preBanks = ApplicationControllerCenter.getInstance().audioApplicationController().getBattleBanks();
                if (preBanks.Count > 0)
                {
                    for (int i = preBanks.Count, j = 0; j < i; j++)
                    {
                        vo.appendRes.Add(LoadApplicationController.getPreloadPath(LoadApplicationController.LoadAssetType.Bank, preBanks[j].ToString()));
                    }
                }
                //
                RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                if (data != null)
                {
                    int modelID = data.getRealModelIDByScene();
                    // The host model is taken from an existing prefab when possible, and only
                    // loaded from disk otherwise.
                    if (!CacheManager.instance.containsGlobalCache(CacheManager.CacheType.Model, CacheManager.CacheLevel.Host, modelID))
                    {
                        Object modelPrefab = ApplicationControllerCenter.getInstance().playerApplicationController().getExistModelPrefab(modelID, data.getConfigID(), CacheManager.CacheLevel.Host);
                        if (modelPrefab != null)
                        {
                            CacheManager.instance.addCache(CacheManager.CacheType.Model, modelID, modelPrefab, CacheManager.CacheLevel.Host);
                        }
                        else
                        {
                            if (vo.appendRes == null)
                            {
                                vo.appendRes = new List<string>();
                            }
                            vo.appendRes.Add(ResourcePath.getModelPath(modelID));
                        }
                    }
                }
                //
                if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_WORLD_BOSS)
                {
                    // A world boss copy preloads the model of every role in the boss config's
                    // wanted list.
                    int bossid = copyCfg.getBossID();
                    CopyBossConfigData bosscfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_COPY_BOSS, bossid) as CopyBossConfigData;
                    if (bosscfg != null)
                    {
                        string abName = string.Empty;
                        List<int> model = bosscfg.getWantedRoleIds();
                        for (int i = model.Count, r = 0; r < i; r++)
                        {
                            vo.appendRes.Add(ResourcePath.getModelPath(model[r]));
                        }
                    }
                }
                else if (copyCfg.getCopyType() == CopyDefine.COPY_TYPE_PET)
                {
                    // A pet copy preloads the models of its battle pets. Ids of 0 and ids without
                    // a role config are skipped.
                    List<int> model = PetCopyMediator.getCopyPetRoleIDsInBattle();
                    if (model.Count > 0)
                    {
                        RoleConfigData monsterrolecfg = null;
                        for (int i = model.Count, r = 0; r < i; r++)
                        {
                            if (model[r] == 0)
                                continue;
                            monsterrolecfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_ROLE, model[r]) as RoleConfigData;
                            if (monsterrolecfg == null)
                                continue;
                            vo.appendRes.Add(ResourcePath.getModelPath(monsterrolecfg.getModelID()));
                        }
                    }
                }
            }
            else
            {
                // Building scenes and type 5 are not preloaded as a scene.
                vo.preloadScene = (m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_BUILDING) && !(m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_CAMPUS);
                // Non-copy scenes also load additively, using the config's own resource id.
                vo.additiveLoad = true;
                vo.sceneResId = m_pCurrentBaseCopyConfigData.resID();
                // Global state NEXT_SCENE_BUILDING goes to the loader as the building type.
                vo.buildingType = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.NEXT_SCENE_BUILDING);
                if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_BUILDING)
                {
                    if (m_pLastBaseCopyConfigData != null)
                    {
                        if (m_pLastBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
                        {
                            // A building scene entered from an island uses the cloud loader. Other
                            // origins keep the default style.
                            vo.loaderStyle = FullScreenLoaderView.LoaderStyle.Cloud;
                        }
                    }
                }
                else if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_CITY
                   || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_GANG)
                {
                    //load the preload windows
                    if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_CITY)
                    {
                        // In a city, appendRes starts from the window controller's preload list.
                        // In a gang scene it stays null until a model is added, which is why every
                        // add below first checks for null.
                        vo.appendRes = ApplicationControllerCenter.getInstance().windowApplicationController().getPreloadWindows();
                    }

                    RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                    if (roleData != null)
                    {
                        int modelID = roleData.getRealModelIDByScene();
                        
                        // Same host model handling as in the copy branch.
                        if (!CacheManager.instance.containsGlobalCache(CacheManager.CacheType.Model, CacheManager.CacheLevel.Host, modelID))
                        {
                            Object modelPrefab = ApplicationControllerCenter.getInstance().playerApplicationController().getExistModelPrefab(modelID, roleData.getConfigID(), CacheManager.CacheLevel.Host);
                            if (modelPrefab != null)
                            {
                                CacheManager.instance.addCache(CacheManager.CacheType.Model, modelID, modelPrefab, CacheManager.CacheLevel.Host);
                            }
                            else
                            {
                                if (vo.appendRes == null)
                                {
                                    vo.appendRes = new List<string>();
                                }
                                vo.appendRes.Add(ResourcePath.getModelPath(modelID));
                            }
                        }
                        //
                        if (!CacheManager.instance.containsGlobalCache(CacheManager.CacheType.Model, CacheManager.CacheLevel.HostPet))
                        {
                            int petid = roleData.petid;
                            if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(1)
                                && ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(117))
                            {
                                // With system 1 closed and 117 open, a pet id of 0 or 1 becomes 0,
                                // so no pet model is preloaded.
                                petid = (petid <= 1) ? 0 : petid;
                            }
                            PetConfigData petcfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_PET, petid) as PetConfigData;
                            if (petcfg != null)
                            {
                                // The pet config points to a role config, and that role's model is
                                // loaded.
                                RoleConfigData model = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_ROLE, petcfg.getConfigId()) as RoleConfigData;
                                if (model != null)
                                {
                                    //load pet model
                                    if (vo.appendRes == null)
                                    {
                                        vo.appendRes = new List<string>();
                                    }
                                    vo.appendRes.Add(ResourcePath.getModelPath(model.getModelID()));
                                }
                            }
                        }
                        //
                        if (!CacheManager.instance.containsGlobalCache(CacheManager.CacheType.Weapon, CacheManager.CacheLevel.Host))
                        {
                            // When no host weapon is cached, every avatar file of the weapon model
                            // is turned into a weapon path.
                            WeaponConfigData itemCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_ITEM_WEAPON, roleData.weaponid) as WeaponConfigData;
                            if (itemCfg != null)
                            {
                                WeaponModelConfigdata weaponConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_ITEM_WEAPON_MODEL, itemCfg.getModelId()) as WeaponModelConfigdata;
                                if (weaponConfig != null)
                                {
                                    List<string> files = weaponConfig.getAllAvatarFiles();
                                    if (files != null && files.Count > 0)
                                    {
                                        string weaponPath = string.Empty;
                                        for (int i = files.Count, j = 0; j < i; j++)
                                        {
                                            //load weapon model
                                            if (vo.appendRes == null)
                                            {
                                                vo.appendRes = new List<string>();
                                            }
                                            weaponPath = ResourcePath.getWeaponPath(files[j]);
                                            // Different avatar files may resolve to the same
                                            // weapon path, so duplicates are skipped.
                                            if (!vo.appendRes.Contains(weaponPath))
                                            {
                                                vo.appendRes.Add(weaponPath);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //
                }
                else if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
                {
                    RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                    if (roleData != null)
                    {
                        // Only island configs that are SceneConfigData choose a vehicle. The role
                        // data supplies the model id, and nothing is added when it reports none.
                        SceneConfigData cfg = m_pCurrentBaseCopyConfigData as SceneConfigData;
                        if (cfg != null)
                        {
                            int modelId = 0;
                            // The island move mode selects which vehicle model to preload: 0 boat,
                            // 2 airship, 1 car.
                            if (cfg.getSceneMoveType() == SceneConfigData.MOVE_MODE_BOAT)
                            {
                                if (roleData.getBoatModel(ref modelId))
                                {
                                    if (vo.appendRes == null)
                                    {
                                        vo.appendRes = new List<string>();
                                    }
                                    vo.appendRes.Add(ResourcePath.getModelPath(modelId));
                                }
                            }
                            else if (cfg.getSceneMoveType() == SceneConfigData.MOVE_MODE_AIRBOAT)
                            {
                                if (roleData.getAirshipModel(ref modelId))
                                {
                                    if (vo.appendRes == null)
                                    {
                                        vo.appendRes = new List<string>();
                                    }
                                    vo.appendRes.Add(ResourcePath.getModelPath(modelId));
                                }
                            }
                            else if (cfg.getSceneMoveType() == 1)//load car model
                            {
                                if (roleData.getCarModel(ref modelId))
                                {
                                    if (vo.appendRes == null)
                                    {
                                        vo.appendRes = new List<string>();
                                    }
                                    vo.appendRes.Add(ResourcePath.getModelPath(modelId));
                                }
                            }
                        }
                    }
                }
            }

            // Every branch ends by sending the request. Nothing here waits for the load.
            ApplicationFacade.getInstance().SendNotification("LOADING_START_REQUEST", vo);
        }

        /// <summary>
        /// Fills lsAssetbundles from scratch with the bundles of all players in the scene, then the
        /// scene's monsters, then the copy's box roles. The list is cleared or created first.
        /// Monster sound banks are appended to audioBanks along the way.
        /// </summary>
        public void preLoadEffects(ref List<string> lsAssetbundles, List<int> audioBanks)
        {
            if (lsAssetbundles == null)
            {
                lsAssetbundles = new List<string>();
            }
            else
            {
                lsAssetbundles.Clear();
            }

            preLoadPlayersEffects(lsAssetbundles);
            preLoadMonstersEffects(lsAssetbundles, audioBanks);


            // Boxes and magic boxes exist only for copy configs. Each box names a role whose
            // effects are preloaded.
            CopyConfigData copyCfg = m_pCurrentBaseCopyConfigData as CopyConfigData;
            if (copyCfg != null)
            {
                List<int> boxes = copyCfg.getBoxList();
                preloadBoxEffects(boxes, lsAssetbundles);

                boxes = copyCfg.getMagicBoxList();
                preloadBoxEffects(boxes, lsAssetbundles);
            }
        }

        /// <summary>
        /// Each box id maps to a magic box config whose role effects are added at cache level None.
        /// The box list must not be null.
        /// </summary>
        private void preloadBoxEffects(List<int> boxes, List<string> lsAssetbundles)
        {
            int count = boxes.Count;
            for (int i = 0; i < count; i++)
            {
                MagicBoxConfigData cfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_MAGICBOX, boxes[i]) as MagicBoxConfigData;
                if (cfg != null)
                {
                    preloadMonsterEffects(cfg.getRoleConfigID(), lsAssetbundles, CacheManager.CacheLevel.None);
                }
            }
        }

        /// <summary>
        /// Extra effects configured per copy type are mapped to bundles and added. A copy type
        /// without a fight config adds nothing.
        /// </summary>
        protected void preLoadCopyEffect(List<string> lsAssetbundles, int copyType)
        {
            CopyFightConfigData cfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_COPY_FIGHT, copyType) as CopyFightConfigData;
            if (cfg != null)
            {
                string[] effects = cfg.getPreloadEffects();
                if (effects != null && effects.Length > 0)
                {
                    for (int i = effects.Length, j = 0; j < i; j++)
                    {
                        preloadEffect(effects[j], lsAssetbundles, CacheManager.CacheLevel.None);
                    }
                }
            }
        }

        /// <summary>
        /// 预加载的相关资源还需要依赖的资源
        /// </summary>
        private void preloadDependAssets(List<string> lsAssetbundles)
        {
            // The count is read once, so bundles appended by the recursion are not visited again
            // by this loop. Their own dependencies are already walked inside
            // preloadDependAssetsInner.
            int cnt = lsAssetbundles.Count;
            for (int i = 0; i < cnt; i++)
            {
                preloadDependAssetsInner(lsAssetbundles[i], lsAssetbundles);
            }
        }

        private void preloadDependAssetsInner(string name, List<string> lsAssetbundles)
        {
            // Dependencies come from the load controller. A bundle it reports no dependencies for
            // returns null and ends that branch.
            List<string> dependNames = ApplicationControllerCenter.getInstance().loadApplicationController().getDependsAssetbundles(name);
            if (dependNames == null)
            {
                return;
            }

            int cnt = dependNames.Count;
            for (int i = 0; i < cnt; i++)
            {
                // Only names not yet in the list are added and recursed into, which also stops
                // repeat visits through shared dependencies.
                if (!lsAssetbundles.Contains(dependNames[i]))
                {
                    addAssetbundleToList(dependNames[i], lsAssetbundles, CacheManager.CacheLevel.None);
                    preloadDependAssetsInner(dependNames[i], lsAssetbundles);
                }
            }
        }

        private void preloadPlayerAnimations(IFightPlayer player, List<string> resList)
        {
            if (player == null)
            {
                // A null player preloads nothing.
                return;
            }
            string jobDir = string.Format("Assets/Resources/behavior/{0}/", player.getPlayerData().getCareer());
            List<int> skills = player.getCommonAttackSkillIDArray();
            preloadPlayerSkillsAnimation(skills, jobDir, resList);
            skills = player.getSkillIDArray();
            preloadPlayerSkillsAnimation(skills, jobDir, resList);
            skills = player.getRemoteAttackList();
            preloadPlayerSkillsAnimation(skills, jobDir, resList);
            skills = player.getCommonAttackInSkyList();
            preloadPlayerSkillsAnimation(skills, jobDir, resList);
            skills = player.getCommonRunAttackInSkyList();
            preloadPlayerSkillsAnimation(skills, jobDir, resList);
            skills = player.getRunAttackList();
            preloadPlayerSkillsAnimation(skills, jobDir, resList);
            skills = player.getJumpAttackList();;
            preloadPlayerSkillsAnimation(skills, jobDir, resList);
            skills = player.getCallAttackList();;
            preloadPlayerSkillsAnimation(skills, jobDir, resList);
            skills = player.getCommonAttackInSkyList();;
            preloadPlayerSkillsAnimation(skills, jobDir, resList);
        }

        private void preloadPlayerSkillsAnimation(List<int> skills, string dir, List<string> resList)
        {
            string fstr = string.Empty;
            string jstr = string.Empty;
            int ns = skills.Count;
            for (int i = 0; i < ns; i++)
            {
                SkillInfoConfigData cfg = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SKILL, skills[i]);
                if (cfg != null)
                {
                    jstr = PlayerBehaviorDefine.getInstance().getBehaviorNameByActionID(cfg.getBehaviorName());
                    fstr = string.Format("{0}/{1}", dir, jstr);
                    // Paths are "<jobDir>/<behavior>". jobDir already ends with '/', so the result
                    // holds a double slash.
                    resList.Add(fstr);
                }
            }
        }

        /// <summary>
        /// Adds the effect bundles of every player in m_terrainPlayers, then those of the roles
        /// that their call skills summon. Call skill ids are collected over all players first, so
        /// summon roles are handled once after the loop.
        /// </summary>
        private void preLoadPlayersEffects(List<string> lsAssetbundles)
        {
            List<int> callSkills = new List<int>();
            foreach (IPlayer player in m_terrainPlayers.Values)
            {
                if (player == null)
                {
                    continue;
                }
                preloadPlayerEffects(player.getFighter(), lsAssetbundles, callSkills);
            }

            if (callSkills.Count > 0)
            {
                SkillInfoConfigData skillCfg = null;
                SummonConfigData summonCfg = null;
                for (int i = callSkills.Count, j = 0; j < i; j++)
                {
                    // Skills without a config, without a summon id, or whose summon is not a role
                    // are skipped.
                    skillCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SKILL, callSkills[j]) as SkillInfoConfigData;
                    if (skillCfg == null)
                    {
                        continue;
                    }
                    if (skillCfg.getSummonID() <= 0)
                    {
                        continue;
                    }
                    summonCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_SUMMON, skillCfg.getSummonID()) as SummonConfigData;
                    if (summonCfg == null)
                    {
                        continue;
                    }
                    if (summonCfg.getType() != SummonConfigData.SUMMON_TYPE_ROLE)
                    {
                        continue;
                    } 
                    // The summon's value is a role config id, preloaded at the Monster cache
                    // level.
                    preloadMonsterEffects(summonCfg.getValue(), lsAssetbundles, CacheManager.CacheLevel.Monster);
                }
            }
        }


        /// <summary>
        /// Adds the effect bundles of one fighter. The cache level is Host for the local player,
        /// Player for other player roles, and Monster for everything else.
        /// </summary>
        private void preloadPlayerEffects(IFightPlayer player, List<string> lsAssetbundles, List<int> callSkills)
        {
            if (player == null)
            {
                return;
            }

            //
            CacheManager.CacheLevel curLevel = CacheManager.CacheLevel.None;

            if (player.getID() == GameCommonInfo.MY_UID)
            {
                curLevel = CacheManager.CacheLevel.Host;
            }
            else if (player.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
            {
                curLevel = CacheManager.CacheLevel.Player;
            }
            else
            {
                curLevel = CacheManager.CacheLevel.Monster;
            }


            int monsterConfig;
            List<int> skills;

            monsterConfig = player.getPlayerData().getConfigID();
            // A config id above the default role id marks a configured role (monster-like). Such
            // roles preload by their role config, and the skill lists below are skipped.
            if (monsterConfig > RoleData.DEFAULT_ROLE_ID)
            {
                preloadMonsterEffects(monsterConfig, lsAssetbundles, curLevel);
                return;
            }
            else
            {
                // Each attack list of the fighter is walked for per-skill bundles, named with the
                // fighter's config id.
                skills = player.getCommonAttackSkillIDArray();
                preloadPlayersSkillsEffects(monsterConfig, skills, lsAssetbundles, curLevel);
                skills = player.getSkillIDArray();
                preloadPlayersSkillsEffects(monsterConfig, skills, lsAssetbundles, curLevel);
                skills = player.getRemoteAttackList();
                preloadPlayersSkillsEffects(monsterConfig, skills, lsAssetbundles, curLevel);
                skills = player.getCommonAttackInSkyList();
                preloadPlayersSkillsEffects(monsterConfig, skills, lsAssetbundles, curLevel);
                skills = player.getCommonRunAttackInSkyList();
                preloadPlayersSkillsEffects(monsterConfig, skills, lsAssetbundles, curLevel);
                skills = player.getRunAttackList();
                preloadPlayersSkillsEffects(monsterConfig, skills, lsAssetbundles, curLevel);
                skills = player.getJumpAttackList();
                preloadPlayersSkillsEffects(monsterConfig, skills, lsAssetbundles, curLevel);
                skills = player.getSkillAttackInSkyList();
                preloadPlayersSkillsEffects(monsterConfig, skills, lsAssetbundles, curLevel);
                skills = player.getCallAttackList();
                preloadPlayersSkillsEffects(monsterConfig, skills, lsAssetbundles, curLevel);


                // skills here is the call-attack list, the last one assigned above. Its ids are
                // merged into callSkills without duplicates, so the summon roles are preloaded
                // once after all players.
                if (skills != null && skills.Count > 0)
                {
                    if (callSkills.Count <= 0)
                    {
                        callSkills.AddRange(skills);
                    }
                    else
                    {
                        for (int i = skills.Count, j = 0; j < i; j++)
                        {
                            if (!callSkills.Contains(skills[j]))
                            {
                                callSkills.Add(skills[j]);
                            }
                        }
                    }
                }

                if (player.getMagicSkillAttackID() > 0)
                {
                    // The magic skill id is appended without a duplicate check.
                    callSkills.Add(player.getMagicSkillAttackID());
                }
            }

            // The player effect bundle name is "effect_" plus the config id. For example, id 3
            // gives "effect_3".
            addAssetbundleToList(string.Format("effect_{0}", monsterConfig), lsAssetbundles, curLevel);

            //load 死亡特效
            preloadPlayerOtherEffects(player.getPlayerData().getRoleConfig(), lsAssetbundles, curLevel);
        }

        private void preloadPlayersSkillsEffects(int nRole, List<int> lSkills, List<string> lsAssetbundles, CacheManager.CacheLevel cacheLevel)
        {
            // A null skill list adds nothing.
            if (lSkills == null)
            {
                return;
            }

            for (int i = 0; i < lSkills.Count; i++)
            {
                preloadPlayersSkillEffects(nRole, lSkills[i], lsAssetbundles, cacheLevel);
            }
        }

        private void preloadPlayersSkillEffects(int nRole, int skill, List<string> lsAssetbundles, CacheManager.CacheLevel cacheLevel)
        {
            if (skill == 0)
            {
                return;
            }

            // Each skill has its own bundle, "effect_<role>_<skill>", for example "effect_3_1201".
            // Follow-up, full-release and leak-release skills are walked too. An id of 0 ends the
            // chain.
            addAssetbundleToList(string.Format("effect_{0}_{1}", nRole, skill), lsAssetbundles, cacheLevel);

            // The skill config is needed only to follow the chained skills. A skill without a
            // config still has its bundle name added.
            SkillInfoConfigData cfg = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SKILL, skill);
            if (cfg != null)
            {
                preloadPlayersSkillEffects(nRole, cfg.m_nextSkill, lsAssetbundles, cacheLevel);
                preloadPlayersSkillEffects(nRole, cfg.m_keepFullReleaseSkillID, lsAssetbundles, cacheLevel);
                preloadPlayersSkillEffects(nRole, cfg.m_keepLeakReleaseSkillID, lsAssetbundles, cacheLevel);
            }
        }

        private void addAssetbundleToList(string ab, List<string> lsAssetbundles, CacheManager.CacheLevel cacheLevel)
        {
            // An empty name means there is no bundle, for example when no bundle was found for a
            // file.
            if (ab.Equals(string.Empty))
            {
                return;
            }
            // The list doubles as the visited set, so each bundle is queued for caching only once.
            if (lsAssetbundles.Contains(ab))
            {
                return;
            }
            // New names also go on the global cache wait list at the given level. startLoadScene
            // flushes that list once all preloading is done.
            lsAssetbundles.Add(ab);
            CacheManager.instance.addGlobalAssetBundleCacheToWaitList(ab, cacheLevel);
        }

        /// <summary>
        /// Adds the bundles of every monster the copy's scene can spawn: the scene's fixed monster
        /// configs and every monster in its monster bags. The scene XML and layout are loaded first
        /// because the monster queries read them.
        /// </summary>
        private void preLoadMonstersEffects(List<string> lsAssetbundles, List<int> audioBanks)
        {
            CopyConfigData copy = m_pCurrentBaseCopyConfigData as CopyConfigData;
            if (copy == null)
            {
                return;
            }
            int scene = copy.getSceneID();
            SceneConfigData sconfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SCENE, scene) as SceneConfigData;
            int sres = sconfig.resID();

            //获取当前场景信息
            SceneConfigManager.instance.loadSceneXml(sres, copy.getCopyType());

            SceneConfigManager.instance.loadSceneLayoutXML(sres);

            List<int> roles = SceneConfigManager.instance.getSceneMonsterConfigs(sres);
            if (roles != null)
            {
                for (int j = roles.Count, i = 0; i < j; i++)
                {
                    preloadMonsterEffects(roles[i], lsAssetbundles, CacheManager.CacheLevel.Monster);
                    // Monster role ids accepted by isMonsterPreloadBank are also used as sound
                    // bank ids.
                    if (SoundBankConfigData.isMonsterPreloadBank(roles[i]))
                    {
                        audioBanks.Add(roles[i]);
                    }
                }
            }

            List<int> bags = SceneConfigManager.instance.getCurrentMonsterBagConfigs(sres);
            if (bags != null)
            {
                for (int m = bags.Count, nIndex = 0; nIndex < m; nIndex++)
                {
                    CopyMonsterBagConfigData bagCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_COPY_MONSTER_BAG, bags[nIndex]) as CopyMonsterBagConfigData;
                    if (bagCfg != null)
                    {
                        //预加载场景里怪物的文件
                        List<int> brs = bagCfg.getMonsterIDList();
                        for (int j = brs.Count, k = 0; k < j; ++k)
                        {
                            preloadMonsterEffects(brs[k], lsAssetbundles, CacheManager.CacheLevel.Monster);
                            if (SoundBankConfigData.isMonsterPreloadBank(brs[k]))
                            {
                                audioBanks.Add(brs[k]);
                            }
                        }
                    }
                }
            }

            if ((roles == null && bags == null) && DebugInfo.DEBUG)
            {
                Debug.LogWarning(string.Format("场景{0}没有预加载怪物信息", sres));
            }
        }

        /// <summary>
        /// Adds a role's own effect bundle, its dead effect and the missile bundles of its attack
        /// skills. A role id without a config adds nothing.
        /// </summary>
        private void preloadMonsterEffects(int nMonster, List<string> lsAssetbundles, CacheManager.CacheLevel cacheLevel)
        {
            RoleConfigData monsterrolecfg = (RoleConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_ROLE, nMonster);
            if (monsterrolecfg == null)
            {
                return;
            }
            //预加载怪物特效
            addAssetbundleToList(string.Format("effect_{0}", monsterrolecfg.getId()), lsAssetbundles, cacheLevel);
            //预加载死亡特效
            preloadPlayerOtherEffects(monsterrolecfg, lsAssetbundles, cacheLevel);

            //预加载怪物技能
            List<int> skills = monsterrolecfg.getCommonAttackList(0);
            // Attack lists are read with argument 0, the same value preInitMonsterEffects uses
            // when no role data is given.
            preloadSkillsMissile(skills, lsAssetbundles, cacheLevel);
            skills = monsterrolecfg.getSkillsAttackList(0);
            preloadSkillsMissile(skills, lsAssetbundles, cacheLevel);
            skills = monsterrolecfg.getRemoteAttackList(0);
            preloadSkillsMissile(skills, lsAssetbundles, cacheLevel);
            skills = monsterrolecfg.getCommonAttackInSkyList(0);
            preloadSkillsMissile(skills, lsAssetbundles, cacheLevel);
            skills = monsterrolecfg.getCommonRunAttackInSkyList(0);
            preloadSkillsMissile(skills, lsAssetbundles, cacheLevel);
            skills = monsterrolecfg.getRunAttackList(0);
            preloadSkillsMissile(skills, lsAssetbundles, cacheLevel);
            skills = monsterrolecfg.getJumpAttackList();
            preloadSkillsMissile(skills, lsAssetbundles, cacheLevel);
        }

        private void preloadPlayerOtherEffects(RoleConfigData cfg, List<string> lsAssetbundles, CacheManager.CacheLevel cacheLevel)
        {
            int ndeadeffect = cfg.getDeadEffect();
            // A dead effect of 0 uses effect 1. The name is zero-padded to two digits, so 1 gives
            // "deadeffect01" and 12 gives "deadeffect12".
            if (ndeadeffect == 0)
            {
                ndeadeffect = 1;
            }
            preloadEffect(string.Format("deadeffect{0:D2}", ndeadeffect), lsAssetbundles, cacheLevel);
        }


        private void preloadSkillsMissile(List<int> skills, List<string> lsAssetbundles, CacheManager.CacheLevel cacheLevel)
        {
            if (skills == null)
            {
                return;
            }
            int count = skills.Count;

            for (int i = 0; i < count; i++)
            {
                preloadSkillMissile(skills[i], lsAssetbundles, cacheLevel);
            }
        }

        /// <summary>
        /// Adds the bundles of missiles fired by one skill and by its chained full-release,
        /// leak-release and next skills. A skill id of 0 or without a config ends that chain.
        /// </summary>
        private void preloadSkillMissile(int skill, List<string> lsAssetbundles, CacheManager.CacheLevel cacheLevel)
        {
            if (skill == 0)
                return;

            SkillInfoConfigData skillcfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SKILL, skill) as SkillInfoConfigData;
            if (skillcfg == null)
                return;

            foreach (AttackFrameData cfg in skillcfg.frameStateDictionary().Values)
            {
                // This condition means nBeAttackType >= SKILL_INFO_BASE_SKILL_ID. Smaller values
                // are not missile ids.
                if (cfg.nBeAttackType > SkillInfoConfigData.SKILL_INFO_BASE_SKILL_ID - 1)
                {
                    // Frames whose hit type is a missile id with a missile config are followed
                    // into preloadMissileInner.
                    MissileConfigData missileCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_MISSILE, cfg.nBeAttackType) as MissileConfigData;
                    if (missileCfg != null)
                    {
                        preloadMissileInner(cfg.nBeAttackType, lsAssetbundles, cacheLevel);
                    }
                }
            }

            preloadSkillMissile(skillcfg.m_keepFullReleaseSkillID, lsAssetbundles, cacheLevel);
            preloadSkillMissile(skillcfg.m_keepLeakReleaseSkillID, lsAssetbundles, cacheLevel);
            preloadSkillMissile(skillcfg.m_nextSkill, lsAssetbundles, cacheLevel);
        }

        private void preloadMissileInner(int nMissile, List<string> lsAssetbundles, CacheManager.CacheLevel cacheLevel)
        {
            // Ids below the base skill id are not missiles and are ignored, which also ends the
            // updater recursion below.
            if (nMissile < SkillInfoConfigData.SKILL_INFO_BASE_SKILL_ID)
            {
                return;
            }
            MissileConfigData missileCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_MISSILE, nMissile) as MissileConfigData;
            if (missileCfg != null)
            {
                // The missile's bundle is looked up by the missile id as a string. Updater entries
                // then add the missiles they spawn on hitting the ground.
                addAssetbundleToList(updater.GetInstance().getResourceAssetBundle(nMissile.ToString()), lsAssetbundles, cacheLevel);

                List<int> updates = missileCfg.getUpdaterIDs();
                for (int i = updates.Count, j = 0; j < i; j++)
                {
                    MissileUpdaterConfigData updaterCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_MISSILEUPDATER, updates[j]) as MissileUpdaterConfigData;
                    if (updaterCfg != null)
                    {
                        // Gravity-ground values of the missile's updaters are treated as missile
                        // ids and walked the same way.
                        preloadMissileInner(updaterCfg.getGravityGroundSkillIDValue(), lsAssetbundles, cacheLevel);
                    }
                }
            }
        }
        /// <summary>
        /// Pre-instantiates a missile's model and, through its updaters, the missiles they spawn.
        /// nInitCount instances are made: 5 for player skills and 1 otherwise.
        /// </summary>
        private void preInitMissile(int nMissile, CacheManager.CacheLevel cacheLevel, int nInitCount)
        {
            if (nMissile < SkillInfoConfigData.SKILL_INFO_BASE_SKILL_ID)
            {
                return;
            }
            MissileConfigData missileCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_MISSILE, nMissile) as MissileConfigData;
            if (missileCfg != null)
            {
                ApplicationControllerCenter.getInstance().playerApplicationController().getModelPrefab(missileCfg.getModelID(), nMissile, cacheLevel);

                // Missiles are pre-instantiated only when the battle cache has none of this id
                // yet.
                if (ApplicationControllerCenter.getInstance().battleApplicationController().getCachedMissileCount(nMissile) <= 0)
                {
                    Object prefab = ApplicationControllerCenter.getInstance().playerApplicationController().getModelPrefab(missileCfg.getModelID(), nMissile, cacheLevel);
                    if (prefab != null)
                    {
                        GameObject missile;
                        for (int i = 0; i < nInitCount; i++)
                        {
                            // Instances are created far away and inactive, then handed back to the
                            // model pool so the first real use does not instantiate.
                            missile = Object.Instantiate(prefab) as GameObject;

                            missile.transform.position = GameCommonInfo.faraway;
                            missile.SetActive(false);

                            // The model id is passed both as a number and as its string, for
                            // example 3021 and "3021".
                            ApplicationControllerCenter.getInstance().playerApplicationController().unuseModelObject(missileCfg.getModelID(), missileCfg.getModelID().ToString(), missile);
                        }

                    }
                }



                List<int> updates = missileCfg.getUpdaterIDs();
                for (int i = updates.Count, j = 0; j < i; j++)
                {
                    MissileUpdaterConfigData updaterCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_MISSILEUPDATER, updates[j]) as MissileUpdaterConfigData;
                    if (updaterCfg != null)
                    {
                        // Missiles spawned by updaters are prewarmed with the same count. Values
                        // below the base skill id stop at the check at the top.
                        preInitMissile(updaterCfg.getGravityGroundSkillIDValue(), cacheLevel, nInitCount);
                    }
                }
            }
        }

        /// <summary>
        /// 根据文件名取得assetbundle名称，并加入预加载列表
        /// </summary>
        /// <param name="fileName">资源文件名</param>
        /// <param name="lsAssetbundles">assetbundle存储容器</param>
        private void preloadEffect(string fileName, List<string> lsAssetbundles, CacheManager.CacheLevel cacheLevel)
        {
            // The load controller maps a file name to its bundle name. An empty result is dropped
            // by addAssetbundleToList.
            sAbFile = m_loadApp.getAssetbundleName(fileName);
            addAssetbundleToList(sAbFile, lsAssetbundles, cacheLevel);
        }

        /// <summary>
        /// Creates effect and missile instances for the players and monsters of a copy after its
        /// terrain has loaded. initTerrainInner calls it for copies other than platform and
        /// 100-meter copies. Unlike the preload methods, this builds objects instead of listing
        /// bundles.
        /// </summary>
        private void preInitEffects()
        {
            preInitPlayersEffects();
            preInitMonstersEffects();
        }

        private void preInitPlayersEffects()
        {
            foreach (IPlayer player in m_terrainPlayers.Values)
            {
                if (player == null)
                {
                    continue;
                }
                preInitPlayerEffects(player.getFighter());
            }
        }

        /// <summary>
        /// Mirrors preloadPlayerEffects, with the same cache level choice and the same split
        /// between configured roles and skill-list fighters. Here effects are shown or instantiated
        /// instead of listed.
        /// </summary>
        private void preInitPlayerEffects(IFightPlayer player)
        {

            if (player == null)
            {
                return;
            }

            //
            CacheManager.CacheLevel curLevel = CacheManager.CacheLevel.None;

            if (player.getID() == GameCommonInfo.MY_UID)
            {
                curLevel = CacheManager.CacheLevel.Host;
            }
            else if (player.getPlayerData().getType() == RoleData.RoleType.TYPE_PLAYER)
            {
                curLevel = CacheManager.CacheLevel.Player;
            }
            else
            {
                curLevel = CacheManager.CacheLevel.Monster;
            }


            int monsterConfig;
            List<int> skills;

            monsterConfig = player.getPlayerData().getConfigID();
            if (monsterConfig > RoleData.DEFAULT_ROLE_ID)
            {
                // Configured roles take their skill lists from their live role data.
                preInitMonsterEffects(monsterConfig, player.getPlayerData(), curLevel);
                return;
            }
            else
            {
                skills = player.getCommonAttackSkillIDArray();
                preInitSkillsEffects(player, skills, curLevel);
                skills = player.getSkillIDArray();
                preInitSkillsEffects(player, skills, curLevel);
                skills = player.getRemoteAttackList();
                preInitSkillsEffects(player, skills, curLevel);
                skills = player.getCommonAttackInSkyList();
                preInitSkillsEffects(player, skills, curLevel);
                skills = player.getCommonRunAttackInSkyList();
                preInitSkillsEffects(player, skills, curLevel);
                skills = player.getRunAttackList();
                preInitSkillsEffects(player, skills, curLevel);
                skills = player.getJumpAttackList();
                preInitSkillsEffects(player, skills, curLevel);
                skills = player.getSkillAttackInSkyList();
                preInitSkillsEffects(player, skills, curLevel);
                skills = player.getCallAttackList();
                preInitSkillsEffects(player, skills, curLevel);

                // skills now holds the call-attack list. Each role that a call skill summons gets
                // one pooled model instance and its effects prepared.
                if (skills != null && skills.Count > 0)
                {
                    SkillInfoConfigData skillCfg = null;
                    SummonConfigData summonCfg = null;
                    RoleConfigData monsterrolecfg = null;
                    for (int i = skills.Count, j = 0; j < i; j++)
                    {
                        skillCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SKILL, skills[j]) as SkillInfoConfigData;
                        if (skillCfg == null)
                        {
                            continue;
                        }
                        if (skillCfg.getSummonID() <= 0)
                        {
                            continue;
                        }
                        summonCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_SUMMON, skillCfg.getSummonID()) as SummonConfigData;
                        if (summonCfg == null)
                        {
                            continue;
                        }
                        if (summonCfg.getType() != SummonConfigData.SUMMON_TYPE_ROLE)
                        {
                            continue;
                        }
                        monsterrolecfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_ROLE, summonCfg.getValue()) as RoleConfigData;
                        if (monsterrolecfg == null)
                        {
                            continue;
                        }

                        // One summoned model is instantiated and pooled, so the first summon does
                        // not create it.
                        Object prefab = ApplicationControllerCenter.getInstance().playerApplicationController().getModelPrefab(monsterrolecfg.getModelID(), summonCfg.getValue(), CacheManager.CacheLevel.Monster);
                        if (prefab != null)
                        {
                            GameObject monster = Object.Instantiate(prefab) as GameObject;

                            monster.transform.position = GameCommonInfo.faraway;
                            monster.SetActive(false);

                            ApplicationControllerCenter.getInstance().playerApplicationController().unuseModelObject(monsterrolecfg.getModelID(), monsterrolecfg.getModelID().ToString(), monster);
                        }

                        //初始化召唤怪物的特效
                        preInitMonsterEffects(summonCfg.getValue(), null, CacheManager.CacheLevel.Monster);
                    }
                }

                if (player.getMagicSkillAttackID() > 0)
                {
                    skills = new List<int>();
                    skills.Add(player.getMagicSkillAttackID());
                    // The magic skill goes through the same path as a one-element list.
                    preInitSkillsEffects(player, skills, curLevel);
                }
            }

            //load 死亡特效
            preInitPlayerOtherEffects(player.getPlayerData().getRoleConfig(), curLevel);
        }

        /// <summary>
        /// Prepares the effects of the copy's fixed monsters and monster-bag monsters, and the
        /// scene's hit effects. Like preLoadMonstersEffects, it loads the scene XML and layout
        /// first.
        /// </summary>
        private void preInitMonstersEffects()
        {
            CopyConfigData copy = m_pCurrentBaseCopyConfigData as CopyConfigData;
            if (copy == null)
            {
                return;
            }
            int scene = copy.getSceneID();
            SceneConfigData sconfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SCENE, scene) as SceneConfigData;
            int sres = sconfig.resID();
            //获取当前场景信息
            SceneConfigManager.instance.loadSceneXml(sres, copy.getCopyType());

            SceneConfigManager.instance.loadSceneLayoutXML(sres);

            List<int> monsters = SceneConfigManager.instance.getSceneMonsterConfigs(sres);
            if (monsters != null)
            {
                for (int count = monsters.Count, i = 0; i < count; i++)
                {
                    preInitMonsterEffects(monsters[i], null, CacheManager.CacheLevel.Monster);
                }
            }

            List<int> bags = SceneConfigManager.instance.getCurrentMonsterBagConfigs(sres);
            if (bags != null)
            {
                for (int numBags = bags.Count, nBagIndex = 0; nBagIndex < numBags; nBagIndex++)
                {
                    CopyMonsterBagConfigData bagCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_COPY_MONSTER_BAG, bags[nBagIndex]) as CopyMonsterBagConfigData;
                    if (bagCfg != null)
                    {
                        //预加载场景里怪物的文件
                        List<int> brs = bagCfg.getMonsterIDList();
                        for (int numBrs = brs.Count, j = 0; j < numBrs; j++)
                        {
                            preInitMonsterEffects(brs[j], null, CacheManager.CacheLevel.Monster);
                        }
                    }
                }
            }

            List<int> hitEffects = SceneConfigManager.instance.getSceneHitEffectIds(sres);
            if (hitEffects != null)
            {
                AttackEffectConfig cfg = null;
                for (int count = hitEffects.Count, i = 0; i < count; i++)
                {
                    cfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_ATTACK_EFFECT, hitEffects[i]) as AttackEffectConfig;
                    if (cfg == null)
                    {
                        continue;
                    }
                    // Each scene hit effect id that has an attack effect config is shown once at
                    // the origin through BattleEffectManger.
                    BattleEffectManger.instance.showHitEffect(hitEffects[i], Vector3.zero, true, CacheManager.CacheLevel.None, 1, false);
                }
            }
        }

        /// <summary>
        /// Prepares one monster's hit, body, attack and missile effects from its monster effects
        /// config, then its dead effect and missile skills from its role config. When roleData is
        /// given it supplies every skill list except the jump list.
        /// </summary>
        private void preInitMonsterEffects(int nMonster, RoleData roleData, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None)
        {
            //
            MonsterEffectsConfig config = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_MONSTEREFFECT, nMonster) as MonsterEffectsConfig;
            if (config != null)
            {
                List<int> effects = config.m_lHitEffects;
                int count = effects.Count;
                for (int i = 0; i < count; i++)
                {
                    //
                    BattleEffectManger.instance.showHitEffect(effects[i], Vector3.zero, true, cacheLevel, 1,false);
                }

                effects = config.m_lBodyEffects;
                count = effects.Count;
                AttackEffectConfig cfg;
                for (int i = 0; i < count; i++)
                {
                    cfg = (AttackEffectConfig)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_ATTACK_EFFECT, effects[i]);
                    if (cfg != null)
                    {
                        string file = cfg.getFile();
                        BattleEffectManger.instance.getBodyEffectPrefab(effects[i], cfg, cacheLevel);

                        if (!cfg.isMirror())
                        {
                            file = string.Format("{0}_Left", file);
                            // The left-facing variant of a non-mirrored body effect is cached
                            // under the negated effect id.
                            BattleEffectManger.instance.getBodyEffectPrefab(-effects[i], cfg, cacheLevel);
                        }
                    }
                }

                Vector3 pos = Vector3.zero;
                effects = config.m_lAttackEffects;
                count = effects.Count;
                for (int i = 0; i < count; i++)
                {
                    // Every attack effect is prepared once. Ids at or above the base skill id
                    // whose config is not mirrored get a second call with the other direction
                    // flag.
                    BattleEffectManger.instance.showAttackEffect(effects[i], false, string.Empty, null, ref pos, true, true, cacheLevel);
                    // Only ids at or above the base skill id have a config that may need a
                    // separate non-mirrored instance.
                    if (effects[i] < SkillInfoConfigData.SKILL_INFO_BASE_SKILL_ID)
                    {
                        continue;
                    }
                    cfg = (AttackEffectConfig)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_ATTACK_EFFECT, effects[i]);
                    if (cfg == null)
                    {
                        continue;
                    }
                    if (!cfg.isMirror())
                    {
                        BattleEffectManger.instance.showAttackEffect(effects[i], false, string.Empty, null, ref pos, true, false, cacheLevel);
                    }
                }
                effects = config.m_lMissileEffects;
                count = effects.Count;
                for (int i = 0; i < count; i++)
                {
                    // Missile effects get one call each here. There is no mirror check, unlike in
                    // preInitOneSkillEffect.
                    BattleEffectManger.instance.showAttackEffect(effects[i], false, string.Empty, null, ref pos, true, true, cacheLevel);
                }
            }

            RoleConfigData roleCfg = (RoleConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_ROLE, nMonster);
            if (roleCfg != null)
            {
                preInitPlayerOtherEffects(roleCfg, cacheLevel);

                List<int> skills;

                // A live role's own skill lists take priority. The static config lists, read with
                // argument 0, are used when no RoleData is given. The jump list always comes from
                // the config.
                skills = roleData != null ? roleData.getCommonAttackList() : roleCfg.getCommonAttackList(0);
                preInitSkillsMissile(skills, cacheLevel);
                skills = roleData != null ? roleData.getSkillsAttackList() : roleCfg.getSkillsAttackList(0);
                preInitSkillsMissile(skills, cacheLevel);
                skills = roleData != null ? roleData.getRemoteAttackList() : roleCfg.getRemoteAttackList(0);
                preInitSkillsMissile(skills, cacheLevel);
                skills = roleData != null ? roleData.getCommonAttackInSkyList() : roleCfg.getCommonAttackInSkyList(0);
                preInitSkillsMissile(skills, cacheLevel);
                skills = roleData != null ? roleData.getCommonRunAttackInSkyList() : roleCfg.getCommonRunAttackInSkyList(0);
                preInitSkillsMissile(skills, cacheLevel);
                skills = roleData != null ? roleData.getRunAttackList() : roleCfg.getRunAttackList(0);
                preInitSkillsMissile(skills, cacheLevel);
                skills = roleCfg.getJumpAttackList();
                preInitSkillsMissile(skills, cacheLevel);
            }
        }

        private void preInitSkillsMissile(List<int> lSkills, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None)
        {
            if (lSkills == null)
            {
                return;
            }

            for (int i = 0; i < lSkills.Count; i++)
            {
                preInitSkillMissile(lSkills[i], cacheLevel);
            }
        }

        /// <summary>
        /// An id of 0 or without a config ends the recursion through full-release, leak-release and
        /// next skills.
        /// </summary>
        private void preInitSkillMissile(int skill, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None)
        {
            if (skill == 0)
                return;

            SkillInfoConfigData skillcfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SKILL, skill) as SkillInfoConfigData;
            if (skillcfg == null)
                return;

            preInitSkillMissileInner(skillcfg, cacheLevel);


            preInitSkillMissile(skillcfg.m_keepFullReleaseSkillID, cacheLevel);
            preInitSkillMissile(skillcfg.m_keepLeakReleaseSkillID, cacheLevel);
            preInitSkillMissile(skillcfg.m_nextSkill, cacheLevel);
        }

        private void preInitSkillsEffects(IFightPlayer player, List<int> lSkills, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None)
        {
            if (lSkills == null)
            {
                return;
            }

            List<int> callSkils = new List<int>();
            for (int i = lSkills.Count, j = 0; j < i; j++)
            {
                preInitOneSkillEffect(player, lSkills[j], false, cacheLevel);
            }
        }

        /// <summary>
        /// Prepares one player skill. It switches weapon avatars for the skill's behaviour,
        /// prepares its hit, body, attack and missile effects, prewarms its missiles five at a
        /// time, then recurses into its chained skills.
        /// </summary>
        private void preInitOneSkillEffect(IFightPlayer player, int skill, bool bMissile = false, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None)
        {
            if (skill == 0)
            {
                return;
            }

            SkillInfoConfigData skillCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SKILL, skill) as SkillInfoConfigData;
            if (skillCfg == null)
            {
                return;
            }

            SkillEffectsConfig config = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_SKILLEFFECT, skill) as SkillEffectsConfig;
            if (config != null)
            {
                player.getPlayerSprite().changeWeaponavatars(skillCfg.getBehaviorName(), false);

                // Every shown caller passes bMissile false, so the hit effects below get the value
                // 6.
                List<int> effects = config.m_lHitEffects;
                int count = effects.Count;
                for (int i = 0; i < count; i++)
                {
                    //
                    BattleEffectManger.instance.showHitEffect(effects[i], Vector3.zero, true, cacheLevel, bMissile ? 1 : 6, false);
                }

                effects = config.m_lBodyEffects;
                count = effects.Count;
                AttackEffectConfig cfg;
                for (int i = 0; i < count; i++)
                {
                    cfg = (AttackEffectConfig)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_ATTACK_EFFECT, effects[i]);
                    if (cfg != null)
                    {
                        string file = cfg.getFile();
                        BattleEffectManger.instance.getBodyEffectPrefab(effects[i], cfg, cacheLevel);

                        if (!cfg.isMirror())
                        {
                            file = string.Format("{0}_Left", file);
                            BattleEffectManger.instance.getBodyEffectPrefab(-effects[i], cfg, cacheLevel);
                        }
                    }
                }

                Vector3 pos = Vector3.zero;
                effects = config.m_lAttackEffects;
                count = effects.Count;
                for (int i = 0; i < count; i++)
                {
                    BattleEffectManger.instance.showAttackEffect(effects[i], false, string.Empty, null, ref pos, true, true, cacheLevel);
                    if (effects[i] < SkillInfoConfigData.SKILL_INFO_BASE_SKILL_ID)
                    {
                        continue;
                    }
                    cfg = (AttackEffectConfig)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_ATTACK_EFFECT, effects[i]);
                    if (cfg == null)
                    {
                        continue;
                    }
                    if (!cfg.isMirror())
                    {
                        BattleEffectManger.instance.showAttackEffect(effects[i], false, string.Empty, null, ref pos, true, false, cacheLevel);
                    }
                }
                effects = config.m_lMissileEffects;
                count = effects.Count;
                for (int i = 0; i < count; i++)
                {
                    // Unlike the monster version, missile effects here also get a second call when
                    // their config is not mirrored.
                    BattleEffectManger.instance.showAttackEffect(effects[i], false, string.Empty, null, ref pos, true, true, cacheLevel);
                    cfg = (AttackEffectConfig)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_ATTACK_EFFECT, effects[i]);
                    if (cfg == null)
                    {
                        continue;
                    }
                    if (!cfg.isMirror())
                    {
                        BattleEffectManger.instance.showAttackEffect(effects[i], false, string.Empty, null, ref pos, true, false, cacheLevel);
                    }
                }
            }

            
            // Player skill missiles are prewarmed with 5 instances each, against 1 for monsters.
            preInitSkillMissileInner(skillCfg, cacheLevel, 5);
            preInitOneSkillEffect(player, skillCfg.m_keepFullReleaseSkillID, false, cacheLevel);
            preInitOneSkillEffect(player, skillCfg.m_keepLeakReleaseSkillID, false, cacheLevel);
            preInitOneSkillEffect(player, skillCfg.m_nextSkill, false, cacheLevel);
        }

        private void preInitSkillMissileInner(SkillInfoConfigData skillcfg, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None, int nInitCount = 1)
        {
            foreach (AttackFrameData cfg in skillcfg.frameStateDictionary().Values)
            {
                // Frames whose hit type is at or above the base skill id are treated as missile
                // ids and prewarmed.
                if (cfg.nBeAttackType > SkillInfoConfigData.SKILL_INFO_BASE_SKILL_ID - 1)
                {
                    preInitMissile(cfg.nBeAttackType, cacheLevel, nInitCount);
                }
            }
        }

        private void preInitPlayerOtherEffects(RoleConfigData cfg, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None)
        {
            int ndeadeffect = cfg.getDeadEffect();
            if (ndeadeffect == 0)
            {
                ndeadeffect = 1;
            }

            // The dead effect falls back to 1, as in preloadPlayerOtherEffects, and is prepared
            // with the value 5 and no owner.
            BattleEffectManger.instance.showDeadEffect(ndeadeffect, null, null, cacheLevel, 5);
        }

        /// <summary>
        /// Starts loading the current part. A manual load waits for shown windows to close.
        /// Otherwise a part with showUIOnLoad uses the full loading screen and any other part loads
        /// in the background.
        /// </summary>
        private void startLoadScenePart(bool manually = false)
        {
            if (manually)
            {
                ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();

                // Loading waits until shown windows close.
                ApplicationControllerCenter.getInstance().windowApplicationController().closeShownWindows(startLoadScenePartManually);
            }
            else
            {
                // Parts with showUIOnLoad use the full loading screen; others load in the
                // background.
                if (m_currentPart.showUIOnLoad)
                {
                    ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();

                    LoadSceneVo vo = new LoadSceneVo();

                    // The full-screen part load carries the base config, the scene resource, the
                    // sub scene and the part index. Both flags are raised, so completion waits for
                    // both the load and the show time.
                    vo.config = m_pCurrentBaseCopyConfigData;
                    vo.loadingType = LoadSceneVo.LoadingType.LevelPart;
                    int sceneId = 0;
                    if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY)
                    {
                        CopyConfigData copyCfg = (CopyConfigData)m_pCurrentBaseCopyConfigData;
                        int scene = copyCfg.getSceneID();
                        SceneConfigData cfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SCENE, scene) as SceneConfigData;
                        sceneId = cfg.resID();
                    }
                    else
                    {
                        sceneId = m_pCurrentBaseCopyConfigData.resID();
                    }
                    vo.sceneResId = sceneId;
                    vo.subSceneId = m_currentSceneConfig.subSceneId;
                    vo.partIndex = m_currentPart.partIndex;
                    vo.manually = manually;
                    m_loadingFlag = true;
                    m_showTimeFlag = true;
                    ApplicationFacade.getInstance().SendNotification("LOADING_START_REQUEST", vo);
                }
                else
                {
                    // Background part load. onLoadTerrainPartSuccess continues the flow.
                    ApplicationControllerCenter.getInstance().loadApplicationController().startLevelPartLoad(
                        m_pCurrentBaseCopyConfigData.getId(), m_currentSceneConfig.subSceneId, m_currentPart.partIndex);
                }
            }
        }

        /// <summary>
        /// 通过界面点击踢线，加载完成后，在Loading界面中没有实例化场景，同时，不区分进入还是出去，都会调用这个方法
        /// </summary>
        protected void startLoadScenePartManually()
        {
            //
            LoadSceneVo vo = new LoadSceneVo();
            // The manual request carries the part config itself instead of the base config.
            vo.config = m_currentPart;
            vo.loadingType = LoadSceneVo.LoadingType.LevelPart;
            vo.partIndex = m_currentPart.partIndex;
            vo.manually = true;
            // Copy parts use the absorb loader.
            if (m_currentPart is CopyPartConfigData)
            {
                vo.loaderStyle = FullScreenLoaderView.LoaderStyle.Absorb;
            }
            m_loadingFlag = true;
            m_showTimeFlag = true;
            ApplicationFacade.getInstance().SendNotification("LOADING_START_REQUEST", vo);
        }

        private void startLoadBuilding()
        {
            // A null current building means this load is a leave.
            startLoadBuidingInner(m_currentBuildingConfig == null);
        }

        /// <summary>
        /// Builds the building load request. An enter carries the scene id, the building config,
        /// and a resource URL when no placed object exists. A leave carries the building just left.
        /// </summary>
        private void startLoadBuidingInner(bool leave = false)
        {
            LoadSceneVo vo = new LoadSceneVo();
			vo.loadingType = LoadSceneVo.LoadingType.Building;
			vo.loaderStyle = FullScreenLoaderView.LoaderStyle.Black;
            //
            if (!leave)
            {
                // Buildings get the scene id, not its resource id.
                vo.sceneResId = m_pCurrentBaseCopyConfigData.getId();
                if (m_currentSceneBuildingConfig == null)//没有场景存根
                {
                    vo.url = m_currentBuildingConfig.getRes();
                }
                vo.config = m_currentBuildingConfig;
            }
            else
            {
                // A scene res id of -1 marks a building leave for the loader.
                vo.sceneResId = -1;
                vo.config = m_lastBuildingConfig;
            }
            //
            if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING))
            {
                // When another load is already in progress, the building load does not show its
                // own loader.
                vo.ignoreLoadingShow = true;
            }
            //
            m_loadingFlag = true;
            // Buildings have no show time, so only the loading flag is raised and
            // onLoadAllComplete runs processAllComplete directly.
            m_showTimeFlag = false;
            ApplicationFacade.getInstance().SendNotification("LOADING_START_REQUEST", vo);
        }

        #endregion

        /// <summary>
        /// Makes a player the main one. The previous main player's move listener is removed, the
        /// new one reports moves to onFightPlayerMove, and it is added to the scene like any
        /// player.
        /// </summary>
        public void setMainPlayer(IPlayer player)
        {
            if (player == null)
                return;
            // The old main player stops reporting moves before the new one is hooked.
            if (m_pMainPlayer != null)
            {
                m_pMainPlayer.getFighter().setFightPlayerMoveEventListener(null);
            }
            m_pMainPlayer = player;
            if (m_pMainPlayer != null)
            {
                m_pMainPlayer.getFighter().setFightPlayerMoveEventListener(this);
            }
            // addPlayer skips its copy move-listener branch for this player, because it is now the
            // main player and already hooked.
            addPlayer(m_pMainPlayer);
        }

        /// <summary>
        /// Registers a second local player. It reports moves like the main player but does not
        /// become m_pMainPlayer.
        /// </summary>
        public void setSecondPlayer(IPlayer player)
        {
            if (player == null)
            {
                return;
            }
            // A second player reports moves but takes no keyboard input.
            player.getFighter().setFightPlayerMoveEventListener(this);
            SGamePlayer sFriend = player.getFighter() as SGamePlayer;
            if (sFriend != null)
            {
                sFriend.enableKeyControl(false);
            }
            addPlayer(player);
        }

        public void addOpenCity(int cityID) { }

        public void removeOpenCity(int cityID) { }

        public void removeAllOpenCities() { }

        public int[] getOpenCityList() { return null; }

        public bool canEnterCity(int cityID) { return true; }

        public void setAutoScrollShowContentInfo(Vector2 startPosition, Vector2 endPosition, bool manual = false) { }

        public void manualScrollShowContentInfo(Vector2 startPosition, Vector2 endPosition) { }

        public void autoScrollShowContentInfo(Vector2 startPosition, Vector2 endPosition) { }

        public void setShowContentSize(int width, int hight) { }

        public void setTotalContentSize(int width, int hight) { }

        public void setShowContentInfo(Vector2 startPosition, Vector2 endPosition) { }

        /// <summary>
        /// 增加终端UI事件监听对象
        /// </summary>
        /// <param name="pListener">传入监听者，一般是主UI</param>
        public void addTerrainApplicationControllerEventListener(ITerrainApplicationControllerEventListener pListener)
        {
            m_listeners.addListenerObject(pListener);
        }

        /// <summary>
        /// 移除事件监听对象
        /// </summary>
        /// <param name="pListener"></param>
        public void removeTerrainApplicationControllerEventListener(ITerrainApplicationControllerEventListener pListener)
        {
            m_listeners.removeListenerObject(pListener);
        }

        /// <summary>
        /// 点击NPC
        /// </summary>
        /// <param name="npcID"></param>
        /// <param name="byDistance"></param>
        public void notifyListenersClickNPC(int npcID, bool byDistance = false)
        {

        }

        public GameObject getEffectLayer() { return null; }

        /// <summary>
        /// 切换到场景的指定部分
        /// 部分地形未加载时先加载，已加载则直接开始逻辑处理
        /// </summary>
        /// <param name="which">N段线</param>
        public void gotoCurrentPart(int which, bool directly = false, bool manually = false)
        {
            // Without a base config, no part is selected and m_prePart is left unchanged.
            if (m_pCurrentBaseCopyConfigData == null)
            {
                return;
            }

            // The previous part is kept so processDestroyScenePart can uninit and possibly destroy
            // it after the switch.
            m_prePart = m_currentPart;
            // The current part is cleared first, so an empty part list leaves none and the method
            // ends without loading.
            m_currentPart = null;

            if (m_currentSceneConfig != null && m_currentSceneConfig.partConfigs.Count > 0)
            {
                // The argument is 1-based: which = 1 selects partConfigs[0]. Values below 1 or
                // above the part count fall outside the list.
                m_currentPart = m_currentSceneConfig.partConfigs[which - 1];
            }

            //手动切线处理
            if (manually)
            {
                // A manual switch always reloads through the window-close path, even when the part
                // is already loaded.
                startLoadScenePart(manually);
                return;
            }

            if (m_currentPart != null)
            {
                //部分地形未加载完成
                if (m_currentPart.characterData == null)
                {
                    // A part whose terrain is not loaded yet is loaded first. For background
                    // loads, onLoadTerrainPartSuccess resumes entry through gotoCurrentPartOnLoad.
                    startLoadScenePart(manually);
                    return;
                }

                // Order matters. The use count is raised before completion logic reads it, and the
                // old part is released before the cached state of the new one is reused.
                m_currentPart.addUseTime();
                processDestroyScenePart();
                // This path does not apply cached triggers and objects (use = false), but it still
                // discards the cache.
                processReuseScenePart(m_currentSceneConfig.subSceneId, m_currentPart, false);

                gotoCurrentPartInner(which, directly);
            }
        }


        /// <summary>
        /// Resumes part entry after a part load. It returns false and does nothing when the current
        /// part is missing, not loaded, or not the part that which names. Otherwise it places
        /// players, releases the previous part, applies cached state and enters the part.
        /// </summary>
        public bool gotoCurrentPartOnLoad(int which, bool directly = false)
        {
            if (m_currentPart == null)//数据选配错误
            {
                return false;
            }

            if (m_currentPart.characterData == null)//地形未加载完成
            {
                return false;
            }

            // partIndex is 0-based while which is 1-based, so which = 1 matches partIndex 0. A
            // load callback for a different part is ignored.
            if (!m_currentPart.partIndex.Equals(which - 1))//不是进入的第一段线
            {
                return false;
            }

            if (m_currentPart.locatePlayerOnStart)
            {
                Vector3 pos = Vector3.zero;
                Vector3 rot = Vector3.zero;
                // Team placement is used outside cities when the host is in a team. Solo players
                // and city scenes use born position 0.
                if (
                        !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY)
                    && ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0
                    )
                {
                    // Team members are placed by a fixed order: the captain first, then the others
                    // by ascending char id. For example, captain 50 with members 30 and 70 gives
                    // [50, 30, 70], and index i picks born position i.
                    List<int> teamMemberIDs = new List<int>();
                    int captainId = ApplicationControllerCenter.getInstance().teamController.getTeamCaptain();
                    List<TeamMemberInfo> members = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberList();
                    int n = members.Count;
                    for (int i = 0; i < n; i++)
                    {
                        if (members[i].charid != captainId)
                        {
                            teamMemberIDs.Add(members[i].charid);
                        }
                    }
                    if (teamMemberIDs.Count > 1) { teamMemberIDs.Sort(); }
                    teamMemberIDs.Insert(0, captainId);
                    IPlayer sPlayer = null;
                    n = teamMemberIDs.Count;
                    for (int i = 0; i < n; i++)
                    {
                        // Members are looked up through the battle controller. A member not found
                        // is skipped but still takes up its index, so later members keep their
                        // slots.
                        sPlayer = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(teamMemberIDs[i]);
                        if (sPlayer != null)
                        {
                            // A member with no configured born position for its index keeps its
                            // current position.
                            if (m_currentPart.getBornPosition(ref pos, ref rot, i))
                            {
                                sPlayer.setInitPosition3(pos);
                                // Each placed member faces right and plays idle.
                                sPlayer.turnRight();
                                sPlayer.playBehavior(PlayerBehaviorDefine.IDLE, true);
                            }
                        }
                    }
                }
                else
                {
                    if (m_currentPart.getBornPosition(ref pos, ref rot, 0))
                    {
                        // The solo path moves only the host player.
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().setInitPosition3(pos);
                        // Only free-walk cities also take the spawn point's rotation.
                        if (BaseCopyConfigData.isFreeWalkCity(this.getCurrentSceneType()))
                        {
                            
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().turnRealDirectionByRotation(rot);
                        }
                    }
                }
            }

            m_currentPart.addUseTime();
            processDestroyScenePart();
            // This path applies the cached triggers and objects of the part, unlike
            // gotoCurrentPart.
            processReuseScenePart(m_currentSceneConfig.subSceneId, m_currentPart, true);

            gotoCurrentPartInner(which, directly);

            return true;
        }

        /// <summary>
        /// Enters the loaded current part. It applies per-part key and rotation settings, lets the
        /// processor set up the part, sends the part-entered notices, then starts show time.
        /// </summary>
        protected void gotoCurrentPartInner(int which, bool directly = false)
        {
            //
            bool isCopyScene = m_currentPart is CopyPartConfigData;
            // City parts and copy parts are set up by different processor calls. The flag passed
            // here tells processCurrentPartData whether copy-only settings apply.
            processCurrentPartData(!isCopyScene);

            if (!isCopyScene)
            {
                // City parts get the directly flag, and copy parts also get the which number. The
                // calls from initTerrainInner pass directly as true.
                m_terrainItemProcessor.processEnterCityPart(m_currentPart, directly);
            }
            else
            {
                m_terrainItemProcessor.processEnterCopyPart(which, m_currentPart as CopyPartConfigData, directly);
            }

            // A sub scene id of -1 marks the main scene, so the inner copy state is left.
            if (m_currentSceneConfig != null && m_currentSceneConfig.subSceneId == -1)
            {
                m_terrainItemProcessor.cancelInnerCopyState();
            }
            // Listeners hear about the part, and battle data is prepared, before any show time
            // starts.
            processPartAllComplete();
            // When show time completes synchronously, completion runs now. Otherwise it runs from
            // the show-time or trigger callbacks.
            if (processCurrentPartShowTime(getCurrentSceneType()) == UIResult.Continue)
            {
                processShowTimeAllComplete();
            }
        }


        /// <summary>
        /// Background part loads report here. The boolean result of the entry is not used.
        /// </summary>
        public void onLoadTerrainPartSuccess(int which)
        {
            gotoCurrentPartOnLoad(which);
        }

        public void gotoCurrentPartBySubCopy(int which, bool directly = false) { }

        /// <summary>
        /// 获取场景区域
        /// </summary>
        /// <returns></returns>
        public Rectangle2 getSceneBound()
        {
            return new Rectangle2(0, 0, 0, 0);
        }

        /// <summary>
        /// 获取所有的玩家,自己和其他
        /// </summary>
        /// <returns></returns>
        public List<IPlayer> getAllPlayer()
        {
            // A new list is returned, so callers may change it without touching m_terrainPlayers.
            List<IPlayer> lstPlayers = new List<IPlayer>();
            foreach (IPlayer player in m_terrainPlayers.Values)
            {
                lstPlayers.Add(player);
            }
            return lstPlayers;
        }

        /// <summary>
        /// 移除旧的预设场景
        /// </summary>
        public void removeOldPrefabTerrain()
        {
            // Lighter teardown used for pet or campus copy transitions. UI mode, guides, AI, keys
            // and triggers stop and the prefab is destroyed, while players, scene configs and
            // caches stay.
            SceneConfig.defaultFootStep = string.Empty;
            switchUIMode(false, Vector3.zero);
            m_uiLockNow = false;
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().completeActivatedGuide();
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
            TriggerManager.instance.stopAll();
            if (m_terrainPrefab != null)
            {
                UIWrapperHelper.instance.destroy(m_terrainPrefab, true, true);
                m_terrainPrefab = null;
            }
        }

		//移除旧的定位信息和之前可能存储的地形
        public void removeOldTerrain()
        {
            // Full teardown before a normal scene change. Global state and the host player are
            // reset even with no current scene. Scene objects, configs and processor state are
            // torn down only when a base config is set.
            GenerateAutoIDDefine.resetOnChangeScene();
            SceneConfig.defaultFootStep = string.Empty;
            switchUIMode(false, Vector3.zero);
            m_uiLockNow = false;
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().completeActivatedGuide();

            
            // Every host camera on the main camera is unset, not only the first.
            HostCameraBase[] cam = Camera.main != null ? Camera.main.GetComponents<HostCameraBase>() : null;
            if (cam != null && cam.Length > 0)
            {
                for (int i = cam.Length, j = 0; j < i; j++)
                {
                    cam[j].unsetupCamera();
                }
            }
			
            ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);
            ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
            IPlayer _player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            if (_player != null)
            {
                // The host player is reset and hidden rather than destroyed, so it can be placed
                // in the next scene.
                _player.getFighter().getPlayerSprite().setFreeTurn(false);
                _player.hideFollows();
                _player.getFighter().clearDynamicGround();
                _player.resetShowTime();
                _player.getFighter().clearPrompt();
                _player.hide();
            }
            // The main player is dropped on teardown, so setMainPlayer must be called again for
            // the new scene.
            m_pMainPlayer = null;
            //
            TriggerManager.instance.stopAll();

            // The timer controller drops every player. m_terrainPlayers is cleared as a whole only
            // by doResetController.
            ApplicationControllerCenter.getInstance().timerController.removeAllPlayers();

            // Building maps are emptied here, and initBaseCopyConfig refills the config map for
            // the new scene.
            m_buildingConfigMap.Clear();
            m_buildingResMap.Clear();

            if (m_cachedAnimatedSceneobjects != null)
            {
                m_cachedAnimatedSceneobjects.Clear();
            }

            // With no current scene config, the teardown stops after the player and global
            // cleanup.
            if (m_pCurrentBaseCopyConfigData == null)
            {
                return;
            }

            // The current part's custom data is uninitialized before its scene goes away.
            if (m_currentPart != null && m_currentPart.getCustomPartData() is ISceneCustomPartData)
            {
                (m_currentPart.getCustomPartData() as ISceneCustomPartData).onUnInit();
            }
            
            if (m_terrainPrefab != null)
            {
                UIWrapperHelper.instance.destroy(m_terrainPrefab, true, true);
                m_terrainPrefab = null;
            }

            // The sub-scene return state is cleared so it cannot point into the next scene.
            if (m_currentSceneConfig != null)
            {
                m_currentSceneConfig.clearLastStayPosition();
                m_currentSceneConfig.setLastScene(-1);
            }
            m_currentSceneConfig = null;
            m_currentBuildingConfig = null;
            m_currentSceneBuildingConfig = null;
            m_lastBuildingConfig = null;
            // The processor is told which config is left before the prefab, collision and audio
            // caches are cleared.
            m_terrainItemProcessor.processLeaveScene(m_pCurrentBaseCopyConfigData);
            ApplicationControllerCenter.getInstance().playerApplicationController().clearPrefabCache(false);
            ApplicationControllerCenter.getInstance().roleCollisionApplicationController().clearCollisions();
            ApplicationControllerCenter.getInstance().audioApplicationController().clearOnLoad();

            // Other modules are told last that the old terrain is gone.
            ApplicationFacade.getInstance().SendNotification("REMOVE_OLD_TERRAIN_NOTI");
        }

        /// <summary>
        /// 获取当前场景显示区域
        /// </summary>
        /// <returns></returns>
        public Rectangle2 getShowBound()
        {
            return new Rectangle2(0, 0, 0, 0);
        }

        
        /// <summary>
        /// Runs the setup for a normally loaded scene, all of it in initTerrainInner.
        /// </summary>
        public void onLoadTerrainSuccess()
        {
            initTerrainInner();
        }

        /// <summary>
        /// config may be null when no new object was loaded. initBuildingInner then enters a placed
        /// building or finishes a leave.
        /// </summary>
        public void onLoadBuildingSuccess(SceneBuildingConfig config)
        {
            initBuildingInner(config);
        }

        /// <summary>
        /// isEmpty marks the return from a prefab scene, when the old scene is still in place. In
        /// that case notices, AI, keys and BGM are restored here. Otherwise the new prefab is kept
        /// and the main camera may be hidden.
        /// </summary>
        public void onLoadPrefabSuccess(GameObject prefab, Camera cam, bool isEmpty)
        {
            if (isEmpty)
            {
                notifyEnter(CommonEnumDefine.SceneChangeType.FromPrefabScene);
                // An empty prefab means returning from a pet copy. The enter notices and AI and
                // key control are restored here, because no load completion follows.
                if (m_currentPart != null)
                {
                    if (m_currentPart is CopyPartConfigData)
                    {
                        notifyListenersEnterCopyPart(m_currentPart.partIndex, m_currentPart as CopyPartConfigData, CommonEnumDefine.SceneChangeType.FromPrefabScene);
                    }
                    else
                    {
                        notifyListenersEnterCityPart(m_currentPart.partIndex, m_currentPart, CommonEnumDefine.SceneChangeType.FromPrefabScene);
                    }
                }

                if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_CITY
                    || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY_ISLAND
                    || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_GANG
                    || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_JJC)
                {
                    // AI comes back only in city, island, gang and JJC scenes. Key control also
                    // comes back in expedition and campus scenes.
                    ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
                }

                if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_CITY
                    || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY_ISLAND
                    || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_GANG
                    || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_JJC
                    || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_EXPEDITION
                    || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_CAMPUS)
                {
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
                }

                if (m_currentBuildingConfig != null)
                {
                    // A player who was in a building gets the building BGM and notice again.
                    // Otherwise the scene BGM is chosen from both configs and the current part.
                    processBuildingBGM(m_currentBuildingConfig.getType(), false);
                    notifyEnterBuilding(m_currentBuildingConfig, m_currentSceneBuildingConfig, CommonEnumDefine.SceneChangeType.FromPrefabScene);
                }
                else
                {
                    processSceneEnterBGM(m_pLastBaseCopyConfigData, m_pCurrentBaseCopyConfigData, m_currentPart is CopyPartConfigData, m_currentPart != null ? m_currentPart.partIndex : 0);
                }
            }
            else
            {
                initPrefabInner(prefab, cam);
            }
        }

        /// <summary>
        /// Checks a bag id against the monster bags of the current scene resource. The answer is
        /// false with no config or no bags.
        /// </summary>
        public bool isCurrentRandomMonsterBag(int bagID)
        {
            if (m_pCurrentBaseCopyConfigData != null)
            {
                List<int> bags = SceneConfigManager.instance.getCurrentMonsterBagConfigs(m_pCurrentBaseCopyConfigData.resID());
                if (bags != null && bags.Count > 0)
                {
                    for (int i = bags.Count, j = 0; j < i; j++)
                    {
                        if (bags[j] == bagID)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public int getCurrentRandomLittleMonsterBag()
        {
            if (m_pCurrentBaseCopyConfigData != null)
            {
                // Bounds 0 and Count - 1 are passed, for example 0 and 2 for three bags, and the
                // result indexes the list directly. 0 means no bag could be chosen.
                List<int> bags = SceneConfigManager.instance.getCurrentLittleMonsterBagConfigs(m_pCurrentBaseCopyConfigData.resID());
                if (bags != null && bags.Count > 0)
                {
                    // The random draw comes from the battle controller.
                    int r = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn(0, bags.Count - 1);
                    return bags[r]; //得到随机的小怪编号
                }
            }
            return 0;
        }

        public int getCurrentRandomBossBag()
        {
            if (m_pCurrentBaseCopyConfigData != null)
            {
                // Same as the little-monster bag, except that a single bag is returned without
                // drawing.
                List<int> bags = SceneConfigManager.instance.getCurrentBossBagConfigs(m_pCurrentBaseCopyConfigData.resID());
                if (bags != null && bags.Count > 0)
                {
                    // A single bag skips the random draw.
                    if (bags.Count == 1)
                    {
                        return bags[0];
                    }
                    int r = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleRandomIn(0, bags.Count - 1);
                    return bags[r]; //得到随机的Boss编号
                }
            }
            return 0;
        }

        /// <summary>
        /// Sets up a normally loaded scene. It resets the camera, sets footstep and ground state,
        /// finds the main SceneConfig and its buildings, sets path points, camera regions and the
        /// processor, prewarms effects for battle copies, then enters the starting part.
        /// </summary>
        protected void initTerrainInner()
        {
            resetCamera();

            TriggerManager.instance.initFocusAgent();

            // Both flags start false for every scene. The ground check is turned on below only
            // when the scene has a camera region.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.ENABLE_ROTATION_360, false);
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JUDGE_SCENE_GROUND, false);
            
            BaseCopyConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SCENE, m_pCurrentBaseCopyConfigData.getId()) as BaseCopyConfigData;
            // The footstep comes from the current config, given its scene-table entry. A secret
            // copy then replaces it with the secret scene's own footstep.
            SceneConfig.defaultFootStep = m_pCurrentBaseCopyConfigData.getFootStep(config);

            if (this.getCurrentCopyType() == CopyDefine.COPY_TYPE_SECRET)
            {
                int secretSceneId = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.CURRENT_SECRET_COPY_SCENE_ID);
                SceneConfigData cfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SCENE, secretSceneId) as SceneConfigData;
                if (cfg != null)
                {
                    BaseCopyConfigData secretConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_SCENE, cfg.getId()) as BaseCopyConfigData;
                    SceneConfig.defaultFootStep = cfg.getFootStep(secretConfig);
                }
            }

            // The main scene object is found by the main-scene tag first, then by the terrain tag.
            GameObject mainScene = GameObject.FindGameObjectWithTag(GameCommonInfo.GAME_TAG_DEFINE_MainScene);
            if (mainScene == null)
            {
                mainScene = GameObject.FindGameObjectWithTag(GameCommonInfo.GAME_TAG_DEFINE_Terrain);
            }
            if (mainScene != null)
            {
                m_mainSceneConfig = mainScene.GetComponent<SceneConfig>();
            }
            //如果没有主场景节点
            if (null == m_mainSceneConfig)
            {
                // Fallback when no object has the main scene or terrain tag.
                m_mainSceneConfig = GameObject.FindObjectOfType<SceneConfig>();
            }


            //
            if (m_mainSceneConfig != null)
            {
                m_currentSceneConfig = m_mainSceneConfig;
                // The main scene becomes current and its settings are applied. Sub scenes are
                // entered later only through enterSubScene.
                m_currentSceneConfig.applyToCurrent(false);
                // The player hide distance is global and taken from the scene config.
                GameCommonInfo.m_fSceneHideDistance = m_currentSceneConfig.m_playerHideDistance;

                if (!GameCommonInfo.bGameEditor && m_currentSceneConfig.cameraRegion != null)
                {
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.JUDGE_SCENE_GROUND, true);
                    // The ground height is stored as an int in hundredths, truncated. For example,
                    // 1.237 gives 123.
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SCENE_GROUND, (int)(m_currentSceneConfig.cameraRegion.getGround() * 100));
                }

                if (m_pathFinder == null)
                {
                    m_pathFinder = new PathFinder();
                }
                // Only city, island and gang scenes load path points, asynchronously. Other scenes
                // clear them. onPathPointLoadComplete ignores a callback for any other resource.
                if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_CITY
                    || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY_ISLAND
                    || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_GANG)
                {
                    PathPointManager.loadPathPoints(m_pCurrentBaseCopyConfigData.resID(), onPathPointLoadComplete);
                }
                else
                {
                    m_pathFinder.setupPathPoints(null);
                }

                //
                if (m_currentSceneConfig.buildings.Count > 0)
                {
                    int type = 0;
                    for (int count = m_currentSceneConfig.buildings.Count, i = 0; i < count; i++)
                    {
                        if (null == m_currentSceneConfig.buildings[i])
                        {
                            continue;
                        }
                        type = (int)m_currentSceneConfig.buildings[i].type;
                        // Only building types configured for this scene are registered. They stay
                        // hidden until entered.
                        if (m_buildingConfigMap.ContainsKey(type))
                        {
                            if (!m_buildingResMap.ContainsKey(type))
                            {
                                m_buildingResMap.Add(type, m_currentSceneConfig.buildings[i]);
                            }
                            // The mapped object of a type stays hidden until the building is
                            // entered. Only the first object found for a type is mapped.
                            m_buildingResMap[type].hide();
                        }
                    }
                }
            }
            //Main Camera
            if (m_mainCameraCache != null)
            {
                // The camera hidden during a prefab scene is shown again, and the reference is
                // dropped.
                m_mainCameraCache.gameObject.SetActive(true);
                m_mainCameraCache = null;
            }

			//处理场景
            initTerrainWithCurrentBaseCopy();

            //非平台类副本预初始化特效
            if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY
                && (m_pCurrentBaseCopyConfigData as CopyConfigData).getSubType() != CopyConfigData.COPY_SUBTYPE_PLATFORM
                && (m_pCurrentBaseCopyConfigData as CopyConfigData).getSubType() != CopyConfigData.COPY_SUBTYPE_PLATFORM_MOVEUP
                && (m_pCurrentBaseCopyConfigData as CopyConfigData).getCopyType() != CopyDefine.COPY_TYPE_100METER
                )
            {
                // Prewarming runs only for battle copies. Platform copies and the 100-meter copy
                // type skip it, just as startLoadScene skips effect preloading for platform
                // copies.
                preInitEffects();
            }
            //

            //
            if (null != m_mainSceneConfig)
            {
                // The scene config is told whether a copy is loaded, and the global gravity
                // setting is taken from it.
                m_mainSceneConfig.isCopy = m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY;
                ActivityCommonSetting.setMs_g(m_mainSceneConfig.gravity2);

                // Unity treats 0 as "use the far clip plane", so only layer 18 gets a custom cull
                // distance.
                float[] distances = new float[32];
                distances[18] = m_mainSceneConfig.m_fAccessoriesDistance;
                Camera.main.layerCullDistances = distances;
            }
            //

            //
            if (this.getCurrentCopyType() != CopyDefine.COPY_TYPE_SECRET && this.getCurrentCopyType() != CopyDefine.COPY_TYPE_XIUXING)
            {
                // Secret and xiuxing copies choose their starting part from global state. A part
                // value that is not set skips the part switch.
                int which = m_terrainItemProcessor.getCopyPartIDByCopyID(m_pCurrentBaseCopyConfigData.getId());
                // Normal scenes start at the part that the processor reports for the config id.
                gotoCurrentPart(which, true);
            }
            else
            {
                if (this.getCurrentCopyType() == CopyDefine.COPY_TYPE_XIUXING)
                {
                    int part = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.XIUXING_COPY_PART_ID);
                    if (part > 0)
                    {
                        // A xiuxing part of 0 or less skips the part switch.
                        gotoCurrentPart(part, true);
                    }
                }
                else
                {
                    int part = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SECRET_PART_INDEX);
                    if (part >= 0)
                    {
                        // SECRET_PART_INDEX is 0-based, while gotoCurrentPart takes 1-based
                        // values.
                        gotoCurrentPart(part + 1, true);
                    }
                }
            }
            //

            ApplicationControllerCenter.getInstance().qualityController.beginCheckQuality();
            // Scene element updates start last, after the part switch has been issued.
            m_currentSceneConfig.startUpdateElements();
        }

        /// <summary>
        /// 当寻路文件回调成功
        /// </summary>
        protected void onPathPointLoadComplete(int id)
        {
            // Late callbacks for a scene no longer current are ignored by comparing res ids.
            if (m_pathFinder != null && m_pCurrentBaseCopyConfigData.resID() == id)
            {
                // Only city, island and gang scenes apply the loaded points.
                if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_CITY
                     || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY_ISLAND
                    || m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_GANG)
                {
                    List<IPathPointData> points = null;
                    // Landed islands use island path points when they exist, and fall back to the
                    // normal ones.
                    if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY_ISLAND && ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() != 0)
                    {
                        points = PathPointManager.getIslandPathPoints();
                    }
                    if (points == null)
                    {
                        points = PathPointManager.getPathPoints();
                    }
                    // With neither island nor normal points available, null is set.
                    m_pathFinder.setupPathPoints(points);
                }

            }
        }

        /// <summary>
        /// Hands the scene to the item processor, then sets up the main camera. A region camera
        /// gets the scene's camera region and, as a host camera, regions chosen by scene type and
        /// island landing. Without one, a HostListener follows the host. Finally UI-like layers are
        /// masked off and the enter notices go out.
        /// </summary>
        protected void initTerrainWithCurrentBaseCopy()
        {
            m_terrainItemProcessor.processEnterScene(m_pCurrentBaseCopyConfigData, m_mainSceneConfig);

            RegionCamera cam = Camera.main.GetComponent<RegionCamera>();
            if (cam != null)
            {
                if (m_mainSceneConfig != null)
                {
                    cam.setCameraRegion(m_mainSceneConfig.cameraRegion);
                }
                if (cam is HostCameraBase)
                {
                    List<SceneRegionData> regions = null;
                    if (m_mainSceneConfig != null)
                    {
                        // Regions default to the scene's normal set, and only islands change them
                        // below.
                        regions = m_mainSceneConfig.regions;
                        if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
                        {
                            bool shipOrAirShip = false;
                            SceneConfigData data = m_pCurrentBaseCopyConfigData as SceneConfigData;
                            if (data != null)
                            {
                                int mode = data.getSceneMoveType();
                                if (mode == SceneConfigData.MOVE_MODE_BOAT || mode == SceneConfigData.MOVE_MODE_AIRBOAT)
                                {
                                    shipOrAirShip = true;
                                }
                            }
                            else
                            {
                                // An island config that is not a SceneConfigData is treated as a
                                // boat or airship island.
                                shipOrAirShip = true;
                            }

                            // Boat and airship islands use island regions only after landing.
                            // Before landing, regions are null.
                            if (shipOrAirShip)
                            {
                                int landingId = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId();
                                if (landingId != 0)
                                {
                                    regions = m_mainSceneConfig.islandRegions;
                                }
                                else
                                {
                                    regions = null;
                                }
                            }
                            else
                            {
                                regions = m_mainSceneConfig.regions;
                            }
                        }
                    }
                    (cam as HostCameraBase).setupCamera(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer(), regions, m_pCurrentBaseCopyConfigData);
                }
                if (cam is CameraBase)
                {
                    (cam as CameraBase).lockCameraType = SceneConfigEnums.CameraLockType.All;
                }
                TargetCameraBase.DummyPosDirty = true;
            }
            else
            {
                // Scenes without a region camera only point the main camera's HostListener at the
                // host player.
                HostListener listener = Camera.main.GetComponent<HostListener>();
                if (listener != null)
                {
                    listener.setHost(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer());
                }
            }

            // Masking with 0x1F keeps the shift within 0..31 for a 32-bit layer mask. These layers
            // are removed from the main camera.
            Camera.main.cullingMask &= ~(1 << (GameCommonInfo.GAME_LAYER_DEFINE_UI & 0x1F));//屏蔽UI层
            Camera.main.cullingMask &= ~(1 << (GameCommonInfo.GAME_LAYER_DEFINE_RenderTexture & 0x1F));//屏蔽RenderTexture层
            Camera.main.cullingMask &= ~(1 << (GameCommonInfo.GAME_LAYER_DEFINE_Rigidbody & 0x1F));//屏蔽Rigidbody层
            // The main camera gets depth -1, so Unity draws it before cameras with a higher depth.
            Camera.main.depth = -1;
            // The enter notices go out only after camera setup, with change type None.
            notifyEnter(CommonEnumDefine.SceneChangeType.None);
        }

        /// <summary>
        /// Keeps the loaded prefab for later teardown. When the prefab brings its own camera, the
        /// cached main camera is hidden, and initTerrainInner shows it again on the next normal
        /// load.
        /// </summary>
        protected void initPrefabInner(GameObject prefab, Camera cam)
        {
            m_terrainPrefab = prefab;
            if (cam != null)
            {
                if (m_mainCameraCache != null)
                {
                    m_mainCameraCache.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Finishes a building switch. A newly loaded object is recorded and mapped by type. A
        /// current building object means entering: path points, processor, camera and opening
        /// triggers. No current object with a last building means leaving: the scene's path points
        /// and regions return and listeners get onReturnScene.
        /// </summary>
        protected void initBuildingInner(SceneBuildingConfig config)
        {
            if (config != null)
            {
                m_currentSceneBuildingConfig = config;
                // Dictionary.Add throws if this building type is already mapped, so each loaded
                // building type is added once.
                m_buildingResMap.Add(m_currentBuildingConfig.getType(), m_currentSceneBuildingConfig);
            }

            // A null current building here means the player has just left a building. Path points
            // and camera regions go back to the scene's own.
            if (m_currentSceneBuildingConfig == null)
            {
                if (m_lastBuildingConfig != null)
                {
                    if (m_pathFinder == null)
                    {
                        m_pathFinder = new PathFinder();
                    }
                    m_pathFinder.setupPathPoints(PathPointManager.getPathPoints());

                    HostCameraBase camera = Camera.main.GetComponent<HostCameraBase>();
                    if (camera != null)
                    {
                        camera.setCameraCtrlRegion(m_mainSceneConfig.regions);
                    }

                    m_terrainItemProcessor.processLeaveBuilding(m_lastBuildingConfig.getType());
                    notifyReturnScene(m_pCurrentBaseCopyConfigData);
                    // Clearing the last building ends the leave, so a later call without an object
                    // does nothing.
                    m_lastBuildingConfig = null;
                }
            }
            else
            {
                if (m_pathFinder == null)
                {
                    m_pathFinder = new PathFinder();
                }
                // Building path points are chosen by building type.
                m_pathFinder.setupPathPoints(PathPointManager.getBuildingPathPoints((int)m_currentSceneBuildingConfig.type));

                m_terrainItemProcessor.processEnterBuilding(m_currentSceneBuildingConfig);
                
                HostCameraBase camera = Camera.main.GetComponent<HostCameraBase>();
                if(camera != null)
                {
                    camera.setCameraCtrlRegion(m_currentSceneBuildingConfig.regions);
                    camera.resetCamera();
                }

                // Same counting scheme as the part opening triggers: set the count first, then
                // start each trigger, then finish when the count reaches 0.
                m_buildingOpeingTriggerCount = 0;
                if (m_currentSceneBuildingConfig.openingTriggers.Count > 0)
                {
                    int count = m_currentSceneBuildingConfig.openingTriggers.Count;
                    m_buildingOpeingTriggerCount = count;
                    for (int i = 0; i < count; i++)
                    {
                        // Building triggers use the part-opening source and the host fighter, and
                        // report to onBuildingOpeningTriggerComplete.
                        TriggerManager.instance.startTriggerWith(TriggerManager.TRIGGER_SRC_PART_OPENING,
                            m_currentSceneBuildingConfig.openingTriggers[i], 
                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter(),
                            onBuildingOpeningTriggerComplete);
                    }
                }
                else
                {
                    // A building with no opening triggers is entered at once.
                    processBuildingAllComplete();
                }
            }
        }

        /// <summary>
        /// Each finished building opening trigger lowers the count. At 0 or below, listeners are
        /// told the building is entered.
        /// </summary>
        protected void onBuildingOpeningTriggerComplete(SceneTriggerPoint point, object param)
        {
            m_buildingOpeingTriggerCount--;
            if (m_buildingOpeingTriggerCount <= 0)
            {
                processBuildingAllComplete();
            }
        }

        /// <summary>
        /// Sends the building-entered notice, which also switches to the building's BGM.
        /// </summary>
        protected void processBuildingAllComplete()
        {
            notifyEnterBuilding(m_currentBuildingConfig, m_currentSceneBuildingConfig, CommonEnumDefine.SceneChangeType.None);
        }

        /// <summary>
        /// Decides whether the current BGM stops when the config changes. Nothing stops on the
        /// first scene, for copies, or when the music playing already matches the target. Anything
        /// else fades out.
        /// </summary>
        protected void processSceneLeaveBGM(BaseCopyConfigData lastScene, BaseCopyConfigData currentScene)
        {
            if (lastScene == null)
                return;

            // Music already playing for the target is kept instead of stopped.
            if (currentScene.getType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
            {
                if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() == 0)
                {
                    // Before landing, island music is keyed by scene only.
                    if (ApplicationControllerCenter.getInstance().audioApplicationController().isCurrentBGM(currentScene.getId(), -1, 0, 0))
                    {
                        return;
                    }
                }
                else
                {
                    // After landing, the music key also includes part, building and landing id.
                    if (ApplicationControllerCenter.getInstance().audioApplicationController().isCurrentBGM(currentScene.getId(),
                                                                            getCurrentPartIndex(),
                                                                            getCurrentBuildingType(),
                                                                            ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId()))
                    {
                        return;
                    }
                }

            }
            else if (currentScene.getType() == BaseCopyConfigData.TYPE_COPY)
            {
                CopyConfigData cfg = currentScene as CopyConfigData;
                if (cfg != null)
                {
                    //boss暂时不对外提供停止
                    if (cfg.getCopyType() == CopyDefine.COPY_TYPE_WORLD_BOSS)
                    {
                        if (ApplicationControllerCenter.getInstance().audioApplicationController().isCurrentBGM(currentScene.getId(), 0, 0, 0))
                        {
                            return;
                        }
                    }
                }
                // Entering a copy never stops BGM here.
                return;
            }
            else
            {
                if (ApplicationControllerCenter.getInstance().audioApplicationController().isCurrentBGM(currentScene.getId(), 0, 0, 0))
                {
                    return;
                }
            }


            ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(AudioPlayer.StopMode.FadeOut, false);
        }

        /// <summary>
        /// Chooses the BGM once a part is entered. Copy scenes, and scenes entered from a copy,
        /// keep their music. Later parts use part-specific keys. Part 0 clears the cache outside
        /// buildings and plays the scene or island music.
        /// </summary>
        protected void processSceneEnterBGM(BaseCopyConfigData lastScene, BaseCopyConfigData currentScene, bool copyPart, int partIndex)
        {
            // Copies do not change BGM on part entry, and neither does coming back from a copy.
            if (lastScene != null && lastScene.getType() == BaseCopyConfigData.TYPE_COPY)
            {
                return;
            }
            if (currentScene.getType() == BaseCopyConfigData.TYPE_COPY)
            {
                return;
            }

            // Parts after the first use part-specific music.
            if (partIndex > 0)
            {
                if (copyPart)
                {
                    // Copy parts of non-copy scenes fade in with a landing id of 0. Other parts
                    // pass the landing id.
                    ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(currentScene.getId(), partIndex, getCurrentBuildingType(), 0,
                        AudioPlayer.StartMode.FadeIn, AudioPlayer.StopMode.FadeOut, -1, -1, true);
                }
                else
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(currentScene.getId(), partIndex, getCurrentBuildingType(), ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId());
                }
            }
            else
            {

                // The BGM cache is kept only for building scenes.
                if (currentScene.getType() != BaseCopyConfigData.TYPE_BUILDING)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().clearBGMCache();
                }

                if (currentScene.getType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
                {
                    if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() == 0)
                    {
                        // Island music before landing uses part -1.
                        ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(currentScene.getId(), -1, 0, 0);
                    }
                    else
                    {
                        ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(currentScene.getId(),
                                                                                getCurrentPartIndex(),
                                                                                getCurrentBuildingType(),
                                                                                ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId());
                    }
                }
                else
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(currentScene.getId(), 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Plays the BGM for entering a building (back false) or leaving one (back true). On
        /// leaving, the building key is 0. On entering, the landing id is passed as is.
        /// </summary>
        protected void processBuildingBGM(int buildingType, bool back)
        {
            if (back)
            {
                // The landing id counts only on islands.
                int landingId = getCurrentSceneType() == BaseCopyConfigData.TYPE_COPY_ISLAND ? ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() : 0;
                ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(getCurrentScene(), 
                                                                        getCurrentPartIndex(), 0, landingId);
            }
            else
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(getCurrentScene(), 
                                                                        getCurrentPartIndex(), 
                                                                        buildingType,
                                                                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId());
            }
        }

        /// <summary>
        /// Tells every listener the scene is entered. Copies go through onEnterCopy, and every
        /// other type through onEnterCity with the config cast to SceneConfigData.
        /// </summary>
        protected void notifyEnter(CommonEnumDefine.SceneChangeType enterType)
        {
            List<ITerrainApplicationControllerEventListener> lstListeners = m_listeners.getListenersList(true);
            int count = lstListeners.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstListeners[i] != null)
                {
                    if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY)
                    {
                        lstListeners[i].onEnterCopy(m_pCurrentBaseCopyConfigData as CopyConfigData, false, enterType);
                    }
                    else
                    {
                        // The as-cast gives null for a non-copy config that is not a
                        // SceneConfigData.
                        lstListeners[i].onEnterCity(m_pCurrentBaseCopyConfigData as SceneConfigData, enterType);
                    }
                }
            }

            // Every getListenersList(true) must be paired with unlockListeners, so the list is
            // released after iteration.
            m_listeners.unlockListeners();
        }

        /// <summary>
        /// Tells listeners a building is entered, then plays the building BGM. config must not be
        /// null.
        /// </summary>
        protected void notifyEnterBuilding(BuildingConfigData config, SceneBuildingConfig sceneConfig, CommonEnumDefine.SceneChangeType enterType)
        {
            List<ITerrainApplicationControllerEventListener> lstListeners = m_listeners.getListenersList(true);
            int count = lstListeners.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstListeners[i] != null)
                {
                    lstListeners[i].onEnterSceneBuilding(config, sceneConfig, enterType);
                }
            }

            m_listeners.unlockListeners();
            // Entering a building switches to the building's BGM after listeners have run.
            processBuildingBGM(config.getType(), false);
        }

        /// <summary>
        /// Tells listeners a building is left, then plays the scene BGM again. config must not be
        /// null.
        /// </summary>
        protected void notifyLeaveBuilding(BuildingConfigData config, CommonEnumDefine.SceneChangeType enterType)
        {
            List<ITerrainApplicationControllerEventListener> lstListeners = m_listeners.getListenersList(true);
            int count = lstListeners.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstListeners[i] != null)
                {
                    lstListeners[i].onLeaveSceneBuilding(config, enterType);
                }
            }
            m_listeners.unlockListeners();
            // Leaving plays the scene BGM again, with building 0.
            processBuildingBGM(config.getType(), true);
        }

        /// <summary>
        /// Tells listeners the player is back in the scene after a building.
        /// </summary>
        protected void notifyReturnScene(BaseCopyConfigData config)
        {
            List<ITerrainApplicationControllerEventListener> lstListeners = m_listeners.getListenersList(true);
            int count = lstListeners.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstListeners[i] != null)
                {
                    lstListeners[i].onReturnScene(config);
                }
            }
            m_listeners.unlockListeners();
        }

        /// <summary>
        /// 获取当前部分的区域
        /// </summary>
        /// <returns></returns>
        public Rectangle2 getCurrentPartBound()
        {
            return new Rectangle2(0, 0, 0, 0);
        }

        /// <summary>
        /// Passes a tapped NPC to every listener, with the same lock and unlock pairing as
        /// notifyEnter.
        /// </summary>
        protected void OnClickNpc(IPlayer npc)
        {
            List<ITerrainApplicationControllerEventListener> lstListeners = m_listeners.getListenersList(true);
            int count = lstListeners.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstListeners[i] != null)
                {
                    lstListeners[i].onClickNPC(npc);
                }
            }

            m_listeners.unlockListeners();
        }

        /// <summary>
        /// Passes a tapped static NPC to every listener.
        /// </summary>
        protected void OnClickStaticNpc(ISceneNPCObject npc)
        {
            List<ITerrainApplicationControllerEventListener> lstListeners = m_listeners.getListenersList(true);
            int count = lstListeners.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstListeners[i] != null)
                {
                    lstListeners[i].onClickStaticNPC(npc);
                }
            }

            m_listeners.unlockListeners();
        }

        /// <summary>
        /// Passes a tapped monster to every listener as onClickFighter.
        /// </summary>
        protected void OnClickMonster(IPlayer npc)
        {
            List<ITerrainApplicationControllerEventListener> lstListeners = m_listeners.getListenersList(true);
            int count = lstListeners.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstListeners[i] != null)
                {
                    lstListeners[i].onClickFighter(npc);
                }
            }

            m_listeners.unlockListeners();
        }

        /// <summary>
        /// Passes a tapped other player to every listener.
        /// </summary>
        protected void OnClickPlayer(IPlayer player)
        {
            List<ITerrainApplicationControllerEventListener> lstListeners = m_listeners.getListenersList(true);
            int count = lstListeners.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstListeners[i] != null)
                {
                    lstListeners[i].onClickPlayer(player);
                }
            }

            m_listeners.unlockListeners();
        }

        /// <summary>
        /// Looks up a copy config by id in the copy table. An entry of another type gives null
        /// through the as-cast.
        /// </summary>
        protected BaseCopyConfigData getBaseCopyConfigDataByID(int nCopy)
        {
            BaseCopyConfigData copy = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigType.CT_STR_COPY, nCopy) as BaseCopyConfigData;
            return copy;
        }

        /// <summary>
        /// Tells listeners the current scene or copy is left and passes the destination scene or
        /// copy. It does nothing when no scene is current yet, as on first entry.
        /// </summary>
        protected void notifyLeaveScene(SceneConfigData cfg, CopyConfigData copyCfg, CommonEnumDefine.SceneChangeType enterType)
        {
            if (m_pCurrentBaseCopyConfigData == null)
            {
                return;
            }

            List<ITerrainApplicationControllerEventListener> lstListeners = m_listeners.getListenersList(true);
            int count = lstListeners.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstListeners[i] != null)
                {
                    if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY)
                    {
                        lstListeners[i].onLeaveCopy(m_pCurrentBaseCopyConfigData as CopyConfigData, cfg, copyCfg, false, enterType);
                    }
                    else
                    {
                        lstListeners[i].onLeaveCity(m_pCurrentBaseCopyConfigData as SceneConfigData, cfg, copyCfg, enterType);
                    }
                }
            }
            m_listeners.unlockListeners();
        }

        /// <summary>
        /// Tells listeners a city-type part is entered, then picks the BGM for that part index.
        /// </summary>
        protected void notifyListenersEnterCityPart(int which, ScenePartConfigData part, CommonEnumDefine.SceneChangeType enterType)
        {
            List<ITerrainApplicationControllerEventListener> lstListeners = m_listeners.getListenersList(true);
            int count = lstListeners.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstListeners[i] != null)
                {
                    lstListeners[i].onEnterCityPart(which, part, enterType);
                }
            }
            m_listeners.unlockListeners();
            processSceneEnterBGM(m_pLastBaseCopyConfigData, m_pCurrentBaseCopyConfigData, false, part.partIndex);
        }

        /// <summary>
        /// Tells listeners a copy part is entered, then picks the BGM for that part index.
        /// </summary>
        protected void notifyListenersEnterCopyPart(int which, CopyPartConfigData part, CommonEnumDefine.SceneChangeType enterType)
        {
            List<ITerrainApplicationControllerEventListener> lstListeners = m_listeners.getListenersList(true);
            int count = lstListeners.Count;
            for (int i = 0; i < count; i++)
            {
                if (lstListeners[i] != null)
                {
                    lstListeners[i].onEnterCopyPart(which, part, enterType);
                }
            }

            m_listeners.unlockListeners();
            //audio
            processSceneEnterBGM(m_pLastBaseCopyConfigData,m_pCurrentBaseCopyConfigData, true, part.partIndex);
        }

        #region ts
        //
        public void switch2DefaultView()
        {
        }

        //
        public void switch2NearView()
        {
        }
        //
        public void setSecondPersonView(bool bSet)
        {
            //
            if (bSet)
            {
                // Turning the view on adds a new SecondPersonCamera to the main camera. Turning it
                // off destroys one such component if present.
                Camera.main.gameObject.AddComponent<SecondPersonCamera>();
            }
            else
            {
                SecondPersonCamera secondCamera = Camera.main.gameObject.GetComponent<SecondPersonCamera>();
                if (null != secondCamera)
                {
                    Object.Destroy(secondCamera);
                }
            }
        }
        //
        public bool isDefaultView()
        {
            // Without a HostCamera, the view counts as the default one.
            HostCamera cam = Camera.main.GetComponent<HostCamera>();
            if (null != cam)
            {
                return cam.isDefaultView();
            }
            return true;
        }

		//获取地形高度
        public float getTerrainHeight(float x, float y, float z, int walkableMask)
        {
            // Height queries are not answered here; the given y is returned unchanged.
            return y;
        }

        public bool tryGetTerrainHeight(float x, float y, float z, int walkableMask, out float height)
        {
            height = y;
            return false;
        }
        #endregion

        /// <summary>
        /// Spawning is left entirely to the item processor.
        /// </summary>
        public IPlayer addMonsterDynamic(RoleSpriteConfig roleConfig, int copyID, bool needShowTime, int energyLevel, List<AttrKeyValue> attrs)
        {
            return m_terrainItemProcessor.addMonsterDynamic(roleConfig, copyID, needShowTime, energyLevel, attrs);
        }

        /// <summary>
        /// Only copy parts react. Their character data fires the matching trigger with the main
        /// player's fighter, then the processor may add items for the condition. Outside copy parts
        /// nothing happens.
        /// </summary>
        public void tryAddTerrainItem(RoleSpriteConfig.ShowCondition condition, params object[] values)
        {
            if (!(m_currentPart is CopyPartConfigData))
            {
                return;
            }

            CopyPartConfigData partConfig = m_currentPart as CopyPartConfigData;
            if (partConfig != null && partConfig.copyCharacterData != null)
            {
                if (condition == RoleSpriteConfig.ShowCondition.MonsterDead)
                {
                    partConfig.copyCharacterData.activeTrigger(m_pMainPlayer.getFighter(), SceneConfigEnums.TriggerBase.MonsterDead, values);
                }
                else if (condition == RoleSpriteConfig.ShowCondition.MonsterAllDead)
                {
                    partConfig.copyCharacterData.activeTrigger(m_pMainPlayer.getFighter(), SceneConfigEnums.TriggerBase.MonsterAllDead);
                }
                else if (condition == RoleSpriteConfig.ShowCondition.GatePassSuccess)
                {
                    partConfig.copyCharacterData.activeTrigger(m_pMainPlayer.getFighter(), SceneConfigEnums.TriggerBase.GatePassSuccess);
                }
            }
            m_terrainItemProcessor.tryProcessAddTerrainItem(condition, values);
        }

        /// <summary>
        /// Records a magic goal for the copy's scene layout. The answer is false outside copies.
        /// </summary>
        public bool tryFinishLayoutGoalByMagic(int magicID)
        {
            if (m_pCurrentBaseCopyConfigData == null)
            {
                return false;
            }
            if (m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_COPY)
            {
                return false;
            }
            return SceneConfigManager.instance.addSceneLayoutMagicGoalCondition(m_pCurrentBaseCopyConfigData.resID(), magicID);
        }

        public bool tryFinishLayoutGoalByTrigger(int triggerID)
        {
            if (m_pCurrentBaseCopyConfigData == null)
            {
                return false;
            }
            if (m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_COPY)
            {
                return false;
            }
            // Records a trigger goal by id for the copy's scene layout.
            return SceneConfigManager.instance.addSceneLayoutTriggerGoalCondition(m_pCurrentBaseCopyConfigData.resID(), triggerID);
        }

        public bool tryFinishLayoutGoalByTrigger(string triggerName)
        {
            if (m_pCurrentBaseCopyConfigData == null)
            {
                return false;
            }
            if (m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_COPY)
            {
                return false;
            }
            // Records a trigger goal by name for the copy's scene layout.
            return SceneConfigManager.instance.addSceneLayoutTriggerGoalCondition(m_pCurrentBaseCopyConfigData.resID(), triggerName);
        }

        /// <summary>
        /// Attaches loaded terrain to a part, the current one when partConfig is null, and lets the
        /// processor initialize it. Terrain already attached to any part is refused with false.
        /// </summary>
        public bool tryInitScenePart(ScenePartConfigData partConfig, ScenePartCharacterData characterData)
        {
            if (m_currentSceneConfig == null)
                return false;

            for (int count = m_currentSceneConfig.partConfigs.Count, i = 0; i < count; i++)
            {
                // The same character data already attached to any part is refused.
                if (m_currentSceneConfig.partConfigs[i].characterData != null && m_currentSceneConfig.partConfigs[i].characterData.Equals(characterData))
                {
                    return false;
                }
            }

            if (partConfig == null)
                partConfig = m_currentPart;

            if (partConfig == null)
                return false;

            if (characterData != null)
            {
                if (m_currentPart.characterData != null && m_currentPart.characterData.Equals(characterData))
                {
                    return false;
                }
                // With null characterData, the part keeps its terrain and is only processed again.
                partConfig.characterData = characterData;
            }
            m_terrainItemProcessor.tryProcessInitScenePart(partConfig);
            return true;
        }

        /// <summary>
        /// Destroys an earlier part by its list index. Indexes outside the list, and parts at or
        /// after the current one, are ignored.
        /// </summary>
        public void tryDestroyScenePart(int partIndex)
        {
            if (m_pCurrentBaseCopyConfigData == null)
            {
                return;
            }

            if (m_currentPart == null)
            {
                return;
            }

            if (partIndex >= 0 && partIndex < m_currentSceneConfig.partConfigs.Count)
            {
                ScenePartConfigData partConfig = m_currentSceneConfig.partConfigs[partIndex];
                // Only parts before the current one may be destroyed.
                if (partConfig.partIndex < m_currentPart.partIndex)
                {
                    if (partConfig.getCustomPartData() is ISceneCustomPartData)
                    {
                        (partConfig.getCustomPartData() as ISceneCustomPartData).onUnInit();
                    }
                    tryDestroyScenePartInner(partConfig);
                }
            }
        }

        /// <summary>
        /// Removes a loaded part's monsters (copy parts only) and its NPCs from the processor and
        /// the battle controller, then destroys its terrain object.
        /// </summary>
        protected void tryDestroyScenePartInner(ScenePartConfigData partConfig)
        {
            if (partConfig.characterData != null)
            {
                int id = 0;
                int idx = 0;
                int count = 0;
                if (partConfig is CopyPartConfigData)
                {
                    CopyPartConfigData copyPart = partConfig as CopyPartConfigData;
                    if (copyPart.copyCharacterData.monsterList.Count > 0)
                    {
                        count = copyPart.copyCharacterData.monsterList.Count;
                        idx = 0;
                        // Removing by id and then from the battle controller unregisters each
                        // monster from both places.
                        while (idx < count)
                        {
                            id = copyPart.copyCharacterData.monsterList[idx].uniqueID;
                            m_terrainItemProcessor.removeMonsterByID(id);
                            ApplicationControllerCenter.getInstance().battleApplicationController().removePlayerByID(id);
                            ++idx;
                        }
                    }
                }

                if (partConfig.characterData.npcList.Count > 0)
                {
                    count = partConfig.characterData.npcList.Count;
                    idx = 0;
                    while (idx < count)
                    {
                        id = partConfig.characterData.npcList[idx].uniqueID;
                        m_terrainItemProcessor.removeNPCByID(id);
                        ApplicationControllerCenter.getInstance().battleApplicationController().removePlayerByID(id);
                        ++idx;
                    }
                }
                // The part's object is destroyed and its reference cleared, so gotoCurrentPart
                // will load it again.
                Object.Destroy(partConfig.characterData.gameObject);
                partConfig.characterData = null;
            }
        }

        /// <summary>
        /// Builds the key shared by processCacheScenePart and processReuseScenePart.
        /// </summary>
        protected string getScenePartKey(int subId, int partIndex)
        {
            return string.Format("{0}_{1}", subId, partIndex);
        }

        /// <summary>
        /// Releases the part left by the last switch. Its custom data is uninitialized, and it is
        /// destroyed only when flagged destroyOnLoad. Otherwise m_prePart stays set.
        /// </summary>
        protected void processDestroyScenePart()
        {
            if (m_prePart != null)
            {
                if (m_prePart.getCustomPartData() is ISceneCustomPartData)
                {
                    (m_prePart.getCustomPartData() as ISceneCustomPartData).onUnInit();
                }

                // Parts not flagged destroyOnLoad stay loaded and are reused when entered again.
                if (m_prePart.destroyOnLoad)
                {
                    tryDestroyScenePartInner(m_prePart);
                    m_prePart = null;
                }
            }
        }

        /// <summary>
        /// Saves a copy part's special triggers, scene triggers and scene objects before
        /// enterSubScene leaves it. City parts are not cached. An existing entry is cleared and
        /// filled again.
        /// </summary>
        protected void processCacheScenePart(int subSceneId, ScenePartConfigData partConfig)
        {
            if (!(partConfig is CopyPartConfigData))
            {
                return;
            }

            CopyPartConfigData copyPartConfig = partConfig as CopyPartConfigData;
            // The cache key is "<subScene>_<partIndex>". For example, sub scene 2, part 3 gives
            // "2_3". The main scene uses -1, giving "-1_3".
            string partKey = getScenePartKey(subSceneId, copyPartConfig.partIndex);
            CopyPartCacheData cacheData = null;
            if (m_partCacheData.ContainsKey(partKey))
            {
                cacheData = m_partCacheData[partKey] as CopyPartCacheData;
            }
            else
            {
                cacheData = new CopyPartCacheData();
                m_partCacheData.Add(partKey, cacheData);
            }

            cacheData.clearCache();
            cacheData.cacheSpecialTriggers(copyPartConfig.copyCharacterData.getSpecialTriggerCacheList());
            cacheData.cacheSceneTriggers(copyPartConfig.copyCharacterData.sceneTriggerList);
            cacheData.cacheSceneObjects(copyPartConfig.copyCharacterData.sceneObjectList);
        }

        /// <summary>
        /// Restores the state that processCacheScenePart saved when a copy part is entered again.
        /// With use false, the saved state is dropped without being applied.
        /// </summary>
        protected void processReuseScenePart(int subSceneId, ScenePartConfigData partConfig, bool use = true)
        {
            if (!(partConfig is CopyPartConfigData))
            {
                return;
            }

            CopyPartConfigData copyPartConfig = partConfig as CopyPartConfigData;
            string partKey = getScenePartKey(subSceneId, copyPartConfig.partIndex);
            if (!m_partCacheData.ContainsKey(partKey))
            {
                return;
            }
            CopyPartCacheData cacheData = m_partCacheData[partKey] as CopyPartCacheData;
            if (use)
            {
                cacheData.applySpecialTriggers(copyPartConfig.copyCharacterData.specialTriggerList, copyPartConfig.copyCharacterData.getSpecialTriggerCacheList());
                cacheData.applySceneTriggers(copyPartConfig.copyCharacterData.sceneTriggerList);
                cacheData.applySceneObjects(copyPartConfig.copyCharacterData.sceneObjectList);
            }

            cacheData.clearCache();
            // The cache is consumed once, whether applied or not.
            m_partCacheData.Remove(partKey);
        }

        /// <summary>
        /// With 3 parts, a which of 3 or more is the last part and 2 is not. No scene config counts
        /// as last.
        /// </summary>
        public bool isLastScenePart(int which)
        {
            if (m_currentSceneConfig == null)
            {
                return true;
            }
            // which counts from 1, so a value equal to the part count is the last part.
            return which >= m_currentSceneConfig.partConfigs.Count;
        }

        /// <summary>
        /// 当前部分的索引
        /// </summary>
        /// <returns></returns>
        public int getCurrentPartIndex()
        {
            // Returns -1 when there is no current part.
            if (m_currentPart != null)
            {
                return m_currentPart.partIndex;
            }
            return -1;
        }

        /// <summary>
        /// 当前部分的配置
        /// </summary>
        /// <returns></returns>
        public ScenePartConfigData getCurrentScenePartConfigData()
        {
            if (m_currentPart != null)
            {
                return m_currentPart;
            }
            return null;
        }

        /// <summary>
        /// 返回场景初始位置
        /// </summary>
        /// <returns></returns>
        public bool tryGetSceneBornPosition(ref Vector3 pos, int index = 0)
        {
            // This check runs before getSceneBornPosition so a bad index reports false instead of
            // silently using the fallback point.
            if (m_mainSceneConfig == null || m_mainSceneConfig.bornPositions.Count <= 0 || m_mainSceneConfig.bornPositions.Count <= index || m_mainSceneConfig.bornPositions[index] == null)
                return false;

            // The checks above guarantee the requested entry exists, so getSceneBornPosition
            // returns it directly.
            pos = getSceneBornPosition(index);
            return true;
        }

        public Vector3 getSceneBornPosition(int index = 0)
        {
            if (m_mainSceneConfig != null && m_mainSceneConfig.bornPositions.Count > 0)
            {
                // An index out of range or pointing to a null entry falls back to the first born
                // point. Vector3.zero is returned only when the list is empty or entry 0 is null.
                if(index >= 0 && index < m_mainSceneConfig.bornPositions.Count && m_mainSceneConfig.bornPositions[index] != null)
                {
                    return m_mainSceneConfig.bornPositions[index].position;
                }
                else if(m_mainSceneConfig.bornPositions[0] != null)
                {
                    return m_mainSceneConfig.bornPositions[0].position;
                } 
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Returns a 1P born point of the current copy part for PK matches, falling back to the
        /// first entry. Vector3.zero is returned when the current part is not a copy part or has no
        /// points.
        /// </summary>
        public Vector3 getScene1PBornPositionAtPKMatch(int index = 0)
        {
            CopyPartConfigData part = getCurrentScenePartConfigData() as CopyPartConfigData;
            if (null != part && part.copyCharacterData.bornPositions.Count>0)
            {
                // A negative index is not rejected here, and it is passed through as is.
                if (index < part.copyCharacterData.bornPositions.Count && null != part.copyCharacterData.bornPositions[index])
                {
                    return part.copyCharacterData.bornPositions[index].position;
                }
                return part.copyCharacterData.bornPositions[0].position;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Same as the 1P version, for the 2P list.
        /// </summary>
        public Vector3 getScene2PBornPositionAtPKMatch(int index = 0)
        {
            CopyPartConfigData part = getCurrentScenePartConfigData() as CopyPartConfigData;
            if (null != part && part.copyCharacterData.bornPositions2P.Count > 0)
            {
                if (index < part.copyCharacterData.bornPositions2P.Count && null != part.copyCharacterData.bornPositions2P[index])
                {
                    return part.copyCharacterData.bornPositions2P[index].position;
                }
                return part.copyCharacterData.bornPositions2P[0].position;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Same checks as tryGetSceneBornPosition, for the enemy list.
        /// </summary>
        public bool tryGetSceneEnemyBornPosition(ref Vector3 pos, int index = 0)
        {
            if (m_mainSceneConfig == null || m_mainSceneConfig.enemyBornPositions.Count <= 0 || m_mainSceneConfig.enemyBornPositions.Count <= index || m_mainSceneConfig.enemyBornPositions[index] == null)
                return false;

            pos = getSceneEnemyBornPosition(index);
            return true;
        }

        public Vector3 getSceneEnemyBornPosition(int index = 0)
        {
            if (m_mainSceneConfig != null && m_mainSceneConfig.enemyBornPositions.Count > 0)
            {
                if (index >= 0 && index < m_mainSceneConfig.enemyBornPositions.Count && m_mainSceneConfig.enemyBornPositions[index] != null)
                {
                    return m_mainSceneConfig.enemyBornPositions[index].position;
                }
                // Unlike the friendly list, entry 0 here is returned without a null check.
                return m_mainSceneConfig.enemyBornPositions[0].position;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Returns the scene's own list, or null when it has no points.
        /// </summary>
        public List<Transform> getSceneBornPositionList()
        {
            if (m_mainSceneConfig != null && m_mainSceneConfig.bornPositions.Count > 0)
            {
                return m_mainSceneConfig.bornPositions;
            }
            return null;
        }

        /// <summary>
        /// Returns the scene's main born points, or null when there are none.
        /// </summary>
        public List<Transform> getSceneMainBornPositionList()
        {
            if (m_mainSceneConfig != null && m_mainSceneConfig.mainBornPositions.Count > 0)
            {
                return m_mainSceneConfig.mainBornPositions;
            }
            return null;
        }

        /// <summary>
        /// Returns the first region NPC of the current part's terrain whose region type matches.
        /// Null is returned when nothing is loaded or nothing matches.
        /// </summary>
        public SceneRegionNPCObject getSceneRegionNpcByType(int type)
        {
            if (m_currentPart == null)
            {
                return null;
            }

            if (m_currentPart.characterData == null)
            {
                return null;
            }

            if (m_currentPart.characterData.regionNpcList.Count <= 0)
            {
                return null;
            }

            for (int i = m_currentPart.characterData.regionNpcList.Count, j = 0; j < i; j++)
            {
                if (m_currentPart.characterData.regionNpcList[j].regionType == type)
                {
                    return m_currentPart.characterData.regionNpcList[j];
                }
            }
            return null;
        }

        /// <summary>
        /// 返回当前场景ID
        /// </summary>
        /// <returns></returns>
        public int getCurrentScene()
        {
            // For a copy the id of its scene is returned, not the copy id. Before any scene, -1 is
            // returned.
            if (m_pCurrentBaseCopyConfigData != null)
            {
                if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY)
                {
                    CopyConfigData copyCfg = (CopyConfigData)m_pCurrentBaseCopyConfigData;
                    return copyCfg.getSceneID();
                }
                return m_pCurrentBaseCopyConfigData.getId();
            }
            return -1;
        }

        /// <summary>
        /// 返回当前场景类型
        /// </summary>
        /// <returns></returns>
        public int getCurrentSceneType()
        {
            // -1 before any scene.
            if (m_pCurrentBaseCopyConfigData != null)
            {
                return m_pCurrentBaseCopyConfigData.getType();
            }

            return -1;
        }

        /// <summary>
        /// 返回当前副本ID
        /// </summary>
        /// <returns></returns>
        public int getCurrentCopyID()
        {
            // -1 when the current config is not a copy.
            if (m_pCurrentBaseCopyConfigData != null)
            {
                CopyConfigData cfg = m_pCurrentBaseCopyConfigData as CopyConfigData;
                if (cfg != null)
                {
                    return cfg.getCopyID();
                }
            }

            return -1;
        }

        /// <summary>
        /// 返回当前副本类型
        /// </summary>
        /// <returns></returns>
        public int getCurrentCopyType()
        {
            if (m_pCurrentBaseCopyConfigData != null)
            {
                CopyConfigData cfg = m_pCurrentBaseCopyConfigData as CopyConfigData;
                if (cfg != null)
                {
                    return cfg.getCopyType();
                }
            }

            return -1;
        }


        /// <summary>
        /// 返回上一个场景ID
        /// </summary>
        /// <returns></returns>
        public int getLastScene()
        {
            // Same rules as getCurrentScene, applied to the previous config.
            if (m_pLastBaseCopyConfigData != null)
            {
                if (m_pLastBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY)
                {
                    CopyConfigData copyCfg = (CopyConfigData)m_pLastBaseCopyConfigData;
                    return copyCfg.getSceneID();
                }
                return m_pLastBaseCopyConfigData.getId();
            }

            return -1;
        }

        /// <summary>
        /// 返回上一个场景类型
        /// </summary>
        /// <returns></returns>
        public int getLastSceneType()
        {
            if (m_pLastBaseCopyConfigData != null)
            {
                return m_pLastBaseCopyConfigData.getType();
            }

            return -1;
        }

        /// <summary>
        /// 返回上个副本ID
        /// </summary>
        /// <returns></returns>
        public int getLastCopyID()
        {
            if (m_pLastBaseCopyConfigData != null)
            {
                CopyConfigData cfg = m_pLastBaseCopyConfigData as CopyConfigData;
                if (cfg != null)
                {
                    return cfg.getCopyID();
                }
            }

            return -1;
        }

        /// <summary>
        /// Chooses where a player spawns. In cities it uses the scene's born and main born points
        /// with random choice and jitter. In battles it picks a slot by battle type and sorts
        /// member ids so every client derives the same slot. Both outputs start at zero, and only
        /// the city path sets bornRotation.
        /// </summary>
        public void getPlayerBornPosition(ref Vector3 bornPosition, ref Vector3 bornRotation, int uid, int groupId, bool inCity, List<TeamMemberInfo> teamMemberList, List<ClientBandRoleInfo> bandMemberList, List<int> pkBandNPCList, bool bRandom = false)
        {
            bornPosition = Vector3.zero;
            bornRotation = Vector3.zero;

            if (inCity)
            {
                List<Transform> listPois = getSceneBornPositionList();
                List<Transform> listMainCityPois = getSceneMainBornPositionList();
                if (listPois == null || listPois.Count <= 0)
                {
                    // With no born points, the host keeps its current position.
                    bornPosition = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getPosition3();
                }
                else
                {
                    //场景初始化，无条件本地随机
                    if (uid == GameCommonInfo.MY_UID)
                    {
                        // The host uses a random main point in cities, or when asked for random
                        // placement.
                        if (bRandom || getCurrentSceneType() == BaseCopyConfigData.TYPE_CITY)
                        {
                            //增加主要出生点配置
                            if (listMainCityPois != null)
                            {
                                // The main born point list is used whenever it is non-null. With
                                // Count <= 1 this reads entry 0, so the list is expected to hold
                                // at least one entry.
                                if (listMainCityPois.Count <= 1)
                                {
                                    bornPosition = listMainCityPois[0].position;
                                    bornRotation = listMainCityPois[0].localEulerAngles;
                                }
                                else
                                {
                                    // Bounds 0 and Count - 1 are passed, for example 0 and 3 for
                                    // four points, and the result indexes the list directly.
                                    int randomIndex = UtilityFunction.rangeInt(0, listMainCityPois.Count - 1);
                                    bornPosition = listMainCityPois[randomIndex].position;
                                    bornRotation = listMainCityPois[randomIndex].localEulerAngles;
                                }
                            }
                            else if (listPois.Count <= 1)
                            {
                                bornPosition = listPois[0].position;
                                bornRotation = listPois[0].localEulerAngles;
                            }
                            else
                            {
                                int randomIndex = UtilityFunction.rangeInt(0, listPois.Count - 1);
                                bornPosition = listPois[randomIndex].position;
                                bornRotation = listPois[randomIndex].localEulerAngles;
                            }

                            // Random jitter of up to ±1.5 units on x and z, in steps of 0.001, so
                            // players do not stack on one point. For example, rangeInt returning
                            // 750 moves x by +0.75.
                            bornPosition.x += UtilityFunction.rangeInt(-1500, 1500) * 0.001f;
                            bornPosition.z += UtilityFunction.rangeInt(-1500, 1500) * 0.001f;
                            // The host's random placement ends here, skipping the per-uid handling
                            // below.
                            return;
                        }
                    }

                    // This path handles the host without random placement, other players with
                    // random placement, and uid <= 0 entries by list position.
                    if (uid > 0)
                    {
                        if (GameCommonInfo.MY_UID == uid)
                        {
                            if (listMainCityPois != null && listMainCityPois.Count > 0)
                            {
                                bornPosition = listMainCityPois[0].position;
                                bornRotation = listMainCityPois[0].localEulerAngles;
                            }
                            else
                            {
                                bornPosition = listPois[0].position;
                                bornRotation = listPois[0].localEulerAngles;
                            }
                        }
                        else
                        {
                            // Other players pick a random ordinary born point, never a main one.
                            int randomIndex = UtilityFunction.rangeInt(0, listPois.Count - 1);
                            bornPosition = listPois[randomIndex].position;
                            bornRotation = listPois[randomIndex].localEulerAngles;
                            if (getCurrentSceneType() == BaseCopyConfigData.TYPE_CITY)
                            {
                                // Other players in a city get ±2 units of jitter and, below, a
                                // random facing of 0..360 degrees.
                                bornPosition.x += UtilityFunction.rangeInt(-2000, 2000) * 0.001f;
                                bornPosition.z += UtilityFunction.rangeInt(-2000, 2000) * 0.001f;
                            }
                            else if (getCurrentSceneType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
                            {
                                // On islands the jitter for other players is wider, ±5 units.
                                bornPosition.x += UtilityFunction.rangeInt(-5000, 5000) * 0.001f;
                                bornPosition.z += UtilityFunction.rangeInt(-5000, 5000) * 0.001f;
                            }
                            // Every other player gets a random y rotation from 0 to 360 degrees,
                            // whatever the scene type.
                            bornRotation.y = UtilityFunction.rangeInt(0, 360);
                        }
                    }
                    else if (listPois.Count <= 1)
                    {
                        // Entries with a uid of 0 or less use the single point or a random one.
                        bornPosition = listPois[0].position;
                        bornRotation = listPois[0].localEulerAngles;
                    }
                    else
                    {
                        int randomIndex = UtilityFunction.rangeInt(0, listPois.Count - 1);
                        bornPosition = listPois[randomIndex].position;
                        bornRotation = listPois[randomIndex].localEulerAngles;

                    }
                }
            }
            else
            {
                BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
                // PK match spawns depend only on the group, and group 2 always takes the first 2P
                // point.
                if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH)
                {
                    if (groupId == 2)
                    {
                        bornPosition = getScene2PBornPositionAtPKMatch(0);
                    }
                    else
                    {
                        // Group 1 uses the part's 1P points for later parts or parts that place
                        // the player on start. Otherwise it uses the scene's own spawn list.
                        if (m_currentPart.partIndex > 0 || m_currentPart.locatePlayerOnStart)
                        {
                            bornPosition = getScene1PBornPositionAtPKMatch(0);
                        }
                        else
                        {
                            bornPosition = getSceneBornPosition(0);
                        }
                    }
                    return;
                }
                else if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE
                  || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE
                  || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP
                  || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
                {
                    // Team battles place each member by its sorted position among members of the
                    // same group. For example, group 1 ids 40, 12 and 25 sort to 12, 25, 40, so
                    // uid 25 takes born point 1.
                    if (teamMemberList == null)
                    {
                        Debug.LogError("teamMemberList is NULL");
                    }
                    if (teamMemberList != null && teamMemberList.Count > 0)
                    {
                        int n = teamMemberList.Count;
                        List<int> ids = new List<int>();
                        for (int i = 0; i < n; i++)
                        {
                            if (teamMemberList[i].groupid == groupId)
                            {
                                ids.Add(teamMemberList[i].charid);
                            }
                        }
                        // Ids are sorted so every client derives the same slot for the same
                        // member. A uid not found gives -1, which getSceneBornPosition and
                        // getSceneEnemyBornPosition turn into entry 0.
                        ids.Sort(UtilityFunction.compareInt);
                        int idx = ids.IndexOf(uid);
                        if (groupId == 2)
                        {
                            bornPosition = getSceneEnemyBornPosition(idx);
                        }
                        else
                        {
                            bornPosition = getSceneBornPosition(idx);
                        }
                        return;
                    }
                }
                else if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
                {
                    // The errors are logged only when both lists are null.
                    if (bandMemberList == null && pkBandNPCList == null)
                    {
                        if (bandMemberList == null)
                        {
                            Debug.LogError("bandMemberList is NULL");
                        }
                        if (pkBandNPCList == null)
                        {
                            Debug.LogError("pkBandNPCList is NULL");
                        }
                    }
                    // PK score uses every band member, without filtering by group.
                    if (bandMemberList != null && bandMemberList.Count > 0)
                    {
                        int n = bandMemberList.Count;
                        List<int> ids = new List<int>();
                        for (int i = 0; i < n; i++)
                        {
                            ids.Add(bandMemberList[i].charid);
                        }
                        ids.Sort(UtilityFunction.compareInt);
                        int idx = ids.IndexOf(uid);
                        if (groupId == 2)
                        {
                            bornPosition = getSceneEnemyBornPosition(idx);
                        }
                        else
                        {
                            bornPosition = getSceneBornPosition(idx);
                        }
                        return;
                    }
                    else if (pkBandNPCList != null && pkBandNPCList.Count > 0)
                    {
                        pkBandNPCList.Sort(UtilityFunction.compareInt);
                        // NPC members are matched by -uid, so entries in pkBandNPCList are
                        // compared against the negated uid. For example, uid -12 looks up 12.
                        int idx = pkBandNPCList.IndexOf(-uid);
                        if (groupId == 2)
                        {
                            bornPosition = getSceneEnemyBornPosition(idx);
                        }
                        else
                        {
                            bornPosition = getSceneBornPosition(idx);
                        }
                        return;
                    }
                }
                //防止上面取位置出现没有填充bornPosition的情况
                bornPosition = getSceneBornPosition(0);
            }
        }

        /// <summary>
        /// Places a pet behind a base position along x, so facing right puts the offset to the
        /// left. For example, base (10,0,0) facing right with radii 1 and 0.5 gives (8.5,0,0).
        /// </summary>
        public Vector3 getPetPlayerBornPositionDir2(Vector3 basePosition, bool faceRight, float baseRadius, float radius)
        {
            Vector3 dir = Vector3.right;
            if (!faceRight)
            {
                dir = Vector3.left;
            }
            //
            return basePosition - dir * (baseRadius + radius);
        }

        /// <summary>
        /// Null before any path finder exists. Otherwise the search uses the points set by the
        /// current scene, island mode or building.
        /// </summary>
        public List<Vector3> findPathPoints(Vector3 from, Vector3 to)
        {
            if (m_pathFinder != null)
            {
                return m_pathFinder.searchPath(from, to);
            }
            return null;
        }

        /// <summary>
        /// Searches over the given points instead of the ones set for the scene.
        /// </summary>
        public List<Vector3> findPathPoints(List<IPathPointData> pathPoints, Vector3 from, Vector3 to)
        {
            if (m_pathFinder != null)
            {
                return m_pathFinder.searchPath(pathPoints, from, to);
            }
            return null;
        }

        /// <summary>
        /// Returns 0 in copies and outside buildings.
        /// </summary>
        public int getCurrentBuildingType()
        {
            if (m_pCurrentBaseCopyConfigData != null && m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_COPY
                && m_currentBuildingConfig != null)
            {
                return m_currentBuildingConfig.getType();
            }
            return 0;
        }

        public SceneBuildingConfig getCurrentSceneBuildingConfig()
        {
            // Null in copies, whatever building was last set.
            if (m_pCurrentBaseCopyConfigData != null && m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_COPY)
            {
                return m_currentSceneBuildingConfig;
            }
            return null;
        }

        public SceneConfig getCurrentSceneConfig()
        {
            return m_currentSceneConfig;
        }

        public BaseCopyConfigData getCurrentBaseCopyConfigData()
        {
            return m_pCurrentBaseCopyConfigData;
        }

        public bool getSceneBuildingExitPoint(int buildingType, ref Vector3 point)
        {
            if (m_pCurrentBaseCopyConfigData != null && m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_COPY)
            {
                // Exit points come from the processor, and there are none in copies.
                return m_terrainItemProcessor.getSceneBuildingExitPoint(buildingType, ref point);
            }
            return false;
        }

        /// <summary>
        /// For example: off to on sets dirty, on to on sets dirty with the new height, on to off
        /// sets dirty, and off to off leaves it clean.
        /// </summary>
        public void updateBigSkillJumpZ(bool useJumpZ, float jumpZ)
        {
            if (m_currentPart == null)
            {
                return;
            }
            if (!(m_currentPart is CopyPartConfigData))
            {
                return;
            }

            CopyPartConfigData partConfig = m_currentPart as CopyPartConfigData;
            // The dirty flag is set whenever the flag changes, and also whenever it stays on, so a
            // new height is applied.
            partConfig.dynamicConstPlayerJumpZIsDirty = (partConfig.useDynamicConstPlayerJumpZ != useJumpZ || useJumpZ);

            partConfig.useDynamicConstPlayerJumpZ = useJumpZ;
            partConfig.dynamicConstPlayerJumpZ = jumpZ;
        }

        /// <summary>
        /// False outside copy parts. Otherwise the copy part's own flag is returned.
        /// </summary>
        public bool useCustomGroupConnections()
        {
            if (m_currentPart == null)
            {
                return false;
            }
            if (!(m_currentPart is CopyPartConfigData))
            {
                return false;
            }
            //
            return (m_currentPart as CopyPartConfigData).customGroupConnections;
        }

        public bool getCustomGroupAttackConnection(int groupA, int subGroupA, int groupB, int subGroupB, bool isSyncMode)
        {
            if (!useCustomGroupConnections())
            {
                return false;
            }

            return (m_currentPart as CopyPartConfigData).getGroupAttackConnection(groupA, subGroupA, groupB, subGroupB, isSyncMode);
        }

        public bool getCustomGroupSearchConnection(int groupA, int subGroupA, int groupB, int subGroupB, bool isSyncMode)
        {
            // A search connection also requires an attack connection.
            if (!useCustomGroupConnections())
            {
                return false;
            }

            if (getCustomGroupAttackConnection(groupA, subGroupA, groupB, subGroupB, isSyncMode))
            {
                return (m_currentPart as CopyPartConfigData).getGroupSearchConnection(groupA, subGroupA, groupB, subGroupB, isSyncMode);
            }
            return false;
        }

        /// <summary>
        /// Finds a scene trigger of the current part's copy terrain by id. Null entries are
        /// skipped, and a match that is not a SceneTriggerPoint gives null through the as-cast.
        /// </summary>
        public SceneTriggerPoint getSceneTriggerPoint(int triggerId)
        {
            if (m_currentPart != null)
            {
                CopyPartCharacterData copyData = m_currentPart.characterData as CopyPartCharacterData;
                if (copyData != null && copyData.sceneTriggerList.Count > 0)
                {
                    for (int i = copyData.sceneTriggerList.Count, j = 0; j < i; j++)
                    {
                        if (copyData.sceneTriggerList[j] == null)
                        {
                            continue;
                        }
                        if (copyData.sceneTriggerList[j].id == triggerId)
                        {
                            return copyData.sceneTriggerList[j] as SceneTriggerPoint;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as getSceneTriggerPoint, matching by name through compareName.
        /// </summary>
        public SceneTriggerPoint getSceneTriggerPointByName(string triggerName)
        {
            if (m_currentPart != null)
            {
                CopyPartCharacterData copyData = m_currentPart.characterData as CopyPartCharacterData;
                if (copyData != null && copyData.sceneTriggerList.Count > 0)
                {
                    for (int i = copyData.sceneTriggerList.Count, j = 0; j < i; j++)
                    {
                        if (copyData.sceneTriggerList[j] == null)
                        {
                            continue;
                        }
                        if (copyData.sceneTriggerList[j].compareName(triggerName))
                        {
                            return copyData.sceneTriggerList[j] as SceneTriggerPoint;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search over the special trigger list, by id.
        /// </summary>
        public SceneTriggerPoint getSceneSpecialTriggerPoint(int triggerId)
        {
            if (m_currentPart != null)
            {
                CopyPartCharacterData copyData = m_currentPart.characterData as CopyPartCharacterData;
                if (copyData != null && copyData.specialTriggerList.Count > 0)
                {
                    for (int i = copyData.specialTriggerList.Count, j = 0; j < i; j++)
                    {
                        if (copyData.specialTriggerList[j] == null)
                        {
                            continue;
                        }
                        if (copyData.specialTriggerList[j].id == triggerId)
                        {
                            return copyData.specialTriggerList[j] as SceneTriggerPoint;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search over the special trigger list, by name.
        /// </summary>
        public SceneTriggerPoint getSceneSpecialTriggerPointByName(string triggerName)
        {
            if (m_currentPart != null)
            {
                CopyPartCharacterData copyData = m_currentPart.characterData as CopyPartCharacterData;
                if (copyData != null && copyData.specialTriggerList.Count > 0)
                {
                    for (int i = copyData.specialTriggerList.Count, j = 0; j < i; j++)
                    {
                        if (copyData.specialTriggerList[j] == null)
                        {
                            continue;
                        }
                        if (copyData.specialTriggerList[j].compareName(triggerName))
                        {
                            return copyData.specialTriggerList[j] as SceneTriggerPoint;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Handles a tap. It casts a ray from the screen point, takes the first clickable role
        /// sprite, scene NPC or rob NPC, searches further along the ray when the first hit is not
        /// clickable, and sends the matching click notice chosen by tag.
        /// </summary>
        protected void processNearestMouseHit(Vector3 touchPosition, int layerMask = -1)
        {
            if (m_pCurrentBaseCopyConfigData == null)
            {
                return;
            }

            // Touches on or outside the screen edges are ignored.
            if (touchPosition.x <= 0)
            {
                return;
            }

            if (touchPosition.x >= Screen.width)
            {
                return;
            }

            if (touchPosition.y <= 0)
            {
                return;
            }

            if (touchPosition.y >= Screen.height)
            {
                return;
            }

            Ray ray = Camera.main.ScreenPointToRay(touchPosition);
            RaycastHit hit;

            // Only the first 100 units of the ray are tested.
            if (Physics.Raycast(ray, out hit, 100, layerMask))
            {
                object result = null;

                // A role sprite is found either on the collider itself or through a click agent
                // that points to one.
                RoleSpriteConfig config = hit.collider.GetComponent<RoleSpriteConfig>();
                if (config == null)
                {
                    RoleSpriteClickAgent agent = hit.collider.GetComponent<RoleSpriteClickAgent>();
                    if (agent != null)
                    {
                        config = agent.config;
                    }
                }
                if (config != null)
                {
                    if (config.allowClick)
                    {
                        result = config;
                    }
                }
                else
                {
                    SceneNPCObject sceneNpc = hit.collider.GetComponent<SceneNPCObject>();
                    if (sceneNpc != null)
                    {
                        if (sceneNpc.allowClick)
                        {
                            result = sceneNpc;
                        }
                    }
                    else
                    {
                        SceneRobNPCObject robNpc = hit.collider.GetComponent<SceneRobNPCObject>();
                        if (robNpc != null)
                        {
                            // Rob NPCs are taken without an allowClick check.
                            result = robNpc;
                        }
                    }
                }

                if (result == null)
                {
                    // When the first hit is not clickable, the search goes on 1 unit past the hit
                    // along the same ray.
                    result = searchNearestHit(hit.point + ray.direction, ray.direction, layerMask);
                }

                if (result != null)
                {
                    if (result is RoleSpriteConfig)
                    {
                        RoleSpriteConfig spriteConfig = result as RoleSpriteConfig;
                        // Role sprites are routed by their object's tag, and they are reported
                        // only when they are in m_terrainPlayers.
                        if (spriteConfig.gameObject.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_NPC))
                        {
                            if (m_terrainPlayers.ContainsKey(spriteConfig.uniqueID))
                            {
                                OnClickNpc(m_terrainPlayers[spriteConfig.uniqueID]);
                            }
                        }
                        else if (spriteConfig.gameObject.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_Monster))
                        {
                            if (m_terrainPlayers.ContainsKey(spriteConfig.uniqueID))
                            {
                                OnClickMonster(m_terrainPlayers[spriteConfig.uniqueID]);
                            }
                        }
                        else if (spriteConfig.gameObject.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_ScenePlayer) || spriteConfig.gameObject.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_HostPlayer))
                        {
                            // Tapping your own character does nothing.
                            if (spriteConfig.uniqueID != GameCommonInfo.MY_UID && m_terrainPlayers.ContainsKey(spriteConfig.uniqueID))
                            {
                                OnClickPlayer(m_terrainPlayers[spriteConfig.uniqueID]);
                            }
                        }
                    }
                    else if (result is ISceneNPCObject)
                    {
                        ISceneNPCObject npc = result as ISceneNPCObject;
                        // Static NPCs are reported only when their visual object carries the NPC
                        // tag.
                        if (npc.getVisualObject().CompareTag(GameCommonInfo.GAME_TAG_DEFINE_NPC))
                        {
                            OnClickStaticNpc(npc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks along a ray, stepping past each hit that cannot be clicked. It stops at terrain or
        /// navmesh, at a clickable role sprite or scene NPC, or after 100 units with no hit.
        /// </summary>
        protected object searchNearestHit(Vector3 sourcePos, Vector3 direction, int layerMask)
        {
            RaycastHit hit;
            if (Physics.Raycast(sourcePos, direction, out hit, 100, layerMask))
            {
                if (hit.collider.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_Terrain) || hit.collider.CompareTag(GameCommonInfo.GAME_TAG_DEFINE_NAVMESH))
                {
                    // Terrain or navmesh ends the search. A Vector3 result matches neither click
                    // branch below.
                    return hit.point;
                }
                else
                {
                    RoleSpriteConfig config = hit.collider.GetComponent<RoleSpriteConfig>();
                    if (config != null)
                    {
                        if (config.allowClick)
                        {
                            return config;
                        }
                    }
                    else
                    {
                        SceneNPCObject sceneNpc = hit.collider.GetComponent<SceneNPCObject>();
                        if (sceneNpc != null)
                        {
                            if (sceneNpc.allowClick)
                            {
                                return sceneNpc;
                            }
                        }
                    }
                    // Each step restarts 1 unit beyond the last hit, so the ray passes through
                    // colliders that cannot be clicked.
                    return searchNearestHit(hit.point + direction, direction, layerMask);
                }
            }

            return null;
        }

        /// <summary>
        /// Applies per-part player settings. Allowed keys are all keys except the forbidden ones,
        /// or the part's own list, or null when the part does not judge keys. Custom data is
        /// initialized, and copy parts also set 360-degree rotation and parkour.
        /// </summary>
        protected void processCurrentPartData(bool inCity)
        {
            IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            if (player == null)
            {
                return;
            }

            //
            if (m_currentPart != null)
            {
                if (m_currentPart.judgeUsingKey)
                {
                    if (m_currentPart.forbiddenKeys.Count > 0)
                    {
                        // Forbidden keys, when listed, take precedence over canOpUserKeys.
                        player.getFighter().setOptionalUserKeys(PlayerControlKeyCodeDefine.getOpUserKeysWithout(m_currentPart.forbiddenKeys));
                    }
                    else
                    {
                        player.getFighter().setOptionalUserKeys(m_currentPart.canOpUserKeys);
                    }
                }
                else
                {
                    player.getFighter().setOptionalUserKeys(null);
                }
            }

            //
            if (m_currentPart.getCustomPartData() is ISceneCustomPartData)
            {
                (m_currentPart.getCustomPartData() as ISceneCustomPartData).onInit();
            }

            //
            if (!inCity)
            {
                CopyPartConfigData partConfig = m_currentPart as CopyPartConfigData;
                if (partConfig != null)
                {
                    // Copy parts set 360-degree rotation each time they are entered.
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.ENABLE_ROTATION_360, partConfig.enableRotation360);
                }
                // Parkour setup runs only for copy parts, and processParkour ignores parts that
                // are not parkour parts.
                processParkour(player);
            }
        }

        /// <summary>
        /// Decides whether show time is needed for the entered part. Wait means show time or
        /// opening triggers are running and a callback completes entry later. Continue means the
        /// caller completes entry now.
        /// </summary>
        protected UIResult processCurrentPartShowTime(int sceneType)
        {
            // City-like scenes, team battles and secret copies skip show time entirely. Each step
            // below runs only while the result is still Undo.
            UIResult result = UIResult.Wait;
            // The result starts at Wait. These scene types set Continue, and the later checks are
            // then skipped.
            if (sceneType == BaseCopyConfigData.TYPE_CITY
                || sceneType == BaseCopyConfigData.TYPE_COPY_ISLAND
                || sceneType == BaseCopyConfigData.TYPE_BUILDING
                || sceneType == BaseCopyConfigData.TYPE_GANG)
            {
                result = UIResult.Continue;
            }

            if (result == UIResult.Wait)
            {
                BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
                if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE
                  || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE
                  || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP
                  || battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG)
                {
                    result = UIResult.Continue;
                }
            }

            if (result == UIResult.Wait)
            {
                int copyType = getCurrentCopyType();
                if (copyType == CopyDefine.COPY_TYPE_SECRET)
                {
                    result = UIResult.Continue;
                }
            }

            if (result == UIResult.Wait)
            {
                // In PK scene types the opponent's show time is forced. The opponent is the first
                // player of group 2, if any.
                bool isPk = sceneType == BaseCopyConfigData.TYPE_JJC
                    || sceneType == BaseCopyConfigData.TYPE_EXPEDITION
                    || sceneType == BaseCopyConfigData.TYPE_SHIP;
                //进入PK类场景时，对方此时没有加载出来，所以先这样用，以后可以改为多ShowTime事件的分别计数
                IPlayer myPlayer = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
                List<IPlayer> pkPlayers = null;
                if (isPk)
                {
                    pkPlayers = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerListByGroup(2);
                }
                
                // The host's show time runs first. Opening triggers start here only when no show
                // time was needed. Otherwise onPlayerShowTimeComplete starts them.
                result = processPlayerShowTime(myPlayer, pkPlayers != null && pkPlayers.Count > 0 ? pkPlayers[0] : null, isPk);
                if (result == UIResult.Continue)
                {
                    result = processPartOpeningTriggers(myPlayer);
                }
            }

            // Once show time is done here, the global counter is reset and the camera lock set
            // during loading is lifted.
            if (result == UIResult.Continue)
            {
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PLAYER_SHOWTIME, 0);
                CameraBase cam = Camera.main.GetComponent<CameraBase>();
                if (cam != null)
                {
                    cam.lockCameraType = SceneConfigEnums.CameraLockType.None;
                }
            }

            return result;
        }

        /// <summary>
        /// Starts every opening trigger of the current part with the host fighter. Returns Wait
        /// while they run and Continue when the part has none.
        /// </summary>
        protected UIResult processPartOpeningTriggers(IPlayer myPlayer)
        {
            if (m_currentPart != null && m_currentPart.openingTriggers.Count > 0)
            {
                int count = m_currentPart.openingTriggers.Count;
                // The counter is set to the full count before any trigger starts. That way a
                // trigger finishing synchronously cannot drive it to 0 early.
                m_opeingTriggerCount = count;
                for (int i = 0; i < count; i++)
                {
                    TriggerManager.instance.startTriggerWith(TriggerManager.TRIGGER_SRC_PHYSICAL,
                        m_currentPart.openingTriggers[i], 
                        myPlayer.getFighter(), 
                        onScenePartOpeingTriggerComplete,
                        null);
                }
                return UIResult.Wait;
            }
            else
            {
                return UIResult.Continue;
            }
        }

        protected void onScenePartOpeingTriggerComplete(SceneTriggerPoint point, object param)
        {
            // Each finished opening trigger decrements the counter. Completion fires when the last
            // one ends. The <= 0 test also covers extra callbacks.
            m_opeingTriggerCount--;
            if (m_opeingTriggerCount <= 0)
            {
                processShowTimeAllComplete();
            }
        }

        /// <summary>
        /// Only city scenes set up the city camera again with the scene regions.
        /// </summary>
        public void resetupCamera()
        {
            if (getCurrentSceneType() == BaseCopyConfigData.TYPE_CITY)
            {
                HostCityCamera cam = Camera.main.GetComponent<HostCityCamera>();
                if (null != cam)
                {
                    cam.setupCamera(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer(),
                       m_mainSceneConfig != null ? m_mainSceneConfig.regions : null, m_pCurrentBaseCopyConfigData);
                    cam.resetCamera();
                }
            }
        }

        /// <summary>
        /// 重置相机
        /// </summary>
        public void resetCamera()
        {
            // The camera lock is cleared before the reset.
            if (null != Camera.main)
            {
                HostCameraBase cam = Camera.main.GetComponent<HostCameraBase>();
                if (cam != null)
                {
                    cam.lockCameraType = SceneConfigEnums.CameraLockType.None;
                    cam.resetCamera();
                }
            }
        }

        /// <summary>
        /// Replaces the city camera on the main camera with a battle HostCamera, creating one with
        /// the city camera's defaults when needed, then sets up regions and resets it. Running
        /// triggers are stopped first.
        /// </summary>
        public void change2BattleCamera()
        {
            TriggerManager.instance.stopAll();

            HostCityCamera cityCam = Camera.main.GetComponent<HostCityCamera>();
            HostCamera battleCam = Camera.main.GetComponent<HostCamera>();
            // Already in battle camera mode.
            if (battleCam != null && cityCam == null)
            {
                return;
            }
            if (null == battleCam)
            {
                battleCam = Camera.main.gameObject.AddComponent<HostCamera>();
                // The new battle camera copies the city camera defaults, so the view does not
                // jump.
                battleCam.m_vDefaultDistance = cityCam.m_vDefaultDistance;
                battleCam.m_vDefaultFOV = cityCam.m_vDefaultFOV;
                battleCam.m_vDefaultOffset = cityCam.m_vDefaultOffset;
                battleCam.m_vDefaultRotation = cityCam.m_vDefaultRotation;
                battleCam.m_vDefaultColor = cityCam.m_vDefaultColor;
                battleCam.customDefaultValues = true;
            }

            if (null != cityCam)
            {
                cityCam.enabled = false; 
                cityCam.unsetupCamera();
                UIWrapperHelper.instance.destroy(cityCam, false, true);
            }

            if (null != battleCam)
            {
                battleCam.enabled = true;
                battleCam.setCameraRegion(m_mainSceneConfig != null ? m_mainSceneConfig.cameraRegion : null);
                battleCam.setupCamera(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer(),
                    m_mainSceneConfig != null ? m_mainSceneConfig.regions : null, m_pCurrentBaseCopyConfigData);
                battleCam.resetCamera();
            }
        }

        /// <summary>
        /// The reverse of change2BattleCamera. Ship scenes get a ShipSceneCamera and do not copy
        /// defaults.
        /// </summary>
        public void change2CityCamera()
        {
            TriggerManager.instance.stopAll();

            HostCamera battleCam = Camera.main.GetComponent<HostCamera>();
            HostCityCamera cityCam = Camera.main.GetComponent<HostCityCamera>();
            if (cityCam != null && battleCam == null)
            {
                return;
            }
            if (null == cityCam)
            {
                // Type 9 scenes use the ship camera and keep their own defaults.
                if (getCurrentSceneType() == BaseCopyConfigData.TYPE_SHIP)
                {
                    cityCam = Camera.main.gameObject.AddComponent<ShipSceneCamera>();
                }
                else
                {
                    cityCam = Camera.main.gameObject.AddComponent<HostCityCamera>();
                    cityCam.m_vDefaultDistance = battleCam.m_vDefaultDistance;
                    cityCam.m_vDefaultFOV = battleCam.m_vDefaultFOV;
                    cityCam.m_vDefaultOffset = battleCam.m_vDefaultOffset;
                    cityCam.m_vDefaultRotation = battleCam.m_vDefaultRotation;
                    cityCam.m_vDefaultColor = battleCam.m_vDefaultColor;
                    cityCam.customDefaultValues = true;
                }
            }

            if (null != battleCam)
            {
                battleCam.unsetupCamera();
                battleCam.enabled = false;
                UIWrapperHelper.instance.destroy(battleCam, false, true);
            }

            if (null != cityCam)
            {
                cityCam.enabled = true;
                cityCam.setCameraRegion(m_mainSceneConfig != null ? m_mainSceneConfig.cameraRegion : null);
                cityCam.setupCamera(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer(),
                    m_mainSceneConfig != null ? m_mainSceneConfig.regions : null, m_pCurrentBaseCopyConfigData);
                cityCam.resetCamera();
            }
        }

        /// <summary>
        /// Switches camera regions and path points between island mode and the normal scene.
        /// Opening needs an island scene with island regions. Closing needs island regions, and
        /// then restores follow mode on islands or the scene regions elsewhere.
        /// </summary>
        public void switchIslandMode(bool open, bool updateCamera = true)
        {
            if (m_mainSceneConfig == null)
            {
                return;
            }
            if (open)
            {
                if (getCurrentSceneType() != BaseCopyConfigData.TYPE_COPY_ISLAND)
                {
                    return;
                }

                if (m_mainSceneConfig.islandRegions.Count <= 0)
                {
                    return;
                }

                HostCameraBase camera = Camera.main.GetComponent<HostCameraBase>();
                if (camera != null)
                {
                    camera.deactiveFollowState(updateCamera);
                    camera.activeKeepFaceCamera();
                    camera.setCameraCtrlRegion(m_mainSceneConfig.islandRegions);
                }

                // The path finder must exist here, which holds once initTerrainInner has run.
                m_pathFinder.setupPathPoints(PathPointManager.getIslandPathPoints());
            }
            else
            {
                if (m_mainSceneConfig.islandRegions.Count <= 0)
                {
                    return;
                }
                HostCameraBase camera = Camera.main.GetComponent<HostCameraBase>();
                if (camera != null)
                {
                    if (getCurrentSceneType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
                    {
                        camera.deactiveKeepFaceCamera();
                        camera.activeFollowState(updateCamera);
                        camera.setCameraCtrlRegion(null);
                    }
                    else
                    {
                        camera.setCameraCtrlRegion(m_mainSceneConfig.regions);
                    }
                }
                m_pathFinder.setupPathPoints(PathPointManager.getPathPoints());
            }
        }

        /// <summary>
        /// 打开/关闭UI模式
        /// 将镜头与场景转换模式
        /// </summary>
        /// <param name="open"></param>
        /// <param name="pos"></param>
        public void switchUIMode(bool open, Vector3 pos)
        {
            // Moves the camera to a fixed position for a UI display and back. Opening saves the
            // position and disables the camera, and closing restores both.
            if (m_currentSceneConfig == null)
            {
                return;
            }

            HostCameraBase camera = Camera.main.GetComponent<HostCameraBase>();
            if (camera == null)
            {
                return;
            }

            if (open)
            {
                // Repeated opens are ignored, so the cached position is not overwritten.
                if (m_uiLockNow)
                {
                    return;
                }
                m_uiLockNow = true;
               
                // The position is restored on close.
                m_cachedUILockPos = camera.transform.position;
                camera.enabled = false;
                camera.transform.position = pos;
            }
            else
            {
                if (!m_uiLockNow)
                {
                    return;
                }
                m_uiLockNow = false;
                camera.transform.position = m_cachedUILockPos;
                camera.enabled = true;
            }
        }

        /// <summary>
        /// 打开/关闭UI模式
        /// 将镜头与场景转换模式
        /// </summary>
        /// <param name="open"></param>
        /// <param name="region"></param>
        public void switchUIMode(bool open, SceneRegionData region, UIWindowScene sceneScript)
        {
            // Switches the main camera to a UISceneCamera for a UI window scene and back. Opening
            // locks element updates, caches render settings and camera state, enables the UI
            // camera (bound to region when given), and hides effects, distance viewers, wind and
            // terrain. Closing undoes each step and destroys the UI camera.
            if (m_currentSceneConfig == null)
            {
                return;
            }

            // The city camera is preferred, then the battle camera. With neither, nothing happens.
            HostCameraBase camera = Camera.main.GetComponent<HostCityCamera>();
            if (camera == null)
            {
                camera = Camera.main.GetComponent<HostCamera>();
                if (camera == null)
                {
                    return;
                }
            }
            UISceneCamera UICamera = Camera.main.GetComponent<UISceneCamera>();
            if (open)
            {
                m_currentSceneConfig.setLockElementsUpdate(true);
                RenderSettingsManager.instance.cacheRenderSettings();
                if (sceneScript != null)
                {
                    sceneScript.applyRenderSettings();
                }
                // Camera state is cached once on open and restored on close.
                m_cachedCameraProps = true;
                m_cachedCameraPosition = camera.camera.transform.position;
                m_cachedCameraRotation = camera.camera.transform.localEulerAngles;
                m_cachedCameraisOrtho = camera.camera.isOrthoGraphic;
                camera.hideInnerEffects();
                camera.enabled = false;
                //
                if (UICamera == null)
                {
                    UICamera = Camera.main.gameObject.AddComponent<UISceneCamera>();
                }
                UICamera.camera.isOrthoGraphic = false;
                //
                UICamera.enabled = true;
                //
                if (region != null)
                {
                    UICamera.setIgnoreRegions(false);
                    UICamera.setupCamera(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer(),  m_pCurrentBaseCopyConfigData, region);
                    UICamera.setCurrentSceneRegion(region);
                }
                else
                {
                    UICamera.setIgnoreRegions(true);
                }
                //
                if (camera is CopyCamera)
                {
                    // With a copy camera, the host is shown while the UI camera is on and hidden
                    // again on close.
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().show();
                }
                //
                SeaWind sea = Camera.main.gameObject.GetComponent<SeaWind>();
                if (sea != null)
                {
                    sea.pauseWind();
                }
                //
                DistanceViewerManagerCenter.instance.hideDistanceViewers();
                hideTerrain();
            }
            else
            {
                showTerrain();
                RenderSettingsManager.instance.recoverRenderSettings();
                if (UICamera != null)
                {
                    UICamera.enabled = false;
                    //
                    if (region != null)
                    {
                        UICamera.setCurrentSceneRegion(null);
                        UICamera.setupCamera(ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer(), m_pCurrentBaseCopyConfigData);
                    }

                    UIWrapperHelper.instance.destroy(UICamera, false, true);
                    UICamera = null;
                }
                //
                if (m_cachedCameraProps)
                {
                    m_cachedCameraProps = false;
                    camera.camera.transform.position = m_cachedCameraPosition;
                    camera.camera.transform.localEulerAngles = m_cachedCameraRotation;
                    camera.camera.isOrthoGraphic = m_cachedCameraisOrtho;
                }
                camera.showInnerEffects();
                camera.enabled = true;
                if (camera is CopyCamera)
                {
                    ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().hide();
                }
                //
                DistanceViewerManagerCenter.instance.showDistanceViewers();
                //

                SeaWind sea = Camera.main.gameObject.GetComponent<SeaWind>();
                if (sea != null)
                {
                    sea.resumeWind();
                }

                m_currentSceneConfig.setLockElementsUpdate(false);
            }
        }

        /// <summary>
        /// Runs once the part is set up. It prepares custom data, then by scene type prepares
        /// battle data, switches camera for PK parts, sends the part-entered notice, and turns AI
        /// on in city, island and gang scenes.
        /// </summary>
        protected void processPartAllComplete()
        {
            int sceneType = getCurrentSceneType();
            // m_currentPart must be set here.
            if (m_currentPart.getCustomPartData() is ISceneCustomPartData)
            {
                (m_currentPart.getCustomPartData() as ISceneCustomPartData).onPrepared();
            }

            if (sceneType == BaseCopyConfigData.TYPE_COPY)
            {
                HostCameraBase cam = Camera.main.GetComponent<HostCameraBase>();
                if (cam != null && cam.getCurrentSceneRegion() != null)
                {
                    // In copies, the big-skill jump height follows the camera's current region, if
                    // there is one.
                    updateBigSkillJumpZ(cam.getCurrentSceneRegion().useBindBigSkillJumpZ, cam.getCurrentSceneRegion().bindBigSkillJumpZ);
                }
                ApplicationControllerCenter.getInstance().battleApplicationController().prepareBattleData(m_pCurrentBaseCopyConfigData);
                // partId, not partIndex, is passed as the part number here.
                notifyListenersEnterCopyPart(m_currentPart.partId, m_currentPart as CopyPartConfigData, CommonEnumDefine.SceneChangeType.None);
            }
            else if (sceneType == BaseCopyConfigData.TYPE_JJC
            || sceneType == BaseCopyConfigData.TYPE_EXPEDITION
            || sceneType == BaseCopyConfigData.TYPE_SHIP)
            {
                if (m_currentPart is CopyPartConfigData)
                {
                    // PK scene parts that are copy parts start a PK match battle with the battle
                    // camera. Other parts use the city camera.
                    change2BattleCamera();
                    ApplicationControllerCenter.getInstance().battleApplicationController().enterBattleByPartInScene(m_currentPart.partId,
                        m_currentPart as CopyPartConfigData);
                    ApplicationControllerCenter.getInstance().battleApplicationController().prepareBattleData(m_pCurrentBaseCopyConfigData);
                    notifyListenersEnterCopyPart(m_currentPart.partId, m_currentPart as CopyPartConfigData, CommonEnumDefine.SceneChangeType.None);
                }
                else
                {
                    change2CityCamera();
                    notifyListenersEnterCityPart(m_currentPart.partId, m_currentPart, CommonEnumDefine.SceneChangeType.None);
                }
            }
            else
            {
                notifyListenersEnterCityPart(m_currentPart.partId, m_currentPart, CommonEnumDefine.SceneChangeType.None);
                if (sceneType == BaseCopyConfigData.TYPE_CITY || sceneType == BaseCopyConfigData.TYPE_COPY_ISLAND || sceneType == BaseCopyConfigData.TYPE_GANG)
                {
                    ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
                }
            }
        }

        protected void processShowTimeAllComplete()
        {
            // Loading is still running, so onLoadAllComplete will call processAllComplete later.
            if (!m_loadingFlag)
            {
                // Runs the final step only when loading has already finished.
                processAllComplete();
            }
            // Clearing this flag before onLoadAllComplete arrives makes that call finish the work
            // itself.
            m_showTimeFlag = false;
            CameraBase cam = Camera.main.GetComponent<CameraBase>();
            if (cam != null)
            {
                cam.lockCameraType = SceneConfigEnums.CameraLockType.None;
            }
        }

        /// <summary>
        /// Loading and show time finish in either order. This flag pair makes processAllComplete
        /// run once, after whichever of the two finishes last.
        /// </summary>
        public void onLoadAllComplete()
        {
            // Show time is still running, so only clear the loading flag;
            // processShowTimeAllComplete will finish the work.
            if (m_showTimeFlag)
            {
                m_loadingFlag = false;
            }
            else
            {
                m_loadingFlag = false;
                processAllComplete();
            }
        }

        /// <summary>
        /// Final step once both loading and show time are done. It starts the held-back scene
        /// animations, then hands over control by scene type. Copies call prepareBattleStart on the
        /// first entry of part 1, and xiuxing and secret copies always do. Later entries only turn
        /// AI and keys back on.
        /// </summary>
        protected void processAllComplete()
        {
            if (m_cachedAnimatedSceneobjects != null && m_cachedAnimatedSceneobjects.Count > 0)
            {
                for (int i = m_cachedAnimatedSceneobjects.Count, j = 0; j < i; j++)
                {
                    m_cachedAnimatedSceneobjects[j].startMotion(m_cachedAnimatedSceneobjects[j].reverseOnStart);
                }
                m_cachedAnimatedSceneobjects.Clear();
            }

            if (getCurrentSceneType() == BaseCopyConfigData.TYPE_COPY)
            {
                if (getCurrentCopyType() == CopyDefine.COPY_TYPE_XIUXING || getCurrentCopyType() == CopyDefine.COPY_TYPE_SECRET)
                {
                    ApplicationControllerCenter.getInstance().battleApplicationController().prepareBattleStart(m_pCurrentBaseCopyConfigData);
                }
                else
                {
                    // 第一次进入时开画面
                    if (m_currentPart.partId == 1 && m_currentPart.getUseTime() <= 1)
                    {
                        // getUseTime counts the entries made through addUseTime, so a value of 1
                        // or less means this is the first entry.
                        ApplicationControllerCenter.getInstance().battleApplicationController().prepareBattleStart(m_pCurrentBaseCopyConfigData);
                    }
                    else
                    {
                        ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
                        ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
                    }
                }
            }
            else if (getCurrentSceneType() == BaseCopyConfigData.TYPE_JJC
             || getCurrentSceneType() == BaseCopyConfigData.TYPE_EXPEDITION
             || getCurrentSceneType() == BaseCopyConfigData.TYPE_SHIP)
            {
                // PK copy parts hand control to the battle start, so keys are not enabled here.
                if (m_currentPart is CopyPartConfigData)
                {
                    ApplicationControllerCenter.getInstance().battleApplicationController().prepareBattleStart(m_pCurrentBaseCopyConfigData);
                    //
                    return;
                }
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
            }
            else
            {
                ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
                ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
            }
        }

        /// <summary>
        /// Starts show time for the host and, in PK scenes, the opponent. With a script it stores
        /// the script count in PLAYER_SHOWTIME, starts the scripts with this controller as listener
        /// and returns Wait. Without one it moves players to born points and returns Continue.
        /// </summary>
        protected UIResult processPlayerShowTime(IPlayer myPlayer, IPlayer pkPlayer, bool forced = false)
        {
            // The script is fetched through m_currentPart before the null test below, so
            // m_currentPart must already be set here.
            ShowTimeActionScript script = m_currentPart.getShowTimeScript(forced);
            if (m_currentPart != null && script != null)
            {
                myPlayer.resetShowTime();
                ShowTimeActionScript pkPlayerScript = null;
                // One script for the host player, plus one more when a PK opponent also has a
                // script. The count is stored globally so onPlayerShowTimeComplete knows when all
                // have ended.
                int showTimeCount = 1;
                if (pkPlayer != null)
                {
                    pkPlayer.resetShowTime();

                    if (m_currentPart is CopyPartConfigData)
                    {
                        pkPlayerScript = (m_currentPart as CopyPartConfigData).getPKShowTimeScript(forced);
                        if (pkPlayerScript != null)
                        {
                            // For example, a host script plus an opponent script gives
                            // PLAYER_SHOWTIME 2, so two onPlayerShowTimeComplete calls are needed.
                            showTimeCount++;
                        }
                    }
                }
                
                
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PLAYER_SHOWTIME, showTimeCount);

                myPlayer.showTimeWith(script, this);
                m_currentPart.addShowTimeCount();
                //
               
                if (showTimeCount > 1)
                {
                    pkPlayer.showTimeWith(pkPlayerScript, this);
                    (m_currentPart as CopyPartConfigData).addPKShowTimeCount();
                }
                // Undo means show time is in progress and completion is driven by
                // onPlayerShowTimeComplete.
                return UIResult.Wait;
            }
            else
            {
                // With no show time, players are put straight onto the first friendly and enemy
                // spawn points when those exist.
                Vector3 pos = Vector3.zero;
                if (myPlayer != null && this.tryGetSceneBornPosition(ref pos,0))
                    myPlayer.setInitPosition3(pos);

                if (pkPlayer != null)
                {
                    pos = Vector3.zero;
                    if (this.tryGetSceneEnemyBornPosition(ref pos,0))
                        pkPlayer.setInitPosition3(pos);
                }
                return UIResult.Continue;
            }
        }

        /// <summary>
        /// For parkour parts, sets up the vehicle from the part config and puts the host into
        /// parkour with the part's speeds, range, behaviour and key.
        /// </summary>
        protected void processParkour(IPlayer myPlayer)
        {
            if (m_currentPart is ParkourCopyPartConfigData)
            {
                ParkourCopyPartConfigData partConfig = m_currentPart as ParkourCopyPartConfigData;
                ParkourCopyPartCharacterData partData = m_currentPart.characterData as ParkourCopyPartCharacterData;

                if (partData.vehicleObject != null)
                {
                    partData.vehicleObject.setJumpAvailable(partConfig.vehicleControl);
                    partData.vehicleObject.setMaxSlope(partConfig.maxSlope);
                    partData.vehicleObject.setFallSpeed(partConfig.vehicleFallSpeed);
                    partData.vehicleObject.activeVehicle();
                }

                Vector3 playerPos = myPlayer.getPosition3();

                ParkourData parkourData = new ParkourData();
                parkourData.forwardSpeed = partConfig.forwardSpeed;
                parkourData.moveSpeed = partConfig.moveSpeed;
                parkourData.rotateSpeed = partConfig.rotateSpeed;
                parkourData.vehicle = partData.vehicleObject;
                parkourData.moveRange = partConfig.moveOffsetRange;
                parkourData.behavior = partConfig.behavior;
                parkourData.key = partConfig.key;

                myPlayer.setInParkour(true, parkourData);
            }
        }

        /// <summary>
        /// Runs on each global timer tick. It handles taps by scene type, then every tenth frame
        /// switches music regions by the main player's position. It always returns true.
        /// </summary>
        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            // Buildings and in-city type 9 scenes use TouchAssist's touch position and layer mask.
            if (getCurrentSceneType() == BaseCopyConfigData.TYPE_BUILDING)
            {
                if (TouchAssist.instance != null)
                {
                    if (TouchAssist.instance.isTouched() && TouchAssist.isTouchAvailable())
                    {
                        processNearestMouseHit(TouchAssist.instance.getTouchPosition(), TouchAssist.instance.getTouchLayerMask());
                    }
                }
            }
            else if (getCurrentSceneType() == BaseCopyConfigData.TYPE_SHIP && GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
            {
                if (TouchAssist.instance != null)
                {
                    if (TouchAssist.instance.isTouched() && TouchAssist.isTouchAvailable())
                    {
                        processNearestMouseHit(TouchAssist.instance.getTouchPosition(), TouchAssist.instance.getTouchLayerMask());
                    }
                }
            }
            else if (getCurrentSceneType() == BaseCopyConfigData.TYPE_CITY
                || getCurrentSceneType() == BaseCopyConfigData.TYPE_GANG)
            {
                // City scenes react to mouse-up with only the host role layer.
                if (Input.GetMouseButtonUp(0) && TouchAssist.isTouchAvailable())
                {
                    processNearestMouseHit(Input.mousePosition, 1 << GameCommonInfo.GAME_LAYER_DEFINE_RoleHost);
                }
            }
            else if (getCurrentSceneType() == BaseCopyConfigData.TYPE_COPY_ISLAND)
            {
                if (Input.GetMouseButtonUp(0) && TouchAssist.isTouchAvailable())
                {
                    processNearestMouseHit(Input.mousePosition, 1 << GameCommonInfo.GAME_LAYER_DEFINE_RoleHost | 1 << GameCommonInfo.GAME_LAYER_DEFINE_Role);
                }
            }

			
			//音乐区域的背景音乐切换
            if (Time.frameCount % 10 == 0)
            {
                // For example, frame 120 runs the check and frames 121 to 129 do not.
                if (null != m_currentSceneConfig)
                {
                    if (m_pMainPlayer != null && m_currentSceneConfig.m_lMusicRegions.Count > 0)
                    {
                        curRg = null;
                        pos3 = m_pMainPlayer.getPosition3();
                        // Regions are searched again only after the player leaves the current
                        // region.
                        if (m_curSoundRegion == null || !m_curSoundRegion.containsPoint(pos3))
                        {
                            int n = m_currentSceneConfig.m_lMusicRegions.Count;
                            for (int i = 0; i < n; i++)
                            {
                                // The region just left is skipped in the search.
                                if (m_curSoundRegion == m_currentSceneConfig.m_lMusicRegions[i])
                                {
                                    continue;
                                }
                                if (m_currentSceneConfig.m_lMusicRegions[i].containsPoint(pos3))
                                {
                                    curRg = m_currentSceneConfig.m_lMusicRegions[i];
                                    break;
                                }
                            }

                            // Switching directly between two regions changes music without a fade.
                            // Entering from no region fades in.
                            if (m_curSoundRegion != null && curRg != null)
                            {
                                if (curRg.audioKeyTrigger)
                                {
                                    ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(getCurrentScene(),
                                                   AudioApplicationController.CHANGE_TRIGGER_BGM,
                                           curRg.audioKeyBuilding,
                                           curRg.audioKeyLanding);
                                }
                                else
                                {
                                    ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(curRg.audioKeySceneId, 
                                      curRg.audioKeyPart, 
                                      curRg.audioKeyBuilding, 
                                      curRg.audioKeyLanding);
                                }
                                m_curSoundRegion = curRg;
                            }
                            else if (curRg != null)
                            {
                                if (curRg.audioKeyTrigger)
                                {
                                    ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(getCurrentScene(),
                                                   AudioApplicationController.CHANGE_TRIGGER_BGM,
                                           curRg.audioKeyBuilding,
                                           curRg.audioKeyLanding, AudioPlayer.StartMode.FadeIn, AudioPlayer.StopMode.FadeOut, -1, -1, true);
                                }
                                else
                                {
                                    ApplicationControllerCenter.getInstance().audioApplicationController().playBGM(curRg.audioKeySceneId,
                                        curRg.audioKeyPart, 
                                        curRg.audioKeyBuilding, 
                                        curRg.audioKeyLanding, AudioPlayer.StartMode.FadeIn, AudioPlayer.StopMode.FadeOut, -1, -1, true);
                                }
                                m_curSoundRegion = curRg;
                            }
                            else if (m_curSoundRegion != null)
                            {
                                // Leaving every region stops the music of the region just left.
                                if (m_curSoundRegion.audioKeyTrigger)
                                {
                                    ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(getCurrentScene(),
                                                                                                                  AudioApplicationController.CHANGE_TRIGGER_BGM,
                                                                                                                  m_curSoundRegion.audioKeyBuilding,
                                                                                                                  m_curSoundRegion.audioKeyLanding,
                                                                                                                  AudioPlayer.StopMode.FadeOut,
                                                                                                                  false);
                                }
                                else
                                {
                                    ApplicationControllerCenter.getInstance().audioApplicationController().stopBGM(m_curSoundRegion.audioKeySceneId, 
                                                                                                               m_curSoundRegion.audioKeyPart,
                                                                                                               m_curSoundRegion.audioKeyBuilding,
                                                                                                               m_curSoundRegion.audioKeyLanding);
                                }

                                m_curSoundRegion = null;
                            }
                        }
                    }
                }
            }
            
            //
            return true;
        }

        /// <summary>
        /// While loading, each animated object is held once until processAllComplete starts it.
        /// Otherwise its motion starts at once.
        /// </summary>
        public void addCachedAniamtedSceneObject(SceneObject obj)
        {
            // While loading, motion is held back until processAllComplete starts it.
            if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.LOADING))
            {
                if (m_cachedAnimatedSceneobjects == null)
                {
                    m_cachedAnimatedSceneobjects = new List<SceneObject>();
                }
                if (!m_cachedAnimatedSceneobjects.Contains(obj))
                {
                    m_cachedAnimatedSceneobjects.Add(obj);
                }
            }
            else
            {
                obj.startMotion(obj.reverseOnStart);
            }
        }

        /// <summary>
        /// Removing a held object means its motion is not started later.
        /// </summary>
        public void removeCachedAniamtedSceneObject(SceneObject obj)
        {
            if (m_cachedAnimatedSceneobjects == null)
            {
                return;
            }
            if (m_cachedAnimatedSceneobjects.Contains(obj))
            {
                m_cachedAnimatedSceneobjects.Remove(obj);
            }
        }

        /// <summary>
        /// The player passed in is the one whose fighter starts the opening triggers after the last
        /// show time.
        /// </summary>
        public void onPlayerShowTimeComplete(IPlayer player)
        {
            // PLAYER_SHOWTIME holds how many show-time scripts are still playing. Each finished
            // script decrements it. Opening triggers start only once it reaches 0.
            int showTimeCount = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.PLAYER_SHOWTIME);
            showTimeCount--;
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PLAYER_SHOWTIME, showTimeCount);
            // The opening triggers start here, after the last show time. If the part has none,
            // completion runs at once; otherwise onScenePartOpeingTriggerComplete finishes it.
            if (showTimeCount <= 0 && processPartOpeningTriggers(player) == UIResult.Continue)
            {
                processShowTimeAllComplete();
            }
        }

        /// <summary>
        /// Turns a fighter's move into an EntityMove and sends SYNC_PLAYER_MOVE. Only the listed
        /// copy types, plus city, island and gang scenes, send moves.
        /// </summary>
        public void onFightPlayerMove(IFightPlayer fighter, Vector3 position, int param, int nMoveType = -1, int nParam1=0, int nParam2=0, int nParam3=0, int nRandom = 0)
        {
            if (m_pCurrentBaseCopyConfigData == null)
                return;
            if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY)
            {
                CopyConfigData cfg = m_pCurrentBaseCopyConfigData as CopyConfigData;
                if (cfg == null)
                {
                    return;
                }
                // Inside copies, only these copy types report movement for sync. Every other copy
                // type returns before a message is built.
                if (cfg.getCopyType() != CopyDefine.COPY_TYPE_TEAM_PVE 
                    && cfg.getCopyType() != CopyDefine.COPY_TYPE_TEAM_PVP 
                    && cfg.getCopyType() != CopyDefine.COPY_TYPE_TEAM_GVG 
                    && cfg.getCopyType() != CopyDefine.COPY_TYPE_WORLD_BOSS
                    && cfg.getCopyType() != CopyDefine.COPY_TYPE_DA_TI
                    && cfg.getCopyType() != CopyDefine.COPY_TYPE_TVT
                    && cfg.getCopyType() != CopyDefine.COPY_TYPE_GANG_BATTLE)
                {
                    return;
                }
            }
            else if (m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_CITY && 
                m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_COPY_ISLAND
                && m_pCurrentBaseCopyConfigData.getType() != BaseCopyConfigData.TYPE_GANG)
            {
                return;
            }

            EntityMove move = new EntityMove();
            // A move type of -1 means the caller left it open, so it is derived from the fighter's
            // state. Any state other than the four listed sends nothing.
            if (nMoveType == -1)
            {
                if (fighter.getState() == PlayerStateDefine.WALK)
                {
                    // When derived from state, walk maps to 1, boat move to 12, run to 2 and idle
                    // to 8.
                    move.move_type = 1;
                }
                else if (fighter.getState() == PlayerStateDefine.BOAT_MOVE)
                {
                    move.move_type = 12;
                }
                else if (fighter.getState() == PlayerStateDefine.RUN)
                {
                    move.move_type = 2;
                }
                else if (fighter.getState() == PlayerStateDefine.IDLE)
                {
                    move.move_type = 8;
                }
                else
                {
                    return;
                }
            }
            else
            {
                move.move_type = nMoveType;
            }

            if (m_pCurrentBaseCopyConfigData.getType() == BaseCopyConfigData.TYPE_COPY)
            {
                // While the fighter is in big-skill mode, these move types are dropped so they are
                // not sent during the skill. Only an explicit nMoveType is checked here; a type
                // derived from state passes through.
                if (fighter.getPlayerDataMediator().getBigSkillMode())
                {
                    //不在大招期间发一些无用消息
                    if (nMoveType == EntityMove_MoveType.MOVE_TYPE_MOVE_TO
                      || nMoveType == EntityMove_MoveType.MOVE_TYPE_SYNC_WALK
                      || nMoveType == EntityMove_MoveType.MOVE_TYPE_SYNC_JUMP
                      || nMoveType == EntityMove_MoveType.MOVE_TYPE_SYNC_IDLE_POSITION
                      || nMoveType == EntityMove_MoveType.MOVE_TYPE_SCENE_REMOVE
                      || nMoveType == EntityMove_MoveType.MOVE_TYPE_TO_GROUND
                      || nMoveType == 24)
                    {
                        return;
                    }
                }
            }

            // Zero means "not given", so the params keep whatever EntityMove defaults to instead
            // of being overwritten with 0.
            if (nParam1 != 0)
            {
                move.param1 = nParam1;
            }
            if (nParam2 != 0)
            {
                move.param2 = nParam2;
            }
            if (nParam3 != 0)
            {
                move.param3 = nParam3;
            }
            move.entity_id = fighter.getID();

            // Positions go to the server as integers in thousandths, rounded toward positive
            // infinity. For example, x = 1.2345 gives 1235 and x = -1.2345 gives -1234.
            move.dest_x = Mathf.CeilToInt(position.x * 1000);
            move.dest_y = Mathf.CeilToInt(position.y * 1000);
            move.dest_z = Mathf.CeilToInt(position.z * 1000);
            move.keycode = param;
            // The global timer frame count goes with each move.
            move.framecount = GlobalTimer.frameCount;

            // A positive nRandom from the caller wins. Otherwise the fighter's own random index is
            // sent, so both ends can replay the same roll.
            if (nRandom > 0)
            {
                move.random = nRandom;
            }
            else
            {
                move.random = fighter.getPlayerDataMediator().getRandomIndex();
            }

            // The fighter state at the time of the last sent move is remembered in this field.
            lastMoveState = fighter.getState();

            ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", move);
        }

        /// <summary>
        /// Passes the host position to every ground mesh of the main scene. The main scene config
        /// must already exist.
        /// </summary>
        public void onHostPlayerMove(Vector3 position)
        {
            // Each ground mesh of the main scene is given the host position.
            groudns = m_mainSceneConfig.m_lGrounds;
            nGroundCont = groudns.Count;
            for (int i = 0; i < nGroundCont; i++)
            {
                if (null != groudns[i])
                {
                    groudns[i].hostPosition = position;
                }
            }
        }

        /// <summary>
        /// Scene types (getCurrentSceneType) of the boss and wanted scenes, where the AI keeps
        /// attacking. They follow the types BaseCopyConfigData and CommonHead name (up to 13).
        /// </summary>
        public const int SCENE_TYPE_MULTI_BOSS = 14;
        public const int SCENE_TYPE_TEAM_BOSS = 15;
        public const int SCENE_TYPE_WANTED = 16;
    }
}

/*
 * Builds the game's characters (players, NPCs, monsters, pets, dummy display figures and scene NPC
 * objects) and keeps the memory-bounded caches their models and animations come from. Most
 * creation methods fill a fresh RoleData, attach its role config from ConfigDataManagerCenter,
 * wrap it in an SPlayer and start its default behavior. The async variants pass the request to the
 * dynamic load controller, with onCreatePlayerWithDataAsyncLoadComplete as the completion handler.
 * Prefabs sit in m_nModelPrefab with insertion order in m_lModelPrefabs, clips in m_playerAniMap
 * per career, and released instances in m_playerObjectPool; prefabs and pooled instances are
 * capped by limits that depend on the memory level and the IN_CITY state. doInitialize must run
 * before the prefab cache methods, since it creates the three collections they use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.item;
using com.bridano.v2.skill;
using CyviDor;

using HighlightingSystem;
using Object = UnityEngine.Object;

namespace CyviDor
{
public partial class PlayerApplicationController : IApplicationController, IPlayerApplicationController
{
    /// <summary>
    /// Cache limits come in pairs: the CITY_ value applies while the IN_CITY global state is set,
    /// the COPY_ value otherwise. The city prefab and model limits apply only at the highest memory
    /// levels; the getters below cut lower levels to 1 or 5.
    /// </summary>
    public const int CITY_MAX_PREFAB_CACHE = 15;
    public const int COPY_MAX_PREFAB_CACHE = 10;
    public const int CITY_MAX_MODEL_CACHE = 15;
	public const int COPY_MAX_MODEL_CACHE = 10;
    public const int CITY_MAX_MODEL_KEY_CACHE = 5;
    public const int COPY_MAX_MODEL_KEY_CACHE = 1;
    public const int CITY_MAX_MODEL_INSTANCE_CACHE = 10;
    public const int COPY_MAX_MODEL_INSTANCE_CACHE = 20;

    #region -------------  模型资源缓存  -------------

    // 玩家的模型表
    private Dictionary<int, Object> m_nModelPrefab;

    // 记录prefab列表
    private List<int> m_lModelPrefabs;

    /// <summary>
    /// Model IDs cached for a role config ID strictly between 0 and MAX_CAREER, recorded so
    /// clearMainPlayerPrefabCache can drop just those prefabs and leave the rest cached.
    /// </summary>
    private List<int> m_lMainPlayerModels;

    /// <summary>
    /// Animation clips per career: the outer key is the career passed to getPlayerAnimationClip,
    /// the inner key the clip name. Filled lazily by loadPlayerAnimationClip and emptied by
    /// clearPrefabCache.
    /// </summary>
    private Dictionary<int, Dictionary<string, AnimationClip>> m_playerAniMap = new Dictionary<int, Dictionary<string, AnimationClip>>();

    /// <summary>
    /// Pool of deactivated model instances, grouped by model ID and then by a caller-supplied key.
    /// It is created with the controller, so it can be used before doInitialize, and
    /// clearPrefabCache does not touch it.
    /// </summary>
    private PlayerObjectPoolCollections m_playerObjectPool = new PlayerObjectPoolCollections();

	// 根据游戏画质和玩家当前所处场景来返回缓存角色资源个数
	public static int getMaxPrefabCacheCount()
	{
		// Example: in a city, nMemoryLevel 0 or 1 keeps one prefab, 2 or 3 keep five, and higher
		// levels keep CITY_MAX_PREFAB_CACHE (15). Outside a city the memory level is ignored and
		// COPY_MAX_PREFAB_CACHE (10) applies.
		if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
		{
			if((int)GameCommonInfo.nMemoryLevel <= 1)
			{
				return 1;
			}
			else if((int)GameCommonInfo.nMemoryLevel <= 3)
			{
				return 5;
			}
			else
			{
				return CITY_MAX_PREFAB_CACHE;
			}
		}
		return COPY_MAX_PREFAB_CACHE;
	}

	//根据游戏画质和玩家当前所处场景来返回缓存的角色资源个数
	public static int getMaxModelCacheCount()
	{
		// Limits how many distinct model IDs PlayerObjectPoolCollections keeps pooled instances
		// for. The thresholds mirror getMaxPrefabCacheCount: nMemoryLevel 3 in a city gives 5, and
		// any level outside a city gives 10.
		if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
		{
			if((int)GameCommonInfo.nMemoryLevel <= 1)
			{
				return 1;
			}
			else if((int)GameCommonInfo.nMemoryLevel <= 3)
			{
				return 5;
			}
			else
			{
				return CITY_MAX_MODEL_CACHE;
			}
		}
		return COPY_MAX_MODEL_CACHE;
	}
	// 根据游戏画质和玩家当前所处场景，高模骑乘和模型配置来返回缓存的角色资源配置Key个数
	public static int getMaxModelKeyCacheCount(int nModel)
	{
		// Limits how many distinct keys one model's PlayerObjectPool keeps. Only role-suit models
		// in a city get more than one key: 1, 3 or 5 by memory level. Every other model, and every
		// model outside a city, keeps a single key, so pooling an instance under a new key
		// destroys the instances held under the previous one.
		if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
		{
			if(ConfigDataManagerCenter.isRoleSuitModel(nModel))
			{
				if((int)GameCommonInfo.nMemoryLevel <= 1)
				{
					return 1;
				}
				else if((int)GameCommonInfo.nMemoryLevel <= 3)
				{
					return 3;
				}
				else 
				{
					return CITY_MAX_MODEL_KEY_CACHE;
				}
			}
			return 1;
		}
		return 1;
	}
	// 根据游戏画质和玩家当前所处场景来返回缓存的角色资源个数
	public static int getMaxModelInstanceCacheCount()
	{	
		// Caps the pooled instances per key inside a PlayerObjectPool. Unlike the other limits it
		// ignores memory level, giving 10 in a city and 20 elsewhere.
		if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
		{
			return CITY_MAX_MODEL_INSTANCE_CACHE;
		}
		return COPY_MAX_MODEL_INSTANCE_CACHE;
	}
	// 索引出第1个非高模骑乘(包含坐骑或翅膀)的模型
	public static int indexOfFirstNotRoleSuitModel(List<int> nModels)
	{
		// Returns -1 both for an empty list and when every entry is a role-suit model. Example:
		// for models [a, b, c] where only a is a role-suit model, the loop stops at b and returns
		// 1.
		if(nModels.Count <= 0)
		{
			return -1;
		}
		for(int i = 0, imax = nModels.Count; i < imax; ++i)
		{
			if(!ConfigDataManagerCenter.isRoleSuitModel(nModels[i]))
			{
				return i;
			}
		}
		return  -1;
	}
    #endregion
    // 创建3种角色
    // key==怪物服务器ID / NPC表的ID / 角色表职业ID
    // group 怪物的分组信息 如果是小队怪）召唤怪 阵营是1
    // defaultBehavior 表示刚创建的角色默认状态是什么
    // subType 表示地图上物件的小类型 如果非物件为非 COPYITEM_NONE
    protected IPlayer createPlayerCommon(int uniqueID, int key, RoleData.RoleType type, int nSceneType, int nSceneMoveType, int group = 0, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, int subGroup = 0)
    {
        // Common synchronous path: uniqueID, group IDs, config ID and sub type are set before
        // createPlayerWithData runs. That method looks up the role config by this config ID, so
        // setConfigID must come first.
        RoleData player = new RoleData(type);
        player.uniqueID = uniqueID;
        player.groupID = group;
        player.subGroupID = subGroup;
        player.setConfigID(key);//new add 写前端配置ID
        player.setSubType(subType);//new add

        return createPlayerWithData(player, nSceneType, nSceneMoveType, defaultBehavior);
    }

    protected void createPlayerCommonAsync(int uniqueID, int ownerId, int key, RoleData.RoleType type, int nSceneType, int nSceneMoveType, string asyncKey, int group = 0, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, int subGroup = 0, UIStatic.UIDelegate<CreatePlayerAsyncVO, IPlayer> callback = null, object param = null)
    {
        // Same RoleData setup as createPlayerCommon plus the owner ID. createPlayerWithDataAsync
        // reads that ID to decide whether the role is queued as a follower of the local player.
        RoleData player = new RoleData(type);
        player.uniqueID = uniqueID;
        player.groupID = group;
        player.subGroupID = subGroup;
        player.setConfigID(key);//new add
        player.setSubType(subType);//new add

        player.setOwnerId(ownerId);
        createPlayerWithDataAsync(player, nSceneType, nSceneMoveType, asyncKey, defaultBehavior, callback, param);
    }

    /**
     * 根据已有模型创建角色
    */
    public IPlayer createPlayerCommonWithGameobject(GameObject obj, RoleData.RoleType type, int nSceneType, int nSceneMoveType, int defaultBehavior = 1, int realModelId = -1)
    {
        // Rebuilds role data from the RoleSpriteConfig already on obj, so obj must carry that
        // component. realModelId overrides the model only when it is not -1. After the SPlayer is
        // built around obj, current HP and MP are set from getHP and getMP, the HP is saved as
        // last HP, and SP is set to zero.
        RoleSpriteConfig config = obj.GetComponent<RoleSpriteConfig>();
        
        RoleData data = new RoleData(type);
        data.uniqueID = config.uniqueID;
        data.groupID = config.groupID;
        data.subGroupID = config.subGroupID;
        data.setConfigID(config.configID);
        data.setSubType(config.subType);
        data.setNpcID(config.npcID);

        BaseConfigData configData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, config.configID);
        data.setConfigData(configData);
        if (realModelId != -1)
        {
            data.m_realModelID = realModelId;
        }
        IPlayer player = null;
        player = new SPlayer(data, nSceneType, nSceneMoveType, obj);
        int nHp = data.getHP();
        data.setCurrentHP(nHp);
        data.saveLastHP();
        data.setCurrentMP(data.getMP());
        data.setCurrentSP(0f);
        
        return player;
    }

    public IPlayer createPlayerWithKey(int key, int nSceneType, int nSceneMoveType, int defaultBehavior = 1, RoleData.RoleType type = RoleData.RoleType.TYPE_DUMMY, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON)
    {
        // The counter is read and then lowered by one (post-decrement), so consecutive calls get
        // distinct IDs counting downward. Example: a counter at -10 gives -10 to this call and -11
        // to the next.
        return createPlayerCommon(GenerateAutoIDDefine.ms_autoRoleID--, key, type, nSceneType, nSceneMoveType, 0, defaultBehavior, subType);
    }

    public void createPlayerWithKeyAsync(int owenerId, int key, int nSceneType, int nSceneMoveType, string asyncKey, int defaultBehavior = 1, RoleData.RoleType type = RoleData.RoleType.TYPE_DUMMY, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, UIStatic.UIDelegate<CreatePlayerAsyncVO, IPlayer> callback = null, object param = null)
    {
        // Takes its ID from the same descending counter as createPlayerWithKey; the result arrives
        // through callback instead of a return value.
        createPlayerCommonAsync(GenerateAutoIDDefine.ms_autoRoleID--, owenerId, key, type, nSceneType, nSceneMoveType, asyncKey, 0, defaultBehavior, subType, 0, callback, param);
    }

    public IPlayer createPlayerWithData(RoleData data, int nSceneType, int nSceneMoveType, int defaultBehavior = 1)
    {
        // The role config is looked up by data's config ID, so callers must set that ID
        // beforehand. The default behavior starts at once, with true as the second argument.
        BaseConfigData configData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, data.getConfigID());
        data.setConfigData(configData);
        
        IPlayer player = null;
        player = new SPlayer(data, nSceneType, nSceneMoveType);
        
        player.playBehavior(defaultBehavior, true);
        return player;
    }

    public void createPlayerWithDataAsync(RoleData data, int nSceneType, int nSceneMoveType, string asyncKey, int defaultBehavior = 1, UIStatic.UIDelegate<CreatePlayerAsyncVO, IPlayer> callback = null, object param = null)
    {
        // The body model comes from getRealModelIDByScene. In boat scenes an extra vehicle model
        // is written into wingModel by move type: 0 gives the boat model, 2 the airship and 1 the
        // car. Any other scene or move type leaves wingModel at 0.
        int nModel = data.getRealModelIDByScene();
        int wingModel = 0;
        if (nSceneType == GameCommonInfo.SCENE_TYPE_BOAT)
        {
            if (nSceneMoveType == 0)
            {
                data.getBoatModel(ref wingModel);//不乘坐船，宝箱传送门等
            }
            else if (nSceneMoveType == 2)
            {
                data.getAirshipModel(ref wingModel);
            }
            else if (nSceneMoveType == 1)
            {
                data.getCarModel(ref wingModel);
            }
        }
        // Roles whose owner ID equals MY_UID go to the follow-player queue and all others to the
        // general queue. Both receive the caller's callback and param and
        // onCreatePlayerWithDataAsyncLoadComplete as the completion handler.
        if (data.getOwnerId() == GameCommonInfo.MY_UID)
        {
            ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().addDynamicCreateFollowPlayer(nModel, wingModel, data, nSceneType, nSceneMoveType, asyncKey, defaultBehavior, callback, param, this.onCreatePlayerWithDataAsyncLoadComplete);
        }
        else
        {
            ApplicationControllerCenter.getInstance().dynamicLoadApplicationcontroller().addDynamicCreatePlayer(nModel, wingModel, data, nSceneType, nSceneMoveType, asyncKey, defaultBehavior, callback, param, this.onCreatePlayerWithDataAsyncLoadComplete);
        }
    }

    protected void onCreatePlayerWithDataAsyncLoadComplete(CreatePlayerAsyncVO vo)
    {
        // A load that produced no GameObject ends here without creating a player, and
        // createCallback is not invoked. Callers waiting on the callback are therefore not told
        // about the failure.
        if (vo.go == null)
        {
            return;
        }
        RoleSpriteConfig config = vo.go.GetComponent<RoleSpriteConfig>();
        if (config != null)
        {

            // The role's IDs are written onto the loaded object's RoleSpriteConfig. This keeps the
            // object consistent with its RoleData for code that reads these fields back from the
            // component, as createPlayerCommonWithGameobject does.
            config.uniqueID = vo.roleData.uniqueID;
            config.groupID = vo.roleData.groupID;
            config.subGroupID = vo.roleData.subGroupID;
        }

        // The role config is attached at completion, as in createPlayerWithData. The SPlayer then
        // wraps the loaded object, and the callback receives both the request and the new player.
        BaseConfigData configData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, vo.roleData.getConfigID());
        vo.roleData.setConfigData(configData);

        IPlayer player = null;
        player = new SPlayer(vo.roleData, vo.sceneType, vo.sceneMoveType, vo.go);

        player.playBehavior(vo.defaultBehavior, true);
        
        if (vo.createCallback != null)
        {
            vo.createCallback(vo, player);
        }
    }

    public IPlayer createDisplayPlayer(RoleData data, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER)
    {
        // A new dummy RoleData is filled from data's fields rather than using data itself. The
        // display figure gets its own role type and sub type while showing the same name, avatars,
        // weapon and gang. It is placed in the convert scene type and marked as a dummy before its
        // behavior starts.
        RoleData player = new RoleData(RoleData.RoleType.TYPE_DUMMY);
        player.uniqueID = data.uniqueID;     //临时设置一个
        player.groupID = data.groupID;
        player.subGroupID = data.subGroupID;
        player.setConfigID(data.getConfigID());
        player.setSubType(subType);
        player.setConfigData(data.getRoleConfig());
        player.setNpcID(data.getNpcID());
        player.setName(data.getName());
        player.setAvatarList(data.getAvatarList());
        player.weaponid = data.weaponid;
        player.setGangID(data.getGangID());
        player.setGangName(data.getGangName());
        player.setGangJob(data.getGangJob());
        IPlayer pl = null;
        pl = new SPlayer(player, GameCommonInfo.SCENE_TYPE_CONYERT, GameCommonInfo.ROLE_ON_CONVERT_SCENE_MOVE);

        pl.asDummy(true);
        pl.playBehavior(defaultBehavior, true);

        return pl;
    }

    public IPlayer createDisplayPlayerWithGameObject(GameObject go, RoleData data, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER)
    {
        // Same field set as createDisplayPlayer, but wraps an existing GameObject. A null go
        // returns null before any role data is built.
        if (go != null)
        {
            RoleData player = new RoleData(RoleData.RoleType.TYPE_DUMMY);
            player.uniqueID = data.uniqueID;     //临时设置一个
            player.groupID = data.groupID;
            player.subGroupID = data.subGroupID;
            player.setConfigID(data.getConfigID());
            player.setSubType(subType);
            player.setConfigData(data.getRoleConfig());
            player.setNpcID(data.getNpcID());
            player.setName(data.getName());
            player.setAvatarList(data.getAvatarList());
            player.weaponid = data.weaponid;
            player.setGangID(data.getGangID());
            player.setGangName(data.getGangName());
            player.setGangJob(data.getGangJob());
            IPlayer pl = null;
            pl = new SPlayer(player, GameCommonInfo.SCENE_TYPE_CONYERT, GameCommonInfo.ROLE_ON_CONVERT_SCENE_MOVE, go);

            pl.asDummy(true);
            pl.playBehavior(defaultBehavior, true);

            return pl;
        }
        return null;
    }

    public IPlayer createNPC(int uniqueID, int key)
    {
        // key is an NPC table ID, and the role is built from that NPC's role ID. A missing NPC
        // entry returns null before anything is created; the NPC config and NPC ID are attached
        // only after creation.
        NPCConfigData npcData = (ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_NPC, key) as NPCConfigData);
        if (npcData == null)
        {
            return null;
        }
        IPlayer player = createPlayerCommon(uniqueID, npcData.getRoleID(), RoleData.RoleType.TYPE_NPC, 1, GameCommonInfo.ROLE_ON_COPY_SCENE_MOVE, 0, 1);
     
        player.setNpcConfig(npcData);
        player.asDummy(true);   // NPC的状态是根据动画来控制的

        player.getRoleData().setNpcID(npcData.getId());
        return player;
    }

    public IPlayer createNPCPlayer(RoleData data, int defaultBehavior = 1)
    {
        // Loads the model synchronously from the path of data's scene model; if that fails,
        // nothing is created and null is returned. Unlike createDisplayPlayer, the new data keeps
        // data's own sub type, uses role type NPC and does not copy gang fields.
        GameObject go = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getModelPath(data.getRealModelIDByScene()), string.Empty, true, false, false);
        if (go != null)
        {
            RoleData player = new RoleData(RoleData.RoleType.TYPE_NPC);
            player.uniqueID = data.uniqueID;     //临时设置一个
            player.groupID = data.groupID;
            player.subGroupID = data.subGroupID;
            player.setConfigID(data.getConfigID());
            player.setSubType(data.getSubType());
            player.setConfigData(data.getRoleConfig());
            player.setNpcID(data.getNpcID());
            player.setName(data.getName());
            player.setAvatarList(data.getAvatarList());
            player.weaponid = data.weaponid;
            IPlayer pl = null;
            pl = new SPlayer(player, GameCommonInfo.SCENE_TYPE_CONYERT, GameCommonInfo.ROLE_ON_CONVERT_SCENE_MOVE, go);

            pl.asDummy(true);   // NPC的状态是根据动画来控制的
            pl.playBehavior(defaultBehavior, true);

            return pl;
        }
        return null;
    }

    public ISceneNPCObject createNPC(int npcId)
    {
        // Builds a scene NPC object rather than an IPlayer. It returns null when the NPC entry is
        // missing, when its resource list is null or empty, or when its type matches none of the
        // switch cases, because only those cases create an object.
        NPCConfigData npcConfig = (ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_NPC, npcId) as NPCConfigData);
        if (npcConfig == null)
        {
            return null;
        }
        List<NPCConfigData.NPCResData> resData = npcConfig.getResList();
        if (resData == null || resData.Count <= 0)
        {
            return null;
        }

        ISceneNPCObject npcObject = null;
        switch (npcConfig.getType())
        {
            case 112:
            case 114:
            case 115:
            case 102:
            case 103:
            case 8:
                {
                    // For these types a TreasureNPCObject is created with no parent and gets a
                    // child trigger area named after the NPC ID. hideAfterOpen is set for two of
                    // the types. The same area serves as both enter and leave area, and its
                    // BoxCollider is a trigger, so it reports overlaps without blocking movement.
                    npcObject = NGUITools.AddChild<TreasureNPCObject>(null);
                    (npcObject as TreasureNPCObject).hideAfterOpen = (npcConfig.getType() == 112 || npcConfig.getType() == 114);
                    npcObject.getVisualObject().name = StringUtils.combine("NPC_", npcId.ToString());

                    SceneTriggerArea sceneArea = NGUITools.AddChild<SceneTriggerArea>(npcObject.getVisualObject());
                    sceneArea.name = StringUtils.combine("NPC_Area_", npcId.ToString());

                    BoxCollider bc = sceneArea.gameObject.AddComponent<BoxCollider>();
                    bc.isTrigger = true;

                    npcObject.setEnterArea(sceneArea);
                    npcObject.setLeaveArea(sceneArea);
                    // 将它们默认变为无法点击状态
                    NGUITools.SetLayer(sceneArea.gameObject, GameCommonInfo.GAME_LAYER_DEFINE_IgnoreRaycast);
                }
                break;
        }
        if (npcObject != null)
        {
            // Both area sizes and centers come from the NPC's resource size and center. The
            // distance viewer is enabled only for three of the types, and only when the terrain
            // controller reports scene type 4. initVisualObject runs before the position is set,
            // and a zero config position leaves the object wherever initialization placed it.
            npcObject.setNPCID(npcId);
            npcObject.setIslandID(npcConfig.getIslandId());
            npcObject.setEnterAreaSize(npcConfig.getResSize(), npcConfig.getResCenter());
            npcObject.setLeaveAreaSize(npcConfig.getResSize(), npcConfig.getResCenter());

            if (npcConfig.getType() == 114 || npcConfig.getType() == 115 || npcConfig.getType() == 102)
            {
                if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == 4)
                {
                    npcObject.activeDistanceViewer();
                }
            }
            npcObject.initVisualObject();
            if (!UtilityFunction.isVector3Zero(npcConfig.getPos()))
            {
                npcObject.setPosition(npcConfig.getPos());
            }
        }
        return npcObject;
    }

    public IPlayer createNpcWithGameobject(GameObject obj, int nSceneType)
    {
        // Thin wrapper over createPlayerCommonWithGameobject, so obj must carry a
        // RoleSpriteConfig.
        return createPlayerCommonWithGameobject(obj, RoleData.RoleType.TYPE_NPC, nSceneType, GameCommonInfo.ROLE_ON_COPY_SCENE_MOVE);
    }

    public IPlayer createMonster(int uniqueID, int key, int group = 2, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, int subGroup = 0)
    {
        // Monsters use scene type 2 and the copy-scene move type, with group defaulting to 2;
        // createPlayerCommon fills the remaining fields.
        return createPlayerCommon(uniqueID, key, RoleData.RoleType.TYPE_MONSTER, 2, GameCommonInfo.ROLE_ON_COPY_SCENE_MOVE, group, defaultBehavior, subType, subGroup);
    }

    public IPlayer createMonsterWithGameobject(GameObject obj)
    {
        return createPlayerCommonWithGameobject(obj, RoleData.RoleType.TYPE_MONSTER, GameCommonInfo.SCENE_TYPE_CONYERT, GameCommonInfo.ROLE_ON_CONVERT_SCENE_MOVE);
    }

    public IPlayer createPet(int uniqueID, int key, int group = 1, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET)
    {
        // A key of -1 returns null before any role is built. Created pets have mouse clicks
        // disabled, and max HP, saved last HP and current HP are all set to 1.
        if (key == -1)
        {
            return null;
        }
        IPlayer pl = createPlayerCommon(uniqueID, key, RoleData.RoleType.TYPE_MONSTER, 1, GameCommonInfo.ROLE_ON_COPY_SCENE_MOVE, group, defaultBehavior, subType);
        pl.setEnableMouseClick(false);
        // 宠物不会死亡
        pl.getRoleData().setHP(1);
        pl.getRoleData().saveLastHP();
        pl.getRoleData().setCurrentHP(1);
        return pl;
    }

    public void createPetAsync(int uniqueID, int petId, int ownerId, int key, string asyncKey, int group = 1, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET, UIStatic.UIDelegate<CreatePlayerAsyncVO, IPlayer> callback = null)
    {
        // Same -1 guard as createPet. The pet ID is passed on as the param object of the request.
        if (key == -1)
        {
            return;
        }
        createPlayerCommonAsync(uniqueID, ownerId, key, RoleData.RoleType.TYPE_MONSTER, 1, GameCommonInfo.ROLE_ON_COPY_SCENE_MOVE, asyncKey, group, defaultBehavior, subType, 0, callback, petId);
    }

    public IPlayer createPetWithGameObject(GameObject obj)
    {
        // Builds the pet as a monster-type role in the convert scene from obj's RoleSpriteConfig,
        // which obj must carry.
        return createPlayerCommonWithGameobject(obj, RoleData.RoleType.TYPE_MONSTER, GameCommonInfo.SCENE_TYPE_CONYERT, GameCommonInfo.ROLE_ON_CONVERT_SCENE_MOVE);
    }
 
 

    //元气条角色显示信息
    public RoleData createSimulatePlayerSimpleData(int uniqueID, int key, int type)
    {
        // Builds display-only role data from the simulated NPC table: name, career, avatar, weapon
        // and pet, plus vValue entries for level, rank (the table's quality) and fight point only.
        // No attributes, skills or MP are set. Returns null when the table has no entry for key
        // and type.
        SimulateNPCConfigData simNPC = ConfigDataManagerCenter.getSimNpcConfig(key, type);
        if (simNPC == null)
            return null;

        int nCharID = uniqueID;
        String sCharName = simNPC.getName();
        int nCareer = simNPC.getCareer();
        int nLevel = simNPC.getLevel();
        int nTitle = simNPC.getQuality();
        int nPkPower = simNPC.getPkPower();

        ClientCharPublicInfo clientCharPublicInfo = new ClientCharPublicInfo();
        clientCharPublicInfo.charid = nCharID;
        clientCharPublicInfo.name = sCharName;
        clientCharPublicInfo.career = nCareer;
        clientCharPublicInfo.vValue.Clear();
        AttrKeyValue attrKeyValue = null;
        attrKeyValue = new AttrKeyValue();
        attrKeyValue.key = (int)com.bridano.v2.enm.kValueType.enmValueType_Level;
        attrKeyValue.value = nLevel;            //CharLevel
        clientCharPublicInfo.vValue.Add(attrKeyValue);

        attrKeyValue = new AttrKeyValue();
        attrKeyValue.key = (int)com.bridano.v2.enm.kValueType.enmValueType_Rank;               
        attrKeyValue.value = nTitle;            //RoleRank
        clientCharPublicInfo.vValue.Add(attrKeyValue);

        attrKeyValue = new AttrKeyValue();
        attrKeyValue.key = (int)com.bridano.v2.enm.kValueType.enmValueType_FightPoint;             //PkValue
        attrKeyValue.value = nPkPower;
        clientCharPublicInfo.vValue.Add(attrKeyValue);

        RoleData data = new RoleData(RoleData.RoleType.TYPE_PLAYER);
        data.setCharBaseinfo(clientCharPublicInfo, uniqueID);
        data.weaponid = simNPC.getWeaponId();

        List<int> avatarList = new List<int>();
        avatarList.Add(simNPC.getAvatarID());
        data.setAvatarList(avatarList);
        data.petid = simNPC.getPetID();

        return data;
    }

    //这是用的老的属性构成
    public RoleData createSimulatePlayerData_old(int uniqueID, int key, int type)
    {
        
        // Attribute path for table entries without an explicit attribute list. It starts from
        // growth attributes for the level's ability level and the career's grow ID. It then merges
        // enhance and star bonuses for each equipment entry, rank bonuses for the career and
        // talent bonuses into that one dictionary through addKeyValueToDict.
        SimulateNPCConfigData simNPC = ConfigDataManagerCenter.getSimNpcConfig(key, type);
        if (simNPC == null)
            return null;

        int nCharID = uniqueID;
        String sCharName = simNPC.getName();
        int nCareer = simNPC.getCareer();
        int nLevel = simNPC.getLevel();
        int nTitle = simNPC.getQuality();
        int nPkPower = simNPC.getPkPower();
        float nBaseAbilityLvl = 0;
        //取地图对应的能量等级
        int growID = 0;
        // A missing role or level config leaves growID or the ability level at 0 instead of
        // failing.
        RoleConfigData roleData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, nCareer) as RoleConfigData;
        if (roleData != null)
        {
            growID = roleData.getGrowID();
        }
        //根据等级取得基础能量等级
        RoleLevelConfigData roleLevelConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ROLE_LEVEL, nLevel) as RoleLevelConfigData;
        if (roleLevelConfig != null)
        {
            nBaseAbilityLvl = roleLevelConfig.getAbiltyLevel();
        }

        Dictionary<int, int> attriDict = RoleUtility.getGrowAttriListByEnergyLevel(nBaseAbilityLvl, growID);
        List<KeyValueVO> equips = simNPC.getEquips();
        //强化属性
        if (equips != null && equips.Count > 0)
        {
            int it = 0;
            int pos = 0;
            int strenLvl = 0;
            int starLvl = 0;
            int starKey = 0;
            int itemCount = equips.Count;
            KeyValueVO vo = null;
            EquipEnhanceConfigData enhanceConfig = null;
            EquipStarConfigData starConfig = null;

            for (int k = 0; k < itemCount; ++k)
            {
                vo = equips[k];
                it = vo.m_key;
                pos = vo.m_value;
                strenLvl = vo.m_value2;
                starLvl = vo.m_rate;
                //强化属性
                starKey = it * 1000 + pos;
                enhanceConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.TABLE_EQUIP_ENHANCE, starKey) as EquipEnhanceConfigData;
                if (enhanceConfig != null)
                {
                    ConfigDataUtility.addKeyValueToDict(enhanceConfig.getAttriList(strenLvl), attriDict);
                }
                //升星属性
                starKey = it * 1000 + starLvl;
                starConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.TABLE_EQUIP_STAR, starKey) as EquipStarConfigData;
                if (starConfig != null)
                {
                    ConfigDataUtility.addKeyValueToDict(starConfig.getAttriList(), attriDict);
                }
            }
        }
        //称号属性
        RoleRankConfigData rankConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ROLE_RANK, nTitle) as RoleRankConfigData;
        if (rankConfig != null)
        {
            ConfigDataUtility.addKeyValueToDict(rankConfig.getExtraAddonListBy(nCareer), attriDict);
        }
        //天赋属性
        List<KeyValuePair> talents = simNPC.getTalents();
        if (talents != null && talents.Count > 0)
        {
            int talentId = 0;
            int talentLevel = 0;
            int talentKey = 0;
            int itemCount = talents.Count;
            KeyValuePair vo = null;
            RoleTalantLvConfigData talantConfig = null;
            for (int i = 0; i < itemCount; ++i)
            {
                vo = talents[i];
                talentId = vo.key;
                talentLevel = vo.value;
                // The talent config key is talentId*10+level, so talent 12 at level 3 gives 123. A
                // missing config is skipped.
                talentKey = talentId * 10 + talentLevel;
                talantConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ROLE_TALANT_LV, talentKey) as RoleTalantLvConfigData;
                if (talantConfig != null)
                {
                    ConfigDataUtility.addKeyValueToDict(talantConfig.getAttriList(), attriDict);
                }
            }
        }

        ClientCharPublicInfo clientCharPublicInfo = new ClientCharPublicInfo();
        clientCharPublicInfo.charid = nCharID;
        clientCharPublicInfo.name = sCharName;
        clientCharPublicInfo.career = nCareer;
        
        clientCharPublicInfo.vAttr.Clear();
        AttrKeyValue attrKeyValue = null;
        foreach(int attriKey in attriDict.Keys)
        {
            attrKeyValue = new AttrKeyValue();
            attrKeyValue.key = attriKey;
            // For the ATT_MAX key the value of GROWATTRI_ATT is copied. The ATT key must therefore
            // be in the dictionary whenever ATT_MAX is, or the indexer throws.
            if (attriKey == Geeko_Time.Role.GROWATTRI_ATT_MAX)
            {
                attrKeyValue.value = attriDict[Geeko_Time.Role.GROWATTRI_ATT];
            }
            else
            {
                attrKeyValue.value = attriDict[attriKey];
            }
            clientCharPublicInfo.vAttr.Add(attrKeyValue);
        }

        clientCharPublicInfo.vValue.Clear();
        AttrKeyValue attrKeyValue1 = null;
        //mp
        attrKeyValue1 = new AttrKeyValue();
        // vValue carries MP, level, rank and fight point; MP comes from the table, not from the
        // attribute dictionary.
        attrKeyValue1.key = RoleData.SERVER_ATTRIBUTE_CHAR_MP;
        attrKeyValue1.value = simNPC.getMP();
        clientCharPublicInfo.vValue.Add(attrKeyValue1);
        //level
        attrKeyValue1 = new AttrKeyValue();
        attrKeyValue1.key = (int)com.bridano.v2.enm.kValueType.enmValueType_Level;
        attrKeyValue1.value = nLevel;            //CharLevel
        clientCharPublicInfo.vValue.Add(attrKeyValue1);
        //quality
        attrKeyValue1 = new AttrKeyValue();
        attrKeyValue1.key = (int)com.bridano.v2.enm.kValueType.enmValueType_Rank;
        attrKeyValue1.value = nTitle;            //RoleRank
        clientCharPublicInfo.vValue.Add(attrKeyValue1);
        //pk
        attrKeyValue1 = new AttrKeyValue();
        attrKeyValue1.key = (int)com.bridano.v2.enm.kValueType.enmValueType_FightPoint;
        attrKeyValue1.value = nPkPower;
        clientCharPublicInfo.vValue.Add(attrKeyValue1);

        List<ClientSkillInfo> skills = simNPC.getSkills();
        RoleData data = new RoleData(RoleData.RoleType.TYPE_PLAYER);
        data.setCharBaseinfo(clientCharPublicInfo, uniqueID);
        // Skills and spirit-beast skills are set only when the table provides them. Current MP is
        // set from getMP after setCharBaseinfo has applied the info built above.
        if (skills != null)
        {
            data.setSkillList(skills);
        }
        List<ClientLingShouSkillInfo> lingShouskilllist = simNPC.getLingShouSkills();
        if (lingShouskilllist != null)
        {
            data.setShouSkillList(lingShouskilllist);

        }
        data.weaponid = simNPC.getWeaponId();

        List<int> avatarList = new List<int>();
        avatarList.Add(simNPC.getAvatarID());
        data.setAvatarList(avatarList);
        data.petid = simNPC.getPetID();
        data.setCurrentMP(data.getMP());

        int weponid = simNPC.getWeaponId();//武器ID
        int wepLv = simNPC.getWeaponLv(); //武器强化等级
        int wepAdv = simNPC.getWeaponAdvance(); //武器进阶（进化）等级
        WeaponConfigData wepcd = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON, weponid) as WeaponConfigData;

        // A ClientWeapon is built from the table's weapon ID, enhance level and advance level,
        // with status 1 and the ID as a string for the unique ID, then attached to the role data.
        ClientWeapon wep = new ClientWeapon();
        wep.buffs.Clear();
        wep.uniqueid = weponid.ToString();
        wep.weaponid = weponid;
        wep.status = 1;
        wep.enhance_level = wepLv;
        wep.enhance = wepLv;
        wep.advanced = wepAdv;

        data.weaponid = weponid;//角色武器信息
        data.setRoleWeaponInfo(wep);//创建模拟角色，和武器信息
        return data;
    }

    public RoleData createSimulatePlayerData(int uniqueID, int key, int type)
    {

        SimulateNPCConfigData simNPC = ConfigDataManagerCenter.getSimNpcConfig(key, type);
        if (simNPC == null)
            return null;
        // Table entries with an empty attribute list fall back to createSimulatePlayerData_old,
        // which derives attributes from growth, equipment, rank and talents. Otherwise the listed
        // key/value pairs are copied into vAttr as given.
        if (simNPC.getAttrList().Count == 0)
        {
            return createSimulatePlayerData_old(uniqueID, key, type);
        }
        int nCharID = uniqueID;
        string sCharName = simNPC.getName();
        int nCareer = simNPC.getCareer();
        int nLevel = simNPC.getLevel();
        int nTitle = simNPC.getQuality();
        int nPkPower = simNPC.getPkPower();
        float nBaseAbilityLvl = 0;
        //取地图对应的能量等级
        int growID = 0;
        RoleConfigData roleData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_DATA_ROLE, nCareer) as RoleConfigData;
        if (roleData != null)
        {
            growID = roleData.getGrowID();
        }
        //根据等级取得基础能量等级
        RoleLevelConfigData roleLevelConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.ROLE_LEVEL, nLevel) as RoleLevelConfigData;
        if (roleLevelConfig != null)
        {
            nBaseAbilityLvl = roleLevelConfig.getAbiltyLevel();
        }
        Dictionary<int, int> attriDictOld = RoleUtility.getGrowAttriListByEnergyLevel(nBaseAbilityLvl, growID);//这个不用了....

        ClientCharPublicInfo clientCharPublicInfo = new ClientCharPublicInfo();
        clientCharPublicInfo.charid = nCharID;
        clientCharPublicInfo.name = sCharName;
        clientCharPublicInfo.career = nCareer;

        clientCharPublicInfo.vAttr.Clear();
        AttrKeyValue attrKeyValue = null;

        for (int i = 0; i < simNPC.getAttrList().Count; ++i)
        {
            KeyValuePair server = simNPC.getAttrList()[i];
            attrKeyValue = new AttrKeyValue();
            attrKeyValue.key = server.key;
            attrKeyValue.value = server.value;
            clientCharPublicInfo.vAttr.Add(attrKeyValue);
        }

        // From here the steps match createSimulatePlayerData_old: vValue entries, skills, avatar,
        // pet, current MP and weapon.
        clientCharPublicInfo.vValue.Clear();
        AttrKeyValue attrKeyValue1 = null;
        //mp
        attrKeyValue1 = new AttrKeyValue();
        attrKeyValue1.key = RoleData.SERVER_ATTRIBUTE_CHAR_MP;
        attrKeyValue1.value = simNPC.getMP();
        clientCharPublicInfo.vValue.Add(attrKeyValue1);
        //level
        attrKeyValue1 = new AttrKeyValue();
        attrKeyValue1.key = (int)com.bridano.v2.enm.kValueType.enmValueType_Level;
        attrKeyValue1.value = nLevel;            //CharLevel
        clientCharPublicInfo.vValue.Add(attrKeyValue1);
        //quality
        attrKeyValue1 = new AttrKeyValue();
        attrKeyValue1.key = (int)com.bridano.v2.enm.kValueType.enmValueType_Rank;
        attrKeyValue1.value = nTitle;            //RoleRank
        clientCharPublicInfo.vValue.Add(attrKeyValue1);
        //pk
        attrKeyValue1 = new AttrKeyValue();
        attrKeyValue1.key = (int)com.bridano.v2.enm.kValueType.enmValueType_FightPoint;
        attrKeyValue1.value = nPkPower;
        clientCharPublicInfo.vValue.Add(attrKeyValue1);

        List<ClientSkillInfo> skills = simNPC.getSkills();
        RoleData data = new RoleData(RoleData.RoleType.TYPE_PLAYER);
        data.setCharBaseinfo(clientCharPublicInfo, uniqueID);
        if (skills != null)
        {
            data.setSkillList(skills);
        }
        List<ClientLingShouSkillInfo> lingShouskilllist = simNPC.getLingShouSkills();
        if (lingShouskilllist != null)
        {
            data.setShouSkillList(lingShouskilllist);
        }
        data.weaponid = simNPC.getWeaponId();

        List<int> avatarList = new List<int>();
        avatarList.Add(simNPC.getAvatarID());
        data.setAvatarList(avatarList);
        data.petid = simNPC.getPetID();
        data.setCurrentMP(data.getMP());

        int weponid = simNPC.getWeaponId();//武器ID
        int wepLv = simNPC.getWeaponLv(); //武器强化等级
        int wepAdv = simNPC.getWeaponAdvance(); //武器进阶（进化）等级
        WeaponConfigData wepcd = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON, weponid) as WeaponConfigData;

        ClientWeapon wep = new ClientWeapon();
        wep.buffs.Clear();
        wep.uniqueid = weponid.ToString();
        wep.weaponid = weponid;
        wep.status = 1;
        wep.enhance_level = wepLv;
        wep.enhance = wepLv;
        wep.advanced = wepAdv;

        data.weaponid = weponid;//角色武器信息
        data.setRoleWeaponInfo(wep);//创建模拟角色，和武器信息
        return data;
    }


    public void destroyPlayer(IPlayer player, bool recycle = false)
    {
        // A null player is ignored; recycle is passed to finalize unchanged.
        if (player == null)
        {
            return;
        }
        player.finalize(recycle);
    }

    public bool doInitialize()
    {
        // Creates the three collections the prefab cache methods use. Those methods dereference
        // them without null checks, so this must run first.
        m_nModelPrefab = new Dictionary<int, Object>();
        m_lModelPrefabs = new List<int>();
        m_lMainPlayerModels = new List<int>();
        return true;
    }

    public void doResetController()
    {
        // Resetting drops the prefab, main-player and animation lookups and unloads unused assets,
        // but leaves pooled instances in place; clearPlayersPool empties those separately.
        clearPrefabCache();
    }

    protected bool isHostConfig(int configId)
    {
        // True only when the local player's role data exists and its config ID equals configId.
        // Callers use this to skip filterAnimations for the local player's own config.
        RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
        if (data != null)
        {
            return data.getConfigID() == configId;
        }
        return false;
    }

	// 清空prefab，动画缓存 
    public void clearPrefabCache( bool unloadAssets = true )
    {
    	// Only the local lookups are emptied; entries put into CacheManager by addModelPrefab and
    	// the getters stay there. With unloadAssets true, Resources.UnloadUnusedAssets is started
    	// so assets no longer referenced can be freed.
    	m_lMainPlayerModels.Clear();
    	m_nModelPrefab.Clear();
    	m_lModelPrefabs.Clear();
    	m_playerAniMap.Clear();
        if (unloadAssets)
        {
            UnityEngine.Resources.UnloadUnusedAssets();
        }
    }
    // 清空本人prefab
    public void clearMainPlayerPrefabCache( bool unloadAssets = true )
    {
        // Removes each recorded main-player model from both the dictionary and the order list,
        // leaving other models cached, then forgets the recorded IDs.
        int nPos = 0;
        for ( int i = 0, imax = m_lMainPlayerModels.Count; i < imax; ++i )
        {
            if (m_nModelPrefab.ContainsKey(m_lMainPlayerModels[i]))
            {
                m_nModelPrefab.Remove(m_lMainPlayerModels[i]);
            }
            nPos = m_lModelPrefabs.IndexOf( m_lMainPlayerModels[i] );
            if (nPos != -1)
            {
                m_lModelPrefabs.RemoveAt(nPos);
            }
        }
        m_lMainPlayerModels.Clear();
        if (unloadAssets)
        {
            UnityEngine.Resources.UnloadUnusedAssets();
        }
    }
    // 清除所有角色的对象池
    public void clearPlayersPool()
    {
        m_playerObjectPool.clear();
    }
    // 根据剩余的资源和最大缓存数量，将当前prefab添加到列表中
    protected void tryAddModelPrefabToList(int nModel)
    {
        // Duplicates are ignored, so a model keeps its first position and the list is evicted in
        // first-added order. When the list already holds the cap, index 0 is dropped from both
        // list and dictionary. Example: cap 5 with [a,b,c,d,e]; adding f yields [b,c,d,e,f]. Only
        // one entry is dropped per call, so lowering the cap does not shorten a list that is
        // already longer.
        int nPos = m_lModelPrefabs.IndexOf(nModel);   // 判断是否已经存在
        if (nPos != -1)
        {
            return;
        }
        if (m_lModelPrefabs.Count >= getMaxPrefabCacheCount())
        {
            int nErasureModel = m_lModelPrefabs[0];
            m_lModelPrefabs.RemoveAt(0);
            if (m_nModelPrefab.ContainsKey(nErasureModel)) 
            {
                m_nModelPrefab.Remove(nErasureModel);
            }            
        }

        m_lModelPrefabs.Add(nModel);
    }

	// 将模型添加到游戏中
	// nModel是模型id，roleConfigId是角色表id
    public void addModelPrefab(int nModel, int roleConfigId, Object src, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None )
    {
        // A model already in the dictionary is ignored entirely, including its cache level.
        // Otherwise the prefab is recorded, ordered for eviction and marked as a main-player model
        // when roleConfigId is in 1..MAX_CAREER-1. Only GameObject assets are animation-filtered
        // and handed to CacheManager.
        if (!m_nModelPrefab.ContainsKey(nModel))
        {
            m_nModelPrefab.Add(nModel, src);
            tryAddModelPrefabToList(nModel);
            bool isMainChar = roleConfigId > 0 && roleConfigId < GameCommonInfo.MAX_CAREER;
            if (isMainChar)
            {
                m_lMainPlayerModels.Add(nModel);
            }

            GameObject prefabObject = src as GameObject;
            if (prefabObject != null)
            {
                if (!isHostConfig(roleConfigId))
                {
                    filterAnimations(prefabObject.GetComponent<RoleSpriteConfig>(), isMainChar);
                }
                CacheManager.instance.addCache(CacheManager.CacheType.Model, nModel, src, cacheLevel);
            }
        }
    }
	
    public bool containsModelPrefab(int nModel)
    {
        return m_nModelPrefab.ContainsKey(nModel);
    }

    //获取模型资源
    public Object getExistModelPrefab(int nModel, int roleConfigId, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None)
    {
        // Lookup order: local dictionary, CacheManager, asset bundle, then a path-based load via
        // getLoadResult, and only results of that last load are animation-filtered here. If every
        // source misses, null is returned and nothing is stored. Otherwise the result is stored in
        // the dictionary, ordered for eviction and flagged as main-player when roleConfigId is in
        // range.
        if (m_nModelPrefab.ContainsKey(nModel))
        {
            return m_nModelPrefab[nModel];
        }

		//如果本地内有缓存，从本地缓存读取
		Object src =  null;
		if(!CacheManager.instance.getCache(CacheManager.CacheType.Model,nModel,ref src))
		{
	        //--加载模型
	        src = ApplicationControllerCenter.getInstance().loadApplicationController().GetAssetBundleModelObject(nModel);
            if (null == src)
            {
                src = ApplicationControllerCenter.getInstance().loadApplicationController().getLoadResult<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getModelPath(nModel), false, true);
                if (src != null)
                {
                    RoleSpriteConfig config = (src as GameObject).GetComponent<RoleSpriteConfig>();
                    if (config != null)
                    {
                        if (!isHostConfig(roleConfigId))
                        {
                            filterAnimations(config, roleConfigId > 0 && roleConfigId < GameCommonInfo.MAX_CAREER);
                        }
                    }
                }
            }
			if(src == null)
			{
				return null;
			}
			CacheManager.instance.addCache(CacheManager.CacheType.Model,nModel,src,cacheLevel);
		}

        m_nModelPrefab.Add(nModel, src);

        tryAddModelPrefabToList(nModel);
        if (roleConfigId > 0 && roleConfigId < GameCommonInfo.MAX_CAREER)
        {
            m_lMainPlayerModels.Add(nModel);
        }
        return src;
    }
    /// <summary>
    /// 获取
    /// </summary>
    /// <param name="nModel"></param>
    /// <param name="roleConfigId"></param>
    /// <returns></returns>
    public Object getModelPrefab(int nModel, int roleConfigId, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None)
    {
        // Same lookup as getExistModelPrefab with one more source: when the path-based load
        // misses, loadModel forces a synchronous load. The result then goes to CacheManager, the
        // dictionary and the order list, and is flagged as main-player when roleConfigId is in
        // range.
        if (m_nModelPrefab.ContainsKey(nModel))
        {
            return m_nModelPrefab[nModel];
        }


		//如果本地内有缓存，从本地缓存读取
		Object prefab =  null;
		if(!CacheManager.instance.getCache(CacheManager.CacheType.Model,nModel,ref prefab))
		{
	        //加载模型
	        prefab = ApplicationControllerCenter.getInstance().loadApplicationController().GetAssetBundleModelObject(nModel);
            if (null == prefab)
            {
                prefab = ApplicationControllerCenter.getInstance().loadApplicationController().getLoadResult<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getModelPath(nModel), false, true);
                if (prefab != null)
                {
                    RoleSpriteConfig config = (prefab as GameObject).GetComponent<RoleSpriteConfig>();
                    if (config != null)
                    {
                        if (!isHostConfig(roleConfigId))
                        {
                            filterAnimations(config, roleConfigId > 0 && roleConfigId < GameCommonInfo.MAX_CAREER);
                        }
                    }
                }
                else
                {
                    prefab = loadModel(nModel, roleConfigId, roleConfigId > 0 && roleConfigId < GameCommonInfo.MAX_CAREER);
                }
            }
			CacheManager.instance.addCache(CacheManager.CacheType.Model,nModel,prefab,cacheLevel);
		}
        
        m_nModelPrefab.Add(nModel, prefab);

        tryAddModelPrefabToList(nModel);
        if (roleConfigId > 0 && roleConfigId < GameCommonInfo.MAX_CAREER)
        {
            m_lMainPlayerModels.Add(nModel);
        }
        return prefab;
    }

    private GameObject loadModel(int nModel, int roleConfigId, bool isMainChar = false)
    {
        // Loads the model synchronously, with its ID as the name. Outside the editor, a failed
        // load logs in debug builds and returns null, and a model with a RoleSpriteConfig is
        // animation-filtered unless it belongs to the local player's config. In the editor the
        // object is returned as loaded, skipping these steps.
        GameObject modelObject = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getModelPath(nModel), nModel.ToString(), false, false, true);
        if (!GameCommonInfo.bGameEditor)
        {
            if (modelObject == null)
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.LogError(string.Format("模型{0}加载错误", nModel));
                }
                return null;
            }
            RoleSpriteConfig config = modelObject.GetComponent<RoleSpriteConfig>();
            if (null == config)
            {
                return modelObject;
            }
            if (!isHostConfig(roleConfigId))
            {
                filterAnimations(config, isMainChar);
            }
            return modelObject;
        }
        return modelObject;
    }

    public void unuseModelObject(int nModel, string sKey, GameObject obj)
    {
        // Pool access is delegated to PlayerObjectPoolCollections; the getters return null when
        // nothing is pooled for the model, and callers then need another source for the object.
        m_playerObjectPool.unuseModelObject(nModel, sKey, obj);
    }

    public GameObject getModelObject(int nModel)
    {
        return m_playerObjectPool.getModelObject(nModel);
    }

    public GameObject getModelObjectByKey(int nModel, string sKey)
    {
        return m_playerObjectPool.getModelObjectByKey(nModel, sKey);
    }

    public GameObject getModelObjectByKey(int nModel, string sKey, ref bool sameKey)
    {
        return m_playerObjectPool.getModelObjectByKey(nModel, sKey, ref sameKey);
    }
    // 返回当前角色的动画
    public AnimationClip getPlayerAnimationClip(int career, int behaviorType, string name, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None)
    {
        // The career's map is created lazily and stays even if the load fails. A missing clip is
        // loaded through loadPlayerAnimationClip, which stores it in this map on success. On
        // failure null is returned, and the next call tries to load again.
        if (!m_playerAniMap.ContainsKey(career))
        {
            m_playerAniMap.Add(career, new Dictionary<string, AnimationClip>());
        }
        if (!m_playerAniMap[career].ContainsKey(name))
        {
            if (!loadPlayerAnimationClip(career, behaviorType, name, cacheLevel))
            {
                return null;
            }
        }
        return m_playerAniMap[career][name];
    }

    // 添加动画
    public void addPlayerAnimationClip(int career, string name, AnimationClip clip)
    {
        // Null clips are ignored, and a name already present keeps its first clip. To replace a
        // clip, call removePlayerAnimationClip first.
        if (clip == null)
        {
            return;
        }
        if (!m_playerAniMap.ContainsKey(career))
        {
            m_playerAniMap.Add(career, new Dictionary<string, AnimationClip>());
        }
        if (!m_playerAniMap[career].ContainsKey(name))
        {
            m_playerAniMap[career].Add(name, clip);
        }
    }
    // 移除动画
    public void removePlayerAnimationClip(int career, string name)
    {
        // Removes the entry from the local map only; a clip that loadPlayerAnimationClip put into
        // CacheManager stays there.
        if (m_playerAniMap.ContainsKey(career) && m_playerAniMap[career].ContainsKey(name))
        {
            m_playerAniMap[career].Remove(name);
        }
    }
    // Strips the UI-only clips ("ui_" names) from a model that is not the local player's own.
    // Player career models load them on demand when a UI view shows the model
    // (getPlayerAnimationClip); other models keep their full set.
    private void filterAnimations(RoleSpriteConfig config, bool isPlayerModel)
    {
        if (config == null || !isPlayerModel)
        {
            return;
        }
        // The names are copied into a new list before the loop, so removeAnimation cannot shift
        // the indices being walked if it changes config.m_animationNames. Any non-empty name
        // containing ui_ anywhere is removed.
        List<string> names = new List<string>(config.m_animationNames);
        for (int i = 0; i < names.Count; i++)
        {
            if (!string.IsNullOrEmpty(names[i]) && names[i].Contains("ui_"))
            {
                config.removeAnimation(names[i]);
            }
        }
    }
    // 加载角色动画
    public bool loadPlayerAnimationClip(int career, int behaviorType, string name, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None)
    {
		AnimationClip clip = null;
		Object cachedObject = null;
		// Only clips for the local player's career use CacheManager. With a behaviorType, the
		// cache slot is keyed by that number and a hit counts only if the clip's name matches.
		// With -1, the slot is keyed by the clip name.
		bool bIsMainPlayer = career == ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyCareer();
		if(bIsMainPlayer)
		{
			if(behaviorType != -1)
			{
				if(CacheManager.instance.getCache(CacheManager.CacheType.AnimationClip,behaviorType,ref cachedObject))
				{
					clip = cachedObject as AnimationClip;
					if (clip != null && name.Equals(clip.name))
					{
						addPlayerAnimationClip(career, name, clip);
						return true;
					}
				}
			}
			else
			{
				if(CacheManager.instance.getCache(CacheManager.CacheType.AnimationClip,name,ref cachedObject))
				{
					clip = cachedObject as AnimationClip;
					if (clip != null)
					{
						addPlayerAnimationClip(career, name, clip);
						return true;
					}
				}			
			}
		}
		// A behaviorType other than -1 uses the name-only behavior path; -1 uses the
		// career-specific path. A failed load logs a warning in debug builds and returns false,
		// leaving all caches unchanged.
		string path = string.Empty;
		if (behaviorType != -1)
		{
			path = ResourcePath.getBehaviorPath(name);
		}
		else
		{
			path = ResourcePath.getBehaviorPath(career, name);
		}

        clip =   ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<AnimationClip>(LoadApplicationController.LoadAssetType.Animation, path, name,false,false,true);

		if (clip == null)
		{
			if (DebugInfo.DEBUG)
			{
				Debug.LogWarning(string.Format( "AnimationClip: {0} load failed", path));
			}
			return false;
		}

		// A loaded clip for the local career is cached under the same kind of key it was looked up
		// by, so the next lookup hits the cache. Every successful load also lands in
		// m_playerAniMap.
		if(bIsMainPlayer)
		{
			if (behaviorType != -1)
			{
				CacheManager.instance.addCache(CacheManager.CacheType.AnimationClip, behaviorType, clip, cacheLevel);
			}
			else
			{
				CacheManager.instance.addCache(CacheManager.CacheType.AnimationClip, name, clip, cacheLevel);
			}
		}
		
		addPlayerAnimationClip(career, name, clip);
		return true;
    }
		
	/// <summary>
	/// Two-level pool of released model instances: nModels orders model IDs from least to most
	/// recently released, and pools maps each ID to its PlayerObjectPool. m_tmpPool is scratch
	/// storage, reset at the start of each method and not carrying state between calls.
	/// </summary>
	public class PlayerObjectPoolCollections
	{
		private PlayerObjectPool m_tmpPool;
		public List<int> nModels;
		public Dictionary<int, PlayerObjectPool> pools;

		public PlayerObjectPoolCollections()
		{
			nModels = new List<int>();
			pools =new Dictionary<int, PlayerObjectPool>();
		}

		public void clear()
		{
			// Forgets all pools without destroying their GameObjects, which remain in the scene
			// inactive.
			nModels.Clear();
			pools.Clear();
			m_tmpPool = null;
		}

		public void unuseModelObject(int nModel, string sKey, GameObject obj)
		{
			// The instance is deactivated and detached before pooling, so it stops rendering and
			// is not destroyed with its former parent. A new model beyond getMaxModelCacheCount
			// evicts nModels[0] and destroys that model's pooled instances; a listed model moves
			// to the end. Example: cap 5, [a,b,c,d,e]; releasing c gives [a,b,d,e,c], and
			// releasing f then destroys a's instances, giving [b,d,e,c,f].
			obj.SetActive(false);
			obj.transform.parent = null;
			m_tmpPool = null;
			int nPos = nModels.IndexOf(nModel);
			if (nPos == -1)
			{
				if (nModels.Count >= getMaxModelCacheCount())
				{
					int nErasureModel = nModels[0];
					nModels.RemoveAt(0);
					destroyUnuseModelObjects(nErasureModel, false);
				}                
				nModels.Add(nModel);
			}
			else
			{
				nModels.RemoveAt(nPos);
				nModels.Add(nModel);
			}

			// A pool is created on the first release of a model and receives the instance under
			// sKey. An evicted model's pool stays in pools with its instances destroyed.
			if (!pools.TryGetValue(nModel, out m_tmpPool))
			{
				m_tmpPool = new PlayerObjectPool();
				m_tmpPool.nModel = nModel;
				pools.Add(nModel, m_tmpPool);
			}
			m_tmpPool.unuseModelObject(sKey,obj);
		}

		public void destroyUnuseModelObjects(int nModel, bool removeModelFromList)
		{
			// Eviction passes false because it has already removed the ID from nModels; true also
			// drops the ID from the ordering. In both cases the pool object stays in pools.
			m_tmpPool = null;
			if (pools.TryGetValue(nModel, out m_tmpPool))
			{
				m_tmpPool.destroyUnuseModelObjects();
			}
			if (removeModelFromList)
			{
				int nPos = nModels.IndexOf(nModel);
				if (nPos != -1)
				{
					nModels.RemoveAt(nPos);
				}
			}
		}

		public GameObject getModelObject(int nModel)
		{
			m_tmpPool = null;
			// Returns an instance of the model under any key, or null when the model was never
			// pooled or all its lists are empty.
			if (!pools.TryGetValue(nModel, out m_tmpPool))
			{
				return null;
			}
			return m_tmpPool.getModelObject();
		}

		public GameObject getModelObjectByKey(int nModel, string sKey)
		{
			m_tmpPool = null;
			if (!pools.TryGetValue(nModel, out m_tmpPool))
			{
				return null;
			}
			return m_tmpPool.getModelObjectByKey(sKey);
		}

		public GameObject getModelObjectByKey(int nModel, string sKey, ref bool sameKey)
		{
			m_tmpPool = null;
			// sameKey is reset before the lookup, so it reads false when the model has no pool at
			// all.
			sameKey = false;
			if (!pools.TryGetValue(nModel, out m_tmpPool))
			{
				return null;
			}
			return m_tmpPool.getModelObjectByKey(sKey, ref sameKey);
		}
	}

	/// <summary>
	/// Per-model pool: sKeys lists keys oldest first, and sKeyMap holds the inactive instances for
	/// each key. Unlike the model list in PlayerObjectPoolCollections, releasing under a key that
	/// is already listed does not move it, so keys are evicted in first-added order.
	/// </summary>
	public class PlayerObjectPool
	{
		public int nModel;
		public List<string> sKeys;
		public Dictionary <string, List<GameObject>> sKeyMap;
		private List<GameObject> m_tmpList;

		public PlayerObjectPool()
		{
			sKeys =new List<string>();
			sKeyMap = new Dictionary<string, List<GameObject>>();
		}

		public void clear()
		{
			sKeys.Clear();
			sKeyMap.Clear();
			m_tmpList = null;
		}

		public void unuseModelObject(string sKey, GameObject obj)
		{
			m_tmpList = null;
			// A new key beyond getMaxModelKeyCacheCount(nModel) evicts the oldest key and destroys
			// its instances. Example: a model with a limit of 1 pooled under key A, then released
			// under key B, loses all A instances and keeps only B.
			int nPos = sKeys.IndexOf(sKey);
			if (nPos == -1)
			{
				if (sKeys.Count >= getMaxModelKeyCacheCount(nModel))
				{
					string erasureKey = sKeys[0];
					sKeys.RemoveAt(0);
					destroyUnuseModelObjects(erasureKey, false);
				}                
				sKeys.Add(sKey);
			}

			// The first instance for a key starts its list with no count check. A later instance
			// already in the list is not added again. Otherwise, once the list holds
			// getMaxModelInstanceCacheCount entries, the oldest at index 0 is destroyed with
			// DestroyImmediate before appending. Example outside a city (cap 20): the 21st
			// distinct instance destroys the first.
			if (!sKeyMap.TryGetValue(sKey, out m_tmpList))
			{
				m_tmpList = new List<GameObject>();
				m_tmpList.Add(obj);
				sKeyMap.Add(sKey, m_tmpList);
			}
			else
			{
				nPos = m_tmpList.IndexOf(obj);
				if (nPos == -1)
				{
					if (m_tmpList.Count >= getMaxModelInstanceCacheCount())
					{
						if (m_tmpList.Count <= 0)
						{
							MonoBehaviour.DestroyImmediate(obj);
							obj = null;
							return;
						}
						GameObject go = m_tmpList[0];
						m_tmpList.RemoveAt(0);
						MonoBehaviour.DestroyImmediate(go);
						go = null;
					}
					m_tmpList.Add(obj);
				}
			}
		}

		public void destroyUnuseModelObjects()
		{
			// Destroys the instances of every listed key, then clears sKeys. sKeyMap keeps those
			// keys with empty lists, which the getters treat as having nothing pooled.
			if (sKeys.Count <= 0)
			{
				return;
			}
			for (int i = 0, imax = sKeys.Count; i < imax; ++i)
			{
				destroyUnuseModelObjects(sKeys[i], false);
			}
			sKeys.Clear();
		}

		public void destroyUnuseModelObjects(string sKey, bool removeKeyFromList)
		{
			m_tmpList = null;
			// Instances are popped from the end and destroyed immediately, so they are gone before
			// the method returns; the key's list stays in sKeyMap, empty.
			if ( sKeyMap.TryGetValue(sKey, out m_tmpList) && m_tmpList.Count > 0)
			{
				GameObject pooledObject = null;
				while (m_tmpList.Count > 0)
				{
					pooledObject = m_tmpList[m_tmpList.Count - 1];
					m_tmpList.RemoveAt(m_tmpList.Count - 1);
					MonoBehaviour.DestroyImmediate(pooledObject);
					pooledObject = null;
				}
			}
			if (removeKeyFromList)
			{
				int nPos = sKeys.IndexOf(sKey);
				if (nPos != -1)
				{
					sKeys.RemoveAt(nPos);
				}
			}
		}

		public GameObject getModelObject()
		{
			// Scans keys oldest first and takes the most recently pooled instance of the first key
			// with a non-empty list. Keys missing from sKeyMap or with empty lists are skipped,
			// and null is returned if no key holds an instance.
			if (sKeys.Count <= 0)
			{
				return null;
			}
			GameObject pooledObject = null;
			for (int i = 0, imax = sKeys.Count; i < imax; ++i)
			{
				m_tmpList = null;
				if (!sKeyMap.TryGetValue(sKeys[i], out m_tmpList))
				{
					continue;
				}
				if (m_tmpList.Count <= 0)
				{
					continue;
				}
				pooledObject = m_tmpList[m_tmpList.Count - 1];
				m_tmpList.RemoveAt(m_tmpList.Count - 1);
				break;
			}
			
			return pooledObject;
		}

		public GameObject getModelObjectByKey(string sKey)
		{
			// Takes the last instance pooled under this exact key (LIFO), or null if the key is
			// unknown or its list is empty; it never falls back to other keys.
			m_tmpList = null;
			if (!sKeyMap.TryGetValue(sKey, out m_tmpList))
			{
				return null;
			}
			if (m_tmpList.Count <= 0)
			{
				return null;
			}
			GameObject pooledObject = m_tmpList[m_tmpList.Count - 1];
			m_tmpList.RemoveAt(m_tmpList.Count - 1);
			return pooledObject;
		}

		public GameObject getModelObjectByKey(string sKey, ref bool sameKey)
		{
			m_tmpList = null;
			// Tries the exact key first and reports success through sameKey; a known key with an
			// empty list sets sameKey back to false. In that case, and when the key is unknown, an
			// instance from any key is taken through getModelObject. A non-null result with
			// sameKey false therefore comes from a different key.
			sameKey = sKeyMap.TryGetValue(sKey, out m_tmpList);
			if (sameKey)
			{
				if (m_tmpList.Count > 0)
				{
					GameObject pooledObject = m_tmpList[m_tmpList.Count - 1];
					m_tmpList.RemoveAt(m_tmpList.Count - 1);
					return pooledObject;
				}
				else
				{
					sameKey = false;
				}
			}
			return getModelObject();
		}

	}
}
}

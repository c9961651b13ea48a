/*
 * Factory and cache contract for characters. Every creation call returns an IPlayer, whether it
 * starts from a key, from RoleData, or wraps an existing GameObject, and destroyPlayer takes the
 * player back with a recycle flag. Async variants return nothing; they take a syncKey and an
 * optional UIDelegate over CreatePlayerAsyncVO and IPlayer. The controller also holds model
 * prefabs keyed by model number and role config id at a CacheManager.CacheLevel, model GameObjects
 * keyed by model and string key, and animation clips.
 */
using System;

using com.bridano.v2.scene;

using UnityEngine;
using UIStatic;
/// <summary>
/// 和玩家有关的都定义在这里
/// 1.初始化玩家 createPlayerWithKey
/// 2.初始化NPC createNPC
/// 3.初始化怪物 createMonster
/// 4.清除cache clearPrefabCache
/// 5.清除玩家池 clearPlayersPool
/// </summary>
public interface IPlayerApplicationController : IApplicationController
{
    /// <summary>
    /// Defaults give behavior 1, role type TYPE_DUMMY and subtype ITEM_SUBTYPE_MONSTER_COMMON
    /// unless the caller passes other values.
    /// </summary>
    IPlayer createPlayerWithKey(int key, int nSceneType, int nSceneMoveType,  int defaultBehavior = 1, RoleData.RoleType type = RoleData.RoleType.TYPE_DUMMY, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON);
    /// <summary>
    /// Uses the same defaults as createPlayerWithKey and adds an ownerId and a syncKey; the result
    /// is not returned here.
    /// </summary>
    void createPlayerWithKeyAsync(int ownerId, int key, int nSceneType, int nSceneMoveType, string syncKey, int defaultBehavior = 1, RoleData.RoleType type = RoleData.RoleType.TYPE_DUMMY, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, UIDelegate<CreatePlayerAsyncVO, IPlayer> callback = null, System.Object param = null);

    IPlayer createPlayerWithData(RoleData data, int nSceneType, int nSceneMoveType, int defaultBehavior = 1);
    void createPlayerWithDataAsync(RoleData data, int nSceneType, int nSceneMoveType, string syncKey, int defaultBehavior = 1, UIDelegate<CreatePlayerAsyncVO, IPlayer> callback = null, System.Object param = null);

    void destroyPlayer(IPlayer player, bool recycle = false);

    /// <summary>
    /// createNPC is overloaded: the two-int form returns an IPlayer, and the one-int form returns
    /// an ISceneNPCObject.
    /// </summary>
    IPlayer createNPC(int uniqueID, int key);
    IPlayer createNPCPlayer(RoleData data, int defaultBehavior = 1);
    ISceneNPCObject createNPC(int npcId);
    IPlayer createNpcWithGameobject(GameObject obj, int nSceneType);

    /// <summary>
    /// group defaults to 2 here, while createPet defaults it to 1; subGroup defaults to 0.
    /// </summary>
    IPlayer createMonster(int uniqueID, int key, int group = 2, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON, int subGroup = 0);
    IPlayer createMonsterWithGameobject(GameObject obj);
    IPlayer createPlayerCommonWithGameobject(GameObject obj, RoleData.RoleType type, int nSceneType, int nSceneMoveType, int defaultBehavior = 1, int realModelId = -1);
    IPlayer createPet(int uniqueID, int key, int group = 1, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET);
    void createPetAsync(int uniqueID, int petId, int ownerId, int key, string syncKey, int group = 1, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET, UIDelegate<CreatePlayerAsyncVO, IPlayer> callback = null);
    IPlayer createPetWithGameObject(GameObject obj);

    IPlayer createDisplayPlayer(RoleData data, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER);
    IPlayer createDisplayPlayerWithGameObject(GameObject go, RoleData data, int defaultBehavior = 1, CopyItemConfig.ItemSubType subType = CopyItemConfig.ItemSubType.ITEM_SUBTYPE_DUMMY_PLAYER);

    /// <summary>
    /// Both methods build RoleData from a uniqueID, a key and an integer type, and neither returns
    /// an IPlayer.
    /// </summary>
    RoleData createSimulatePlayerSimpleData(int uniqueID, int key, int type);
    RoleData createSimulatePlayerData(int uniqueID, int key, int type);

    void clearPrefabCache(bool unloadAssets = true);
    void clearMainPlayerPrefabCache(bool unloadAssets = true);
    void addModelPrefab(int nModel, int roleConfigId, UnityEngine.Object src, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None);
    bool containsModelPrefab(int nModel);
    UnityEngine.Object getExistModelPrefab(int nModel, int roleConfigId, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None);
    UnityEngine.Object getModelPrefab(int nModel, int roleConfigId, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None);

    /// <summary>
    /// Takes a model number and key of the kind used by getModelObjectByKey, along with the object
    /// itself.
    /// </summary>
    void unuseModelObject(int nModel, string sKey, UnityEngine.GameObject obj);
    UnityEngine.GameObject getModelObject(int nModel);
    UnityEngine.GameObject getModelObjectByKey(int nModel, string sKey);
    /// <summary>
    /// This overload adds a ref bool sameKey next to the returned object.
    /// </summary>
    UnityEngine.GameObject getModelObjectByKey(int nModel, string sKey, ref bool sameKey);
    void clearPlayersPool();

    AnimationClip getPlayerAnimationClip(int career, int behaviorType, string name, CacheManager.CacheLevel cacheLevel = CacheManager.CacheLevel.None);
}

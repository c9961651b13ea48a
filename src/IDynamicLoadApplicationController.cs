/*
 * Extends IApplicationController with asynchronous asset loading and with creating and removing
 * players, NPCs and weapons while the program runs. Every method here returns void. Results come
 * back through UIDelegate callbacks. Once created, a player is addressed by an int uid for
 * removal, position updates and landing updates.
 */
using System.Collections.Generic;
using UnityEngine;

using UIStatic;
using System;

/// <summary>
/// 动态加载应用控制器：动态创建多个角色控制器，用于PC大乱斗服务器传送。
/// </summary>
public interface IDynamicLoadApplicationController : IApplicationController
{
    #region 加载
    /// <summary>
    /// Completion comes through the three-argument callback. param is an opaque object supplied by
    /// the caller.
    /// </summary>
    void startLoadPrefabAsync(CyviDor.LoadApplicationController.LoadAssetType assetType, string url, System.Object param, UIDelegate<string, object, object> callback);
    #endregion
    #region 动态创建、动态删除

    /// <summary>
    /// 动态添加AddPlayer（AssetBundle加载）
    /// </summary>
    /// <param name="vo"></param>
    void addDynamicAddPlayer(AddPlayerVO vo);
    /// <summary>
    /// Removal, position updates and landing updates all find a player by int uid rather than by
    /// object reference.
    /// </summary>
    void removeDynamicAddPlayerByUID(int uid);
    void updateDynamicAddPlayerPosition(int uid, Vector3 pos);
    void updateDynamicAddPlayerLanding(int uid, int landingID, int landingIndex);
    void addDynamicAddNPC(AddNPCVO vo);
    void addDynamicWeapon(List<WeaponLoadAsyncVO> asyncVOs, IPlayerSprite playerSprite);

    /// <summary>
    /// This takes a URL and NPC resource data, not a VO. The created GameObject comes back through
    /// the callback, paired with an NPCResData.
    /// </summary>
    void addDynamicNPC(string url, NPCConfigData.NPCResData resData, UIStatic.UIDelegate<GameObject, NPCConfigData.NPCResData> callback);

    /// <summary>
    /// 动态添加玩家角色逻辑
    /// </summary>
    /// <returns>The dynamic create player.</returns>
    /// <param name="modelId">动态创建玩家角色模式.</param>
    /// <param name="carrierModelId">载具模型id.</param>
    /// <param name="roleData">动态创建角色身上所附带的角色信息.</param>
    /// <param name="syncKey">A unique key for multi-player sync</param>
    void addDynamicCreatePlayer(
        int modelId,
        int carrierModelId,
        RoleData roleData,
        int sceneType,
        int sceneMoveType,
        String syncKey,
        int defaultBehavior,
        UIDelegate<CreatePlayerAsyncVO, IPlayer> createCallback,
        System.Object createParam,
        UIDelegate<CreatePlayerAsyncVO> loadCallback);

    /// <summary>
    /// This has exactly the same parameter list as addDynamicCreatePlayer. Any difference lies in
    /// the implementation, not in the signature.
    /// </summary>
    void addDynamicCreateFollowPlayer(
            int modelId,
            int carrierModelId,
            RoleData roleData,
            int sceneType,
            int sceneMoveType,
            String syncKey,
            int defaultBehavior,
            UIDelegate<CreatePlayerAsyncVO, IPlayer> createCallback,
            System.Object createParam,
            UIDelegate<CreatePlayerAsyncVO> loadCallback);

    #endregion
    void start();
    void stop();
}

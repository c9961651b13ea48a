using UnityEngine;


/// <summary>
/// 战斗角色管理器接口，主要用于维护角色的Update更新
/// </summary>
public interface IFightPlayerManager
{
    /// <summary>
    /// 根据ID得到角色
    /// </summary>
    /// <param name="id">角色ID</param>
    /// <returns></returns>
    IFightPlayer getFightPlayer(int id);
    /// <summary>
    /// 添加战斗角色到MANAGER中
    /// </summary>
    /// <param name="player">角色</param>
    void addFightPlayer(IFightPlayer player);
    /// <summary>
    /// 从MANAGER中移除指定角色
    /// </summary>
    /// <param name="player">角色</param>
    void removeFightPlayer(IFightPlayer player); 
    /// <summary>
    /// 移除所有的角色
    /// </summary>
    void removeAllFightPlayers();
    /// <summary>
    /// 在MANAGER进行UPDATE时出发
    /// </summary>
    /// <param name="deltaTime">更新时间间隔</param>
    void update(float deltaTime);

    /// <summary>
    /// One listener per manager; setting a new one replaces the old one.
    /// </summary>
    void setFightPlayerManagerEventListener(IFightPlayerManagerEventListener listener);

    /// <summary>
    /// Turns sync key mode on or off for the players this manager maintains.
    /// </summary>
    void turnOnSyncKeyMode();
    void turnOffSyncKeyMode();
    void turnOnForceSyncMode();
    void turnOffForceSyncMode();

    bool isSyncKeyMode();
    bool isForceSyncMode();

    /// <summary>
    /// Begins the battle for the players this manager holds.
    /// </summary>
    void startBattle();
}

/*
 * Tracks collisions between characters by uid. Players are added, refreshed and removed, listeners
 * registered per uid receive start, ongoing and end events, and an ignore list holds uids.
 */
using UnityEngine;

public interface IRoleCollisionApplicationController : IApplicationController
{
    void addCollisionListener(int uid, IRoleCollisionEventListener listener);
    void removeCollisionListener(int uid, IRoleCollisionEventListener listener);

    void addCollision(IPlayer player);
    void refreshCollision(IPlayer player);
    void removeCollision(int uid);

    // 通过uid及位置判断是否产生碰撞，不会主动触发IRoleCollisionEventListener事件
    bool updateCollision(int uid, Vector3 position, ref Vector3 offset, ref Vector3 hitPosition);
    void clearCollisions();

    void addToIgnoreList(int uid);
    void removeFromIgnoreList(int uid);
}

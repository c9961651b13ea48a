/*
 * Callbacks from an SPlayerSprite to its owner, each passed the sprite first. They cover behavior
 * start, alpha change, attack frames with a list of GameObjects, move and sky frames, time scale,
 * shakes, triggers, show-time completion, side collisions, parkour collisions, drops, and players
 * entering or leaving. The sprite also uses them to request a fight agent and a cache level.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public interface IPlayerSpriteEventListener
{
    void onBehaviorStart(SPlayerSprite pPlayerSprite, int actionID);
    void onPlayerAlphaChange(SPlayerSprite pPlayerSprite, float alpha);
    void onAttackFrame(SPlayerSprite pPlayerSprite, int frameid, List<GameObject> objects);
    void onMoveFrame(SPlayerSprite pPlayerSprite, int frameid, float frameTime);
    void onInSkyFrame(SPlayerSprite pPlayerSprite, bool bInSky);
    void onTimeScale(SPlayerSprite pPlayerSprite, float scale);
    void onShakeFrame(SPlayerSprite pPlayerSprite, int nShake);
    void onTriggerStart(SPlayerSprite pPlayerSprite, System.Object trigger);
    void onTriggerEnd(SPlayerSprite pPlayerSprite, System.Object trigger);
    void onShowTimeComplete(SPlayerSprite pPlayerSprite);
    void onCollisionHitSides(SPlayerSprite pPlayerSprite, Vector3 fromPosition, Vector3 toPosition);
    void onPickDrop(SPlayerSprite pPlayerSprite, BattleDropItem dropItem);

    void onPlayerEnter(SPlayerSprite pPlayerSprite, IFightPlayer player);
    void onPlayerExit(SPlayerSprite pPlayerSprite, IFightPlayer player);
    void onCollisionInParkour(SPlayerSprite pPlayerSprite, float angle, float dir);
    void onRequestFightAgent(SPlayerSprite pPlayerSprite);
    /// <summary>
    /// cacheLevel is passed by ref, so the listener answers by writing a level back into it.
    /// </summary>
    void onRequestCacheLevel(SPlayerSprite pPlayerSprite, ref CacheManager.CacheLevel cacheLevel);
}

/*
 * Receives a player's position changes, either set directly or with an offset.
 */
using UnityEngine;

public interface IPlayerFollowEventListener
{
    void onPlayerPositionChangedDirectly(IPlayer player, Vector3 position);
    void onPlayerPositionChanged(IPlayer player, Vector3 position, Vector3 offset);
}

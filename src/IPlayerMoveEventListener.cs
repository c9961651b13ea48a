/*
 * Listener type taken by IPlayer.gotoPosition; it receives the player and a position.
 */
using UnityEngine;

public interface IPlayerMoveEventListener
{
    void onMoveCompleted(IPlayer player, Vector3 position);
}

/*
 * Collision events between two characters, each identified by a uid and a target uid.
 */
using UnityEngine;

public interface IRoleCollisionEventListener
{
    void onRoleCollisionStart(int uid, int targetUId);
    void onRoleCollisionEnd(int uid, int targetUId);
    void onRoleCollisionIng(int uid, int targetUId);
}

using UnityEngine;

/// <summary>
/// 战斗角色碰撞事件侦听器
/// </summary>
public interface IFightPlayerCollisionEventListener
{
    /// <summary>
    /// 当玩家角色碰撞到边界时出发
    /// </summary>
    /// <param name="fightPlayer">玩家角色</param>
    /// <param name="fromPosition">玩家角色碰撞前位置</param>
    /// <param name="toPosition">玩家角色碰撞后位置</param>
    void onFightPlayerCollisionHitSides(IFightPlayer fightPlayer, Vector3 fromPosition, Vector3 toPosition);
}

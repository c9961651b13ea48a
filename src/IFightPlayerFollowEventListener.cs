using UnityEngine;

/// <summary>
/// 战斗角色跟随事件监听器
/// </summary>
public interface IFightPlayerFollowEventListener
{
    /// <summary>
    /// 当玩家角色移动时触发
    /// </summary>
    /// <param name="fightPlayer">玩家角色</param>
    /// <param name="position">玩家角色的目标位置</param>
    void onFightPlayerPositionChangedDirectly(IFightPlayer fightPlayer, Vector3 position);
    /// <summary>
    /// 当玩家角色移动时触发
    /// </summary>
    /// <param name="fightPlayer">玩家角色</param>
    /// <param name="position">玩家角色的目标位置</param>
    /// <param name="offset">玩家角色的目标相对位置</param>
    void onFightPlayerPositionChanged(IFightPlayer fightPlayer, Vector3 position, Vector3 offset);
}

using CyviDor;
using UnityEngine;

/// <summary>
/// 战斗角色BEHAVIOR事件侦听器
/// </summary>
public interface IFightPlayerDoBehaviorEventListener
{
    /// <summary>
    /// 当玩家角色开始BEHAVIOR时触发
    /// </summary>
    /// <param name="fightPlayer">玩家角色</param>
    /// <param name="behaviorParam">BEHAVIOR参数</param>
    void onFightPlayerDoBehaviorStart(IFightPlayer fightPlayer, DoBehaviorParams behaviorParam);
    /// <summary>
    /// 当玩家角色结束BEHAVIOR时触发
    /// </summary>
    /// <param name="fightPlayer">玩家角色</param>
    /// <param name="behaviorParam">BEHAVIOR参数</param>
    void onFightPlayerDoBehaviorEnd(IFightPlayer fightPlayer, DoBehaviorParams behaviorParam);
}

using UnityEngine;

/// <summary>
/// 战斗角色登场事件侦听器
/// </summary>
public interface IFightPlayerShowTimeEventListener
{
    /// <summary>
    /// 当登场剧情完成时出发
    /// </summary>
    /// <param name="fightPlayer">玩家角色对象</param>
    void onFightPlayerShowTimeComplete(IFightPlayer fightPlayer);
}

using UnityEngine;

/// <summary>
/// 战斗角色按键事件侦听器
/// </summary>
public interface IFightPlayerKeyEventListener
{
    /// <summary>
    /// 按键按下触发
    /// </summary>
    /// <param name="fightPlayer">玩家角色</param>
    /// <param name="keyCode">按键编码</param>
    void onFightPlayerKeyDown(IFightPlayer fightPlayer, int keyCode);
    /// <summary>
    /// 按键松开触发
    /// </summary>
    /// <param name="fightPlayer">玩家角色</param>
    /// <param name="keyCode">按键编码</param>
    void onFightPlayerKeyUp(IFightPlayer fightPlayer, int keyCode);
}

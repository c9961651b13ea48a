using UnityEngine;

/// <summary>
/// 动作接口
/// </summary>
public interface IFightAction
{
    /// <summary>
    /// 获取动作事件监听器
    /// </summary>
    /// <returns></returns>
    IFightActionEventListener getActionEventListener();

    /// <summary>
    /// 动作复位
    /// </summary>
    void reset();
}
/// <summary>
/// 战斗动作事件监听器
/// </summary>
public interface IFightActionEventListener
{
    /// <summary>
    /// 当动作执行完毕时出发
    /// </summary>
    /// <param name="player">出发动作者</param>
    void onActionCompleted(IFightPlayer player, IFightAction action = null);
}

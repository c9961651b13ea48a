using UnityEngine;

/// <summary>
/// 战斗角色临近事件侦听器
/// </summary>
public interface IFightPlayerCloserEventListener
{
    /// <summary>
    /// 监听的目标角色进入交互距离的事件
    /// </summary>
    /// <param name="target">目标角色</param>
    void onTargetPlayerEnter(IFightPlayer source, IFightPlayer target);
    /// <summary>
    /// 监听的目标角色离开交互距离的事件
    /// </summary>
    /// <param name="target">目标角色</param>
    void onTargetPlayerLeave(IFightPlayer source, IFightPlayer target);
}

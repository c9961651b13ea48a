/// <summary>
/// 全局计时器本地事件监听器。本地事件在TIME LOOP中触发。执行时间依赖于渲染频率(FPS)（时钟取系统时间）。
/// </summary>
public interface IGlobalTimerLocalListener
{
    bool onGlobalTimerLocal(GlobalTimerParam param);
}

/// <summary>
/// Has the same shape as the other timer listeners: one GlobalTimerParam in and a bool out.
/// </summary>
public interface IGlobalTimerRenderListener
{
    bool onGlobalTimerRender(GlobalTimerParam param);
}

/// <summary>
/// 全局计时器同步事件监听器。同步网络消息队列处理比同事在TIME LOOP之后，所有本地事件都执行完毕之前执行。执行时间受FPS影响。（时钟取系统时间）
/// </summary>
public interface IGlobalTimerSyncListener
{
    bool onGlobalTimerSync(GlobalTimerParam param);
}

/// <summary>
/// 全局计时器事件监听器。执行时间与FPS不相关（时钟取逻辑FRAME）。应该总是在LOCAL和SYNC之后处理完毕。
/// </summary>
public interface IGlobalTimerEventListener
{
    bool onGlobalTimerEvent(GlobalTimerParam param);
}

/// <summary>
/// 全局计时器迟后事件监听器。网络消息同步是在unity engine update方法中处理。可能权限高于同步方法，可能低于同步方法。执行时间受FPS影响。（时钟取系统时间）
///</summary>
public interface IGlobalTimerLateListener
{
    /// <summary>
    /// Each of the five timer listeners has exactly one callback, so a class that wants several
    /// timing phases implements several interfaces.
    /// </summary>
    bool onGlobalTimerLate(GlobalTimerParam param);
}

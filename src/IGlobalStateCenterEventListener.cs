/// <summary>
/// 全局状态中心状态事件监听器
/// </summary>
public interface IGlobalStateCenterEventListener
{
    /// <summary>
    /// The overloads pass the old state as either an int or a bool. The new state is not passed.
    /// </summary>
    void onGlobalStateChange(GlobalStateCenter.StateType type, int oldState);
    void onGlobalStateChange(GlobalStateCenter.StateType type, bool oldState);
}

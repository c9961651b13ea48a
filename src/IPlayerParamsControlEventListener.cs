/// <summary>
/// 初始化params参数回调监听接口
/// </summary>
public interface IPlayerParamsControlAbility
{
    void setPlayerParamsControlEventListener(IPlayerParamsControlEventListener listener);
}

/// <summary>
/// Listener set through IPlayerParamsControlAbility; it receives a BaseParamsObject.
/// </summary>
public interface IPlayerParamsControlEventListener
{
    void onPlayerParamsControlCompleted(BaseParamsObject parames);
}

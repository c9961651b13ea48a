/// <summary>
/// Listener registry like IUIEventWrapper but without collide or param members.
/// </summary>
public interface IUIPureEventWrapper<T> : IDispose, IUIWrapper
{
    bool addListener(T listener);
    bool removeListener(T listener);
    void removeAllListeners();
    System.Collections.Generic.List<T> getListners();
}

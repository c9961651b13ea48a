/// <summary>
/// Generic listener registry that also carries collide and param wrapper members.
/// </summary>
public interface IUIEventWrapper<T> : IDispose, IUICollideWrapper, IUIParamWrapper
{
    bool addListener(T listener);
    bool removeListener(T listener);
    void removeAllListeners();
    System.Collections.Generic.List<T> getListners();
}

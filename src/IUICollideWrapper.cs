/// <summary>
/// Disposable parameter wrapper with separate settable flags for enabled, collision and visual
/// state.
/// </summary>
public interface IUICollideWrapper :
    IDispose,
    IUIParamWrapper
{
    bool isEnabled
    {
        get;
        set;
    }
    bool isCollideEnabled
    {
        get;
        set;
    }
    bool isVisualEnabled
    {
        get;
        set;
    }
}

/// <summary>
/// Button wrapper contract joining event, collide, param and base wrapper interfaces, with a
/// read-only color state and a settable key; listeners receive click, double click and press with
/// its pressed flag.
/// </summary>
public interface IUIButtonWrapper :
    IUIEventWrapper<IUIButtonWrapperEventListener>,
    IDispose,
    IUICollideWrapper,
    IUIParamWrapper,
    IUIWrapper
{
    UIButtonColor.State state
    {
        get;
    }

    string buttonKey
    {
        get;
        set;
    }
}

public interface IUIButtonWrapperEventListener
{
    void onUIButtonWrapperClick(IUIButtonWrapper wrapper);
    void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper);
    void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed);
}

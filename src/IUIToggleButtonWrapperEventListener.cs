/// <summary>
/// Toggle button contract with a settable selected flag and key and a group it can join; listeners
/// get select events with the selected flag, and group listeners learn which button was picked.
/// Both events pass the concrete UIToggleImageButtonWrapper rather than this interface.
/// </summary>
public interface IUIToggleButtonWrapper :
    IUIEventWrapper<IUIToggleButtonWrapperEventListener>,
    IDispose,
    IUICollideWrapper,
    IUIParamWrapper
{
    bool isSelected
    {
        get;
        set;
    }

    string buttonKey
    {
        get;
        set;
    }

    void setGroup(UIToggleButtonWrapperGroup group);
}

public interface IUIToggleButtonWrapperEventListener
{
    void onUIToggleButtonWrapperSelect(UIToggleImageButtonWrapper wrapper, bool selected);
}

public interface IUIToggleButtonWrapperGroupEventListener
{
    void onGroupSelectUIToggleButtonWrapper(UIToggleButtonWrapperGroup group, UIToggleImageButtonWrapper wrapper);
}

/// <summary>
/// Listener contracts for a check button changing, with its checked flag, and for a group reporting
/// which button it selected.
/// </summary>
public interface IUICheckButtonWrapperEventListener
{
    void onUICheckButtonWrapperCheck(UICheckButtonWrapper wrapper, bool isChecked);
}

public interface IUICheckButtonWrapperGroupEventListener
{
    void onGroupSelectUICheckButtonWrapper(UICheckButtonWrapperGroup group, UICheckButtonWrapper wrapper);
}

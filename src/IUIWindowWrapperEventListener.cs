/// <summary>
/// Listener for a window's close button and help button clicks.
/// </summary>
public interface IUIWindowWrapperEventListener
{
    void onUIWindowWrapperCloseClick(UIWindowWrapper wrapper);

    void onUIWindowWrapperHelpClick(UIWindowWrapper wrapper);
}

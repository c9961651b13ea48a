/// <summary>
/// Listener receiving the page control and its new current page number.
/// </summary>
public interface IUIPageControlWrapperEventListener
{
    void onUIPageControlWrapperPageChange(UIPageControlWrapper wrapper, int currentPage);
}

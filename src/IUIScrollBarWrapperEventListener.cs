/// <summary>
/// Listener told when a scroll bar's value changes.
/// </summary>
public interface IUIScrollBarWrapperEventListener
{
    void onUIScrollBarWrapperValueChange(UIScrollBarWrapper wrapper);
}

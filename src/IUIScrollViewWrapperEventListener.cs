/// <summary>
/// Listener receiving the scroll view wrapper on click.
/// </summary>
public interface IUIScrollViewWrapperEventListener
{
    void onClick(UIScrollViewWrapper wrapper);
}

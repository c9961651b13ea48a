/// <summary>
/// Listener receiving the clicked sprite wrapper when it is clicked.
/// </summary>
public interface IUIClickableSpriteWrapperEventListener
{
    void onUIClickableSpriteWrapperClick(UIClickableSpriteWrapper wrapper);
}

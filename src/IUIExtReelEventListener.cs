/// <summary>
/// Listener told which reel completed.
/// </summary>
public interface IUIExtReelEventListener
{
    void onUIExtReelComplete(UIExtReel reel);
}

/// <summary>
/// Parameterless callback for when a tweener finishes.
/// </summary>
public interface IUITweenerEventListener
{
    void onUITweenerFinished();
}

/// <summary>
/// Listeners for tween completion and for named string notifications from a tween.
/// </summary>
public interface IUITweenWrapperEventListener
{
    void onUITweenWrapperComplete(IUITweenWrapper tween);
}

public interface IUITweenWrapperNotificationEventListener
{
    void onUITweenWrapperNotification(IUITweenWrapper tween, string noti);
}

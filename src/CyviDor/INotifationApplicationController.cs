/*
 * Notification hub. Listeners are added and removed here, and notifyReceiveNotification takes the
 * same string and object pair that listeners get in onHandleNotification.
 */
namespace CyviDor
{
    public interface INotifationApplicationController : IApplicationController
    {
        void addApplicationControllerEventListener(INotifationApplicationControllerEventListener listener);
        void removeApplicationControllerEventListener(INotifationApplicationControllerEventListener listener);
        void notifyReceiveNotification(string notifacation, object obj);
    }
}

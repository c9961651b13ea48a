/*
 * Receives a notification string and its associated object.
 */
namespace CyviDor
{
    public interface INotifationApplicationControllerEventListener
    {
        void onHandleNotification(string notifacation, object obj);
    }
}

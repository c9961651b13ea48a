// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class AppNotification
    {
        public const string CHAR_NUM_VALUE_CHANGE = ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE;
        public const string DAY_LIMIT_NOTI = ApplicationNotificationCenter.DAY_LIMIT_NOTI;
        public const string ON_SELECT_PET = ApplicationNotificationCenter.ON_SELECT_PET;
    }
}

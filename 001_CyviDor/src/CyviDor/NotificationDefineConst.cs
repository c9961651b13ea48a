// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotificationDefineConst
    {
        public const string AWARD_ENTERY_INFO_NOTI = ApplicationNotificationCenter.AWARD_ENTERY_INFO_NOTI;
        public const string CHAR_NUM_VALUE_CHANGE = ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE;
        public const string COPY_PROGRESS_NOTI = ApplicationNotificationCenter.COPY_PROGRESS_NOTI;
        public const string ENERGY_CHANGE = ApplicationNotificationCenter.ENERGY_CHANGE;
        public const string GAIN_AWARD_ENTERY_END = ApplicationNotificationCenter.GAIN_AWARD_ENTERY_END;
        public const string GET_AWARD_ENTERY_INFO_DO = ApplicationNotificationCenter.GET_AWARD_ENTERY_INFO_DO;
        public const string OPEN_COPY_DETAILS = ApplicationNotificationCenter.OPEN_COPY_DETAILS;
    }
}

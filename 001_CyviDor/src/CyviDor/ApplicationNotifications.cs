// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class ApplicationNotifications
    {
        public const string ADD_CARGO_INFO_NOTI = ApplicationNotificationCenter.ADD_CARGO_INFO_NOTI;
        public const string ASK_UP_VIP = ApplicationNotificationCenter.ASK_UP_VIP;
        public const string BACK_ONLINE_NOTI = ApplicationNotificationCenter.BACK_ONLINE_NOTI;
        public const string BUY_ROB_DO = ApplicationNotificationCenter.BUY_ROB_DO;
        public const string CARGO_INFO_NOTI = ApplicationNotificationCenter.CARGO_INFO_NOTI;
        public const string CD_COUNT_DONW = ApplicationNotificationCenter.CD_COUNT_DONW;
        public const string DAY_LIMIT_NOTI = ApplicationNotificationCenter.DAY_LIMIT_NOTI;
        public const string END_CD_COUNT_DONW = ApplicationNotificationCenter.END_CD_COUNT_DONW;
        public const string GET_CARGO_INFO_DO = ApplicationNotificationCenter.GET_CARGO_INFO_DO;
        public const string GET_MY_CARGO_ROB_LOG_DO = ApplicationNotificationCenter.GET_MY_CARGO_ROB_LOG_DO;
        public const string GO_BACK_LAST_SCENE = ApplicationNotificationCenter.GO_BACK_LAST_SCENE;
        public const string MAIL_NOTI = ApplicationNotificationCenter.MAIL_NOTI;
        public const string MY_CARGO_ROB_LOG_NOTI = "MY_CARGO_ROB_LOG_NOTI";
        public const string OPEN_SHIP_AWARD = ApplicationNotificationCenter.OPEN_SHIP_AWARD;
        public const string OPEN_SHIP_START = ApplicationNotificationCenter.OPEN_SHIP_START;
        public const string OPEN_STRONG = ApplicationNotificationCenter.OPEN_STRONG;
        public const string READ_MAIL_DO = ApplicationNotificationCenter.READ_MAIL_DO;
        public const string READ_MAIL_END = ApplicationNotificationCenter.READ_MAIL_END;
        public const string REMOVE_ALL_CARGO_NOTI = ApplicationNotificationCenter.REMOVE_ALL_CARGO_NOTI;
        public const string REMOVE_CARGO_INFO_NOTI = ApplicationNotificationCenter.REMOVE_CARGO_INFO_NOTI;
        public const string SHIP_MOVE_ON = ApplicationNotificationCenter.SHIP_MOVE_ON;
        public const string SINGLE_CARGO_ROB_LOG_NOTI = ApplicationNotificationCenter.SINGLE_CARGO_ROB_LOG_NOTI;
        public const string SPEED_UP_CARGO_DO = ApplicationNotificationCenter.SPEED_UP_CARGO_DO;
    }
}

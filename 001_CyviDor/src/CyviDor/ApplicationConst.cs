// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class ApplicationConst
    {
        public const string ACCEPT_TASK_DO = ApplicationNotificationCenter.ACCEPT_TASK_DO;
        public const string COMMIT_TASK_DO = ApplicationNotificationCenter.COMMIT_TASK_DO;
        public const string DAY_LIMIT_NOTI = ApplicationNotificationCenter.DAY_LIMIT_NOTI;
        public const string GANG_TASK_MEDIATOR = WindowMediatorNameDefine.GANG_TASK_MEDIATOR;
        public const string OPEN_GANG_TASK = ApplicationNotificationCenter.OPEN_GANG_TASK;
        public const string TASK_INFO_NOTI = ApplicationNotificationCenter.TASK_INFO_NOTI;
        public const string TRY_FIND_PATH = ApplicationNotificationCenter.TRY_FIND_PATH;
    }
}

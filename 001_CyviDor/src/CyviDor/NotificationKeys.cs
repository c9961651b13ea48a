// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotificationKeys
    {
        public const string ACCEPT_TASK_END = ApplicationNotificationCenter.ACCEPT_TASK_END;
        public const string ALIVE_INFO_NOTI = ApplicationNotificationCenter.ALIVE_INFO_NOTI;
        public const string CHAR_TOWER_RANK_NOTI = ApplicationNotificationCenter.CHAR_TOWER_RANK_NOTI;
        public const string CITY_REFRESH_NPC_NOTI = ApplicationNotificationCenter.CITY_REFRESH_NPC_NOTI;
        public const string COMMIT_TASK_END = ApplicationNotificationCenter.COMMIT_TASK_END;
        public const string FETCH_TASK_LIST_END = ApplicationNotificationCenter.FETCH_TASK_LIST_END;
        public const string GET_ALIVE_INFO_DO = ApplicationNotificationCenter.GET_ALIVE_INFO_DO;
        public const string GET_CITY_REFRESH_NPC_END = ApplicationNotificationCenter.GET_CITY_REFRESH_NPC_END;
        public const string GET_DAY_LIMIT_DO = ApplicationNotificationCenter.GET_DAY_LIMIT_DO;
        public const string GET_WANTED_TASK_END = ApplicationNotificationCenter.GET_WANTED_TASK_END;
        public const string NEW_TOWER_INFO_NOTI = ApplicationNotificationCenter.NEW_TOWER_INFO_NOTI;
        public const string POST_STATISTICS_MESSAGE = ApplicationNotificationCenter.POST_STATISTICS_MESSAGE;
        public const string RECORD_START_COMMIT_TASK_STATE = ApplicationNotificationCenter.RECORD_START_COMMIT_TASK_STATE;
        public const string SAVE_COMMIT_TASKID = ApplicationNotificationCenter.SAVE_COMMIT_TASKID;
        public const string SHOW_TASK_PROMPT = ApplicationNotificationCenter.SHOW_TASK_PROMPT;
        public const string TASK_INFO_NOTI = ApplicationNotificationCenter.TASK_INFO_NOTI;
        public const string TASK_PROGRESS_CHANGE = ApplicationNotificationCenter.TASK_PROGRESS_CHANGE;
        public const string TOWER_HISTORY_NOTI = ApplicationNotificationCenter.TOWER_HISTORY_NOTI;
        public const string TOWER_LAYER_AWARD_NOTI = ApplicationNotificationCenter.TOWER_LAYER_AWARD_NOTI;
        public const string TOWER_ONE_KEY_PASS_END = ApplicationNotificationCenter.TOWER_ONE_KEY_PASS_END;
        public const string TOWER_RANK_NOTI = ApplicationNotificationCenter.TOWER_RANK_NOTI;
        public const string TOWER_SE_ZI_NOTI = ApplicationNotificationCenter.TOWER_SE_ZI_NOTI;
        public const string WANTED_TASK_NOTI = ApplicationNotificationCenter.WANTED_TASK_NOTI;
    }
}

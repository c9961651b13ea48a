// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotificationNames
    {
        public const string ACCEPT_TASK_DO = ApplicationNotificationCenter.ACCEPT_TASK_DO;
        public const string ALIVE_INFO_NOTI = ApplicationNotificationCenter.ALIVE_INFO_NOTI;
        public const string CHAR_NUM_VALUE_CHANGE = ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE;
        public const string COMMIT_TASK_DO = ApplicationNotificationCenter.COMMIT_TASK_DO;
        public const string FIND_GANG_TASK_NPC = ApplicationNotificationCenter.FIND_GANG_TASK_NPC;
        public const string GUIDE_DETAIL_0_PREPARE = ApplicationNotificationCenter.GUIDE_DETAIL_0_PREPARE;
        public const string GUIDE_DETAIL_1_PREPARE = ApplicationNotificationCenter.GUIDE_DETAIL_1_PREPARE;
        public const string GUIDE_STEP_NEXT = "GUIDE_STEP_NEXT";
        public const string GUIDE_TALK_COMPLETE = "GUIDE_TALK_COMPLETE";
        public const string GUIDE_TALK_NEXT = "GUIDE_TALK_NEXT";
        public const string GUIDE_TALK_START = ApplicationNotificationCenter.GUIDE_TALK_START;
        public const string MAIN_TASK_FIND_TAEGET = ApplicationNotificationCenter.MAIN_TASK_FIND_TAEGET;
        public const string NEW_SYS_OPEN_NOTI = ApplicationNotificationCenter.NEW_SYS_OPEN_NOTI;
        public const string NPC_FUNCTION_TALK_START = ApplicationNotificationCenter.NPC_FUNCTION_TALK_START;
        public const string ON_NPC_TALK_BTN_CLICK = ApplicationNotificationCenter.ON_NPC_TALK_BTN_CLICK;
        public const string OPEN_LEVEL_UP = ApplicationNotificationCenter.OPEN_LEVEL_UP;
        public const string REMOVE_TASK_NEW_NOTICE = ApplicationNotificationCenter.REMOVE_TASK_NEW_NOTICE;
        public const string TALK_NPC_TASK_DO = ApplicationNotificationCenter.TALK_NPC_TASK_DO;
        public const string TASK_INFO_NOTI = ApplicationNotificationCenter.TASK_INFO_NOTI;
        public const string TOWER_HISTORY_NOTI = ApplicationNotificationCenter.TOWER_HISTORY_NOTI;
        public const string TRIGGER_TASK_NPC_CLICK = ApplicationNotificationCenter.TRIGGER_TASK_NPC_CLICK;
        public const string TRY_FIND_PATH = ApplicationNotificationCenter.TRY_FIND_PATH;
        public const string TRY_HIDE_NPC_TALK_MEDIATOR = ApplicationNotificationCenter.TRY_HIDE_NPC_TALK_MEDIATOR;
        public const string TRY_NPC_TALK_MAGIC = ApplicationNotificationCenter.TRY_NPC_TALK_MAGIC;
        public const string TRY_OPEN_TASK_TAP = ApplicationNotificationCenter.TRY_OPEN_TASK_TAP;
    }
}

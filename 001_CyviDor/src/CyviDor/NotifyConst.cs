// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotifyConst
    {
        public const string ACT_MY_DATA_NOTI = ApplicationNotificationCenter.ACT_MY_DATA_NOTI;
        public const string ACT_RANK_DATA_NOTI = ApplicationNotificationCenter.ACT_RANK_DATA_NOTI;
        public const string CHAR_PUBLIC_INFO_NOTI = ApplicationNotificationCenter.CHAR_PUBLIC_INFO_NOTI;
        public const string DAY_LIMIT_NOTI = ApplicationNotificationCenter.DAY_LIMIT_NOTI;
        public const string DISABLE_CONTROLPANEL = ApplicationNotificationCenter.DISABLE_CONTROLPANEL;
        public const string ENABLE_CONTROLPANEL = ApplicationNotificationCenter.ENABLE_CONTROLPANEL;
        public const string ENTER_SCENE = ApplicationNotificationCenter.ENTER_SCENE;
        public const string FRIEND_INFO_NOTI = ApplicationNotificationCenter.FRIEND_INFO_NOTI;
        public const string GET_ACT_RANK_DATA_DO = ApplicationNotificationCenter.GET_ACT_RANK_DATA_DO;
        public const string GET_CHAR_PUBLIC_INFO_DO = ApplicationNotificationCenter.GET_CHAR_PUBLIC_INFO_DO;
        public const string GET_RANK_DO = ApplicationNotificationCenter.GET_RANK_DO;
        public const string GET_ZAN_DO = ApplicationNotificationCenter.GET_ZAN_DO;
        public const string GUIDE_SHOW_SCENE_UI = ApplicationNotificationCenter.GUIDE_SHOW_SCENE_UI;
        public const string GUIDE_TALK_START = ApplicationNotificationCenter.GUIDE_TALK_START;
        public const string HIDE_ALL_STORY_TALK = ApplicationNotificationCenter.HIDE_ALL_STORY_TALK;
        public const string HIDE_CONTROLPANEL = ApplicationNotificationCenter.HIDE_CONTROLPANEL;
        public const string HIDE_STORY_TALK = ApplicationNotificationCenter.HIDE_STORY_TALK;
        public const string LOADING_HIDE = ApplicationNotificationCenter.LOADING_HIDE;
        public const string NOTIFY_ACCEPT_TASK = "NOTIFY_ACCEPT_TASK";
        public const string NOTIFY_COMMIT_TASK = "NOTIFY_COMMIT_TASK";
        public const string NOTIFY_GUIDE_COMPLETE = "NOTIFY_GUIDE_COMPLETE";
        public const string NOTIFY_SET_USED_GUIDE_ID = "NOTIFY_SET_USED_GUIDE_ID";
        public const string NPC_GUIDE_TALK_START = ApplicationNotificationCenter.NPC_GUIDE_TALK_START;
        public const string OPEN_NEW_SYS_OPEN = ApplicationNotificationCenter.OPEN_NEW_SYS_OPEN;
        public const string OPEN_RANK = ApplicationNotificationCenter.OPEN_RANK;
        public const string POP_SYSTEM_ICON = ApplicationNotificationCenter.POP_SYSTEM_ICON;
        public const string POST_STATISTICS_MESSAGE = ApplicationNotificationCenter.POST_STATISTICS_MESSAGE;
        public const string RANK_NOTI = ApplicationNotificationCenter.RANK_NOTI;
        public const string SHOW_CONTROLPANEL = ApplicationNotificationCenter.SHOW_CONTROLPANEL;
        public const string SHOW_STORY_TALK = ApplicationNotificationCenter.SHOW_STORY_TALK;
        public const string TRY_HIDE_OTHER_PLAYER = ApplicationNotificationCenter.TRY_HIDE_OTHER_PLAYER;
        public const string TRY_PAUSE_PATH_FIND = ApplicationNotificationCenter.TRY_PAUSE_PATH_FIND;
        public const string TRY_RESUME_PATH_FIND = ApplicationNotificationCenter.TRY_RESUME_PATH_FIND;
        public const string TRY_SHOW_GUIDE_ARROW = ApplicationNotificationCenter.TRY_SHOW_GUIDE_ARROW;
        public const string TRY_SHOW_OTHER_PLAYER = ApplicationNotificationCenter.TRY_SHOW_OTHER_PLAYER;
        public const string WINDOW_DO_HIDE_VISUAL = ApplicationNotificationCenter.WINDOW_DO_HIDE_VISUAL;
        public const string WINDOW_DO_SHOW_VISUAL = ApplicationNotificationCenter.WINDOW_DO_SHOW_VISUAL;
        public const string ZAN_DO = ApplicationNotificationCenter.ZAN_DO;
        public const string ZAN_NOTI = ApplicationNotificationCenter.ZAN_NOTI;
    }
}

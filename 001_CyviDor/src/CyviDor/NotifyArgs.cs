// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotifyArgs
    {
        public const string ACITIVITY_NOTI = ApplicationNotificationCenter.ACITIVITY_NOTI;
        public const string ANSWER_INVITE_LOG_DO = ApplicationNotificationCenter.ANSWER_INVITE_LOG_DO;
        public const string BACK_ONLINE_NOTI = ApplicationNotificationCenter.BACK_ONLINE_NOTI;
        public const string CAMPUST_TEAM_EXIT_NOTI = ApplicationNotificationCenter.CAMPUST_TEAM_EXIT_NOTI;
        public const string CAMPUS_ACTIVITY_ENTER_NOTI = ApplicationNotificationCenter.CAMPUS_ACTIVITY_ENTER_NOTI;
        public const string CAMPUS_COUNTBOX_START_ANIMATION_DO = ApplicationNotificationCenter.CAMPUS_COUNTBOX_START_ANIMATION_DO;
        public const string CAMPUS_COUNT_TIME_OVER_DO = ApplicationNotificationCenter.CAMPUS_COUNT_TIME_OVER_DO;
        public const string CAMPUS_GAME_COUNT_TIME_DO = ApplicationNotificationCenter.CAMPUS_GAME_COUNT_TIME_DO;
        public const string CAMPUS_SMALLGAME_INSTANCE_END = ApplicationNotificationCenter.CAMPUS_SMALLGAME_INSTANCE_END;
        public const string CAMPUS_SMALLGAME_OPEN_REQUEST = ApplicationNotificationCenter.CAMPUS_SMALLGAME_OPEN_REQUEST;
        public const string CAMPUS_SMALLGAME_PLAY_NOTI = ApplicationNotificationCenter.CAMPUS_SMALLGAME_PLAY_NOTI;
        public const string CHAR_PUBLIC_INFO_NOTI = ApplicationNotificationCenter.CHAR_PUBLIC_INFO_NOTI;
        public const string CHAT_TEAM_INVATE_CLICK = ApplicationNotificationCenter.CHAT_TEAM_INVATE_CLICK;
        public const string COPY_TEAM_INVITE_CHATBOX_END = ApplicationNotificationCenter.COPY_TEAM_INVITE_CHATBOX_END;
        public const string COPY_TEAM_INVITE_DO = ApplicationNotificationCenter.COPY_TEAM_INVITE_DO;
        public const string CREATE_COPY_TEAM_DO = ApplicationNotificationCenter.CREATE_COPY_TEAM_DO;
        public const string CREATE_TEAM_END = ApplicationNotificationCenter.CREATE_TEAM_END;
        public const string DISMISS_TEAM_NOTI = ApplicationNotificationCenter.DISMISS_TEAM_NOTI;
        public const string END_CAMPUS_FANPAI_NOTI = ApplicationNotificationCenter.END_CAMPUS_FANPAI_NOTI;
        public const string END_CAMPUS_GAME_NOTI = ApplicationNotificationCenter.END_CAMPUS_GAME_NOTI;
        public const string END_SMALLGAME_TO_CAMPUS_NOTI = ApplicationNotificationCenter.END_SMALLGAME_TO_CAMPUS_NOTI;
        public const string EXIT_TEAM_DO = ApplicationNotificationCenter.EXIT_TEAM_DO;
        public const string EXIT_TEAM_NOTI = ApplicationNotificationCenter.EXIT_TEAM_NOTI;
        public const string GET_CHAR_PUBLIC_INFO_DO = ApplicationNotificationCenter.GET_CHAR_PUBLIC_INFO_DO;
        public const string HIDE_SMALL_GAME_DOING_STATE = ApplicationNotificationCenter.HIDE_SMALL_GAME_DOING_STATE;
        public const string JOIN_TEAM_DO = ApplicationNotificationCenter.JOIN_TEAM_DO;
        public const string JOIN_TEAM_NOTI = ApplicationNotificationCenter.JOIN_TEAM_NOTI;
        public const string LOADING_END = ApplicationNotificationCenter.LOADING_END;
        public const string LOOP_GAME_STATINFO_NOTI = ApplicationNotificationCenter.LOOP_GAME_STATINFO_NOTI;
        public const string LOOP_START_GAME_NOTI = ApplicationNotificationCenter.LOOP_START_GAME_NOTI;
        public const string MY_TEAM_INFO_NOTI = ApplicationNotificationCenter.MY_TEAM_INFO_NOTI;
        public const string RANDOM_CAMPUS_ENTRANCE_DO = ApplicationNotificationCenter.RANDOM_CAMPUS_ENTRANCE_DO;
        public const string RANDOM_CAMPUS_ENTRANCE_NOTI = ApplicationNotificationCenter.RANDOM_CAMPUS_ENTRANCE_NOTI;
        public const string REQ_SERVER_ENTER_SCENE_DO = ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO;
        public const string SELECT_SIMPLE_FRIEND = ApplicationNotificationCenter.SELECT_SIMPLE_FRIEND;
        public const string SHOW_SMALL_GAME_DOING_STATE = ApplicationNotificationCenter.SHOW_SMALL_GAME_DOING_STATE;
        public const string START_CAMPUS_GAME_END = ApplicationNotificationCenter.START_CAMPUS_GAME_END;
        public const string SYSTEM_NOTICE_NOTI = ApplicationNotificationCenter.SYSTEM_NOTICE_NOTI;
        public const string TRY_ANSWER_INVITE_CAMPUS = ApplicationNotificationCenter.TRY_ANSWER_INVITE_CAMPUS;
        public const string UPDATE_PLAYER_LIFE_STAT = ApplicationNotificationCenter.UPDATE_PLAYER_LIFE_STAT;
    }
}

// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class CommonGameNotes
    {
        public const string AntiAddictionState = "AntiAddictionState";
        public const string GAME_SDK_LOGOUT = "GAME_SDK_LOGOUT";
        public const string GAME_SDK_LOGOUT_FAILED = "GAME_SDK_LOGOUT_FAILED";
        public const string NO_RECORD_PERMISSION = ApplicationNotificationCenter.NO_RECORD_PERMISSION;
        public const string RELOGIN_SDK_BACK_SUCCESS = "RELOGIN_SDK_BACK_SUCCESS";
        public const string RELOGIN_SDK_SUCCESS = "RELOGIN_SDK_SUCCESS";
        public const string RONG_ADDTO_TEAM_FAILED = "RONG_ADDTO_TEAM_FAILED";
        public const string RONG_ADDTO_TEAM_SUCCESS = "RONG_ADDTO_TEAM_SUCCESS";
        public const string RONG_CONNECTED_FAILED = "RONG_CONNECTED_FAILED";
        public const string RONG_CONNECTED_SUCCESS = "RONG_CONNECTED_SUCCESS";
        public const string RONG_CREATE_TEAM_FAILED = "RONG_CREATE_TEAM_FAILED";
        public const string RONG_CREATE_TEAM_SUCCESS = "RONG_CREATE_TEAM_SUCCESS";
        public const string RONG_JOIN_CHATROOM_FAILED = "RONG_JOIN_CHATROOM_FAILED";
        public const string RONG_JOIN_CHATROOM_SUCCESS = "RONG_JOIN_CHATROOM_SUCCESS";
        public const string RONG_PLAY_VOICE_END = "RONG_PLAY_VOICE_END";
        public const string RONG_QUIT_TEAM_FAILED = "RONG_QUIT_TEAM_FAILED";
        public const string RONG_QUIT_TEAM_SUCCESS = "RONG_QUIT_TEAM_SUCCESS";
        public const string RONG_RECEIVE_TEXT = "RONG_RECEIVE_TEXT";
        public const string RONG_RECEIVE_VOICE = "RONG_RECEIVE_VOICE";
        public const string RONG_SEND_FAILED = "RONG_SEND_FAILED";
        public const string RONG_SEND_SUCCESS = "RONG_SEND_SUCCESS";
        public const string SDK_COMMON_COMMIT_INFO_FAILED = ApplicationNotificationCenter.SDK_COMMON_COMMIT_INFO_FAILED;
        public const string SDK_COMMON_COMMIT_INFO_SUCCESS = ApplicationNotificationCenter.SDK_COMMON_COMMIT_INFO_SUCCESS;
        public const string SDK_EXIT_GAME = ApplicationNotificationCenter.SDK_EXIT_GAME;
        public const string SDK_EXIT_GAME_CANCEL = ApplicationNotificationCenter.SDK_EXIT_GAME_CANCEL;
        public const string SDK_INIT_SUCCESS = "SDK_INIT_SUCCESS";
        public const string SDK_LOGIN_FAILED = "SDK_LOGIN_FAILED";
        public const string SDK_LOGIN_SUCCESS = "SDK_LOGIN_SUCCESS";
        public const string SDK_NEED_LOGIN = ApplicationNotificationCenter.SDK_NEED_LOGIN;
        public const string SDK_NEED_SELECT_ACCOUNT = ApplicationNotificationCenter.SDK_NEED_SELECT_ACCOUNT;
        public const string SDK_OPPO_GETINFO_FAILED = ApplicationNotificationCenter.SDK_OPPO_GETINFO_FAILED;
        public const string SDK_OPPO_GETINFO_SUCCESS = ApplicationNotificationCenter.SDK_OPPO_GETINFO_SUCCESS;
        public const string SDK_PAY_CANCEL = "SDK_PAY_CANCEL";
        public const string SDK_PAY_FAILED = "SDK_PAY_FAILED";
        public const string SDK_PAY_SUCCESS = "SDK_PAY_SUCCESS";
        public const string SDK_SWITCH_ACCOUNT = "SDK_SWITCH_ACCOUNT";
        public const string SDK_USE_GAME_EXIT = ApplicationNotificationCenter.SDK_USE_GAME_EXIT;
    }
}

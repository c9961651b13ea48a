// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class MediatorDefine
    {
        public const string ALREADY_GET_SERVER_LIST = ApplicationNotificationCenter.ALREADY_GET_SERVER_LIST;
        public const string CHANGE_SELECT_SERVER = ApplicationNotificationCenter.CHANGE_SELECT_SERVER;
        public const string COMMON_SDK_GUEST_BIND_FAILED = ApplicationNotificationCenter.COMMON_SDK_GUEST_BIND_FAILED;
        public const string COMMON_SDK_GUEST_BIND_SUCCESS = ApplicationNotificationCenter.COMMON_SDK_GUEST_BIND_SUCCESS;
        public const string COMMON_SDK_INIT_SUCCESS = ApplicationNotificationCenter.COMMON_SDK_INIT_SUCCESS;
        public const string COMMON_SDK_LOGIN_FAILED = ApplicationNotificationCenter.COMMON_SDK_LOGIN_FAILED;
        public const string COMMON_SDK_LOGIN_OUT = ApplicationNotificationCenter.COMMON_SDK_LOGIN_OUT;
        public const string COMMON_SDK_LOGIN_SUCCESS = ApplicationNotificationCenter.COMMON_SDK_LOGIN_SUCCESS;
        public const string COMMON_SDK_OPEN_APP_MARKET_DO = ApplicationNotificationCenter.COMMON_SDK_OPEN_APP_MARKET_DO;
        public const string COMMON_SDK_RELOGIN_BACK_SUCCESS = ApplicationNotificationCenter.COMMON_SDK_RELOGIN_BACK_SUCCESS;
        public const string COMMON_SDK_RELOGIN_SUCCESS = ApplicationNotificationCenter.COMMON_SDK_RELOGIN_SUCCESS;
        public const string COMMON_SDK_SWITCH_ACCOUNT = ApplicationNotificationCenter.COMMON_SDK_SWITCH_ACCOUNT;
        public const string FETCH_SERVER_ZONEINFO_FAILED = ApplicationNotificationCenter.FETCH_SERVER_ZONEINFO_FAILED;
        public const string FIRST_SCENE_PREPARED = ApplicationNotificationCenter.FIRST_SCENE_PREPARED;
        public const string FIRST_SCENE_RETURN = ApplicationNotificationCenter.FIRST_SCENE_RETURN;
        public const string FT_LOGIN = "FT_LOGIN";
        public const string FT_LOGIN_SDK_FAILED = ApplicationNotificationCenter.FT_LOGIN_SDK_FAILED;
        public const string FT_LOGIN_SDK_SUCCESS = ApplicationNotificationCenter.FT_LOGIN_SDK_SUCCESS;
        public const string FT_LOGIN_SERVER_SUCCESS = ApplicationNotificationCenter.FT_LOGIN_SERVER_SUCCESS;
        public const string FT_LOGOUT_SUCCESS = ApplicationNotificationCenter.FT_LOGOUT_SUCCESS;
        public const string GET_SERVER_ROLE_LIST_DO = ApplicationNotificationCenter.GET_SERVER_ROLE_LIST_DO;
        public const string GET_SERVER_ROLE_LIST_END = ApplicationNotificationCenter.GET_SERVER_ROLE_LIST_END;
        public const string GUIDE_MEDIATOR = WindowMediatorNameDefine.GUIDE_MEDIATOR;
        public const string LOADING_HIDE = ApplicationNotificationCenter.LOADING_HIDE;
        public const string LOADING_SHOW = ApplicationNotificationCenter.LOADING_SHOW;
        public const string LOAD_SCENE_PREPARED = ApplicationNotificationCenter.LOAD_SCENE_PREPARED;
        public const string LOGIN_NAME_INPUT_SHOW = ApplicationNotificationCenter.LOGIN_NAME_INPUT_SHOW;
        public const string LOGIN_NOTICE_MEDIATOR = WindowMediatorNameDefine.LOGIN_NOTICE_MEDIATOR;
        public const string LOGIN_SCENE_CREATE_NOTI = ApplicationNotificationCenter.LOGIN_SCENE_CREATE_NOTI;
        public const string LOGIN_SCENE_ENTER = ApplicationNotificationCenter.LOGIN_SCENE_ENTER;
        public const string LOGIN_SCENE_INIT_NOTI = ApplicationNotificationCenter.LOGIN_SCENE_INIT_NOTI;
        public const string LOGIN_SCENE_PREPARED = ApplicationNotificationCenter.LOGIN_SCENE_PREPARED;
        public const string MI_LOGIN_SDK_CANCEL = ApplicationNotificationCenter.MI_LOGIN_SDK_CANCEL;
        public const string NEW_LOGIN_MEDIATOR = WindowMediatorNameDefine.NEW_LOGIN_MEDIATOR;
        public const string NOTI_SERVER_CONNECT_FAILED = ApplicationNotificationCenter.NOTI_SERVER_CONNECT_FAILED;
        public const string OPENING_CG_COMPLETE = ApplicationNotificationCenter.OPENING_CG_COMPLETE;
        public const string OPENING_CG_PREPARED = ApplicationNotificationCenter.OPENING_CG_PREPARED;
        public const string OPENING_CG_SKIP = ApplicationNotificationCenter.OPENING_CG_SKIP;
        public const string POST_STATISTICS_LOGIN_ACCOUNT = ApplicationNotificationCenter.POST_STATISTICS_LOGIN_ACCOUNT;
        public const string POST_STATISTICS_LOGOUT_ACCOUNT = ApplicationNotificationCenter.POST_STATISTICS_LOGOUT_ACCOUNT;
        public const string RESET_GAME = ApplicationNotificationCenter.RESET_GAME;
        public const string RESOURCE_UPDATE_CHANGE_LOADING_BG = ApplicationNotificationCenter.RESOURCE_UPDATE_CHANGE_LOADING_BG;
        public const string RESOURCE_UPDATE_CHANGE_LOADING_TIPS = ApplicationNotificationCenter.RESOURCE_UPDATE_CHANGE_LOADING_TIPS;
        public const string SDK_VIVO_LOGIN_SERVER_SUCCESS = ApplicationNotificationCenter.SDK_VIVO_LOGIN_SERVER_SUCCESS;
        public const string SERVER_SELECT_MEDIATOR = WindowMediatorNameDefine.SERVER_SELECT_MEDIATOR;
        public const string STARTUP_UPDATE_BEGIN = ApplicationNotificationCenter.STARTUP_UPDATE_BEGIN;
        public const string STARTUP_UPDATE_COMPLETE = ApplicationNotificationCenter.STARTUP_UPDATE_COMPLETE;
    }
}

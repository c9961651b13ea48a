// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotifyConsts
    {
        public const string ASK_OPEN_VIP = ApplicationNotificationCenter.ASK_OPEN_VIP;
        public const string BACK_ONLINE_NOTI = ApplicationNotificationCenter.BACK_ONLINE_NOTI;
        public const string BACK_TO_MY_TEAM = ApplicationNotificationCenter.BACK_TO_MY_TEAM;
        public const string BUY_COPY_COUNT_DO = ApplicationNotificationCenter.BUY_COPY_COUNT_DO;
        public const string CD_COUNT_DONW = ApplicationNotificationCenter.CD_COUNT_DONW;
        public const string CHAR_NUM_VALUE_CHANGE = ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE;
        public const string CLEAR_XIUXING_COPY_RECORDS = ApplicationNotificationCenter.CLEAR_XIUXING_COPY_RECORDS;
        public const string CLEAR_XIUXING_COPY_REWARD = "CLEAR_XIUXING_COPY_REWARD";
        public const string CLOSE_BATTLE_NOW = ApplicationNotificationCenter.CLOSE_BATTLE_NOW;
        public const string COPY_END_NOTI = ApplicationNotificationCenter.COPY_END_NOTI;
        public const string DAILY_COPY_ONE_KEY_DO = ApplicationNotificationCenter.DAILY_COPY_ONE_KEY_DO;
        public const string DAY_LIMIT_NOTI = ApplicationNotificationCenter.DAY_LIMIT_NOTI;
        public const string END_CD_COUNT_DONW = ApplicationNotificationCenter.END_CD_COUNT_DONW;
        public const string ENTER_SINGLE_COPY_DO = ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO;
        public const string ENTER_SINGLE_XIUXING_COPY_DO = ApplicationNotificationCenter.ENTER_SINGLE_XIUXING_COPY_DO;
        public const string ENTER_SINGLE_XIUXING_COPY_END = ApplicationNotificationCenter.ENTER_SINGLE_XIUXING_COPY_END;
        public const string ENTER_TEAM_XIUXING_COPY_END = ApplicationNotificationCenter.ENTER_TEAM_XIUXING_COPY_END;
        public const string ENTER_XIUXING_COPY_DO = ApplicationNotificationCenter.ENTER_XIUXING_COPY_DO;
        public const string EXIT_COPY = ApplicationNotificationCenter.EXIT_COPY;
        public const string EXIT_XIUXING_COPY = ApplicationNotificationCenter.EXIT_XIUXING_COPY;
        public const string GET_XIUXING_COPY_INFO_DO = ApplicationNotificationCenter.GET_XIUXING_COPY_INFO_DO;
        public const string GOTO_NEXT_XIUXING_COPY = "GOTO_NEXT_XIUXING_COPY";
        public const string OPEN_BUY_ATTRI = ApplicationNotificationCenter.OPEN_BUY_ATTRI;
        public const string OPEN_DAY_FIGHT = ApplicationNotificationCenter.OPEN_DAY_FIGHT;
        public const string OPEN_DAY_FIGHT_LIST = ApplicationNotificationCenter.OPEN_DAY_FIGHT_LIST;
        public const string OPEN_DAY_FIGHT_ONE_KEY = ApplicationNotificationCenter.OPEN_DAY_FIGHT_ONE_KEY;
        public const string PROCESS_END_XIUXING_COPY = ApplicationNotificationCenter.PROCESS_END_XIUXING_COPY;
        public const string READ_MAIL_DO = ApplicationNotificationCenter.READ_MAIL_DO;
        public const string READ_MAIL_END = ApplicationNotificationCenter.READ_MAIL_END;
        public const string REQ_SERVER_ENTER_SCENE_DO = ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO;
        public const string RESET_BATTLE_VISUAL = ApplicationNotificationCenter.RESET_BATTLE_VISUAL;
        public const string RESET_GAME_NOTI = ApplicationNotificationCenter.RESET_GAME_NOTI;
        public const string RESTART_XIUXING_COPY = "RESTART_XIUXING_COPY";
        public const string SAVE_XIUXING_COPY_REWARD = ApplicationNotificationCenter.SAVE_XIUXING_COPY_REWARD;
        public const string START_NEW_XIUXING_COPY_FAILED = ApplicationNotificationCenter.START_NEW_XIUXING_COPY_FAILED;
        public const string TRY_OPEN_XIUXING_MEDIATOR_IN_COPY = ApplicationNotificationCenter.TRY_OPEN_XIUXING_MEDIATOR_IN_COPY;
        public const string TRY_OPEN_XIUXING_MEDIATOR_IN_TEAM = ApplicationNotificationCenter.TRY_OPEN_XIUXING_MEDIATOR_IN_TEAM;
        public const string TRY_WEAPON_TEAM_COPY = ApplicationNotificationCenter.TRY_WEAPON_TEAM_COPY;
        public const string VIP_LEVEL_UP = ApplicationNotificationCenter.VIP_LEVEL_UP;
        public const string XIUXING_COPY_INFO_NOTI = ApplicationNotificationCenter.XIUXING_COPY_INFO_NOTI;
        public const string XIUXING_COPY_PASS_SUCCESS = ApplicationNotificationCenter.XIUXING_COPY_PASS_SUCCESS;
    }
}

// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotiConst
    {
        public const string ACITIVITY_NOTI = ApplicationNotificationCenter.ACITIVITY_NOTI;
        public const string ACTIVITY_PREPER_COUNT_DOWN = ApplicationNotificationCenter.ACTIVITY_PREPER_COUNT_DOWN;
        public const string ACTIVITY_PREPER_COUNT_DOWN_END = ApplicationNotificationCenter.ACTIVITY_PREPER_COUNT_DOWN_END;
        public const string ACTIVITY_RUN_COUNT_DOWN = ApplicationNotificationCenter.ACTIVITY_RUN_COUNT_DOWN;
        public const string ACTIVITY_RUN_COUNT_DOWN_END = ApplicationNotificationCenter.ACTIVITY_RUN_COUNT_DOWN_END;
        public const string ASK_UP_VIP = ApplicationNotificationCenter.ASK_UP_VIP;
        public const string BATTLE_FIGHT_INFO_NOTI = ApplicationNotificationCenter.BATTLE_FIGHT_INFO_NOTI;
        public const string BOSS_COPY_ENTER_NOTI = ApplicationNotificationCenter.BOSS_COPY_ENTER_NOTI;
        public const string BOSS_COPY_PROGRESS_NOTI = ApplicationNotificationCenter.BOSS_COPY_PROGRESS_NOTI;
        public const string BUY_COPY_COUNT_DO = ApplicationNotificationCenter.BUY_COPY_COUNT_DO;
        public const string BUY_WINE_DO = ApplicationNotificationCenter.BUY_WINE_DO;
        public const string BUY_WINE_END = ApplicationNotificationCenter.BUY_WINE_END;
        public const string CAMPUS_SHAPE_ANSWER_NOTI = ApplicationNotificationCenter.CAMPUS_SHAPE_ANSWER_NOTI;
        public const string CAMPUS_SHAPE_MEDIATOR_NAME = "CAMPUS_SHAPE_MEDIATOR_NAME";
        public const string CAMPUS_SHAPE_QUESTION_NOTI = ApplicationNotificationCenter.CAMPUS_SHAPE_QUESTION_NOTI;
        public const string CAMPUS_SHAPE_TITLE_NOTI = ApplicationNotificationCenter.CAMPUS_SHAPE_TITLE_NOTI;
        public const string CD_COUNT_DONW = ApplicationNotificationCenter.CD_COUNT_DONW;
        public const string CD_INFO_NOTI = ApplicationNotificationCenter.CD_INFO_NOTI;
        public const string COPY_END_END = ApplicationNotificationCenter.COPY_END_END;
        public const string DAILY_COPY_ONE_KEY_DO = ApplicationNotificationCenter.DAILY_COPY_ONE_KEY_DO;
        public const string DOLL_ICON_COUNT_CHANGE_NOTI = "DOLL_ICON_COUNT_CHANGE_NOTI";
        public const string DO_INIT_WORLD_BOSS_COPY = ApplicationNotificationCenter.DO_INIT_WORLD_BOSS_COPY;
        public const string DRAW_WINE_DO = ApplicationNotificationCenter.DRAW_WINE_DO;
        public const string DRAW_WINE_END = ApplicationNotificationCenter.DRAW_WINE_END;
        public const string END_CAMPUS_FANPAI_NOTI = ApplicationNotificationCenter.END_CAMPUS_FANPAI_NOTI;
        public const string END_CAMPUS_GAME_NOTI = ApplicationNotificationCenter.END_CAMPUS_GAME_NOTI;
        public const string END_CD_COUNT_DONW = ApplicationNotificationCenter.END_CD_COUNT_DONW;
        public const string END_SMALLGAME_TO_CAMPUS_NOTI = ApplicationNotificationCenter.END_SMALLGAME_TO_CAMPUS_NOTI;
        public const string ENTER_MAIN_CITY = ApplicationNotificationCenter.ENTER_MAIN_CITY;
        public const string ENTER_SINGLE_COPY_DO = ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO;
        public const string EXIT_ACTIVITY_COPY = ApplicationNotificationCenter.EXIT_ACTIVITY_COPY;
        public const string EXIT_BATTLE_COPY_NOTI = ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI;
        public const string EXIT_WORLD_BOSS = ApplicationNotificationCenter.EXIT_WORLD_BOSS;
        public const string GET_BATTLE_FIGHT_INFO_DO = ApplicationNotificationCenter.GET_BATTLE_FIGHT_INFO_DO;
        public const string GET_CHAR_PUBLIC_INFO_DO = ApplicationNotificationCenter.GET_CHAR_PUBLIC_INFO_DO;
        public const string GET_PK_MATCH_FIGHT_LIST_DO = ApplicationNotificationCenter.GET_PK_MATCH_FIGHT_LIST_DO;
        public const string GET_PK_MATCH_HISTORY_DO = ApplicationNotificationCenter.GET_PK_MATCH_HISTORY_DO;
        public const string GO_BACK_LAST_SCENE = ApplicationNotificationCenter.GO_BACK_LAST_SCENE;
        public const string ITEM_INFO_NOTI = ApplicationNotificationCenter.ITEM_INFO_NOTI;
        public const string JOIN_ACITIVITY_DO = ApplicationNotificationCenter.JOIN_ACITIVITY_DO;
        public const string LEAVE_ACITIVITY_DO = ApplicationNotificationCenter.LEAVE_ACITIVITY_DO;
        public const string LEAVE_ACITIVITY_END = ApplicationNotificationCenter.LEAVE_ACITIVITY_END;
        public const string MY_FIGHT_INFO_NOTI = ApplicationNotificationCenter.MY_FIGHT_INFO_NOTI;
        public const string MediatorName = "MediatorName";
        public const string OPEN_DAY_COPY = ApplicationNotificationCenter.OPEN_DAY_COPY;
        public const string OPEN_DAY_FIGHT_LIST = ApplicationNotificationCenter.OPEN_DAY_FIGHT_LIST;
        public const string OPEN_DAY_FIGHT_ONE_KEY = ApplicationNotificationCenter.OPEN_DAY_FIGHT_ONE_KEY;
        public const string OPEN_WINDOW_HELP = ApplicationNotificationCenter.OPEN_WINDOW_HELP;
        public const string PK_MATCH_BUY_DO = ApplicationNotificationCenter.PK_MATCH_BUY_DO;
        public const string PK_MATCH_REFRESH_DO = ApplicationNotificationCenter.PK_MATCH_REFRESH_DO;
        public const string PK_MATCH_START_PK_DO = ApplicationNotificationCenter.PK_MATCH_START_PK_DO;
        public const string PROCESS_END_20_COPY = ApplicationNotificationCenter.PROCESS_END_20_COPY;
        public const string PROCESS_END_21_COPY = ApplicationNotificationCenter.PROCESS_END_21_COPY;
        public const string PROCESS_END_DAY_COPY = ApplicationNotificationCenter.PROCESS_END_DAY_COPY;
        public const string PROCESS_END_WORLD_BOSS_COPY = ApplicationNotificationCenter.PROCESS_END_WORLD_BOSS_COPY;
        public const string RANDOM_CAMPUS_ENTRANCE_NOTI = ApplicationNotificationCenter.RANDOM_CAMPUS_ENTRANCE_NOTI;
        public const string REQ_SERVER_ENTER_SCENE_DO = ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO;
        public const string RESET_GAME_NOTI = ApplicationNotificationCenter.RESET_GAME_NOTI;
        public const string SYNC_PLAYER_MOVE = ApplicationNotificationCenter.SYNC_PLAYER_MOVE;
        public const string TEAM_COPY_REVIVE_COUNTDOWN = ApplicationNotificationCenter.TEAM_COPY_REVIVE_COUNTDOWN;
        public const string TEAM_COPY_REVIVE_END = ApplicationNotificationCenter.TEAM_COPY_REVIVE_END;
        public const string TEAM_COPY_REVIVE_NOTI = ApplicationNotificationCenter.TEAM_COPY_REVIVE_NOTI;
        public const string TRY_ENTER_WORLD_BOSS_COPY = ApplicationNotificationCenter.TRY_ENTER_WORLD_BOSS_COPY;
        public const string VIP_LEVEL_UP = ApplicationNotificationCenter.VIP_LEVEL_UP;
        public const string WINE_ATTR_CHANGE_NOTI = ApplicationNotificationCenter.WINE_ATTR_CHANGE_NOTI;
        public const string WINE_LIMIT_CHANGE_NOTI = ApplicationNotificationCenter.WINE_LIMIT_CHANGE_NOTI;
    }
}

// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotificationConstant
    {
        public const string BACK_FROM_EXPEDITION_COPY = ApplicationNotificationCenter.BACK_FROM_EXPEDITION_COPY;
        public const string BACK_FROM_PK_MATCH_COPY = ApplicationNotificationCenter.BACK_FROM_PK_MATCH_COPY;
        public const string BACK_FROM_SHIP_ROB_COPY = ApplicationNotificationCenter.BACK_FROM_SHIP_ROB_COPY;
        public const string COPY_END_END = ApplicationNotificationCenter.COPY_END_END;
        public const string ENTER_MAIN_CITY = ApplicationNotificationCenter.ENTER_MAIN_CITY;
        public const string EXIT_BATTLE_COPY_NOTI = ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI;
        public const string GO_BACK_LAST_SCENE = ApplicationNotificationCenter.GO_BACK_LAST_SCENE;
        public const string OPEN_GANG_COPY = ApplicationNotificationCenter.OPEN_GANG_COPY;
        public const string OPEN_GB_ISLAND = ApplicationNotificationCenter.OPEN_GB_ISLAND;
        public const string OPEN_PK_SCORE = ApplicationNotificationCenter.OPEN_PK_SCORE;
        public const string OPEN_SINGLE_SCORE = ApplicationNotificationCenter.OPEN_SINGLE_SCORE;
        public const string PROCESS_END_BOAT_FIGHT_COPY = ApplicationNotificationCenter.PROCESS_END_BOAT_FIGHT_COPY;
        public const string PROCESS_END_GANG_BATTLE = ApplicationNotificationCenter.PROCESS_END_GANG_BATTLE;
        public const string PROCESS_END_GANG_COPY = ApplicationNotificationCenter.PROCESS_END_GANG_COPY;
        public const string PROCESS_END_PVP_COPY = ApplicationNotificationCenter.PROCESS_END_PVP_COPY;
        public const string PROCESS_END_TVT_COPY = ApplicationNotificationCenter.PROCESS_END_TVT_COPY;
        public const string TRY_CREATE_TVT = ApplicationNotificationCenter.TRY_CREATE_TVT;
    }
}

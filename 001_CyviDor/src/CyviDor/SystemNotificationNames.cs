// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class SystemNotificationNames
    {
        public const string CHAR_NUM_VALUE_CHANGE = ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE;
        public const string ITEM_INFO_NOTI = ApplicationNotificationCenter.ITEM_INFO_NOTI;
        public const string SHOW_STONE_COMPOSE = ApplicationNotificationCenter.SHOW_STONE_COMPOSE;
        public const string SHOW_STONE_TIPS = ApplicationNotificationCenter.SHOW_STONE_TIPS;
        public const string TRY_ELITE_MAIN_TEAM_COPY = ApplicationNotificationCenter.TRY_ELITE_MAIN_TEAM_COPY;
    }
}

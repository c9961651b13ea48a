// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class ActiveDefine
    {
        public const string CHAR_NUM_VALUE_CHANGE = ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE;
        public const string COPY_END_END = ApplicationNotificationCenter.COPY_END_END;
        public const string EXIT_BATTLE_COPY_NOTI = ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI;
        public const string GOTO_THE_NEXT_SECRET_COPY = ApplicationNotificationCenter.GOTO_THE_NEXT_SECRET_COPY;
        public const string GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1 = ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1;
        public const string OPEN_EXTRA_SECRET = ApplicationNotificationCenter.OPEN_EXTRA_SECRET;
        public const string OPEN_EXTRA_SECRET_CONTINUE = ApplicationNotificationCenter.OPEN_EXTRA_SECRET_CONTINUE;
        public const string OPEN_SIGN = ApplicationNotificationCenter.OPEN_SIGN;
        public const string RE_SIGN_DO = ApplicationNotificationCenter.RE_SIGN_DO;
        public const string SET_TEAM_SECRET_BEI_END = ApplicationNotificationCenter.SET_TEAM_SECRET_BEI_END;
        public const string SHOW_TEAM_ELITE_MAIN = ApplicationNotificationCenter.SHOW_TEAM_ELITE_MAIN;
        public const string SHOW_TEAM_SECRET = ApplicationNotificationCenter.SHOW_TEAM_SECRET;
        public const string SIGN_INFO_NOTI = ApplicationNotificationCenter.SIGN_INFO_NOTI;
        public const string TRY_EXIT_REAL_ELITE_COPY = ApplicationNotificationCenter.TRY_EXIT_REAL_ELITE_COPY;
        public const string WIPE_COPY_AWARD_NOTI = ApplicationNotificationCenter.WIPE_COPY_AWARD_NOTI;
    }
}

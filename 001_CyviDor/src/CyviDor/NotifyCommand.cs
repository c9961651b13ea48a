// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotifyCommand
    {
        public const string ASK_OPEN_VIP = ApplicationNotificationCenter.ASK_OPEN_VIP;
        public const string ASK_UP_VIP = ApplicationNotificationCenter.ASK_UP_VIP;
        public const string CREATE_BAND_DO = ApplicationNotificationCenter.CREATE_BAND_DO;
        public const string CREATE_GANG_DO = ApplicationNotificationCenter.CREATE_GANG_DO;
        public const string EXIT_BAND_DO = ApplicationNotificationCenter.EXIT_BAND_DO;
        public const string GAIN_AWARD_ENTERY_DO = ApplicationNotificationCenter.GAIN_AWARD_ENTERY_DO;
        public const string GET_ONLINE_STATE_DO = ApplicationNotificationCenter.GET_ONLINE_STATE_DO;
        public const string GO_BACK_LAST_SCENE = ApplicationNotificationCenter.GO_BACK_LAST_SCENE;
        public const string OPEN_PK_SCORE = ApplicationNotificationCenter.OPEN_PK_SCORE;
        public const string OPEN_SIMPLE_FRIEND = ApplicationNotificationCenter.OPEN_SIMPLE_FRIEND;
        public const string TRY_KICK_BAND_MEMBER = ApplicationNotificationCenter.TRY_KICK_BAND_MEMBER;
        public const string TRY_REPLACE_BAND_CAPTAIN = ApplicationNotificationCenter.TRY_REPLACE_BAND_CAPTAIN;
    }
}

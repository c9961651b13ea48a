// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotifyName
    {
        public const string CAMPUS_COUNTDOWN_OPEN_REQUEST = ApplicationNotificationCenter.CAMPUS_COUNTDOWN_OPEN_REQUEST;
        public const string CAMPUS_SMALLGAME_GRADE_LEVELUP_NOTI = ApplicationNotificationCenter.CAMPUS_SMALLGAME_GRADE_LEVELUP_NOTI;
        public const string CAMPUS_SMALLGAME_PLAY_NOTI = ApplicationNotificationCenter.CAMPUS_SMALLGAME_PLAY_NOTI;
        public const string COPY_TEAM_INVITE_CHATBOX_DO = ApplicationNotificationCenter.COPY_TEAM_INVITE_CHATBOX_DO;
        public const string COPY_TEAM_INVITE_CHATBOX_END = ApplicationNotificationCenter.COPY_TEAM_INVITE_CHATBOX_END;
    }
}

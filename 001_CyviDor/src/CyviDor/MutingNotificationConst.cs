// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class MutingNotificationConst
    {
        public const string CONTINUE_SINGLE_SCORE_DO = ApplicationNotificationCenter.CONTINUE_SINGLE_SCORE_DO;
        public const string EXIT_TEAM_DO = ApplicationNotificationCenter.EXIT_TEAM_DO;
        public const string OPEN_SIMPLE_FRIEND = ApplicationNotificationCenter.OPEN_SIMPLE_FRIEND;
        public const string START_PK_DO = ApplicationNotificationCenter.START_PK_DO;
        public const string START_SINGLE_SCORE_DO = ApplicationNotificationCenter.START_SINGLE_SCORE_DO;
        public const string TVT_START_MATCH_DO = ApplicationNotificationCenter.TVT_START_MATCH_DO;
    }
}

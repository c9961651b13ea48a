// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class MediatorName
    {
        public const string CAMPUS_COUNTDOWN_MEDIATOR = WindowMediatorNameDefine.CAMPUS_COUNTDOWN_MEDIATOR;
        public const string CAMPUS_GRADEUP_MEDIATOR = WindowMediatorNameDefine.CAMPUS_GRADEUP_MEDIATOR;
        public const string CAMPUS_INVITEWORLD_MEDIATOR = WindowMediatorNameDefine.CAMPUS_INVITEWORLD_MEDIATOR;
        public const string LING_QI_MEDIATOR = WindowMediatorNameDefine.LING_QI_MEDIATOR;
    }
}

// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class AppFacade
    {
        public const string ADD_PK_POWER = ApplicationNotificationCenter.ADD_PK_POWER;
        public const string AVATAR_REQ_END = ApplicationNotificationCenter.AVATAR_REQ_END;
    }
}

// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class MediatorConst
    {
        public const string CHAT_INVITE_STATE_CHANGE = ApplicationNotificationCenter.CHAT_INVITE_STATE_CHANGE;
        public const string CHAT_MEDIATOR = WindowMediatorNameDefine.CHAT_MEDIATOR;
        public const string COPY_DETAILS_MEDIATOR = WindowMediatorNameDefine.COPY_DETAILS_MEDIATOR;
    }
}

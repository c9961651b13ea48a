// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class MediatorConstant
    {
        public const string BOAT_MEDIATOR = WindowMediatorNameDefine.BOAT_MEDIATOR;
        public const string PVP_RESULT_MEDIATOR = WindowMediatorNameDefine.PVP_RESULT_MEDIATOR;
    }
}

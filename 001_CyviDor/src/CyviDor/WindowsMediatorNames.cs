// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class WindowsMediatorNames
    {
        public const string EXPEDITION_AWARD_MEDIATOR = WindowMediatorNameDefine.EXPEDITION_AWARD_MEDIATOR;
        public const string EXPEDITION_ENTRY_MEDIATOR = WindowMediatorNameDefine.EXPEDITION_ENTRY_MEDIATOR;
        public const string EXPEDITION_FIGHT_MEDIATOR = WindowMediatorNameDefine.EXPEDITION_FIGHT_MEDIATOR;
        public const string WEAPON_TIPS_MEDIATOR = WindowMediatorNameDefine.WEAPON_TIPS_MEDIATOR;
    }
}

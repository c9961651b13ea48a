// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotiId
    {
        public const string ADD_NOTICE_SHOW = ApplicationNotificationCenter.ADD_NOTICE_SHOW;
        public const string WG_COPY_TIME = ApplicationNotificationCenter.WG_COPY_TIME;
        public const string WG_CUR_HP_ATTR = ApplicationNotificationCenter.WG_CUR_HP_ATTR;
        public const string WG_HOST_ATTR = ApplicationNotificationCenter.WG_HOST_ATTR;
        public const string WG_MONSTER_ATTR = ApplicationNotificationCenter.WG_MONSTER_ATTR;
    }
}

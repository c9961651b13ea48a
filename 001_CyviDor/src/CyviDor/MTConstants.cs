// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class MTConstants
    {
        public const string g_ADD_PK_POWER = ApplicationNotificationCenter.ADD_PK_POWER;
        public const string g_CHAR_NUM_VALUE_CHANGE = ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE;
        public const string g_ENHANCE_WEAPON_END = ApplicationNotificationCenter.ENHANCE_WEAPON_END;
        public const string g_ITEM_INFO_NOTI = ApplicationNotificationCenter.ITEM_INFO_NOTI;
        public const string g_REFINE_WEAPON_END = ApplicationNotificationCenter.REFINE_WEAPON_END;
        public const string g_ROLE_ATTR_CHANGE = ApplicationNotificationCenter.ROLE_ATTR_CHANGE;
        public const string g_WEAPON_DELETE_NOTI = ApplicationNotificationCenter.WEAPON_DELETE_NOTI;
        public const string g_WEAPON_MEDIATOR = WindowMediatorNameDefine.WEAPON_MEDIATOR;
        public const string g_WEAPON_NOTI = ApplicationNotificationCenter.WEAPON_NOTI;
        public const string g_WP_LEVEL_UP_SCENE_ANI_END = ApplicationNotificationCenter.WP_LEVEL_UP_SCENE_ANI_END;
        public const string g_WP_RANK_UP_SCENE_ANI_END = ApplicationNotificationCenter.WP_RANK_UP_SCENE_ANI_END;
    }
}

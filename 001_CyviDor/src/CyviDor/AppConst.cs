// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class AppConst
    {
        public const string BUY_ATTRI_END = ApplicationNotificationCenter.BUY_ATTRI_END;
        public const string EQUIP_SKILL_CHANGE = ApplicationNotificationCenter.EQUIP_SKILL_CHANGE;
        public const string GET_OPEN_SKILL_END = ApplicationNotificationCenter.GET_OPEN_SKILL_END;
        public const string GET_SKILL_LIST_END = ApplicationNotificationCenter.GET_SKILL_LIST_END;
        public const string MG_SHOP_BUY_JUDGE_NOTI = ApplicationNotificationCenter.MG_SHOP_BUY_JUDGE_NOTI;
        public const string MG_SHOP_ITEM_REFREASH_NOTI = ApplicationNotificationCenter.MG_SHOP_ITEM_REFREASH_NOTI;
        public const string MG_SHOP_NOTI = ApplicationNotificationCenter.MG_SHOP_NOTI;
        public const string NEW_SKILL_OPEN = ApplicationNotificationCenter.NEW_SKILL_OPEN;
        public const int NUM_PER_THOUSAND = 1000;
        public const string OPEN_SKILL_NOTI = ApplicationNotificationCenter.OPEN_SKILL_NOTI;
        public const string SDK_ALIPAY_NOTY = ApplicationNotificationCenter.SDK_ALIPAY_NOTY;
        public const string SET_SHOU_SKILL_END = ApplicationNotificationCenter.SET_SHOU_SKILL_END;
        public const string SET_SKILL_END = ApplicationNotificationCenter.SET_SKILL_END;
        public const string SKILL_INFO_NOTI = ApplicationNotificationCenter.SKILL_INFO_NOTI;
        public const string SKILL_LEVEL_UP_END = ApplicationNotificationCenter.SKILL_LEVEL_UP_END;
    }
}

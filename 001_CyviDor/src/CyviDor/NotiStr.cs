// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotiStr
    {
        public const string BUY_MG_SHOP_DO = ApplicationNotificationCenter.BUY_MG_SHOP_DO;
        public const string CHAR_NUM_VALUE_CHANGE = ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE;
        public const string GET_MG_SHOP_DO = ApplicationNotificationCenter.GET_MG_SHOP_DO;
        public const string ITEM_INFO_NOTI = ApplicationNotificationCenter.ITEM_INFO_NOTI;
        public const string MG_SHOP_ITEM_REFREASH_NOTI = ApplicationNotificationCenter.MG_SHOP_ITEM_REFREASH_NOTI;
        public const string MG_SHOP_NOTI = ApplicationNotificationCenter.MG_SHOP_NOTI;
    }
}

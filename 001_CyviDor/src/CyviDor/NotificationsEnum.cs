// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotificationsEnum
    {
        public const string AUTO_DO_MAIN_TASK = ApplicationNotificationCenter.AUTO_DO_MAIN_TASK;
        public const string AWARD_ENTERY_INFO_NOTI = ApplicationNotificationCenter.AWARD_ENTERY_INFO_NOTI;
        public const string BAG_MEDIATOR_HIDE = ApplicationNotificationCenter.BAG_MEDIATOR_HIDE;
        public const string BUY_ENERGY_DO = ApplicationNotificationCenter.BUY_ENERGY_DO;
        public const string BUY_MG_SHOP_END = ApplicationNotificationCenter.BUY_MG_SHOP_END;
        public const string CD_COUNT_DONW = ApplicationNotificationCenter.CD_COUNT_DONW;
        public const string DAY_LIMIT_NOTI = ApplicationNotificationCenter.DAY_LIMIT_NOTI;
        public const string DISCONNEST_ONLINE_NOTI = ApplicationNotificationCenter.DISCONNEST_ONLINE_NOTI;
        public const string END_CD_COUNT_DONW = ApplicationNotificationCenter.END_CD_COUNT_DONW;
        public const string FLASK_BUFF_ICON = ApplicationNotificationCenter.FLASK_BUFF_ICON;
        public const string GAIN_AWARD_ENTERY_END = ApplicationNotificationCenter.GAIN_AWARD_ENTERY_END;
        public const string GANG_BUSINESS_NOTI = ApplicationNotificationCenter.GANG_BUSINESS_NOTI;
        public const string GET_MG_SHOP_DO = ApplicationNotificationCenter.GET_MG_SHOP_DO;
        public const string GET_WEAPON_DRAW_DO = ApplicationNotificationCenter.GET_WEAPON_DRAW_DO;
        public const string HONG_BAO_NOTI = ApplicationNotificationCenter.HONG_BAO_NOTI;
        public const string HOST_ATTRI_CHANGE = ApplicationNotificationCenter.HOST_ATTRI_CHANGE;
        public const string ITEM_INFO_NOTI = ApplicationNotificationCenter.ITEM_INFO_NOTI;
        public const string LA_BA_NOTI = ApplicationNotificationCenter.LA_BA_NOTI;
        public const string MAGIC_BOX_LIST_NOTI = ApplicationNotificationCenter.MAGIC_BOX_LIST_NOTI;
        public const string MAGIC_USE_TIMES_NOTI = ApplicationNotificationCenter.MAGIC_USE_TIMES_NOTI;
        public const string MY_GANG_DESTORY_NOTI = ApplicationNotificationCenter.MY_GANG_DESTORY_NOTI;
        public const string NEW_SYS_OPEN_NOTI = ApplicationNotificationCenter.NEW_SYS_OPEN_NOTI;
        public const string OPEN_ATTR = ApplicationNotificationCenter.OPEN_ATTR;
        public const string OPEN_BUY_ATTRI = ApplicationNotificationCenter.OPEN_BUY_ATTRI;
        public const string OPEN_GET_COIN = ApplicationNotificationCenter.OPEN_GET_COIN;
        public const string OPEN_MAGIC_BOX_END = ApplicationNotificationCenter.OPEN_MAGIC_BOX_END;
        public const string OPEN_VIP = ApplicationNotificationCenter.OPEN_VIP;
        public const string OPEN_VIP_TEQUAN = ApplicationNotificationCenter.OPEN_VIP_TEQUAN;
        public const string PAY_LIMIT_NOTI = ApplicationNotificationCenter.PAY_LIMIT_NOTI;
        public const string PLAYER_LANDING_END = ApplicationNotificationCenter.PLAYER_LANDING_END;
        public const string PLAYER_UNLANDING_END = ApplicationNotificationCenter.PLAYER_UNLANDING_END;
        public const string POP_SYSTEM_ICON = ApplicationNotificationCenter.POP_SYSTEM_ICON;
        public const string REMOVE_TASK_NEW_NOTICE = ApplicationNotificationCenter.REMOVE_TASK_NEW_NOTICE;
        public const string ROLE_BUFF_DELETE_NOTI = ApplicationNotificationCenter.ROLE_BUFF_DELETE_NOTI;
        public const string ROLE_BUFF_NOTI = ApplicationNotificationCenter.ROLE_BUFF_NOTI;
        public const string SHOW_SPE_PAO_MA = ApplicationNotificationCenter.SHOW_SPE_PAO_MA;
        public const string TASK_INFO_NOTI = ApplicationNotificationCenter.TASK_INFO_NOTI;
        public const string TRY_BUY_AOYI = ApplicationNotificationCenter.TRY_BUY_AOYI;
        public const string TRY_BUY_ENERGY = ApplicationNotificationCenter.TRY_BUY_ENERGY;
        public const string TRY_BUY_MAGIC = ApplicationNotificationCenter.TRY_BUY_MAGIC;
        public const string VIP_LEVEL_UP = ApplicationNotificationCenter.VIP_LEVEL_UP;
        public const string WEAPON_DRAW_INFO_NOTI = ApplicationNotificationCenter.WEAPON_DRAW_INFO_NOTI;
        public const string WINE_ATTR_CHANGE_NOTI = ApplicationNotificationCenter.WINE_ATTR_CHANGE_NOTI;
    }
}

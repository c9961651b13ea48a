// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotificationName
    {
        public const string ABADON_TASK_DO = ApplicationNotificationCenter.ABADON_TASK_DO;
        public const string ACCEPT_TASK_DO = ApplicationNotificationCenter.ACCEPT_TASK_DO;
        public const string ADD_PK_POWER = ApplicationNotificationCenter.ADD_PK_POWER;
        public const string ASK_OPEN_VIP = ApplicationNotificationCenter.ASK_OPEN_VIP;
        public const string ASK_UP_VIP = ApplicationNotificationCenter.ASK_UP_VIP;
        public const string AWARD_ENTERY_INFO_NOTI = ApplicationNotificationCenter.AWARD_ENTERY_INFO_NOTI;
        public const string BOX_OPEN_MEDIATOR = WindowMediatorNameDefine.BOX_OPEN_MEDIATOR;
        public const string BUY_AO_YI_DO = ApplicationNotificationCenter.BUY_AO_YI_DO;
        public const string BUY_ATTR_MEDIATOR = WindowMediatorNameDefine.BUY_ATTR_MEDIATOR;
        public const string BUY_COIN_DO = ApplicationNotificationCenter.BUY_COIN_DO;
        public const string BUY_ENERGY_DO = ApplicationNotificationCenter.BUY_ENERGY_DO;
        public const string BUY_MAGIC_DO = ApplicationNotificationCenter.BUY_MAGIC_DO;
        public const string BUY_WANTED_TASK_DO = ApplicationNotificationCenter.BUY_WANTED_TASK_DO;
        public const string CAMPUS_SMALLGAME_GRADE_LEVELUP_NOTI = ApplicationNotificationCenter.CAMPUS_SMALLGAME_GRADE_LEVELUP_NOTI;
        public const string CHANGE_CABIN_ROLE_DO = ApplicationNotificationCenter.CHANGE_CABIN_ROLE_DO;
        public const string CHAR_NUM_VALUE_CHANGE = ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE;
        public const string CLEAR_PK_RECORDS = ApplicationNotificationCenter.CLEAR_PK_RECORDS;
        public const string COMMIT_TASK_DO = ApplicationNotificationCenter.COMMIT_TASK_DO;
        public const string DAY_LIMIT_NOTI = ApplicationNotificationCenter.DAY_LIMIT_NOTI;
        public const string ENTER_BUILDING_SUCCESS = ApplicationNotificationCenter.ENTER_BUILDING_SUCCESS;
        public const string ENTER_COPY_SUCCESS = ApplicationNotificationCenter.ENTER_COPY_SUCCESS;
        public const string GAIN_AWARD_ENTERY_END = ApplicationNotificationCenter.GAIN_AWARD_ENTERY_END;
        public const string GET_CHAR_FIGHT_INFO_DO = ApplicationNotificationCenter.GET_CHAR_FIGHT_INFO_DO;
        public const string GET_CHAR_PUBLIC_INFO_DO = ApplicationNotificationCenter.GET_CHAR_PUBLIC_INFO_DO;
        public const string GET_COPY_BAG_PROGRESS_DO = ApplicationNotificationCenter.GET_COPY_BAG_PROGRESS_DO;
        public const string GET_ELITE_COPY_DO = ApplicationNotificationCenter.GET_ELITE_COPY_DO;
        public const string GET_LINGQI_DO = ApplicationNotificationCenter.GET_LINGQI_DO;
        public const string GET_MG_SHOP_DO = ApplicationNotificationCenter.GET_MG_SHOP_DO;
        public const string HIDE_CHECK_ROLE = ApplicationNotificationCenter.HIDE_CHECK_ROLE;
        public const string ITEM_INFO_NOTI = ApplicationNotificationCenter.ITEM_INFO_NOTI;
        public const string LEAVE_BUILDING_SUCCESS = ApplicationNotificationCenter.LEAVE_BUILDING_SUCCESS;
        public const string LINGQI_NOTI = ApplicationNotificationCenter.LINGQI_NOTI;
        public const string MG_SHOP_ITEM_REFREASH_NOTI = ApplicationNotificationCenter.MG_SHOP_ITEM_REFREASH_NOTI;
        public const string MG_SHOP_NOTI = ApplicationNotificationCenter.MG_SHOP_NOTI;
        public const string NPC_EVENT_ALL_END = ApplicationNotificationCenter.NPC_EVENT_ALL_END;
        public const string ON_CLICK_OTHER_PLAYER = ApplicationNotificationCenter.ON_CLICK_OTHER_PLAYER;
        public const string OPEN_ATTR_GET = ApplicationNotificationCenter.OPEN_ATTR_GET;
        public const string OPEN_AWARD_ENERGY = ApplicationNotificationCenter.OPEN_AWARD_ENERGY;
        public const string OPEN_BUY_ATTRI = ApplicationNotificationCenter.OPEN_BUY_ATTRI;
        public const string OPEN_BUY_COIN = ApplicationNotificationCenter.OPEN_BUY_COIN;
        public const string OPEN_COPY_DETAILS = ApplicationNotificationCenter.OPEN_COPY_DETAILS;
        public const string OPEN_GET_COIN = ApplicationNotificationCenter.OPEN_GET_COIN;
        public const string OPEN_MAGIC_BOX_DO = ApplicationNotificationCenter.OPEN_MAGIC_BOX_DO;
        public const string OPEN_MAGIC_BOX_UI = ApplicationNotificationCenter.OPEN_MAGIC_BOX_UI;
        public const string OPEN_ONCE_BOX_END = ApplicationNotificationCenter.OPEN_ONCE_BOX_END;
        public const string OPEN_VIP = ApplicationNotificationCenter.OPEN_VIP;
        public const string OTHER_EQUIP_PET_DO = ApplicationNotificationCenter.OTHER_EQUIP_PET_DO;
        public const string OTHER_EQUIP_PET_NOTI = ApplicationNotificationCenter.OTHER_EQUIP_PET_NOTI;
        public const string RECEIVE_CHAR_FIGHT_INFO = ApplicationNotificationCenter.RECEIVE_CHAR_FIGHT_INFO;
        public const string RESET_GAME_NOTI = ApplicationNotificationCenter.RESET_GAME_NOTI;
        public const string RESET_WANTED_TASK_DO = ApplicationNotificationCenter.RESET_WANTED_TASK_DO;
        public const string ROLE_ATTR_CHANGE = ApplicationNotificationCenter.ROLE_ATTR_CHANGE;
        public const string SINGLE_COPY_PART_REVIVE_CANCEL = ApplicationNotificationCenter.SINGLE_COPY_PART_REVIVE_CANCEL;
        public const string SINGLE_COPY_PART_REVIVE_FINISH = ApplicationNotificationCenter.SINGLE_COPY_PART_REVIVE_FINISH;
        public const string SINGLE_COPY_REVIVE_CANCEL = ApplicationNotificationCenter.SINGLE_COPY_REVIVE_CANCEL;
        public const string SINGLE_COPY_REVIVE_DO = ApplicationNotificationCenter.SINGLE_COPY_REVIVE_DO;
        public const string SINGLE_COPY_REVIVE_END = ApplicationNotificationCenter.SINGLE_COPY_REVIVE_END;
        public const string SINGLE_COPY_REVIVE_FINISH = ApplicationNotificationCenter.SINGLE_COPY_REVIVE_FINISH;
        public const string START_LINGQI_DO = ApplicationNotificationCenter.START_LINGQI_DO;
        public const string START_ROB_DO = ApplicationNotificationCenter.START_ROB_DO;
        public const string TRY_CHECK_ROLE_COMPARE = ApplicationNotificationCenter.TRY_CHECK_ROLE_COMPARE;
        public const string TRY_CHECK_ROLE_INFO = ApplicationNotificationCenter.TRY_CHECK_ROLE_INFO;
        public const string TRY_ENTER_ELITE_SCENE = "TRY_ENTER_ELITE_SCENE";
        public const string TRY_FIND_PATH = ApplicationNotificationCenter.TRY_FIND_PATH;
    }
}

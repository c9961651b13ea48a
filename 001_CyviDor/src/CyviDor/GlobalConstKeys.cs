// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class GlobalConstKeys
    {
        public const string ADD_PK_POWER = ApplicationNotificationCenter.ADD_PK_POWER;
        public const string BUY_ATTR_MEDIATOR = WindowMediatorNameDefine.BUY_ATTR_MEDIATOR;
        public const string CHAR_NUM_VALUE_CHANGE = ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE;
        public const string CLEAR_NEW_GET_SKILL = ApplicationNotificationCenter.CLEAR_NEW_GET_SKILL;
        public const string EQUIP_SKILL_CHANGE = ApplicationNotificationCenter.EQUIP_SKILL_CHANGE;
        public const string ITEM_INFO_NOTI = ApplicationNotificationCenter.ITEM_INFO_NOTI;
        public const string NEW_SKILL_OPEN = ApplicationNotificationCenter.NEW_SKILL_OPEN;
        public const string OPEN_ATTR_GET = ApplicationNotificationCenter.OPEN_ATTR_GET;
        public const string OPEN_SKILL_RANK_UP_PROMPT = ApplicationNotificationCenter.OPEN_SKILL_RANK_UP_PROMPT;
        public const string RANK_UP_PROMPT_CLOSE = ApplicationNotificationCenter.RANK_UP_PROMPT_CLOSE;
        public const string RANK_UP_SKILL_DO = ApplicationNotificationCenter.RANK_UP_SKILL_DO;
        public const string ROLE_ATTR_CHANGE = ApplicationNotificationCenter.ROLE_ATTR_CHANGE;
        public const string SET_SKILL_END = ApplicationNotificationCenter.SET_SKILL_END;
        public const string SKILL_BIG_MOVE_IN = ApplicationNotificationCenter.SKILL_BIG_MOVE_IN;
        public const string SKILL_INFO_NOTI = ApplicationNotificationCenter.SKILL_INFO_NOTI;
        public const string SKILL_LEVEL_UP_END = ApplicationNotificationCenter.SKILL_LEVEL_UP_END;
        public const string SKILL_MEDIATOR = WindowMediatorNameDefine.SKILL_MEDIATOR;
        public const string SKILL_RANKUP_ANI_BIG_0_END = ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_0_END;
        public const string SKILL_RANKUP_ANI_BIG_1_END = ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_1_END;
        public const string SKILL_RANKUP_ANI_BIG_2_END = ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_2_END;
        public const string SKILL_RANKUP_ANI_BIG_ALL_END = ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_ALL_END;
        public const string SKILL_RANKUP_ANI_BIG_ALL_END_PRE = ApplicationNotificationCenter.SKILL_RANKUP_ANI_BIG_ALL_END_PRE;
        public const string SKILL_RANKUP_ANI_SMALL_0_END = ApplicationNotificationCenter.SKILL_RANKUP_ANI_SMALL_0_END;
        public const string SKILL_RANKUP_ANI_SMALL_2_END = ApplicationNotificationCenter.SKILL_RANKUP_ANI_SMALL_2_END;
        public const string SKILL_RANKUP_ANI_SMALL_ALL_END = ApplicationNotificationCenter.SKILL_RANKUP_ANI_SMALL_ALL_END;
        public const string SKILL_RANK_UP = "SKILL_RANK_UP";
        public const string SKILL_RANK_UP_BIG = "SKILL_RANK_UP_BIG";
        public const string SKILL_RANK_UP_SMALL = "SKILL_RANK_UP_SMALL";
    }
}

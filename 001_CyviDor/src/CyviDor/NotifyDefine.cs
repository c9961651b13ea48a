// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotifyDefine
    {
        public const string ACCEPT_TASK_END = ApplicationNotificationCenter.ACCEPT_TASK_END;
        public const string CG_CAN_COMPLETE = ApplicationNotificationCenter.CG_CAN_COMPLETE;
        public const string CG_SKIP_HIDE = ApplicationNotificationCenter.CG_SKIP_HIDE;
        public const string CG_SKIP_RESTART = ApplicationNotificationCenter.CG_SKIP_RESTART;
        public const string CG_SKIP_SHOW = ApplicationNotificationCenter.CG_SKIP_SHOW;
        public const string COMMIT_TASK_END = ApplicationNotificationCenter.COMMIT_TASK_END;
        public const string COMPLETE_TASK_END = ApplicationNotificationCenter.COMPLETE_TASK_END;
        public const string FIRST_SCENE_RETURN = ApplicationNotificationCenter.FIRST_SCENE_RETURN;
        public const string GUIDE_BATTLE_ATTACK_ALL_END = ApplicationNotificationCenter.GUIDE_BATTLE_ATTACK_ALL_END;
        public const string GUIDE_BATTLE_BIG_SKILL = ApplicationNotificationCenter.GUIDE_BATTLE_BIG_SKILL;
        public const string GUIDE_BATTLE_BIG_SKILL_ATTACK = ApplicationNotificationCenter.GUIDE_BATTLE_BIG_SKILL_ATTACK;
        public const string GUIDE_BATTLE_BOSS_SP_END = ApplicationNotificationCenter.GUIDE_BATTLE_BOSS_SP_END;
        public const string GUIDE_MEDIATOR = WindowMediatorNameDefine.GUIDE_MEDIATOR;
        public const string GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1 = ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1;
        public const string GUIDE_TRIGGER_TYPE_ISLAND_SCENE = ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_ISLAND_SCENE;
        public const string HIDE_ALL_UI = ApplicationNotificationCenter.HIDE_ALL_UI;
        public const string LOADING_BEFORE_START = ApplicationNotificationCenter.LOADING_BEFORE_START;
        public const string LOADING_END = ApplicationNotificationCenter.LOADING_END;
        public const string LOAD_SCENE_PREPARED = ApplicationNotificationCenter.LOAD_SCENE_PREPARED;
        public const string MULTI_ROLE_SECTION_CHANGE_START = ApplicationNotificationCenter.MULTI_ROLE_SECTION_CHANGE_START;
        public const string NEW_SYS_OPEN_END = ApplicationNotificationCenter.NEW_SYS_OPEN_END;
        public const string NEW_SYS_OPEN_NOTI = ApplicationNotificationCenter.NEW_SYS_OPEN_NOTI;
        public const string NOTI_COPYSPOT_CLICK = ApplicationNotificationCenter.NOTI_COPYSPOT_CLICK;
        public const string REFRESH_COMON_ATTACK_GUIDE_INTRO = ApplicationNotificationCenter.REFRESH_COMON_ATTACK_GUIDE_INTRO;
        public const string RESET_GAME_NOTI = ApplicationNotificationCenter.RESET_GAME_NOTI;
        public const string RESUME_ALL_UI = ApplicationNotificationCenter.RESUME_ALL_UI;
        public const string ROLE_LEVEL_UP = ApplicationNotificationCenter.ROLE_LEVEL_UP;
        public const string SCENE_WINDOW_SHOWN = ApplicationNotificationCenter.SCENE_WINDOW_SHOWN;
        public const string SHOW_BIG_SKILL_BUTTON = ApplicationNotificationCenter.SHOW_BIG_SKILL_BUTTON;
        public const string TRY_SEND_GUIDE_END_COND = ApplicationNotificationCenter.TRY_SEND_GUIDE_END_COND;
        public const string TRY_SEND_GUIDE_START_COND = ApplicationNotificationCenter.TRY_SEND_GUIDE_START_COND;
    }
}

// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class CustomNotes
    {
        public const string ACTIVE_SUB_CONTROLPANEL = ApplicationNotificationCenter.ACTIVE_SUB_CONTROLPANEL;
        public const string BIGSKILL_END = ApplicationNotificationCenter.BIGSKILL_END;
        public const string BIGSKILL_START = ApplicationNotificationCenter.BIGSKILL_START;
        public const string CONTROL_PANEL_DOUBLE_MEDIATOR = WindowMediatorNameDefine.CONTROL_PANEL_DOUBLE_MEDIATOR;
        public const string CONTROL_PANEL_MEDIATOR = WindowMediatorNameDefine.CONTROL_PANEL_MEDIATOR;
        public const string DEACTIVE_SUB_CONTROLPANEL = ApplicationNotificationCenter.DEACTIVE_SUB_CONTROLPANEL;
        public const string DISABLE_CONTROLPANEL = ApplicationNotificationCenter.DISABLE_CONTROLPANEL;
        public const string ENABLE_CONTROLPANEL = ApplicationNotificationCenter.ENABLE_CONTROLPANEL;
        public const string HIDE_CONTROLPANEL = ApplicationNotificationCenter.HIDE_CONTROLPANEL;
        public const string RESET_CONTROLPANEL = ApplicationNotificationCenter.RESET_CONTROLPANEL;
        public const string RESET_CONTROLPANEL_LISTENER = ApplicationNotificationCenter.RESET_CONTROLPANEL_LISTENER;
        public const string RESET_GAME_NOTI = ApplicationNotificationCenter.RESET_GAME_NOTI;
        public const string SCREEN_RESIZE_NOTI = ApplicationNotificationCenter.SCREEN_RESIZE_NOTI;
        public const string SHOW_CONTROLPANEL = ApplicationNotificationCenter.SHOW_CONTROLPANEL;
    }
}

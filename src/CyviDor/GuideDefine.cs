// Project class (written from its callers): guide trigger types, trigger conditions and guide ids that GuideApplicationController compares with; the trigger types that GuideTriggerConfigData holds are read from there.
namespace CyviDor
{
    public class GuideDefine
    {
        // Trigger types (GuideTriggerConfigData.getType), as GuideMediator passes them to tryTriggerGuide.
        public const int TRIGGER_DEFAULT = 0;
        public const int TRIGGER_TYPE_ACCEPT_TASK = 5;
        public const int TRIGGER_TYPE_COMMIT_TASK = 6;
        public const int TRIGGER_TYPE_COMPLETE_TASK = 7;
        public const int TRIGGER_TYPE_OPEN_TASK_UI = 8;
        public const int TRIGGER_TYPE_COPY_EVENT = 508;
        public const int TRIGGER_TYPE_TERRAIN_EVENT = 509;

        // Extra trigger conditions (KeyValuePair.key of GuideTriggerConfigData.getExtraConditions).
        public const int COND_TASK_START = 1;
        public const int COND_TASK_DOING = 2;
        public const int COND_TASK_COMMIT = 3;
        public const int COND_TASK_FINISH = 4;
        public const int COND_COPY_COMPLETE = 5;
        public const int COND_GUIDE_USED = 6;
        public const int COND_CAN_ISLAND_STAR_AWARD = 7;
        public const int COND_CAN_WIPE_CUR_COPY = 8;
        public const int COND_ROLE = 9;

        // Results of GuideBag.addStepStartCondition.
        public const int START_COND_TYPE_TRY_START_STEP = 0;
        public const int START_COND_TYPE_TRY_START = 1;

        // Copy guides (ids 100000 and up) that are skipped in the server AI mode when they show a boss intro.
        public const int GUIDE_BASE = 100000;
        public const int GUIDE_ID_MAX = 200000;
        public const string DISPLAY_BOSS_INTRO = "boss_intro";

        // First guide value of a function step that shows the joystick.
        public const int GUIDE_SHOW_CONTROL = 1;

        // UI trigger ids (showUITrigger); 3 is the fade to black the other callers use.
        public const int TRIGGER_FIRST_GUIDE_SCENE_BLACK = 3;
        public const int TRIGGER_FIRST_STORY_GUIDE_ENTER = 5;
        public const int TRIGGER_LAST_STORY_GUIDE_EXIT = 6;
        public const int TRIGGER_LAST_STORY_GUIDE_EXIT_WITH_BLACK = 7;
    }
}

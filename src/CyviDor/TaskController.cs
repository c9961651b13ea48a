// Project class (written from its callers): quest states (QuestInfoBase.status) and the values the guide and task panel compare with; the numbers are those TaskApplicationController keeps privately (1 can accept, 2 going, 3 complete, 4 submitted).
namespace CyviDor
{
    public class TaskController
    {
        public const int STATE_UNACCEPTED = 1;
        public const int STATE_ACCEPTED = 2;
        public const int STATE_COMPLETED = 3;

        public const int TASK_STATUS_START = 1;
        public const int TASK_STATUS_DOING = 2;
        public const int TASK_STATUS_FINISH = 3;
        public const int TASK_STATUS_COMMIT = 4;
        public const int TASK_STATUS_RECEIVE = 4;

        // Task type passed to getTaskStateListBy (TaskConfigData.TYPE_MAIN).
        public const int TASK_TYPE_ACCEPT = TaskConfigData.TYPE_MAIN;

        // The newbie quest whose "doing" condition also needs another accepted quest in progress.
        public const int FRESH_MEAT_TASK = 10001;
    }
}

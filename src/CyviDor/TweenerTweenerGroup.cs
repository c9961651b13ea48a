// Game class missing from the sources: tweener queue ids of the task panel (NewTaskPF).
namespace CyviDor
{
    public class TweenerTweenerGroup
    {
        public const int NEW_TASK_DIRECTION_LEFT_TO_RIGHT = 1;

        public const int NEW_TASK_DIRECTION_RIGHT_TO_LEFT = 2;
    }
}

// Project class (written from its callers): the task state NPCEventMediator keeps for the NPC the player talks to.
namespace CyviDor
{
    public class CrossPlayer
    {
        public const int NPC_NOT_TASK = 0;
        public const int NPC_TASK_TRIGGER_NPC = 1;
    }
}

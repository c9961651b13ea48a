// Project class (written from its callers): the quest states an NPC is checked for (QuestInfoBase.status values: 3 complete, ready to hand in; 4 handed in).
namespace CyviDor
{
    public class QuestInfoNPC
    {
        public const int NPC_STATUS_CAN_HEAD = 3;
        public const int NPC_STATUS_GETTED = 4;
    }
}

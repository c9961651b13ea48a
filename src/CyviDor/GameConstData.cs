// Project class (written from its callers): scene NPC state numbers and the campus entrance table id that the terrain mediators read.
namespace CyviDor
{
    public class GameConstData
    {
        // 表id：校园入口(ConfigDataManagerCenter 以 100 建 CampusEntranceConfigData)
        public const int CONFIG_DATA_CAMPUS_ENTRANCE_CONFIG = 100;

        // 动态NPC状态(setNPCState)：0 未激活，1 可用(功能开启)
        public const int NPC_STATE_INACTIVE = 0;
        public const int NPC_STATE_FUNC = 1;

        // NPC任务状态(taskController.getNPCTaskState)：可接、进行中、可交
        public const int NPC_TASK_STATE_NEW = 1;
        public const int NPC_TASK_STATE_DOING = 2;
        public const int NPC_TASK_STATE_PENDING = 3;
    }
}

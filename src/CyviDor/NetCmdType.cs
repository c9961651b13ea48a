// Project enum (written from its callers): the commands SyncKeyActivityController records and replays as key codes in the synchronised-key mode; numbered above the player input key codes.
namespace CyviDor
{
    public enum NetCmdType
    {
        EC_MOVE_FORWARD = 1001,
        MC_MOVE_BACKWARD = 1002,
        EC_MOVE_RIGHT = 1003,
        EC_MOVE_LEFT = 1004,
        EC_BSAI_SW_RIGHT = 1005,
        EC_BSAI_SW_LEFT = 1006,
        EC_QUEST_NEXT = 1007,
        EC_QUEST_LASTLY = 1008,
        EC_TALK_WITH_NEXT = 1009,
        EC_TALK_WITH_LASTLY = 1010,
        EC_TALK_WITH_CHOOSE_NEXT = 1011,
        MC_MOVE_STOP = 1012,
        EC_MOVE_STOP = 1013,
        EC_ESC = 1014,
        EC_ENTER = 1015,
        EC_NETNOTICE_KEYDOWN = 1016,
    }
}

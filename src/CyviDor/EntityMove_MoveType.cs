// Project class (written from its callers PlayerWithTerrainMediator, SGamePlayer): the move_type values of an EntityMove message.
namespace CyviDor
{
    /// <summary>
    /// Values match the literals other files send: fighter walk state 1, run state 2, idle 8,
    /// boat move 12 (TerrainApplicationController.onFightPlayerMove), idle position with turn 4,
    /// key down 5, key up 6 (SPlayerSyncController), modified props 7 (FightPlayerManager),
    /// scene move 9 (PlayerWithTerrainMediator), frame number 19 (GlobalTimer).
    /// 24 is the plain position report (ProtoCommandDef.Player_Move_Directly).
    /// </summary>
    public class EntityMove_MoveType
    {
        public const int MOVE_TYPE_MOVE_TO = 1;
        public const int MOVE_TYPE_SYNC_WALK = 2;
        public const int MOVE_TYPE_SYNC_JUMP = 3;
        public const int MOVE_TYPE_SYNC_IDLE_POSITION = 4;
        public const int MOVE_TYPE_SYNC_KEY_DOWN = 5;
        public const int MOVE_TYPE_SYNC_KEY_UP = 6;
        public const int MOVE_TYPE_SYNC_MODIFY_PROP = 7;
        public const int MOVE_TYPE_SYNC_STOP_MOVE = 8;
        public const int MOVE_TYPE_SCENE_REMOVE = 9;
        public const int MOVE_TYPE_IN_LANDING = 10;
        public const int MOVE_TYPE_OUT_LANDING = 11;
        public const int MOVE_TYPE_NPC_WALK = 12;
        public const int MOVE_TYPE_TO_GROUND = 13;
        public const int MOVE_TYPE_ATK = 14;
        public const int MOVE_TYPE_BATK = 15;
        public const int MOVE_TYPE_SYNC_KEY_DOWN_HOST = 16;
        public const int MOVE_TYPE_SYNC_KEY_UP_HOST = 17;
        public const int MOVE_TYPE_BIGSKILL_FLAG = 18;
        public const int MOVE_TYPE_SYNC_FRAME = 19;
        public const int MOVE_TYPE_CHANGE_CONFIG = 20;
        public const int MOVE_TYPE_SYNC_TITLE = 21;
        public const int MOVE_TYPE_SYNC_PET = 22;
        public const int MOVE_TYPE_SYNC_HUNLING = 23;
        public const int MOVE_TYPE_SYNC_WEAPON = 25;
    }
}

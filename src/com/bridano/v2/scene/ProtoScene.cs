/*
 * Declares the protobuf-net enums for scenes: message IDs, city region operations and types,
 * movement kinds, entity kinds and character status. The message IDs form one consecutive block
 * from 5120 (0x1400), and the other enums are small codes starting at 0 or 1. ProtoEnum Value
 * equals the C# value for every member, so renumbering a member changes what peers built from the
 * same contract read. The enums carry no state and need no call order.
 */
using ProtoBuf;

namespace com.bridano.v2.scene
{
    #region Enums
    /// <summary>
    /// IDs 5120 to 5131 are consecutive with no gaps, giving 5131 − 5120 + 1 = 12 members. The next
    /// free ID is 5132.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kScene")]
    public enum kScene
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_EntityIntoScene_S", Value=5120)]
        kMessageScene_EntityIntoScene_S = 5120,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_Movement_CS", Value=5121)]
        kMessageScene_Movement_CS = 5121,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_AddPlayer_S", Value=5122)]
        kMessageScene_AddPlayer_S = 5122,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_AddNpc_S", Value=5123)]
        kMessageScene_AddNpc_S = 5123,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_RemoveEntity_S", Value=5124)]
        kMessageScene_RemoveEntity_S = 5124,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_EnterScene_C", Value=5125)]
        kMessageScene_EnterScene_C = 5125,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_FightPlayerHPNoti_S", Value=5126)]
        kMessageScene_FightPlayerHPNoti_S = 5126,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_FightPlayerRestHPRequest_C", Value=5127)]
        kMessageScene_FightPlayerRestHPRequest_C = 5127,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_BattleFrameRecord_S", Value=5128)]
        kMessageScene_BattleFrameRecord_S = 5128,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_CityRegionOpt_C", Value=5129)]
        kMessageScene_CityRegionOpt_C = 5129,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_CityRegionNoti_S", Value=5130)]
        kMessageScene_CityRegionNoti_S = 5130,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageScene_LandingIsland_C", Value=5131)]
        kMessageScene_LandingIsland_C = 5131
    }


    /// <summary>
    /// Join is 1 and Leave is 2. No member is 0, so default(kCityRegionOpt) matches neither
    /// operation.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kCityRegionOpt")]
    public enum kCityRegionOpt
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kCityRegionOpt_Join", Value=1)]
        kCityRegionOpt_Join = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kCityRegionOpt_Leave", Value=2)]
        kCityRegionOpt_Leave = 2
    }

    /// <summary>
    /// This enum has a single member, Pray = 1. Every other value, including the default 0, matches
    /// no member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kCityRegionType")]
    public enum kCityRegionType
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kCityRegionType_Pray", Value=1)]
    	kCityRegionType_Pray = 1

    }

    /// <summary>
    /// Movement kinds are contiguous from 0 (None) to 25, giving 26 members, and
    /// default(kMovementType) is kMovementType_None.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kMovementType")]
    public enum kMovementType
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_None", Value=0)]
        kMovementType_None = 0,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_Walk", Value=1)]
        kMovementType_Walk = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_Run", Value=2)]
        kMovementType_Run = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_Jump", Value=3)]
        kMovementType_Jump = 3,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_Stop", Value=4)]
        kMovementType_Stop = 4,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_KeyDown", Value=5)]
        kMovementType_KeyDown = 5,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_KeyUp", Value=6)]
        kMovementType_KeyUp = 6,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_Property", Value=7)]
        kMovementType_Property = 7,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_StateChange", Value=8)]
        kMovementType_StateChange = 8,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_FindPath", Value=9)]
        kMovementType_FindPath = 9,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_Land", Value=10)]
        kMovementType_Land = 10,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_LeaveLand", Value=11)]
        kMovementType_LeaveLand = 11,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_BoatMove", Value=12)]
        kMovementType_BoatMove = 12,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_SetPos", Value=13)]
        kMovementType_SetPos = 13,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_AvatarChange", Value=14)]
        kMovementType_AvatarChange = 14,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_Trigger", Value=15)]
        kMovementType_Trigger = 15,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_GlobalTrigger", Value=16)]
        kMovementType_GlobalTrigger = 16,

        /// <summary>
        /// KeyDown (5) and KeyUp (6) have separate Noti variants here at 17 and 18. The two pairs
        /// are distinct values and are not interchangeable on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_KeyDownNoti", Value=17)]
        kMovementType_KeyDownNoti = 17,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_KeyUpNoti", Value=18)]
        kMovementType_KeyUpNoti = 18,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_Frame", Value=19)]
        kMovementType_Frame = 19,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_AISwitch", Value=20)]
        kMovementType_AISwitch = 20,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_TitleChange", Value=21)]
        kMovementType_TitleChange = 21,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_PetChange", Value=22)]
        kMovementType_PetChange = 22,

        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_WeaponChange", Value=23)]
        kMovementType_WeaponChange = 23,

        /// <summary>
        /// ForceSetPos at 24 is a separate value from SetPos at 13.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_ForceSetPos", Value=24)]
        kMovementType_ForceSetPos = 24,

        /// <summary>
        /// LingShouChange at 25 is the highest movement value, so the next free value is 26.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"kMovementType_LingShouChange", Value=25)]
        kMovementType_LingShouChange = 25
    }

    /// <summary>
    /// Entity kinds are 1 for player and 2 for NPC. No member is 0, so a zero-initialized value
    /// names neither.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kEntityType")]
    public enum kEntityType
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kEntity_Player", Value=1)]
        kEntity_Player = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kEntity_Npc", Value=2)]
        kEntity_Npc = 2
    }

    /// <summary>
    /// Alive is 0, so a zero-initialized or default kCharStatus reads as kCharStatus_alive. Dead is
    /// 1 and realive is 2.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kCharStatus")]
    public enum kCharStatus
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kCharStatus_alive", Value=0)]
        kCharStatus_alive = 0,

        [global::ProtoBuf.ProtoEnum(Name=@"kCharStatus_dead", Value=1)]
        kCharStatus_dead = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kCharStatus_realive", Value=2)]
        kCharStatus_realive = 2
    }

    #endregion

}

/*
 * Defines kEncounter, the encounter message IDs, in two runs, 9472–9476 (from 0x2500) and
 * 9504–9506 (from 0x2520); each ProtoEnum Value equals its C# constant and is the number carried
 * on the wire.
 */
using ProtoBuf;

/// <summary>
/// 系统遇见
/// </summary>
namespace com.bridano.v2.encounter
{
    ///<summary>
    /// 系统遇见
    ///</summary>
    [global::ProtoBuf.ProtoContract(Name = @"kEncounter")]
    public enum kEncounter
    {

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageEncounter_GetEncounterInfo_C", Value = 9472)]
        kMessageEncounter_GetEncounterInfo_C = 9472,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageEncounter_SelectEncounter_C", Value = 9473)]
        kMessageEncounter_SelectEncounter_C = 9473,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageEncounter_RefreshEncounter_C", Value = 9474)]
        kMessageEncounter_RefreshEncounter_C = 9474,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageEncounter_EncounterInfoNotify_S", Value = 9475)]
        kMessageEncounter_EncounterInfoNotify_S = 9475,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageEncounter_GetEncounterProgressAward_C", Value = 9476)]
        kMessageEncounter_GetEncounterProgressAward_C = 9476,

        /// <summary>
        /// Numbering jumps from 9476 to 9504; 9477–9503 are unassigned, so casting one of them
        /// gives a kEncounter value with no name.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageEncounter_RandomGetInfoReq_C", Value = 9504)]
        kMessageEncounter_RandomGetInfoReq_C = 9504,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageEncounter_RandomAnswerReq_C", Value = 9505)]
        kMessageEncounter_RandomAnswerReq_C = 9505,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageEncounter_RandomNoti_S", Value = 9506)]
        kMessageEncounter_RandomNoti_S = 9506
    }

}

/*
 * Declares a protobuf-net enum of eleven message identifiers numbered consecutively from 8704 to
 * 8714, with each ProtoEnum Value equal to the C# constant it annotates.
 */
namespace com.bridano.v2.horse
{
    /// <summary>
    /// The ProtoContract and ProtoEnum Name strings are the names protobuf-net uses in schema, and
    /// they match the C# identifiers here, so renaming only one side makes them diverge.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kHorse")]
    public enum kHorse
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHorse_GetHorseInfo_C", Value=8704)]
      kMessageHorse_GetHorseInfo_C = 8704,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHorse_HorseInfoNoti_S", Value=8705)]
      kMessageHorse_HorseInfoNoti_S = 8705,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHorse_SetHorse_C", Value=8706)]
      kMessageHorse_SetHorse_C = 8706,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHorse_UnsetHorse_C", Value=8707)]
      kMessageHorse_UnsetHorse_C = 8707,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHorse_HorseStatusNoti_S", Value=8708)]
      kMessageHorse_HorseStatusNoti_S = 8708,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHorse_UpgradeHorse_C", Value=8709)]
      kMessageHorse_UpgradeHorse_C = 8709,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHorse_GetFeixianInfo_C", Value=8710)]
      kMessageHorse_GetFeixianInfo_C = 8710,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHorse_FeixianInfoNoti_S", Value=8711)]
      kMessageHorse_FeixianInfoNoti_S = 8711,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHorse_FeixianGambleRequest_C", Value=8712)]
      kMessageHorse_FeixianGambleRequest_C = 8712,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHorse_FeixianTransshipRequest_C", Value=8713)]
      kMessageHorse_FeixianTransshipRequest_C = 8713,
            
      /// <summary>
      /// 8714 is the last value, and because the run has no gaps, the next free number above it is
      /// 8715.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHorse_GetFeixianAward_C", Value=8714)]
      kMessageHorse_GetFeixianAward_C = 8714
    }
}

/*
 * Tracks how far a boss copy has progressed, from Waiting (0, which is also the default) through
 * the fight, as protobuf-net wire values.
 */
namespace com.bridano.v2.copy
{
  [global::ProtoBuf.ProtoContract(Name=@"kBossCopyProgressStatus")]
  public enum kBossCopyProgressStatus
  {
    
    [global::ProtoBuf.ProtoEnum(Name=@"kBossCopyProgressStatus_Waiting", Value=0)]
    kBossCopyProgressStatus_Waiting = 0,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBossCopyProgressStatus_CG", Value=1)]
    kBossCopyProgressStatus_CG = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBossCopyProgressStatus_Skip", Value=2)]
    kBossCopyProgressStatus_Skip = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBossCopyProgressStatus_Fighting", Value=3)]
    kBossCopyProgressStatus_Fighting = 3,
    // Members the callers use that the first commit lacks (numbers follow the existing ones).
    [global::ProtoBuf.ProtoEnum(Name=@"Disable", Value=5)]
    Disable = 5,
    /// <summary>
    /// Enable follows Disable at 6, and no member holds 4, so the values skip from Fighting at 3 to
    /// Disable at 5.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"Enable", Value=6)]
    Enable = 6
  }
  
}

/*
 * Gives a boss copy's overall state as five protobuf-net wire values, numbered 0 to 4 without
 * gaps.
 */
namespace com.bridano.v2.copy
{
  [global::ProtoBuf.ProtoContract(Name=@"kBossCopyStatus")]
  public enum kBossCopyStatus
  {
    
    /// <summary>
    /// Idle is 0, so default(kBossCopyStatus) and any unassigned field of this type both read as
    /// Idle.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kBossCopyStatus_Idle", Value=0)]
    kBossCopyStatus_Idle = 0,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBossCopyStatus_Waiting", Value=1)]
    kBossCopyStatus_Waiting = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBossCopyStatus_Fighting", Value=2)]
    kBossCopyStatus_Fighting = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBossCopyStatus_TimeOut", Value=3)]
    kBossCopyStatus_TimeOut = 3,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBossCopyStatus_KillFinished", Value=4)]
    kBossCopyStatus_KillFinished = 4
  }
  
}

/*
 * Declares a single progress status for activity copies; its wire value 0 is also the enum's
 * default.
 */
namespace com.bridano.v2.copy
{
  [global::ProtoBuf.ProtoContract(Name=@"kActivityCopyProgressStatus")]
  public enum kActivityCopyProgressStatus
  {
    
    [global::ProtoBuf.ProtoEnum(Name=@"kActivityCopyProgressStatus_none", Value=0)]
    kActivityCopyProgressStatus_none = 0
  }
  
}

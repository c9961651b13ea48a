/*
 * Names the stages of an answer copy's progress as protobuf-net enum values, and the number in
 * each ProtoEnum Value is what is sent on the wire.
 */
namespace com.bridano.v2.copy
{
  [global::ProtoBuf.ProtoContract(Name=@"kAnswerCopyProgressStatus")]
  public enum kAnswerCopyProgressStatus
  {
    
    /// <summary>
    /// Waiting is 0, so any unassigned field of this type also reads as Waiting.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kAnswerCopyProgressStatus_Waiting", Value=0)]
    kAnswerCopyProgressStatus_Waiting = 0,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kAnswerCopyProgressStatus_Skip", Value=1)]
    kAnswerCopyProgressStatus_Skip = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kAnswerCopyProgressStatus_Answer", Value=2)]
    kAnswerCopyProgressStatus_Answer = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kAnswerCopyProgressStatus_Stat", Value=3)]
    kAnswerCopyProgressStatus_Stat = 3,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kAnswerCopyProgressStatus_WaitEnding", Value=4)]
    kAnswerCopyProgressStatus_WaitEnding = 4,
    // Members the callers use that the first commit lacks (numbers follow the existing ones).
    [global::ProtoBuf.ProtoEnum(Name=@"kAnswerCopyProgressStatusQuestion", Value=5)]
    kAnswerCopyProgressStatusQuestion = 5,
    /// <summary>
    /// No member holds 6: the values jump from 5 to 7, so a 6 has no name here.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kAnswerCopyProgressStatusEnd", Value=7)]
    kAnswerCopyProgressStatusEnd = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"kAnswerCopyProgressStatusStart", Value=8)]
    kAnswerCopyProgressStatusStart = 8
  }
  
}

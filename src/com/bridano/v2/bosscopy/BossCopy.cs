/*
 * Declares the protobuf-net enums for the boss copy: message IDs in kBossCopy, operation kinds in
 * kOperaType, and end reasons in kBossCopyEndType. Each member's ProtoEnum Value equals its C#
 * constant, so code and wire use the same number. Changing a number breaks any peer still using
 * the old one, even if the member is renamed to match.
 */
namespace com.bridano.v2.bosscopy
{
  [global::ProtoBuf.ProtoContract(Name=@"kBossCopy")]
  public enum kBossCopy
  {
    
    /// <summary>
    /// The IDs span 10496 to 10508, and 10499 is unused. This range does not overlap the message-ID
    /// ranges of the other enums in this program (buff 8448–8451, campus 6656–6669, char 4608–4691,
    /// chat 5888–5895).
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_OperaRequest_C", Value=10496)]
    kMessageBossCopy_OperaRequest_C = 10496,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_OperaNoti_S", Value=10497)]
    kMessageBossCopy_OperaNoti_S = 10497,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_PlayerDeadNoti_S", Value=10498)]
    kMessageBossCopy_PlayerDeadNoti_S = 10498,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_PlayerResumeNoti_S", Value=10500)]
    kMessageBossCopy_PlayerResumeNoti_S = 10500,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_PlayersInfoRequest_C", Value=10501)]
    kMessageBossCopy_PlayersInfoRequest_C = 10501,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_PlayersInfoNoti_S", Value=10502)]
    kMessageBossCopy_PlayersInfoNoti_S = 10502,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_MyInfoRequest_C", Value=10503)]
    kMessageBossCopy_MyInfoRequest_C = 10503,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_MyInfoNoti_S", Value=10504)]
    kMessageBossCopy_MyInfoNoti_S = 10504,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_LastKillerNoti_S", Value=10505)]
    kMessageBossCopy_LastKillerNoti_S = 10505,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_CopyEndNoti_S", Value=10506)]
    kMessageBossCopy_CopyEndNoti_S = 10506,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_GetMySimpleAttr_C", Value=10507)]
    kMessageBossCopy_GetMySimpleAttr_C = 10507,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBossCopy_MySimpleAttrNoti_S", Value=10508)]
    kMessageBossCopy_MySimpleAttrNoti_S = 10508
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"kOperaType")]
  public enum kOperaType
  {
    
    /// <summary>
    /// No member is 0, so default(kOperaType), which is what an unassigned C# field holds, names
    /// neither operation.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"enmOpera_Resume", Value=1)]
    enmOpera_Resume = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"enmOpera_Inspire", Value=2)]
    enmOpera_Inspire = 2
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"kBossCopyEndType")]
  public enum kBossCopyEndType
  {
    
    /// <summary>
    /// The values start at 1, so a zero-initialised field names neither the time-out nor the
    /// boss-dead case.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"enmEndType_TimeOut", Value=1)]
    enmEndType_TimeOut = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"enmEndType_BossDead", Value=2)]
    enmEndType_BossDead = 2
  }
  
}

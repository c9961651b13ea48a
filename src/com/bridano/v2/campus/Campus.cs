/*
 * Declares the protobuf-net enums for the campus feature: the message IDs, the game type (single
 * or team), and the per-game status. Every member sets its number explicitly, and the ProtoEnum
 * Value matches the constant. As a result, the order of declaration has no effect on what goes on
 * the wire, and adding a member in the middle of the list shifts nothing.
 */
namespace com.bridano.v2.campus
{
  [global::ProtoBuf.ProtoContract(Name=@"kCampus")]
  public enum kCampus
  {
    
    /// <summary>
    /// All fourteen IDs from 6656 to 6669 are used, with no gaps. Declaration order is not numeric
    /// order: RandomEntranceOpenNoti_S is 6665 but sits after 6658. A new ID should therefore be
    /// checked against the whole list, not just the last member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_GetCampusInfo_C", Value=6656)]
    kMessageCampus_GetCampusInfo_C = 6656,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_CampusInfoNoti_S", Value=6657)]
    kMessageCampus_CampusInfoNoti_S = 6657,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_RandomEntranceOpen_C", Value=6658)]
    kMessageCampus_RandomEntranceOpen_C = 6658,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_RandomEntranceOpenNoti_S", Value=6665)]
    kMessageCampus_RandomEntranceOpenNoti_S = 6665,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_StartGameRequest_C", Value=6659)]
    kMessageCampus_StartGameRequest_C = 6659,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_StartGameNoti_S", Value=6660)]
    kMessageCampus_StartGameNoti_S = 6660,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_EndGameRequest_C", Value=6661)]
    kMessageCampus_EndGameRequest_C = 6661,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_EndGameNoti_S", Value=6662)]
    kMessageCampus_EndGameNoti_S = 6662,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_EnterGradeRquest_C", Value=6663)]
    kMessageCampus_EnterGradeRquest_C = 6663,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_ExitGameRequest_C", Value=6664)]
    kMessageCampus_ExitGameRequest_C = 6664,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_CampusGameInfoNoti_S", Value=6666)]
    kMessageCampus_CampusGameInfoNoti_S = 6666,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_CampusSetResult_C", Value=6667)]
    kMessageCampus_CampusSetResult_C = 6667,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_CampusSetStartNoti_S", Value=6668)]
    kMessageCampus_CampusSetStartNoti_S = 6668,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageCampus_BuyCampusGameCount_C", Value=6669)]
    kMessageCampus_BuyCampusGameCount_C = 6669
  }
  
  /// <summary>
  /// There is no 0 member, so a kCampusGameType field that was never set names neither Single nor
  /// Team.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"kCampusGameType")]
  public enum kCampusGameType
  {
    
    [global::ProtoBuf.ProtoEnum(Name=@"kCampusGameType_Single", Value=1)]
    kCampusGameType_Single = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"kCampusGameType_Team", Value=2)]
    kCampusGameType_Team = 2
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"kCampusGameStatus")]
  public enum kCampusGameStatus
  {
    
    /// <summary>
    /// Undo is 0, so default(kCampusGameStatus) and any freshly created field read as Undo. The
    /// other states follow in order: Doing is 1, Fail is 2 and Success is 3.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kCampusGameStatus_Undo", Value=0)]
    kCampusGameStatus_Undo = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"kCampusGameStatus_Doing", Value=1)]
    kCampusGameStatus_Doing = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"kCampusGameStatus_Fail", Value=2)]
    kCampusGameStatus_Fail = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"kCampusGameStatus_Success", Value=3)]
    kCampusGameStatus_Success = 3
  }
  
}

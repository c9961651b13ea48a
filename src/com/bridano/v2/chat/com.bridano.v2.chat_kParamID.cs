/*
 * Lists the identifiers that name each parameter carried with a chat message, as protobuf-net enum
 * values whose ProtoEnum Value is the number written on the wire. Each member's C# value equals
 * its attribute Value, and each attribute Name equals the member name. Numbers run without a break
 * from 0 to 35, then jump to 42 and continue up to 55 with gaps at 45 and at 48 to 50.
 */
namespace com.bridano.v2.chat
{
  /// <summary>
  /// Identifiers for chat message parameters. Unlike the message kinds these start at 0, so
  /// kParamID_Message is also the default when the field is absent from a message.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"kParamID")]
  public enum kParamID
  {
    
    /// <summary>
    /// Value 0 doubles as "not set" for a proto field, so a missing identifier and an explicit
    /// Message identifier cannot be told apart.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_Message", Value=0)]
    kParamID_Message = 0,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_MessageType", Value=1)]
    kParamID_MessageType = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_ShowPlace", Value=2)]
    kParamID_ShowPlace = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_Char", Value=3)]
    kParamID_Char = 3,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_Item", Value=4)]
    kParamID_Item = 4,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_Url", Value=5)]
    kParamID_Url = 5,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_ItemUniqueID", Value=6)]
    kParamID_ItemUniqueID = 6,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_PayID", Value=7)]
    kParamID_PayID = 7,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_Activity", Value=8)]
    kParamID_Activity = 8,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_QuestID", Value=9)]
    kParamID_QuestID = 9,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_PayGiftID", Value=10)]
    kParamID_PayGiftID = 10,
            
    /// <summary>
    /// VIPLevel (11) and VIPLevelParam (21) are separate identifiers, so a reader looking for one
    /// will not find a parameter stored under the other.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_VIPLevel", Value=11)]
    kParamID_VIPLevel = 11,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_DiamonID", Value=12)]
    kParamID_DiamonID = 12,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_DiamonLevel", Value=13)]
    kParamID_DiamonLevel = 13,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_Title", Value=14)]
    kParamID_Title = 14,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_CountDownParam", Value=15)]
    kParamID_CountDownParam = 15,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_TeamInviteInfo", Value=16)]
    kParamID_TeamInviteInfo = 16,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_CampusGameParam", Value=17)]
    kParamID_CampusGameParam = 17,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_GangParam", Value=18)]
    kParamID_GangParam = 18,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_CareerParam", Value=19)]
    kParamID_CareerParam = 19,
            
    /// <summary>
    /// Level appears under three numbers: LevelParam is 20, kLevel is 46 and kLev is 47, and each
    /// is its own identifier on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_LevelParam", Value=20)]
    kParamID_LevelParam = 20,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_VIPLevelParam", Value=21)]
    kParamID_VIPLevelParam = 21,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_ContinueWin", Value=22)]
    kParamID_ContinueWin = 22,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_OpActivityType", Value=23)]
    kParamID_OpActivityType = 23,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_Rank", Value=24)]
    kParamID_Rank = 24,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_SystemID", Value=25)]
    kParamID_SystemID = 25,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_ShopID", Value=26)]
    kParamID_ShopID = 26,
            
    /// <summary>
    /// Value1 and Value2 are generic slots whose meaning depends on the message kind they travel
    /// with, not on this identifier alone.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_Value1", Value=27)]
    kParamID_Value1 = 27,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_Value2", Value=28)]
    kParamID_Value2 = 28,
            
    /// <summary>
    /// ActivityID (29) is distinct from Activity (8), and ActivityCountdown (31) is distinct from
    /// CountDownParam (15); for example, a parameter tagged 8 is not matched by a lookup for 29.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_ActivityID", Value=29)]
    kParamID_ActivityID = 29,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_ActivityState", Value=30)]
    kParamID_ActivityState = 30,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_ActivityCountdown", Value=31)]
    kParamID_ActivityCountdown = 31,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_Role", Value=32)]
    kParamID_Role = 32,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_DonateID", Value=33)]
    kParamID_DonateID = 33,
            
    /// <summary>
    /// Highest identifier; new identifiers should continue from 35 without reusing any earlier
    /// number.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_TaskID", Value=34)]
    kParamID_TaskID = 34,
    // Members the callers use that the first commit lacks (numbers follow the existing ones).
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_PK_challenge_params", Value=35)]
    kParamID_PK_challenge_params = 35,
    /// <summary>
    /// The numbers 36 to 41 are unassigned, so a received identifier in that range matches no
    /// member here. From 42 on, the names drop the kParamID_ prefix, which lookups by name must
    /// respect.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kNickName", Value=42)]
    kNickName = 42,
    [global::ProtoBuf.ProtoEnum(Name=@"kSimulateNPC", Value=43)]
    kSimulateNPC = 43,
    /// <summary>
    /// kNickNameSimulate (44) is separate from kNickName (42), with kSimulateNPC between them at
    /// 43.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kNickNameSimulate", Value=44)]
    kNickNameSimulate = 44,
    /// <summary>
    /// The number 45 is skipped before this member, and 48 to 50 are skipped after kLev.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kLevel", Value=46)]
    kLevel = 46,
    [global::ProtoBuf.ProtoEnum(Name=@"kLev", Value=47)]
    kLev = 47,
    [global::ProtoBuf.ProtoEnum(Name=@"kR", Value=51)]
    kR = 51,
    [global::ProtoBuf.ProtoEnum(Name=@"kG", Value=52)]
    kG = 52,
    [global::ProtoBuf.ProtoEnum(Name=@"kB", Value=53)]
    kB = 53,
    [global::ProtoBuf.ProtoEnum(Name=@"PARAM_PARAM3", Value=54)]
    PARAM_PARAM3 = 54,
    /// <summary>
    /// kParamID_Msg (55) is a different identifier from kParamID_Message (0), so a parameter tagged
    /// with one is not found under the other. As the last member, with the highest identifier, it
    /// carries no trailing comma.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kParamID_Msg", Value=55)]
    kParamID_Msg = 55
  }
  
}

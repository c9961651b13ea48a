/*
 * Sorts battles into kinds and gives each kind a protobuf-net wire number. Code that sends or
 * reads a battle type exchanges these numbers, so a Value must stay fixed once peers depend on it.
 */
namespace com.bridano.v2.copy
{
  [global::ProtoBuf.ProtoContract(Name=@"kBattleType")]
  public enum kBattleType
  {
    
    /// <summary>
    /// The first group runs from 1 to 6 and no member is 0, so default(kBattleType) names no battle
    /// kind.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_Campus", Value=1)]
    kBattleType_Campus = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_QieCuo", Value=2)]
    kBattleType_QieCuo = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_PVE", Value=3)]
    kBattleType_PVE = 3,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_CampusActivity", Value=4)]
    kBattleType_CampusActivity = 4,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_SecretTeam", Value=5)]
    kBattleType_SecretTeam = 5,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_MPTeam", Value=6)]
    kBattleType_MPTeam = 6,
            
    /// <summary>
    /// Numbering restarts at 103 and rises by one up to 113, leaving 7 to 102 unassigned. A new
    /// member needs a number outside both used ranges to stay distinct.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_CrossPVE", Value=103)]
    kBattleType_CrossPVE = 103,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_CrossTeam", Value=104)]
    kBattleType_CrossTeam = 104,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_PVPScore", Value=105)]
    kBattleType_PVPScore = 105,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_XiuXing", Value=106)]
    kBattleType_XiuXing = 106,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_MPVP", Value=107)]
    kBattleType_MPVP = 107,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_GangContestPK", Value=108)]
    kBattleType_GangContestPK = 108,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleType_MOBA", Value=109)]
    kBattleType_MOBA = 109,
    // Members the callers use that the first commit lacks (numbers follow the existing ones).
    [global::ProtoBuf.ProtoEnum(Name=@"BATTLERS_KOF", Value=110)]
    BATTLERS_KOF = 110,
    /// <summary>
    /// These upper-case names are also the schema names, because each ProtoEnum Name matches its C#
    /// identifier.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ACTIVITY_WORLD_BOSS", Value=111)]
    ACTIVITY_WORLD_BOSS = 111,
    [global::ProtoBuf.ProtoEnum(Name=@"FP_PVP", Value=112)]
    FP_PVP = 112,
    [global::ProtoBuf.ProtoEnum(Name=@"MINI_GAME", Value=113)]
    MINI_GAME = 113
  }
  
}

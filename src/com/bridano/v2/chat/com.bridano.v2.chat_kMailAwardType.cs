/*
 * Lists the kinds of award that can arrive by mail as protobuf-net enum values. Each member's
 * ProtoEnum Value is the number written on the wire, and its Name is the schema name, so changing
 * a Value breaks agreement with any peer that reads the same schema.
 */
namespace com.bridano.v2.chat
{
  [global::ProtoBuf.ProtoContract(Name=@"kMailAwardType")]
  public enum kMailAwardType
  {
    
    /// <summary>
    /// Values run from 1 to 9 and no member is 0, so default(kMailAwardType), which an unassigned
    /// field holds, matches none of them.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMailAwardType_WolrdBoss", Value=1)]
    kMailAwardType_WolrdBoss = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kMailAwardType_GangBoss", Value=2)]
    kMailAwardType_GangBoss = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kMailAwardType_ArenaRankAward", Value=3)]
    kMailAwardType_ArenaRankAward = 3,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kMailAwardType_BlindPKRankAward", Value=4)]
    kMailAwardType_BlindPKRankAward = 4,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kMailAwardType_CareerEliteRankAward", Value=5)]
    kMailAwardType_CareerEliteRankAward = 5,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kMailAwardType_XymatchBetAward", Value=6)]
    kMailAwardType_XymatchBetAward = 6,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kMailAwardType_XymatchRankAward", Value=7)]
    kMailAwardType_XymatchRankAward = 7,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kMailAwardType_GangBattlePromote", Value=8)]
    kMailAwardType_GangBattlePromote = 8,
            
    [global::ProtoBuf.ProtoEnum(Name=@"kMailAwardType_GangBattleRank", Value=9)]
    kMailAwardType_GangBattleRank = 9
  }
  
}

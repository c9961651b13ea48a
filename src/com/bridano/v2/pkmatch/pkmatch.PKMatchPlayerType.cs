/*
 * Tells a player (1) from an NPC (2) for protobuf-net. No member is 0, so
 * default(kPKMatchPlayerType) matches neither.
 */
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
    [global::ProtoBuf.ProtoContract(Name=@"kPKMatchPlayerType")]
    public enum kPKMatchPlayerType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmPKMatchPlayerType_Player", Value=1)]
      enmPKMatchPlayerType_Player = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmPKMatchPlayerType_NPC", Value=2)]
      enmPKMatchPlayerType_NPC = 2
    }
}

/*
 * Declares the protobuf-net enum for PK match rank kinds, valued 1 and 2; no member is 0, so
 * default(kPKMatchRankType) has no name.
 */
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
    #region Enums
    [global::ProtoBuf.ProtoContract(Name=@"kPKMatchRankType")]
    public enum kPKMatchRankType
    {

        [global::ProtoBuf.ProtoEnum(Name=@"enmPKMatchRankType_HistoryScore", Value=1)]
        enmPKMatchRankType_HistoryScore = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"enmPKMatchRankType_PKRank", Value=2)]
        enmPKMatchRankType_PKRank = 2
    }

    #endregion
}

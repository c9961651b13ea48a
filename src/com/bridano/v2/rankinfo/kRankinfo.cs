/*
 * Declares the protobuf-net enum of rank-info message IDs, starting at 7424 (0x1D00). ProtoEnum
 * Value and C# value agree for every member.
 */
using ProtoBuf;

namespace com.bridano.v2.rankinfo
{
    #region Enums
    /// <summary>
    /// Members 7424 through 7433 are consecutive. The last member jumps to 7440, which leaves
    /// 7434–7439 unnamed.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kRankinfo")]
    public enum kRankinfo
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_GetRankInfoRequest_C", Value=7424)]
        kMessageMail_GetRankInfoRequest_C = 7424,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_GetRankTopRequest_C", Value=7425)]
        kMessageMail_GetRankTopRequest_C = 7425,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_RankPkRequest_C", Value=7426)]
        kMessageMail_RankPkRequest_C = 7426,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_RankBuyPkTimeRequest_C", Value=7427)]
        kMessageMail_RankBuyPkTimeRequest_C = 7427,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_RankClearPKCDRequest_C", Value=7428)]
        kMessageMail_RankClearPKCDRequest_C = 7428,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_RankInfoBaseNoti_S", Value=7429)]
        kMessageMail_RankInfoBaseNoti_S = 7429,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_RankPlayerListNoti_S", Value=7430)]
        kMessageMail_RankPlayerListNoti_S = 7430,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_RankPkRecordNoti_S", Value=7431)]
        kMessageMail_RankPkRecordNoti_S = 7431,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_RankTopNoti_S", Value=7432)]
        kMessageMail_RankTopNoti_S = 7432,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_RankAwardRequest_C", Value=7433)]
        kMessageMail_RankAwardRequest_C = 7433,

        /// <summary>
        /// 7440 is 0x1D10, so this ID sits 16 past the block start rather than directly after 7433.
        /// A value cast from anything in 7434 to 7439 matches no member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_RankAwardNoti_S", Value=7440)]
        kMessageMail_RankAwardNoti_S = 7440
    }

    #endregion
}

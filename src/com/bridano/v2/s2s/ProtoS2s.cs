/*
 * Declares the protobuf-net enums kS2S, which holds message IDs, and kChannelType. Both use small
 * consecutive values, and each ProtoEnum Value equals the C# value, so wire numbers match code
 * numbers.
 */
using ProtoBuf;

namespace com.bridano.v2.s2s
{
    #region Enums
    /// <summary>
    /// Message IDs run 1–6 with no member at 0, unlike the other message-ID enums in these files,
    /// which start in the thousands. default(kS2S) has no name.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kS2S")]
    public enum kS2S
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageS2S_CloseConn_S", Value=1)]
        kMessageS2S_CloseConn_S = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageS2S_JoinChannel_S", Value=2)]
        kMessageS2S_JoinChannel_S = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageS2S_LeaveChannel_S", Value=3)]
        kMessageS2S_LeaveChannel_S = 3,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageS2S_BroadcastChannel_S", Value=4)]
        kMessageS2S_BroadcastChannel_S = 4,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageS2S_UpdateCrossCharID_S", Value=5)]
        kMessageS2S_UpdateCrossCharID_S = 5,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageS2S_UpdateCharPubulicInfo_S", Value=6)]
        kMessageS2S_UpdateCharPubulicInfo_S = 6
    }

    /// <summary>
    /// Channel kinds are contiguous from 0 (None) to 13. default(kChannelType) is therefore
    /// kChannelType_None, and any value above 13 matches no member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kChannelType")]
    public enum kChannelType
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_None", Value=0)]
        kChannelType_None = 0,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_City", Value=1)]
        kChannelType_City = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_Sea", Value=2)]
        kChannelType_Sea = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_Copy", Value=3)]
        kChannelType_Copy = 3,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_PK", Value=4)]
        kChannelType_PK = 4,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_WorldChat", Value=5)]
        kChannelType_WorldChat = 5,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_TeamChat", Value=6)]
        kChannelType_TeamChat = 6,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_QieCuo", Value=7)]
        kChannelType_QieCuo = 7,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_Battle", Value=8)]
        kChannelType_Battle = 8,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_WorldBoss", Value=9)]
        kChannelType_WorldBoss = 9,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_Campus", Value=10)]
        kChannelType_Campus = 10,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_Gang", Value=11)]
        kChannelType_Gang = 11,

        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_Answer", Value=12)]
        kChannelType_Answer = 12,

        /// <summary>
        /// GangBoss at 13 is the highest value, so the next free channel value is 14.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"kChannelType_GangBoss", Value=13)]
        kChannelType_GangBoss = 13
    }

    #endregion

}

#pragma warning disable CS1591, CS0612, NS1000, NS1002, NS1001 // Type or member is obsolote

namespace com.bridano.v2.title
{
    /// <summary>
    /// 14080 is 55 × 256. The six members run with no gaps and take two bytes each as protobuf
    /// varints, since all are between 128 and 16383.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kTitle")]
    public enum kTitle
    {
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTitle_GetTitleList_C", Value = 14080)]
        kMessageTitle_GetTitleList_C = 14080,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTitle_HadTitleInfo_S", Value = 14081)]
        kMessageTitle_HadTitleInfo_S = 14081,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTitle_FristGainTitleNoti_S", Value = 14082)]
        kMessageTitle_FristGainTitleNoti_S = 14082,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTitle_EquipTitleRequest_C", Value = 14083)]
        kMessageTitle_EquipTitleRequest_C = 14083,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTitle_GetOwnTitleCharRequest_C", Value = 14084)]
        kMessageTitle_GetOwnTitleCharRequest_C = 14084,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTitle_OwnTitleChar_Noti_S", Value = 14085)]
        kMessageTitle_OwnTitleChar_Noti_S = 14085
    }

    /// <summary>
    /// Kinds run from 1 to 5 with no zero member, so default(kTitleType) is 0 and matches no kind.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kTitleType")]
    public enum kTitleType
    {

        [global::ProtoBuf.ProtoEnum(Name = @"enmTitleType_Rank", Value = 1)]
        enmTitleType_Rank = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"enmTitleType_Activity", Value = 2)]
        enmTitleType_Activity = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"enmTitleType_Grow", Value = 3)]
        enmTitleType_Grow = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"enmTitleType_Achieve", Value = 4)]
        enmTitleType_Achieve = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"enmTitleType_Gang", Value = 5)]
        enmTitleType_Gang = 5
    }
}

#pragma warning restore CS1591, CS0612, NS1000, NS1002, NS1001

#pragma warning disable CS1591, CS0612, NS1000, NS1002, NS1001 // Type or member is obsolote

namespace com.bridano.v2.tatto
{
    /// <summary>
    /// Keys run from 1 to 4 and then jump to 7. 5 and 6 have no member, so a loop from 1 to 7 that
    /// casts to this enum hits two undefined values.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"KTattoConVar")]
    public enum KTattoConVar
    {
        [global::ProtoBuf.ProtoEnum(Name = @"KTattoConVar_ResetConsumeId", Value = 1)]
        KTattoConVar_ResetConsumeId = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"KTattoConVar_LightConsumeId", Value = 2)]
        KTattoConVar_LightConsumeId = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"KTattoConVar_CancelConsumeId", Value = 3)]
        KTattoConVar_CancelConsumeId = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"KTattoConVar_TrainLevelConsumeId", Value = 4)]
        KTattoConVar_TrainLevelConsumeId = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"KTattoConVar_TrainLevelItemType", Value = 7)]
        KTattoConVar_TrainLevelItemType = 7
    }

    /// <summary>
    /// 9984 is 39 × 256. The ten members fill 9984 to 9993 with no gaps, and each takes two bytes
    /// as a protobuf varint.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kTatto")]
    public enum kTatto
    {
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTatto_GetTattoTeacherListRequest_C", Value = 9984)]
        kMessageTatto_GetTattoTeacherListRequest_C = 9984,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTatto_TattoTeacherListNoti_S", Value = 9985)]
        kMessageTatto_TattoTeacherListNoti_S = 9985,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTatto_LightPieceRequest_C", Value = 9986)]
        kMessageTatto_LightPieceRequest_C = 9986,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTatto_GetTattoListRequest_C", Value = 9987)]
        kMessageTatto_GetTattoListRequest_C = 9987,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTatto_TrainRequest_C", Value = 9988)]
        kMessageTatto_TrainRequest_C = 9988,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTatto_TattoProcessRequest_C", Value = 9989)]
        kMessageTatto_TattoProcessRequest_C = 9989,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTatto_TattoListNoti_S", Value = 9990)]
        kMessageTatto_TattoListNoti_S = 9990,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTatto_TattoShowRequest_C", Value = 9991)]
        kMessageTatto_TattoShowRequest_C = 9991,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTatto_GetTattoShowRequest_C", Value = 9992)]
        kMessageTatto_GetTattoShowRequest_C = 9992,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageTatto_GetTattoShowNoti_S", Value = 9993)]
        kMessageTatto_GetTattoShowNoti_S = 9993
    }


    /// <summary>
    /// Process types start at 1, so default(kTattoProcessType) is 0 and names no step. A switch
    /// should handle 0 separately from Light, Train, Save and Reset.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kTattoProcessType")]
    public enum kTattoProcessType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"kTattoProcessType_Light", Value = 1)]
        kTattoProcessType_Light = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"kTattoProcessType_Train", Value = 2)]
        kTattoProcessType_Train = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"kTattoProcessType_Save", Value = 3)]
        kTattoProcessType_Save = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"kTattoProcessType_Reset", Value = 4)]
        kTattoProcessType_Reset = 4
    }
}

#pragma warning restore CS1591, CS0612, NS1000, NS1002, NS1001

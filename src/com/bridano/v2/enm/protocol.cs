/*
 * Holds the integer codes that protobuf-net reads and writes for several modules: small status and
 * category enums, plus message-number enums for expedition, fight, SDK, gang and general traffic.
 * No code runs here. Each enum carries a ProtoContract that names it in the schema, and each
 * member carries a ProtoEnum whose Value is the number on the wire and whose Name is its schema
 * label. Both ends match members by Value, so reordering or renaming a C# member leaves the
 * traffic unchanged, while editing a Value changes what is sent and received. The message-number
 * enums sit in disjoint ranges, and each starts at a multiple of 256, so a message number picks
 * out one member among all of them.
 */
using ProtoBuf;

namespace com.bridano.v2.enm
{
        /// <summary>
        /// None sits at 0, which is the C# default for any enum, so a kWeekLimitType field that is
        /// never assigned already reads as None rather than as an unnamed value.
        /// </summary>
        [ProtoContract(Name = @"kWeekLimitType")]
        public enum kWeekLimitType
        {
            [ProtoEnum(Name = @"enmWeekLimitType_None", Value = 0)]
            enmWeekLimitType_None = 0,
            [ProtoEnum(Name = @"enmWeekLimitType_ResetSecretCopyTimes", Value = 1)]
            enmWeekLimitType_ResetSecretCopyTimes = 1,
            /// <summary>
            /// Values 1 and 2 are the only non-zero codes. Any other integer cast to this type
            /// still compiles, but it matches no named member and falls through every named case of
            /// a switch.
            /// </summary>
            [ProtoEnum(Name = @"enmWeekLimitType_ResetGangBossTimes", Value = 2)]
            enmWeekLimitType_ResetGangBossTimes = 2
        }
}
namespace com.bridano.v2.expedition
{

    /// <summary>
    /// Unlike the other enums here, this one has negative members. Protobuf writes an int32 enum as
    /// the varint of its sign-extended 64-bit form, so -2 and -1 take ten bytes each on the wire,
    /// while 0, 1 and 2 take one byte.
    /// </summary>
    [ProtoContract(Name = @"kExpeditionStatus")]
    public enum kExpeditionStatus
    {
        /// <summary>
        /// The declared order -2, -1, 0, 1, 2 matches numeric order, so a test such as status &lt;
        /// kExpeditionStatus_CanFight is true for NotOpen and Failed and for nothing else.
        /// </summary>
        [ProtoEnum(Name = @"kExpeditionStatus_NotOpen", Value = -2)]
        kExpeditionStatus_NotOpen = -2,
        [ProtoEnum(Name = @"kExpeditionStatus_Failed", Value = -1)]
        kExpeditionStatus_Failed = -1,
        /// <summary>
        /// CanFight is 0, the C# default, so a kExpeditionStatus that was never assigned reads as
        /// CanFight.
        /// </summary>
        [ProtoEnum(Name = @"kExpeditionStatus_CanFight", Value = 0)]
        kExpeditionStatus_CanFight = 0,
        [ProtoEnum(Name = @"kExpeditionStatus_Success", Value = 1)]
        kExpeditionStatus_Success = 1,
        [ProtoEnum(Name = @"kExpeditionStatus_HasDrawn", Value = 2)]
        kExpeditionStatus_HasDrawn = 2
    }

        /// <summary>
        /// Message numbers run from 17152 (67 × 256) to 17155, the first four values of this block.
        /// 17156 to 17407 stay free for new members, below kGang's base at 17408.
        /// </summary>
        [ProtoContract(Name = @"kExpedition")]
        public enum kExpedition
        {
            [ProtoEnum(Name = @"kMessageExpedition_GetExpetionInfo_C", Value = 17152)]
            kMessageExpedition_GetExpetionInfo_C = 17152,
            [ProtoEnum(Name = @"kMessageExpedition_SendExpetionInfo_S", Value = 17153)]
            kMessageExpedition_SendExpetionInfo_S = 17153,
            [ProtoEnum(Name = @"kMessageExpedition_OpenBox_C", Value = 17154)]
            kMessageExpedition_OpenBox_C = 17154,
            [ProtoEnum(Name = @"kMessageExpedition_StartExpetion_C", Value = 17155)]
            kMessageExpedition_StartExpetion_C = 17155
        }
}
namespace com.bridano.v2.fight
{

    /// <summary>
    /// This enum and kGangBattleFightState both run 1 to 3 and have no 0 member. default(T) for
    /// either is therefore 0, outside the named set, so an unassigned field of either type reads as
    /// that unnamed value rather than as Wait or Ready.
    /// </summary>
    [ProtoContract(Name = @"kGangBattleState")]
    public enum kGangBattleState
    {
        /// <summary>
        /// Wait is 1 here, while kGangFightState below uses 0 for its Wait. The same word therefore
        /// maps to different numbers in the two types.
        /// </summary>
        [ProtoEnum(Name = @"kGangBattleState_Wait", Value = 1)]
        kGangBattleState_Wait = 1,
        [ProtoEnum(Name = @"kGangBattleState_Fighting", Value = 2)]
        kGangBattleState_Fighting = 2,
        [ProtoEnum(Name = @"kGangBattleState_End", Value = 3)]
        kGangBattleState_End = 3
    }

    /// <summary>
    /// Uses the same numbers 1, 2 and 3 as kGangBattleState, but the two are distinct types. Moving
    /// a value from one to the other takes an explicit cast, which carries the integer across
    /// unchanged.
    /// </summary>
    [ProtoContract(Name = @"kGangBattleFightState")]
    public enum kGangBattleFightState
    {
        [ProtoEnum(Name = @"kGangBattleFightState_Ready", Value = 1)]
        kGangBattleFightState_Ready = 1,
        [ProtoEnum(Name = @"kGangBattleFightState_Fighting", Value = 2)]
        kGangBattleFightState_Fighting = 2,
        [ProtoEnum(Name = @"kGangBattleFightState_End", Value = 3)]
        kGangBattleFightState_End = 3
    }

    /// <summary>
    /// Starts at 0, unlike the two enums above, so an unassigned kGangFightState is Wait. The
    /// values 0 to 3 are contiguous.
    /// </summary>
    [ProtoContract(Name = @"kGangFightState")]
    public enum kGangFightState
    {
        [ProtoEnum(Name = @"kGangFightState_Wait", Value = 0)]
        kGangFightState_Wait = 0,
        [ProtoEnum(Name = @"kGangFightState_Ready", Value = 1)]
        kGangFightState_Ready = 1,
        [ProtoEnum(Name = @"kGangFightState_Fight", Value = 2)]
        kGangFightState_Fight = 2,
        [ProtoEnum(Name = @"kGangFightState_Dead", Value = 3)]
        kGangFightState_Dead = 3
    }

        /// <summary>
        /// Message numbers run from 14336 (56 × 256) to 14358, and the first member sits on the
        /// base itself. The run skips 14346 to 14351 between ShowBoundUpdate and AutoFight, so
        /// those six numbers belong to no member. A new member can take one of them or a number
        /// after 14358; keeping it below 14592, the next multiple of 256, keeps this block in its
        /// own range like the others.
        /// </summary>
        [ProtoContract(Name = @"kFight")]
        public enum kFight
        {
            [ProtoEnum(Name = @"kMessageFight_StabberMosterKillCount_S", Value = 14336)]
            kMessageFight_StabberMosterKillCount_S = 14336,
            [ProtoEnum(Name = @"kMessageFight_GetFightMember_C", Value = 14337)]
            kMessageFight_GetFightMember_C = 14337,
            [ProtoEnum(Name = @"kMessageFight_FightMemberList_S", Value = 14338)]
            kMessageFight_FightMemberList_S = 14338,
            [ProtoEnum(Name = @"kMessageFight_MemberLeaveGangFight_S", Value = 14339)]
            kMessageFight_MemberLeaveGangFight_S = 14339,
            [ProtoEnum(Name = @"kMessageFight_MemberUp_C", Value = 14340)]
            kMessageFight_MemberUp_C = 14340,
            [ProtoEnum(Name = @"kMessageFight_MemberOut_C", Value = 14341)]
            kMessageFight_MemberOut_C = 14341,
            [ProtoEnum(Name = @"kMessageFight_ChangePlace_C", Value = 14342)]
            kMessageFight_ChangePlace_C = 14342,
            [ProtoEnum(Name = @"kMessageFight_GetGangFightReport_C", Value = 14343)]
            kMessageFight_GetGangFightReport_C = 14343,
            [ProtoEnum(Name = @"kMessageFight_GangFightReport_S", Value = 14344)]
            kMessageFight_GangFightReport_S = 14344,
            [ProtoEnum(Name = @"kMessageFight_ShowBoundUpdate_C", Value = 14345)]
            kMessageFight_ShowBoundUpdate_C = 14345,
            /// <summary>
            /// AutoFight is 14352, not 14346, because the values jump here. The enum therefore has
            /// 17 members spread over a span of 23 numbers, 14336 to 14358.
            /// </summary>
            [ProtoEnum(Name = @"kMessageFight_AutoFight_C", Value = 14352)]
            kMessageFight_AutoFight_C = 14352,
            [ProtoEnum(Name = @"kMessageFight_GangBattleFightStateNotify_S", Value = 14353)]
            kMessageFight_GangBattleFightStateNotify_S = 14353,
            [ProtoEnum(Name = @"kMessageFight_GangBattleStateNotify_S", Value = 14354)]
            kMessageFight_GangBattleStateNotify_S = 14354,
            /// <summary>
            /// Every Value is set explicitly, so a member inserted anywhere in this list leaves the
            /// numbers of the members after it unchanged.
            /// </summary>
            [ProtoEnum(Name = @"kMessageFight_MultiCopyGateNotify_CS", Value = 14355)]
            kMessageFight_MultiCopyGateNotify_CS = 14355,
            [ProtoEnum(Name = @"kMessageFight_MultiCopyPlayerLoadFinish_CS", Value = 14356)]
            kMessageFight_MultiCopyPlayerLoadFinish_CS = 14356,
            [ProtoEnum(Name = @"kMessageFight_MultiCopyFrameSyncStart_S", Value = 14357)]
            kMessageFight_MultiCopyFrameSyncStart_S = 14357,
            [ProtoEnum(Name = @"kMessageFight_TeamCopyEndInfo_C", Value = 14358)]
            kMessageFight_TeamCopyEndInfo_C = 14358
        }
}
namespace com.bridano.v2.ftsdk
{

        /// <summary>
        /// Message numbers run from 18176 (71 × 256) to 18184 with no gaps, and the first member
        /// takes the base value, as the first member of each message enum here does. The numbers
        /// 18185 to 18431 stay inside this block.
        /// </summary>
        [ProtoContract(Name = @"kftsdk")]
        public enum kftsdk
        {
            [ProtoEnum(Name = @"kMessageFtsdk_NONE", Value = 18176)]
            kMessageFtsdk_NONE = 18176,
            /// <summary>
            /// Member names here use two prefixes, kMessageFtsdk_ and kMessagesdk_. Each ProtoEnum
            /// Name copies its member name exactly, including case, so a lookup by schema label
            /// must use the same string.
            /// </summary>
            [ProtoEnum(Name = @"kMessagesdk_vivo_login_C", Value = 18177)]
            kMessagesdk_vivo_login_C = 18177,
            [ProtoEnum(Name = @"kMessagesdk_vivo_pay_C", Value = 18178)]
            kMessagesdk_vivo_pay_C = 18178,
            [ProtoEnum(Name = @"kMessagesdk_vivo_pay_S", Value = 18179)]
            kMessagesdk_vivo_pay_S = 18179,
            [ProtoEnum(Name = @"kMessagesdk_vivo_login_S", Value = 18180)]
            kMessagesdk_vivo_login_S = 18180,
            [ProtoEnum(Name = @"kMessagesdk_mi_paysuccess_S", Value = 18181)]
            kMessagesdk_mi_paysuccess_S = 18181,
            [ProtoEnum(Name = @"kMessagesdk_common_login_S", Value = 18182)]
            kMessagesdk_common_login_S = 18182,
            [ProtoEnum(Name = @"kMessagesdk_ali_pay_C", Value = 18183)]
            kMessagesdk_ali_pay_C = 18183,
            [ProtoEnum(Name = @"kMessagesdk_ali_pay_S", Value = 18184)]
            kMessagesdk_ali_pay_S = 18184
        }
}
namespace com.bridano.v2.gang
{

    /// <summary>
    /// Values 1 to 3 are contiguous and follow the listed order, but there is no 0 member, so an
    /// unassigned kGangBussinessStatusType holds 0 and matches none of them.
    /// </summary>
    [ProtoContract(Name = @"kGangBussinessStatusType")]
    public enum kGangBussinessStatusType
    {
        [ProtoEnum(Name = @"kGangBussinessStatusType_CanAccept", Value = 1)]
        kGangBussinessStatusType_CanAccept = 1,
        [ProtoEnum(Name = @"kGangBussinessStatusType_Doing", Value = 2)]
        kGangBussinessStatusType_Doing = 2,
        [ProtoEnum(Name = @"kGangBussinessStatusType_CanCommit", Value = 3)]
        kGangBussinessStatusType_CanCommit = 3
    }

    /// <summary>
    /// Values 1 to 6 are contiguous with no 0 member. The members use the prefix GangChangeType_
    /// without the enum's leading k, and their ProtoEnum Names match them exactly, so the schema
    /// labels carry the same prefix.
    /// </summary>
    [ProtoContract(Name = @"kGangChangeType")]
    public enum kGangChangeType
    {
        [ProtoEnum(Name = @"GangChangeType_Create", Value = 1)]
        GangChangeType_Create = 1,
        [ProtoEnum(Name = @"GangChangeType_Join", Value = 2)]
        GangChangeType_Join = 2,
        [ProtoEnum(Name = @"GangChangeType_Kicked", Value = 3)]
        GangChangeType_Kicked = 3,
        [ProtoEnum(Name = @"GangChangeType_Exit", Value = 4)]
        GangChangeType_Exit = 4,
        [ProtoEnum(Name = @"GangChangeType_Demission", Value = 5)]
        GangChangeType_Demission = 5,
        [ProtoEnum(Name = @"GangChangeType_Update", Value = 6)]
        GangChangeType_Update = 6
    }

    /// <summary>
    /// Values are neither contiguous nor declared in numeric order: None is 99, the four roles are
    /// 1 to 4, and the remaining members are 102, 104, 107, 111, 113 and 114. No member is 0, so an
    /// unassigned kGangJobType holds 0, which is neither None nor a role. A "no job" value has to
    /// be set to GangJobType_None (99) explicitly.
    /// </summary>
    [ProtoContract(Name = @"kGangJobType")]
    public enum kGangJobType
    {
        /// <summary>
        /// None is declared first, but numerically it falls between the roles (1 to 4) and the
        /// higher members (102 and up). Sorting the members by value puts None fifth.
        /// </summary>
        [ProtoEnum(Name = @"GangJobType_None", Value = 99)]
        GangJobType_None = 99,
        [ProtoEnum(Name = @"GangJobType_Captain", Value = 1)]
        GangJobType_Captain = 1,
        [ProtoEnum(Name = @"GangJobType_Cook", Value = 2)]
        GangJobType_Cook = 2,
        [ProtoEnum(Name = @"GangJobType_Mate", Value = 3)]
        GangJobType_Mate = 3,
        [ProtoEnum(Name = @"GangJobType_Nami", Value = 4)]
        GangJobType_Nami = 4,
        // Members the callers use that the first commit lacks (numbers follow the existing ones).
        [ProtoEnum(Name=@"ChanglaoIdentify", Value=102)]
        ChanglaoIdentify = 102,
        /// <summary>
        /// kGangVice (104) and kGangJobType_Vice (107) are separate members with separate wire
        /// values. Protobuf carries only the number, so 104 always decodes to kGangVice and 107 to
        /// kGangJobType_Vice.
        /// </summary>
        [ProtoEnum(Name=@"kGangVice", Value=104)]
        kGangVice = 104,
        [ProtoEnum(Name=@"kGangJobType_Vice", Value=107)]
        kGangJobType_Vice = 107,
        [ProtoEnum(Name=@"kGangJobBigCaptain", Value=111)]
        kGangJobBigCaptain = 111,
        [ProtoEnum(Name=@"kGangJobTypeDeputyHeader", Value=113)]
        kGangJobTypeDeputyHeader = 113,
        /// <summary>
        /// 114 is the largest value in this enum. Because None (99) is larger than every role from
        /// 1 to 4, a numeric range test over this enum has to account for None sitting between the
        /// roles and the higher members.
        /// </summary>
        [ProtoEnum(Name=@"GangJob_High", Value=114)]
        GangJob_High = 114
    }

    /// <summary>
    /// Log types 1 to 17 are contiguous. The last member, PetHouse, jumps to 30, so 18 to 29 belong
    /// to no member. The comma after PetHouse is legal trailing syntax in C# and adds nothing.
    /// </summary>
    [ProtoContract(Name = @"kGangLogType")]
    public enum kGangLogType
    {
        [ProtoEnum(Name = @"GangLogType_Work", Value = 1)]
        GangLogType_Work = 1,
        [ProtoEnum(Name = @"GangLogType_Donation", Value = 2)]
        GangLogType_Donation = 2,
        [ProtoEnum(Name = @"GangLogType_Bussiness", Value = 3)]
        GangLogType_Bussiness = 3,
        [ProtoEnum(Name = @"GangLogType_ChangeDuty", Value = 4)]
        GangLogType_ChangeDuty = 4,
        [ProtoEnum(Name = @"GangLogType_Join", Value = 5)]
        GangLogType_Join = 5,
        [ProtoEnum(Name = @"GangLogType_Exit", Value = 6)]
        GangLogType_Exit = 6,
        [ProtoEnum(Name = @"GangLogType_ShipCargo", Value = 7)]
        GangLogType_ShipCargo = 7,
        [ProtoEnum(Name = @"GangLogType_ShipRob", Value = 8)]
        GangLogType_ShipRob = 8,
        [ProtoEnum(Name = @"GangLogType_ShipAssist", Value = 9)]
        GangLogType_ShipAssist = 9,
        [ProtoEnum(Name = @"GangLogType_ShipAskAssist", Value = 10)]
        GangLogType_ShipAskAssist = 10,
        [ProtoEnum(Name = @"GangLogType_NewRecord", Value = 11)]
        GangLogType_NewRecord = 11,
        [ProtoEnum(Name = @"GangLogType_NewWeapon", Value = 12)]
        GangLogType_NewWeapon = 12,
        [ProtoEnum(Name = @"GangLogType_KickMember", Value = 13)]
        GangLogType_KickMember = 13,
        [ProtoEnum(Name = @"GangLogType_HouseUpgrade", Value = 14)]
        GangLogType_HouseUpgrade = 14,
        [ProtoEnum(Name = @"GangLogType_GangLevelUp", Value = 15)]
        GangLogType_GangLevelUp = 15,
        [ProtoEnum(Name = @"GangLogType_NewPet", Value = 16)]
        GangLogType_NewPet = 16,
        [ProtoEnum(Name = @"GangLogType_Task", Value = 17)]
        GangLogType_Task = 17,
        // Members the callers use that the first commit lacks (numbers follow the existing ones).
        [ProtoEnum(Name=@"PetHouse", Value=30)]
        PetHouse = 30,
    }

    /// <summary>
    /// AutoJoin is 0, so a kGangSetting left at its default selects AutoJoin.
    /// </summary>
    [ProtoContract(Name = @"kGangSetting")]
    public enum kGangSetting
    {
        [ProtoEnum(Name = @"kGangSetting_AutoJoin", Value = 0)]
        kGangSetting_AutoJoin = 0,
        [ProtoEnum(Name = @"kGangSetting_PkPower", Value = 1)]
        kGangSetting_PkPower = 1
    }

    /// <summary>
    /// Normal is 0 and is therefore also the default. Band is the only other value.
    /// </summary>
    [ProtoContract(Name = @"kGangType")]
    public enum kGangType
    {
        [ProtoEnum(Name = @"kGangType_Normal", Value = 0)]
        kGangType_Normal = 0,
        [ProtoEnum(Name = @"kGangType_Band", Value = 1)]
        kGangType_Band = 1
    }

        /// <summary>
        /// Message numbers run from 17408 (68 × 256) to 17478, the multiple of 256 right after
        /// kExpedition's base. Three numbers in the span have no member: 17424, and 17441 and
        /// 17442. The span holds 71 values and 68 members.
        /// </summary>
        [ProtoContract(Name = @"kGang")]
        public enum kGang
        {
            [ProtoEnum(Name = @"kMessageGang_Fetch_List_C", Value = 17408)]
            kMessageGang_Fetch_List_C = 17408,
            [ProtoEnum(Name = @"kMessageGang_Fetch_List_S", Value = 17409)]
            kMessageGang_Fetch_List_S = 17409,
            [ProtoEnum(Name = @"kMessageGang_Create_C", Value = 17410)]
            kMessageGang_Create_C = 17410,
            [ProtoEnum(Name = @"kMessageGang_Demission_C", Value = 17411)]
            kMessageGang_Demission_C = 17411,
            [ProtoEnum(Name = @"kMessageGang_BuyBoat_C", Value = 17412)]
            kMessageGang_BuyBoat_C = 17412,
            [ProtoEnum(Name = @"kMessageGang_UpgradeBoat_C", Value = 17413)]
            kMessageGang_UpgradeBoat_C = 17413,
            [ProtoEnum(Name = @"kMessageGang_Apply_Join_C", Value = 17414)]
            kMessageGang_Apply_Join_C = 17414,
            [ProtoEnum(Name = @"kMessageGang_Get_Apply_Info_C", Value = 17415)]
            kMessageGang_Get_Apply_Info_C = 17415,
            [ProtoEnum(Name = @"kMessageGang_Get_Apply_Info_S", Value = 17416)]
            kMessageGang_Get_Apply_Info_S = 17416,
            [ProtoEnum(Name = @"kMessageGang_Get_My_Apply_Info_C", Value = 17417)]
            kMessageGang_Get_My_Apply_Info_C = 17417,
            [ProtoEnum(Name = @"kMessageGang_Get_My_Apply_Info_S", Value = 17418)]
            kMessageGang_Get_My_Apply_Info_S = 17418,
            [ProtoEnum(Name = @"kMessageGang_Get_Kicked_Info_C", Value = 17419)]
            kMessageGang_Get_Kicked_Info_C = 17419,
            [ProtoEnum(Name = @"kMessageGang_Kicked_Info_S", Value = 17420)]
            kMessageGang_Kicked_Info_S = 17420,
            [ProtoEnum(Name = @"kMessageGang_Kick_Member_C", Value = 17421)]
            kMessageGang_Kick_Member_C = 17421,
            [ProtoEnum(Name = @"kMessageGang_CancelKick_C", Value = 17422)]
            kMessageGang_CancelKick_C = 17422,
            [ProtoEnum(Name = @"kMessageGang_work_C", Value = 17423)]
            kMessageGang_work_C = 17423,
            /// <summary>
            /// 17424 is skipped, so Fund_Donation sits two above the work member before it.
            /// </summary>
            [ProtoEnum(Name = @"kMessageGang_Fund_Donation_C", Value = 17425)]
            kMessageGang_Fund_Donation_C = 17425,
            [ProtoEnum(Name = @"kMessageGang_Exit_C", Value = 17426)]
            kMessageGang_Exit_C = 17426,
            [ProtoEnum(Name = @"kMessageGang_Get_My_Gang_Info_C", Value = 17427)]
            kMessageGang_Get_My_Gang_Info_C = 17427,
            [ProtoEnum(Name = @"kMessageGang_My_Gang_Info_S", Value = 17428)]
            kMessageGang_My_Gang_Info_S = 17428,
            [ProtoEnum(Name = @"kMessageGang_Edit_bulletin_C", Value = 17429)]
            kMessageGang_Edit_bulletin_C = 17429,
            [ProtoEnum(Name = @"kMessageGang_Change_Postion_C", Value = 17430)]
            kMessageGang_Change_Postion_C = 17430,
            [ProtoEnum(Name = @"kMessageGang_Get_Cabin_DayLimit_C", Value = 17431)]
            kMessageGang_Get_Cabin_DayLimit_C = 17431,
            [ProtoEnum(Name = @"kMessageGang_Cabin_DayLimit_S", Value = 17432)]
            kMessageGang_Cabin_DayLimit_S = 17432,
            [ProtoEnum(Name = @"kMessageGang_ChangeInfo_S", Value = 17433)]
            kMessageGang_ChangeInfo_S = 17433,
            [ProtoEnum(Name = @"kMessageGang_Agree_Join_Gang_C", Value = 17434)]
            kMessageGang_Agree_Join_Gang_C = 17434,
            [ProtoEnum(Name = @"kMessageGang_Search_Gang_C", Value = 17435)]
            kMessageGang_Search_Gang_C = 17435,
            [ProtoEnum(Name = @"kMessageGang_Search_Gang_S", Value = 17436)]
            kMessageGang_Search_Gang_S = 17436,
            [ProtoEnum(Name = @"kMessageGang_Fetch_GangMember_C", Value = 17437)]
            kMessageGang_Fetch_GangMember_C = 17437,
            [ProtoEnum(Name = @"kMessageGang_Fetch_GangMember_S", Value = 17438)]
            kMessageGang_Fetch_GangMember_S = 17438,
            [ProtoEnum(Name = @"kMessageGang_Get_GangMemberJobLog_C", Value = 17439)]
            kMessageGang_Get_GangMemberJobLog_C = 17439,
            [ProtoEnum(Name = @"kMessageGang_Send_GangMemberJobLog_S", Value = 17440)]
            kMessageGang_Send_GangMemberJobLog_S = 17440,
            /// <summary>
            /// ChangUseModel is 17443, three above the member before it at 17440, because 17441 and
            /// 17442 belong to no member.
            /// </summary>
            [ProtoEnum(Name = @"kMessageGang_ChangUseModel_C", Value = 17443)]
            kMessageGang_ChangUseModel_C = 17443,
            [ProtoEnum(Name = @"kMessageGang_UpgradeGangTech_C", Value = 17444)]
            kMessageGang_UpgradeGangTech_C = 17444,
            [ProtoEnum(Name = @"kMessageGang_UpgradeGangRoleSkill_C", Value = 17445)]
            kMessageGang_UpgradeGangRoleSkill_C = 17445,
            [ProtoEnum(Name = @"kMessageGang_StartGangBussiness_C", Value = 17446)]
            kMessageGang_StartGangBussiness_C = 17446,
            [ProtoEnum(Name = @"kMessageGang_EndGangBussiness_C", Value = 17447)]
            kMessageGang_EndGangBussiness_C = 17447,
            [ProtoEnum(Name = @"kMessageGang_BuyGangBussinessTime_C", Value = 17448)]
            kMessageGang_BuyGangBussinessTime_C = 17448,
            [ProtoEnum(Name = @"kMessageGang_SendGangBussinessInfo_S", Value = 17449)]
            kMessageGang_SendGangBussinessInfo_S = 17449,
            [ProtoEnum(Name = @"kMessageGang_GetGangBussinessInfo_C", Value = 17450)]
            kMessageGang_GetGangBussinessInfo_C = 17450,
            [ProtoEnum(Name = @"kMessageGang_GetHelpFightInfo_C", Value = 17451)]
            kMessageGang_GetHelpFightInfo_C = 17451,
            [ProtoEnum(Name = @"kMessageGang_SendHelpFightInfo_S", Value = 17452)]
            kMessageGang_SendHelpFightInfo_S = 17452,
            [ProtoEnum(Name = @"kMessageGang_InviteBuddyHelpFight_C", Value = 17453)]
            kMessageGang_InviteBuddyHelpFight_C = 17453,
            [ProtoEnum(Name = @"kMessageGang_Gain_Salary_C", Value = 17454)]
            kMessageGang_Gain_Salary_C = 17454,
            [ProtoEnum(Name = @"kMessageGang_Upgrade_House_C", Value = 17455)]
            kMessageGang_Upgrade_House_C = 17455,
            [ProtoEnum(Name = @"kMessageGang_Sign_C", Value = 17456)]
            kMessageGang_Sign_C = 17456,
            [ProtoEnum(Name = @"kMessageGang_GetGangMemberAvatarInfo_C", Value = 17457)]
            kMessageGang_GetGangMemberAvatarInfo_C = 17457,
            [ProtoEnum(Name = @"kMessageGang_GangMemberAvatarInfoNoti_S", Value = 17458)]
            kMessageGang_GangMemberAvatarInfoNoti_S = 17458,
            [ProtoEnum(Name = @"kMessageGang_ChangeGangSetting_C", Value = 17459)]
            kMessageGang_ChangeGangSetting_C = 17459,
            [ProtoEnum(Name = @"kMessageGang_GetAutoJoinGangInfo_C", Value = 17460)]
            kMessageGang_GetAutoJoinGangInfo_C = 17460,
            [ProtoEnum(Name = @"kMessageGang_AutoJoinGangInfoNoti_S", Value = 17461)]
            kMessageGang_AutoJoinGangInfoNoti_S = 17461,
            [ProtoEnum(Name = @"kMessageGang_GetGangFuLi_C", Value = 17462)]
            kMessageGang_GetGangFuLi_C = 17462,
            /// <summary>
            /// This member and the one at 17465 use the kMessageChar_ prefix rather than
            /// kMessageGang_. They are still members of kGang and carry numbers from kGang's block.
            /// </summary>
            [ProtoEnum(Name = @"kMessageChar_SendCanDrawGangFuLiInfo_S", Value = 17463)]
            kMessageChar_SendCanDrawGangFuLiInfo_S = 17463,
            [ProtoEnum(Name = @"kMessageGang_GetZhuanYunInfo_C", Value = 17464)]
            kMessageGang_GetZhuanYunInfo_C = 17464,
            [ProtoEnum(Name = @"kMessageChar_ZhuanYunInfo_S", Value = 17465)]
            kMessageChar_ZhuanYunInfo_S = 17465,
            [ProtoEnum(Name = @"kMessageGang_AskZhuanYunRequest_C", Value = 17466)]
            kMessageGang_AskZhuanYunRequest_C = 17466,
            [ProtoEnum(Name = @"kMessageGang_AskGetZhuanYunAwardRequest_C", Value = 17467)]
            kMessageGang_AskGetZhuanYunAwardRequest_C = 17467,
            [ProtoEnum(Name = @"kMessageGang_AskStartZhuanYun_C", Value = 17468)]
            kMessageGang_AskStartZhuanYun_C = 17468,
            [ProtoEnum(Name = @"kMessageGang_JoinGangCopy_C", Value = 17469)]
            kMessageGang_JoinGangCopy_C = 17469,
            [ProtoEnum(Name = @"kMessageGang_JoinGangCopy_S", Value = 17470)]
            kMessageGang_JoinGangCopy_S = 17470,
            [ProtoEnum(Name = @"kMessageGang_GetGangBossInfo_C", Value = 17471)]
            kMessageGang_GetGangBossInfo_C = 17471,
            [ProtoEnum(Name = @"kMessageGang_GangBossInfoNoti_S", Value = 17472)]
            kMessageGang_GangBossInfoNoti_S = 17472,
            [ProtoEnum(Name = @"kMessageGang_GangReplaceCaptainRequest_C", Value = 17473)]
            kMessageGang_GangReplaceCaptainRequest_C = 17473,
            [ProtoEnum(Name = @"kMessageGang_GangResetGangBossRequest_C", Value = 17474)]
            kMessageGang_GangResetGangBossRequest_C = 17474,
            [ProtoEnum(Name = @"kMessageGang_GetMyGangContestPKInfoRequest_C", Value = 17475)]
            kMessageGang_GetMyGangContestPKInfoRequest_C = 17475,
            [ProtoEnum(Name = @"kMessageGang_MyGangContestPKInfoNoti_S", Value = 17476)]
            kMessageGang_MyGangContestPKInfoNoti_S = 17476,
            [ProtoEnum(Name = @"kMessageGang_StartGangContestPKMatch_C", Value = 17477)]
            kMessageGang_StartGangContestPKMatch_C = 17477,
            /// <summary>
            /// 17478 is the highest kGang number. The numbers 17479 to 17663 stay within this
            /// block's 256-value range.
            /// </summary>
            [ProtoEnum(Name = @"kMessageGang_MyGangContestPKInfoRecord_C", Value = 17478)]
            kMessageGang_MyGangContestPKInfoRecord_C = 17478
        }
}
namespace com.bridano.v2.general
{

        /// <summary>
        /// Rank categories run 1 to 13 with no gaps and no 0 member, so an unassigned RankType
        /// holds 0 and matches no category.
        /// </summary>
        [ProtoContract(Name = @"RankType")]
        public enum RankType
        {
            [ProtoEnum(Name = @"enmRankType_Level", Value = 1)]
            enmRankType_Level = 1,
            [ProtoEnum(Name = @"enmRankType_Power", Value = 2)]
            enmRankType_Power = 2,
            [ProtoEnum(Name = @"enmRankType_Cosume", Value = 3)]
            enmRankType_Cosume = 3,
            [ProtoEnum(Name = @"enmRankType_WulinHero", Value = 4)]
            enmRankType_WulinHero = 4,
            [ProtoEnum(Name = @"enmRankType_Money", Value = 5)]
            enmRankType_Money = 5,
            [ProtoEnum(Name = @"enmRankType_WeaponPower", Value = 6)]
            enmRankType_WeaponPower = 6,
            [ProtoEnum(Name = @"enmRankType_Copy", Value = 7)]
            enmRankType_Copy = 7,
            [ProtoEnum(Name = @"enmRankType_ModelPower", Value = 8)]
            enmRankType_ModelPower = 8,
            [ProtoEnum(Name = @"enmRankType_JingMai", Value = 9)]
            enmRankType_JingMai = 9,
            [ProtoEnum(Name = @"enmRankType_Practice", Value = 10)]
            enmRankType_Practice = 10,
            [ProtoEnum(Name = @"enmRankType_JHWeiwang", Value = 11)]
            enmRankType_JHWeiwang = 11,
            [ProtoEnum(Name = @"enmRankType_PaiReputation", Value = 12)]
            enmRankType_PaiReputation = 12,
            [ProtoEnum(Name = @"enmRankType_Zuoqi", Value = 13)]
            enmRankType_Zuoqi = 13
        }

        /// <summary>
        /// Message numbers run from 8960 (35 × 256) to 8973 with no gaps. This is the lowest block
        /// among the message enums here, so it comes first by number even though it is declared
        /// last.
        /// </summary>
        [ProtoContract(Name = @"kGeneral")]
        public enum kGeneral
        {
            [ProtoEnum(Name = @"kMessageGeneral_GetRankList_C", Value = 8960)]
            kMessageGeneral_GetRankList_C = 8960,
            [ProtoEnum(Name = @"kMessageGeneral_RankListNoti_S", Value = 8961)]
            kMessageGeneral_RankListNoti_S = 8961,
            [ProtoEnum(Name = @"kMessageGeneral_GetMyRank_C", Value = 8962)]
            kMessageGeneral_GetMyRank_C = 8962,
            [ProtoEnum(Name = @"kMessageGeneral_MyRankNoti_S", Value = 8963)]
            kMessageGeneral_MyRankNoti_S = 8963,
            [ProtoEnum(Name = @"kMessageGeneral_DailySwitch_S", Value = 8964)]
            kMessageGeneral_DailySwitch_S = 8964,
            [ProtoEnum(Name = @"kMessageGeneral_GetRoleRank_C", Value = 8965)]
            kMessageGeneral_GetRoleRank_C = 8965,
            [ProtoEnum(Name = @"kMessageGeneral_RoleRankNoti_S", Value = 8966)]
            kMessageGeneral_RoleRankNoti_S = 8966,
            [ProtoEnum(Name = @"kMessageGeneral_GetGameCenterInfoRequest_C", Value = 8967)]
            kMessageGeneral_GetGameCenterInfoRequest_C = 8967,
            [ProtoEnum(Name = @"kMessageGeneral_GameCenterInfoNoti_S", Value = 8968)]
            kMessageGeneral_GameCenterInfoNoti_S = 8968,
            [ProtoEnum(Name = @"kMessageGeneral_GetGameCenterRankRequest_C", Value = 8969)]
            kMessageGeneral_GetGameCenterRankRequest_C = 8969,
            [ProtoEnum(Name = @"kMessageGeneral_GameCenterRankNoti_S", Value = 8970)]
            kMessageGeneral_GameCenterRankNoti_S = 8970,
            [ProtoEnum(Name = @"kMessageGeneral_LikeRoleInPowerRankRequest_C", Value = 8971)]
            kMessageGeneral_LikeRoleInPowerRankRequest_C = 8971,
            [ProtoEnum(Name = @"kMessageGeneral_LikeRoleInPowerRankNoti_S", Value = 8972)]
            kMessageGeneral_LikeRoleInPowerRankNoti_S = 8972,
            /// <summary>
            /// 8973 is the last kGeneral number. The block uses 14 of its 256 values, so a new
            /// member anywhere from 8974 to 9215 stays within it.
            /// </summary>
            [ProtoEnum(Name = @"kMessageGeneral_OpenPayPanelNoti_C", Value = 8973)]
            kMessageGeneral_OpenPayPanelNoti_C = 8973
        }
}

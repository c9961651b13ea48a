#pragma warning disable CS1591, CS0612, NS1000, NS1002, NS1001 // Type or member is obsolote

namespace com.bridano.v2.social
{
    /// <summary>
    /// There are four bottle kinds, numbered 1 to 4, and no zero member. default(kBottleType) is
    /// therefore 0, which is none of them, so an unassigned value cannot pass for
    /// kBottleType_Normal.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kBottleType")]
    public enum kBottleType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"kBottleType_Normal", Value = 1)]
        kBottleType_Normal = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"kBottleType_Heart", Value = 2)]
        kBottleType_Heart = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"kBottleType_Bless", Value = 3)]
        kBottleType_Bless = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"kBottleType_Truth", Value = 4)]
        kBottleType_Truth = 4
    }

    /// <summary>
    /// There are three cargo states, numbered 1 to 3. The enum itself sets no order on moves
    /// between them, so any state can be assigned after any other.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kCargoState")]
    public enum kCargoState
    {

        [global::ProtoBuf.ProtoEnum(Name = @"kCargoState_Free", Value = 1)]
        kCargoState_Free = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"kCargoState_Battle", Value = 2)]
        kCargoState_Battle = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"kCargoState_Finish", Value = 3)]
        kCargoState_Finish = 3
    }

    /// <summary>
    /// There are three dedicate kinds, numbered 1 to 3. Like the other kind enums here it starts at
    /// 1, so the default 0 is not a kind.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kDedicateType")]
    public enum kDedicateType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"kDedicateType_FirstType", Value = 1)]
        kDedicateType_FirstType = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"kDedicateType_SecondType", Value = 2)]
        kDedicateType_SecondType = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"kDedicateType_ThirdType", Value = 3)]
        kDedicateType_ThirdType = 3
    }

    /// <summary>
    /// Invite-log kinds fall in three separate runs: 1 to 3, 101 to 103, and 119 to 121. Values 4
    /// to 100, 104 to 118 and anything above 121 have no member, so Enum.IsDefined rejects them. A
    /// switch over this enum needs a default branch for them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kInviteLogType")]
    public enum kInviteLogType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"InviteLogType_Campus", Value = 1)]
        InviteLogType_Campus = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"InviteLogType_QieCuo", Value = 2)]
        InviteLogType_QieCuo = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"InviteLogType_PVE", Value = 3)]
        InviteLogType_PVE = 3,

        /// <summary>
        /// The jump from 3 to 101 starts a second run. Any value under 128 fits in one protobuf
        /// varint byte, so 101 through 121 still cost a single byte when written.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"InviteLogType_CargoAssist", Value = 101)]
        InviteLogType_CargoAssist = 101,

        [global::ProtoBuf.ProtoEnum(Name = @"InviteLogType_JoinGang", Value = 102)]
        InviteLogType_JoinGang = 102,

        [global::ProtoBuf.ProtoEnum(Name = @"InviteLogType_Band", Value = 103)]
        InviteLogType_Band = 103,
        // Members the callers use that the first commit lacks (numbers follow the existing ones).
        [global::ProtoBuf.ProtoEnum(Name=@"JoinTeam", Value=119)]
        JoinTeam = 119,
        /// <summary>
        /// JoinTeam (119), EnterDialogMode (120) and BaiZhan (121) are contiguous, so a new member
        /// after BaiZhan can take 122 and keep the run unbroken.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"EnterDialogMode", Value=120)]
        EnterDialogMode = 120,
        [global::ProtoBuf.ProtoEnum(Name=@"BaiZhan", Value=121)]
        BaiZhan = 121,
    }

    /// <summary>
    /// There are only two keys, 1 and 2, and their numbers match kRankType_MiJing and
    /// kRankType_Campus. A direct cast from kRankKv to kRankType gives the same-named member for
    /// both values. No kRankKv value reaches kRankType's 10 and above.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kRankKv")]
    public enum kRankKv
    {
        [global::ProtoBuf.ProtoEnum(Name = @"kRankKv_MiJing", Value = 1)]
        kRankKv_MiJing = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankKv_Campus", Value = 2)]
        kRankKv_Campus = 2
    }

    /// <summary>
    /// Rank types span several runs: 1 to 2, 10 to 16, 97 to 99, 101 to 110, and 1000. A cast from
    /// any other int, such as 3 to 9 or 17 to 96, gives an undefined kRankType.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kRankType")]
    public enum kRankType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_MiJing", Value = 1)]
        kRankType_MiJing = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_Campus", Value = 2)]
        kRankType_Campus = 2,

        /// <summary>
        /// The value 10 begins the run from 10 to 16, and 3 to 9 have no member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_Magic", Value = 10)]
        kRankType_Magic = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_Level", Value = 11)]
        kRankType_Level = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_Power", Value = 12)]
        kRankType_Power = 12,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_GangExp", Value = 13)]
        kRankType_GangExp = 13,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_GangFund", Value = 14)]
        kRankType_GangFund = 14,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_Pay", Value = 15)]
        kRankType_Pay = 15,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_GangPower", Value = 16)]
        kRankType_GangPower = 16,

        /// <summary>
        /// 97, 98 and 99 form their own run just below the world-boss block. Nothing holds 100, so
        /// a test of value &gt;= 101 separates them from the bosses.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_PKSingleScore", Value = 97)]
        kRankType_PKSingleScore = 97,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_PKScore", Value = 98)]
        kRankType_PKScore = 98,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_PKMatch", Value = 99)]
        kRankType_PKMatch = 99,

        /// <summary>
        /// WorldBoss1 to WorldBoss9 take 101 to 109, so the digit in each name equals Value minus
        /// 100; for example, kRankType_WorldBoss4 is 104. GangBoss follows at 110 and does not fit
        /// that pattern.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_WorldBoss1", Value = 101)]
        kRankType_WorldBoss1 = 101,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_WorldBoss2", Value = 102)]
        kRankType_WorldBoss2 = 102,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_WorldBoss3", Value = 103)]
        kRankType_WorldBoss3 = 103,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_WorldBoss4", Value = 104)]
        kRankType_WorldBoss4 = 104,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_WorldBoss5", Value = 105)]
        kRankType_WorldBoss5 = 105,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_WorldBoss6", Value = 106)]
        kRankType_WorldBoss6 = 106,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_WorldBoss7", Value = 107)]
        kRankType_WorldBoss7 = 107,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_WorldBoss8", Value = 108)]
        kRankType_WorldBoss8 = 108,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_WorldBoss9", Value = 109)]
        kRankType_WorldBoss9 = 109,

        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_GangBoss", Value = 110)]
        kRankType_GangBoss = 110,

        /// <summary>
        /// 1000 stands alone. As a protobuf varint it needs two bytes, while every other kRankType
        /// value is at most 110 and needs one.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kRankType_Activity", Value = 1000)]
        kRankType_Activity = 1000
    }

    /// <summary>
    /// Social message numbers start at 8192, which is 32 × 256, and reach 8265. 8253 and 8256 to
    /// 8259 have no member, so code that indexes a table by value minus 8192 must allow for holes.
    /// The values from 8192 to 8265 take two bytes as protobuf varints.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kSocial")]
    public enum kSocial
    {
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetFriendListRequest_C", Value = 8192)]
        kMessageSocial_GetFriendListRequest_C = 8192,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_FriendListNoti_S", Value = 8193)]
        kMessageSocial_FriendListNoti_S = 8193,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetRecentTalkRequest_C", Value = 8194)]
        kMessageSocial_GetRecentTalkRequest_C = 8194,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_RecentTalkNoti_S", Value = 8195)]
        kMessageSocial_RecentTalkNoti_S = 8195,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_AddFriendRequest_C", Value = 8196)]
        kMessageSocial_AddFriendRequest_C = 8196,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_DeleteFriendRequest_C", Value = 8197)]
        kMessageSocial_DeleteFriendRequest_C = 8197,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_DedicateToFriend_C", Value = 8198)]
        kMessageSocial_DedicateToFriend_C = 8198,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_BeDedicatedNoti_S", Value = 8199)]
        kMessageSocial_BeDedicatedNoti_S = 8199,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetMyDedicateList_C", Value = 8200)]
        kMessageSocial_GetMyDedicateList_C = 8200,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_MyDedicateListNoti_S", Value = 8201)]
        kMessageSocial_MyDedicateListNoti_S = 8201,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetBeDedicatedList_C", Value = 8202)]
        kMessageSocial_GetBeDedicatedList_C = 8202,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_BeDedicatedListNoti_S", Value = 8203)]
        kMessageSocial_BeDedicatedListNoti_S = 8203,

        /// <summary>
        /// From here some members and their attribute Names are spelled kMessageSocail_ instead of
        /// kMessageSocial_. Lookups by name, such as Enum.Parse, must use the spelling shown.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_GetOnlineStatusRequest_C", Value = 8204)]
        kMessageSocail_GetOnlineStatusRequest_C = 8204,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_OnlineStatusNoti_S", Value = 8205)]
        kMessageSocail_OnlineStatusNoti_S = 8205,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_GetFlowerRankList_C", Value = 8206)]
        kMessageSocail_GetFlowerRankList_C = 8206,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_FlowerRankListNoti_S", Value = 8207)]
        kMessageSocail_FlowerRankListNoti_S = 8207,

        /// <summary>
        /// 8208 to 8211 keep the kMessageSocail_ spelling, and 8212 returns to kMessageSocial_, so
        /// the prefix cannot be used to pick members by string.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_GetXiangqiTitle_C", Value = 8208)]
        kMessageSocail_GetXiangqiTitle_C = 8208,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_XiangqiTitleNoti_S", Value = 8209)]
        kMessageSocail_XiangqiTitleNoti_S = 8209,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_ActiveXiangqiTitle_C", Value = 8210)]
        kMessageSocail_ActiveXiangqiTitle_C = 8210,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_EquipXiangqiTitle_C", Value = 8211)]
        kMessageSocail_EquipXiangqiTitle_C = 8211,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetDedicatedDetail_C", Value = 8212)]
        kMessageSocial_GetDedicatedDetail_C = 8212,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_DedicatedDetailNoti_S", Value = 8213)]
        kMessageSocial_DedicatedDetailNoti_S = 8213,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_AddRecentTalkRequest_C", Value = 8214)]
        kMessageSocial_AddRecentTalkRequest_C = 8214,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_AddRecentTalkNoti_S", Value = 8215)]
        kMessageSocial_AddRecentTalkNoti_S = 8215,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetBottleInfo_C", Value = 8216)]
        kMessageSocial_GetBottleInfo_C = 8216,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_BottleInfoNoti_S", Value = 8217)]
        kMessageSocial_BottleInfoNoti_S = 8217,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_ThrowBottle_C", Value = 8218)]
        kMessageSocial_ThrowBottle_C = 8218,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_OpenBottleInfo_C", Value = 8219)]
        kMessageSocial_OpenBottleInfo_C = 8219,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_OpenBottleNoti_S", Value = 8220)]
        kMessageSocial_OpenBottleNoti_S = 8220,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_SureOpenBottle_C", Value = 8221)]
        kMessageSocial_SureOpenBottle_C = 8221,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetRank_C", Value = 8222)]
        kMessageSocial_GetRank_C = 8222,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_RankNoti_S", Value = 8223)]
        kMessageSocial_RankNoti_S = 8223,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetCargoInfoRequest_C", Value = 8224)]
        kMessageSocial_GetCargoInfoRequest_C = 8224,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetCargoInfoNoti_S", Value = 8225)]
        kMessageSocial_GetCargoInfoNoti_S = 8225,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetMyCargoRobLogInfoRequest_C", Value = 8226)]
        kMessageSocial_GetMyCargoRobLogInfoRequest_C = 8226,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetMyCargoRobLogInfoNoti_S", Value = 8227)]
        kMessageSocial_GetMyCargoRobLogInfoNoti_S = 8227,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_StartCargoRequest_C", Value = 8228)]
        kMessageSocial_StartCargoRequest_C = 8228,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_StartRobRequest_C", Value = 8229)]
        kMessageSocial_StartRobRequest_C = 8229,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_RefreshFoodsTypeRequest_C", Value = 8230)]
        kMessageSocial_RefreshFoodsTypeRequest_C = 8230,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetShipFoodsRequest_C", Value = 8231)]
        kMessageSocial_GetShipFoodsRequest_C = 8231,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_GetShipFoodsNoti_S", Value = 8232)]
        kMessageSocial_GetShipFoodsNoti_S = 8232,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_SingleMyCargoRobLogInfoNoti_S", Value = 8233)]
        kMessageSocial_SingleMyCargoRobLogInfoNoti_S = 8233,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_Get_Apply_Cargo_C", Value = 8234)]
        kMessageSocial_Get_Apply_Cargo_C = 8234,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_Apply_Cargo_Noti_S", Value = 8235)]
        kMessageSocial_Apply_Cargo_Noti_S = 8235,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_BroadCast_Apply_C", Value = 8236)]
        kMessageSocial_BroadCast_Apply_C = 8236,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_Agree_Join_Cargo_C", Value = 8237)]
        kMessageSocial_Agree_Join_Cargo_C = 8237,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_SpeedUp_Cargo_C", Value = 8238)]
        kMessageSocial_SpeedUp_Cargo_C = 8238,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_Get_SocialLog_C", Value = 8239)]
        kMessageSocial_Get_SocialLog_C = 8239,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_Send_SocialLog_S", Value = 8240)]
        kMessageSocial_Send_SocialLog_S = 8240,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_Send_SocialLog_Single_S", Value = 8241)]
        kMessageSocial_Send_SocialLog_Single_S = 8241,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_Get_InviteLog_C", Value = 8242)]
        kMessageSocial_Get_InviteLog_C = 8242,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_Send_InviteLog_S", Value = 8243)]
        kMessageSocial_Send_InviteLog_S = 8243,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_Remove_InviteLog_Single_S", Value = 8244)]
        kMessageSocial_Remove_InviteLog_Single_S = 8244,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_Update_InviteLog_Single_S", Value = 8245)]
        kMessageSocial_Update_InviteLog_Single_S = 8245,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_Answer_InviteLog_C", Value = 8246)]
        kMessageSocial_Answer_InviteLog_C = 8246,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_InviteJoinGang_C", Value = 8247)]
        kMessageSocial_InviteJoinGang_C = 8247,

        /// <summary>
        /// PickVIPBonus_C (8248) and PickVIPBonus_S (8249) share one stem and differ only by
        /// suffix, so matching by name must include the suffix.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_PickVIPBonus_C", Value = 8248)]
        kMessageSocial_PickVIPBonus_C = 8248,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_PickVIPBonus_S", Value = 8249)]
        kMessageSocial_PickVIPBonus_S = 8249,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_VIPBonusInfo_S", Value = 8250)]
        kMessageSocial_VIPBonusInfo_S = 8250,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_Title_C", Value = 8251)]
        kMessageSocail_Title_C = 8251,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_TitleNoti_S", Value = 8252)]
        kMessageSocail_TitleNoti_S = 8252,

        /// <summary>
        /// 8253 is skipped: TitleNoti_S is 8252 and EquipTitle_C is 8254. A new member placed at
        /// 8253 would give that number a meaning for anything that reads this enum.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_EquipTitle_C", Value = 8254)]
        kMessageSocail_EquipTitle_C = 8254,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_unEquipTitle_C", Value = 8255)]
        kMessageSocail_unEquipTitle_C = 8255,

        /// <summary>
        /// There is another gap here: 8256 to 8259 have no member before StartTravelRequest_C at
        /// 8260.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_StartTravelRequest_C", Value = 8260)]
        kMessageSocial_StartTravelRequest_C = 8260,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_StartRobTravelRequest_C", Value = 8261)]
        kMessageSocial_StartRobTravelRequest_C = 8261,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_RobBuyRequest_C", Value = 8262)]
        kMessageSocial_RobBuyRequest_C = 8262,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocial_DianZanRequest_C", Value = 8263)]
        kMessageSocial_DianZanRequest_C = 8263,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_GetZan_C", Value = 8264)]
        kMessageSocail_GetZan_C = 8264,

        /// <summary>
        /// 8265 is the highest value and has no trailing comma. A member added below needs a comma
        /// here, and a number above 8265 or in one of the holes.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageSocail_ZanNoti_S", Value = 8265)]
        kMessageSocail_ZanNoti_S = 8265
    }

    /// <summary>
    /// There are two social-log kinds, 1 and 2. The members drop the k prefix that the enum name
    /// carries, so string matches must use SocialLogType_ as written.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kSocialLogType")]
    public enum kSocialLogType
    {
        [global::ProtoBuf.ProtoEnum(Name = @"SocialLogType_AddFriend", Value = 1)]
        SocialLogType_AddFriend = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"SocialLogType_BeSendFlower", Value = 2)]
        SocialLogType_BeSendFlower = 2
    }

    /// <summary>
    /// Unlike the other enums here, this one defines 0 as enmTargetStatusType_Invalid.
    /// default(kTargetStatusType), for example in a fresh field or array element, is therefore a
    /// named member and not a bare 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kTargetStatusType")]
    public enum kTargetStatusType
    {
        /// <summary>
        /// Because 0 is the C# default for any enum, a check for this member also catches values
        /// that were never assigned.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmTargetStatusType_Invalid", Value = 0)]
        enmTargetStatusType_Invalid = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"enmTargetStatusType_Friend", Value = 1)]
        enmTargetStatusType_Friend = 1,

        /// <summary>
        /// Friend (1) and Black (2) are the only statuses besides Invalid, and any other integer
        /// cast to this enum is undefined.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"enmTargetStatusType_Black", Value = 2)]
        enmTargetStatusType_Black = 2
    }
}

#pragma warning restore CS1591, CS0612, NS1000, NS1002, NS1001

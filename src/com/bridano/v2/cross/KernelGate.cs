/*
 * Declares the protobuf-net enums for cross-server traffic: kCross numbers every cross message,
 * while kCrossChannel, kCrossInfoType, kCrossParamID and kCrossTeamNotiType hold small type codes.
 * Each member's ProtoEnum Value equals its C# constant and is the number encoded on the wire, so
 * two peers built from these definitions agree only while those numbers stay unchanged. The enums
 * hold no state and run no code; any order of calls comes from whatever code switches on these
 * values. None of them defines a member for 0, so default(T) of any of them is a value with no
 * name.
 */
using ProtoBuf;

/// <summary>
/// 公用
/// </summary>
namespace com.bridano.v2.cross
{
    ///<summary>
    /// cs跨服消息ID
    ///</summary>
    [global::ProtoBuf.ProtoContract(Name = @"kCross")]
    public enum kCross
    {

        /// <summary>
        /// kCross starts at 14848 (0x3A00) and every member stays within 14848–14925, a range that
        /// does not overlap kDaily (9216–9224) or kEncounter (9472–9506), so a raw ID maps back to
        /// one enum; a new message needs a number not already listed in any of these ranges.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_GameGetInfoReq_SR", Value = 14848)]
        kMessageCross_GameGetInfoReq_SR = 14848,

        /// <summary>
        /// The Name string repeats the member name, but the wire carries only Value, so renaming
        /// the C# member does not change the encoding while changing Value does.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossGetInfoReq_RS", Value = 14849)]
        kMessageCross_CrossGetInfoReq_RS = 14849,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_GameInfoNoti_SR", Value = 14850)]
        kMessageCross_GameInfoNoti_SR = 14850,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossInfoNoti_RS", Value = 14851)]
        kMessageCross_CrossInfoNoti_RS = 14851,

        /// <summary>
        /// After 14852 the next value is 14854; 14853 is not assigned, and casting it to kCross
        /// gives a value with no name.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_OfflineEvent_SR", Value = 14852)]
        kMessageCross_OfflineEvent_SR = 14852,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_JoinCrossActivityReq_SR", Value = 14854)]
        kMessageCross_JoinCrossActivityReq_SR = 14854,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_JoinCrossActivityNoti_RS", Value = 14855)]
        kMessageCross_JoinCrossActivityNoti_RS = 14855,

        /// <summary>
        /// 14856 is likewise unassigned, between 14855 and 14857.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_LeaveCrossActivityReq_SR", Value = 14857)]
        kMessageCross_LeaveCrossActivityReq_SR = 14857,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_LeaveCrossActivityNoti_RS", Value = 14858)]
        kMessageCross_LeaveCrossActivityNoti_RS = 14858,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossActivityEndNoti_RS", Value = 14859)]
        kMessageCross_CrossActivityEndNoti_RS = 14859,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_JoinCrossChannel_SR", Value = 14860)]
        kMessageCross_JoinCrossChannel_SR = 14860,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_LeaveCrossChannel_SR", Value = 14861)]
        kMessageCross_LeaveCrossChannel_SR = 14861,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CreateCrossTeam_SR", Value = 14862)]
        kMessageCross_CreateCrossTeam_SR = 14862,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossTeamNotify_RS", Value = 14863)]
        kMessageCross_CrossTeamNotify_RS = 14863,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_JoinCrossTeam_SR", Value = 14864)]
        kMessageCross_JoinCrossTeam_SR = 14864,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossTeamListNotify_RS", Value = 14865)]
        kMessageCross_CrossTeamListNotify_RS = 14865,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_GetCrossTeamListReq_SR", Value = 14866)]
        kMessageCross_GetCrossTeamListReq_SR = 14866,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_MyCrossTeamInfoChangeNoti_RS", Value = 14867)]
        kMessageCross_MyCrossTeamInfoChangeNoti_RS = 14867,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_DismissCrossTeam_RS", Value = 14868)]
        kMessageCross_DismissCrossTeam_RS = 14868,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossTeamListDelNoti_RS", Value = 14869)]
        kMessageCross_CrossTeamListDelNoti_RS = 14869,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_ExitCrossTeam_SRS", Value = 14870)]
        kMessageCross_ExitCrossTeam_SRS = 14870,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossKickPlayerNoti_SRS", Value = 14871)]
        kMessageCross_CrossKickPlayerNoti_SRS = 14871,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_EnterCrossTeamCopy_SR", Value = 14872)]
        kMessageCross_EnterCrossTeamCopy_SR = 14872,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_EnterTeamCopyNoti_RS", Value = 14873)]
        kMessageCross_EnterTeamCopyNoti_RS = 14873,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossRandomSerialNoti_RS", Value = 14874)]
        kMessageCross_CrossRandomSerialNoti_RS = 14874,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_EnterCrossTeamCopyLoadNoti_SR", Value = 14875)]
        kMessageCross_EnterCrossTeamCopyLoadNoti_SR = 14875,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossTeamCopyStartNoti_RS", Value = 14876)]
        kMessageCross_CrossTeamCopyStartNoti_RS = 14876,

        /// <summary>
        /// 14877 and the later 14886 share the ErrorCode stem but differ in suffix and value, so
        /// they are two separate IDs and cannot be treated as one.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossErrorCode_RS", Value = 14877)]
        kMessageCross_CrossErrorCode_RS = 14877,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_AddPlayer_RS", Value = 14878)]
        kMessageCross_AddPlayer_RS = 14878,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_LoginEvent_SR", Value = 14879)]
        kMessageCross_LoginEvent_SR = 14879,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_Invite_CrossPKRequest_SR", Value = 14880)]
        kMessageCross_Invite_CrossPKRequest_SR = 14880,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_Invite_CrossPKNotify_RS", Value = 14881)]
        kMessageCross_Invite_CrossPKNotify_RS = 14881,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_Cancel_Invite_PKRequest_SR", Value = 14882)]
        kMessageCross_Cancel_Invite_PKRequest_SR = 14882,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_Cancel_Invite_PKNotify_RS", Value = 14883)]
        kMessageCross_Cancel_Invite_PKNotify_RS = 14883,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_Answer_Invite_PKRequest_SR", Value = 14884)]
        kMessageCross_Answer_Invite_PKRequest_SR = 14884,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_Answer_Invite_PKNotify_RS", Value = 14885)]
        kMessageCross_Answer_Invite_PKNotify_RS = 14885,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossErrorCode_SR", Value = 14886)]
        kMessageCross_CrossErrorCode_SR = 14886,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossTeamCopyEndNoti_RS", Value = 14887)]
        kMessageCross_CrossTeamCopyEndNoti_RS = 14887,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_ChangeCrossTeamInfo_SR", Value = 14888)]
        kMessageCross_ChangeCrossTeamInfo_SR = 14888,

        /// <summary>
        /// Numbering jumps from 14888 to 14912 (0x3A40); 14889–14911 are unassigned here, and from
        /// 14912 the values run without gaps up to 14925.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_SyncCrossSinglePKScoreInfo_SR", Value = 14912)]
        kMessageCross_SyncCrossSinglePKScoreInfo_SR = 14912,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_StartCrossSinglePKScoreMatch_SR", Value = 14913)]
        kMessageCross_StartCrossSinglePKScoreMatch_SR = 14913,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_StartCrossSinglePKScoreFight_SR", Value = 14914)]
        kMessageCross_StartCrossSinglePKScoreFight_SR = 14914,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_EnterTeamXXCopyNoti_SR", Value = 14915)]
        kMessageCross_EnterTeamXXCopyNoti_SR = 14915,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_SyncCrossFreePKInfo_SR", Value = 14916)]
        kMessageCross_SyncCrossFreePKInfo_SR = 14916,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_StartCrossFreePKMatch_SR", Value = 14917)]
        kMessageCross_StartCrossFreePKMatch_SR = 14917,

        /// <summary>
        /// This is one of three members, with 14870 and 14871, whose name ends in _SRS; the suffix
        /// is part of the Name string and stays as written.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CrossLoadingProgressNoti_SRS", Value = 14918)]
        kMessageCross_CrossLoadingProgressNoti_SRS = 14918,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_EndCrossTeamRequest_SR", Value = 14919)]
        kMessageCross_EndCrossTeamRequest_SR = 14919,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_StartCrossGangContestPKMatch_SR", Value = 14920)]
        kMessageCross_StartCrossGangContestPKMatch_SR = 14920,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_GetCrossContestSingleInfoNoti_SR", Value = 14921)]
        kMessageCross_GetCrossContestSingleInfoNoti_SR = 14921,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_UpdateCrossContestGangInfo_SR", Value = 14922)]
        kMessageCross_UpdateCrossContestGangInfo_SR = 14922,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_StartCrossMPVPMatchRequest_SR", Value = 14923)]
        kMessageCross_StartCrossMPVPMatchRequest_SR = 14923,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_ChangeMyTeamRole_SR", Value = 14924)]
        kMessageCross_ChangeMyTeamRole_SR = 14924,

        /// <summary>
        /// As the last member it has no trailing comma, so adding a member after it needs one here,
        /// and the new Value must not reuse any number from 14848–14925 already listed.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageCross_CleanCrossContestGangInfo_SR", Value = 14925)]
        kMessageCross_CleanCrossContestGangInfo_SR = 14925
    }

    ///<summary>
    /// 跨服频道
    ///</summary>
    [global::ProtoBuf.ProtoContract(Name = @"kCrossChannel")]
    public enum kCrossChannel
    {

        /// <summary>
        /// kCrossChannel has a single member, Team = 1; any other channel number converts to a
        /// kCrossChannel value with no name.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kCrossChannel_Team", Value = 1)]
        kCrossChannel_Team = 1
    }

    ///<summary>
    /// 公会跨服主仆跨服类型
    ///</summary>
    [global::ProtoBuf.ProtoContract(Name = @"kCrossInfoType")]
    public enum kCrossInfoType
    {

        /// <summary>
        /// These codes start at 1, like every small enum in this file, leaving 0 without a name.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kCrossInfoType_PlayerTotalInfo", Value = 1)]
        kCrossInfoType_PlayerTotalInfo = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"kCrossInfoType_GetExpeditionPlayer", Value = 2)]
        kCrossInfoType_GetExpeditionPlayer = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"kCrossInfoType_GM", Value = 3)]
        kCrossInfoType_GM = 3
    }

    ///<summary>
    /// 跨服参数ID
    ///</summary>
    [global::ProtoBuf.ProtoContract(Name = @"kCrossParamID")]
    public enum kCrossParamID
    {

        /// <summary>
        /// kCrossParamID values 1–5 overlap numerically with kCrossInfoType 1–3, kCrossTeamNotiType
        /// 1–2 and kCrossChannel 1, so a raw int is meaningful only together with the field or
        /// message it was read from.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kCrossParamID_TargetCharID", Value = 1)]
        kCrossParamID_TargetCharID = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"kCrossParamID_GMArgs", Value = 2)]
        kCrossParamID_GMArgs = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"kCrossParamID_ExpeditionPower", Value = 3)]
        kCrossParamID_ExpeditionPower = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"kCrossParamID_GetCharPublicInfo", Value = 4)]
        kCrossParamID_GetCharPublicInfo = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"kCrossParamID_GetExpeditionPlayerInfo", Value = 5)]
        kCrossParamID_GetExpeditionPlayerInfo = 5
    }

    ///<summary>
    /// 组队跨服通知类型
    ///</summary>
    [global::ProtoBuf.ProtoContract(Name = @"kCrossTeamNotiType")]
    public enum kCrossTeamNotiType
    {

        /// <summary>
        /// Only Create (1) and Join (2) are defined; any other number read into this type has no
        /// name.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kCrossTeamNotiType_Create", Value = 1)]
        kCrossTeamNotiType_Create = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"kCrossTeamNotiType_Join", Value = 2)]
        kCrossTeamNotiType_Join = 2
    }

}

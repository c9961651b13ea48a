/*
 * Declares the protobuf-net enums for the relay server: message IDs, result codes, race kinds and
 * the reasons a cross race ends. Message IDs are laid out in numbered blocks by name suffix, and
 * result codes in blocks of ten by operation, so the block a value falls in identifies its group.
 * Every ProtoEnum Value equals the C# value, which keeps wire numbers and code numbers identical.
 * The enums are plain named integers with no shared state and no call order.
 */
using ProtoBuf;

namespace com.bridano.v2.relay
{
    #region Enums
    /// <summary>
    /// IDs start at 20481 (0x5001), and each suffix group occupies its own block. The _C and _CS
    /// requests are 0x5001–0x5009 and the _S replies are 0x5031–0x5035. The lone disconnect notice
    /// is 0x5051, the _MR members are 0x5061–0x5066 and the _RM members are 0x5081–0x5082.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kRelay")]
    public enum kRelay
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_LoginRequest_C", Value=20481)]
        kMessageRelayServer_LoginRequest_C = 20481,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_ReconnectRequest_C", Value=20482)]
        kMessageRelayServer_ReconnectRequest_C = 20482,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerInputRequest_C", Value=20483)]
        kMessageRelayServer_PlayerInputRequest_C = 20483,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerDamageUploadRequest_C", Value=20484)]
        kMessageRelayServer_PlayerDamageUploadRequest_C = 20484,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerStatusUploadRequest_C", Value=20485)]
        kMessageRelayServer_PlayerStatusUploadRequest_C = 20485,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerKillUploadRequest_C", Value=20486)]
        kMessageRelayServer_PlayerKillUploadRequest_C = 20486,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerEndGameRequest_C", Value=20487)]
        kMessageRelayServer_PlayerEndGameRequest_C = 20487,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerBeDamageUploadRequest_C", Value=20488)]
        kMessageRelayServer_PlayerBeDamageUploadRequest_C = 20488,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerCustomDataNoti_CS", Value=20489)]
        kMessageRelayServer_PlayerCustomDataNoti_CS = 20489,

        /// <summary>
        /// The replies begin 48 above the requests. LoginRequest 20481 and LoginResponse 20529
        /// differ by exactly 48, as do ReconnectRequest 20482 and ReconnectResponse 20530, and
        /// PlayerInputRequest 20483 and PlayerInputNoti 20531.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_LoginResponse_S", Value=20529)]
        kMessageRelayServer_LoginResponse_S = 20529,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_ReconnectResponse_S", Value=20530)]
        kMessageRelayServer_ReconnectResponse_S = 20530,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerInputNoti_S", Value=20531)]
        kMessageRelayServer_PlayerInputNoti_S = 20531,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_ReconnectPlayerInputNoti_S", Value=20532)]
        kMessageRelayServer_ReconnectPlayerInputNoti_S = 20532,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_DisconnectNoti_S", Value=20533)]
        kMessageRelayServer_DisconnectNoti_S = 20533,

        /// <summary>
        /// This is the only member in the 0x5051 block; the next block starts at 20577.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerDisconnctNoti_C", Value=20561)]
        kMessageRelayServer_PlayerDisconnctNoti_C = 20561,

        /// <summary>
        /// The members from 20577 to 20582 form one consecutive run with the _MR suffix.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_StartGame_MR", Value=20577)]
        kMessageRelayServer_StartGame_MR = 20577,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_EndGame_MR", Value=20578)]
        kMessageRelayServer_EndGame_MR = 20578,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerLeaveRace_MR", Value=20579)]
        kMessageRelayServer_PlayerLeaveRace_MR = 20579,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_SyncPlayerEvent_MR", Value=20580)]
        kMessageRelayServer_SyncPlayerEvent_MR = 20580,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerGiveupReconn_MR", Value=20581)]
        kMessageRelayServer_PlayerGiveupReconn_MR = 20581,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_PlayerLoadFinish_MR", Value=20582)]
        kMessageRelayServer_PlayerLoadFinish_MR = 20582,

		/// <summary>
		/// The _RM block begins at 20609, which is 32 above the start of the _MR block, so
		/// 20583–20608 are unnamed.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_StartGameNoti_RM", Value=20609)]
        kMessageRelayServer_StartGameNoti_RM = 20609,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageRelayServer_EndGameNoti_RM", Value=20610)]
        kMessageRelayServer_EndGameNoti_RM = 20610
    }

    /// <summary>
    /// Codes are grouped by tens: StartGame 1–5, Login 11–15, Reconnect 21–25 and Disconnect 31–32.
    /// Integer division by 10 gives the group; for example, 23 / 10 = 2 for
    /// Reconnect_InvalidRaceID. In each of the first three groups the OK code comes last, at 5, 15
    /// and 25. No member is 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kRelayServerResultCode")]
    public enum kRelayServerResultCode
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_StartGame_ExistPlayer", Value=1)]
        kRelayServerResultCode_StartGame_ExistPlayer = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_StartGame_ExistRaceID", Value=2)]
        kRelayServerResultCode_StartGame_ExistRaceID = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_StartGame_InvalidRaceType", Value=3)]
        kRelayServerResultCode_StartGame_InvalidRaceType = 3,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_StartGame_AddGamerFailed", Value=4)]
        kRelayServerResultCode_StartGame_AddGamerFailed = 4,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_StartGame_OK", Value=5)]
        kRelayServerResultCode_StartGame_OK = 5,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Login_SystemError", Value=11)]
        kRelayServerResultCode_Login_SystemError = 11,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Login_Racing", Value=12)]
        kRelayServerResultCode_Login_Racing = 12,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Login_InvalidRaceID", Value=13)]
        kRelayServerResultCode_Login_InvalidRaceID = 13,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Login_InvalidGamer", Value=14)]
        kRelayServerResultCode_Login_InvalidGamer = 14,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Login_OK", Value=15)]
        kRelayServerResultCode_Login_OK = 15,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Reconnect_SystemError", Value=21)]
        kRelayServerResultCode_Reconnect_SystemError = 21,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Reconnect_PlayerOnline", Value=22)]
        kRelayServerResultCode_Reconnect_PlayerOnline = 22,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Reconnect_InvalidRaceID", Value=23)]
        kRelayServerResultCode_Reconnect_InvalidRaceID = 23,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Reconnect_InvalidGamer", Value=24)]
        kRelayServerResultCode_Reconnect_InvalidGamer = 24,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Reconnect_OK", Value=25)]
        kRelayServerResultCode_Reconnect_OK = 25,

        /// <summary>
        /// The Disconnect group has only two codes and no OK member, unlike the three groups before
        /// it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Disconnect_EndGame", Value=31)]
        kRelayServerResultCode_Disconnect_EndGame = 31,

        [global::ProtoBuf.ProtoEnum(Name=@"kRelayServerResultCode_Disconnect_Invalid", Value=32)]
        kRelayServerResultCode_Disconnect_Invalid = 32
    }

    /// <summary>
    /// Race kinds run 0–3 with None at 0, so default(kRaceType) is enmRaceType_None.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kRaceType")]
    public enum kRaceType
    {

        [global::ProtoBuf.ProtoEnum(Name=@"enmRaceType_None", Value=0)]
        enmRaceType_None = 0,

        [global::ProtoBuf.ProtoEnum(Name=@"enmRaceType_PVP", Value=1)]
        enmRaceType_PVP = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"enmRaceType_MPVE", Value=2)]
        enmRaceType_MPVE = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"enmRaceType_MPVP", Value=3)]
        enmRaceType_MPVP = 3
    }

    /// <summary>
    /// Reasons run 1–4 with no member at 0, so default(kCrossRaceEndReason) has no name. Invalid is
    /// the highest value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kCrossRaceEndReason")]
    public enum kCrossRaceEndReason
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kCrossRaceEndReason_MatchServer_EndGame", Value=1)]
        kCrossRaceEndReason_MatchServer_EndGame = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kCrossRaceEndReason_AllPlayerLeave", Value=2)]
        kCrossRaceEndReason_AllPlayerLeave = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"kCrossRaceEndReason_EndRace", Value=3)]
        kCrossRaceEndReason_EndRace = 3,

        [global::ProtoBuf.ProtoEnum(Name=@"kCrossRaceEndReason_Invalid", Value=4)]
        kCrossRaceEndReason_Invalid = 4
    }

    #endregion
}

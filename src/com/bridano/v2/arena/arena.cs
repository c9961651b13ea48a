/*
 * Arena enums for protobuf-net: a three-state arena status starting at zero, and message
 * identifiers consecutive from 10240.
 */
using ProtoBuf;

namespace com.bridano.v2.arena
{
	/// <summary>
	/// Idle is zero, so an unset ArenaState reads as enmArenaState_Idle.
	/// </summary>
	[ProtoContract(Name = "ArenaState")]
	public enum ArenaState
	{
		[ProtoEnum(Name = "enmArenaState_Idle", Value = 0)]
		enmArenaState_Idle,
		[ProtoEnum(Name = "enmArenaState_PK", Value = 1)]
		enmArenaState_PK,
		[ProtoEnum(Name = "enmArenaState_Match", Value = 2)]
		enmArenaState_Match
	}

	[ProtoContract(Name = "kArena")]
	public enum kArena
	{
		/// <summary>
		/// Explicit start; the nine members that follow increment implicitly, up to
		/// ArenaResultNoti_S at 10249.
		/// </summary>
		[ProtoEnum(Name = "kMessageArena_GetArenaInfo_C", Value = 10240)]
		kMessageArena_GetArenaInfo_C = 10240,
		[ProtoEnum(Name = "kMessageArena_ArenaInfoNoti_S", Value = 10241)]
		kMessageArena_ArenaInfoNoti_S,
		[ProtoEnum(Name = "kMessageArena_ArenaPKInfoNoti_S", Value = 10242)]
		kMessageArena_ArenaPKInfoNoti_S,
		[ProtoEnum(Name = "kMessageArena_AttendNoti_S", Value = 10243)]
		kMessageArena_AttendNoti_S,
		[ProtoEnum(Name = "kMessageArena_LeaveNoti_S", Value = 10244)]
		kMessageArena_LeaveNoti_S,
		[ProtoEnum(Name = "kMessageArena_CancelObserve_C", Value = 10245)]
		kMessageArena_CancelObserve_C,
		[ProtoEnum(Name = "kMessageArena_MatchNoti_S", Value = 10246)]
		kMessageArena_MatchNoti_S,
		[ProtoEnum(Name = "kMessageArena_GetArenaRank_C", Value = 10247)]
		kMessageArena_GetArenaRank_C,
		[ProtoEnum(Name = "kMessageArena_ArenaRankNoti_S", Value = 10248)]
		kMessageArena_ArenaRankNoti_S,
		/// <summary>
		/// Each ProtoEnum Value here equals its implicit C# value; reordering the members above
		/// would break that.
		/// </summary>
		[ProtoEnum(Name = "kMessageArena_ArenaResultNoti_S", Value = 10249)]
		kMessageArena_ArenaResultNoti_S
	}
}

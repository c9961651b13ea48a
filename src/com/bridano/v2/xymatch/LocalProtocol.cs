/*
 * Declares the XY match protobuf-net enums. kXYMatch holds fifteen message codes from 16384 to
 * 16398, and three small enums hold apply-state, round and sub-state values. In every member the
 * ProtoEnum Value equals the C# constant, and protobuf-net serializes only that integer, so values
 * must stay fixed even if names change. The three state-like enums are separate types whose
 * numbers overlap, for example 1 to 4 appear in all of them, so a bare integer is meaningful only
 * together with its enum type.
 */
namespace com.bridano.v2.xymatch
{
	/// <summary>
	/// Codes 16384 to 16398 are contiguous. LeaveXYMatchReq_C at 16396 has no _S code after it,
	/// because 16397 starts a new _C entry.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"kXYMatch")]
	public enum kXYMatch
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_GetXYMatchBaseInfo_C", Value=16384)]
		kMessageXyMatch_GetXYMatchBaseInfo_C = 16384,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_XYMatchBaseInfoNoti_S", Value=16385)]
		kMessageXyMatch_XYMatchBaseInfoNoti_S = 16385,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_GetMyXYMatchInfo_C", Value=16386)]
		kMessageXyMatch_GetMyXYMatchInfo_C = 16386,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_MyXYMatchInfoNoti_S", Value=16387)]
		kMessageXyMatch_MyXYMatchInfoNoti_S = 16387,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_GetXYMatchPlayerInfo_C", Value=16388)]
		kMessageXyMatch_GetXYMatchPlayerInfo_C = 16388,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_XYMatchPlayerInfoNoti_S", Value=16389)]
		kMessageXyMatch_XYMatchPlayerInfoNoti_S = 16389,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_XYMatchApplyReq_C", Value=16390)]
		kMessageXyMatch_XYMatchApplyReq_C = 16390,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_XYMatchBetReq_C", Value=16391)]
		kMessageXyMatch_XYMatchBetReq_C = 16391,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_GetXYMatchPKResult_C", Value=16392)]
		kMessageXyMatch_GetXYMatchPKResult_C = 16392,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_XYMatchPKResultNoti_S", Value=16393)]
		kMessageXyMatch_XYMatchPKResultNoti_S = 16393,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_JoinXYMatchReq_C", Value=16394)]
		kMessageXyMatch_JoinXYMatchReq_C = 16394,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_JoinXYMatchNoti_S", Value=16395)]
		kMessageXyMatch_JoinXYMatchNoti_S = 16395,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_LeaveXYMatchReq_C", Value=16396)]
		kMessageXyMatch_LeaveXYMatchReq_C = 16396,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_GetXYMatchHistChampion_C", Value=16397)]
		kMessageXyMatch_GetXYMatchHistChampion_C = 16397,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageXyMatch_XYMatchHistChampionNoti_S", Value=16398)]
		kMessageXyMatch_XYMatchHistChampionNoti_S = 16398
	}
	
	/// <summary>
	/// This enum starts at 1 and has no member for 0. A field of this type left at the C# default
	/// therefore holds 0, which matches neither NotApply nor Applied.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"kXYMatchApplyState")]
	public enum kXYMatchApplyState
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYApplyState_NotApply", Value=1)]
		enmXYApplyState_NotApply = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYApplyState_Applied", Value=2)]
		enmXYApplyState_Applied = 2
	}
	
	/// <summary>
	/// Values rise in listed order from None at 0 to End at 7, so comparing values follows the
	/// round sequence. PromotionRoundN has the value N + 1; for example, PromotionRound3 is 4.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"kXYMatchRound")]
	public enum kXYMatchRound
	{
		
		/// <summary>
		/// None is the zero member, so default(kXYMatchRound) yields it.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchRound_None", Value=0)]
		enmXYMatchRound_None = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchRound_Apply", Value=1)]
		enmXYMatchRound_Apply = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchRound_PromotionRound1", Value=2)]
		enmXYMatchRound_PromotionRound1 = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchRound_PromotionRound2", Value=3)]
		enmXYMatchRound_PromotionRound2 = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchRound_PromotionRound3", Value=4)]
		enmXYMatchRound_PromotionRound3 = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchRound_PromotionRound4", Value=5)]
		enmXYMatchRound_PromotionRound4 = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchRound_PromotionRound5", Value=6)]
		enmXYMatchRound_PromotionRound5 = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchRound_End", Value=7)]
		enmXYMatchRound_End = 7
	}
	
	/// <summary>
	/// Like kXYMatchApplyState, this enum starts at 1, so 0 names no sub-state. Gamble through End
	/// run from 1 to 4 in listed order.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"kXYMatchSubState")]
	public enum kXYMatchSubState
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchSubState_Gamble", Value=1)]
		enmXYMatchSubState_Gamble = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchSubState_Waiting", Value=2)]
		enmXYMatchSubState_Waiting = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchSubState_Fighting", Value=3)]
		enmXYMatchSubState_Fighting = 3,
		
		/// <summary>
		/// This End is 4 and belongs to kXYMatchSubState only. enmXYMatchRound_End is a different
		/// value, 7, in a different type.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"enmXYMatchSubState_End", Value=4)]
		enmXYMatchSubState_End = 4
	}
}

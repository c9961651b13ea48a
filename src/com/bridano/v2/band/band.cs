/*
 * Band enums for protobuf-net: change kinds numbered explicitly from 1 to 7, and message
 * identifiers counting up by one from 18432.
 */
using ProtoBuf;

namespace com.bridano.v2.band
{
	/// <summary>
	/// Every member is set explicitly and none is zero, so default(kBandChangeType) is 0, which
	/// names no member.
	/// </summary>
	[ProtoContract(Name = "kBandChangeType")]
	public enum kBandChangeType
	{
		[ProtoEnum(Name = "kBandChangeType_Start", Value = 1)]
		kBandChangeType_Start = 1,
		[ProtoEnum(Name = "kBandChangeType_Create", Value = 2)]
		kBandChangeType_Create = 2,
		[ProtoEnum(Name = "kBandChangeType_Join", Value = 3)]
		kBandChangeType_Join = 3,
		[ProtoEnum(Name = "kBandChangeType_Kicked", Value = 4)]
		kBandChangeType_Kicked = 4,
		[ProtoEnum(Name = "kBandChangeType_Exit", Value = 5)]
		kBandChangeType_Exit = 5,
		[ProtoEnum(Name = "kBandChangeType_Demission", Value = 6)]
		kBandChangeType_Demission = 6,
		[ProtoEnum(Name = "kBandChangeType_Update", Value = 7)]
		kBandChangeType_Update = 7
	}

	/// <summary>
	/// Message identifiers; only the first has an explicit value, and the rest rely on declaration
	/// order.
	/// </summary>
	[ProtoContract(Name = "kBand")]
	public enum kBand
	{
		/// <summary>
		/// Anchor at 18432; kMessageBand_Kick_C, nine steps after it, therefore becomes 18441, as
		/// its attribute states.
		/// </summary>
		[ProtoEnum(Name = "kMessageBand_Fetch_List_C", Value = 18432)]
		kMessageBand_Fetch_List_C = 18432,
		[ProtoEnum(Name = "kMessageBand_Fetch_List_S", Value = 18433)]
		kMessageBand_Fetch_List_S,
		[ProtoEnum(Name = "kMessageBand_FetchMyBandInfo_C", Value = 18434)]
		kMessageBand_FetchMyBandInfo_C,
		[ProtoEnum(Name = "kMessageBand_MyBandInfoNoti_S", Value = 18435)]
		kMessageBand_MyBandInfoNoti_S,
		[ProtoEnum(Name = "kMessageBand_StartBand_C", Value = 18436)]
		kMessageBand_StartBand_C,
		[ProtoEnum(Name = "kMessageBand_CreateBand_C", Value = 18437)]
		kMessageBand_CreateBand_C,
		[ProtoEnum(Name = "kMessageBand_InviteBand_C", Value = 18438)]
		kMessageBand_InviteBand_C,
		[ProtoEnum(Name = "kMessageBand_Exit_C", Value = 18439)]
		kMessageBand_Exit_C,
		[ProtoEnum(Name = "kMessageBand_ChangeInfo_S", Value = 18440)]
		kMessageBand_ChangeInfo_S,
		[ProtoEnum(Name = "kMessageBand_Kick_C", Value = 18441)]
		kMessageBand_Kick_C,
		[ProtoEnum(Name = "kMessageBand_ChangeName_C", Value = 18442)]
		kMessageBand_ChangeName_C,
		/// <summary>
		/// Ends at 18443; append new identifiers after this one so earlier values stay stable.
		/// </summary>
		[ProtoEnum(Name = "kMessageBand_ChangeLeader_C", Value = 18443)]
		kMessageBand_ChangeLeader_C
	}
}

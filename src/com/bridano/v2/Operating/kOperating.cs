/*
 * Protobuf-net enum of operating message identifiers, numbered consecutively from 17920 so that
 * each name keeps a fixed wire value.
 */
using ProtoBuf;

namespace com.bridano.v2.Operating
{
	/// <summary>
	/// The ProtoContract Name gives the wire name of the enum; keep each member's ProtoEnum Value
	/// equal to its C# value.
	/// </summary>
	[ProtoContract(Name = "kOperating")]
	public enum kOperating
	{
		/// <summary>
		/// Only this member has an explicit value. The later members count up implicitly, so
		/// inserting one here would shift every later C# value away from its attribute Value.
		/// </summary>
		[ProtoEnum(Name = "kMessageOperating_GetCreateOnlineAwardInfo_C", Value = 17920)]
		kMessageOperating_GetCreateOnlineAwardInfo_C = 17920,
		[ProtoEnum(Name = "kMessageOperating_DrawCreateOnlineAward_C", Value = 17921)]
		kMessageOperating_DrawCreateOnlineAward_C,
		[ProtoEnum(Name = "kMessageOperating_CreateOnlineAwardNotify_S", Value = 17922)]
		kMessageOperating_CreateOnlineAwardNotify_S,
		[ProtoEnum(Name = "kMessageOperating_GetCreateLoginAward_C", Value = 17923)]
		kMessageOperating_GetCreateLoginAward_C,
		[ProtoEnum(Name = "kMessageOperating_DrawCreateLoginAward_C", Value = 17924)]
		kMessageOperating_DrawCreateLoginAward_C,
		[ProtoEnum(Name = "kMessageOperating_CreateLoginNotify_S", Value = 17925)]
		kMessageOperating_CreateLoginNotify_S,
		[ProtoEnum(Name = "kMessageOperating_GetDayPayLoopAward_C", Value = 17926)]
		kMessageOperating_GetDayPayLoopAward_C,
		[ProtoEnum(Name = "kMessageOperating_DayPayLoopAwardNotify_S", Value = 17927)]
		kMessageOperating_DayPayLoopAwardNotify_S,
		[ProtoEnum(Name = "kMessageOperating_GetGrowFund_C", Value = 17928)]
		kMessageOperating_GetGrowFund_C,
		[ProtoEnum(Name = "kMessageOperating_GrowFundNotify_S", Value = 17929)]
		kMessageOperating_GrowFundNotify_S,
		[ProtoEnum(Name = "kMessageOperating_BuyGrowFund_C", Value = 17930)]
		kMessageOperating_BuyGrowFund_C,
		[ProtoEnum(Name = "kMessageOperating_DrawGrowFund_C", Value = 17931)]
		kMessageOperating_DrawGrowFund_C,
		[ProtoEnum(Name = "kMessageOperating_BuyGold_C", Value = 17932)]
		kMessageOperating_BuyGold_C,
		[ProtoEnum(Name = "kMessageOperating_BuyGoldLog_C", Value = 17933)]
		kMessageOperating_BuyGoldLog_C,
		/// <summary>
		/// Last in the run: 17920 plus fourteen steps gives 17934, which matches its attribute;
		/// append new members after it.
		/// </summary>
		[ProtoEnum(Name = "kMessageOperating_BuyGoldLogNoti_S", Value = 17934)]
		kMessageOperating_BuyGoldLogNoti_S
	}
}

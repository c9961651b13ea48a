/*
 * Declares the utility message codes as a protobuf-net enum, with each ProtoEnum Name and Value
 * matching its member. Unlike the other blocks, these codes are not contiguous.
 */
namespace com.bridano.v2.utils
{
	[global::ProtoBuf.ProtoContract(Name=@"kUtil")]
	public enum kUtil
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageUntils_ErrorCode_S", Value=4097)]
		kMessageUntils_ErrorCode_S = 4097,
		
		/// <summary>
		/// Three members end in _CS rather than _C or _S: 4098, 4099 and 4103.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageUntils_Ping_CS", Value=4098)]
		kMessageUntils_Ping_CS = 4098,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageUntils_GetTime_CS", Value=4099)]
		kMessageUntils_GetTime_CS = 4099,
		
		/// <summary>
		/// 4100 is skipped between 4099 and 4101, so the member count does not give the highest
		/// code.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageUntils_SpeedUpNoti_S", Value=4101)]
		kMessageUntils_SpeedUpNoti_S = 4101,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageUntils_NewVersionNoti_S", Value=4102)]
		kMessageUntils_NewVersionNoti_S = 4102,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageUntils_HeartBeat_CS", Value=4103)]
		kMessageUntils_HeartBeat_CS = 4103,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageUntils_LackItemNoti_S", Value=4104)]
		kMessageUntils_LackItemNoti_S = 4104,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageUntils_ProtoCheckNums_S", Value=4105)]
		kMessageUntils_ProtoCheckNums_S = 4105,
		
		/// <summary>
		/// This code stands alone at 4660, well past the run from 4097 to 4105.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageUntils_LatencyTestNoti_S", Value=4660)]
		kMessageUntils_LatencyTestNoti_S = 4660
	}
}

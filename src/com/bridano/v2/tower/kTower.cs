/*
 * Declares the tower message codes as a protobuf-net enum. Each member carries a ProtoEnum
 * attribute whose Name repeats the member name and whose Value repeats its number. The codes run
 * contiguously from 12800 to 12819, twenty in all. protobuf-net writes these enums as integers, so
 * the numbers, not the names, must stay stable for both sides to agree.
 */
namespace com.bridano.v2.tower
{
	/// <summary>
	/// The contract Name is the type's schema name. In each member, keep the ProtoEnum Value in
	/// step with the C# constant, because protobuf-net writes the Value while C# code compares
	/// against the constant.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"kTower")]
	public enum kTower
	{
		
		/// <summary>
		/// The suffix tells _C members from _S members; the parity of the number does not. For
		/// example, 12806 and 12807 both end in _C, and so do 12811 and 12812.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_GetTowerInfo_C", Value=12800)]
		kMessageTower_GetTowerInfo_C = 12800,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TowerInfoNoti_S", Value=12801)]
		kMessageTower_TowerInfoNoti_S = 12801,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_GetTowerHistoricalInfo_C", Value=12802)]
		kMessageTower_GetTowerHistoricalInfo_C = 12802,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TowerHistoricalInfoNoti_S", Value=12803)]
		kMessageTower_TowerHistoricalInfoNoti_S = 12803,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TowerGambleRequest_C", Value=12804)]
		kMessageTower_TowerGambleRequest_C = 12804,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TowerGambleNoti_S", Value=12805)]
		kMessageTower_TowerGambleNoti_S = 12805,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_ConfirmMoveOn_C", Value=12806)]
		kMessageTower_ConfirmMoveOn_C = 12806,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_PassMaxLayerRequest_C", Value=12807)]
		kMessageTower_PassMaxLayerRequest_C = 12807,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TowerPassContinueLayerNoti_S", Value=12808)]
		kMessageTower_TowerPassContinueLayerNoti_S = 12808,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TowerGetRescueInfo_C", Value=12809)]
		kMessageTower_TowerGetRescueInfo_C = 12809,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TowerRescueNoti_S", Value=12810)]
		kMessageTower_TowerRescueNoti_S = 12810,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TowerRescueRequest_C", Value=12811)]
		kMessageTower_TowerRescueRequest_C = 12811,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_GetTowerRankList_C", Value=12812)]
		kMessageTower_GetTowerRankList_C = 12812,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TowerRankListNoti_S", Value=12813)]
		kMessageTower_TowerRankListNoti_S = 12813,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_GetTowerPlayerRank_C", Value=12814)]
		kMessageTower_GetTowerPlayerRank_C = 12814,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TowerPlayerRankNoti_S", Value=12815)]
		kMessageTower_TowerPlayerRankNoti_S = 12815,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_GetTeamTowerInfo_C", Value=12816)]
		kMessageTower_GetTeamTowerInfo_C = 12816,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TeamTowerInfoNoti_S", Value=12817)]
		kMessageTower_TeamTowerInfoNoti_S = 12817,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_GetTeamTowerAwardHistory_C", Value=12818)]
		kMessageTower_GetTeamTowerAwardHistory_C = 12818,
		
		/// <summary>
		/// This is the last member and has no trailing comma. The next free code after this block
		/// is 12820.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTower_TeamTowerAwardHistoryNoti_S", Value=12819)]
		kMessageTower_TeamTowerAwardHistoryNoti_S = 12819
	}
}

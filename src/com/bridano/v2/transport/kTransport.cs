/*
 * Declares the transport message codes as a protobuf-net enum of fourteen contiguous codes, 15616
 * to 15629. Each member's ProtoEnum Name and Value repeat its own name and number. Only the
 * integer is serialized, so renumbering a member breaks agreement with anything built against the
 * current values.
 */
namespace com.bridano.v2.transport
{
	[global::ProtoBuf.ProtoContract(Name=@"kTransport")]
	public enum kTransport
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_GetMyTransportInfo_C", Value=15616)]
		kMessageTransport_GetMyTransportInfo_C = 15616,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_MyTransportInfoNoti_S", Value=15617)]
		kMessageTransport_MyTransportInfoNoti_S = 15617,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_GetTransportListInfo_C", Value=15618)]
		kMessageTransport_GetTransportListInfo_C = 15618,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_TransportListNoti_S", Value=15619)]
		kMessageTransport_TransportListNoti_S = 15619,
		
		/// <summary>
		/// _C and _S codes do not pair off by number. Codes 15620 to 15623 all end in _C, and 15624
		/// and 15625 both end in _S.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_StartTransportReq_C", Value=15620)]
		kMessageTransport_StartTransportReq_C = 15620,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_RefreshTransportReq_C", Value=15621)]
		kMessageTransport_RefreshTransportReq_C = 15621,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_SendInviteHelpReq_C", Value=15622)]
		kMessageTransport_SendInviteHelpReq_C = 15622,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_InviteHelpAnswerReq_C", Value=15623)]
		kMessageTransport_InviteHelpAnswerReq_C = 15623,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_InviteHelpResultNoti_S", Value=15624)]
		kMessageTransport_InviteHelpResultNoti_S = 15624,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_AgreeAssitNoti_S", Value=15625)]
		kMessageTransport_AgreeAssitNoti_S = 15625,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_CallBestTransportReq_C", Value=15626)]
		kMessageTransport_CallBestTransportReq_C = 15626,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_TransportSpeedUpReq_C", Value=15627)]
		kMessageTransport_TransportSpeedUpReq_C = 15627,
		
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_RobberReq_C", Value=15628)]
		kMessageTransport_RobberReq_C = 15628,
		
		/// <summary>
		/// This is the last member and has no trailing comma. A new member would take 15630, the
		/// first code past this block.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"kMessageTransport_OpenCloseTransNoti_C", Value=15629)]
		kMessageTransport_OpenCloseTransNoti_C = 15629
	}
}

/*
 * Ask-activity message identifiers for protobuf-net, 13824 through 13827, assigned implicitly
 * after the explicit first member.
 */
using ProtoBuf;

namespace com.bridano.v2.askactivity
{
	[ProtoContract(Name = "kAskActivity")]
	public enum kAskActivity
	{
		[ProtoEnum(Name = "kMessageAskActivity_Questions_S", Value = 13824)]
		kMessageAskActivity_Questions_S = 13824,
		[ProtoEnum(Name = "kMessageAskActivity_Answer_C", Value = 13825)]
		kMessageAskActivity_Answer_C,
		[ProtoEnum(Name = "kMessageAskActivity_Answer_S", Value = 13826)]
		kMessageAskActivity_Answer_S,
		[ProtoEnum(Name = "kMessageAskActivity_LoadNoti_C", Value = 13827)]
		kMessageAskActivity_LoadNoti_C
	}
}

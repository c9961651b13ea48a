/*
 * Protobuf-net enums for activities: class and state codes, message identifiers from 7936, and
 * activity type codes. Most members take implicit C# values, so each ProtoEnum Value only stays
 * correct while the declaration order stays as written. The explicit assignments mark where the
 * numbering jumps.
 */
using ProtoBuf;

namespace com.bridano.v2.activity
{
	/// <summary>
	/// Activity classes run from zero to three; the zero member, enmActivityClass_None, is also
	/// default(kActivityClass).
	/// </summary>
	[ProtoContract(Name = "kActivityClass")]
	public enum kActivityClass
	{
		[ProtoEnum(Name = "enmActivityClass_None", Value = 0)]
		enmActivityClass_None,
		[ProtoEnum(Name = "enmActivityClass_Daily", Value = 1)]
		enmActivityClass_Daily,
		[ProtoEnum(Name = "enmActivityClass_Period", Value = 2)]
		enmActivityClass_Period,
		[ProtoEnum(Name = "enmActivityClass_Faction", Value = 3)]
		enmActivityClass_Faction
	}

	/// <summary>
	/// States run from zero to four in order, then PreFinish jumps to 11, leaving 5 through 10
	/// unnamed.
	/// </summary>
	[ProtoContract(Name = "kActivityState")]
	public enum kActivityState
	{
		[ProtoEnum(Name = "enmActivityState_None", Value = 0)]
		enmActivityState_None,
		[ProtoEnum(Name = "enmActivityState_Start", Value = 1)]
		enmActivityState_Start,
		[ProtoEnum(Name = "enmActivityState_Run", Value = 2)]
		enmActivityState_Run,
		[ProtoEnum(Name = "enmActivityState_End", Value = 3)]
		enmActivityState_End,
		/// <summary>
		/// Ready is 4 implicitly; PreFinish below needs its explicit 11, because otherwise it would
		/// become 5.
		/// </summary>
		[ProtoEnum(Name = "enmActivityState_Ready", Value = 4)]
		enmActivityState_Ready,
		// Members the callers use that the first commit lacks (numbers follow the existing ones).
		[ProtoEnum(Name=@"PreFinish", Value=11)]
		PreFinish = 11
	}

	/// <summary>
	/// Activity message identifiers counting up by one, from 7936 through 7940.
	/// </summary>
	[ProtoContract(Name = "kActivity")]
	public enum kActivity
	{
		/// <summary>
		/// The only explicit value here; inserting a member before the last one would shift the
		/// later C# values off their attribute Values.
		/// </summary>
		[ProtoEnum(Name = "kMessageActivity_GetActivityInfo_C", Value = 7936)]
		kMessageActivity_GetActivityInfo_C = 7936,
		[ProtoEnum(Name = "kMessageActivity_ActivityInfoNoti_S", Value = 7937)]
		kMessageActivity_ActivityInfoNoti_S,
		[ProtoEnum(Name = "kMessageActivity_AttendActivity_C", Value = 7938)]
		kMessageActivity_AttendActivity_C,
		[ProtoEnum(Name = "kMessageActivity_LeaveActivity_C", Value = 7939)]
		kMessageActivity_LeaveActivity_C,
		[ProtoEnum(Name = "kMessageActivity_ActivityTotalAwardNoti_S", Value = 7940)]
		kMessageActivity_ActivityTotalAwardNoti_S
	}

	/// <summary>
	/// Activity type codes; value 5 is skipped, and ACTIVITY_YIYAN sits apart at 31.
	/// </summary>
	[ProtoContract(Name = "kActivityType")]
	public enum kActivityType
	{
		[ProtoEnum(Name = "enmActivityType_None", Value = 0)]
		enmActivityType_None,
		[ProtoEnum(Name = "enmActivityType_CoinCopy", Value = 1)]
		enmActivityType_CoinCopy,
		[ProtoEnum(Name = "enmActivityType_Tree", Value = 2)]
		enmActivityType_Tree,
		[ProtoEnum(Name = "enmActivityType_Arena", Value = 3)]
		enmActivityType_Arena,
		[ProtoEnum(Name = "enmActivityType_Toast", Value = 4)]
		enmActivityType_Toast,
		/// <summary>
		/// The explicit 6 is needed: without it, the implicit count after Toast (4) would give 5,
		/// which disagrees with the attribute Value of 6.
		/// </summary>
		[ProtoEnum(Name = "enmActivityType_WorldBoss", Value = 6)]
		enmActivityType_WorldBoss = 6,
		/// <summary>
		/// Counting resumes from 6, so GangBoss is 7 and 2V2 ends the run at 24.
		/// </summary>
		[ProtoEnum(Name = "enmActivityType_GangBoss", Value = 7)]
		enmActivityType_GangBoss,
		[ProtoEnum(Name = "enmActivityType_AskAnswer", Value = 8)]
		enmActivityType_AskAnswer,
		[ProtoEnum(Name = "enmActivityType_PaiPKAudition", Value = 9)]
		enmActivityType_PaiPKAudition,
		[ProtoEnum(Name = "enmActivityType_PaiPKElite", Value = 10)]
		enmActivityType_PaiPKElite,
		[ProtoEnum(Name = "enmActivityType_GangBattle", Value = 11)]
		enmActivityType_GangBattle,
		[ProtoEnum(Name = "enmActivityType_CrossMatch", Value = 12)]
		enmActivityType_CrossMatch,
		[ProtoEnum(Name = "enmActivityType_TransportPeriod", Value = 13)]
		enmActivityType_TransportPeriod,
		[ProtoEnum(Name = "enmActivityType_EncounterAsk", Value = 14)]
		enmActivityType_EncounterAsk,
		[ProtoEnum(Name = "enmActivityType_MultiSocer", Value = 15)]
		enmActivityType_MultiSocer,
		[ProtoEnum(Name = "enmActivityType_MultiFruit", Value = 16)]
		enmActivityType_MultiFruit,
		[ProtoEnum(Name = "enmActivityType_GangFeast", Value = 17)]
		enmActivityType_GangFeast,
		[ProtoEnum(Name = "enmActivityType_BlindPK", Value = 18)]
		enmActivityType_BlindPK,
		[ProtoEnum(Name = "enmActivityType_GangShipping", Value = 19)]
		enmActivityType_GangShipping,
		[ProtoEnum(Name = "enmActivityType_100Floor", Value = 20)]
		enmActivityType_100Floor,
		[ProtoEnum(Name = "enmActivityType_100Meter", Value = 21)]
		enmActivityType_100Meter,
		[ProtoEnum(Name = "enmActivityType_SmallGame", Value = 22)]
		enmActivityType_SmallGame,
		[ProtoEnum(Name = "enmActivityType_GangContest", Value = 23)]
		enmActivityType_GangContest,
		/// <summary>
		/// Last implicit member, at 24; the next entry sets 31 explicitly, so 25 through 30 are
		/// unnamed.
		/// </summary>
		[ProtoEnum(Name = "enmActivityType_2V2", Value = 24)]
		enmActivityType_2V2,
		// Members the callers use that the first commit lacks (numbers follow the existing ones).
		[ProtoEnum(Name=@"ACTIVITY_YIYAN", Value=31)]
		ACTIVITY_YIYAN = 31,
	}
}

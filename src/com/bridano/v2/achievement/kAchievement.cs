/*
 * Achievement message identifiers for protobuf-net, consecutive from 15360, where each attribute
 * Value equals the member's implicit C# value.
 */
using ProtoBuf;

namespace com.bridano.v2.achievement
{
	[ProtoContract(Name = "kAchievement")]
	public enum kAchievement
	{
		/// <summary>
		/// Explicit start; each later member is one more, so GetOneAchievementInfo_C lands on
		/// 15362.
		/// </summary>
		[ProtoEnum(Name = "kMessageAchievement_GetAllAchievementInfo_C", Value = 15360)]
		kMessageAchievement_GetAllAchievementInfo_C = 15360,
		[ProtoEnum(Name = "kMessageAchievement_AllAchievementInfoNoti_S", Value = 15361)]
		kMessageAchievement_AllAchievementInfoNoti_S,
		[ProtoEnum(Name = "kMessageAchievement_GetOneAchievementInfo_C", Value = 15362)]
		kMessageAchievement_GetOneAchievementInfo_C,
		[ProtoEnum(Name = "kMessageAchievement_OneAchievementInfoNoti_S", Value = 15363)]
		kMessageAchievement_OneAchievementInfoNoti_S,
		[ProtoEnum(Name = "kMessageAchievement_GetAchievementAwardReq_C", Value = 15364)]
		kMessageAchievement_GetAchievementAwardReq_C,
		[ProtoEnum(Name = "kMessageAchievement_GetXiayiLevelAwardReq_C", Value = 15365)]
		kMessageAchievement_GetXiayiLevelAwardReq_C,
		/// <summary>
		/// Ends at 15366, the seventh value; add new identifiers below it so earlier numbers stay
		/// the same.
		/// </summary>
		[ProtoEnum(Name = "kMessageAchievement_ClientFinishAchieve_C", Value = 15366)]
		kMessageAchievement_ClientFinishAchieve_C
	}
}

/*
 * Defines kChannel, a protobuf-net enum of 275 named integer codes running from 0 through 274 with
 * no gaps. Each member has a ProtoEnum attribute whose Name repeats the member's identifier and
 * whose Value repeats its constant. When a field of this type is serialized, protobuf-net writes
 * only the integer as a varint, so the numbers are what reach the wire or storage, not the
 * identifiers. The file holds no logic and no state. Code elsewhere picks a member, and the
 * serializer maps it to and from its number.
 */
namespace com.bridano.v2.enm
{
	/// <summary>
	/// The contract name "kChannel" is the name protobuf-net gives this enum when it describes or
	/// generates a schema. It matches the C# type name, while every member carries the longer
	/// enmAttrChangeChannel_ prefix. So in any emitted schema, the type name and the value names
	/// differ in prefix. Renaming the type without changing this Name leaves the schema name as it
	/// is.
	/// </summary>
	[ProtoBuf.ProtoContract(Name="kChannel")]
	public enum kChannel
	{

		/// <summary>
		/// Zero is what default(kChannel) yields, so any field, array slot or local of this type
		/// that is never assigned reads as this member. Keeping a named member at zero means such a
		/// value prints as a name rather than as the bare number "0".
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_None", Value=0)]
		enmAttrChangeChannel_None = 0,

		/// <summary>
		/// From here on, each attribute's Value equals the constant written beside it. Keeping the
		/// two identical means a member serializes to the same number whichever of them the
		/// serializer consults. If they diverged, the integer seen in C# and the integer on the
		/// wire could disagree. Changing either side of an existing pair changes what previously
		/// stored or transmitted numbers decode to.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RoleRankUpConsume", Value=1)]
		enmAttrChangeChannel_RoleRankUpConsume = 1,

		/// <summary>
		/// Enum.Parse and Enum.TryParse match names case-sensitively unless told otherwise, so text
		/// lookups must use the identifier exactly as it stands here, RoleTalenUpConsume included.
		/// The same holds for the ProtoEnum Name string if a schema or text form is ever read back.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RoleTalenUpConsume", Value=2)]
		enmAttrChangeChannel_RoleTalenUpConsume = 2,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RoleAmbitionConsume", Value=3)]
		enmAttrChangeChannel_RoleAmbitionConsume = 3,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ItemSold", Value=4)]
		enmAttrChangeChannel_ItemSold = 4,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ItemBuy", Value=5)]
		enmAttrChangeChannel_ItemBuy = 5,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ExpandPackage", Value=6)]
		enmAttrChangeChannel_ExpandPackage = 6,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_UseItem", Value=7)]
		enmAttrChangeChannel_UseItem = 7,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ReceiveGift", Value=8)]
		enmAttrChangeChannel_ReceiveGift = 8,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Shop", Value=9)]
		enmAttrChangeChannel_Shop = 9,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Cosmo", Value=10)]
		enmAttrChangeChannel_Cosmo = 10,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Quest", Value=11)]
		enmAttrChangeChannel_Quest = 11,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Market", Value=12)]
		enmAttrChangeChannel_Market = 12,

		/// <summary>
		/// ToString on a defined value returns the full identifier, prefix included. For example,
		/// (kChannel)47 prints "enmAttrChangeChannel_Zhaocai". A number with no member, such as
		/// (kChannel)300, prints as "300".
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ChatGM", Value=13)]
		enmAttrChangeChannel_ChatGM = 13,

		/// <summary>
		/// Casting an int to kChannel does no range check. Any integer, including negatives or
		/// values above 274, becomes a kChannel without error, and Enum.IsDefined is the way to
		/// tell whether a member exists for it.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RefreshGangQuest", Value=14)]
		enmAttrChangeChannel_RefreshGangQuest = 14,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SysDeliverEnergy", Value=15)]
		enmAttrChangeChannel_SysDeliverEnergy = 15,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TimeVarAward", Value=16)]
		enmAttrChangeChannel_TimeVarAward = 16,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SystemReset", Value=17)]
		enmAttrChangeChannel_SystemReset = 17,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_FriendPointAward", Value=18)]
		enmAttrChangeChannel_FriendPointAward = 18,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RankPkWinAward", Value=19)]
		enmAttrChangeChannel_RankPkWinAward = 19,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RankPkLostAward", Value=20)]
		enmAttrChangeChannel_RankPkLostAward = 20,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RankBUYPkTime", Value=21)]
		enmAttrChangeChannel_RankBUYPkTime = 21,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_UpgradeHorseLevel", Value=22)]
		enmAttrChangeChannel_UpgradeHorseLevel = 22,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_FinishCopy", Value=23)]
		enmAttrChangeChannel_FinishCopy = 23,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_EquipEnhance", Value=24)]
		enmAttrChangeChannel_EquipEnhance = 24,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_EquipStarUp", Value=25)]
		enmAttrChangeChannel_EquipStarUp = 25,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_EquipEmbed", Value=26)]
		enmAttrChangeChannel_EquipEmbed = 26,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_StoneTakeOff", Value=27)]
		enmAttrChangeChannel_StoneTakeOff = 27,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RankAward", Value=28)]
		enmAttrChangeChannel_RankAward = 28,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CharLevelRank", Value=29)]
		enmAttrChangeChannel_CharLevelRank = 29,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CharPowerRank", Value=30)]
		enmAttrChangeChannel_CharPowerRank = 30,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CharConsumeRank", Value=31)]
		enmAttrChangeChannel_CharConsumeRank = 31,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DailyTargetAward", Value=32)]
		enmAttrChangeChannel_DailyTargetAward = 32,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DailyGiftAward", Value=33)]
		enmAttrChangeChannel_DailyGiftAward = 33,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GmPhp", Value=34)]
		enmAttrChangeChannel_GmPhp = 34,

		/// <summary>
		/// Pay appears in several separately numbered names: 35, 42, 151, 188, 264 and 267. Code
		/// that groups codes by name has to list each one, because no numeric range covers them.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Pay", Value=35)]
		enmAttrChangeChannel_Pay = 35,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BuyEnergy", Value=36)]
		enmAttrChangeChannel_BuyEnergy = 36,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WipeCopy", Value=37)]
		enmAttrChangeChannel_WipeCopy = 37,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Forge", Value=38)]
		enmAttrChangeChannel_Forge = 38,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DeleteItem", Value=39)]
		enmAttrChangeChannel_DeleteItem = 39,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ClearCD", Value=40)]
		enmAttrChangeChannel_ClearCD = 40,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TeamCopy", Value=41)]
		enmAttrChangeChannel_TeamCopy = 41,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PayError", Value=42)]
		enmAttrChangeChannel_PayError = 42,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SingleCopy", Value=43)]
		enmAttrChangeChannel_SingleCopy = 43,

		/// <summary>
		/// Name matching must use the spelling Diliver as it stands here. The same spelling appears
		/// at 233 (GangFuLiDiliver). Energy also appears in the names at 15 (SysDeliverEnergy,
		/// spelled Deliver) and 36 (BuyEnergy), so a text search for either spelling alone finds
		/// only some of these codes.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_EnergyAdditionDiliver", Value=44)]
		enmAttrChangeChannel_EnergyAdditionDiliver = 44,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DigItemTreasure", Value=45)]
		enmAttrChangeChannel_DigItemTreasure = 45,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_EliteCopyBuy", Value=46)]
		enmAttrChangeChannel_EliteCopyBuy = 46,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Zhaocai", Value=47)]
		enmAttrChangeChannel_Zhaocai = 47,

		/// <summary>
		/// Tower-named codes are spread across 48, 49, 58, 59, 61, 62 and 63, with 50 to 57 and 60
		/// in between. A test such as value &gt;= 48 &amp;&amp; value &lt;= 63 would also catch
		/// those unrelated members, so any grouping has to list values one by one.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TowerAward", Value=48)]
		enmAttrChangeChannel_TowerAward = 48,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TowerReset", Value=49)]
		enmAttrChangeChannel_TowerReset = 49,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Refund", Value=50)]
		enmAttrChangeChannel_Refund = 50,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KillMonsterAward", Value=51)]
		enmAttrChangeChannel_KillMonsterAward = 51,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CreateGive", Value=52)]
		enmAttrChangeChannel_CreateGive = 52,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SignIn", Value=53)]
		enmAttrChangeChannel_SignIn = 53,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_VIPLevelGift", Value=54)]
		enmAttrChangeChannel_VIPLevelGift = 54,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CreateRush", Value=55)]
		enmAttrChangeChannel_CreateRush = 55,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ImproveQuality", Value=56)]
		enmAttrChangeChannel_ImproveQuality = 56,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BuyMerchantItem", Value=57)]
		enmAttrChangeChannel_BuyMerchantItem = 57,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TeamTowerAward", Value=58)]
		enmAttrChangeChannel_TeamTowerAward = 58,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TowerGambleConsume", Value=59)]
		enmAttrChangeChannel_TowerGambleConsume = 59,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CopyRescueConsume", Value=60)]
		enmAttrChangeChannel_CopyRescueConsume = 60,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TowerFirstPassAward", Value=61)]
		enmAttrChangeChannel_TowerFirstPassAward = 61,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TowerRankAward", Value=62)]
		enmAttrChangeChannel_TowerRankAward = 62,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TowerOneKeyConsume", Value=63)]
		enmAttrChangeChannel_TowerOneKeyConsume = 63,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_MainCopyAward", Value=64)]
		enmAttrChangeChannel_MainCopyAward = 64,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ServerResetValue", Value=65)]
		enmAttrChangeChannel_ServerResetValue = 65,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BeDedicateAward", Value=66)]
		enmAttrChangeChannel_BeDedicateAward = 66,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DedicateAward", Value=67)]
		enmAttrChangeChannel_DedicateAward = 67,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DedicateConsume", Value=68)]
		enmAttrChangeChannel_DedicateConsume = 68,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_MonthCardDailyAward", Value=69)]
		enmAttrChangeChannel_MonthCardDailyAward = 69,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RoleRankupAward", Value=70)]
		enmAttrChangeChannel_RoleRankupAward = 70,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SkillLevelUp", Value=71)]
		enmAttrChangeChannel_SkillLevelUp = 71,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SkillRankUp", Value=72)]
		enmAttrChangeChannel_SkillRankUp = 72,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_AoyiRecover", Value=73)]
		enmAttrChangeChannel_AoyiRecover = 73,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_AoyiBuy", Value=74)]
		enmAttrChangeChannel_AoyiBuy = 74,

		/// <summary>
		/// 75 and 76 are an adjacent Consume/Award pair that share the stem ItemMerge. Other pairs
		/// with matching stems, such as WeaponEat at 78 and 79, also sit next to each other. That
		/// holds only case by case, not for every stem.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ItemMergeConsume", Value=75)]
		enmAttrChangeChannel_ItemMergeConsume = 75,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ItemMergeAward", Value=76)]
		enmAttrChangeChannel_ItemMergeAward = 76,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WeaponEnhanceConsume", Value=77)]
		enmAttrChangeChannel_WeaponEnhanceConsume = 77,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WeaponEatConsume", Value=78)]
		enmAttrChangeChannel_WeaponEatConsume = 78,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WeaponEatAward", Value=79)]
		enmAttrChangeChannel_WeaponEatAward = 79,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WeaponFedConsume", Value=80)]
		enmAttrChangeChannel_WeaponFedConsume = 80,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WeaponCareerInitGet", Value=81)]
		enmAttrChangeChannel_WeaponCareerInitGet = 81,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CommitQuestAward", Value=82)]
		enmAttrChangeChannel_CommitQuestAward = 82,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_QuestPartFinish", Value=83)]
		enmAttrChangeChannel_QuestPartFinish = 83,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ItemExpire", Value=84)]
		enmAttrChangeChannel_ItemExpire = 84,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SysopenGet", Value=85)]
		enmAttrChangeChannel_SysopenGet = 85,

		/// <summary>
		/// The Pray stem covers the four consecutive codes 86 to 89. It appears again at 262 as
		/// KaifuPrayAward, far from this block.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PrayConsume", Value=86)]
		enmAttrChangeChannel_PrayConsume = 86,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PrayAward", Value=87)]
		enmAttrChangeChannel_PrayAward = 87,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PrayLuckyAward", Value=88)]
		enmAttrChangeChannel_PrayLuckyAward = 88,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PrayLuckyValueReset", Value=89)]
		enmAttrChangeChannel_PrayLuckyValueReset = 89,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ChatConsume", Value=90)]
		enmAttrChangeChannel_ChatConsume = 90,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_FlowerankAward", Value=91)]
		enmAttrChangeChannel_FlowerankAward = 91,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ActiveXiangqiTitleConsume", Value=92)]
		enmAttrChangeChannel_ActiveXiangqiTitleConsume = 92,

		/// <summary>
		/// The PKMatch stem covers 93 to 96, then reappears at 183 (PKMatchRankAward), 189
		/// (SocialRankAward_PKMatch) and 243 (RefreshPKMatchList). The PKScore, PKBandScore and
		/// SinglePKScore families at 247 to 261 and 265 are separate stems, and their names do not
		/// contain PKMatch.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PKMatchScoreHourChange", Value=93)]
		enmAttrChangeChannel_PKMatchScoreHourChange = 93,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PKMatchScorePKFail", Value=94)]
		enmAttrChangeChannel_PKMatchScorePKFail = 94,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PKMatchScorePKSucc", Value=95)]
		enmAttrChangeChannel_PKMatchScorePKSucc = 95,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PKMatchPKCountBuy", Value=96)]
		enmAttrChangeChannel_PKMatchPKCountBuy = 96,

		/// <summary>
		/// The identifier ends in "AWard" with a capital W, unlike the "Award" endings elsewhere. A
		/// case-sensitive lookup of "…OneKeyCompleteAward" finds no member, while a lookup with
		/// ignoreCase set to true does.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_OneKeyCompleteAWard", Value=97)]
		enmAttrChangeChannel_OneKeyCompleteAWard = 97,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ExpCopyAward", Value=98)]
		enmAttrChangeChannel_ExpCopyAward = 98,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GoldCopyAward", Value=99)]
		enmAttrChangeChannel_GoldCopyAward = 99,

		/// <summary>
		/// The stem here is spelled Elit, while 46 (EliteCopyBuy) and 125 (EliteCopyReset) use
		/// Elite. A name filter on either spelling alone misses part of the set.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ElitCopyAward", Value=100)]
		enmAttrChangeChannel_ElitCopyAward = 100,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PreLoginGiftAward", Value=101)]
		enmAttrChangeChannel_PreLoginGiftAward = 101,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_AccLoginGiftAward", Value=102)]
		enmAttrChangeChannel_AccLoginGiftAward = 102,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CampusSuccessAward", Value=103)]
		enmAttrChangeChannel_CampusSuccessAward = 103,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CampusFailAward", Value=104)]
		enmAttrChangeChannel_CampusFailAward = 104,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ExpeditionAward", Value=105)]
		enmAttrChangeChannel_ExpeditionAward = 105,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ConjureMagicConsume", Value=106)]
		enmAttrChangeChannel_ConjureMagicConsume = 106,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_OpenBoxAward", Value=107)]
		enmAttrChangeChannel_OpenBoxAward = 107,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_IslandStarAward", Value=108)]
		enmAttrChangeChannel_IslandStarAward = 108,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CreateGang", Value=109)]
		enmAttrChangeChannel_CreateGang = 109,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DonateGangFund", Value=110)]
		enmAttrChangeChannel_DonateGangFund = 110,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_OpenIslandBoxAward", Value=111)]
		enmAttrChangeChannel_OpenIslandBoxAward = 111,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CabinWorkAward", Value=112)]
		enmAttrChangeChannel_CabinWorkAward = 112,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ResetWantedTask", Value=113)]
		enmAttrChangeChannel_ResetWantedTask = 113,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BuyWantedTaskCount", Value=114)]
		enmAttrChangeChannel_BuyWantedTaskCount = 114,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_UpgradeGangRoleSkill", Value=115)]
		enmAttrChangeChannel_UpgradeGangRoleSkill = 115,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SellMerchantItem", Value=116)]
		enmAttrChangeChannel_SellMerchantItem = 116,

		/// <summary>
		/// Name lookups must use the spelling Bussiness as it stands. It is shared by the
		/// consecutive codes 117, 118 and 119.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BuyGangBussinessTime", Value=117)]
		enmAttrChangeChannel_BuyGangBussinessTime = 117,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangBussinessAward", Value=118)]
		enmAttrChangeChannel_GangBussinessAward = 118,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangBussinessRotFailed", Value=119)]
		enmAttrChangeChannel_GangBussinessRotFailed = 119,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ResetCopy", Value=120)]
		enmAttrChangeChannel_ResetCopy = 120,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SecretCopyAward", Value=121)]
		enmAttrChangeChannel_SecretCopyAward = 121,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ResetRoutineTask", Value=122)]
		enmAttrChangeChannel_ResetRoutineTask = 122,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RefreshMerchant", Value=123)]
		enmAttrChangeChannel_RefreshMerchant = 123,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BuyCampusGameCount", Value=124)]
		enmAttrChangeChannel_BuyCampusGameCount = 124,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_EliteCopyReset", Value=125)]
		enmAttrChangeChannel_EliteCopyReset = 125,

		/// <summary>
		/// WeaponDraw-named codes sit at 126 (Consume), 128 (Award) and 142 (ExtraAward), with
		/// WeaponAdvanceConsume at 127 in between. Adjacency therefore does not imply a shared
		/// stem.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WeaponDrawConsume", Value=126)]
		enmAttrChangeChannel_WeaponDrawConsume = 126,

		/// <summary>
		/// 127 is the largest value that fits in one varint byte (0x7F). Every member up to here
		/// serializes as a single byte.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WeaponAdvanceConsume", Value=127)]
		enmAttrChangeChannel_WeaponAdvanceConsume = 127,

		/// <summary>
		/// From 128 on, the varint needs two bytes. 128 encodes as 0x80 0x01: the low seven bits
		/// are zero with the continuation bit set, then 128 &gt;&gt; 7 = 1. The same two-byte form
		/// holds up to 16383, which covers every remaining member.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WeaponDrawAward", Value=128)]
		enmAttrChangeChannel_WeaponDrawAward = 128,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SoulDraw", Value=129)]
		enmAttrChangeChannel_SoulDraw = 129,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SoulLightCell", Value=130)]
		enmAttrChangeChannel_SoulLightCell = 130,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_MainWipe", Value=131)]
		enmAttrChangeChannel_MainWipe = 131,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BuyMagicValue", Value=132)]
		enmAttrChangeChannel_BuyMagicValue = 132,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KnowledgeLevelup", Value=133)]
		enmAttrChangeChannel_KnowledgeLevelup = 133,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KnowledgeFoster", Value=134)]
		enmAttrChangeChannel_KnowledgeFoster = 134,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KnowledgeRank", Value=135)]
		enmAttrChangeChannel_KnowledgeRank = 135,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Bottle", Value=136)]
		enmAttrChangeChannel_Bottle = 136,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ShipRefreshFoods", Value=137)]
		enmAttrChangeChannel_ShipRefreshFoods = 137,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ShipRelated", Value=138)]
		enmAttrChangeChannel_ShipRelated = 138,

		/// <summary>
		/// These pet codes use an underscore after Pet (139 to 141, 146, 252), while 190 and 191
		/// write PetCall with no underscore. A filter on "Pet_" misses the latter two.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Pet_Rank", Value=139)]
		enmAttrChangeChannel_Pet_Rank = 139,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Pet_Star", Value=140)]
		enmAttrChangeChannel_Pet_Star = 140,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Pet_Eat", Value=141)]
		enmAttrChangeChannel_Pet_Eat = 141,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WeaponDrawExtraAward", Value=142)]
		enmAttrChangeChannel_WeaponDrawExtraAward = 142,

		/// <summary>
		/// The Daily1 to Daily3 codes at 143 to 145 use bare digits, while the DayCopy codes at 180
		/// to 182 use zero-padded 01 to 03. The digit is part of the identifier, not a separate
		/// value.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Daily1CopyAward", Value=143)]
		enmAttrChangeChannel_Daily1CopyAward = 143,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Daily2CopyAward", Value=144)]
		enmAttrChangeChannel_Daily2CopyAward = 144,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Daily3CopyAward", Value=145)]
		enmAttrChangeChannel_Daily3CopyAward = 145,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Pet_Enhance", Value=146)]
		enmAttrChangeChannel_Pet_Enhance = 146,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SignInAccAward", Value=147)]
		enmAttrChangeChannel_SignInAccAward = 147,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ReSignIn", Value=148)]
		enmAttrChangeChannel_ReSignIn = 148,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CreateCharOnlineAward", Value=149)]
		enmAttrChangeChannel_CreateCharOnlineAward = 149,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CreateCharLoginAward", Value=150)]
		enmAttrChangeChannel_CreateCharLoginAward = 150,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_FirstPayAward", Value=151)]
		enmAttrChangeChannel_FirstPayAward = 151,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ResetGangTask", Value=152)]
		enmAttrChangeChannel_ResetGangTask = 152,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PickVIPBonus", Value=153)]
		enmAttrChangeChannel_PickVIPBonus = 153,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CharLevelGift", Value=154)]
		enmAttrChangeChannel_CharLevelGift = 154,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Rotate", Value=155)]
		enmAttrChangeChannel_Rotate = 155,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RotateReset", Value=156)]
		enmAttrChangeChannel_RotateReset = 156,

		/// <summary>
		/// The names from 157 to 169 combine the stems Daily, Kaifu and CreateChar with the endings
		/// Single, Total and Precent (157 to 165), then Daily and DayCount (166 to 169). The
		/// spelling Precent must be used as it stands in name lookups.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DailySingle", Value=157)]
		enmAttrChangeChannel_DailySingle = 157,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DailyTotal", Value=158)]
		enmAttrChangeChannel_DailyTotal = 158,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DailyPrecent", Value=159)]
		enmAttrChangeChannel_DailyPrecent = 159,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KaifuSingle", Value=160)]
		enmAttrChangeChannel_KaifuSingle = 160,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KaifuTotal", Value=161)]
		enmAttrChangeChannel_KaifuTotal = 161,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KaifuPrecent", Value=162)]
		enmAttrChangeChannel_KaifuPrecent = 162,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CreateCharSingle", Value=163)]
		enmAttrChangeChannel_CreateCharSingle = 163,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CreateCharTotal", Value=164)]
		enmAttrChangeChannel_CreateCharTotal = 164,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CreateCharPrecent", Value=165)]
		enmAttrChangeChannel_CreateCharPrecent = 165,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KaifuDaily", Value=166)]
		enmAttrChangeChannel_KaifuDaily = 166,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KaifuDayCount", Value=167)]
		enmAttrChangeChannel_KaifuDayCount = 167,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CreateCharDaily", Value=168)]
		enmAttrChangeChannel_CreateCharDaily = 168,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CreateCharDayCount", Value=169)]
		enmAttrChangeChannel_CreateCharDayCount = 169,

		/// <summary>
		/// 170 to 172 pair TimeConsume with CreateChar and Kaifu Consume codes. These are the same
		/// two stems used in the 157 to 169 block above, just numbered separately.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TimeConsume", Value=170)]
		enmAttrChangeChannel_TimeConsume = 170,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CreateCharConsume", Value=171)]
		enmAttrChangeChannel_CreateCharConsume = 171,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KaifuConsume", Value=172)]
		enmAttrChangeChannel_KaifuConsume = 172,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangWeekActive", Value=173)]
		enmAttrChangeChannel_GangWeekActive = 173,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BuyCoin", Value=174)]
		enmAttrChangeChannel_BuyCoin = 174,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_UseLoud", Value=175)]
		enmAttrChangeChannel_UseLoud = 175,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KaifuRushAward", Value=176)]
		enmAttrChangeChannel_KaifuRushAward = 176,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SocialRankAward", Value=177)]
		enmAttrChangeChannel_SocialRankAward = 177,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WorldBossRankAward", Value=178)]
		enmAttrChangeChannel_WorldBossRankAward = 178,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WorldBossKillerAward", Value=179)]
		enmAttrChangeChannel_WorldBossKillerAward = 179,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DayCopy01Buy", Value=180)]
		enmAttrChangeChannel_DayCopy01Buy = 180,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DayCopy02Buy", Value=181)]
		enmAttrChangeChannel_DayCopy02Buy = 181,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DayCopy03Buy", Value=182)]
		enmAttrChangeChannel_DayCopy03Buy = 182,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PKMatchRankAward", Value=183)]
		enmAttrChangeChannel_PKMatchRankAward = 183,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_FacebookGift", Value=184)]
		enmAttrChangeChannel_FacebookGift = 184,

		/// <summary>
		/// The suffixed codes 185 to 189 extend the unsuffixed SocialRankAward at 177. An exact
		/// name match on the 177 identifier does not pick up these five members.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SocialRankAward_Magic", Value=185)]
		enmAttrChangeChannel_SocialRankAward_Magic = 185,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SocialRankAward_Power", Value=186)]
		enmAttrChangeChannel_SocialRankAward_Power = 186,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SocialRankAward_Level", Value=187)]
		enmAttrChangeChannel_SocialRankAward_Level = 187,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SocialRankAward_Pay", Value=188)]
		enmAttrChangeChannel_SocialRankAward_Pay = 188,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SocialRankAward_PKMatch", Value=189)]
		enmAttrChangeChannel_SocialRankAward_PKMatch = 189,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PetCallConsume", Value=190)]
		enmAttrChangeChannel_PetCallConsume = 190,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PetCallAward", Value=191)]
		enmAttrChangeChannel_PetCallAward = 191,

		/// <summary>
		/// ShipRelated at 138 gains the suffixes _Rob, _Ship and _Assist at 192 to 194. The same
		/// three suffixes are repeated on TravelRelated at 211 to 213, in the same order.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ShipRelated_Rob", Value=192)]
		enmAttrChangeChannel_ShipRelated_Rob = 192,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ShipRelated_Ship", Value=193)]
		enmAttrChangeChannel_ShipRelated_Ship = 193,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ShipRelated_Assist", Value=194)]
		enmAttrChangeChannel_ShipRelated_Assist = 194,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WorldBossRevive", Value=195)]
		enmAttrChangeChannel_WorldBossRevive = 195,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_AnswerCopyAward", Value=196)]
		enmAttrChangeChannel_AnswerCopyAward = 196,

		/// <summary>
		/// C# identifiers may not start with a digit. The shared enmAttrChangeChannel_ prefix is
		/// what makes a member such as 100FloorCopyAward here, or 100MeterCopyAward at 239, a legal
		/// name.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_100FloorCopyAward", Value=197)]
		enmAttrChangeChannel_100FloorCopyAward = 197,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WorldBossHurtAward", Value=198)]
		enmAttrChangeChannel_WorldBossHurtAward = 198,

		/// <summary>
		/// Decoration-named codes run from 199 to 202 and reappear at 238 (DecorationWashLockSlot).
		/// A range check on 199 to 202 misses the last one.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DecorationWash", Value=199)]
		enmAttrChangeChannel_DecorationWash = 199,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DecorationWashCost", Value=200)]
		enmAttrChangeChannel_DecorationWashCost = 200,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DecorationRecover", Value=201)]
		enmAttrChangeChannel_DecorationRecover = 201,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DecorationTransfer", Value=202)]
		enmAttrChangeChannel_DecorationTransfer = 202,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DoLingQi", Value=203)]
		enmAttrChangeChannel_DoLingQi = 203,

		/// <summary>
		/// The LingShou stem covers the consecutive codes 204 to 207, each with a different leading
		/// verb.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ActiveLingShou", Value=204)]
		enmAttrChangeChannel_ActiveLingShou = 204,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_EnhanceLingShou", Value=205)]
		enmAttrChangeChannel_EnhanceLingShou = 205,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RankLingShou", Value=206)]
		enmAttrChangeChannel_RankLingShou = 206,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_EquipLingShou", Value=207)]
		enmAttrChangeChannel_EquipLingShou = 207,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_XiuXingPassGate", Value=208)]
		enmAttrChangeChannel_XiuXingPassGate = 208,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_XiuXingPassCopy", Value=209)]
		enmAttrChangeChannel_XiuXingPassCopy = 209,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RiseTransport", Value=210)]
		enmAttrChangeChannel_RiseTransport = 210,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TravelRelated_Rob", Value=211)]
		enmAttrChangeChannel_TravelRelated_Rob = 211,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TravelRelated_Ship", Value=212)]
		enmAttrChangeChannel_TravelRelated_Ship = 212,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_TravelRelated_Assist", Value=213)]
		enmAttrChangeChannel_TravelRelated_Assist = 213,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WeaponRefineAward", Value=214)]
		enmAttrChangeChannel_WeaponRefineAward = 214,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ReviveSingleCopy", Value=215)]
		enmAttrChangeChannel_ReviveSingleCopy = 215,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RefreshPetCopy", Value=216)]
		enmAttrChangeChannel_RefreshPetCopy = 216,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DigItemDynamicTreasure", Value=217)]
		enmAttrChangeChannel_DigItemDynamicTreasure = 217,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_AutoWine", Value=218)]
		enmAttrChangeChannel_AutoWine = 218,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BuyWine", Value=219)]
		enmAttrChangeChannel_BuyWine = 219,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WineDraw", Value=220)]
		enmAttrChangeChannel_WineDraw = 220,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_EnterXiuXingCopy", Value=221)]
		enmAttrChangeChannel_EnterXiuXingCopy = 221,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GiftBox", Value=222)]
		enmAttrChangeChannel_GiftBox = 222,

		/// <summary>
		/// The spelling and casing here (Pkmath) differ from the PKMatch members. A case-sensitive
		/// search for either form does not find the other.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PkmathFirstRank", Value=223)]
		enmAttrChangeChannel_PkmathFirstRank = 223,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_OpenStoneSlot", Value=224)]
		enmAttrChangeChannel_OpenStoneSlot = 224,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BandActive", Value=225)]
		enmAttrChangeChannel_BandActive = 225,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BandShop", Value=226)]
		enmAttrChangeChannel_BandShop = 226,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WeaponFullEatAward", Value=227)]
		enmAttrChangeChannel_WeaponFullEatAward = 227,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DoBandConsume", Value=228)]
		enmAttrChangeChannel_DoBandConsume = 228,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DoBandDrop", Value=229)]
		enmAttrChangeChannel_DoBandDrop = 229,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ActiveMagicSkill", Value=230)]
		enmAttrChangeChannel_ActiveMagicSkill = 230,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PetCopyFirst", Value=231)]
		enmAttrChangeChannel_PetCopyFirst = 231,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DianZanAward", Value=232)]
		enmAttrChangeChannel_DianZanAward = 232,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangFuLiDiliver", Value=233)]
		enmAttrChangeChannel_GangFuLiDiliver = 233,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_ZhuanYunCost", Value=234)]
		enmAttrChangeChannel_ZhuanYunCost = 234,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PickZhuanYun", Value=235)]
		enmAttrChangeChannel_PickZhuanYun = 235,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangCopyBuy", Value=236)]
		enmAttrChangeChannel_GangCopyBuy = 236,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangCopyAward", Value=237)]
		enmAttrChangeChannel_GangCopyAward = 237,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DecorationWashLockSlot", Value=238)]
		enmAttrChangeChannel_DecorationWashLockSlot = 238,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_100MeterCopyAward", Value=239)]
		enmAttrChangeChannel_100MeterCopyAward = 239,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangBossHurtAward", Value=240)]
		enmAttrChangeChannel_GangBossHurtAward = 240,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangBossRankAward", Value=241)]
		enmAttrChangeChannel_GangBossRankAward = 241,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangBossKillerAward", Value=242)]
		enmAttrChangeChannel_GangBossKillerAward = 242,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_RefreshPKMatchList", Value=243)]
		enmAttrChangeChannel_RefreshPKMatchList = 243,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BetaVersionPayBack", Value=244)]
		enmAttrChangeChannel_BetaVersionPayBack = 244,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_CampusActivityAward", Value=245)]
		enmAttrChangeChannel_CampusActivityAward = 245,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_AutoPetCopyCount", Value=246)]
		enmAttrChangeChannel_AutoPetCopyCount = 246,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PKScoreRefreshCount", Value=247)]
		enmAttrChangeChannel_PKScoreRefreshCount = 247,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PKScoreRankAward", Value=248)]
		enmAttrChangeChannel_PKScoreRankAward = 248,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PKScoreLevelAward", Value=249)]
		enmAttrChangeChannel_PKScoreLevelAward = 249,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PKScorePKCountBuy", Value=250)]
		enmAttrChangeChannel_PKScorePKCountBuy = 250,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_AutoPKBandScoreCount", Value=251)]
		enmAttrChangeChannel_AutoPKBandScoreCount = 251,

		/// <summary>
		/// Pet_Clear at 252 shares the Pet_ prefix with 139 to 141 and 146 but is numbered far from
		/// them.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_Pet_Clear", Value=252)]
		enmAttrChangeChannel_Pet_Clear = 252,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PKBandScoreFail", Value=253)]
		enmAttrChangeChannel_PKBandScoreFail = 253,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_PKBandScoreSucc", Value=254)]
		enmAttrChangeChannel_PKBandScoreSucc = 254,

		/// <summary>
		/// 255 is the largest value that fits in a byte. Every member up to here survives a
		/// narrowing conversion to byte unchanged.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SinglePKScoreRankAward", Value=255)]
		enmAttrChangeChannel_SinglePKScoreRankAward = 255,

		/// <summary>
		/// Values from 256 upward exceed the byte range. In an unchecked context, a runtime
		/// narrowing of this member to byte gives 0, which equals None. The default int underlying
		/// type of the enum holds all of them without loss.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SinglePKScoreLevelAward", Value=256)]
		enmAttrChangeChannel_SinglePKScoreLevelAward = 256,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SinglePKScoreRefreshCount", Value=257)]
		enmAttrChangeChannel_SinglePKScoreRefreshCount = 257,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SinglePKScorePKCountBuy", Value=258)]
		enmAttrChangeChannel_SinglePKScorePKCountBuy = 258,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SingleAutoPKScoreCount", Value=259)]
		enmAttrChangeChannel_SingleAutoPKScoreCount = 259,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SinglePKScoreFail", Value=260)]
		enmAttrChangeChannel_SinglePKScoreFail = 260,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SinglePKScoreSucc", Value=261)]
		enmAttrChangeChannel_SinglePKScoreSucc = 261,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_KaifuPrayAward", Value=262)]
		enmAttrChangeChannel_KaifuPrayAward = 262,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SecretTeamCopy", Value=263)]
		enmAttrChangeChannel_SecretTeamCopy = 263,

		/// <summary>
		/// Pay-named codes continue here and at 267, well apart from the earlier ones at 35, 42,
		/// 151 and 188.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_LoopPay", Value=264)]
		enmAttrChangeChannel_LoopPay = 264,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_SinglePKScoreCountAward", Value=265)]
		enmAttrChangeChannel_SinglePKScoreCountAward = 265,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangBossLevelUpAward", Value=266)]
		enmAttrChangeChannel_GangBossLevelUpAward = 266,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_WebPay", Value=267)]
		enmAttrChangeChannel_WebPay = 267,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BuyGrowFund", Value=268)]
		enmAttrChangeChannel_BuyGrowFund = 268,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_DrawGrowFund", Value=269)]
		enmAttrChangeChannel_DrawGrowFund = 269,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_BuyGold", Value=270)]
		enmAttrChangeChannel_BuyGold = 270,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangContestRankAward", Value=271)]
		enmAttrChangeChannel_GangContestRankAward = 271,

		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_GangContestScoreAward", Value=272)]
		enmAttrChangeChannel_GangContestScoreAward = 272,

		/// <summary>
		/// The name starts with a digit after the prefix, like the 100-named codes. Its numeric
		/// value 273 has no relation to the digits in the identifier.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_2v2Award", Value=273)]
		enmAttrChangeChannel_2v2Award = 273,

		/// <summary>
		/// 274 is the highest value, and Enum.IsDefined(typeof(kChannel), 274) is true while 275 is
		/// not. A new member would take 275 with a matching ProtoEnum Value. Reusing or renumbering
		/// an existing code would change what already stored or transmitted numbers decode to. This
		/// member's value 274 encodes as the varint bytes 0x92 0x02: the low seven bits 0x12 with
		/// the continuation bit set, then 274 &gt;&gt; 7 = 2.
		/// </summary>
		[ProtoBuf.ProtoEnum(Name="enmAttrChangeChannel_AvatarLevelUp", Value=274)]
		enmAttrChangeChannel_AvatarLevelUp = 274,
	}
}

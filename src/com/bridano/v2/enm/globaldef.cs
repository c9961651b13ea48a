/*
 * Gives game features (kSysID) and player value types (kValueType) fixed integer identities for
 * messages sent between client and server, using protobuf-net contract enums. Each member pairs a
 * C# constant with a schema Name string and a wire Value. A message field typed with one of these
 * enums is written as that number and read back to the member that carries it. Neither enum holds
 * state or code. Each one keeps zero for its empty member and has a MaxID entry above its main
 * range, and kSysID lists two more members above its MaxID.
 */
using ProtoBuf;

namespace com.bridano.v2.enm
{
	/// <summary>
	/// Every feature is identified on the wire by the integer in Value, not by the member name.
	/// Client and server must agree on each number, so never renumber or reuse a value once it has
	/// shipped. Add new features under fresh numbers instead.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name="kSysID")]
	public enum kSysID
	{
		
		/// <summary>
		/// Zero is the lowest entry and the value protobuf-net gives an enum field left at its
		/// default. A message that never set its feature ID therefore reads back as MinID, not as
		/// Equip.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MinID", Value=0)]
		enmSystemID_MinID = 0,
		/// <summary>
		/// The Name strings are the member names used in the schema. They must match the other
		/// side's definitions exactly, spelling included. Renaming the C# member alone leaves the
		/// wire number unchanged, but altering a Name string breaks agreement with the shared
		/// schema.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Equip", Value=1)]
		enmSystemID_Equip = 1,
		/// <summary>
		/// Values 1 to 66 run without a gap, so any integer in that range cast to kSysID lands on a
		/// named member. For example, (kSysID)2 gives enmSystemID_EquipUpStar.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_EquipUpStar", Value=2)]
		enmSystemID_EquipUpStar = 2,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_EquipEmbed", Value=3)]
		enmSystemID_EquipEmbed = 3,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_EquipForge", Value=4)]
		enmSystemID_EquipForge = 4,
		/// <summary>
		/// Weapon (5), WeaponMerge (6) and WeaponEat (7) sit apart from the other weapon members at
		/// 104, 106, 107, 116, 147, 165 and 182. The numbers form no family range, so code that
		/// means every weapon feature has to name each member rather than test an interval.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Weapon", Value=5)]
		enmSystemID_Weapon = 5,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_WeaponMerge", Value=6)]
		enmSystemID_WeaponMerge = 6,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_WeaponEat", Value=7)]
		enmSystemID_WeaponEat = 7,
		/// <summary>
		/// Skill (8) is a separate identifier from SkillRankUp (102), SKillUpAndEnter (105),
		/// SetSkill (111) and SkillSlot2 and SkillSlot3 (190, 191). A message carrying 8 reads back
		/// only as this member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Skill", Value=8)]
		enmSystemID_Skill = 8,
		/// <summary>
		/// AoyiCD is 9 while Aoyi is 169, so the two are distinct features on the wire despite the
		/// shared word. kValueType also has an Aoyi entry, numbered 13.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_AoyiCD", Value=9)]
		enmSystemID_AoyiCD = 9,
		/// <summary>
		/// As a protobuf varint, a value from 0 to 127 fits in one byte, so every kSysID from MinID
		/// up to PetNotice (127) costs a single byte in an encoded field.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_ChatOpen", Value=10)]
		enmSystemID_ChatOpen = 10,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Friend", Value=11)]
		enmSystemID_Friend = 11,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Mail", Value=12)]
		enmSystemID_Mail = 12,
		/// <summary>
		/// Team (13), TeamSecret (196), MainCopyTeam (199) and XiuXingTeam (200) are unrelated
		/// numbers. A check for all of them needs four explicit comparisons.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Team", Value=13)]
		enmSystemID_Team = 13,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Achieve", Value=14)]
		enmSystemID_Achieve = 14,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_OnlineGift", Value=15)]
		enmSystemID_OnlineGift = 15,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SysDeliverEnergy", Value=16)]
		enmSystemID_SysDeliverEnergy = 16,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Wipe", Value=17)]
		enmSystemID_Wipe = 17,
		/// <summary>
		/// Shop (18), MagicShop (19), PKMatchShop (28) and NPetShop (160) share no numeric pattern.
		/// Only the first two are adjacent, so a switch over these features lists all four cases.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Shop", Value=18)]
		enmSystemID_Shop = 18,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicShop", Value=19)]
		enmSystemID_MagicShop = 19,
		/// <summary>
		/// FirstPay (20) and NewFirstPay (167) are two wire values. A message carrying 20
		/// deserialises to FirstPay only, never to NewFirstPay.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_FirstPay", Value=20)]
		enmSystemID_FirstPay = 20,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Title", Value=21)]
		enmSystemID_Title = 21,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Sign", Value=22)]
		enmSystemID_Sign = 22,
		/// <summary>
		/// This Name string is matched as written against the shared schema. Keep it byte for byte
		/// identical on both sides.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_DefalutAvatar", Value=23)]
		enmSystemID_DefalutAvatar = 23,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Avatar", Value=24)]
		enmSystemID_Avatar = 24,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Dedicate", Value=25)]
		enmSystemID_Dedicate = 25,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Tower", Value=26)]
		enmSystemID_Tower = 26,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_PKMatch", Value=27)]
		enmSystemID_PKMatch = 27,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_PKMatchShop", Value=28)]
		enmSystemID_PKMatchShop = 28,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_ExpCopy", Value=29)]
		enmSystemID_ExpCopy = 29,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_GoldCopy", Value=30)]
		enmSystemID_GoldCopy = 30,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_EliteCopyWipe", Value=31)]
		enmSystemID_EliteCopyWipe = 31,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Pack", Value=32)]
		enmSystemID_Pack = 32,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Campus", Value=33)]
		enmSystemID_Campus = 33,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Expedition", Value=34)]
		enmSystemID_Expedition = 34,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SubTask", Value=35)]
		enmSystemID_SubTask = 35,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_AliveTask", Value=36)]
		enmSystemID_AliveTask = 36,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_RishTask", Value=37)]
		enmSystemID_RishTask = 37,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_DayAward", Value=38)]
		enmSystemID_DayAward = 38,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Pray", Value=39)]
		enmSystemID_Pray = 39,
		/// <summary>
		/// The Magic members from Magictransfer at 40 to MagicZhaoCaiAdvanced at 53 run without a
		/// gap, fourteen values in all, so 40 &lt;= id &lt;= 53 covers exactly them. Magic itself
		/// (60), CopyMagic (118) and CityMagicBox (122) fall outside that run. The lower-case t in
		/// this Name string is matched as written.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Magictransfer", Value=40)]
		enmSystemID_Magictransfer = 40,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicUnlock", Value=41)]
		enmSystemID_MagicUnlock = 41,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicHeartChat", Value=42)]
		enmSystemID_MagicHeartChat = 42,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicLanguageChat", Value=43)]
		enmSystemID_MagicLanguageChat = 43,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicFindWay", Value=44)]
		enmSystemID_MagicFindWay = 44,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicFload", Value=45)]
		enmSystemID_MagicFload = 45,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicHeartDebris", Value=46)]
		enmSystemID_MagicHeartDebris = 46,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicHeartCure", Value=47)]
		enmSystemID_MagicHeartCure = 47,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicSeekTreasure", Value=48)]
		enmSystemID_MagicSeekTreasure = 48,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicManipulate", Value=49)]
		enmSystemID_MagicManipulate = 49,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicLantern", Value=50)]
		enmSystemID_MagicLantern = 50,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicPoisonApple", Value=51)]
		enmSystemID_MagicPoisonApple = 51,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicZhaoCaiCommon", Value=52)]
		enmSystemID_MagicZhaoCaiCommon = 52,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MagicZhaoCaiAdvanced", Value=53)]
		enmSystemID_MagicZhaoCaiAdvanced = 53,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Buff", Value=54)]
		enmSystemID_Buff = 54,
		/// <summary>
		/// The navigation entries are 55, 57 and 58, with SmallMap at 56 between them. The span
		/// from MainNavigation to TopNavigation is therefore not a navigation-only range.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MainNavigation", Value=55)]
		enmSystemID_MainNavigation = 55,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SmallMap", Value=56)]
		enmSystemID_SmallMap = 56,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_LeftNavigation", Value=57)]
		enmSystemID_LeftNavigation = 57,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_TopNavigation", Value=58)]
		enmSystemID_TopNavigation = 58,
		/// <summary>
		/// Joystick (59) and SeaJoystick (110) are separate features with unrelated numbers, so
		/// enabling one says nothing about the other at the enum level.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Joystick", Value=59)]
		enmSystemID_Joystick = 59,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Magic", Value=60)]
		enmSystemID_Magic = 60,
		/// <summary>
		/// Compose (61), ComposeNotice (126), NPetCompose (154), WeaponCompose (165) and
		/// FuWenCompose (166) are independent values, and only the last two are adjacent.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Compose", Value=61)]
		enmSystemID_Compose = 61,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_FunctionBtn", Value=62)]
		enmSystemID_FunctionBtn = 62,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_ShowOtherPlayer", Value=63)]
		enmSystemID_ShowOtherPlayer = 63,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MainCityEntry", Value=64)]
		enmSystemID_MainCityEntry = 64,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SeaEntry", Value=65)]
		enmSystemID_SeaEntry = 65,
		/// <summary>
		/// Values 67 to 99 are not assigned. The features that follow start at 100.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_TaskEntry", Value=66)]
		enmSystemID_TaskEntry = 66,
		/// <summary>
		/// This starts a second numbered block at 100. The numbers are only identifiers, so the
		/// jump leaves no gap in behaviour.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_RoleRankUp", Value=100)]
		enmSystemID_RoleRankUp = 100,
		/// <summary>
		/// kValueType uses the same spelling in TalantPoint (20). The two enums number their
		/// members independently, so the shared word carries no shared number.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_RoleTalant", Value=101)]
		enmSystemID_RoleTalant = 101,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SkillRankUp", Value=102)]
		enmSystemID_SkillRankUp = 102,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Role", Value=103)]
		enmSystemID_Role = 103,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_WeaponEnter", Value=104)]
		enmSystemID_WeaponEnter = 104,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SKillUpAndEnter", Value=105)]
		enmSystemID_SKillUpAndEnter = 105,
		/// <summary>
		/// In this block, the weapon entries 104, 106 and 107 skip 105, which belongs to
		/// SKillUpAndEnter. Numbers follow list order, not feature family.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_WeaponRelace", Value=106)]
		enmSystemID_WeaponRelace = 106,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_WeaponLevelUp", Value=107)]
		enmSystemID_WeaponLevelUp = 107,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_IslandStarAward", Value=108)]
		enmSystemID_IslandStarAward = 108,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SecretArea", Value=109)]
		enmSystemID_SecretArea = 109,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SeaJoystick", Value=110)]
		enmSystemID_SeaJoystick = 110,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SetSkill", Value=111)]
		enmSystemID_SetSkill = 111,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_ToCityCenter", Value=112)]
		enmSystemID_ToCityCenter = 112,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Gang", Value=113)]
		enmSystemID_Gang = 113,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Wanted", Value=114)]
		enmSystemID_Wanted = 114,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MainTaskNotice", Value=115)]
		enmSystemID_MainTaskNotice = 115,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_WeaponAdvance", Value=116)]
		enmSystemID_WeaponAdvance = 116,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_GuidePet", Value=117)]
		enmSystemID_GuidePet = 117,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_CopyMagic", Value=118)]
		enmSystemID_CopyMagic = 118,
		/// <summary>
		/// 120 is not assigned. ThreeStarTips follows at 121.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_AutoFight", Value=119)]
		enmSystemID_AutoFight = 119,
		/// <summary>
		/// Enum casts are not range-checked, so (kSysID)120 is a legal value.
		/// Enum.IsDefined(typeof(kSysID), 120) returns false, and ToString() on it gives "120"
		/// rather than a member name.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_ThreeStarTips", Value=121)]
		enmSystemID_ThreeStarTips = 121,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_CityMagicBox", Value=122)]
		enmSystemID_CityMagicBox = 122,
		/// <summary>
		/// The notice members 123 to 127 are consecutive: RoleNotice, SkillNotice, WeaponNotice,
		/// ComposeNotice and PetNotice. So enmSystemID_RoleNotice + 4 equals enmSystemID_PetNotice.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_RoleNotice", Value=123)]
		enmSystemID_RoleNotice = 123,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SkillNotice", Value=124)]
		enmSystemID_SkillNotice = 124,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_WeaponNotice", Value=125)]
		enmSystemID_WeaponNotice = 125,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_ComposeNotice", Value=126)]
		enmSystemID_ComposeNotice = 126,
		/// <summary>
		/// 128 to 134 are not assigned. SuoFang follows at 135.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_PetNotice", Value=127)]
		enmSystemID_PetNotice = 127,
		/// <summary>
		/// From here upward every kSysID value is 128 or more, so it takes two varint bytes on the
		/// wire instead of one. Worked example: 135 has low seven bits 7, written as 0x87 with the
		/// continuation bit set, then the remaining 1 as 0x01.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SuoFang", Value=135)]
		enmSystemID_SuoFang = 135,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_TopSuoFang", Value=136)]
		enmSystemID_TopSuoFang = 136,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_ActiveIcon", Value=137)]
		enmSystemID_ActiveIcon = 137,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Knowledge", Value=138)]
		enmSystemID_Knowledge = 138,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_KnowledgeFoster", Value=139)]
		enmSystemID_KnowledgeFoster = 139,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_KnowledgeRankUp", Value=140)]
		enmSystemID_KnowledgeRankUp = 140,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Bottle", Value=141)]
		enmSystemID_Bottle = 141,
		/// <summary>
		/// BoatBuy, CarBuy and FlyBuy take 142, 143 and 144 in that order, so enmSystemID_BoatBuy +
		/// 2 is enmSystemID_FlyBuy.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_BoatBuy", Value=142)]
		enmSystemID_BoatBuy = 142,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_CarBuy", Value=143)]
		enmSystemID_CarBuy = 143,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_FlyBuy", Value=144)]
		enmSystemID_FlyBuy = 144,
		/// <summary>
		/// Pk (145), PKMatch (27) and InvitePk (197) differ in number. protobuf-net resolves each
		/// one by Value, so the letter case in their names plays no part in encoding.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Pk", Value=145)]
		enmSystemID_Pk = 145,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_PetRankUp", Value=146)]
		enmSystemID_PetRankUp = 146,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_AutoDrawWeapon", Value=147)]
		enmSystemID_AutoDrawWeapon = 147,
		/// <summary>
		/// NPet members run unbroken from 148 to 154 and continue at 159 to 161 and at 163. The
		/// day-copy entries 155 to 158 and ReChargeAct 162 sit between them, so no single interval
		/// covers only NPet features.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NPet", Value=148)]
		enmSystemID_NPet = 148,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NPetEnhance", Value=149)]
		enmSystemID_NPetEnhance = 149,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NPetRank", Value=150)]
		enmSystemID_NPetRank = 150,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NPetStar", Value=151)]
		enmSystemID_NPetStar = 151,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NPetEat", Value=152)]
		enmSystemID_NPetEat = 152,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NPetDraw", Value=153)]
		enmSystemID_NPetDraw = 153,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NPetCompose", Value=154)]
		enmSystemID_NPetCompose = 154,
		/// <summary>
		/// DayCopy1 to DayCopy3 are 155, 156 and 157, so enmSystemID_DayCopy1 + n for n from 0 to 2
		/// reaches each one. DayCopyEnter at 158 follows directly.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_DayCopy1", Value=155)]
		enmSystemID_DayCopy1 = 155,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_DayCopy2", Value=156)]
		enmSystemID_DayCopy2 = 156,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_DayCopy3", Value=157)]
		enmSystemID_DayCopy3 = 157,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_DayCopyEnter", Value=158)]
		enmSystemID_DayCopyEnter = 158,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NPetExchange", Value=159)]
		enmSystemID_NPetExchange = 159,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NPetShop", Value=160)]
		enmSystemID_NPetShop = 160,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NPetEquipSlot", Value=161)]
		enmSystemID_NPetEquipSlot = 161,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_ReChargeAct", Value=162)]
		enmSystemID_ReChargeAct = 162,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NPetStone", Value=163)]
		enmSystemID_NPetStone = 163,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_VipBonus", Value=164)]
		enmSystemID_VipBonus = 164,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_WeaponCompose", Value=165)]
		enmSystemID_WeaponCompose = 165,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_FuWenCompose", Value=166)]
		enmSystemID_FuWenCompose = 166,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_NewFirstPay", Value=167)]
		enmSystemID_NewFirstPay = 167,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_KaiFu", Value=168)]
		enmSystemID_KaiFu = 168,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Aoyi", Value=169)]
		enmSystemID_Aoyi = 169,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_GongGao", Value=170)]
		enmSystemID_GongGao = 170,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_PopImage", Value=171)]
		enmSystemID_PopImage = 171,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_RankEnter", Value=172)]
		enmSystemID_RankEnter = 172,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Strong", Value=173)]
		enmSystemID_Strong = 173,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Act", Value=174)]
		enmSystemID_Act = 174,
		/// <summary>
		/// A C# identifier cannot begin with a digit. The enmSystemID_ prefix is what makes 7Day a
		/// legal member name, and the Name string keeps the same text.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_7Day", Value=175)]
		enmSystemID_7Day = 175,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_FaceBook", Value=176)]
		enmSystemID_FaceBook = 176,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_BeStrong", Value=177)]
		enmSystemID_BeStrong = 177,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_UpNotice", Value=178)]
		enmSystemID_UpNotice = 178,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_LingShou", Value=179)]
		enmSystemID_LingShou = 179,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_XiuXing", Value=180)]
		enmSystemID_XiuXing = 180,
		/// <summary>
		/// Stone (181) is followed by StoneWeapon (182) and StoneNPet (183). NPetStone at 163 and
		/// AvatarStone at 204 are separate entries outside this run.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Stone", Value=181)]
		enmSystemID_Stone = 181,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_StoneWeapon", Value=182)]
		enmSystemID_StoneWeapon = 182,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_StoneNPet", Value=183)]
		enmSystemID_StoneNPet = 183,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Doll", Value=184)]
		enmSystemID_Doll = 184,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_PetCopy", Value=185)]
		enmSystemID_PetCopy = 185,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Band", Value=186)]
		enmSystemID_Band = 186,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_HPBottle", Value=187)]
		enmSystemID_HPBottle = 187,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MgSkill", Value=188)]
		enmSystemID_MgSkill = 188,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_HuoDong", Value=189)]
		enmSystemID_HuoDong = 189,
		/// <summary>
		/// SkillSlot2 and SkillSlot3 are adjacent at 190 and 191, so enmSystemID_SkillSlot2 + 1
		/// equals enmSystemID_SkillSlot3.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SkillSlot2", Value=190)]
		enmSystemID_SkillSlot2 = 190,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_SkillSlot3", Value=191)]
		enmSystemID_SkillSlot3 = 191,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_PreOpen", Value=192)]
		enmSystemID_PreOpen = 192,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_PaoShang", Value=193)]
		enmSystemID_PaoShang = 193,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_BandScore", Value=194)]
		enmSystemID_BandScore = 194,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_PlayerScore", Value=195)]
		enmSystemID_PlayerScore = 195,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_TeamSecret", Value=196)]
		enmSystemID_TeamSecret = 196,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_InvitePk", Value=197)]
		enmSystemID_InvitePk = 197,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_ZuDui", Value=198)]
		enmSystemID_ZuDui = 198,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MainCopyTeam", Value=199)]
		enmSystemID_MainCopyTeam = 199,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_XiuXingTeam", Value=200)]
		enmSystemID_XiuXingTeam = 200,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Voice", Value=201)]
		enmSystemID_Voice = 201,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MonthCard", Value=202)]
		enmSystemID_MonthCard = 202,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_Exchange", Value=203)]
		enmSystemID_Exchange = 203,
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_AvatarStone", Value=204)]
		enmSystemID_AvatarStone = 204,
		/// <summary>
		/// OpDodge is the highest feature number in use. Values 206 to 249 are free for new
		/// features below MaxID.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_OpDodge", Value=205)]
		enmSystemID_OpDodge = 205,
		/// <summary>
		/// MaxID sits above every feature value listed here. A new feature must stay below 250 to
		/// keep that true for anything that uses MaxID as an upper bound.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmSystemID_MaxID", Value=250)]
		enmSystemID_MaxID = 250,
		// Members the callers use that the first commit lacks (numbers follow the existing ones).
		[global::ProtoBuf.ProtoEnum(Name=@"ELITE", Value=255)]
		ELITE = 255,
		/// <summary>
		/// ELITE (255) and SYS_ID_BATTLE_CALL (264) both lie above MaxID at 250, and 256 to 263 are
		/// unassigned. Their Name strings are the bare member names rather than the enmSystemID_
		/// pattern. As varints, 264 encodes as 0x88 0x02 and 255 as 0xFF 0x01.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"SYS_ID_BATTLE_CALL", Value=264)]
		SYS_ID_BATTLE_CALL = 264,
	}

	/// <summary>
	/// Player value types are keyed by the integer in Value, the same way kSysID is. The same rules
	/// apply: do not renumber or reuse a value, and keep each Name string identical to the shared
	/// schema.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name="kValueType")]
	public enum kValueType
	{
		
		/// <summary>
		/// None is zero, so an unset value-type field reads back as None rather than as Level.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_None", Value=0)]
		enmValueType_None = 0,
		/// <summary>
		/// Level opens a block in which every integer from 1 to 42 names a member except 5.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Level", Value=1)]
		enmValueType_Level = 1,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Exp", Value=2)]
		enmValueType_Exp = 2,
		/// <summary>
		/// MultExp (3) directly follows Exp (2), just as MultCoin (10) follows Coin (9). Each Mult
		/// entry is its base value plus one.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_MultExp", Value=3)]
		enmValueType_MultExp = 3,
		/// <summary>
		/// Value 5 is not assigned. TotalPay follows at 6, and the slot must not be filled with a
		/// meaning the other side does not share.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_VipLevel", Value=4)]
		enmValueType_VipLevel = 4,
		/// <summary>
		/// (kValueType)5 compiles and casts without error. However,
		/// Enum.IsDefined(typeof(kValueType), 5) is false and ToString() gives "5", because no
		/// member carries that number.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_TotalPay", Value=6)]
		enmValueType_TotalPay = 6,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_TotalConsume", Value=7)]
		enmValueType_TotalConsume = 7,
		/// <summary>
		/// Gold (8), Coin (9) and BuyGoldCount (42) are three separate value types. Nothing in the
		/// numbering ties BuyGoldCount to Gold.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Gold", Value=8)]
		enmValueType_Gold = 8,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Coin", Value=9)]
		enmValueType_Coin = 9,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_MultCoin", Value=10)]
		enmValueType_MultCoin = 10,
		/// <summary>
		/// kValueType and kSysID number independently, so a cast between them maps by integer only.
		/// For example, (kSysID)kValueType.enmValueType_Energy yields enmSystemID_Friend, since
		/// both are 11.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Energy", Value=11)]
		enmValueType_Energy = 11,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_FightPoint", Value=12)]
		enmValueType_FightPoint = 12,
		/// <summary>
		/// This Aoyi is 13 here, while kSysID's Aoyi is 169. The shared name does not make the
		/// numbers interchangeable.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Aoyi", Value=13)]
		enmValueType_Aoyi = 13,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Rank", Value=14)]
		enmValueType_Rank = 14,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Ambition", Value=15)]
		enmValueType_Ambition = 15,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Xiangqi", Value=16)]
		enmValueType_Xiangqi = 16,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Power", Value=17)]
		enmValueType_Power = 17,
		/// <summary>
		/// Avatar is 18 in this enum and 24 in kSysID, so the two enums must be compared by member,
		/// not by name text.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Avatar", Value=18)]
		enmValueType_Avatar = 18,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_QuestStar", Value=19)]
		enmValueType_QuestStar = 19,
		/// <summary>
		/// This Name string is matched as written against the shared schema. Keep it byte for byte
		/// identical on both sides.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_TalantPoint", Value=20)]
		enmValueType_TalantPoint = 20,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_PrayPoint", Value=21)]
		enmValueType_PrayPoint = 21,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_PrayLuckyValue", Value=22)]
		enmValueType_PrayLuckyValue = 22,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Flower", Value=23)]
		enmValueType_Flower = 23,
		/// <summary>
		/// PKMatch is 24 here and 27 in kSysID. A value read from the wire only has meaning
		/// together with the field's declared enum type.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_PKMatch", Value=24)]
		enmValueType_PKMatch = 24,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_CampusScore", Value=25)]
		enmValueType_CampusScore = 25,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_CampusPoint", Value=26)]
		enmValueType_CampusPoint = 26,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_PetID", Value=27)]
		enmValueType_PetID = 27,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_ExpeditionPoint", Value=28)]
		enmValueType_ExpeditionPoint = 28,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_RiskPoint", Value=29)]
		enmValueType_RiskPoint = 29,
		/// <summary>
		/// GangContribute (30) and GangBusinessMoney (31) are adjacent, while kSysID places Gang at
		/// 113.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_GangContribute", Value=30)]
		enmValueType_GangContribute = 30,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_GangBusinessMoney", Value=31)]
		enmValueType_GangBusinessMoney = 31,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_LingQiValue", Value=32)]
		enmValueType_LingQiValue = 32,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_ReputationValue", Value=33)]
		enmValueType_ReputationValue = 33,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_WoodsValue", Value=34)]
		enmValueType_WoodsValue = 34,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_PetPoint", Value=35)]
		enmValueType_PetPoint = 35,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_YiQi", Value=36)]
		enmValueType_YiQi = 36,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Wine", Value=37)]
		enmValueType_Wine = 37,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_Steal", Value=38)]
		enmValueType_Steal = 38,
		/// <summary>
		/// PetCopyFight, PKBandScoreFight and SinglePKScoreFight occupy 39, 40 and 41 in a row.
		/// Their kSysID counterparts sit elsewhere: PetCopy at 185, and BandScore and PlayerScore
		/// at 194 and 195.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_PetCopyFight", Value=39)]
		enmValueType_PetCopyFight = 39,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_PKBandScoreFight", Value=40)]
		enmValueType_PKBandScoreFight = 40,
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_SinglePKScoreFight", Value=41)]
		enmValueType_SinglePKScoreFight = 41,
		/// <summary>
		/// BuyGoldCount is the highest value in the low block. Values 43 to 99 are not assigned.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_BuyGoldCount", Value=42)]
		enmValueType_BuyGoldCount = 42,
		/// <summary>
		/// MagicPoint stands alone at 100, away from the contiguous block that runs from 1 to 42.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_MagicPoint", Value=100)]
		enmValueType_MagicPoint = 100,
		/// <summary>
		/// PlaceHolder takes 199, the slot directly below MaxID. Any new value type must fall
		/// between 101 and 198.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_PlaceHolder", Value=199)]
		enmValueType_PlaceHolder = 199,
		/// <summary>
		/// MaxID sits above every listed value type. Keep every new value below 200 so this stays
		/// true for anything that uses it as a bound.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name="enmValueType_MaxID", Value=200)]
		enmValueType_MaxID = 200
	}
}

/*
 * Defines kMailType, a protobuf-net contract enum that gives each kind of mail or gift a fixed
 * integer. The Value in each ProtoEnum attribute is the number carried in messages, and it matches
 * the C# constant beside it, so casting between int and kMailType gives the same number that is
 * serialized. Each member's Name string equals its C# identifier, so ToString and the contract
 * name agree. Every value is distinct, so ToString on any declared value gives exactly one name.
 * Nothing here converts or checks values; that is left to the code that reads the messages.
 */
using ProtoBuf;

namespace com.bridano.v2.mail
{
    /// <summary>
    /// Mail types fall into numeric ranges: 0..43, then 1000s, 2000s, 3000s, 4000s and 9000s.
    /// Values are wire numbers, so new members need an unused number rather than a renumbering of
    /// existing ones.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kMailType")]
    public enum kMailType
    {
            
      /// <summary>
      /// Zero is None, so a default mail type reads as no gift type.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_None", Value=0)]
      enmGiftType_None = 0,
            
      /// <summary>
      /// From 1 through 43 every integer has a member, so casting any int in that range gives a
      /// named value.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_UserSend", Value=1)]
      enmGiftType_UserSend = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_Common", Value=2)]
      enmGiftType_Common = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_Tips", Value=3)]
      enmGiftType_Tips = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_NewZone", Value=4)]
      enmGiftType_NewZone = 4,
            
      /// <summary>
      /// Name and identifier are the same string here as everywhere in this enum. Renaming the C#
      /// member without the Name keeps the contract name but changes what ToString returns.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_CDKEY", Value=5)]
      enmGiftType_CDKEY = 5,
            
      /// <summary>
      /// BagFull (6) is presumably tied to kClientBagFullType, which only supplies names and
      /// values. Nothing in this file links the two.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_BagFull", Value=6)]
      enmGiftType_BagFull = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_Online", Value=7)]
      enmGiftType_Online = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_PeriodPay", Value=8)]
      enmGiftType_PeriodPay = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_CreatePay", Value=9)]
      enmGiftType_CreatePay = 9,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_FirstPay", Value=10)]
      enmGiftType_FirstPay = 10,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_CreateMoney", Value=11)]
      enmGiftType_CreateMoney = 11,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_FlowerRankAward", Value=12)]
      enmGiftType_FlowerRankAward = 12,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_CabinAward", Value=13)]
      enmGiftType_CabinAward = 13,
            
      /// <summary>
      /// Fourteen sits in the middle of the dense run. Its value can't be reused or moved without
      /// changing what existing messages with 14 decode to.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_Bottle", Value=14)]
      enmGiftType_Bottle = 14,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_FinishShip", Value=15)]
      enmGiftType_FinishShip = 15,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_RobShip", Value=16)]
      enmGiftType_RobShip = 16,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_AssistShip", Value=17)]
      enmGiftType_AssistShip = 17,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GangWeekActive", Value=18)]
      enmGiftType_GangWeekActive = 18,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_RankAward", Value=19)]
      enmGiftType_RankAward = 19,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_WorldBossRankAward", Value=20)]
      enmGiftType_WorldBossRankAward = 20,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_WorldBossKillAward", Value=21)]
      enmGiftType_WorldBossKillAward = 21,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_PKMatchRankAward", Value=22)]
      enmGiftType_PKMatchRankAward = 22,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_FBGift", Value=23)]
      enmGiftType_FBGift = 23,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_AnswerCopyAward", Value=24)]
      enmGiftType_AnswerCopyAward = 24,
            
      /// <summary>
      /// The enmGiftType_ prefix also keeps this identifier legal. A C# name can't begin with a
      /// digit, so dropping the prefix from 100FloorCopyAward or 100MeterCopyAward would not
      /// compile.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_100FloorCopyAward", Value=25)]
      enmGiftType_100FloorCopyAward = 25,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_WorldBossHurtAward", Value=26)]
      enmGiftType_WorldBossHurtAward = 26,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_XiuXingPassAward", Value=27)]
      enmGiftType_XiuXingPassAward = 27,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_FinishTravel", Value=28)]
      enmGiftType_FinishTravel = 28,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_RobShipTravel", Value=29)]
      enmGiftType_RobShipTravel = 29,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GiftBox", Value=30)]
      enmGiftType_GiftBox = 30,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_PKMatchRankFirstAward", Value=31)]
      enmGiftType_PKMatchRankFirstAward = 31,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_100MeterCopyAward", Value=32)]
      enmGiftType_100MeterCopyAward = 32,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GangBossHurtAward", Value=33)]
      enmGiftType_GangBossHurtAward = 33,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GangBossRankAward", Value=34)]
      enmGiftType_GangBossRankAward = 34,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GangBossKillAward", Value=35)]
      enmGiftType_GangBossKillAward = 35,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_CampusActivityAward", Value=36)]
      enmGiftType_CampusActivityAward = 36,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_PKScoreRankAward", Value=37)]
      enmGiftType_PKScoreRankAward = 37,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_PKScoreLevelAward", Value=38)]
      enmGiftType_PKScoreLevelAward = 38,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_PKSingleScoreRankAward", Value=39)]
      enmGiftType_PKSingleScoreRankAward = 39,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_PKSingleScoreLevelAward", Value=40)]
      enmGiftType_PKSingleScoreLevelAward = 40,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GangBossLevelUpAward", Value=41)]
      enmGiftType_GangBossLevelUpAward = 41,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GangContestRankAward", Value=42)]
      enmGiftType_GangContestRankAward = 42,
            
      /// <summary>
      /// Forty-three ends the dense run. Numbers 44 through 999 have no member here, so a new
      /// member placed in this run would take 44.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GangContestScoreAward", Value=43)]
      enmGiftType_GangContestScoreAward = 43,
            
      /// <summary>
      /// Values jump from 43 to 1000 here. Code that treats mail types as a dense 0..N range, such
      /// as arrays indexed by type, would not cover these members.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_Refund", Value=1000)]
      enmGiftType_Refund = 1000,
            
      /// <summary>
      /// The 1000 block holds only 1000 and 1001. A cast of 1002 gives an unnamed value, and
      /// Enum.IsDefined returns false for it.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GM", Value=1001)]
      enmGiftType_GM = 1001,
            
      /// <summary>
      /// 4000 and 4001 are declared before the 2000 range. Declaration order does not follow value
      /// order, so sorting or iterating by value differs from reading top to bottom.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_VIPGift", Value=4000)]
      enmGiftType_VIPGift = 4000,
            
      /// <summary>
      /// Only 4000 and 4001 exist in the 4000 block.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_KaifuActMailType", Value=4001)]
      enmGiftType_KaifuActMailType = 4001,
            
      /// <summary>
      /// Enum.GetValues sorts by value, not declaration order, so PayGift (2000) comes before
      /// VIPGift (4000) there even though it is declared after it.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_PayGift", Value=2000)]
      enmGiftType_PayGift = 2000,
        
      /// <summary>
      ///  等级礼包
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_LevelGift", Value=2001)]
      enmGiftType_LevelGift = 2001,
      
      /// <summary>
      /// 周循环
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_LoopPay", Value=2002)]
      enmGiftType_LoopPay = 2002,

      /// <summary>
      /// The 3000 block has just two members, 3000 and 3001. A value such as 3002 has no name here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_RushAward", Value=3000)]
      enmGiftType_RushAward = 3000,

      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_RushAwardPerson", Value=3001)]
      enmGiftType_RushAwardPerson = 3001,

      /// <summary>
      /// The 9000s block has a gap: 9007 is followed by 9010, so 9008 and 9009 are unused here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_YellowLevel", Value=9000)]
      enmGiftType_YellowLevel = 9000,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_YellowDaily", Value=9001)]
      enmGiftType_YellowDaily = 9001,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_YearYellowDaily", Value=9002)]
      enmGiftType_YearYellowDaily = 9002,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_YellowNewbie", Value=9003)]
      enmGiftType_YellowNewbie = 9003,

      /// <summary>
      /// 9004 through 9006 continue the 9000 run without a break, and the run ends at 9007.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GameWeekFruitAward", Value=9004)]
      enmGiftType_GameWeekFruitAward = 9004,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GameWeekRunAward", Value=9005)]
      enmGiftType_GameWeekRunAward = 9005,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_GameWeekBounceAward", Value=9006)]
      enmGiftType_GameWeekBounceAward = 9006,

      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_WorldBossDamageAward", Value=9007)]
      enmGiftType_WorldBossDamageAward = 9007,

      /// <summary>
      /// After the gap, 9010 through 9014 run without a break.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_BossKiller", Value=9010)]
      enmGiftType_BossKiller = 9010,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_BossRank", Value=9011)]
      enmGiftType_BossRank = 9011,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_NewTowerRankAward", Value=9012)]
      enmGiftType_NewTowerRankAward = 9012,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_XyMatchRankAward", Value=9013)]
      enmGiftType_XyMatchRankAward = 9013,
            
      /// <summary>
      /// 9014 is the last member with the enmGiftType_ prefix. Later members start with Mail_, so
      /// code that picks mail types by name prefix would miss them.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_XyMatchBetAward", Value=9014)]
      enmGiftType_XyMatchBetAward = 9014,
      // Members the callers use that the first commit lacks (numbers follow the existing ones).
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_PokerBottle", Value=9015)]
      Mail_PokerBottle = 9015,
      /// <summary>
      /// The Mail_ members skip 9016. Casting 9016 gives a kMailType whose ToString is "9016",
      /// because no member has that value.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_Rise", Value=9017)]
      Mail_Rise = 9017,
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_GameExpLogout", Value=9018)]
      Mail_GameExpLogout = 9018,
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_SignAward", Value=9019)]
      Mail_SignAward = 9019,
      /// <summary>
      /// 9019 through 9022 are consecutive, so this part of the 9000s has no gap.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_TeamAward", Value=9020)]
      Mail_TeamAward = 9020,
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_LvAward", Value=9021)]
      Mail_LvAward = 9021,
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_WingAward", Value=9022)]
      Mail_WingAward = 9022,
      /// <summary>
      /// 9023 is skipped before this member, and it has no name here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_GuildFightAward", Value=9024)]
      Mail_GuildFightAward = 9024,
      /// <summary>
      /// 9025 is skipped before this member, and 9027 through 9029 after it. Each of those casts to
      /// an unnamed value.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_ExchangeAward", Value=9026)]
      Mail_ExchangeAward = 9026,
      /// <summary>
      /// 9030 through 9035 run without a break up to the end of the enum.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_GuildLvAward", Value=9030)]
      Mail_GuildLvAward = 9030,
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_GuildJoinOutTimedAward", Value=9031)]
      Mail_GuildJoinOutTimedAward = 9031,
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_CornucopiaBreakEggAward", Value=9032)]
      Mail_CornucopiaBreakEggAward = 9032,
      /// <summary>
      /// Names in this stretch come straight from the identifiers, LegionBattleKill for 9033 for
      /// example. The number, not the name, is what a message carries.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_LegionBattleKill", Value=9033)]
      Mail_LegionBattleKill = 9033,
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_GotoZhaoHui", Value=9034)]
      Mail_GotoZhaoHui = 9034,
      /// <summary>
      /// 9035 is the highest value in the enum. A new member needs a number that no member here
      /// uses, above 9035 or in one of the gaps. Reusing a number would give two names for one
      /// value, and ToString would no longer give a single unambiguous name.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Mail_ChangJiangChang", Value=9035)]
      Mail_ChangJiangChang = 9035,
    }
}

/*
 * Defines kDayLimitType, a protobuf-net enum of 99 day-limit types whose values run from 0 to 98
 * with no gaps and no repeats. Each member's ProtoEnum Value is the integer written when a field
 * of this type is serialized, and it equals the member's C# value, sometimes written in decimal
 * and sometimes in hex. The binary protobuf format sends only the number, so both ends must agree
 * on every value. Member names can differ between programs without changing the encoded bytes.
 */
namespace com.bridano.v2.enm
{
    using ProtoBuf;


    /// <summary>
    /// Members use C#'s default int underlying type; the largest value is 98 and the next unused
    /// number is 99.
    /// </summary>
    [ProtoContract(Name="kDayLimitType")]
    public enum kDayLimitType
    {
        /// <summary>
        /// None is 0, which is default(kDayLimitType), so a field or variable of this type that is
        /// never assigned holds None rather than a counter type.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_None", Value=0)]
        enmDayLimitType_None = 0,
        /// <summary>
        /// Values 1 to 15 are decimal in both the attribute and the member; later members mix
        /// decimal and hex forms of the same number.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_EnergyBuyTimes", Value=1)]
        enmDayLimitType_EnergyBuyTimes = 1,
        [ProtoEnum(Name="enmDayLimitType_TeamDayDoneTimes", Value=2)]
        enmDayLimitType_TeamDayDoneTimes = 2,
        [ProtoEnum(Name="enmDayLimitType_CoinBuyTimes", Value=3)]
        enmDayLimitType_CoinBuyTimes = 3,
        [ProtoEnum(Name="enmDayLimitType_MailCount", Value=4)]
        enmDayLimitType_MailCount = 4,
        /// <summary>
        /// CrossMatchPK (5) is followed by CrossMatchPKBuy (6), and PKMatchTimes (13) by
        /// BuyPKMatchTimes (14), keeping each plain and buy pair adjacent.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_CrossMatchPK", Value=5)]
        enmDayLimitType_CrossMatchPK = 5,
        [ProtoEnum(Name="enmDayLimitType_CrossMatchPKBuy", Value=6)]
        enmDayLimitType_CrossMatchPKBuy = 6,
        [ProtoEnum(Name="enmDayLimitType_CrossPKRankAward", Value=7)]
        enmDayLimitType_CrossPKRankAward = 7,
        [ProtoEnum(Name="enmDayLimitType_NewTowerGambleTimes", Value=8)]
        enmDayLimitType_NewTowerGambleTimes = 8,
        [ProtoEnum(Name="enmDayLimitType_NewTowerPassHistMaxLayerTims", Value=9)]
        enmDayLimitType_NewTowerPassHistMaxLayerTims = 9,
        [ProtoEnum(Name="enmDayLimitType_DedicateCount", Value=10)]
        enmDayLimitType_DedicateCount = 10,
        [ProtoEnum(Name="enmDayLimitType_BuyAoyiCount", Value=11)]
        enmDayLimitType_BuyAoyiCount = 11,
        [ProtoEnum(Name="enmDayLimitType_ChatTimes", Value=12)]
        enmDayLimitType_ChatTimes = 12,
        [ProtoEnum(Name="enmDayLimitType_PKMatchTimes", Value=13)]
        enmDayLimitType_PKMatchTimes = 13,
        [ProtoEnum(Name="enmDayLimitType_BuyPKMatchTimes", Value=14)]
        enmDayLimitType_BuyPKMatchTimes = 14,
        [ProtoEnum(Name="enmDayLimitType_PkMatchShopRefreshCount", Value=15)]
        enmDayLimitType_PkMatchShopRefreshCount = 15,
        /// <summary>
        /// The member is written 0x10 while the attribute says 16; these are the same number, and
        /// whichever form each side uses, the two must stay equal when edited, as must 0x13 and 19
        /// a few members on.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_ExpCopyTimes", Value=16)]
        enmDayLimitType_ExpCopyTimes = 0x10,
        [ProtoEnum(Name="enmDayLimitType_GoldCopyTimes", Value=17)]
        enmDayLimitType_GoldCopyTimes = 0x11,
        [ProtoEnum(Name="enmDayLimitType_PreDayLoginGiftCount", Value=18)]
        enmDayLimitType_PreDayLoginGiftCount = 0x12,
        [ProtoEnum(Name="enmDayLimitType_CampusGameCount", Value=0x13)]
        enmDayLimitType_CampusGameCount = 0x13,
        /// <summary>
        /// EliteCopyCount is 20 and BuyEliteCopyCount 21, but ResetEliteCopyCount is 40; likewise
        /// CampusGameCount is 19 while BuyCampusGameCount is 39, so related values are not always
        /// adjacent.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_EliteCopyCount", Value=20)]
        enmDayLimitType_EliteCopyCount = 20,
        [ProtoEnum(Name="enmDayLimitType_BuyEliteCopyCount", Value=0x15)]
        enmDayLimitType_BuyEliteCopyCount = 0x15,
        [ProtoEnum(Name="enmDayLimitType_PetFullDegree", Value=0x16)]
        enmDayLimitType_PetFullDegree = 0x16,
        /// <summary>
        /// Shop refresh counters are spread over 15, 23 to 27, 34, 51 to 55 and 77, so no single
        /// range covers them.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_CampusShopRefreshCount", Value=0x17)]
        enmDayLimitType_CampusShopRefreshCount = 0x17,
        [ProtoEnum(Name="enmDayLimitType_ExpedtitonShopRefreshCount", Value=0x18)]
        enmDayLimitType_ExpedtitonShopRefreshCount = 0x18,
        [ProtoEnum(Name="enmDayLimitType_AvatarShopRefreshCount", Value=0x19)]
        enmDayLimitType_AvatarShopRefreshCount = 0x19,
        [ProtoEnum(Name="enmDayLimitType_RiskerShopRefreshCount", Value=0x1a)]
        enmDayLimitType_RiskerShopRefreshCount = 0x1a,
        [ProtoEnum(Name="enmDayLimitType_DiamondShopRefreshCount", Value=0x1b)]
        enmDayLimitType_DiamondShopRefreshCount = 0x1b,
        /// <summary>
        /// ResetWantedTaskCount 28, FinishWantedTaskCount 29 and BuyWantedWantedTaskCount 30 are
        /// consecutive, as are ResetRoutineTaskCount 35 and FinishRoutineTaskCount 36 further on.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_ResetWantedTaskCount", Value=0x1c)]
        enmDayLimitType_ResetWantedTaskCount = 0x1c,
        [ProtoEnum(Name="enmDayLimitType_FinishWantedTaskCount", Value=0x1d)]
        enmDayLimitType_FinishWantedTaskCount = 0x1d,
        [ProtoEnum(Name="enmDayLimitType_BuyWantedWantedTaskCount", Value=30)]
        enmDayLimitType_BuyWantedWantedTaskCount = 30,
        /// <summary>
        /// GangDonate1 to GangDonate3 are 31 to 33, so suffix n gives 30 + n, for example
        /// GangDonate2 is 32; GangDonateTotle sits apart at 59.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_GangDonate1", Value=0x1f)]
        enmDayLimitType_GangDonate1 = 0x1f,
        [ProtoEnum(Name="enmDayLimitType_GangDonate2", Value=0x20)]
        enmDayLimitType_GangDonate2 = 0x20,
        [ProtoEnum(Name="enmDayLimitType_GangDonate3", Value=0x21)]
        enmDayLimitType_GangDonate3 = 0x21,
        [ProtoEnum(Name="enmDayLimitType_GangBussinessShopRefreshCount", Value=0x22)]
        enmDayLimitType_GangBussinessShopRefreshCount = 0x22,
        [ProtoEnum(Name="enmDayLimitType_ResetRoutineTaskCount", Value=0x23)]
        enmDayLimitType_ResetRoutineTaskCount = 0x23,
        [ProtoEnum(Name="enmDayLimitType_FinishRoutineTaskCount", Value=0x24)]
        enmDayLimitType_FinishRoutineTaskCount = 0x24,
        [ProtoEnum(Name="enmDayLimitType_ResetSecretCopyCount", Value=0x25)]
        enmDayLimitType_ResetSecretCopyCount = 0x25,
        [ProtoEnum(Name="enmDayLimitType_OneKeyFinisSecretCopyCount", Value=0x26)]
        enmDayLimitType_OneKeyFinisSecretCopyCount = 0x26,
        [ProtoEnum(Name="enmDayLimitType_BuyCampusGameCount", Value=0x27)]
        enmDayLimitType_BuyCampusGameCount = 0x27,
        [ProtoEnum(Name="enmDayLimitType_ResetEliteCopyCount", Value=40)]
        enmDayLimitType_ResetEliteCopyCount = 40,
        [ProtoEnum(Name="enmDayLimitType_BuyMagicCount", Value=0x29)]
        enmDayLimitType_BuyMagicCount = 0x29,
        [ProtoEnum(Name="enmDayLimitType_BottleCount", Value=0x2a)]
        enmDayLimitType_BottleCount = 0x2a,
        [ProtoEnum(Name="enmDayLimitType_BottlePickCount", Value=0x2b)]
        enmDayLimitType_BottlePickCount = 0x2b,
        /// <summary>
        /// ShipCount, ShipRobCount and ShipAssitCount take 44 to 46, while ShipRobTravelCount is
        /// 69, next to TravelCount at 68.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_ShipCount", Value=0x2c)]
        enmDayLimitType_ShipCount = 0x2c,
        [ProtoEnum(Name="enmDayLimitType_ShipRobCount", Value=0x2d)]
        enmDayLimitType_ShipRobCount = 0x2d,
        [ProtoEnum(Name="enmDayLimitType_ShipAssitCount", Value=0x2e)]
        enmDayLimitType_ShipAssitCount = 0x2e,
        [ProtoEnum(Name="enmDayLimitType_TeamPVECount", Value=0x2f)]
        enmDayLimitType_TeamPVECount = 0x2f,
        [ProtoEnum(Name="enmDayLimitType_TeamPVEBuyCount", Value=0x30)]
        enmDayLimitType_TeamPVEBuyCount = 0x30,
        /// <summary>
        /// PetGamble1FreeCount is 49 and PetGamble2FreeCount 50, following suffix order.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_PetGamble1FreeCount", Value=0x31)]
        enmDayLimitType_PetGamble1FreeCount = 0x31,
        [ProtoEnum(Name="enmDayLimitType_PetGamble2FreeCount", Value=50)]
        enmDayLimitType_PetGamble2FreeCount = 50,
        /// <summary>
        /// The numbered variants 8 to 12 take 51 to 55 (0x33 to 0x37), so suffix n maps to 43 + n,
        /// for example 10 to 53; suffixes 1 to 7 have no member, and the unnumbered
        /// PkMatchShopRefreshCount is 15.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_PkMatchShopRefreshCount8", Value=0x33)]
        enmDayLimitType_PkMatchShopRefreshCount8 = 0x33,
        [ProtoEnum(Name="enmDayLimitType_PkMatchShopRefreshCount9", Value=0x34)]
        enmDayLimitType_PkMatchShopRefreshCount9 = 0x34,
        [ProtoEnum(Name="enmDayLimitType_PkMatchShopRefreshCount10", Value=0x35)]
        enmDayLimitType_PkMatchShopRefreshCount10 = 0x35,
        [ProtoEnum(Name="enmDayLimitType_PkMatchShopRefreshCount11", Value=0x36)]
        enmDayLimitType_PkMatchShopRefreshCount11 = 0x36,
        [ProtoEnum(Name="enmDayLimitType_PkMatchShopRefreshCount12", Value=0x37)]
        enmDayLimitType_PkMatchShopRefreshCount12 = 0x37,
        /// <summary>
        /// DayCopy1 to DayCopy3 are 56 to 58 and BuyDayCopy1 to BuyDayCopy3 are 65 to 67, so each
        /// buy value is its DayCopy value plus 9, for example DayCopy2 57 and BuyDayCopy2 66.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_DayCopy1", Value=0x38)]
        enmDayLimitType_DayCopy1 = 0x38,
        [ProtoEnum(Name="enmDayLimitType_DayCopy2", Value=0x39)]
        enmDayLimitType_DayCopy2 = 0x39,
        [ProtoEnum(Name="enmDayLimitType_DayCopy3", Value=0x3a)]
        enmDayLimitType_DayCopy3 = 0x3a,
        [ProtoEnum(Name="enmDayLimitType_GangDonateTotle", Value=0x3b)]
        enmDayLimitType_GangDonateTotle = 0x3b,
        [ProtoEnum(Name="enmDayLimitType_GangTaskResetCount", Value=60)]
        enmDayLimitType_GangTaskResetCount = 60,
        [ProtoEnum(Name="enmDayLimitType_GangTaskCount", Value=0x3d)]
        enmDayLimitType_GangTaskCount = 0x3d,
        [ProtoEnum(Name="enmDayLimitType_BuyCoinCount", Value=0x3e)]
        enmDayLimitType_BuyCoinCount = 0x3e,
        [ProtoEnum(Name="enmDayLimitType_BeDedicateCount", Value=0x3f)]
        enmDayLimitType_BeDedicateCount = 0x3f,
        [ProtoEnum(Name="enmDayLimitType_PetStarReset4Server", Value=0x40)]
        enmDayLimitType_PetStarReset4Server = 0x40,
        [ProtoEnum(Name="enmDayLimitType_BuyDayCopy1", Value=0x41)]
        enmDayLimitType_BuyDayCopy1 = 0x41,
        [ProtoEnum(Name="enmDayLimitType_BuyDayCopy2", Value=0x42)]
        enmDayLimitType_BuyDayCopy2 = 0x42,
        [ProtoEnum(Name="enmDayLimitType_BuyDayCopy3", Value=0x43)]
        enmDayLimitType_BuyDayCopy3 = 0x43,
        [ProtoEnum(Name="enmDayLimitType_TravelCount", Value=0x44)]
        enmDayLimitType_TravelCount = 0x44,
        [ProtoEnum(Name="enmDayLimitType_ShipRobTravelCount", Value=0x45)]
        enmDayLimitType_ShipRobTravelCount = 0x45,
        /// <summary>
        /// RefreshPetCopyCount is 70 and GoldRefreshPetCopyCount 71, while PetCopyFightCount is 75
        /// (0x4b).
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_RefreshPetCopyCount", Value=70)]
        enmDayLimitType_RefreshPetCopyCount = 70,
        [ProtoEnum(Name="enmDayLimitType_GoldRefreshPetCopyCount", Value=0x47)]
        enmDayLimitType_GoldRefreshPetCopyCount = 0x47,
        [ProtoEnum(Name="enmDayLimitType_WineBuyCount", Value=0x48)]
        enmDayLimitType_WineBuyCount = 0x48,
        [ProtoEnum(Name="enmDayLimitType_WeaponCopyFreeReviveCount", Value=0x49)]
        enmDayLimitType_WeaponCopyFreeReviveCount = 0x49,
        [ProtoEnum(Name="enmDayLimitType_WeaponCopyFreeFightCount", Value=0x4a)]
        enmDayLimitType_WeaponCopyFreeFightCount = 0x4a,
        [ProtoEnum(Name="enmDayLimitType_PetCopyFightCount", Value=0x4b)]
        enmDayLimitType_PetCopyFightCount = 0x4b,
        [ProtoEnum(Name="enmDayLimitType_RobBuyCount", Value=0x4c)]
        enmDayLimitType_RobBuyCount = 0x4c,
        [ProtoEnum(Name="enmDayLimitType_BandShopRefreshCount", Value=0x4d)]
        enmDayLimitType_BandShopRefreshCount = 0x4d,
        [ProtoEnum(Name="enmDayLimitType_GangPirateCopyCount", Value=0x4e)]
        enmDayLimitType_GangPirateCopyCount = 0x4e,
        [ProtoEnum(Name="enmDayLimitType_DianZang", Value=0x4f)]
        enmDayLimitType_DianZang = 0x4f,
        [ProtoEnum(Name="enmDayLimitType_FreeZhuanYunCount", Value=80)]
        enmDayLimitType_FreeZhuanYunCount = 80,
        [ProtoEnum(Name="enmDayLimitType_GetZhuanYunAward", Value=0x51)]
        enmDayLimitType_GetZhuanYunAward = 0x51,
        [ProtoEnum(Name="enmDayLimitType_BuyGangPirateCopyCount", Value=0x52)]
        enmDayLimitType_BuyGangPirateCopyCount = 0x52,
        /// <summary>
        /// GangCopy1, GangCopy1Buy, GangCopy2 and GangCopy2Buy are 83 to 86, alternating plain and
        /// buy, so GangCopy n is 81 + 2n and its buy member is one higher.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_GangCopy1", Value=0x53)]
        enmDayLimitType_GangCopy1 = 0x53,
        [ProtoEnum(Name="enmDayLimitType_GangCopy1Buy", Value=0x54)]
        enmDayLimitType_GangCopy1Buy = 0x54,
        [ProtoEnum(Name="enmDayLimitType_GangCopy2", Value=0x55)]
        enmDayLimitType_GangCopy2 = 0x55,
        [ProtoEnum(Name="enmDayLimitType_GangCopy2Buy", Value=0x56)]
        enmDayLimitType_GangCopy2Buy = 0x56,
        /// <summary>
        /// Gang1Accept and Gang2Accept (87, 88) come before Energy1Accept and Energy2Accept (89,
        /// 90), each pair in suffix order.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_Gang1Accept", Value=0x57)]
        enmDayLimitType_Gang1Accept = 0x57,
        [ProtoEnum(Name="enmDayLimitType_Gang2Accept", Value=0x58)]
        enmDayLimitType_Gang2Accept = 0x58,
        [ProtoEnum(Name="enmDayLimitType_Energy1Accept", Value=0x59)]
        enmDayLimitType_Energy1Accept = 0x59,
        [ProtoEnum(Name="enmDayLimitType_Energy2Accept", Value=90)]
        enmDayLimitType_Energy2Accept = 90,
        /// <summary>
        /// RefreshBandPKScoreList (91) precedes PKScoreTimes and BuyPKScoreTimes (92, 93), and
        /// RefreshSinglePKScoreList (94) precedes SinglePKScoreTimes and BuySinglePKScoreTimes (95,
        /// 96).
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_RefreshBandPKScoreList", Value=0x5b)]
        enmDayLimitType_RefreshBandPKScoreList = 0x5b,
        [ProtoEnum(Name="enmDayLimitType_PKScoreTimes", Value=0x5c)]
        enmDayLimitType_PKScoreTimes = 0x5c,
        [ProtoEnum(Name="enmDayLimitType_BuyPKScoreTimes", Value=0x5d)]
        enmDayLimitType_BuyPKScoreTimes = 0x5d,
        [ProtoEnum(Name="enmDayLimitType_RefreshSinglePKScoreList", Value=0x5e)]
        enmDayLimitType_RefreshSinglePKScoreList = 0x5e,
        [ProtoEnum(Name="enmDayLimitType_SinglePKScoreTimes", Value=0x5f)]
        enmDayLimitType_SinglePKScoreTimes = 0x5f,
        [ProtoEnum(Name="enmDayLimitType_BuySinglePKScoreTimes", Value=0x60)]
        enmDayLimitType_BuySinglePKScoreTimes = 0x60,
        /// <summary>
        /// The identifier has digits right after the prefix, which C# accepts because the
        /// identifier as a whole begins with a letter; its value is 97.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitType_2V2PKFightCount", Value=0x61)]
        enmDayLimitType_2V2PKFightCount = 0x61,
        /// <summary>
        /// The last member, 98 (0x62), is written without the underscore after the prefix that the
        /// other 98 members have, in both the identifier and the ProtoEnum Name, so a lookup by
        /// name such as Enum.Parse must spell it exactly.
        /// </summary>
        [ProtoEnum(Name="enmDayLimitTypePvpWinCount", Value=0x62)]
        enmDayLimitTypePvpWinCount = 0x62
    }
}

/*
 * Defines kConstType, a protobuf-net enum of seven members numbered 1 to 7. Each ProtoEnum Value
 * equals the member's C# value, and that integer is what the binary protobuf encoding carries.
 */
namespace com.bridano.v2.enm
{
    using ProtoBuf;


    [ProtoContract(Name="kConstType")]
    public enum kConstType
    {
        /// <summary>
        /// No member is 0, so a field of this type that is never assigned holds a value with no
        /// name.
        /// </summary>
        [ProtoEnum(Name="enmConstType_OnlineAward", Value=1)]
        enmConstType_OnlineAward = 1,
        [ProtoEnum(Name="enmConstType_YellowLevelGift", Value=2)]
        enmConstType_YellowLevelGift = 2,
        [ProtoEnum(Name="enmConstType_YellowDailyGift", Value=3)]
        enmConstType_YellowDailyGift = 3,
        [ProtoEnum(Name="enmConstType_YellowYearDailyGift", Value=4)]
        enmConstType_YellowYearDailyGift = 4,
        [ProtoEnum(Name="enmConstType_YellowNewGift", Value=5)]
        enmConstType_YellowNewGift = 5,
        [ProtoEnum(Name="enmConstType_LoginGift", Value=6)]
        enmConstType_LoginGift = 6,
        [ProtoEnum(Name="enmConstType_GameCenterCoinType", Value=7)]
        enmConstType_GameCenterCoinType = 7
    }
}

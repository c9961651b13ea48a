/*
 * Defines kDaily, the daily-system message IDs, as nine consecutive values 9216–9224
 * (0x2400–0x2408); each ProtoEnum Value equals its C# constant and is the number a peer must send.
 */
using ProtoBuf;

/// <summary>
/// 日常系统
/// </summary>
namespace com.bridano.v2.daily
{
    ///<summary>
    /// 日常系统：消息定义
    ///</summary>
    [global::ProtoBuf.ProtoContract(Name = @"kDaily")]
    public enum kDaily
    {

        /// <summary>
        /// No value is skipped in this enum, so a new ID appended after 9224 keeps the run
        /// contiguous and stays clear of the kEncounter range starting at 9472.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageDaily_GetDailyInfo_C", Value = 9216)]
        kMessageDaily_GetDailyInfo_C = 9216,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageDaily_DailyInfoNotify_S", Value = 9217)]
        kMessageDaily_DailyInfoNotify_S = 9217,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageDaily_GetTargetAward_C", Value = 9218)]
        kMessageDaily_GetTargetAward_C = 9218,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageDaily_GetGiftAward_C", Value = 9219)]
        kMessageDaily_GetGiftAward_C = 9219,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageDaily_GetSignInData_C", Value = 9220)]
        kMessageDaily_GetSignInData_C = 9220,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageDaily_SignInDataNotify_S", Value = 9221)]
        kMessageDaily_SignInDataNotify_S = 9221,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageDaily_DrawSignInAward_C", Value = 9222)]
        kMessageDaily_DrawSignInAward_C = 9222,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageDaily_SignIn_C", Value = 9223)]
        kMessageDaily_SignIn_C = 9223,

        /// <summary>
        /// As the last member it has no trailing comma; adding a member after it needs one here.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageDaily_Retroactive_C", Value = 9224)]
        kMessageDaily_Retroactive_C = 9224
    }

}

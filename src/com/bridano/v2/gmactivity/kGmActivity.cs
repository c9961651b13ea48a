/*
 * Declares a protobuf-net enum of message identifiers from 14592 to 14625, listed in ascending
 * order. Each ProtoEnum Value matches the C# constant, so the serialized number and the in-code
 * number are the same, and the two must be kept in step when a member is added or renumbered.
 */
namespace com.bridano.v2.gmactivity
{
    /// <summary>
    /// The ProtoContract Name is the schema name protobuf-net uses for this type.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kGmActivity")]
    public enum kGmActivity
    {
            
      /// <summary>
      /// The first ten members are consecutive, from 14592 through 14601.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_GetXkActivityInfo_C", Value=14592)]
      kMessageGmActivity_GetXkActivityInfo_C = 14592,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_XkFundNotify_S", Value=14593)]
      kMessageGmActivity_XkFundNotify_S = 14593,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_SaveMoney_C", Value=14594)]
      kMessageGmActivity_SaveMoney_C = 14594,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_DrawXkFundAward_C", Value=14595)]
      kMessageGmActivity_DrawXkFundAward_C = 14595,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_XkLuckyDraw_C", Value=14596)]
      kMessageGmActivity_XkLuckyDraw_C = 14596,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_XkLuckyDrawNotify_S", Value=14597)]
      kMessageGmActivity_XkLuckyDrawNotify_S = 14597,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_GetMonthCardInfo_C", Value=14598)]
      kMessageGmActivity_GetMonthCardInfo_C = 14598,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_MonthCardInfoNotify_S", Value=14599)]
      kMessageGmActivity_MonthCardInfoNotify_S = 14599,
            
      /// <summary>
      /// C# allows casting a number outside these values to kGmActivity at run time; only the
      /// listed values have names.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_GainTodyMonthCard_C", Value=14600)]
      kMessageGmActivity_GainTodyMonthCard_C = 14600,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_GetRotateInfo_C", Value=14601)]
      kMessageGmActivity_GetRotateInfo_C = 14601,
            
      /// <summary>
      /// Numbering jumps from 14601 to 14608 here, so 14602 to 14607 have no member in this enum.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_DrawRotate_C", Value=14608)]
      kMessageGmActivity_DrawRotate_C = 14608,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_RestRotate_C", Value=14609)]
      kMessageGmActivity_RestRotate_C = 14609,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_RotateInfoNotify_S", Value=14610)]
      kMessageGmActivity_RotateInfoNotify_S = 14610,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_GetActivityInfo_C", Value=14611)]
      kMessageGmActivity_GetActivityInfo_C = 14611,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_ActivityInfoNotify_S", Value=14612)]
      kMessageGmActivity_ActivityInfoNotify_S = 14612,
            
      /// <summary>
      /// Members 14611 to 14621 follow one another without a gap.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_GetRushAwardInfo_C", Value=14613)]
      kMessageGmActivity_GetRushAwardInfo_C = 14613,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_RushAwardInfoNotify_S", Value=14614)]
      kMessageGmActivity_RushAwardInfoNotify_S = 14614,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_GetRushInfo_C", Value=14615)]
      kMessageGmActivity_GetRushInfo_C = 14615,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_RushInfoNotify_S", Value=14616)]
      kMessageGmActivity_RushInfoNotify_S = 14616,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_GetTimeTotlePay_C", Value=14617)]
      kMessageGmActivity_GetTimeTotlePay_C = 14617,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_TimeTotlePayNoti_S", Value=14618)]
      kMessageGmActivity_TimeTotlePayNoti_S = 14618,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_GetGiftInfo_C", Value=14619)]
      kMessageGmActivity_GetGiftInfo_C = 14619,
            
      /// <summary>
      /// GetGiftInfo_C and GetGiftInfo_S differ only in their suffix, which is what keeps the two
      /// identifiers and their schema names apart; their values are 14619 and 14620.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_GetGiftInfo_S", Value=14620)]
      kMessageGmActivity_GetGiftInfo_S = 14620,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_DrawGift_C", Value=14621)]
      kMessageGmActivity_DrawGift_C = 14621,
            
      /// <summary>
      /// Another gap comes before this member, because 14622 and 14623 are not declared, and 14624
      /// and 14625 close the list.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_GetPrayInfo_C", Value=14624)]
      kMessageGmActivity_GetPrayInfo_C = 14624,
            
      /// <summary>
      /// 14625 is the highest value, so a new member must take a number not listed above, inside a
      /// gap or past the end, and give its ProtoEnum the same Value.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmActivity_PrayInfoNoti_S", Value=14625)]
      kMessageGmActivity_PrayInfoNoti_S = 14625
    }
}

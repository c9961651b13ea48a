/*
 * Declares the protobuf-net enums for characters: the large kChar message-ID table, plus small
 * enums for other-info kinds, box kinds, avatar put-on/put-off operations, and avatar slots. Every
 * member gives its number explicitly, and the ProtoEnum Value repeats it, so reordering members
 * changes nothing on the wire. Renumbering, however, does change the wire format. Several enums
 * have no 0 member, so their C# default value matches no name. Where a 0 member exists, that
 * member is what an unset field holds.
 */
namespace com.bridano.v2.character
{
  [global::ProtoBuf.ProtoContract(Name=@"kChar")]
  public enum kChar
  {
    
    /// <summary>
    /// IDs fall between 4608 and 4691 but are not contiguous. The unused values are 4625, 4633,
    /// 4639, 4653 to 4655, 4660, and 4682 to 4687. Declaration order also departs from numeric
    /// order, so search the whole list before taking a number.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetCharList_C", Value=4608)]
    kMessageChar_GetCharList_C = 4608,
    /// <summary>
    /// GetCharList_C and GetCharList_S use adjacent values, 4608 and 4609. Most request/reply pairs
    /// in this table follow the same adjacent-value pattern.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetCharList_S", Value=4609)]
    kMessageChar_GetCharList_S = 4609,
    /// <summary>
    /// DeleteChar_C is 4652, which falls numerically between PrayShowItemsNoti_S (4651) and the
    /// unused 4653. Its placement here, before CreateChar, does not affect that value.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_DeleteChar_C", Value=4652)]
    kMessageChar_DeleteChar_C = 4652,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_CreateChar_C", Value=4610)]
    kMessageChar_CreateChar_C = 4610,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_CreateChar_S", Value=4611)]
    kMessageChar_CreateChar_S = 4611,
    /// <summary>
    /// CharLogin_C (4612), CharLogout_C (4613) and CharDetail_S (4614) are consecutive values.
    /// Unlike the other pairs, this run does not alternate between _C and _S.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_CharLogin_C", Value=4612)]
    kMessageChar_CharLogin_C = 4612,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_CharLogout_C", Value=4613)]
    kMessageChar_CharLogout_C = 4613,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_CharDetail_S", Value=4614)]
    kMessageChar_CharDetail_S = 4614,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetCDInfo_C", Value=4615)]
    kMessageChar_GetCDInfo_C = 4615,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_CDInfo_S", Value=4616)]
    kMessageChar_CDInfo_S = 4616,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetCharPublicInfo_C", Value=4617)]
    kMessageChar_GetCharPublicInfo_C = 4617,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_CharPublicInfo_S", Value=4618)]
    kMessageChar_CharPublicInfo_S = 4618,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_Entile_C", Value=4619)]
    kMessageChar_Entile_C = 4619,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_SysOpenNoti_S", Value=4620)]
    kMessageChar_SysOpenNoti_S = 4620,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetTimeVarList_C", Value=4621)]
    kMessageChar_GetTimeVarList_C = 4621,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_TimeVarListNoti_S", Value=4622)]
    kMessageChar_TimeVarListNoti_S = 4622,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_AwardTimeVar_C", Value=4623)]
    kMessageChar_AwardTimeVar_C = 4623,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_UpdateClientData_C", Value=4624)]
    kMessageChar_UpdateClientData_C = 4624,
    /// <summary>
    /// GetDayLimitRequest_C takes 4626, and 4625 just above it is unused.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetDayLimitRequest_C", Value=4626)]
    kMessageChar_GetDayLimitRequest_C = 4626,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_DayLimitNoti_S", Value=4627)]
    kMessageChar_DayLimitNoti_S = 4627,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_BuyEnergyRequest_C", Value=4628)]
    kMessageChar_BuyEnergyRequest_C = 4628,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_ClearCD_C", Value=4629)]
    kMessageChar_ClearCD_C = 4629,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GameLimitNoti_S", Value=4630)]
    kMessageChar_GameLimitNoti_S = 4630,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetAddictionInfo_C", Value=4631)]
    kMessageChar_GetAddictionInfo_C = 4631,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_AddictionInfoNoti_S", Value=4632)]
    kMessageChar_AddictionInfoNoti_S = 4632,
    /// <summary>
    /// GetAttrBuff_C is 4634, after the unused 4633. Its reply AttrBuffNoti_S is 4635.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetAttrBuff_C", Value=4634)]
    kMessageChar_GetAttrBuff_C = 4634,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_AttrBuffNoti_S", Value=4635)]
    kMessageChar_AttrBuffNoti_S = 4635,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetCreateNewName_C", Value=4636)]
    kMessageChar_GetCreateNewName_C = 4636,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_NewPlayerNameNoti_S", Value=4637)]
    kMessageChar_NewPlayerNameNoti_S = 4637,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_ClientCharLog_C", Value=4638)]
    kMessageChar_ClientCharLog_C = 4638,
    /// <summary>
    /// This member ends in _C even though its name contains Noti. The number, 4640, is what
    /// serializes, and 4639 just before it is unused.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_NewUserGameStepNoti_C", Value=4640)]
    kMessageChar_NewUserGameStepNoti_C = 4640,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_UpRankRequest_C", Value=4641)]
    kMessageChar_UpRankRequest_C = 4641,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_UpTalentRequest_C", Value=4642)]
    kMessageChar_UpTalentRequest_C = 4642,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_UpAmbitionRequest_C", Value=4643)]
    kMessageChar_UpAmbitionRequest_C = 4643,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_MaskAroundRequest_C", Value=4644)]
    kMessageChar_MaskAroundRequest_C = 4644,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_AvatarRequest_C", Value=4645)]
    kMessageChar_AvatarRequest_C = 4645,
    /// <summary>
    /// The pray messages form the contiguous run 4646 to 4651, made of three _C/_S pairs.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_PrayRequest_C", Value=4646)]
    kMessageChar_PrayRequest_C = 4646,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_PrayNoti_S", Value=4647)]
    kMessageChar_PrayNoti_S = 4647,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetPrayRecord_C", Value=4648)]
    kMessageChar_GetPrayRecord_C = 4648,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_PrayRecordNoti_S", Value=4649)]
    kMessageChar_PrayRecordNoti_S = 4649,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetPrayShowItems_C", Value=4650)]
    kMessageChar_GetPrayShowItems_C = 4650,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_PrayShowItemsNoti_S", Value=4651)]
    kMessageChar_PrayShowItemsNoti_S = 4651,
    /// <summary>
    /// The login-gift messages take 4656 to 4659, after the unused 4653–4655. DrawPreLoginGift_C
    /// and DrawAccLoginGift_C have no adjacent _S value.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_DrawPreLoginGift_C", Value=4656)]
    kMessageChar_DrawPreLoginGift_C = 4656,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetAccLoginGift_C", Value=4657)]
    kMessageChar_GetAccLoginGift_C = 4657,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_AccLoginGiftNoti_S", Value=4658)]
    kMessageChar_AccLoginGiftNoti_S = 4658,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_DrawAccLoginGift_C", Value=4659)]
    kMessageChar_DrawAccLoginGift_C = 4659,
    /// <summary>
    /// Conjure_C is 4661, after the unused 4660. It is followed by the list request at 4662 and the
    /// _S member at 4663.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_Conjure_C", Value=4661)]
    kMessageChar_Conjure_C = 4661,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetALLConjuredTimesList_C", Value=4662)]
    kMessageChar_GetALLConjuredTimesList_C = 4662,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_SendConjuredTime_S", Value=4663)]
    kMessageChar_SendConjuredTime_S = 4663,
    /// <summary>
    /// The box-list messages run from 4664 to 4669. UnLockBoxRequest_C and
    /// AddFinishedLeadItemRequest_C sit between the magic-box pair and the one-off-box pair.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetLockedMagicBoxList_C", Value=4664)]
    kMessageChar_GetLockedMagicBoxList_C = 4664,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_SendLockedMagicBoxList_S", Value=4665)]
    kMessageChar_SendLockedMagicBoxList_S = 4665,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_UnLockBoxRequest_C", Value=4666)]
    kMessageChar_UnLockBoxRequest_C = 4666,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_AddFinishedLeadItemRequest_C", Value=4667)]
    kMessageChar_AddFinishedLeadItemRequest_C = 4667,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetLockedOneOffBoxList_C", Value=4668)]
    kMessageChar_GetLockedOneOffBoxList_C = 4668,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_SendLockedOneOffBoxList_S", Value=4669)]
    kMessageChar_SendLockedOneOffBoxList_S = 4669,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_SendCharAtrr_S", Value=4670)]
    kMessageChar_SendCharAtrr_S = 4670,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetCanCanDrawPeriodEnergyInfo_C", Value=4671)]
    kMessageChar_GetCanCanDrawPeriodEnergyInfo_C = 4671,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_SendCanDrawPeriodEnergyInfo_S", Value=4672)]
    kMessageChar_SendCanDrawPeriodEnergyInfo_S = 4672,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_DrawPeriodEnergy_C", Value=4673)]
    kMessageChar_DrawPeriodEnergy_C = 4673,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_BuyMagic_C", Value=4674)]
    kMessageChar_BuyMagic_C = 4674,
    /// <summary>
    /// Five knowledge _C members, 4675 to 4679, are followed by a single Knowledge_S at 4680.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_GetKnowledge_C", Value=4675)]
    kMessageChar_GetKnowledge_C = 4675,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_LevelUpKnowledge_C", Value=4676)]
    kMessageChar_LevelUpKnowledge_C = 4676,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_FosterKnowledge_C", Value=4677)]
    kMessageChar_FosterKnowledge_C = 4677,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_SaveFosterKnowledge_C", Value=4678)]
    kMessageChar_SaveFosterKnowledge_C = 4678,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_RankUpKnowledge_C", Value=4679)]
    kMessageChar_RankUpKnowledge_C = 4679,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_Knowledge_S", Value=4680)]
    kMessageChar_Knowledge_S = 4680,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_BuyCoin_C", Value=4681)]
    kMessageChar_BuyCoin_C = 4681,
    /// <summary>
    /// FT_Login_C and FT_Login_S (4688 and 4689) come after the unused 4682–4687. The wine messages
    /// take 4690 and 4691, the highest values in the table.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_FT_Login_C", Value=4688)]
    kMessageChar_FT_Login_C = 4688,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_FT_Login_S", Value=4689)]
    kMessageChar_FT_Login_S = 4689,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_BuyWineRequest_C", Value=4690)]
    kMessageChar_BuyWineRequest_C = 4690,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageChar_DrawWineReq_C", Value=4691)]
    kMessageChar_DrawWineReq_C = 4691
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"kOtherInfoType")]
  public enum kOtherInfoType
  {
    
    /// <summary>
    /// The only member is 1, so default(kOtherInfoType) is an unnamed 0.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kOtherInfoType_DianZanPowerRank", Value=1)]
    kOtherInfoType_DianZanPowerRank = 1
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"kBoxType")]
  public enum kBoxType
  {
    
    /// <summary>
    /// The values run 1 to 3 with no 0 member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"enmBoxType_Magic", Value=1)]
    enmBoxType_Magic = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"enmBoxType_Common", Value=2)]
    enmBoxType_Common = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"enmBoxType_OneOff", Value=3)]
    enmBoxType_OneOff = 3
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"kAvatarOperateType")]
  public enum kAvatarOperateType
  {
    
    /// <summary>
    /// PutOn is 0, so an unset kAvatarOperateType reads as PutOn, not PutOff.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"enmAvatarOperateType_PutOn", Value=0)]
    enmAvatarOperateType_PutOn = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"enmAvatarOperateType_PutOff", Value=1)]
    enmAvatarOperateType_PutOff = 1
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"kAvatarType")]
  public enum kAvatarType
  {
    
    /// <summary>
    /// The values run contiguously from 1 to 7 with no 0 member, so default(kAvatarType) names no
    /// slot.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"enmAvatar_Suit", Value=1)]
    enmAvatar_Suit = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"enmAvatar_Boat", Value=2)]
    enmAvatar_Boat = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"enmAvatar_Car", Value=3)]
    enmAvatar_Car = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"enmAvatar_Fly", Value=4)]
    enmAvatar_Fly = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"enmAvatar_DaiJi", Value=5)]
    enmAvatar_DaiJi = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"enmAvatar_XiuXian", Value=6)]
    enmAvatar_XiuXian = 6,
    // Members the callers use that the first commit lacks (numbers follow the existing ones).
    [global::ProtoBuf.ProtoEnum(Name=@"ITEM_WEAPON", Value=7)]
    ITEM_WEAPON = 7
  }
  
}

/*
 * Declares one protobuf-net enum of message identifiers whose values run from 12288 to 12360 with
 * gaps, and each ProtoEnum Value repeats the C# constant so the serialized number and the in-code
 * number agree. Members with the kMessageGmPhp, kMessageGmPhpMail, kMessageFtsdk, kMessage1sdk and
 * kMessagePhpSdk prefixes all share this one numeric space, so every value must stay distinct
 * across all of them.
 */
namespace com.bridano.v2.gm
{
    /// <summary>
    /// The ProtoContract Name and each ProtoEnum Name are the names protobuf-net uses for the type
    /// and its members; renaming a C# identifier alone leaves them unchanged, while editing a Name
    /// string changes that schema name.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kGmPhp")]
    public enum kGmPhp
    {
            
      /// <summary>
      /// Members 12288 through 12304 are consecutive, while 12305 and 12307 have no member in this
      /// enum.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_GetCharID_C", Value=12288)]
      kMessageGmPhp_GetCharID_C = 12288,
            
      /// <summary>
      /// C# allows any int to be cast to kGmPhp, even a number no member carries, so Enum.IsDefined
      /// is the way to test a received number against this list.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_CharIDNotify_S", Value=12289)]
      kMessageGmPhp_CharIDNotify_S = 12289,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_GetCharList_C", Value=12290)]
      kMessageGmPhp_GetCharList_C = 12290,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_CharListNotify_S", Value=12291)]
      kMessageGmPhp_CharListNotify_S = 12291,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_GetCharInfo_C", Value=12292)]
      kMessageGmPhp_GetCharInfo_C = 12292,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_CharInfoNotify_S", Value=12293)]
      kMessageGmPhp_CharInfoNotify_S = 12293,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_SetCharAttr_C", Value=12294)]
      kMessageGmPhp_SetCharAttr_C = 12294,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_GetItemList_C", Value=12295)]
      kMessageGmPhp_GetItemList_C = 12295,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_ItemListNotify_S", Value=12296)]
      kMessageGmPhp_ItemListNotify_S = 12296,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_SetItemAttr_C", Value=12297)]
      kMessageGmPhp_SetItemAttr_C = 12297,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_SetGmBan_C", Value=12298)]
      kMessageGmPhp_SetGmBan_C = 12298,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_GetServerInfo_C", Value=12299)]
      kMessageGmPhp_GetServerInfo_C = 12299,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_ServerInfoNoitfy_S", Value=12300)]
      kMessageGmPhp_ServerInfoNoitfy_S = 12300,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_SendSystemNotice_C", Value=12301)]
      kMessageGmPhp_SendSystemNotice_C = 12301,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_SendMail_C", Value=12302)]
      kMessageGmPhp_SendMail_C = 12302,
            
      /// <summary>
      /// This member uses the kMessageGmPhpMail prefix but continues the same consecutive run,
      /// taking 12303 right after 12302.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhpMail_SendSysMail_C", Value=12303)]
      kMessageGmPhpMail_SendSysMail_C = 12303,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_ClearSystemNotice_C", Value=12304)]
      kMessageGmPhp_ClearSystemNotice_C = 12304,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_SelectQuestStatus_C", Value=12308)]
      kMessageGmPhp_SelectQuestStatus_C = 12308,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_SelectQuestStatusNotify_S", Value=12309)]
      kMessageGmPhp_SelectQuestStatusNotify_S = 12309,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_GetHorseInfoReq_C", Value=12310)]
      kMessageGmPhp_GetHorseInfoReq_C = 12310,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_HorseInfoNoti_S", Value=12311)]
      kMessageGmPhp_HorseInfoNoti_S = 12311,
            
      /// <summary>
      /// 12318 follows directly after 12311, so 12312 to 12317 and 12319 have no member here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_RefundMailReq_C", Value=12318)]
      kMessageGmPhp_RefundMailReq_C = 12318,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_UpdateSystemNotice_C", Value=12321)]
      kMessageGmPhp_UpdateSystemNotice_C = 12321,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_DeleteSystemNotice_C", Value=12322)]
      kMessageGmPhp_DeleteSystemNotice_C = 12322,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_GetSystemNoticeListReq_C", Value=12323)]
      kMessageGmPhp_GetSystemNoticeListReq_C = 12323,
            
      /// <summary>
      /// 12320 is declared after 12323, and the next member, 12306, comes after that, so
      /// declaration order is not numeric order here; check the whole list for a clash before
      /// adding a value.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_SystemNoticeListNoti_S", Value=12320)]
      kMessageGmPhp_SystemNoticeListNoti_S = 12320,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_QuerySystemNotice_S", Value=12306)]
      kMessageGmPhp_QuerySystemNotice_S = 12306,
            
      /// <summary>
      /// From 12324 the order is ascending again through 12326.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_AddGiftBox_C", Value=12324)]
      kMessageGmPhp_AddGiftBox_C = 12324,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_RemoveGiftBox_C", Value=12325)]
      kMessageGmPhp_RemoveGiftBox_C = 12325,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_SendGiftBoxAward_C", Value=12326)]
      kMessageGmPhp_SendGiftBoxAward_C = 12326,
            
      /// <summary>
      /// The kMessageFtsdk members start at 12336, leaving 12327 to 12335 unused here, and together
      /// with the kMessage1sdk member they fill 12336 to 12344 without a gap.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageFtsdk_CheckLoginNoity_C", Value=12336)]
      kMessageFtsdk_CheckLoginNoity_C = 12336,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageFtsdk_PostMessage_S", Value=12337)]
      kMessageFtsdk_PostMessage_S = 12337,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageFtsdk_PayCallback_C", Value=12338)]
      kMessageFtsdk_PayCallback_C = 12338,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageFtsdk_GetCharList_C", Value=12339)]
      kMessageFtsdk_GetCharList_C = 12339,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageFtsdk_FBGiftRequest_C", Value=12340)]
      kMessageFtsdk_FBGiftRequest_C = 12340,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageFtsdk_PayCallbackNoity_S", Value=12341)]
      kMessageFtsdk_PayCallbackNoity_S = 12341,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageFtsdk_GetCharListNoity_S", Value=12342)]
      kMessageFtsdk_GetCharListNoity_S = 12342,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageFtsdk_FBGiftNoity_S", Value=12343)]
      kMessageFtsdk_FBGiftNoity_S = 12343,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessage1sdk_PayCallback_C", Value=12344)]
      kMessage1sdk_PayCallback_C = 12344,
            
      /// <summary>
      /// The kMessagePhpSdk members begin at 12352, so 12345 to 12351 are not declared in this
      /// enum.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePhpSdkVivo_Login_C", Value=12352)]
      kMessagePhpSdkVivo_Login_C = 12352,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePhpSdkVivo_PayPush_C", Value=12353)]
      kMessagePhpSdkVivo_PayPush_C = 12353,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePhpSdkVivo_PayResult_C", Value=12354)]
      kMessagePhpSdkVivo_PayResult_C = 12354,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePhpSdkMi_Pay_C", Value=12355)]
      kMessagePhpSdkMi_Pay_C = 12355,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePhpSdkCommon_Pay_C", Value=12356)]
      kMessagePhpSdkCommon_Pay_C = 12356,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePhpSdkCommon_Login_C", Value=12357)]
      kMessagePhpSdkCommon_Login_C = 12357,
            
      /// <summary>
      /// The last three members, 12358 to 12360, mix the kMessageGmPhp and kMessagePhpSdkCommon
      /// prefixes in one run, and 12360 is the largest value in the enum.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_GmOp_C", Value=12358)]
      kMessageGmPhp_GmOp_C = 12358,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGmPhp_ForbitAccount_C", Value=12359)]
      kMessageGmPhp_ForbitAccount_C = 12359,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePhpSdkCommon_AddAttr_C", Value=12360)]
      kMessagePhpSdkCommon_AddAttr_C = 12360
    }
}

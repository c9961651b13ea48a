/*
 * Assigns the mail message ids as a protobuf-net enum, one contiguous block from 6400 to 6415.
 * Names end in _C, _S or _CS. Several _C members are followed by an _S member one higher, as
 * GetKaifuAwardStatusList_C 6406 and KaifuAwardStatusNoti_S 6407.
 */
using ProtoBuf;

namespace com.bridano.v2.mail
{
    [global::ProtoBuf.ProtoContract(Name=@"kMail")]
    public enum kMail
    {
            
      /// <summary>
      /// 6400 is 0x1900 and the last id, 6415, is 0x190F. The sixteen members fill that span
      /// exactly, so the next free id, 6416, falls outside it.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_SendMail_C", Value=6400)]
      kMessageMail_SendMail_C = 6400,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_ReadMail_C", Value=6401)]
      kMessageMail_ReadMail_C = 6401,
            
      /// <summary>
      /// DeleteMail_CS, at 6402, is the only member here with the _CS suffix.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_DeleteMail_CS", Value=6402)]
      kMessageMail_DeleteMail_CS = 6402,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_MailInfoNoti_S", Value=6403)]
      kMessageMail_MailInfoNoti_S = 6403,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_SendSysMail_C", Value=6404)]
      kMessageMail_SendSysMail_C = 6404,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_GetMailList_C", Value=6405)]
      kMessageMail_GetMailList_C = 6405,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_GetKaifuAwardStatusList_C", Value=6406)]
      kMessageMail_GetKaifuAwardStatusList_C = 6406,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_KaifuAwardStatusNoti_S", Value=6407)]
      kMessageMail_KaifuAwardStatusNoti_S = 6407,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_GetKaifuWulinRankInfoList_C", Value=6408)]
      kMessageMail_GetKaifuWulinRankInfoList_C = 6408,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_KaifuWulinRankInfoNoti_S", Value=6409)]
      kMessageMail_KaifuWulinRankInfoNoti_S = 6409,
            
      /// <summary>
      /// GetReadMailList_C 6410 and ReadMailListNoti_S 6411 form another pair one apart. ReadMail_C
      /// 6401 has no _S member right after it.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_GetReadMailList_C", Value=6410)]
      kMessageMail_GetReadMailList_C = 6410,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_ReadMailListNoti_S", Value=6411)]
      kMessageMail_ReadMailListNoti_S = 6411,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_GetKaifuPrayInfoList_C", Value=6412)]
      kMessageMail_GetKaifuPrayInfoList_C = 6412,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_KaifuPrayInfoNoti_S", Value=6413)]
      kMessageMail_KaifuPrayInfoNoti_S = 6413,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_StartKaifuPrayRequest_C", Value=6414)]
      kMessageMail_StartKaifuPrayRequest_C = 6414,
            
      /// <summary>
      /// KaifuPrayResult_S 6415 closes the enum, following StartKaifuPrayRequest_C 6414 rather than
      /// a Get request.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMail_KaifuPrayResult_S", Value=6415)]
      kMessageMail_KaifuPrayResult_S = 6415
    }

}

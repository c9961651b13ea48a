/*
 * Numbers the match message ids for protobuf-net in two runs, 15873 to 15876 and 15888 to 15893.
 * Values 15877 to 15887 are unused.
 */
using ProtoBuf;

namespace com.bridano.v2.match
{
    [global::ProtoBuf.ProtoContract(Name=@"kMatch")]
    public enum kMatch
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMatch_GetMatchInfo_C", Value=15873)]
      kMessageMatch_GetMatchInfo_C = 15873,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMatch_MatchInfoNoti_S", Value=15874)]
      kMessageMatch_MatchInfoNoti_S = 15874,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMatch_PKBuy_C", Value=15875)]
      kMessageMatch_PKBuy_C = 15875,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMatch_OppoMatchInfoNoti_S", Value=15876)]
      kMessageMatch_OppoMatchInfoNoti_S = 15876,
            
      /// <summary>
      /// 15888 is 0x3E10 and the first run starts at 0x3E01, so the second run begins on the next
      /// multiple of 16.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMatch_GetMyServerCrossPKRankList_C", Value=15888)]
      kMessageMatch_GetMyServerCrossPKRankList_C = 15888,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMatch_MyServerCrossPKRankListNoti_S", Value=15889)]
      kMessageMatch_MyServerCrossPKRankListNoti_S = 15889,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMatch_GetCrossPKCDInfo_C", Value=15890)]
      kMessageMatch_GetCrossPKCDInfo_C = 15890,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMatch_CrossPKCDInfoNoti_S", Value=15891)]
      kMessageMatch_CrossPKCDInfoNoti_S = 15891,
            
      /// <summary>
      /// CrossPKGamble has both a _C member at 15892 and an _S member at 15893 under one base name.
      /// The other _S members here are Noti ids instead.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMatch_CrossPKGamble_C", Value=15892)]
      kMessageMatch_CrossPKGamble_C = 15892,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageMatch_CrossPKGamble_S", Value=15893)]
      kMessageMatch_CrossPKGamble_S = 15893
    }
}

/*
 * Assigns the PK match message ids as a protobuf-net enum in blocks: 16640 to 16651, 16672 to
 * 16680, 16704 to 16713, and 16720 alone. The first three blocks start on multiples of 32, and
 * 16720 on a multiple of 16. The Single members repeat the second block's Get, Noti, Refresh,
 * Start, Rank and Buy members. Every attribute Name and Value repeats the member name and
 * constant.
 */
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
    [global::ProtoBuf.ProtoContract(Name=@"kPKMatch")]
    public enum kPKMatch
    {
            
      /// <summary>
      /// The first block runs 16640 to 16651, 0x4100 to 0x410B, with no gaps. Four of its _C
      /// requests are followed one higher by an _S notice, starting with GetMyBaseInfo_C 16640 and
      /// MyBaseInfoNoti_S 16641.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_GetMyBaseInfo_C", Value=16640)]
      kMessagePKMatch_GetMyBaseInfo_C = 16640,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_MyBaseInfoNoti_S", Value=16641)]
      kMessagePKMatch_MyBaseInfoNoti_S = 16641,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_GetPKMatchList_C", Value=16642)]
      kMessagePKMatch_GetPKMatchList_C = 16642,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_PKMatchListNoti_S", Value=16643)]
      kMessagePKMatch_PKMatchListNoti_S = 16643,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_GePKMatchRank_C", Value=16644)]
      kMessagePKMatch_GePKMatchRank_C = 16644,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_PKMatchRankNoti_S", Value=16645)]
      kMessagePKMatch_PKMatchRankNoti_S = 16645,
            
      /// <summary>
      /// BuyPKTimes_C, StartPKRequest_C, EndPKRequest_C and RefreshPKMatchList_C have no _S member
      /// right after them in this enum.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_BuyPKTimes_C", Value=16646)]
      kMessagePKMatch_BuyPKTimes_C = 16646,

      /// <summary>
      ///  开始挑战一个玩家
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_StartPKRequest_C", Value=16647)]
      kMessagePKMatch_StartPKRequest_C = 16647,
      /// <summary>
      ///  挑战结束
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_EndPKRequest_C", Value=16648)]
      kMessagePKMatch_EndPKRequest_C = 16648,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_GetPKMatchInfo_C", Value=16649)]
      kMessagePKMatch_GetPKMatchInfo_C = 16649,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_PKMatchInfoNoti_S", Value=16650)]
      kMessagePKMatch_PKMatchInfoNoti_S = 16650,
            
      /// <summary>
      /// RefreshPKMatchList_C is eight ids after PKMatchListNoti_S 16643, and it ends the first
      /// block. Values 16652 to 16671 are unused, and the second block starts at 16672, 0x4120.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_RefreshPKMatchList_C", Value=16651)]
      kMessagePKMatch_RefreshPKMatchList_C = 16651,

      /// <summary>
      /// 战队赛功能
      /// </summary>
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_GetPKScoreList_C", Value=16672)]
      kMessagePKMatch_GetPKScoreList_C = 16672,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_PKScoreListNoti_S", Value=16673)]
      kMessagePKMatch_PKScoreListNoti_S = 16673,
            
      /// <summary>
      /// In this block Refresh directly follows its list notice, 16673 then 16674, unlike the first
      /// block.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_RefreshPKScoreList_C", Value=16674)]
      kMessagePKMatch_RefreshPKScoreList_C = 16674,

      /// <summary>
      ///  开始挑战一个玩家
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_StartPKScoreRequest_C", Value=16675)]
      kMessagePKMatch_StartPKScoreRequest_C = 16675,

      /// <summary>
      /// 获得涨星情况
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_GetPKScoreMatchInfo_C", Value=16676)]
      kMessagePKMatch_GetPKScoreMatchInfo_C = 16676,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_PKScoreMatchInfoNoti_S", Value=16677)]
      kMessagePKMatch_PKScoreMatchInfoNoti_S = 16677,

      /// <summary>
      /// 排行榜
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_GetPKScoreRankInfo_C", Value=16678)]
      kMessagePKMatch_GetPKScoreRankInfo_C = 16678,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_PKScoreRankInfoNoti_S", Value=16679)]
      kMessagePKMatch_PKScoreRankInfoNoti_S = 16679,
            
      /// <summary>
      /// BuyPKScoreTimes_C at 16680, 0x4128, closes the second block. Values 16681 to 16703 are
      /// unused before the Single block.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_BuyPKScoreTimes_C", Value=16680)]
      kMessagePKMatch_BuyPKScoreTimes_C = 16680,
            
      /// <summary>
      /// From here to BuySinglePKScoreTimes_C, each Single member is exactly 32 above its
      /// counterpart in the second block and keeps its order. For example, GetPKScoreRankInfo_C
      /// 16678 maps to GetSinglePKScoreRankInfo_C 16710.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_GetSinglePKScoreList_C", Value=16704)]
      kMessagePKMatch_GetSinglePKScoreList_C = 16704,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_SinglePKScoreListNoti_S", Value=16705)]
      kMessagePKMatch_SinglePKScoreListNoti_S = 16705,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_RefreshSinglePKScoreList_C", Value=16706)]
      kMessagePKMatch_RefreshSinglePKScoreList_C = 16706,

      /// <summary>
      ///  开始挑战一个玩家
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_SingleStartPKScoreRequest_C", Value=16707)]
      kMessagePKMatch_SingleStartPKScoreRequest_C = 16707,

      /// <summary>
      /// 获得涨星情况
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_GetSinglePKScoreMatchInfo_C", Value=16708)]
      kMessagePKMatch_GetSinglePKScoreMatchInfo_C = 16708,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_SinglePKScoreMatchInfoNoti_S", Value=16709)]
      kMessagePKMatch_SinglePKScoreMatchInfoNoti_S = 16709,

      /// <summary>
      /// 排行榜
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_GetSinglePKScoreRankInfo_C", Value=16710)]
      kMessagePKMatch_GetSinglePKScoreRankInfo_C = 16710,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_SinglePKScoreRankInfoNoti_S", Value=16711)]
      kMessagePKMatch_SinglePKScoreRankInfoNoti_S = 16711,
            
      /// <summary>
      /// 16712 is the last Single member with a counterpart 32 lower. StartSinglePKScoreMatch_C
      /// 16713 and the member at 16720 have none, since 16681 and 16688 are unused.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_BuySinglePKScoreTimes_C", Value=16712)]
      kMessagePKMatch_BuySinglePKScoreTimes_C = 16712,

      /// <summary>
      ///  开始匹配一个玩家
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_StartSinglePKScoreMatch_C", Value=16713)]
      kMessagePKMatch_StartSinglePKScoreMatch_C = 16713,
            
      /// <summary>
      /// StartSinglePKScoreFight_C sits at 16720, 0x4150, alone after the unused gap from 16714 to
      /// 16719, and it ends the enum.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePKMatch_StartSinglePKScoreFight_C", Value=16720)]
      kMessagePKMatch_StartSinglePKScoreFight_C = 16720
    }
}

/*
 * Numbers the pay message ids 12544 to 12547 for protobuf-net, a contiguous run starting at
 * 0x3100. GetPayLimit_C 12545 is followed one higher by PayLimitNoti_S 12546.
 */
using ProtoBuf;

namespace com.bridano.v2.pay
{
    [global::ProtoBuf.ProtoContract(Name=@"kPay")]
    public enum kPay
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePayEvent_C", Value=12544)]
      kMessagePayEvent_C = 12544,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageGetPayLimit_C", Value=12545)]
      kMessageGetPayLimit_C = 12545,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePayLimitNoti_S", Value=12546)]
      kMessagePayLimitNoti_S = 12546,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessagePayErrorNoti_S", Value=12547)]
      kMessagePayErrorNoti_S = 12547
    }
}

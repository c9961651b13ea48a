// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use, but the login award states take the ones their windows compare with: 0 not reached, 1 to take, 2 taken): com.bridano.v2.def.kTempConst.
namespace com.bridano.v2.def
{
  [global::ProtoBuf.ProtoContract(Name=@"kTempConst")]
  public enum kTempConst
  {
    [global::ProtoBuf.ProtoEnum(Name=@"PRAY_HAS", Value=1)]
    PRAY_HAS = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"PRAY_STATE_CAN_PRAY", Value=2)]
    PRAY_STATE_CAN_PRAY = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"PRAY_STATE_CHARGE", Value=3)]
    PRAY_STATE_CHARGE = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"MONTH_CARD_NO_GET", Value=4)]
    MONTH_CARD_NO_GET = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"MONTH_ACCEPTTED", Value=5)]
    MONTH_ACCEPTTED = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"MONTH_CARD_HAS_GET", Value=6)]
    MONTH_CARD_HAS_GET = 6,
    [global::ProtoBuf.ProtoEnum(Name=@"MONTH_NOT_ACCEPTED", Value=7)]
    MONTH_NOT_ACCEPTED = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"MONTH_CARD_CAN_GET", Value=8)]
    MONTH_CARD_CAN_GET = 8,
    [global::ProtoBuf.ProtoEnum(Name=@"ON_LOGIN_STATE_UNAWARD", Value=1)]
    ON_LOGIN_STATE_UNAWARD = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"ON_LOGIN_STATE_HAS", Value=2)]
    ON_LOGIN_STATE_HAS = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"ON_LOGIN_STATE_NO", Value=0)]
    ON_LOGIN_STATE_NO = 0
  }
}

// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use): com.bridano.v2.poloEnum.kCDTypeEnum.
namespace com.bridano.v2.poloEnum
{
  [global::ProtoBuf.ProtoContract(Name=@"kCDTypeEnum")]
  public enum kCDTypeEnum
  {
    [global::ProtoBuf.ProtoEnum(Name=@"CDID_ONLINEADD", Value=1)]
    CDID_ONLINEADD = 1
  }
}

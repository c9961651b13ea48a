// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use): com.bridano.v2.enm.kItemAttr.
namespace com.bridano.v2.enm
{
  [global::ProtoBuf.ProtoContract(Name=@"kItemAttr")]
  public enum kItemAttr
  {
    [global::ProtoBuf.ProtoEnum(Name=@"kItemAttrPetAdvance", Value=1)]
    kItemAttrPetAdvance = 1
  }
}

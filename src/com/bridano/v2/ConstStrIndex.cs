// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use): com.bridano.v2.ConstStrIndex.
namespace com.bridano.v2
{
  [global::ProtoBuf.ProtoContract(Name=@"ConstStrIndex")]
  public enum ConstStrIndex
  {
    [global::ProtoBuf.ProtoEnum(Name=@"INDEX_KEQIVALUE", Value=1)]
    INDEX_KEQIVALUE = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"INDEX_TEMAIR_TASK", Value=2)]
    INDEX_TEMAIR_TASK = 2
  }
}

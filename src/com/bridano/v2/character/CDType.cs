// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use): com.bridano.v2.character.CDType.
namespace com.bridano.v2.character
{
  [global::ProtoBuf.ProtoContract(Name=@"CDType")]
  public enum CDType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"TRUMPETCD", Value=1)]
    TRUMPETCD = 1
  }
}

// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use): com.bridano.v2.character.kRoleActionCD.
namespace com.bridano.v2.character
{
  [global::ProtoBuf.ProtoContract(Name=@"kRoleActionCD")]
  public enum kRoleActionCD
  {
    [global::ProtoBuf.ProtoEnum(Name=@"CD_ONLINE", Value=1)]
    CD_ONLINE = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"CD_TEJIA", Value=2)]
    CD_TEJIA = 2
  }
}

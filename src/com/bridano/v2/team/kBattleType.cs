// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use): com.bridano.v2.team.kBattleType.
namespace com.bridano.v2.team
{
  [global::ProtoBuf.ProtoContract(Name=@"kBattleType")]
  public enum kBattleType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"GB", Value=1)]
    GB = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"TVT", Value=2)]
    TVT = 2
  }
}

// Protocol constants written from their callers (no declaration in the first commit; the numbers are assigned here in order of use): com.bridano.v2.campus.campus_battle_type.
namespace com.bridano.v2.campus
{
  [global::ProtoBuf.ProtoContract(Name=@"campus_battle_type")]
  public enum campus_battle_type
  {
    [global::ProtoBuf.ProtoEnum(Name=@"CAMPUS_BATTLE_TYPE_RANDOM", Value=1)]
    CAMPUS_BATTLE_TYPE_RANDOM = 1
  }
}

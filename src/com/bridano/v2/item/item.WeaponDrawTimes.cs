/*
 * Codes the weapon draw count for protobuf-net. Ten is stored as 2, not 10, so casting the enum to
 * int never yields the count itself.
 */
using ProtoBuf;

namespace com.bridano.v2.item
{
    [global::ProtoBuf.ProtoContract(Name=@"kWeaponDrawTimes")]
    public enum kWeaponDrawTimes
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kWeaponDrawTimes_Once", Value=1)]
      kWeaponDrawTimes_Once = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kWeaponDrawTimes_Ten", Value=2)]
      kWeaponDrawTimes_Ten = 2
    }
}

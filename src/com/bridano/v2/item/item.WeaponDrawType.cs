using ProtoBuf;

namespace com.bridano.v2.item
{
    /// <summary>
    /// There is no zero member, so an unset field holds 0 and matches neither Item nor Diamond.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kWeaponDrawType")]
    public enum kWeaponDrawType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kWeaponDrawType_Item", Value=1)]
      kWeaponDrawType_Item = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kWeaponDrawType_Diamond", Value=2)]
      kWeaponDrawType_Diamond = 2,
      // Members the callers use that the first commit lacks (numbers follow the existing ones).
      [global::ProtoBuf.ProtoEnum(Name=@"Type_Ten", Value=3)]
      Type_Ten = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"Type_Hot", Value=4)]
      Type_Hot = 4
    }

}

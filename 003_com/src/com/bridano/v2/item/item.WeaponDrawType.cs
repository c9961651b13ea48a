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
      kWeaponDrawType_Diamond = 2
    }

}

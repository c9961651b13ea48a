/*
 * Marks a weapon as unequipped or equipped for protobuf-net. UnEquip is 0, so
 * default(kWeaponStatus) is UnEquip.
 */
using ProtoBuf;

namespace com.bridano.v2.item
{
    [global::ProtoBuf.ProtoContract(Name=@"kWeaponStatus")]
    public enum kWeaponStatus
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kWeaponStatus_UnEquip", Value=0)]
      kWeaponStatus_UnEquip = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kWeaponStatus_Equip", Value=1)]
      kWeaponStatus_Equip = 1
    }
}

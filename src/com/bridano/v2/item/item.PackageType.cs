/*
 * Lists the package kinds as a protobuf-net enum whose attribute Names and Values repeat each
 * member's name and constant. Values 0 to 13 run without gaps, and 99, 101 and 106 stand apart
 * from that run.
 */
using ProtoBuf;

namespace com.bridano.v2.item
{
    [global::ProtoBuf.ProtoContract(Name=@"kPackageType")]
    public enum kPackageType
    {
            
      /// <summary>
      /// InvalidPack is 0, so default(kPackageType), and any field never assigned, reads as
      /// InvalidPack rather than a real package.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_InvalidPack", Value=0)]
      kPackageType_InvalidPack = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_MainPack", Value=1)]
      kPackageType_MainPack = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_EquipPack", Value=2)]
      kPackageType_EquipPack = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_CharPack", Value=3)]
      kPackageType_CharPack = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_SkillPack", Value=4)]
      kPackageType_SkillPack = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_WeaponPack", Value=5)]
      kPackageType_WeaponPack = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_PetFoodPack", Value=6)]
      kPackageType_PetFoodPack = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_Pet", Value=7)]
      kPackageType_Pet = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_GangBussinessPack", Value=8)]
      kPackageType_GangBussinessPack = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_DecorationPack", Value=9)]
      kPackageType_DecorationPack = 9,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_DiamondPack", Value=10)]
      kPackageType_DiamondPack = 10,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_LingShouPack", Value=11)]
      kPackageType_LingShouPack = 11,
            
      /// <summary>
      /// OtherPack12 and OtherPack13 carry their own values, 12 and 13, as the suffix of their
      /// names.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_OtherPack12", Value=12)]
      kPackageType_OtherPack12 = 12,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_OtherPack13", Value=13)]
      kPackageType_OtherPack13 = 13,
            
      /// <summary>
      /// OtherHide sits at 99, outside the run 0 to 13, so a range check over 0..13 does not
      /// include it.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageType_OtherHide", Value=99)]
      kPackageType_OtherHide = 99,
      // Members the callers use that the first commit lacks (numbers follow the existing ones). PACK_TYPE_CLOTH: the owned
      // avatars' package, which the callers named three ways.
      [global::ProtoBuf.ProtoEnum(Name=@"PackageType_Chest", Value=101)]
      PackageType_Chest = 101,
      /// <summary>
      /// PackageType_Chest and PACK_TYPE_CLOTH drop the kPackageType_ prefix, and their contract
      /// Names use the same spelling. The comma after the last member is legal C# and lets another
      /// member be appended below without editing this line.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"PACK_TYPE_CLOTH", Value=106)]
      PACK_TYPE_CLOTH = 106,
    }

}

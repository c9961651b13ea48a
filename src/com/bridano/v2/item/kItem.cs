/*
 * Declares four protobuf-net enums side by side. Three of them, kEquipType, kItemProperty and
 * kDecoreationType, are small value lists, and the fourth, kItem, holds message identifiers from
 * 5377 to 5521. Each member's ProtoEnum Value repeats its C# constant, and the Name strings give
 * the schema names protobuf-net uses. The enums are separate types, so members sharing a word in
 * their names, such as the two Ring entries, carry unrelated numbers.
 */
namespace com.bridano.v2.item
{
    
    /// <summary>
    /// Values run from 1 to 6 with no zero member, so default(kEquipType) is 0 and matches none of
    /// them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kEquipType")]
    public enum kEquipType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kEquipType_Cloth", Value=1)]
      kEquipType_Cloth = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kEquipType_Hat", Value=2)]
      kEquipType_Hat = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kEquipType_Shoe", Value=3)]
      kEquipType_Shoe = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kEquipType_Necklace", Value=4)]
      kEquipType_Necklace = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kEquipType_Bangle", Value=5)]
      kEquipType_Bangle = 5,
            
      /// <summary>
      /// kEquipType_Ring is 6 while kDecoreationType_Ring below is 2, so casting the number to
      /// convert between the two enums would not map one Ring to the other.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kEquipType_Ring", Value=6)]
      kEquipType_Ring = 6
    }
    
    /// <summary>
    /// Like kEquipType, this enum starts at 1 and has no member for the default value 0; its four
    /// members run from 1 to 4.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kItemProperty")]
    public enum kItemProperty
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kItemProperty_Attack", Value=1)]
      kItemProperty_Attack = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kItemProperty_Spell", Value=2)]
      kItemProperty_Spell = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kItemProperty_AttackDefence", Value=3)]
      kItemProperty_AttackDefence = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kItemProperty_SpellDefence", Value=4)]
      kItemProperty_SpellDefence = 4
    }
    
    /// <summary>
    /// Unlike the two enums above, this one starts at 0, so a default-initialised value is
    /// kDecoreationType_Hair, and its six members run from 0 to 5.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kDecoreationType")]
    public enum kDecoreationType
    {
            
      /// <summary>
      /// Value=0 is written out in the attribute as it is for every other member, so the mapping
      /// does not rely on C# implicit numbering.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kDecoreationType_Hair", Value=0)]
      kDecoreationType_Hair = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kDecoreationType_Neck", Value=1)]
      kDecoreationType_Neck = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kDecoreationType_Ring", Value=2)]
      kDecoreationType_Ring = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kDecoreationType_Ear", Value=3)]
      kDecoreationType_Ear = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kDecoreationType_Hand", Value=4)]
      kDecoreationType_Hand = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kDecoreationType_Waist", Value=5)]
      kDecoreationType_Waist = 5
    }
    
    /// <summary>
    /// Message identifiers here are in ascending order but not consecutive, so the gaps noted on
    /// the members below are unused numbers in this enum.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kItem")]
    public enum kItem
    {
            
      /// <summary>
      /// The list begins at 5377, and 5380 to 5382, 5384, 5386, 5388 to 5390 and 5392 have no
      /// member.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_GetItem_C", Value=5377)]
      kMessageItem_GetItem_C = 5377,
            
      /// <summary>
      /// C# allows casting an arbitrary int to kItem even for a value in one of these gaps, and
      /// Enum.IsDefined tells whether a received number has a member.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_SendItems_S", Value=5378)]
      kMessageItem_SendItems_S = 5378,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_DeleteItems_S", Value=5379)]
      kMessageItem_DeleteItems_S = 5379,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_SellItem_C", Value=5383)]
      kMessageItem_SellItem_C = 5383,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_BuyItem_C", Value=5385)]
      kMessageItem_BuyItem_C = 5385,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_PackageBase_S", Value=5387)]
      kMessageItem_PackageBase_S = 5387,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_UseItem_C", Value=5391)]
      kMessageItem_UseItem_C = 5391,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_ItemChangeNoti_S", Value=5393)]
      kMessageItem_ItemChangeNoti_S = 5393,
            
      /// <summary>
      /// After 5393 the numbering jumps to 5440, leaving 5394 to 5439 unused here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_DigItemTreasureReq_C", Value=5440)]
      kMessageItem_DigItemTreasureReq_C = 5440,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_DigItemTreasureNoti_S", Value=5441)]
      kMessageItem_DigItemTreasureNoti_S = 5441,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_DigItemOverReq_C", Value=5442)]
      kMessageItem_DigItemOverReq_C = 5442,
            
      /// <summary>
      /// 5443 is skipped between DigItemOverReq_C and GetDigItemDetailReq_C.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_GetDigItemDetailReq_C", Value=5444)]
      kMessageItem_GetDigItemDetailReq_C = 5444,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_DigItemDetailNoti_S", Value=5445)]
      kMessageItem_DigItemDetailNoti_S = 5445,
            
      /// <summary>
      /// 5446 to 5449 have no member, and the next block starts at 5450.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_PayOnceActvityUniqueIDReq_C", Value=5450)]
      kMessageItem_PayOnceActvityUniqueIDReq_C = 5450,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_PayOnceActvityUniqueIDNoti_S", Value=5451)]
      kMessageItem_PayOnceActvityUniqueIDNoti_S = 5451,
            
      /// <summary>
      /// After 5451 the next value is 5456, and from 5456 to 5462 the values are consecutive.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_GetWeaponInfo_C", Value=5456)]
      kMessageItem_GetWeaponInfo_C = 5456,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WeaponInfoNoti_S", Value=5457)]
      kMessageItem_WeaponInfoNoti_S = 5457,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WeaponDelNoti_S", Value=5458)]
      kMessageItem_WeaponDelNoti_S = 5458,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_ItemMergeReq_C", Value=5459)]
      kMessageItem_ItemMergeReq_C = 5459,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WeaponEnhanceReq_C", Value=5460)]
      kMessageItem_WeaponEnhanceReq_C = 5460,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WeaponEatReq_C", Value=5461)]
      kMessageItem_WeaponEatReq_C = 5461,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WeaponSubReq_C", Value=5462)]
      kMessageItem_WeaponSubReq_C = 5462,
            
      /// <summary>
      /// 5463 and 5464 are skipped, and after 5465 the list resumes at 5472.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WeaponDrawReq_C", Value=5465)]
      kMessageItem_WeaponDrawReq_C = 5465,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_GetWeaponDrawInfoReq_C", Value=5472)]
      kMessageItem_GetWeaponDrawInfoReq_C = 5472,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WeaponDrawInfoNoti_S", Value=5473)]
      kMessageItem_WeaponDrawInfoNoti_S = 5473,
            
      /// <summary>
      /// 5474 to 5477 have no member, and 5478 to 5486 then run without a gap.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_PetEnhance_C", Value=5478)]
      kMessageItem_PetEnhance_C = 5478,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_PetRankUp_C", Value=5479)]
      kMessageItem_PetRankUp_C = 5479,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_PetStarUp_C", Value=5480)]
      kMessageItem_PetStarUp_C = 5480,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_PetBeEat_C", Value=5481)]
      kMessageItem_PetBeEat_C = 5481,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_PetEquip_C", Value=5482)]
      kMessageItem_PetEquip_C = 5482,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_PetFollow_C", Value=5483)]
      kMessageItem_PetFollow_C = 5483,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_PetSetStone_C", Value=5484)]
      kMessageItem_PetSetStone_C = 5484,
            
      /// <summary>
      /// WeaponDrawResultRecent_C and WeaponDrawResultInfoNoti_S take 5485 and 5486, after the Pet
      /// members, rather than sitting next to the other WeaponDraw members at 5465 and 5472 to
      /// 5473.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WeaponDrawResultRecent_C", Value=5485)]
      kMessageItem_WeaponDrawResultRecent_C = 5485,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WeaponDrawResultInfoNoti_S", Value=5486)]
      kMessageItem_WeaponDrawResultInfoNoti_S = 5486,
            
      /// <summary>
      /// 5487 is unused, and 5488 to 5494 follow in order.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_GetPlayerEquipNPet_C", Value=5488)]
      kMessageItem_GetPlayerEquipNPet_C = 5488,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_PlayerEquipNPet_S", Value=5489)]
      kMessageItem_PlayerEquipNPet_S = 5489,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_EquipDecoration_C", Value=5490)]
      kMessageItem_EquipDecoration_C = 5490,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WashDecoration_C", Value=5491)]
      kMessageItem_WashDecoration_C = 5491,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WashDecorationResultNoti_S", Value=5492)]
      kMessageItem_WashDecorationResultNoti_S = 5492,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_RecoverDecoration_C", Value=5493)]
      kMessageItem_RecoverDecoration_C = 5493,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_TransferDecoration_C", Value=5494)]
      kMessageItem_TransferDecoration_C = 5494,
            
      /// <summary>
      /// 5495 to 5503 are not declared, and from 5504 the values are consecutive up to 5518.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_GetLingQiInfo_C", Value=5504)]
      kMessageItem_GetLingQiInfo_C = 5504,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_GetLingQiInfoNoti_S", Value=5505)]
      kMessageItem_GetLingQiInfoNoti_S = 5505,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_DoLingQi_C", Value=5506)]
      kMessageItem_DoLingQi_C = 5506,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_GetLingShouInfo_C", Value=5507)]
      kMessageItem_GetLingShouInfo_C = 5507,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_LingShouInfoNoti_S", Value=5508)]
      kMessageItem_LingShouInfoNoti_S = 5508,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_ActiveLingShou_C", Value=5509)]
      kMessageItem_ActiveLingShou_C = 5509,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_EnhanceLingShou_C", Value=5510)]
      kMessageItem_EnhanceLingShou_C = 5510,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_RankLingShou_C", Value=5511)]
      kMessageItem_RankLingShou_C = 5511,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_EquipLingShou_C", Value=5512)]
      kMessageItem_EquipLingShou_C = 5512,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_GetTransportInfo_C", Value=5513)]
      kMessageItem_GetTransportInfo_C = 5513,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_TransportInfoNoti_S", Value=5514)]
      kMessageItem_TransportInfoNoti_S = 5514,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_RiseTransport_C", Value=5515)]
      kMessageItem_RiseTransport_C = 5515,
            
      /// <summary>
      /// WeaponRefineReq_C sits at 5516 inside the consecutive run, apart from the other Weapon
      /// members between 5456 and 5486.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_WeaponRefineReq_C", Value=5516)]
      kMessageItem_WeaponRefineReq_C = 5516,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_LSFollow_C", Value=5517)]
      kMessageItem_LSFollow_C = 5517,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_OpenStoneSlot_C", Value=5518)]
      kMessageItem_OpenStoneSlot_C = 5518,
            
      /// <summary>
      /// 5519 is skipped, so this member is 5520, and the last one, 5521, is the highest value in
      /// kItem; a new member needs a number not already listed, with the same Value in its
      /// ProtoEnum attribute.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_TransportInfoAddExpNoti_S", Value=5520)]
      kMessageItem_TransportInfoAddExpNoti_S = 5520,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageItem_LevelUpAvatar_C", Value=5521)]
      kMessageItem_LevelUpAvatar_C = 5521
    }
}

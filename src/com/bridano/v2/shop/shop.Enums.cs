#pragma warning disable CS1591, CS0612, NS1000, NS1002, NS1001 // Type or member is obsolote

namespace com.bridano.v2.shop
{
    /// <summary>
    /// Values run from 16896 to 16900 with no gaps, and 16896 is 66 × 256. As protobuf varints, all
    /// five take three bytes, because any value of 16384 or more needs a third byte.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kShop")]
    public enum kShop
    {
        [global::ProtoBuf.ProtoEnum(Name = @"kMessageShop_GetShopInfos_C", Value = 16896)]
        kMessageShop_GetShopInfos_C = 16896,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageShop_ShowInfoNoti_S", Value = 16897)]
        kMessageShop_ShowInfoNoti_S = 16897,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageShop_RefreshShop_C", Value = 16898)]
        kMessageShop_RefreshShop_C = 16898,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageShop_BuyShopItem_C", Value = 16899)]
        kMessageShop_BuyShopItem_C = 16899,

        [global::ProtoBuf.ProtoEnum(Name = @"kMessageShop_SellShopItem_C", Value = 16900)]
        kMessageShop_SellShopItem_C = 16900
    }

    /// <summary>
    /// Numbering starts at 1, so default(kShopType) is 0 and matches no named member. An unassigned
    /// shop type therefore reads as a bare 0, not as kShoptType_PKMatch.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"kShopType")]
    public enum kShopType
    {

        /// <summary>
        /// The attribute Name repeats the member name letter for letter, kShoptType prefix
        /// included. Renaming the C# member alone leaves the schema name as it is.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_PKMatch", Value = 1)]
        kShoptType_PKMatch = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_Campus", Value = 2)]
        kShoptType_Campus = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_Expedition", Value = 3)]
        kShoptType_Expedition = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_Avatar", Value = 4)]
        kShoptType_Avatar = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_Risk", Value = 5)]
        kShoptType_Risk = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_Diamond", Value = 6)]
        kShoptType_Diamond = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_GangBussiness", Value = 7)]
        kShoptType_GangBussiness = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_Shop8", Value = 8)]
        kShoptType_Shop8 = 8,

        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_Shop9", Value = 9)]
        kShoptType_Shop9 = 9,

        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_Shop10", Value = 10)]
        kShoptType_Shop10 = 10,

        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_Shop11", Value = 11)]
        kShoptType_Shop11 = 11,

        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_Shop12", Value = 12)]
        kShoptType_Shop12 = 12,

        /// <summary>
        /// Value 13 is followed by 15, and no member holds 14. A cast from the integer 14 gives an
        /// unnamed kShopType, and Enum.IsDefined returns false for it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"kShoptType_Band", Value = 13)]
        kShoptType_Band = 13,
        // Members the callers use that the first commit lacks (numbers follow the existing ones).
        [global::ProtoBuf.ProtoEnum(Name=@"Coupon_Shop_For_MG", Value=15)]
        Coupon_Shop_For_MG = 15,
    }
}
    
#pragma warning restore CS1591, CS0612, NS1000, NS1002, NS1001

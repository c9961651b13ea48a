// Project enum (written from its caller BagView): the bag tabs that are not protocol package types.
namespace CyviDor
{
    /// <summary>
    /// A tab's value is used as the package type (kPackageType) of its items, so the members follow
    /// the protocol's package types (up to kPackageType_LingShouPack = 11). MY_ITEM and MATERIAL
    /// collect items from const-config lists instead.
    /// </summary>
    public enum Enum_Bag
    {
        BOTTLE = 12,
        BOTTLE_REWARD = 13,
        ENHANCE = 14,
        SYSTEM_REWARD = 15,
        MY_ITEM = 16,
        MATERIAL = 17,
        LIFE = 18,
    }
}

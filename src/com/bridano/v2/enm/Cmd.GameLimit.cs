/*
 * Defines kGameLimitType, a protobuf-net enum with four members numbered 0 to 3; None (0) is also
 * the C# default for an unassigned field of this type.
 */
namespace com.bridano.v2.enm
{
    using ProtoBuf;


    [ProtoContract(Name="kGameLimitType")]
    public enum kGameLimitType
    {
        [ProtoEnum(Name="enmGameLimitType_None", Value=0)]
        enmGameLimitType_None = 0,
        [ProtoEnum(Name="enmGameLimitType_LoginDay", Value=1)]
        enmGameLimitType_LoginDay = 1,
        [ProtoEnum(Name="enmGameLimitType_RefreshPKShop", Value=2)]
        enmGameLimitType_RefreshPKShop = 2,
        [ProtoEnum(Name="enmGameLimitType_RefreshMerchant", Value=3)]
        enmGameLimitType_RefreshMerchant = 3
    }
}

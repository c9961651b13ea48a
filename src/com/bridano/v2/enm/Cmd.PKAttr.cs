/*
 * Defines kPKAttr, a protobuf-net enum whose ProtoEnum Values equal the members' C# values.
 * Prefixed members cover 0 to 21 and 31 to 39, ending at enmPKAttr_MaxID. Six unprefixed members
 * lie above 39, and ATTR_HP, ATTR_MP and ATTR_SP reuse 3, 8 and 12, the values of enmPKAttr_HP,
 * enmPKAttr_MP and enmPKAttr_SP.
 */
namespace com.bridano.v2.enm
{
    using ProtoBuf;


    [ProtoContract(Name="kPKAttr")]
    public enum kPKAttr
    {
        [ProtoEnum(Name="enmPKAttr_None", Value=0)]
        enmPKAttr_None = 0,
        [ProtoEnum(Name="enmPKAttr_Off", Value=1)]
        enmPKAttr_Off = 1,
        [ProtoEnum(Name="enmPKAttr_Def", Value=2)]
        enmPKAttr_Def = 2,
        [ProtoEnum(Name="enmPKAttr_HP", Value=3)]
        enmPKAttr_HP = 3,
        [ProtoEnum(Name="enmPKAttr_Sud", Value=4)]
        enmPKAttr_Sud = 4,
        [ProtoEnum(Name="enmPKAttr_Crt", Value=5)]
        enmPKAttr_Crt = 5,
        [ProtoEnum(Name="enmPKAttr_Hit", Value=6)]
        enmPKAttr_Hit = 6,
        [ProtoEnum(Name="enmPKAttr_Evd", Value=7)]
        enmPKAttr_Evd = 7,
        [ProtoEnum(Name="enmPKAttr_MP", Value=8)]
        enmPKAttr_MP = 8,
        [ProtoEnum(Name="enmPKAttr_CurrHP", Value=9)]
        enmPKAttr_CurrHP = 9,
        [ProtoEnum(Name="enmPKAttr_CurrMP", Value=10)]
        enmPKAttr_CurrMP = 10,
        [ProtoEnum(Name="enmPKAttr_SkillOff", Value=11)]
        enmPKAttr_SkillOff = 11,
        [ProtoEnum(Name="enmPKAttr_SP", Value=12)]
        enmPKAttr_SP = 12,
        [ProtoEnum(Name="enmPKAttr_CurrSP", Value=13)]
        enmPKAttr_CurrSP = 13,
        [ProtoEnum(Name="enmPKAttr_ElementEarth", Value=14)]
        enmPKAttr_ElementEarth = 14,
        [ProtoEnum(Name="enmPKAttr_ElementWater", Value=15)]
        enmPKAttr_ElementWater = 15,
        [ProtoEnum(Name="enmPKAttr_ElementFire", Value=0x10)]
        enmPKAttr_ElementFire = 0x10,
        [ProtoEnum(Name="enmPKAttr_ElementWind", Value=0x11)]
        enmPKAttr_ElementWind = 0x11,
        [ProtoEnum(Name="enmPKAttr_OffDamageAddPercent", Value=0x12)]
        enmPKAttr_OffDamageAddPercent = 0x12,
        [ProtoEnum(Name="enmPKAttr_OffDamageDescPercent", Value=0x13)]
        enmPKAttr_OffDamageDescPercent = 0x13,
        [ProtoEnum(Name="enmPKAttr_CrtDamageAddPercent", Value=20)]
        enmPKAttr_CrtDamageAddPercent = 20,
        [ProtoEnum(Name="enmPKAttr_CrtDamageDescPercent", Value=0x15)]
        enmPKAttr_CrtDamageDescPercent = 0x15,
        /// <summary>
        /// No member takes 22 to 30. Each percent-add member is its base attribute plus 30, from
        /// OffAddPercent 31 (Off is 1) to MPAddPercent 38 (MP is 8); casting 22 to kPKAttr gives an
        /// unnamed value for which Enum.IsDefined returns false.
        /// </summary>
        [ProtoEnum(Name="enmPKAttr_OffAddPercent", Value=0x1f)]
        enmPKAttr_OffAddPercent = 0x1f,
        [ProtoEnum(Name="enmPKAttr_DefAddPercent", Value=0x20)]
        enmPKAttr_DefAddPercent = 0x20,
        [ProtoEnum(Name="enmPKAttr_HPAddPercent", Value=0x21)]
        enmPKAttr_HPAddPercent = 0x21,
        [ProtoEnum(Name="enmPKAttr_SudAddPercent", Value=0x22)]
        enmPKAttr_SudAddPercent = 0x22,
        [ProtoEnum(Name="enmPKAttr_CrtAddPercent", Value=0x23)]
        enmPKAttr_CrtAddPercent = 0x23,
        [ProtoEnum(Name="enmPKAttr_HitAddPercent", Value=0x24)]
        enmPKAttr_HitAddPercent = 0x24,
        [ProtoEnum(Name="enmPKAttr_EvdAddPercent", Value=0x25)]
        enmPKAttr_EvdAddPercent = 0x25,
        [ProtoEnum(Name="enmPKAttr_MPAddPercent", Value=0x26)]
        enmPKAttr_MPAddPercent = 0x26,
        /// <summary>
        /// MaxID is 39, one above MPAddPercent, but the members after it reach 53, so an array
        /// indexed by value with MaxID + 1 = 40 slots covers only 0 to 39.
        /// </summary>
        [ProtoEnum(Name="enmPKAttr_MaxID", Value=0x27)]
        enmPKAttr_MaxID = 0x27,
        // Members the callers use that the first commit lacks (numbers follow the existing ones).
        [ProtoEnum(Name=@"PK_BABY", Value=40)]
        PK_BABY = 40,
        [ProtoEnum(Name=@"LEVEL", Value=41)]
        LEVEL = 41,
        /// <summary>
        /// After LEVEL (41) the values skip 42, 43, 45, 46 and 49 to 52.
        /// </summary>
        [ProtoEnum(Name=@"DEX", Value=44)]
        DEX = 44,
        [ProtoEnum(Name=@"PK_ATTR_STR", Value=47)]
        PK_ATTR_STR = 47,
        [ProtoEnum(Name=@"PK_ATTR_SPEED", Value=48)]
        PK_ATTR_SPEED = 48,
        [ProtoEnum(Name=@"STRENGHT", Value=53)]
        STRENGHT = 53,
        // The attribute a hurt point's HurtVO carries (SGamePlayer.SceneTriggers sets it as enmPKAttr_HP/MP/SP, SGamePlayer.TriggersAndHurts reads these).
        [ProtoEnum(Name=@"ATTR_HP", Value=3)]
        ATTR_HP = 3,
        /// <summary>
        /// ATTR_MP and enmPKAttr_MP are both 8, so one switch cannot hold case labels for both, and
        /// Enum.GetName or ToString on 8 may return either name; the same holds for 3 and 12.
        /// </summary>
        [ProtoEnum(Name=@"ATTR_MP", Value=8)]
        ATTR_MP = 8,
        [ProtoEnum(Name=@"ATTR_SP", Value=12)]
        ATTR_SP = 12
    }
}

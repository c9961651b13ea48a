/*
 * Declares the protobuf-net enums for the property message group: message IDs, damage kinds,
 * attack effects, damage value kinds, stun kinds and two stun-related constants. Each member's
 * ProtoEnum Value equals its C# value, so the number on the wire and the number in code agree.
 * Changing either number breaks that agreement with any peer built from the same contract. The
 * enums share no state and need no call order; they are named integers for serialization.
 */
using ProtoBuf;

namespace com.bridano.v2.property
{
    #region Enums
    /// <summary>
    /// Message IDs run contiguously from 5632 (0x1600) to 5640 (0x1608), so a new ID must not reuse
    /// any of these values.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kProp")]
    public enum kProp
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageProp_GetProp_C", Value=5632)]
        kMessageProp_GetProp_C = 5632,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageProp_GetProp_S", Value=5633)]
        kMessageProp_GetProp_S = 5633,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageProp_Attack_CS", Value=5634)]
        kMessageProp_Attack_CS = 5634,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageProp_Damage_S", Value=5635)]
        kMessageProp_Damage_S = 5635,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageProp_AddSpell_S", Value=5636)]
        kMessageProp_AddSpell_S = 5636,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageProp_LearnSpell_C", Value=5637)]
        kMessageProp_LearnSpell_C = 5637,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageProp_LearnSpell_S", Value=5638)]
        kMessageProp_LearnSpell_S = 5638,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageProp_Effect_S", Value=5639)]
        kMessageProp_Effect_S = 5639,

        [global::ProtoBuf.ProtoEnum(Name=@"kMessageProp_SendCurrency_S", Value=5640)]
        kMessageProp_SendCurrency_S = 5640
    }

    /// <summary>
    /// Values fall in two blocks, 0–4 and 10–12, and 5 through 9 are left unnamed. A value in that
    /// gap still casts to kDamageType but matches no member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kDamageType")]
    public enum kDamageType
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageType_None", Value=0)]
        kDamageType_None = 0,

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageType_Fire", Value=1)]
        kDamageType_Fire = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageType_Ice", Value=2)]
        kDamageType_Ice = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageType_Thunder", Value=3)]
        kDamageType_Thunder = 3,

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageType_Flood", Value=4)]
        kDamageType_Flood = 4,

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageType_Physical", Value=10)]
        kDamageType_Physical = 10,

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageType_Magical", Value=11)]
        kDamageType_Magical = 11,

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageType_Holy", Value=12)]
        kDamageType_Holy = 12
    }

    /// <summary>
    /// Members 1–4 carry the same names and numbers as kDamageType 1–4. Max is 5, one past the last
    /// effect, so the range 1 ≤ v &lt; kAttackEffect_Max spans the named effects. No member is 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kAttackEffect")]
    public enum kAttackEffect
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kAttackEffect_Fire", Value=1)]
        kAttackEffect_Fire = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kAttackEffect_Ice", Value=2)]
        kAttackEffect_Ice = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"kAttackEffect_Thunder", Value=3)]
        kAttackEffect_Thunder = 3,

        [global::ProtoBuf.ProtoEnum(Name=@"kAttackEffect_Flood", Value=4)]
        kAttackEffect_Flood = 4,

        [global::ProtoBuf.ProtoEnum(Name=@"kAttackEffect_Max", Value=5)]
        kAttackEffect_Max = 5
    }

    /// <summary>
    /// The values 0, 1, 2 and 4 each use one distinct bit. A bitwise combination such as Dodge |
    /// Strike gives 3, which has no named member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kDamageValueType")]
    public enum kDamageValueType
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageValueType_None", Value=0)]
        kDamageValueType_None = 0,

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageValueType_Dodge", Value=1)]
        kDamageValueType_Dodge = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageValueType_Strike", Value=2)]
        kDamageValueType_Strike = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"kDamageValueType_Ignore", Value=4)]
        kDamageValueType_Ignore = 4
    }


    /// <summary>
    /// Stun kinds are contiguous from 0 (None) to 5, so default(kStunType) is kStunType_None.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kStunType")]
    public enum kStunType
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kStunType_None", Value=0)]
        kStunType_None = 0,

        [global::ProtoBuf.ProtoEnum(Name=@"kStunType_Stun", Value=1)]
        kStunType_Stun = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"kStunType_Floating", Value=2)]
        kStunType_Floating = 2,

        [global::ProtoBuf.ProtoEnum(Name=@"kStunType_KnockBack", Value=3)]
        kStunType_KnockBack = 3,

        [global::ProtoBuf.ProtoEnum(Name=@"kStunType_KnockDown", Value=4)]
        kStunType_KnockDown = 4,

        [global::ProtoBuf.ProtoEnum(Name=@"kStunType_Grapple", Value=5)]
        kStunType_Grapple = 5
    }

    /// <summary>
    /// The members hold fixed constants, 3000 and 100, rather than a sequence, and their names do
    /// not share the enum's prefix. They are also not in ascending order.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kStunTime")]
    public enum kStunTime
    {

        [global::ProtoBuf.ProtoEnum(Name=@"kProtectTime_Time", Value=3000)]
        kProtectTime_Time = 3000,

        [global::ProtoBuf.ProtoEnum(Name=@"kStunFloating_KnockDown", Value=100)]
        kStunFloating_KnockDown = 100
    }


    #endregion
}

/*
 * Declares the protobuf-net enums for buffs: the message IDs, the buff category, and the buff
 * function kinds. The C# constant and the ProtoEnum Value are equal for every member, so the
 * serialized number is the one code compares against. Because the numbers are shared with peers,
 * changing one is a wire change.
 */
namespace com.bridano.v2.buff
{
  [global::ProtoBuf.ProtoContract(Name=@"kBuff")]
  public enum kBuff
  {
    
    /// <summary>
    /// Four consecutive IDs, 8448 to 8451. They form two pairs, and in each the _C member is
    /// followed by the _S member with the next value.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBuff_GetBuffInfo_C", Value=8448)]
    kMessageBuff_GetBuffInfo_C = 8448,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBuff_BuffInfoNoti_S", Value=8449)]
    kMessageBuff_BuffInfoNoti_S = 8449,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBuff_BuffDelRequest_C", Value=8450)]
    kMessageBuff_BuffDelRequest_C = 8450,
    [global::ProtoBuf.ProtoEnum(Name=@"kMessageBuff_BuffDelNoti_S", Value=8451)]
    kMessageBuff_BuffDelNoti_S = 8451
  }
  
  /// <summary>
  /// There is no 0 member, so default(kBuffType) is neither Normal nor Magic.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"kBuffType")]
  public enum kBuffType
  {
    
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffType_Normal", Value=1)]
    kBuffType_Normal = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffType_Magic", Value=2)]
    kBuffType_Magic = 2
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"kBuffFuncType")]
  public enum kBuffFuncType
  {
    
    /// <summary>
    /// The values are sparse: 2, 8 and 9, then a contiguous run from 104 to 112. A number that
    /// falls between them, such as 3 or 100, can still be cast to kBuffFuncType, but Enum.IsDefined
    /// returns false for it and ToString prints the bare number.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_CopyExpAdd", Value=2)]
    kBuffFuncType_CopyExpAdd = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_GoldAdd", Value=8)]
    kBuffFuncType_GoldAdd = 8,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_CoinAdd", Value=9)]
    kBuffFuncType_CoinAdd = 9,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_AttrAdd", Value=104)]
    kBuffFuncType_AttrAdd = 104,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_PKRecoverAdd", Value=105)]
    kBuffFuncType_PKRecoverAdd = 105,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_UpperMaxAdd", Value=106)]
    kBuffFuncType_UpperMaxAdd = 106,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_TownMoveSpeedUp", Value=107)]
    kBuffFuncType_TownMoveSpeedUp = 107,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_SeaMoveSpeedUp", Value=108)]
    kBuffFuncType_SeaMoveSpeedUp = 108,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_SkillMPDiscount", Value=109)]
    kBuffFuncType_SkillMPDiscount = 109,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_CampusLifeAdd", Value=110)]
    kBuffFuncType_CampusLifeAdd = 110,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_SkillCDDiscount", Value=111)]
    kBuffFuncType_SkillCDDiscount = 111,
    [global::ProtoBuf.ProtoEnum(Name=@"kBuffFuncType_AttrPercentAdd", Value=112)]
    kBuffFuncType_AttrPercentAdd = 112
  }
  
}

/*
 * Declares a protobuf-net enum with nine members carrying the wire values 1 through 9, and each
 * ProtoEnum Value matches the C# constant it annotates.
 */
namespace com.bridano.v2.general
{
    
    /// <summary>
    /// No member has the value 0, so a default-initialised kRankParam field holds an unnamed value,
    /// and code reading it should not assume it names a member.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kRankParam")]
    public enum kRankParam
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kRankParam_Power", Value=1)]
      kRankParam_Power = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kRankParam_FansNum", Value=2)]
      kRankParam_FansNum = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kRankParam_Money", Value=3)]
      kRankParam_Money = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kRankParam_WeaponPower", Value=4)]
      kRankParam_WeaponPower = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kRankParam_WeaponID", Value=5)]
      kRankParam_WeaponID = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kRankParam_Star", Value=6)]
      kRankParam_Star = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kRankParam_LargestCopyID", Value=7)]
      kRankParam_LargestCopyID = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kRankParam_Weiwang", Value=8)]
      kRankParam_Weiwang = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kRankParam_ZuoqiLevel", Value=9)]
      kRankParam_ZuoqiLevel = 9
    }
}

/*
 * Enumerates the kClientBagFullType cases for protobuf-net, numbered 1 to 7 without gaps. No
 * member is 0, so default(kClientBagFullType) matches none of them.
 */
using ProtoBuf;

namespace com.bridano.v2.mail
{
    [global::ProtoBuf.ProtoContract(Name=@"kClientBagFullType")]
    public enum kClientBagFullType
    {
            
      /// <summary>
      /// Each attribute Value repeats the C# constant, so the contract number and the enum number
      /// agree.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmBagFull_GambleCard", Value=1)]
      enmBagFull_GambleCard = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmBagFull_StarCopy", Value=2)]
      enmBagFull_StarCopy = 2,
            
      /// <summary>
      /// This member uses the enmGiftType_ prefix while the others use enmBagFull_. Its value 3
      /// still follows the same sequence, and callers must use the name as written.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmGiftType_NewTower", Value=3)]
      enmGiftType_NewTower = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmBagFull_TotemAward", Value=4)]
      enmBagFull_TotemAward = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"enmBagFull_FeixianAward", Value=5)]
      enmBagFull_FeixianAward = 5,

      /// <summary>
      ///  聚宝多倍奖
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmBagFull_MultiSocerAward", Value=6)]
      enmBagFull_MultiSocerAward = 6,

      /// <summary>
      ///  聚宝水果机奖
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"enmBagFull_MultiFruitAward", Value=7)]
      enmBagFull_MultiFruitAward = 7
    }
}

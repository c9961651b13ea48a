/*
 * Declares the single item kind, kItemType_Weapon = 1, as a protobuf-net enum; default(kItemType)
 * is 0, which names no member.
 */
using ProtoBuf;

namespace com.bridano.v2.item
{
    [global::ProtoBuf.ProtoContract(Name=@"kItemType")]
    public enum kItemType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kItemType_Weapon", Value=1)]
      kItemType_Weapon = 1
    }
}

/*
 * Holds one protobuf-net enum member, kPackageMaxSize_MainPack = 10; the default value 0 names no
 * member.
 */
using ProtoBuf;

namespace com.bridano.v2.item
{
    [global::ProtoBuf.ProtoContract(Name=@"kPackageMaxSize")]
    public enum kPackageMaxSize
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kPackageMaxSize_MainPack", Value=10)]
      kPackageMaxSize_MainPack = 10
    }

}

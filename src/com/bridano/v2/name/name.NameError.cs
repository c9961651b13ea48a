/*
 * Reports name-operation results for protobuf-net. OK is 0, so default(kNameError) and an
 * unassigned result read as success, while 1 to 3 name the failures.
 */
using ProtoBuf;

namespace com.bridano.v2.name
{
    [global::ProtoBuf.ProtoContract(Name=@"kNameError")]
    public enum kNameError
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kNameError_OK", Value=0)]
      kNameError_OK = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kNameError_NameIllegal", Value=1)]
      kNameError_NameIllegal = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kNameError_NameRepeated", Value=2)]
      kNameError_NameRepeated = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kNameError_NameNotFound", Value=3)]
      kNameError_NameNotFound = 3
    }
}

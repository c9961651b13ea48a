/*
 * Gives the transport states None 0, CanActive 1 and Active 2 for protobuf-net. These numbers
 * equal the first three of kLingShouStatus, so an integer cast between the two enums maps each to
 * its same-named member.
 */
using ProtoBuf;

namespace com.bridano.v2.item
{
    [global::ProtoBuf.ProtoContract(Name=@"kTransportStatus")]
    public enum kTransportStatus
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kTransportStatus_None", Value=0)]
      kTransportStatus_None = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kTransportStatus_CanActive", Value=1)]
      kTransportStatus_CanActive = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kTransportStatus_Active", Value=2)]
      kTransportStatus_Active = 2
    }
}

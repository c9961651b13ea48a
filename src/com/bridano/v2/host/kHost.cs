/*
 * Declares two protobuf-net enums: kAttrChangeChannel, which has a single zero member, and kHost,
 * which has the consecutive message identifiers 4352 to 4354.
 */
namespace com.bridano.v2.host
{
    /// <summary>
    /// Its only member is 0, which is also the C# default, so an unset field of this type reads as
    /// kAttrChangeChannel_None.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"kAttrChangeChannel")]
    public enum kAttrChangeChannel
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kAttrChangeChannel_None", Value=0)]
      kAttrChangeChannel_None = 0
    }
    
    [global::ProtoBuf.ProtoContract(Name=@"kHost")]
    public enum kHost
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHost_AttrChange_S", Value=4352)]
      kMessageHost_AttrChange_S = 4352,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHost_HostDetail_S", Value=4353)]
      kMessageHost_HostDetail_S = 4353,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageHost_BuffAttrNoti_S", Value=4354)]
      kMessageHost_BuffAttrNoti_S = 4354
    }
}

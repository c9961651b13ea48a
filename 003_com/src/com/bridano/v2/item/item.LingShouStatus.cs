using ProtoBuf;

namespace com.bridano.v2.item
{
    [global::ProtoBuf.ProtoContract(Name=@"kLingShouStatus")]
    public enum kLingShouStatus
    {
            
      /// <summary>
      /// Zero is the C# default, so an unset or missing field reads as None.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kLingShouStatus_None", Value=0)]
      kLingShouStatus_None = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kLingShouStatus_CanActive", Value=1)]
      kLingShouStatus_CanActive = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kLingShouStatus_Active", Value=2)]
      kLingShouStatus_Active = 2
    }
}

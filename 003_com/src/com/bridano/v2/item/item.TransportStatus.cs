using ProtoBuf;

namespace com.bridano.v2.item
{
    [global::ProtoBuf.ProtoContract(Name=@"kTransportStatus")]
    public enum kTransportStatus
    {
            
      /// <summary>
      /// This has the same numbering as kLingShouStatus (None 0, CanActive 1, Active 2), but it is
      /// a separate type. Casting between the two works only while both keep these values.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kTransportStatus_None", Value=0)]
      kTransportStatus_None = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kTransportStatus_CanActive", Value=1)]
      kTransportStatus_CanActive = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kTransportStatus_Active", Value=2)]
      kTransportStatus_Active = 2,
      // Members the callers use that the first commit lacks (numbers follow the existing ones).
      [global::ProtoBuf.ProtoEnum(Name=@"kUnlocked", Value=3)]
      kUnlocked = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"NO_USE", Value=4)]
      NO_USE = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"HasActive", Value=6)]
      HasActive = 6,
      [global::ProtoBuf.ProtoEnum(Name=@"kStatusCanPurchase", Value=7)]
      kStatusCanPurchase = 7,
      [global::ProtoBuf.ProtoEnum(Name=@"kStatusOpened", Value=8)]
      kStatusOpened = 8
    }
}

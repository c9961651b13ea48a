/*
 * Enumerates the kLingShouStatus states as a protobuf-net contract. Each attribute's Name and
 * Value repeat the C# member name and constant. None is 0, so default(kLingShouStatus) reads as
 * None.
 */
using ProtoBuf;

namespace com.bridano.v2.item
{
    [global::ProtoBuf.ProtoContract(Name=@"kLingShouStatus")]
    public enum kLingShouStatus
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kLingShouStatus_None", Value=0)]
      kLingShouStatus_None = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kLingShouStatus_CanActive", Value=1)]
      kLingShouStatus_CanActive = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kLingShouStatus_Active", Value=2)]
      kLingShouStatus_Active = 2,
      // Members the callers use that the first commit lacks (numbers follow the existing ones).
      [global::ProtoBuf.ProtoEnum(Name=@"KNOWED", Value=4)]
      KNOWED = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"EQUIP", Value=5)]
      EQUIP = 5,
      /// <summary>
      /// The values jump from 2 to 4, 5, 9 and 12. A member added at 3, 6 to 8, 10 or 11 would not
      /// shift any existing value.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"LS_NOT_ACTIVE", Value=9)]
      LS_NOT_ACTIVE = 9,
      [global::ProtoBuf.ProtoEnum(Name=@"OutActive", Value=12)]
      OutActive = 12
    }
}

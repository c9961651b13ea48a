/*
 * Numbers the name message ids 256 and 258 to 261 for protobuf-net, every member ending in _CS.
 */
using ProtoBuf;

namespace com.bridano.v2.name
{
    [global::ProtoBuf.ProtoContract(Name=@"kName")]
    public enum kName
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageName_GenID_CS", Value=256)]
      kMessageName_GenID_CS = 256,
            
      /// <summary>
      /// 257 is skipped, so the ids are not contiguous; a member added at 257 would not collide
      /// with any value here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageName_DeleteName_CS", Value=258)]
      kMessageName_DeleteName_CS = 258,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageName_UpdateName_CS", Value=259)]
      kMessageName_UpdateName_CS = 259,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageName_UpdateGangName_CS", Value=260)]
      kMessageName_UpdateGangName_CS = 260,
            
      [global::ProtoBuf.ProtoEnum(Name=@"kMessageName_DeleteGang_CS", Value=261)]
      kMessageName_DeleteGang_CS = 261
    }

}

/*
 * Protobuf-net contract for one entry in the list carried by MessageWipeCopyEndExNoti. It wraps a
 * repeated AttrKeyValue field and keeps wire fields it does not recognize in an extension object,
 * so they survive a read-and-write round trip.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientWipeCopyInfoEx")]
  public class ClientWipeCopyInfoEx : global::ProtoBuf.IExtensible
  {
    
    public ClientWipeCopyInfoEx() {}
    
    /// <summary>
    /// The list is read-only and created with the object, so vattr is never null; deserialization
    /// adds to this same list instead of replacing it.
    /// </summary>
    private readonly System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _vattr = new System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(1, Name=@"vattr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<com.bridano.v2.character.AttrKeyValue> vattr
    {
      get { return _vattr; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

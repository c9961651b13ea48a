/*
 * Request contract carrying a copy_type value, with a kCopy message identifier in field 1. The id
 * field is optional on the wire: when unset it reads as kMessageCopy_BuyCopyTypeCount_C but is not
 * written. copy_type is required and is always serialized, even when it is 0.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageBuyCopyTypeCountRequet")]
  public class MessageBuyCopyTypeCountRequet : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This is the same enum value that id falls back to, as an int constant that can be used
    /// without an instance.
    /// </summary>
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_BuyCopyTypeCount_C;
    
    public MessageBuyCopyTypeCountRequet() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    private int _copy_type;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_BuyCopyTypeCount_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // The setter only acts when the flag changes state. Setting true on an unset id stores the
      // fallback value explicitly, so it is then written; setting false clears it back to null.
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"copy_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copy_type
    {
      get { return _copy_type; }
      set { _copy_type = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

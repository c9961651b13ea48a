/*
 * Request contract carrying a required field_id and an optional multiple, plus the usual optional
 * kCopy id, which defaults to kMessageCopy_EnterXiuXingCopyReq_C. It declares no msgIdentifity
 * constant, so the enum default in the id getter is its only link to a message identifier. Each
 * optional field pairs a nullable backing store with a Specified flag and a ShouldSerialize method
 * that protobuf-net consults.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageEnterXiuXingCopyRequet")]
  public class MessageEnterXiuXingCopyRequet : global::ProtoBuf.IExtensible
  {
    
    public MessageEnterXiuXingCopyRequet() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    private int _field_id;
    /// <summary>
    /// The value is nullable so that "not sent" stays distinct from 0: assigning multiple = 0 makes
    /// multipleSpecified true, and the 0 is written.
    /// </summary>
    private int? _multiple;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_EnterXiuXingCopyReq_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"field_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int field_id
    {
      get { return _field_id; }
      set { _field_id = value; }
    }
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"multiple", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int multiple
    {
      // While the value is unset, the getter returns 0 through default(int).
      get { return _multiple ?? default(int); }
      set { _multiple = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool multipleSpecified
    {
      get { return _multiple != null; }
      // Setting the flag true on an unset value stores 0 explicitly; setting it true again keeps
      // whatever value is already there.
      set { if (value == (_multiple == null)) _multiple = value ? this.multiple : (int?)null; }
    }
    private bool ShouldSerializemultiple() { return multipleSpecified; }
    private void Resetmultiple() { multipleSpecified = false; }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

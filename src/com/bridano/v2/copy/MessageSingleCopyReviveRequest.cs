/*
 * Request contract carrying a required copy_type and an optional revive_count, plus an optional
 * kCopy id that defaults to kMessageCopy_SingleCopyReviveReq_C. Optional fields use nullable
 * backing storage, so protobuf-net writes them only when ShouldSerialize reports them set. The
 * Reset methods clear them by going through the Specified setters.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageSingleCopyReviveRequest")]
  public class MessageSingleCopyReviveRequest : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_SingleCopyReviveReq_C;
    
    public MessageSingleCopyReviveRequest() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    private int _copy_type;
    /// <summary>
    /// The value is null until assigned. While null, revive_count reads as 0 but
    /// revive_countSpecified stays false, so the field is not sent.
    /// </summary>
    private int? _revive_count;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_SingleCopyReviveReq_C; }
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
    
    /// <summary>
    /// Because the field is required, copy_type is always emitted, including the 0 of a fresh
    /// instance.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"copy_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copy_type
    {
      get { return _copy_type; }
      set { _copy_type = value; }
    }
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"revive_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int revive_count
    {
      get { return _revive_count ?? default(int); }
      set { _revive_count = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool revive_countSpecified
    {
      get { return _revive_count != null; }
      // For example, on a new object, setting revive_countSpecified = true sets _revive_count to
      // 0, and field 3 is then written; setting it false returns the value to null.
      set { if (value == (_revive_count == null)) _revive_count = value ? this.revive_count : (int?)null; }
    }
    private bool ShouldSerializerevive_count() { return revive_countSpecified; }
    private void Resetrevive_count() { revive_countSpecified = false; }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Minimal request contract whose only field is the optional kCopy id, defaulting to
 * kMessageCopy_GetXiuXingCopyReq_C. While id is unset, ShouldSerializeid returns false, and the
 * message serializes to no fields apart from any extension data.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetXiuXingCopyRequet")]
  public class MessageGetXiuXingCopyRequet : global::ProtoBuf.IExtensible
  {
    
    public MessageGetXiuXingCopyRequet() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_GetXiuXingCopyReq_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // Setting the flag true copies the fallback enum value into _id, after which id is written
      // even though its value is unchanged.
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

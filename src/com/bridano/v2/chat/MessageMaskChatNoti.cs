/*
 * Holds a protobuf message with an optional kChat id and an optional bool maskchat. Each sits in a
 * nullable field so that presence is tracked apart from the value. Only set fields are written,
 * through the ShouldSerialize methods.
 */
namespace com.bridano.v2.chat {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageMaskChatNoti")]
  public class MessageMaskChatNoti : global::ProtoBuf.IExtensible {
    private kChat? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kChat id {
      // If no id was set or read, this returns kMessageChat_MaskChat_S instead of the enum's zero
      // value.
      get { return _id ?? kChat.kMessageChat_MaskChat_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kChat?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    private bool? _maskchat;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"maskchat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool maskchat {
      // An unset flag reads as false, the same as an explicit false. Only maskchatSpecified tells
      // the two apart.
      get { return _maskchat ?? default(bool); }
      set { _maskchat = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool maskchatSpecified {
      get { return _maskchat != null; }
      // Setting this to true while unset stores false explicitly, so a false value is then sent.
      // Setting it to false drops the field from output.
      set { if (value == (_maskchat == null)) _maskchat = value ? this.maskchat : (bool?)null; }
    }
    private bool ShouldSerializemaskchat() { return maskchatSpecified; }
    private void Resetmaskchat() { maskchatSpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

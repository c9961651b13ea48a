/*
 * Holds a protobuf message with an optional kChat id under tag 1 and an optional int channel under
 * tag 2. Each value sits in a nullable backing field, so an unset field can be told apart from one
 * set to its default. The ShouldSerialize methods let protobuf-net write only the fields that were
 * set.
 */
namespace com.bridano.v2.chat {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetLatestMsgPass")]
  public class MessageGetLatestMsgPass : global::ProtoBuf.IExtensible {
    private kChat? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kChat id {
      // An unset id reads as kMessageChat_GetLatestMsgsPass_S rather than the enum's zero value.
      // Use idSpecified to tell that fallback from a value that was really sent.
      get { return _id ?? kChat.kMessageChat_GetLatestMsgsPass_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      // The setter acts only when the flag would change. Setting true on an unset id stores the
      // getter's fallback, so the value is then written out. Setting false stores null, and
      // repeating the current state does nothing.
      set { if (value == (_id == null)) _id = value ? this.id : (kChat?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    private int? _channel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int channel {
      get { return _channel ?? default(int); }
      set { _channel = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool channelSpecified {
      get { return _channel != null; }
      set { if (value == (_channel == null)) _channel = value ? this.channel : (int?)null; }
    }
    private bool ShouldSerializechannel() { return channelSpecified; }
    private void Resetchannel() { channelSpecified = false; }
    
    /// <summary>
    /// This holds fields read from the wire that match no tag here. It is created only when
    /// GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Defines two protobuf-net message types: MessageChat, whose seventeen members are all optional,
 * and ParamInfo, which has a required enum id plus an optional int value and name. Every optional
 * member has the same shape: a nullable or reference backing field records presence, the public
 * property reads back a fallback when the field is unset, a Specified property sets or clears
 * presence, and ShouldSerialize and Reset methods named after the member report and clear it.
 * Fields met while reading that have no member here are kept in a per-instance extension object,
 * so they can be written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;

namespace com.bridano.v2.chat {
  /// <summary>
  /// Presence of each member rests only on whether its backing field is null, so a message built
  /// with the parameterless constructor starts with nothing to write.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"MessageChat")]
  public class MessageChat : pb::IExtensible {
    /// <summary>
    /// Nullable so that an unset id is not confused with the enum value the getter falls back to.
    /// </summary>
    private kChat? _id;
    private int? _player_id;
    private string _name;
    private int? _channel;
    private string _msg;
    private long? _innerchannel;
    private int? _dst_charid;
    private string _dst_name;
    private int? _chartype;
    private int? _chat_date;
    private int? _modelid;
    private int? _viplevel;
    private int? _chat_border;
    private int? _gangid;
    private string _gangname;
    private string _time_str;
    private string _param1;
    private pb::IExtension extensionObject;
    
    public MessageChat() {}
    
    [pb::ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = pb::DataFormat.TwosComplement)]

    public kChat id {
      // An unset id reads as kMessageChat_Chat_CS, yet idSpecified stays false and the field is
      // not written, so readers must check idSpecified rather than compare against that value.
      get { return _id ?? kChat.kMessageChat_Chat_CS; }
      // Setting any kChat value, including the fallback itself, marks id present so it will be
      // written.
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set {
        bool shouldExist = value;
        bool exists = _id != null;
        // Turning presence on for an absent id stores the fallback kMessageChat_Chat_CS; turning
        // it on when already present, or off when already absent, changes nothing.
        if (shouldExist != exists) _id = value ? (this.id) : (kChat?)null;
      }
    }
    /// <summary>
    /// The serializer finds this method by its ShouldSerialize name prefix and skips field 1
    /// whenever it returns false.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    /// <summary>
    /// Reset clears presence rather than zeroing a value, so afterwards the getter again returns
    /// the fallback.
    /// </summary>
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// TwosComplement encodes as a plain varint, so 300 takes two bytes, but any negative value is
    /// sign-extended and takes ten.
    /// </summary>
    [pb::ProtoMember(2, IsRequired = false, Name=@"player_id", DataFormat = pb::DataFormat.TwosComplement)]

    public int player_id {
      // Assigning 0 through the setter still marks the field present, so it is written as an
      // explicit zero.
      get { return _player_id ?? default(int); }
      set { _player_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool player_idSpecified {
      get { return _player_id != null; }
      set {
        bool shouldExist = value;
        bool exists = _player_id != null;
        if (shouldExist != exists) _player_id = value ? (this.player_id) : (int?)null;
      }
    }
    private bool ShouldSerializeplayer_id() { return player_idSpecified; }
    private void Resetplayer_id() { player_idSpecified = false; }

    [pb::ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = pb::DataFormat.Default)]
    public string name {
      // Strings read back as empty when unset. Assigning null clears presence, while assigning an
      // empty string keeps presence and writes a zero-length field.
      get { return _name ?? ""; }
      set { _name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool nameSpecified {
      get { return _name != null; }
      set {
        bool shouldExist = value;
        bool exists = _name != null;
        // For strings, turning presence on for an absent value stores the empty string the getter
        // returned.
        if (shouldExist != exists) _name = value ? (this.name) : (string)null;
      }
    }
    private bool ShouldSerializename() { return nameSpecified; }
    private void Resetname() { nameSpecified = false; }

    [pb::ProtoMember(4, IsRequired = false, Name=@"channel", DataFormat = pb::DataFormat.TwosComplement)]

    public int channel {
      get { return _channel ?? default(int); }
      set { _channel = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool channelSpecified {
      get { return _channel != null; }
      set {
        bool shouldExist = value;
        bool exists = _channel != null;
        if (shouldExist != exists) _channel = value ? (this.channel) : (int?)null;
      }
    }
    private bool ShouldSerializechannel() { return channelSpecified; }
    private void Resetchannel() { channelSpecified = false; }

    [pb::ProtoMember(5, IsRequired = false, Name=@"msg", DataFormat = pb::DataFormat.Default)]
    public string msg {
      get { return _msg ?? ""; }
      set { _msg = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool msgSpecified {
      get { return _msg != null; }
      set {
        bool shouldExist = value;
        bool exists = _msg != null;
        if (shouldExist != exists) _msg = value ? (this.msg) : (string)null;
      }
    }
    private bool ShouldSerializemsg() { return msgSpecified; }
    private void Resetmsg() { msgSpecified = false; }

    /// <summary>
    /// The only 64-bit member: large positive values can take up to nine varint bytes, and negative
    /// ones take ten.
    /// </summary>
    [pb::ProtoMember(6, IsRequired = false, Name=@"innerchannel", DataFormat = pb::DataFormat.TwosComplement)]

    public long innerchannel {
      get { return _innerchannel ?? default(long); }
      set { _innerchannel = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool innerchannelSpecified {
      get { return _innerchannel != null; }
      set {
        bool shouldExist = value;
        bool exists = _innerchannel != null;
        // The cast gives both arms of the conditional the nullable type, so null can be assigned
        // when presence is turned off.
        if (shouldExist != exists) _innerchannel = value ? (this.innerchannel) : (long?)null;
      }
    }
    private bool ShouldSerializeinnerchannel() { return innerchannelSpecified; }
    private void Resetinnerchannel() { innerchannelSpecified = false; }

    [pb::ProtoMember(7, IsRequired = false, Name=@"dst_charid", DataFormat = pb::DataFormat.TwosComplement)]

    public int dst_charid {
      get { return _dst_charid ?? default(int); }
      set { _dst_charid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool dst_charidSpecified {
      get { return _dst_charid != null; }
      set {
        bool shouldExist = value;
        bool exists = _dst_charid != null;
        // Example: with dst_charid unset, setting dst_charidSpecified to true stores 0, and field
        // 7 is then written as its key followed by a single zero byte.
        if (shouldExist != exists) _dst_charid = value ? (this.dst_charid) : (int?)null;
      }
    }
    private bool ShouldSerializedst_charid() { return dst_charidSpecified; }
    /// <summary>
    /// Reset and ShouldSerialize both go through the Specified property, so the presence rule for
    /// each member is kept in that one property.
    /// </summary>
    private void Resetdst_charid() { dst_charidSpecified = false; }

    [pb::ProtoMember(8, IsRequired = false, Name=@"dst_name", DataFormat = pb::DataFormat.Default)]
    public string dst_name {
      get { return _dst_name ?? ""; }
      set { _dst_name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool dst_nameSpecified {
      get { return _dst_name != null; }
      set {
        bool shouldExist = value;
        bool exists = _dst_name != null;
        if (shouldExist != exists) _dst_name = value ? (this.dst_name) : (string)null;
      }
    }
    private bool ShouldSerializedst_name() { return dst_nameSpecified; }
    private void Resetdst_name() { dst_nameSpecified = false; }

    [pb::ProtoMember(9, IsRequired = false, Name=@"chartype", DataFormat = pb::DataFormat.TwosComplement)]

    public int chartype {
      get { return _chartype ?? default(int); }
      set { _chartype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool chartypeSpecified {
      get { return _chartype != null; }
      set {
        bool shouldExist = value;
        bool exists = _chartype != null;
        if (shouldExist != exists) _chartype = value ? (this.chartype) : (int?)null;
      }
    }
    private bool ShouldSerializechartype() { return chartypeSpecified; }
    private void Resetchartype() { chartypeSpecified = false; }

    [pb::ProtoMember(10, IsRequired = false, Name=@"chat_date", DataFormat = pb::DataFormat.TwosComplement)]

    public int chat_date {
      // As with every int member here, an unset value and an explicit 0 read the same through this
      // getter; only chat_dateSpecified separates them.
      get { return _chat_date ?? default(int); }
      set { _chat_date = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool chat_dateSpecified {
      get { return _chat_date != null; }
      set {
        bool shouldExist = value;
        bool exists = _chat_date != null;
        if (shouldExist != exists) _chat_date = value ? (this.chat_date) : (int?)null;
      }
    }
    private bool ShouldSerializechat_date() { return chat_dateSpecified; }
    private void Resetchat_date() { chat_dateSpecified = false; }

    [pb::ProtoMember(11, IsRequired = false, Name=@"modelid", DataFormat = pb::DataFormat.TwosComplement)]

    public int modelid {
      get { return _modelid ?? default(int); }
      set { _modelid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool modelidSpecified {
      get { return _modelid != null; }
      set {
        bool shouldExist = value;
        bool exists = _modelid != null;
        if (shouldExist != exists) _modelid = value ? (this.modelid) : (int?)null;
      }
    }
    private bool ShouldSerializemodelid() { return modelidSpecified; }
    private void Resetmodelid() { modelidSpecified = false; }

    [pb::ProtoMember(12, IsRequired = false, Name=@"viplevel", DataFormat = pb::DataFormat.TwosComplement)]

    public int viplevel {
      get { return _viplevel ?? default(int); }
      set { _viplevel = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool viplevelSpecified {
      get { return _viplevel != null; }
      set {
        bool shouldExist = value;
        bool exists = _viplevel != null;
        if (shouldExist != exists) _viplevel = value ? (this.viplevel) : (int?)null;
      }
    }
    private bool ShouldSerializeviplevel() { return viplevelSpecified; }
    private void Resetviplevel() { viplevelSpecified = false; }

    [pb::ProtoMember(13, IsRequired = false, Name=@"chat_border", DataFormat = pb::DataFormat.TwosComplement)]

    public int chat_border {
      get { return _chat_border ?? default(int); }
      set { _chat_border = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool chat_borderSpecified {
      get { return _chat_border != null; }
      set {
        bool shouldExist = value;
        bool exists = _chat_border != null;
        if (shouldExist != exists) _chat_border = value ? (this.chat_border) : (int?)null;
      }
    }
    private bool ShouldSerializechat_border() { return chat_borderSpecified; }
    private void Resetchat_border() { chat_borderSpecified = false; }

    [pb::ProtoMember(14, IsRequired = false, Name=@"gangid", DataFormat = pb::DataFormat.TwosComplement)]

    public int gangid {
      get { return _gangid ?? default(int); }
      set { _gangid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool gangidSpecified {
      get { return _gangid != null; }
      set {
        bool shouldExist = value;
        bool exists = _gangid != null;
        if (shouldExist != exists) _gangid = value ? (this.gangid) : (int?)null;
      }
    }
    private bool ShouldSerializegangid() { return gangidSpecified; }
    private void Resetgangid() { gangidSpecified = false; }

    [pb::ProtoMember(15, IsRequired = false, Name=@"gangname", DataFormat = pb::DataFormat.Default)]
    public string gangname {
      get { return _gangname ?? ""; }
      set { _gangname = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool gangnameSpecified {
      get { return _gangname != null; }
      set {
        bool shouldExist = value;
        bool exists = _gangname != null;
        if (shouldExist != exists) _gangname = value ? (this.gangname) : (string)null;
      }
    }
    private bool ShouldSerializegangname() { return gangnameSpecified; }
    private void Resetgangname() { gangnameSpecified = false; }

    /// <summary>
    /// Fields 16 and 17 need a two-byte key on the wire, because keys for field numbers above 15 no
    /// longer fit in one varint byte.
    /// </summary>
    [pb::ProtoMember(16, IsRequired = false, Name=@"time_str", DataFormat = pb::DataFormat.Default)]
    public string time_str {
      get { return _time_str ?? ""; }
      set { _time_str = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool time_strSpecified {
      get { return _time_str != null; }
      set {
        bool shouldExist = value;
        bool exists = _time_str != null;
        if (shouldExist != exists) _time_str = value ? (this.time_str) : (string)null;
      }
    }
    private bool ShouldSerializetime_str() { return time_strSpecified; }
    private void Resettime_str() { time_strSpecified = false; }

    [pb::ProtoMember(17, IsRequired = false, Name=@"param1", DataFormat = pb::DataFormat.Default)]
    public string param1 {
      get { return _param1 ?? ""; }
      set { _param1 = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool param1Specified {
      get { return _param1 != null; }
      set {
        bool shouldExist = value;
        bool exists = _param1 != null;
        // Example: setting param1Specified to false after param1 was "x" nulls the field, so
        // param1 then reads "" and field 17 is skipped.
        if (shouldExist != exists) _param1 = value ? (this.param1) : (string)null;
      }
    }
    private bool ShouldSerializeparam1() { return param1Specified; }
    private void Resetparam1() { param1Specified = false; }
    
    /// <summary>
    /// Creates the extension store lazily when createIfMissing is true. The store holds fields that
    /// this class has no member for, so they survive a read followed by a rewrite.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// The id is required and non-nullable, so it is written even when it equals the enum's default
  /// of 0, and a freshly constructed instance carries that default.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"ParamInfo")]
  public class ParamInfo : pb::IExtensible {
    private kParamID _id;
    private int? _value;
    private string _name;
    private pb::IExtension extensionObject;
    
    public ParamInfo() {}
    
    [pb::ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = pb::DataFormat.TwosComplement)]
    public kParamID id {
      // Returns the stored enum as is; a required member has no presence flag, so there is no
      // unset state to fall back from.
      get { return _id; }
      set { _id = value; }
    }

    [pb::ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = pb::DataFormat.TwosComplement)]

    public int value {
      get { return _value ?? default(int); }
      set { _value = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool valueSpecified {
      get { return _value != null; }
      set {
        bool shouldExist = value;
        bool exists = _value != null;
        // Here value is the incoming bool, so the this. prefix is what reaches the int property;
        // without it, the name would refer to the bool parameter.
        if (shouldExist != exists) _value = value ? (this.value) : (int?)null;
      }
    }
    private bool ShouldSerializevalue() { return valueSpecified; }
    private void Resetvalue() { valueSpecified = false; }

    [pb::ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = pb::DataFormat.Default)]
    public string name {
      // An unset name reads as empty, matching the string members of MessageChat.
      get { return _name ?? ""; }
      set { _name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool nameSpecified {
      get { return _name != null; }
      set {
        bool shouldExist = value;
        bool exists = _name != null;
        if (shouldExist != exists) _name = value ? (this.name) : (string)null;
      }
    }
    private bool ShouldSerializename() { return nameSpecified; }
    private void Resetname() { nameSpecified = false; }
    
    /// <summary>
    /// Uses the same lazy extension store as MessageChat, one per instance.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}

#endregion

#pragma warning restore 1591, 0612, 3021

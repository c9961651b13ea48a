/*
 * Declares protobuf-net wire contracts for a set of transport request and notification messages,
 * each implementing IExtensible so fields the contract does not know are held in a lazily created
 * extension object. Every message has an optional field 1 of the kTransport enum whose getter
 * falls back to a message-specific constant, so reading id gives the message type even when it was
 * never sent. Optional fields keep a nullable backing value where null means absent; the getter
 * hides that behind a default, and the paired Specified property, ShouldSerialize method and Reset
 * method expose, test and clear that presence. Required fields use plain backing fields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::ProtoBuf;
using SystemType = global::System;

namespace com.bridano.v2.transport {

  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageSendInviteHelpReq")]
  public partial class MessageSendInviteHelpReq : pb::IExtensible {
    /// <summary>
    /// Null here means field 1 is absent, which is distinct from holding the default enum value.
    /// </summary>
    private com.bridano.v2.transport.kTransport? _id;
    /// <summary>
    /// TwosComplement writes the enum as a plain varint, so a negative value would take the full
    /// ten bytes rather than a zigzag-encoded short form.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.transport.kTransport id {
      // When nothing has been set or read from the wire, this returns the send-invite-help
      // constant, so callers dispatching on id still see the right type while idSpecified stays
      // false.
      get { return _id ?? com.bridano.v2.transport.kTransport.kMessageTransport_SendInviteHelpReq_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      // The assignment runs only when the request changes presence: setting true on an empty field
      // stores the current getter value (the default constant), and setting false on a present
      // field nulls it; any other call leaves the field unchanged.
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.transport.kTransport?)null; }
    }
    /// <summary>
    /// Follows the ShouldSerialize naming pattern, letting the serializer skip field 1 whenever the
    /// backing value is null.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    /// <summary>
    /// Follows the Reset naming pattern and clears presence by going through idSpecified, not by
    /// assigning the default.
    /// </summary>
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Starts null and is only filled when GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private pb::IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so the extension store is reachable only through an
    /// IExtensible reference, not through the message type itself.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageAgreeAssistNoti")]
  public partial class MessageAgreeAssistNoti : pb::IExtensible {
    private com.bridano.v2.transport.kTransport? _id;
    /// <summary>
    /// Backs a required field, so there is no nullable wrapper or Specified pair: an unset value is
    /// simply 0.
    /// </summary>
    private int _charid;
    /// <summary>
    /// Required string with no fallback getter, so it stays null until assigned or read.
    /// </summary>
    private string _charname;
    private int _quality;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.transport.kTransport id {
      // Same pattern as the other messages, but the fallback is the agree-assist notification
      // constant, so each class reports its own type by default.
      get { return _id ?? com.bridano.v2.transport.kTransport.kMessageTransport_AgreeAssitNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.transport.kTransport?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// IsRequired true marks this field as always part of the message rather than presence-tracked.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid {
      get { return _charid; }
      set { _charid = value; }
    }
    /// <summary>
    /// DataFormat.Default on a string means standard length-prefixed UTF-8.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string charname {
      get { return _charname; }
      set { _charname = value; }
    }
    /// <summary>
    /// Required like charid; a fresh instance reads 0 until set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality {
      get { return _quality; }
      set { _quality = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageAnswerInviteHelpReq")]
  public partial class MessageAnswerInviteHelpReq : pb::IExtensible {
    private com.bridano.v2.transport.kTransport? _id;
    /// <summary>
    /// Optional integer: null means field 2 was not supplied.
    /// </summary>
    private int? _inviterid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.transport.kTransport id {
      get { return _id ?? com.bridano.v2.transport.kTransport.kMessageTransport_InviteHelpAnswerReq_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.transport.kTransport?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"inviterid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int inviterid {
      // Returns 0 when absent, so a reader cannot tell an explicit 0 from a missing inviter
      // without checking inviteridSpecified.
      get { return _inviterid ?? default(int); }
      set { _inviterid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool inviteridSpecified {
      get { return _inviterid != null; }
      // Example: on a new instance inviterid reads 0 and inviteridSpecified is false; setting it
      // true stores 0 and makes field 2 serialize as 0; setting it false again nulls the backing
      // value.
      set { if (value == (_inviterid == null)) _inviterid = value ? this.inviterid : (int?)null; }
    }
    private bool ShouldSerializeinviterid() { return inviteridSpecified; }
    private void Resetinviterid() { inviteridSpecified = false; }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageInviteHelpResultNoti")]
  public partial class MessageInviteHelpResultNoti : pb::IExtensible {
    private com.bridano.v2.transport.kTransport? _id;
    private int _charid;
    private string _charname;
    private int _level;
    private int _model;
    /// <summary>
    /// Only the gangname field in this message is an optional string; null marks it absent.
    /// </summary>
    private string _gangname;
    private int? _gangid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.transport.kTransport id {
      get { return _id ?? com.bridano.v2.transport.kTransport.kMessageTransport_InviteHelpResultNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.transport.kTransport?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid {
      get { return _charid; }
      set { _charid = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string charname {
      get { return _charname; }
      set { _charname = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level {
      get { return _level; }
      set { _level = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"model", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int model {
      get { return _model; }
      set { _model = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"gangname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gangname {
      // Absent reads as an empty string, so an empty name and a missing one look the same here.
      get { return _gangname ?? string.Empty; }
      // Assigning null through this setter also clears presence, because presence is just the
      // backing value being non-null.
      set { _gangname = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool gangnameSpecified {
      get { return _gangname != null; }
      // Setting true on an absent name stores string.Empty via the getter, so the field is then
      // written as an empty string.
      set { if (value == (_gangname == null)) _gangname = value ? this.gangname : (string)null; }
    }
    private bool ShouldSerializegangname() { return gangnameSpecified; }
    private void Resetgangname() { gangnameSpecified = false; }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"gangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gangid {
      // Absent gangid reads as 0, same as inviterid.
      get { return _gangid ?? default(int); }
      set { _gangid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool gangidSpecified {
      get { return _gangid != null; }
      set { if (value == (_gangid == null)) _gangid = value ? this.gangid : (int?)null; }
    }
    private bool ShouldSerializegangid() { return gangidSpecified; }
    private void Resetgangid() { gangidSpecified = false; }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCallBestTransportReq")]
  public partial class MessageCallBestTransportReq : pb::IExtensible {
    private com.bridano.v2.transport.kTransport? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.transport.kTransport id {
      // Carries only the id field, so an instance with nothing set serializes to no fields at all
      // while id still reads as the call-best-transport constant.
      get { return _id ?? com.bridano.v2.transport.kTransport.kMessageTransport_CallBestTransportReq_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.transport.kTransport?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageTransportSpeedUpReq")]
  public partial class MessageTransportSpeedUpReq : pb::IExtensible {
    private com.bridano.v2.transport.kTransport? _id;
    /// <summary>
    /// Optional integer field 2; its meaning is not given by this contract.
    /// </summary>
    private int? _speedtype;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.transport.kTransport id {
      get { return _id ?? com.bridano.v2.transport.kTransport.kMessageTransport_TransportSpeedUpReq_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.transport.kTransport?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"speedtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int speedtype {
      // Returns 0 when the value was not supplied.
      get { return _speedtype ?? default(int); }
      set { _speedtype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool speedtypeSpecified {
      get { return _speedtype != null; }
      set { if (value == (_speedtype == null)) _speedtype = value ? this.speedtype : (int?)null; }
    }
    private bool ShouldSerializespeedtype() { return speedtypeSpecified; }
    private void Resetspeedtype() { speedtypeSpecified = false; }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageRobberReq")]
  public partial class MessageRobberReq : pb::IExtensible {
    private com.bridano.v2.transport.kTransport? _id;
    /// <summary>
    /// Unlike the required charid fields in the notification messages, this one is optional and
    /// nullable.
    /// </summary>
    private int? _charid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.transport.kTransport id {
      get { return _id ?? com.bridano.v2.transport.kTransport.kMessageTransport_RobberReq_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.transport.kTransport?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid {
      get { return _charid ?? default(int); }
      set { _charid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool charidSpecified {
      get { return _charid != null; }
      // Turning presence on for an absent charid stores 0, so charid 0 is then sent explicitly.
      set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
    }
    private bool ShouldSerializecharid() { return charidSpecified; }
    private void Resetcharid() { charidSpecified = false; }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageOpenCloseTransNotiReq")]
  public partial class MessageOpenCloseTransNotiReq : pb::IExtensible {
    private com.bridano.v2.transport.kTransport? _id;
    /// <summary>
    /// Optional field 2 of this request; null means no action value was supplied.
    /// </summary>
    private int? _actiontype;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.transport.kTransport id {
      get { return _id ?? com.bridano.v2.transport.kTransport.kMessageTransport_OpenCloseTransNoti_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.transport.kTransport?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"actiontype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int actiontype {
      // Falls back to 0 when absent, same as the other optional integers.
      get { return _actiontype ?? default(int); }
      set { _actiontype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool actiontypeSpecified {
      get { return _actiontype != null; }
      // Same presence toggle as the other Specified setters: only a change of presence touches the
      // backing value.
      set { if (value == (_actiontype == null)) _actiontype = value ? this.actiontype : (int?)null; }
    }
    private bool ShouldSerializeactiontype() { return actiontypeSpecified; }
    private void Resetactiontype() { actiontypeSpecified = false; }

    private pb::IExtension extensionObject;
    /// <summary>
    /// Each class keeps its own extension store, so unknown fields do not cross between messages.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}

#endregion Designer generated code

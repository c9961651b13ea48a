/*
 * Defines the protobuf-net message contracts for one group of messages: adding players, reporting
 * an error code, starting a team copy, loading into and entering that copy, sending a list of
 * random ints, requesting entry and kicking a player. Each optional scalar keeps a nullable
 * backing field behind a property that returns a default when unset. Each such scalar also has
 * Specified, ShouldSerialize and Reset members that protobuf-net finds by name, so only fields
 * that were set are written. Field 1 of every message is an id of enum kCross whose getter falls
 * back to a constant fixed per class, so reading id on an unset message still yields that class's
 * own constant. Required ints are always written, and repeated fields are getter-only lists filled
 * in place. Each class implements IExtensible, storing fields that the contract does not declare
 * in extensionObject.
 */
using com.bridano.v2.cross;
using com.bridano.v2.character;

#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bridano.v2.cross {
  #region Messages
  /// <summary>
  /// Carries a batch of full player records, the copy id they enter, and an optional new_coming
  /// value.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCrossAddPlayer")]
  public class MessageCrossAddPlayer : pb::IExtensible {
    /// <summary>
    /// Nullable so that "never set" differs from "set to the default"; while it is null, field 1 is
    /// left out when writing.
    /// </summary>
    private com.bridano.v2.cross.kCross? _id;
    /// <summary>
    /// Readonly and created with the object, so infos is never null; with no setter, both
    /// protobuf-net and callers add items to this same list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PlayerFullInfo> _infos = new global::System.Collections.Generic.List<PlayerFullInfo>();
    /// <summary>
    /// Plain int with no Specified companion, so this field has no unset state.
    /// </summary>
    private int _enter_copyid;
    private int? _new_coming;
    /// <summary>
    /// Holds wire fields that this contract does not declare; it is created lazily through
    /// GetExtensionObject.
    /// </summary>
    private pb::IExtension extensionObject;
    /// <summary>
    /// Tag numbers and data formats are the wire contract, and changing them breaks decoding on the
    /// other side. TwosComplement writes a plain varint, so a negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.cross.kCross id {
      // An unset id still reads as this class's constant, so code that branches on id gets a
      // usable value even though nothing was written.
      get { return _id ?? com.bridano.v2.cross.kCross.kMessageCross_AddPlayer_RS; }
      // Any assignment, even of the default constant, marks the field as set and gets it written.
      set { _id = value; }
    }
    /// <summary>Gets whether the "id" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      // Acts only when the requested state differs from the current one. On a fresh message,
      // idSpecified = true finds _id null and stores this.id (the default constant), so the field
      // becomes written. On a set field, false stores null. Repeating either call changes nothing.
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.cross.kCross?)null; }
    }
    /// <summary>
    /// protobuf-net calls this by naming convention to decide whether to write field 1, and it
    /// returns false while _id is null.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    /// <summary>
    /// Also found by naming convention; it returns the field to the unset state, and the getter
    /// goes back to the default.
    /// </summary>
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// A repeated field: an empty list writes nothing, and each PlayerFullInfo is written as a
    /// nested message in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlayerFullInfo> infos {
      get { return _infos; }
    }

    /// <summary>
    /// IsRequired makes protobuf-net always write this field, so 0 is sent rather than left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"enter_copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enter_copyid {
      get { return _enter_copyid; }
      set { _enter_copyid = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"new_coming", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int new_coming {
      // An unset value reads as 0; only new_comingSpecified tells it apart from an explicit 0.
      get { return _new_coming ?? default(int); }
      set { _new_coming = value; }
    }
    /// <summary>Gets whether the "new_coming" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool new_comingSpecified {
      get { return _new_coming != null; }
      // Setting true on an unset field stores 0, so an explicit 0 is then written.
      set { if (value == (_new_coming == null)) _new_coming = value ? this.new_coming : (int?)null; }
    }
    private bool ShouldSerializenew_coming() { return new_comingSpecified; }
    private void Resetnew_coming() { new_comingSpecified = false; }

    #region Implementation of IExtensible
    /// <summary>
    /// An explicit interface implementation, reachable only through IExtensible. With
    /// createIfMissing false it reads the stored extension without allocating one.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  #endregion

  #region Messages
  /// <summary>
  /// Reports an error_code and an opt value; both are optional and read as 0 when absent.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCrossErrorCode")]
  public class MessageCrossErrorCode : pb::IExtensible {
    private com.bridano.v2.cross.kCross? _id;
    private int? _error_code;
    private int? _opt;
    private pb::IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.cross.kCross id {
      // The fallback constant differs from the one in MessageCrossAddPlayer, because each class
      // keeps its own default id.
      get { return _id ?? com.bridano.v2.cross.kCross.kMessageCross_CrossErrorCode_RS; }
      set { _id = value; }
    }
    /// <summary>Gets whether the "id" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.cross.kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Because an unset error_code reads as 0, a receiver that must tell "no code" from code 0 has
    /// to check error_codeSpecified.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"error_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int error_code {
      get { return _error_code ?? default(int); }
      set { _error_code = value; }
    }
    /// <summary>Gets whether the "error_code" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool error_codeSpecified {
      get { return _error_code != null; }
      // For example, error_codeSpecified = true on a fresh message sets _error_code to 0, and an
      // error_code of 0 is then written.
      set { if (value == (_error_code == null)) _error_code = value ? this.error_code : (int?)null; }
    }
    private bool ShouldSerializeerror_code() { return error_codeSpecified; }
    private void Reseterror_code() { error_codeSpecified = false; }

    /// <summary>
    /// opt uses tag 3, and like error_code it is written only after an assignment or after
    /// optSpecified is set true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"opt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int opt {
      get { return _opt ?? default(int); }
      set { _opt = value; }
    }
    /// <summary>Gets whether the "opt" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool optSpecified {
      get { return _opt != null; }
      // Setting false clears opt back to null, so a value already assigned is dropped from the
      // output.
      set { if (value == (_opt == null)) _opt = value ? this.opt : (int?)null; }
    }
    private bool ShouldSerializeopt() { return optSpecified; }
    private void Resetopt() { optSpecified = false; }

    #region Implementation of IExtensible
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  #endregion

  #region
  /// <summary>
  /// Names only a team through teamid; every field is optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCrossTeamCopyStartNotify")]
  public class MessageCrossTeamCopyStartNotify : pb::IExtensible {
    private com.bridano.v2.cross.kCross? _id;
    private int? _teamid;
    private pb::IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.cross.kCross id {
      get { return _id ?? com.bridano.v2.cross.kCross.kMessageCross_CrossTeamCopyStartNoti_RS; }
      set { _id = value; }
    }
    /// <summary>Gets whether the "id" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.cross.kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// An unset teamid reads as 0 and is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamid {
      get { return _teamid ?? default(int); }
      set { _teamid = value; }
    }
    /// <summary>Gets whether the "teamid" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool teamidSpecified {
      get { return _teamid != null; }
      // Setting true stores the current value, 0 when unset, so the field is written from then on.
      set { if (value == (_teamid == null)) _teamid = value ? this.teamid : (int?)null; }
    }
    private bool ShouldSerializeteamid() { return teamidSpecified; }
    private void Resetteamid() { teamidSpecified = false; }

    #region Implementation of IExtensible
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }
  /// <summary>
  /// Pairs a character record with a result value.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageEnterCrossTeamCopyLoadNoti")]
  public class MessageEnterCrossTeamCopyLoadNoti : pb::IExtensible {
    private com.bridano.v2.cross.kCross? _id;
    /// <summary>
    /// A reference field with no Specified companion, where null itself means absent.
    /// </summary>
    private com.bridano.v2.character.CharInfo _player;
    private int? _result;
    private pb::IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.cross.kCross id {
      get { return _id ?? com.bridano.v2.cross.kCross.kMessageCross_EnterCrossTeamCopyLoadNoti_SR; }
      set { _id = value; }
    }
    /// <summary>Gets whether the "id" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.cross.kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// DefaultValue(null) marks null as the default, so a null player is not written and an absent
    /// player reads back as null. Callers must check it before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.bridano.v2.character.CharInfo player {
      get { return _player; }
      set { _player = value; }
    }

    /// <summary>
    /// An unset result reads as 0, which looks the same as an explicit 0 unless resultSpecified is
    /// checked.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result {
      get { return _result ?? default(int); }
      set { _result = value; }
    }
    /// <summary>Gets whether the "result" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool resultSpecified {
      get { return _result != null; }
      set { if (value == (_result == null)) _result = value ? this.result : (int?)null; }
    }
    private bool ShouldSerializeresult() { return resultSpecified; }
    private void Resetresult() { resultSpecified = false; }

    #region Implementation of IExtensible
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }
  /// <summary>
  /// Carries an id and a list of ints.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCrossRandomSerialNoti")]
  public class MessageCrossRandomSerialNoti : pb::IExtensible {
    private com.bridano.v2.cross.kCross? _id;
    /// <summary>
    /// Follows the same getter-only list rule as infos, so rands is never null and is filled in
    /// place.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _rands = new global::System.Collections.Generic.List<int>();
    private pb::IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.cross.kCross id {
      get { return _id ?? com.bridano.v2.cross.kCross.kMessageCross_CrossRandomSerialNoti_RS; }
      set { _id = value; }
    }
    /// <summary>Gets whether the "id" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.cross.kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// IsPacked is not set, so each element is written with its own tag. For example, a list of
    /// three ints becomes three tag/value pairs, read back in the same order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"rands", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> rands {
      get { return _rands; }
    }

    #region Implementation of IExtensible
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Carries the copy and team ids, an address and port pair, and two fps values; all of them are
  /// optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageEnterCrossTeamCopyNoti")]
  public class MessageEnterCrossTeamCopyNoti : pb::IExtensible {
    private com.bridano.v2.cross.kCross? _id;
    private int? _copyid;
    private int? _teamid;
    /// <summary>
    /// A null backing string means unset, the same as a null nullable int elsewhere.
    /// </summary>
    private string _rs_addr;
    private int? _rs_port;
    private int? _physical_fps;
    private int? _net_fps;
    private pb::IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.cross.kCross id {
      get { return _id ?? com.bridano.v2.cross.kCross.kMessageCross_EnterTeamCopyNoti_RS; }
      set { _id = value; }
    }
    /// <summary>Gets whether the "id" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.cross.kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid {
      get { return _copyid ?? default(int); }
      set { _copyid = value; }
    }
    /// <summary>Gets whether the "copyid" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool copyidSpecified {
      get { return _copyid != null; }
      set { if (value == (_copyid == null)) _copyid = value ? this.copyid : (int?)null; }
    }
    private bool ShouldSerializecopyid() { return copyidSpecified; }
    private void Resetcopyid() { copyidSpecified = false; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamid {
      get { return _teamid ?? default(int); }
      set { _teamid = value; }
    }
    /// <summary>Gets whether the "teamid" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool teamidSpecified {
      get { return _teamid != null; }
      set { if (value == (_teamid == null)) _teamid = value ? this.teamid : (int?)null; }
    }
    private bool ShouldSerializeteamid() { return teamidSpecified; }
    private void Resetteamid() { teamidSpecified = false; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rs_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rs_addr {
      // The getter never returns null, because an unset address reads as an empty string;
      // rs_addrSpecified is the way to detect absence.
      get { return _rs_addr ?? ""; }
      // Assigning null clears the field, because null in the backing string is the unset state.
      set { _rs_addr = value; }
    }
    /// <summary>Gets whether the "rs_addr" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool rs_addrSpecified {
      get { return _rs_addr != null; }
      // Setting true on an unset field stores the empty string, so an empty address is then
      // written.
      set { if (value == (_rs_addr == null)) _rs_addr = value ? this.rs_addr : (string)null; }
    }
    private bool ShouldSerializers_addr() { return rs_addrSpecified; }
    private void Resetrs_addr() { rs_addrSpecified = false; }

    /// <summary>
    /// Nothing here limits rs_port to a port range; any int is stored and written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"rs_port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rs_port {
      get { return _rs_port ?? default(int); }
      set { _rs_port = value; }
    }
    /// <summary>Gets whether the "rs_port" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool rs_portSpecified {
      get { return _rs_port != null; }
      set { if (value == (_rs_port == null)) _rs_port = value ? this.rs_port : (int?)null; }
    }
    private bool ShouldSerializers_port() { return rs_portSpecified; }
    private void Resetrs_port() { rs_portSpecified = false; }

    /// <summary>
    /// physical_fps reads as 0 when unset, the same as an explicit 0 unless physical_fpsSpecified
    /// is checked.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"physical_fps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int physical_fps {
      get { return _physical_fps ?? default(int); }
      set { _physical_fps = value; }
    }
    /// <summary>Gets whether the "physical_fps" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool physical_fpsSpecified {
      get { return _physical_fps != null; }
      set { if (value == (_physical_fps == null)) _physical_fps = value ? this.physical_fps : (int?)null; }
    }
    private bool ShouldSerializephysical_fps() { return physical_fpsSpecified; }
    private void Resetphysical_fps() { physical_fpsSpecified = false; }

    /// <summary>
    /// net_fps follows the same rule as physical_fps: 0 when unset, and it is written only once
    /// set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"net_fps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int net_fps {
      get { return _net_fps ?? default(int); }
      set { _net_fps = value; }
    }
    /// <summary>Gets whether the "net_fps" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool net_fpsSpecified {
      get { return _net_fps != null; }
      set { if (value == (_net_fps == null)) _net_fps = value ? this.net_fps : (int?)null; }
    }
    private bool ShouldSerializenet_fps() { return net_fpsSpecified; }
    private void Resetnet_fps() { net_fpsSpecified = false; }

    #region Implementation of IExtensible
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Carries only the id and a character record.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageEnterCrossTeamCopyRequest")]
  public class MessageEnterCrossTeamCopyRequest : pb::IExtensible {
    private com.bridano.v2.cross.kCross? _id;
    private com.bridano.v2.character.CharInfo _player;
    private pb::IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.cross.kCross id {
      get { return _id ?? com.bridano.v2.cross.kCross.kMessageCross_EnterCrossTeamCopy_SR; }
      set { _id = value; }
    }
    /// <summary>Gets whether the "id" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.cross.kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// As in the load message, a null player is not written and reads back as null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.bridano.v2.character.CharInfo player {
      get { return _player; }
      set { _player = value; }
    }

    #region Implementation of IExtensible
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  /// <summary>
  /// Carries an optional character record together with a required charid.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCrossKickPlayerNoti")]
  public class MessageCrossKickPlayerNoti : pb::IExtensible {
    private com.bridano.v2.cross.kCross? _id;
    private com.bridano.v2.character.CharInfo _player;
    /// <summary>
    /// A plain int because charid is required and has no unset state.
    /// </summary>
    private int _charid;
    private pb::IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.cross.kCross id {
      get { return _id ?? com.bridano.v2.cross.kCross.kMessageCross_CrossKickPlayerNoti_SRS; }
      set { _id = value; }
    }
    /// <summary>Gets whether the "id" field is set</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.cross.kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// player may be null while charid is still sent, so a receiver cannot rely on both being
    /// present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.bridano.v2.character.CharInfo player {
      get { return _player; }
      set { _player = value; }
    }

    /// <summary>
    /// IsRequired means charid is always written, even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid {
      get { return _charid; }
      set { _charid = value; }
    }

    #region Implementation of IExtensible
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }
  #endregion
}

#pragma warning restore 1591, 0612, 3021
#endregion

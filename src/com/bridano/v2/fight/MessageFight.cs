/*
 * Defines the protobuf-net contracts for gang fight data. ClientGangFightMember describes one
 * fighter. ClientGangReportInfo pairs a winning and a losing member. MessageFightMemberListNoti
 * carries a list of members, two progress values and the two gang names, and
 * MessageGetFightMemberRequest is a request whose only field is its id. Optional scalars use
 * nullable backing fields with default-returning getters plus Specified, ShouldSerialize and Reset
 * members, so only fields that were set are written. Unlike the expedition messages, these classes
 * declare no msgIdentifity constant: the kFight code is reachable only through each id getter's
 * fallback.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
using com.bridano.v2.character;
namespace com.bridano.v2.fight {
  #region Messages

  #region ClientGangReportInfo

  /// <summary>
  /// Report pairing two members; both tags are required nested messages.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientGangReportInfo")]
  public class ClientGangReportInfo : global::ProtoBuf.IExtensible {
    public ClientGangReportInfo() {}

    #region Designer generated code
    /// <summary>
    /// Starts null and has no fallback or Specified pair, so callers assign both winPlayer and
    /// losePlayer before sending a report.
    /// </summary>
    private ClientGangFightMember _winPlayer;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"winPlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ClientGangFightMember winPlayer {
      get { return _winPlayer; }
      set { _winPlayer = value; }
    }

    private ClientGangFightMember _losePlayer;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"losePlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ClientGangFightMember losePlayer {
      get { return _losePlayer; }
      set { _losePlayer = value; }
    }
    #endregion
    #region IExtensible

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { 
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  #endregion

  #region ClientGangFightMember

  /// <summary>
  /// Fighter record: charid and gangid are required ints that are always written, and tags 3 to 7
  /// are optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ClientGangFightMember")]
  public class ClientGangFightMember : global::ProtoBuf.IExtensible {
    public ClientGangFightMember() {}

    #region Designer generated code
    private int _charid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid {
      get { return _charid; }
      set { _charid = value; }
    }

    private int _gangid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gangid {
      get { return _gangid; }
      set { _gangid = value; }
    }

    private string _charname;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string charname {
      // Unset reads as "". Only null leaves tag 3 out; an assigned "" is still sent.
      get { return _charname ?? ""; }
      set { _charname = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool charnameSpecified {
      get { return _charname != null; }
      // Example: charnameSpecified = true on an unset name stores "", so an empty name is then
      // written.
      set { if (value == (_charname == null)) _charname = value ? charname : (string)null; }
    }
    private bool ShouldSerializecharname() { return charnameSpecified; }
    private void Resetcharname() { charnameSpecified = false; }

    /// <summary>
    /// Tags 4 to 6 (power, state, place) use the optional int pattern with a 0 fallback, so unset
    /// and 0 look alike unless the Specified flag is checked.
    /// </summary>
    private int? _power;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int power {
      get { return _power ?? default(int); }
      set { _power = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool powerSpecified {
      get { return _power != null; }
      set { if (value == (_power == null)) _power = value ? power : (int?)null; }
    }
    private bool ShouldSerializepower() { return powerSpecified; }
    private void Resetpower() { powerSpecified = false; }

    private int? _state;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state {
      get { return _state ?? default(int); }
      set { _state = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool stateSpecified {
      get { return _state != null; }
      set { if (value == (_state == null)) _state = value ? state : (int?)null; }
    }
    private bool ShouldSerializestate() { return stateSpecified; }
    private void Resetstate() { stateSpecified = false; }

    private int? _place;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"place", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int place {
      get { return _place ?? default(int); }
      set { _place = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool placeSpecified {
      get { return _place != null; }
      set { if (value == (_place == null)) _place = value ? place : (int?)null; }
    }
    private bool ShouldSerializeplace() { return placeSpecified; }
    private void Resetplace() { placeSpecified = false; }

    private int? _is_online;
    /// <summary>
    /// Stored as an int rather than a bool; an unset value reads as 0, the same as an explicit 0,
    /// so is_onlineSpecified separates the two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"is_online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int is_online {
      get { return _is_online ?? default(int); }
      set { _is_online = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool is_onlineSpecified {
      get { return _is_online != null; }
      set { if (value == (_is_online == null)) _is_online = value ? is_online : (int?)null; }
    }
    private bool ShouldSerializeis_online() { return is_onlineSpecified; }
    private void Resetis_online() { is_onlineSpecified = false; }
    #endregion
    #region IExtensible

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { 
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  #endregion

  #region MessageGetFightMemberRequest

  /// <summary>
  /// Request whose only field is id; with id unset, nothing is written, and the receiver's getter
  /// supplies GetFightMember_C.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageGetFightMemberRequest")]
  public class MessageGetFightMemberRequest : global::ProtoBuf.IExtensible {
    public MessageGetFightMemberRequest() {}

    #region Designer generated code
    private global::com.bridano.v2.fight.kFight? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.fight.kFight id {
      get { return _id ?? global::com.bridano.v2.fight.kFight.kMessageFight_GetFightMember_C; }
      set { _id = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool idSpecified {
      get { return _id != null; }
      // Same transition rule as the other Specified setters: only a change between set and unset
      // has any effect.
      set { if (value == (_id == null)) _id = value ? id : (global::com.bridano.v2.fight.kFight?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    #endregion
    #region IExtensible

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { 
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  #endregion

  #region MessageFightMemberListNoti

  /// <summary>
  /// Notification listing members; isAll is required, members is repeated, and tags 4 to 7 are
  /// optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageFightMemberListNoti")]
  public class MessageFightMemberListNoti : global::ProtoBuf.IExtensible {
    public MessageFightMemberListNoti() {}

    #region Designer generated code
    private global::com.bridano.v2.fight.kFight? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.fight.kFight id {
      // Falls back to FightMemberList_S, so an id read from a decoded message that lacked tag 1
      // still carries this notification's code.
      get { return _id ?? global::com.bridano.v2.fight.kFight.kMessageFight_FightMemberList_S; }
      set { _id = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? id : (global::com.bridano.v2.fight.kFight?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// A required int, always written and 0 until assigned.
    /// </summary>
    private int _isAll;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isAll", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isAll {
      get { return _isAll; }
      set { _isAll = value; }
    }

    /// <summary>
    /// Read-only list. Each element is encoded as a nested ClientGangFightMember under tag 3, and
    /// decoding appends to this same instance, so callers fill it with Add instead of assigning a
    /// new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ClientGangFightMember> _members = new global::System.Collections.Generic.List<ClientGangFightMember>();
    [global::ProtoBuf.ProtoMember(3, Name=@"members", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ClientGangFightMember> members {
      get { return _members; }
    }
  
    /// <summary>
    /// A reference-typed optional field: null itself means unset, so no Specified pair exists, and
    /// DefaultValue(null) marks null as the default that is not written.
    /// </summary>
    private com.bridano.v2.character.AttrKeyValue _friend_progress = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"friend_progress", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.bridano.v2.character.AttrKeyValue friend_progress {
      get { return _friend_progress; }
      set { _friend_progress = value; }
    }

    /// <summary>
    /// Same handling as friend_progress: it is sent under tag 5 only when non-null.
    /// </summary>
    private com.bridano.v2.character.AttrKeyValue _enemy_progress = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"enemy_progress", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.bridano.v2.character.AttrKeyValue enemy_progress {
      get { return _enemy_progress; }
      set { _enemy_progress = value; }
    }

    private string _my_gangname;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"my_gangname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string my_gangname {
      // Returns "" when unset. Setting my_gangnameSpecified to true stores "" so that the empty
      // name is written.
      get { return _my_gangname ?? ""; }
      set { _my_gangname = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool my_gangnameSpecified {
      get { return _my_gangname != null; }
      set { if (value == (_my_gangname == null)) _my_gangname = value ? my_gangname : (string)null; }
    }
    private bool ShouldSerializemy_gangname() { return my_gangnameSpecified; }
    private void Resetmy_gangname() { my_gangnameSpecified = false; }

    private string _other_angname;
    /// <summary>
    /// Optional string under tag 7, with the same fallback and Specified handling as my_gangname.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"other_angname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string other_angname {
      get { return _other_angname ?? ""; }
      set { _other_angname = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool other_angnameSpecified {
      get { return _other_angname != null; }
      set { if (value == (_other_angname == null)) _other_angname = value ? other_angname : (string)null; }
    }
    private bool ShouldSerializeother_angname() { return other_angnameSpecified; }
    private void Resetother_angname() { other_angnameSpecified = false; }
    #endregion
    #region IExtensible

    /// <summary>
    /// Per-instance storage for unknown fields, created only on demand through the explicit
    /// IExtensible implementation below.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { 
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  #endregion

  #endregion
}

#endregion Designer generated code

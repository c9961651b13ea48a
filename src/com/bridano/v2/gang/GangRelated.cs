/*
 * Defines protobuf-net wire contracts for gang contest messages: request and notification types
 * that pair a kGang message kind in field 1 with a few payload fields, plus one shared record
 * type, ClientGangMemberContestPKInfo, that MessageGangMyGangContestPKInfoNoti carries as a nested
 * message. Each optional scalar is stored in a nullable backing field, so "never set" stays
 * distinct from "set to zero". protobuf-net reads the ShouldSerializeX method to decide whether a
 * member is written, and the XSpecified flag lets callers test or clear presence. No type holds
 * shared state, and no call order is needed beyond filling a message before serializing it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace com.bridano.v2.gang
{

    /// <summary>
    /// Record of one member's contest figures: identity fields in 1–4, repeated score entries in 5,
    /// and counters, current_hp and lingshou_index in 6–10; every member except score is optional
    /// and omitted from the wire when unset.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGangMemberContestPKInfo")]
    public class ClientGangMemberContestPKInfo : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Null means the field was never set or was read from a message that lacked it; the public
      /// getter hides that by returning 0, so use zoneidSpecified to tell an absent field from a
      /// real zero.
      /// </summary>
      private int? _zoneid;
      /// <summary>
      /// TwosComplement writes the int as a plain varint, so small non-negative values are short
      /// while any negative value takes ten bytes on the wire.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"zoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int zoneid
      {
        // Reading an unset field yields 0 and does not mark it as set; only assigning through the
        // setter does that.
        get { return _zoneid ?? default(int); }
        set { _zoneid = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool zoneidSpecified
      {
        get { return _zoneid != null; }
        // Acts only when the flag actually changes: setting true while null stores the current
        // getter value (0), so field 1 is then written as 0; setting false while holding 5 clears
        // it to null; setting true while already 5 does nothing.
        set { if (value == (_zoneid == null)) _zoneid = value ? this.zoneid : (int?)null; }
      }
      /// <summary>
      /// protobuf-net calls this by naming convention before writing field 1, so an unset zoneid is
      /// skipped rather than sent as 0.
      /// </summary>
      private bool ShouldSerializezoneid() { return zoneidSpecified; }
      /// <summary>
      /// Called by name when the member is reset to its default, which here means back to the
      /// unset, null state.
      /// </summary>
      private void Resetzoneid() { zoneidSpecified = false; }

      private int? _gangid;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int gangid
      {
        get { return _gangid ?? default(int); }
        set { _gangid = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool gangidSpecified
      {
        get { return _gangid != null; }
        set { if (value == (_gangid == null)) _gangid = value ? this.gangid : (int?)null; }
      }
      private bool ShouldSerializegangid() { return gangidSpecified; }
      private void Resetgangid() { gangidSpecified = false; }

      private int? _charid;
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int charid
      {
        get { return _charid ?? default(int); }
        set { _charid = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool charidSpecified
      {
        get { return _charid != null; }
        set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
      }
      private bool ShouldSerializecharid() { return charidSpecified; }
      private void Resetcharid() { charidSpecified = false; }

      /// <summary>
      /// Unlike the int fields, a string member can be cleared either by charnameSpecified = false
      /// or by assigning null through the setter.
      /// </summary>
      private string _charname;
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string charname
      {
        // Returns "" when unset, so callers never see null, but an empty result does not show
        // whether an empty name was actually sent; check charnameSpecified for that.
        get { return _charname ?? ""; }
        set { _charname = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool charnameSpecified
      {
        get { return _charname != null; }
        // Setting true while null stores "" from the getter, so an empty string field is then
        // written; setting false discards any stored name.
        set { if (value == (_charname == null)) _charname = value ? this.charname : null; }
      }
      private bool ShouldSerializecharname() { return charnameSpecified; }
      private void Resetcharname() { charnameSpecified = false; }

      /// <summary>
      /// Created once with the object and never replaced, so score is never null; an empty list
      /// writes nothing for field 5.
      /// </summary>
      private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _score = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
      /// <summary>
      /// With no setter, incoming repeated entries are added to this same list, so reusing an
      /// instance for a second deserialization keeps the earlier entries unless the list is cleared
      /// first.
      /// </summary>
      [global::ProtoBuf.ProtoMember(5, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> score
      {
        get { return _score; }
      }
      
      private int? _total_count;
      [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"total_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int total_count
      {
        get { return _total_count ?? default(int); }
        set { _total_count = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool total_countSpecified
      {
        get { return _total_count != null; }
        set { if (value == (_total_count == null)) _total_count = value ? this.total_count : (int?)null; }
      }
      private bool ShouldSerializetotal_count() { return total_countSpecified; }
      private void Resettotal_count() { total_countSpecified = false; }

      private int? _win_count;
      [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"win_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int win_count
      {
        get { return _win_count ?? default(int); }
        set { _win_count = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool win_countSpecified
      {
        get { return _win_count != null; }
        set { if (value == (_win_count == null)) _win_count = value ? this.win_count : (int?)null; }
      }
      private bool ShouldSerializewin_count() { return win_countSpecified; }
      private void Resetwin_count() { win_countSpecified = false; }

      private int? _continue_win;
      [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"continue_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int continue_win
      {
        get { return _continue_win ?? default(int); }
        set { _continue_win = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool continue_winSpecified
      {
        get { return _continue_win != null; }
        set { if (value == (_continue_win == null)) _continue_win = value ? this.continue_win : (int?)null; }
      }
      private bool ShouldSerializecontinue_win() { return continue_winSpecified; }
      private void Resetcontinue_win() { continue_winSpecified = false; }

      private int? _current_hp;
      [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"current_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int current_hp
      {
        get { return _current_hp ?? default(int); }
        set { _current_hp = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool current_hpSpecified
      {
        get { return _current_hp != null; }
        set { if (value == (_current_hp == null)) _current_hp = value ? this.current_hp : (int?)null; }
      }
      private bool ShouldSerializecurrent_hp() { return current_hpSpecified; }
      private void Resetcurrent_hp() { current_hpSpecified = false; }

      private int? _lingshou_index;
      [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"lingshou_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int lingshou_index
      {
        get { return _lingshou_index ?? default(int); }
        set { _lingshou_index = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool lingshou_indexSpecified
      {
        get { return _lingshou_index != null; }
        set { if (value == (_lingshou_index == null)) _lingshou_index = value ? this.lingshou_index : (int?)null; }
      }
      private bool ShouldSerializelingshou_index() { return lingshou_indexSpecified; }
      private void Resetlingshou_index() { lingshou_indexSpecified = false; }

      /// <summary>
      /// Holds fields the contract does not declare, so data from a newer sender can be kept on
      /// reading and written back out.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      /// <summary>
      /// Hands protobuf-net the extension store through the shared helper, which creates it only
      /// when createIfMissing is true; otherwise it may return null.
      /// </summary>
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  /// <summary>
  /// Client request carrying current_hp and lingshou_index; like the other message types, field 1
  /// identifies the message kind.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGangMyGangContestPKInfoRecordRequest")]
  public class MessageGangMyGangContestPKInfoRecordRequest : global::ProtoBuf.IExtensible
  {

    /// <summary>
    /// The kind is nullable like any other optional field, so a fresh instance does not write field
    /// 1 at all until id or idSpecified is set.
    /// </summary>
    private global::com.bridano.v2.gang.kGang? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.gang.kGang id
    {
      // The fallback only affects reading; because ShouldSerializeid checks presence, this
      // constant is not sent unless the caller assigns id or sets idSpecified to true.
      get { return _id ?? global::com.bridano.v2.gang.kGang.kMessageGang_MyGangContestPKInfoRecord_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // Setting idSpecified true on a fresh instance stores the fallback kind, which is the usual
      // way to have field 1 written without spelling out the enum value.
      set { if (value == (_id == null)) _id = value ? this.id : (global::com.bridano.v2.gang.kGang?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private int? _current_hp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"current_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int current_hp
    {
      get { return _current_hp ?? default(int); }
      set { _current_hp = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool current_hpSpecified
    {
      get { return _current_hp != null; }
      set { if (value == (_current_hp == null)) _current_hp = value ? this.current_hp : (int?)null; }
    }
    private bool ShouldSerializecurrent_hp() { return current_hpSpecified; }
    private void Resetcurrent_hp() { current_hpSpecified = false; }

    private int? _lingshou_index;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lingshou_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lingshou_index
    {
      get { return _lingshou_index ?? default(int); }
      set { _lingshou_index = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool lingshou_indexSpecified
    {
      get { return _lingshou_index != null; }
      set { if (value == (_lingshou_index == null)) _lingshou_index = value ? this.lingshou_index : (int?)null; }
    }
    private bool ShouldSerializelingshou_index() { return lingshou_indexSpecified; }
    private void Resetlingshou_index() { lingshou_indexSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request carrying a contest_id and a doit flag; both are optional and default to 0 and false
  /// when absent.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGangStartGangContestPKMatch")]
  public class MessageGangStartGangContestPKMatch : global::ProtoBuf.IExtensible
  {

    private global::com.bridano.v2.gang.kGang? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.gang.kGang id
    {
      get { return _id ?? global::com.bridano.v2.gang.kGang.kMessageGang_StartGangContestPKMatch_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (global::com.bridano.v2.gang.kGang?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private int? _contest_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"contest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int contest_id
    {
      get { return _contest_id ?? default(int); }
      set { _contest_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool contest_idSpecified
    {
      get { return _contest_id != null; }
      set { if (value == (_contest_id == null)) _contest_id = value ? this.contest_id : (int?)null; }
    }
    private bool ShouldSerializecontest_id() { return contest_idSpecified; }
    private void Resetcontest_id() { contest_idSpecified = false; }

    /// <summary>
    /// Nullable so that an explicit false can be told apart from an absent field; the getter alone
    /// cannot do that.
    /// </summary>
    private bool? _doit;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"doit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool doit
    {
      get { return _doit ?? false; }
      set { _doit = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool doitSpecified
    {
      get { return _doit != null; }
      // Setting doitSpecified true while null stores false, so field 3 is written with false
      // rather than left out.
      set { if (value == (_doit == null)) _doit = value ? this.doit : (bool?)null; }
    }
    private bool ShouldSerializedoit() { return doitSpecified; }
    private void Resetdoit() { doitSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request naming a zoneid and charid; either can be left unset, and the getters then report 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGangGetMyGangContestPKInfoRequest")]
  public class MessageGangGetMyGangContestPKInfoRequest : global::ProtoBuf.IExtensible
  {

    private global::com.bridano.v2.gang.kGang? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.gang.kGang id
    {
      get { return _id ?? global::com.bridano.v2.gang.kGang.kMessageGang_GetMyGangContestPKInfoRequest_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (global::com.bridano.v2.gang.kGang?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private int? _zoneid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"zoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int zoneid
    {
      get { return _zoneid ?? default(int); }
      set { _zoneid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool zoneidSpecified
    {
      get { return _zoneid != null; }
      set { if (value == (_zoneid == null)) _zoneid = value ? this.zoneid : (int?)null; }
    }
    private bool ShouldSerializezoneid() { return zoneidSpecified; }
    private void Resetzoneid() { zoneidSpecified = false; }

    private int? _charid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid
    {
      get { return _charid ?? default(int); }
      set { _charid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool charidSpecified
    {
      get { return _charid != null; }
      set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
    }
    private bool ShouldSerializecharid() { return charidSpecified; }
    private void Resetcharid() { charidSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Notification whose payload is a single nested ClientGangMemberContestPKInfo; its kind fallback
  /// ends in _S, unlike the _C fallbacks of the request types.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGangMyGangContestPKInfoNoti")]
  public class MessageGangMyGangContestPKInfoNoti : global::ProtoBuf.IExtensible
  {

    private global::com.bridano.v2.gang.kGang? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.gang.kGang id
    {
      get { return _id ?? global::com.bridano.v2.gang.kGang.kMessageGang_MyGangContestPKInfoNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (global::com.bridano.v2.gang.kGang?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// A reference field with no Specified flag: null means the nested message is absent, and a
    /// reader gets null rather than an empty record.
    /// </summary>
    private com.bridano.v2.gang.ClientGangMemberContestPKInfo _info = null;
    /// <summary>
    /// DefaultValue(null) together with the reference type means a null info is not written, and a
    /// message without field 2 deserializes with info left null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.bridano.v2.gang.ClientGangMemberContestPKInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request with no payload beyond the kind in field 1, so an instance with idSpecified false
  /// serializes to no bytes apart from any extension data.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGangResetGangBossRequest")]
  public class MessageGangResetGangBossRequest : global::ProtoBuf.IExtensible
  {

    private global::com.bridano.v2.gang.kGang? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.gang.kGang id
    {
      get { return _id ?? global::com.bridano.v2.gang.kGang.kMessageGang_GangResetGangBossRequest_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (global::com.bridano.v2.gang.kGang?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request carrying a required captainid next to the optional kind.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGangReplaceCaptainRequest")]
  public class MessageGangReplaceCaptainRequest : global::ProtoBuf.IExtensible
  {

    private global::com.bridano.v2.gang.kGang? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.gang.kGang id
    {
      get { return _id ?? global::com.bridano.v2.gang.kGang.kMessageGang_GangReplaceCaptainRequest_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (global::com.bridano.v2.gang.kGang?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// A plain int with no nullable backing or Specified flag, so there is no unset state: a fresh
    /// instance holds 0.
    /// </summary>
    private int _captainid;
    /// <summary>
    /// IsRequired = true makes protobuf-net always write field 2, even when it is 0, and a received
    /// message lacking field 2 is treated as invalid instead of quietly yielding 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"captainid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captainid
    {
      get { return _captainid; }
      set { _captainid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

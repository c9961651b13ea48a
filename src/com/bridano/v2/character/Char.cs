/*
 * Protocol-buffer message contracts for character actions, read and written by protobuf-net:
 * deleting a character, logging in and out, character details, a cooldown request and its reply, a
 * public-info request and its notification, and a name entitlement request. Every class starts
 * with an id field of the enum kChar whose getter falls back to a constant fixed for that class,
 * so an id that was never set or never received still reports that class's own constant. Optional
 * scalar and string fields keep a nullable backing field, and a Specified property with a
 * ShouldSerialize/Reset pair lets protobuf-net write a field only when it holds a value and lets
 * callers clear it again. Fields marked IsRequired, and the message-typed pf, are plain fields
 * with no Specified pair and no fallback. Each class also holds an extension object that
 * protobuf-net uses for fields the contract does not declare.
 */
#pragma warning disable CS1591, CS0612, NUnit1026
#region Designer generated code

using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.bridano.v2.character {
  #region Messages

  /// <summary>
  /// Request carrying only the id and the charid of the character concerned, both optional on the
  /// wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageDeleteCharRequest")]
  public class MessageDeleteCharRequest : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Null here is the single marker for an unset id; the public getter hides it behind the
    /// class's constant, so only idSpecified tells the two states apart.
    /// </summary>
    private kChar? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kChar id {
      // Example: on a fresh instance this returns kChar.kMessageChar_DeleteChar_C while
      // idSpecified is still false, so reading id never tells whether it was sent.
      get { return _id ?? kChar.kMessageChar_DeleteChar_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      // Acts only when the requested state differs from the current one. Setting true while null
      // stores this.id, which is the fallback constant, so the field becomes explicitly set to
      // that constant. Setting false while set stores null. Setting true while already set keeps
      // the existing value.
      set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
    }
    /// <summary>
    /// protobuf-net finds ShouldSerialize and Reset methods by this name pattern; returning
    /// idSpecified means an id never assigned is left out of the written message.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private int? _charid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid {
      // Returns 0 when unset, so a charid of 0 that was sent and one that was never sent read the
      // same; check charidSpecified to tell them apart.
      get { return _charid ?? (int)0; }
      set { _charid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool charidSpecified {
      get { return _charid != null; }
      // Same toggle rule as idSpecified: switching on from null stores 0, the value the getter
      // falls back to.
      set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
    }
    private bool ShouldSerializecharid() { return charidSpecified; }
    private void Resetcharid() { charidSpecified = false; }

    /// <summary>
    /// Left null until protobuf-net asks with createIfMissing true, at which point
    /// Extensible.GetExtensionObject creates it and assigns it through the ref argument.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Login message with the character id, platform info, flags stored as ints (isnew, ismerge), two
  /// via strings, a server id, an adult flag and the user's IP text, all optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCharLogin")]
  public class MessageCharLogin : global::ProtoBuf.IExtensible {
    private kChar? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kChar id {
      get { return _id ?? kChar.kMessageChar_CharLogin_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private int? _char_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"char_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int char_id {
      get { return _char_id ?? (int)0; }
      set { _char_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool char_idSpecified {
      get { return _char_id != null; }
      set { if (value == (_char_id == null)) _char_id = value ? this.char_id : (int?)null; }
    }
    private bool ShouldSerializechar_id() { return char_idSpecified; }
    private void Resetchar_id() { char_idSpecified = false; }

    /// <summary>
    /// Message-typed member with no Specified pair: null is the only unset state, and the
    /// DefaultValue(null) attribute marks null as the value to leave unwritten.
    /// </summary>
    private PlatformInfo _pf;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pf", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PlatformInfo pf {
      get { return _pf; }
      set { _pf = value; }
    }

    private int? _isnew;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"isnew", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isnew {
      // Carried as an int rather than a bool. The getter yields 0 when unset, the same as an
      // explicit 0.
      get { return _isnew ?? (int)0; }
      set { _isnew = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool isnewSpecified {
      get { return _isnew != null; }
      set { if (value == (_isnew == null)) _isnew = value ? this.isnew : (int?)null; }
    }
    private bool ShouldSerializeisnew() { return isnewSpecified; }
    private void Resetisnew() { isnewSpecified = false; }

    private string _via1;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"via1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string via1 {
      // Returns "" when unset, so callers never get null here. Assigning "" still counts as set,
      // since via1Specified checks the backing field and not the text.
      get { return _via1 ?? ""; }
      set { _via1 = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool via1Specified {
      get { return _via1 != null; }
      // Switching on from null stores "", the getter's fallback, so the field is then written as
      // an empty string.
      set { if (value == (_via1 == null)) _via1 = value ? this.via1 : (string)null; }
    }
    private bool ShouldSerializevia1() { return via1Specified; }
    private void Resetvia1() { via1Specified = false; }

    private string _via2;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"via2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string via2 {
      // Same rules as via1: "" when unset, and only via2Specified shows whether it was supplied.
      get { return _via2 ?? ""; }
      set { _via2 = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool via2Specified {
      get { return _via2 != null; }
      set { if (value == (_via2 == null)) _via2 = value ? this.via2 : (string)null; }
    }
    private bool ShouldSerializevia2() { return via2Specified; }
    private void Resetvia2() { via2Specified = false; }

    private int? _serverid;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"serverid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int serverid {
      // Yields 0 when unset; serveridSpecified separates a real 0 from an absent value.
      get { return _serverid ?? (int)0; }
      set { _serverid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool serveridSpecified {
      get { return _serverid != null; }
      set { if (value == (_serverid == null)) _serverid = value ? this.serverid : (int?)null; }
    }
    private bool ShouldSerializeserverid() { return serveridSpecified; }
    private void Resetserverid() { serveridSpecified = false; }

    private int? _ismerge;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"ismerge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ismerge {
      // Another int-typed flag. The getter yields 0 when unset, indistinguishable from an explicit
      // 0 without ismergeSpecified.
      get { return _ismerge ?? (int)0; }
      set { _ismerge = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool ismergeSpecified {
      get { return _ismerge != null; }
      set { if (value == (_ismerge == null)) _ismerge = value ? this.ismerge : (int?)null; }
    }
    private bool ShouldSerializeismerge() { return ismergeSpecified; }
    private void Resetismerge() { ismergeSpecified = false; }

    /// <summary>
    /// Uses the Default data format because it is a bool, unlike the TwosComplement integers around
    /// it.
    /// </summary>
    private bool? _isadult;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"isadult", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isadult {
      // default(bool) is false, so an absent isadult reads as false.
      get { return _isadult ?? default(bool); }
      set { _isadult = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool isadultSpecified {
      get { return _isadult != null; }
      set { if (value == (_isadult == null)) _isadult = value ? this.isadult : (bool?)null; }
    }
    private bool ShouldSerializeisadult() { return isadultSpecified; }
    private void Resetisadult() { isadultSpecified = false; }

    private string _userip;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"userip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string userip {
      // Same empty-string fallback as via1. useripSpecified is the only way to see whether an
      // address was supplied.
      get { return _userip ?? ""; }
      set { _userip = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool useripSpecified {
      get { return _userip != null; }
      set { if (value == (_userip == null)) _userip = value ? this.userip : (string)null; }
    }
    private bool ShouldSerializeuserip() { return useripSpecified; }
    private void Resetuserip() { useripSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Logout message with the optional id and char_id; the id falls back to
  /// kMessageChar_CharLogout_C.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCharLogout")]
  public class MessageCharLogout : global::ProtoBuf.IExtensible {
    private kChar? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kChar id {
      get { return _id ?? kChar.kMessageChar_CharLogout_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private int? _char_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"char_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int char_id {
      // 0 when unset, as in the login message's char_id.
      get { return _char_id ?? (int)0; }
      set { _char_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool char_idSpecified {
      get { return _char_id != null; }
      set { if (value == (_char_id == null)) _char_id = value ? this.char_id : (int?)null; }
    }
    private bool ShouldSerializechar_id() { return char_idSpecified; }
    private void Resetchar_id() { char_idSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Details message pairing a required charbase with a repeated list of integers.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCharDetails")]
  public class MessageCharDetails : global::ProtoBuf.IExtensible {
    private kChar? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kChar id {
      get { return _id ?? kChar.kMessageChar_CharDetail_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private ClientCharBaseInfo _charbase;
    /// <summary>
    /// Marked required, so there is no Specified pair and no fallback. The getter returns whatever
    /// was assigned, null on a fresh instance.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charbase", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ClientCharBaseInfo charbase {
      get { return _charbase; }
      set { _charbase = value; }
    }

    /// <summary>
    /// Created once with the instance and exposed without a setter. Callers add to it rather than
    /// replacing it, and protobuf-net fills this same list when reading.
    /// </summary>
    private readonly List<int> _nums = new List<int>();
    /// <summary>
    /// A repeated field: each element is a TwosComplement-encoded int, and an empty list writes no
    /// entries at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"nums", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> nums {
      get { return _nums; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Cooldown request whose only payload is the optional cdtype, 0 when unset.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetCD")]
  public class MessageGetCD : global::ProtoBuf.IExtensible {
    private kChar? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kChar id {
      get { return _id ?? kChar.kMessageChar_GetCDInfo_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private int? _cdtype;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cdtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cdtype {
      get { return _cdtype ?? (int)0; }
      set { _cdtype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool cdtypeSpecified {
      get { return _cdtype != null; }
      // Switching cdtypeSpecified on from null stores 0, so a type of 0 is then written
      // explicitly.
      set { if (value == (_cdtype == null)) _cdtype = value ? this.cdtype : (int?)null; }
    }
    private bool ShouldSerializecdtype() { return cdtypeSpecified; }
    private void Resetcdtype() { cdtypeSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Cooldown reply listing ClientCDInfo entries, with an optional localtime integer.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCDInfo")]
  public class MessageCDInfo : global::ProtoBuf.IExtensible {
    private kChar? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kChar id {
      get { return _id ?? kChar.kMessageChar_CDInfo_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Read-only list reference like nums in MessageCharDetails. An empty list writes no cds
    /// entries, and a reader then sees an empty list, not null.
    /// </summary>
    private readonly List<ClientCDInfo> _cds = new List<ClientCDInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"cds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<ClientCDInfo> cds {
      get { return _cds; }
    }

    private int? _localtime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"localtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int localtime {
      // Yields 0 when unset. Callers that treat 0 as a time should check localtimeSpecified first.
      get { return _localtime ?? (int)0; }
      set { _localtime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool localtimeSpecified {
      get { return _localtime != null; }
      set { if (value == (_localtime == null)) _localtime = value ? this.localtime : (int?)null; }
    }
    private bool ShouldSerializelocaltime() { return localtimeSpecified; }
    private void Resetlocaltime() { localtimeSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Public-info request with a required charid and an optional zoneid.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetCharInfoRequest")]
  public class MessageGetCharInfoRequest : global::ProtoBuf.IExtensible {
    private kChar? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kChar id {
      get { return _id ?? kChar.kMessageChar_GetCharPublicInfo_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Plain int with no nullable wrapper or Specified pair. It starts at 0, so a request built
    /// without assigning charid carries 0 for the required field.
    /// </summary>
    private int _charid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid {
      get { return _charid; }
      set { _charid = value; }
    }

    private int? _zoneid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"zoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int zoneid {
      // 0 when unset; zoneidSpecified shows whether a zone was given at all.
      get { return _zoneid ?? (int)0; }
      set { _zoneid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool zoneidSpecified {
      get { return _zoneid != null; }
      set { if (value == (_zoneid == null)) _zoneid = value ? this.zoneid : (int?)null; }
    }
    private bool ShouldSerializezoneid() { return zoneidSpecified; }
    private void Resetzoneid() { zoneidSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Notification carrying one required ClientCharPublicInfo payload.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCharPublicInfoNoti")]
  public class MessageCharPublicInfoNoti : global::ProtoBuf.IExtensible {
    private kChar? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kChar id {
      get { return _id ?? kChar.kMessageChar_CharPublicInfo_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Null on a fresh instance, since required members have no fallback getter.
    /// </summary>
    private ClientCharPublicInfo _pub;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pub", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ClientCharPublicInfo pub {
      get { return _pub; }
      set { _pub = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Entitle request whose payload is a required charname string.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCharEntitleRequest")]
  public class MessageCharEntitleRequest : global::ProtoBuf.IExtensible {
    private kChar? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kChar id {
      get { return _id ?? kChar.kMessageChar_Entile_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kChar?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private string _charname;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string charname {
      // Unlike the optional strings in MessageCharLogin, this getter has no "" fallback and
      // returns null when nothing was assigned.
      get { return _charname; }
      set { _charname = value; }
    }

    /// <summary>
    /// Same lazily created extension holder as in every other message here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  #endregion
}

#pragma warning restore CS1591, CS0612, NUnit1026
#endregion

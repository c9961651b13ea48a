/*
 * Defines the protobuf-net wire contracts for the cross messages: a team notification, team
 * creation, joining and leaving a channel, and an info request, query and notification that share
 * one field layout. None of these types calls another. A caller fills properties and hands the
 * object to protobuf-net, which reads and writes each property under its ProtoMember tag number.
 * Optional scalars share one pattern: a nullable backing field records whether a value was set, a
 * Specified property exposes that state, and ShouldSerialize and Reset methods tie it into
 * serialization. Required ints are plain fields, and repeated fields are read-only lists that
 * deserialization fills in place.
 */
using System;
using System.Collections.Generic;
using pb = global::ProtoBuf;
namespace com.bridano.v2.cross {
  #region Messages
  /// <summary>
  /// Notification with nine optional members on tags 1 to 9. Each member is written only when its
  /// backing field is non-null, so an unset member and a member holding its default value can be
  /// told apart only through the Specified properties.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MessageCrossTeamNoti")]
  [global::System.Serializable]
  public class MessageCrossTeamNoti : pb::IExtensible  {
    /// <summary>
    /// A null value means the id was never set or was cleared. The getter below then returns
    /// kMessageCross_CrossTeamNotify_RS, so reading id alone cannot show whether the field will be
    /// serialized.
    /// </summary>
    private kCross? _id;
    /// <summary>
    /// TwosComplement writes the value as a plain varint. Small non-negative values take few bytes,
    /// but any negative value takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCross id {
      // The fallback value is only returned by the getter. It is not stored, so it is not
      // serialized unless idSpecified is later set to true.
      get { return _id ?? kCross.kMessageCross_CrossTeamNotify_RS; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      // The setter acts only when the requested state differs from the current one. For example,
      // on a fresh message, idSpecified = true stores the current getter result,
      // kMessageCross_CrossTeamNotify_RS, into _id so it will be written. Setting false on a set
      // field nulls it. Setting true on an already set field leaves the stored value untouched.
      set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
    }
    /// <summary>
    /// Follows the ShouldSerialize{Member} naming pattern that protobuf-net looks up by reflection,
    /// so the method is used even though it is private. Renaming either the property or this method
    /// breaks the link, and the field would then always be written.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    /// <summary>
    /// Follows the Reset{Member} naming pattern. It returns the member to the unset state by
    /// nulling the backing field through the Specified setter, rather than by storing 0 or the enum
    /// default.
    /// </summary>
    private void Resetid() { idSpecified = false; }

    private int? _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result {
      // When unset, result reads as 0, the same as an explicit 0. Only resultSpecified
      // distinguishes the two cases, and only a set value is sent.
      get { return _result ?? default(int); }
      set { _result = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool resultSpecified {
      get { return _result != null; }
      set { if (value == (_result == null)) _result = value ? this.result : (int?)null; }
    }
    private bool ShouldSerializeresult() { return resultSpecified; }
    private void Resetresult() { resultSpecified = false; }

    private int? _battleid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"battleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleid {
      get { return _battleid ?? default(int); }
      set { _battleid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool battleidSpecified {
      get { return _battleid != null; }
      // Same toggle rule as the other Specified setters. For example, battleidSpecified = true on
      // an unset field stores 0 explicitly, and that 0 is then serialized on tag 3.
      set { if (value == (_battleid == null)) _battleid = value ? this.battleid : (int?)null; }
    }
    private bool ShouldSerializebattleid() { return battleidSpecified; }
    private void Resetbattleid() { battleidSpecified = false; }

    private int? _charid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid {
      get { return _charid ?? default(int); }
      set { _charid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool charidSpecified {
      get { return _charid != null; }
      set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
    }
    private bool ShouldSerializecharid() { return charidSpecified; }
    private void Resetcharid() { charidSpecified = false; }

    private kCrossTeamNotiType? _cross_type;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"cross_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCrossTeamNotiType cross_type {
      // When unset, cross_type reads as kCrossTeamNotiType_Create. A receiver that just reads the
      // property cannot tell an omitted type from an explicit Create value.
      get { return _cross_type ?? kCrossTeamNotiType.kCrossTeamNotiType_Create; }
      set { _cross_type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool cross_typeSpecified {
      get { return _cross_type != null; }
      set { if (value == (_cross_type == null)) _cross_type = value ? this.cross_type : (kCrossTeamNotiType?)null; }
    }
    private bool ShouldSerializecross_type() { return cross_typeSpecified; }
    private void Resetcross_type() { cross_typeSpecified = false; }

    private int? _captainid;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"captainid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captainid {
      get { return _captainid ?? default(int); }
      set { _captainid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool captainidSpecified {
      get { return _captainid != null; }
      set { if (value == (_captainid == null)) _captainid = value ? this.captainid : (int?)null; }
    }
    private bool ShouldSerializecaptainid() { return captainidSpecified; }
    private void Resetcaptainid() { captainidSpecified = false; }

    private int? _teamid;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamid {
      get { return _teamid ?? default(int); }
      set { _teamid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool teamidSpecified {
      get { return _teamid != null; }
      // Clearing teamidSpecified nulls _teamid, so teamid reads 0 again and tag 7 is left out of
      // the output.
      set { if (value == (_teamid == null)) _teamid = value ? this.teamid : (int?)null; }
    }
    private bool ShouldSerializeteamid() { return teamidSpecified; }
    private void Resetteamid() { teamidSpecified = false; }

    private int? _param;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int param {
      get { return _param ?? default(int); }
      set { _param = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool paramSpecified {
      get { return _param != null; }
      // param uses the same nullable pattern. Assigning any int, including 0, marks it specified.
      set { if (value == (_param == null)) _param = value ? this.param : (int?)null; }
    }
    private bool ShouldSerializeparam() { return paramSpecified; }
    private void Resetparam() { paramSpecified = false; }

    private int? _copyid;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid {
      get { return _copyid ?? default(int); }
      set { _copyid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool copyidSpecified {
      get { return _copyid != null; }
      set { if (value == (_copyid == null)) _copyid = value ? this.copyid : (int?)null; }
    }
    private bool ShouldSerializecopyid() { return copyidSpecified; }
    private void Resetcopyid() { copyidSpecified = false; }

    /// <summary>
    /// Holds the extension data for this instance, such as unknown tags kept across a round trip.
    /// It starts null and is filled on demand by protobuf-net.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is only reachable through an IExtensible reference.
    /// Extensible.GetExtensionObject creates the object only when createIfMissing is true;
    /// otherwise it returns whatever is stored, which may be null.
    /// </summary>
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Creation message that mixes the three member styles in this file: nullable scalars with
  /// Specified flags (id, battleid, copyid), nullable references (player, fullinfo) and a repeated
  /// list (vparam).
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MessageCreateCrossTeam")]
  [global::System.Serializable]
  public class MessageCreateCrossTeam : pb::IExtensible  {
    private kCross? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCross id {
      // The fallback id here is kMessageCross_CreateCrossTeam_SR. The rule from the notification
      // class applies: it is returned but not sent unless idSpecified is true.
      get { return _id ?? kCross.kMessageCross_CreateCrossTeam_SR; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private int? _battleid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleid {
      get { return _battleid ?? default(int); }
      set { _battleid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool battleidSpecified {
      get { return _battleid != null; }
      set { if (value == (_battleid == null)) _battleid = value ? this.battleid : (int?)null; }
    }
    private bool ShouldSerializebattleid() { return battleidSpecified; }
    private void Resetbattleid() { battleidSpecified = false; }

    /// <summary>
    /// Reference-typed members need no Specified pair, because null already means absent. The
    /// DefaultValue(null) attribute marks null as the value to leave out, so an unassigned player
    /// is not written to tag 3.
    /// </summary>
    private com.bridano.v2.character.CharInfo _player = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.bridano.v2.character.CharInfo player
    {
      get { return _player; }
      set { _player = value; }
    }

    /// <summary>
    /// Serialized as a nested message on tag 4 when non-null. It is left out when null, and after
    /// deserialization it stays null if the tag was not present.
    /// </summary>
    private PlayerFullInfo _fullinfo = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fullinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PlayerFullInfo fullinfo
    {
      get { return _fullinfo; }
      set { _fullinfo = value; }
    }

    private int? _copyid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid {
      get { return _copyid ?? default(int); }
      set { _copyid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool copyidSpecified {
      get { return _copyid != null; }
      // Same toggle as above. Setting copyidSpecified to true with nothing assigned stores 0 and
      // sends it on tag 5.
      set { if (value == (_copyid == null)) _copyid = value ? this.copyid : (int?)null; }
    }
    private bool ShouldSerializecopyid() { return copyidSpecified; }
    private void Resetcopyid() { copyidSpecified = false; }

    /// <summary>
    /// The list is created once and has no setter, so deserialization adds into it rather than
    /// replacing it. To send new contents, Clear it and then Add. An empty list writes nothing.
    /// Without IsPacked, each element is written under its own tag 6.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _vparam = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(6, Name=@"vparam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> vparam
    {
      get { return _vparam; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries only the id field. Its fallback is kMessageCross_JoinCrossChannel_SR, so an instance
  /// with idSpecified false serializes to an empty payload.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MessageJoinCrossChannel")]
  [global::System.Serializable]
  public class MessageJoinCrossChannel : pb::IExtensible  {
    private kCross? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCross id {
      get { return _id ?? kCross.kMessageCross_JoinCrossChannel_SR; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same single-field shape as the join message, but with the fallback id
  /// kMessageCross_LeaveCrossChannel_SR. The two serialize to the same bytes unless id is
  /// explicitly set.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MessageLeaveCrossChannel")]
  [global::System.Serializable]
  public class MessageLeaveCrossChannel : pb::IExtensible  {
    private kCross? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCross id {
      get { return _id ?? kCross.kMessageCross_LeaveCrossChannel_SR; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request with required ints on tags 2 to 5 followed by a repeated params list. Unlike the
  /// optional members, the required fields have no Specified flag.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MessageGameGetInfoReq")]
  [global::System.Serializable]
  public class MessageGameGetInfoReq : pb::IExtensible  {
    private kCross? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCross id {
      get { return _id ?? kCross.kMessageCross_GameGetInfoReq_SR; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// With IsRequired = true, type is always written, even when it is 0. There is no way to mark
    /// it absent, so every caller must assign the intended value before serializing.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type {
      get { return _type; }
      set { _type = value; }
    }
    private int _targetzoneid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"targetzoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetzoneid {
      get { return _targetzoneid; }
      set { _targetzoneid = value; }
    }
    /// <summary>
    /// requestzoneid and requestcharid travel alongside targetzoneid on every message of this
    /// shape. All three are plain required ints that default to 0 on a new instance.
    /// </summary>
    private int _requestzoneid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"requestzoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int requestzoneid {
      get { return _requestzoneid; }
      set { _requestzoneid = value; }
    }
    private int _requestcharid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"requestcharid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int requestcharid {
      get { return _requestcharid; }
      set { _requestcharid = value; }
    }
    private readonly global::System.Collections.Generic.List<CrossParamInfo> _params = new global::System.Collections.Generic.List<CrossParamInfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"params", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CrossParamInfo> @params
    {
      get { return _params; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Uses the same tags 2 to 6 with the same types as the info request, and differs only in the
  /// fallback id, kMessageCross_CrossGetInfoReq_RS. When idSpecified is false, the bytes for equal
  /// field values are identical, so only an explicit id tells the two apart on the wire.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MessageCrossGetPlayerInfo")]
  [global::System.Serializable]
  public class MessageCrossGetPlayerInfo : pb::IExtensible  {
    private kCross? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCross id {
      get { return _id ?? kCross.kMessageCross_CrossGetInfoReq_RS; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Required, like the request fields above. A value of 0 is still serialized, because required
    /// members bypass the ShouldSerialize check.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type {
      get { return _type; }
      set { _type = value; }
    }
    private int _targetzoneid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"targetzoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetzoneid {
      get { return _targetzoneid; }
      set { _targetzoneid = value; }
    }
    private int _requestzoneid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"requestzoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int requestzoneid {
      get { return _requestzoneid; }
      set { _requestzoneid = value; }
    }
    private int _requestcharid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"requestcharid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int requestcharid {
      get { return _requestcharid; }
      set { _requestcharid = value; }
    }
    private readonly global::System.Collections.Generic.List<CrossParamInfo> _params = new global::System.Collections.Generic.List<CrossParamInfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"params", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CrossParamInfo> @params
    {
      get { return _params; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Notification variant of the info request. Inserting the optional ret at tag 2 shifts type,
  /// targetzoneid, requestzoneid, requestcharid and params to tags 3 to 7. Data must therefore be
  /// copied between this class and the request classes property by property; reusing their
  /// serialized bytes would map fields to the wrong members.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MessageGameInfoNoti")]
  [global::System.Serializable]
  public class MessageGameInfoNoti : pb::IExtensible  {
    private kCross? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCross id {
      get { return _id ?? kCross.kMessageCross_GameInfoNoti_SR; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCross?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// ret follows the optional pattern. It reads 0 when unset and is sent on tag 2 only after an
    /// assignment or after retSpecified is set to true.
    /// </summary>
    private int? _ret;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ret {
      get { return _ret ?? default(int); }
      set { _ret = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool retSpecified {
      get { return _ret != null; }
      set { if (value == (_ret == null)) _ret = value ? this.ret : (int?)null; }
    }
    private bool ShouldSerializeret() { return retSpecified; }
    private void Resetret() { retSpecified = false; }

    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type {
      get { return _type; }
      set { _type = value; }
    }
    private int _targetzoneid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"targetzoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetzoneid {
      get { return _targetzoneid; }
      set { _targetzoneid = value; }
    }
    private int _requestzoneid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"requestzoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int requestzoneid {
      get { return _requestzoneid; }
      set { _requestzoneid = value; }
    }
    private int _requestcharid;
    /// <summary>
    /// requestcharid is on tag 6 here but on tag 5 in the request and query classes, because of the
    /// shift caused by ret.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"requestcharid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int requestcharid {
      get { return _requestcharid; }
      set { _requestcharid = value; }
    }
    /// <summary>
    /// Repeated params on tag 7 in this class. It starts empty and, like the other lists, is filled
    /// in place on deserialization.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CrossParamInfo> _params = new global::System.Collections.Generic.List<CrossParamInfo>();
    [global::ProtoBuf.ProtoMember(7, Name=@"params", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CrossParamInfo> @params
    {
      get { return _params; }
    }

    /// <summary>
    /// Optional nested PlayerFullInfo on tag 8. It is sent only when non-null, so receivers must
    /// check for null before reading it.
    /// </summary>
    private PlayerFullInfo _playerinfo = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"playerinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PlayerFullInfo playerinfo
    {
      get { return _playerinfo; }
      set { _playerinfo = value; }
    }

    /// <summary>
    /// Per-instance extension storage, with the same lazy creation as in the other messages.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  #endregion
}

/*
 * Defines the protobuf-net message contracts for gang fight traffic, with ClientGangReportInfo and
 * the kFight enum defined elsewhere. Each message has an optional id field (tag 1) whose getter
 * falls back to one fixed kFight value, so an instance reports its message kind even when field 1
 * was never set or received. The idSpecified, ShouldSerializeid and Resetid members follow
 * protobuf-net's naming convention, which decides whether field 1 is written. Member messages
 * carry a required charid, and the report and kill-count notifications carry repeated nested
 * entries. Each class keeps an extension object through IExtensible, so unrecognised fields read
 * from the wire are stored and not dropped.
 */
using System;
using ProtoBuf;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace com.bridano.v2.fight
{
  [Serializable, ProtoContract(Name=@"MessageMemberLeaveGangFightNoti")]
  public class MessageMemberLeaveGangFightNoti : IExtensible
  {
    /// <summary>
    /// Null means field 1 is unset. The id getter still returns the default kind, so only
    /// idSpecified can tell an absent id from an explicit one.
    /// </summary>
    private kFight? _id;
    private int _charid;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kFight id
    {
      // Example: a freshly constructed instance has _id null, so id returns
      // kMessageFight_MemberLeaveGangFight_S while idSpecified is false and field 1 is not
      // written.
      get { return _id ?? kFight.kMessageFight_MemberLeaveGangFight_S; }
      set { _id = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // The assignment runs only when the requested state differs from the current one. Setting
      // true on an unset field stores the current default into _id and makes it explicit. Setting
      // false clears it. Setting true when a value is already set leaves that value unchanged.
      set { if (value == (_id == null)) _id = value ? this.id : (kFight?)null; }
    }
    /// <summary>
    /// protobuf-net finds these private methods by name. When they return false, field 1 is
    /// skipped. Resetid returns it to the unset state.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Required, so field 2 is always written, even when charid is zero. It has no Specified
    /// companion, and its default is zero until assigned.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
    public int charid
    {
      get { return _charid; }
      set { _charid = value; }
    }
    /// <summary>
    /// Delegates to protobuf-net's helper, which allocates the extension store lazily on the first
    /// call with createIfMissing true and caches it in extensionObject.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [Serializable, ProtoContract(Name=@"MessageMemberUpRequset")]
  public class MessageMemberUpRequset : IExtensible
  {
    /// <summary>
    /// Same optional-id pattern as the notification above. Only the default kind,
    /// kMessageFight_MemberUp_C, differs.
    /// </summary>
    private kFight? _id;
    private int _charid;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kFight id
    {
      get { return _id ?? kFight.kMessageFight_MemberUp_C; }
      set { _id = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kFight?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
    public int charid
    {
      get { return _charid; }
      set { _charid = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [Serializable, ProtoContract(Name=@"MessageMemberOutRequest")]
  public class MessageMemberOutRequest : IExtensible
  {
    /// <summary>
    /// Same layout as the member-up request, defaulting to kMessageFight_MemberOut_C.
    /// </summary>
    private kFight? _id;
    private int _charid;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kFight id
    {
      get { return _id ?? kFight.kMessageFight_MemberOut_C; }
      set { _id = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kFight?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
    public int charid
    {
      get { return _charid; }
      set { _charid = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [Serializable, ProtoContract(Name=@"MessageChangePlaceRequset")]
  public class MessageChangePlaceRequset : IExtensible
  {
    private kFight? _id;
    private int _charid;
    /// <summary>
    /// Required field 3. Like charid, it is emitted even when zero, so a target place of 0 is sent
    /// explicitly.
    /// </summary>
    private int _new_place;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kFight id
    {
      get { return _id ?? kFight.kMessageFight_ChangePlace_C; }
      set { _id = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kFight?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
    public int charid
    {
      get { return _charid; }
      set { _charid = value; }
    }

    [ProtoMember(3, IsRequired = true, Name=@"new_place", DataFormat = DataFormat.TwosComplement)]
    public int new_place
    {
      get { return _new_place; }
      set { _new_place = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [Serializable, ProtoContract(Name=@"MessageGetGangFightReportRequest")]
  public class MessageGetGangFightReportRequest : IExtensible
  {
    /// <summary>
    /// This request has no payload beyond the optional id, so an instance with idSpecified false
    /// serialises to an empty message.
    /// </summary>
    private kFight? _id;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kFight id
    {
      get { return _id ?? kFight.kMessageFight_GetGangFightReport_C; }
      set { _id = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kFight?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [Serializable, ProtoContract(Name=@"MessageGangFightReportNoti")]
  public class MessageGangFightReportNoti : IExtensible
  {
    private kFight? _id;
    private IExtension extensionObject;
    /// <summary>
    /// Created once and never replaced, because the members property has no setter. protobuf-net
    /// therefore fills this existing list when reading, and callers add entries to it rather than
    /// assigning a new list.
    /// </summary>
    private readonly List<ClientGangReportInfo> _members = new List<ClientGangReportInfo>();
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kFight id
    {
      get { return _id ?? kFight.kMessageFight_GangFightReport_S; }
      set { _id = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kFight?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Repeated field 2, with each ClientGangReportInfo written as its own nested message. An empty
    /// list writes nothing, and reading it back gives an empty list rather than null.
    /// </summary>
    [ProtoMember(2, DataFormat = DataFormat.Default, Name=@"members")]
    public List<ClientGangReportInfo> members
    {
      get { return _members; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [Serializable, ProtoContract(Name=@"StabberKillCountInfo")]
  public class StabberKillCountInfo : IExtensible
  {
    /// <summary>
    /// Unlike the message classes, both fields here are optional, so a charid or kill count of 0
    /// can be told apart from a missing one only through the Specified properties.
    /// </summary>
    private int? _charid;
    private int? _killedcount;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = false, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
    public int charid
    {
      // Returns 0 when unset, which is why callers that care about presence must check
      // charidSpecified.
      get { return _charid ?? default(int); }
      set { _charid = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool charidSpecified
    {
      get { return _charid != null; }
      // Same toggle as idSpecified. Setting true on an unset field stores 0 explicitly, so a zero
      // charid is then written to the wire.
      set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
    }
    private bool ShouldSerializecharid() { return charidSpecified; }
    private void Resetcharid() { charidSpecified = false; }

    [ProtoMember(2, IsRequired = false, Name=@"killedcount", DataFormat = DataFormat.TwosComplement)]
    public int killedcount
    {
      // Falls back to 0 when field 2 was absent from the received message.
      get { return _killedcount ?? default(int); }
      set { _killedcount = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool killedcountSpecified
    {
      get { return _killedcount != null; }
      // Setting this false after a count was assigned discards the count, and
      // ShouldSerializekilledcount then skips field 2.
      set { if (value == (_killedcount == null)) _killedcount = value ? this.killedcount : (int?)null; }
    }
    private bool ShouldSerializekilledcount() { return killedcountSpecified; }
    private void Resetkilledcount() { killedcountSpecified = false; }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [Serializable, ProtoContract(Name=@"MessageStabberMonsterKillCountNoti")]
  public class MessageStabberMonsterKillCountNoti : IExtensible
  {
    private kFight? _id;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kFight id
    {
      // Default kind for the kill-count notification when field 1 is absent.
      get { return _id ?? kFight.kMessageFight_StabberMosterKillCount_S; }
      set { _id = value; }
    }
    [System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kFight?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Read-only, like the report members list. Each StabberKillCountInfo entry becomes one element
    /// of repeated field 2, and duplicate charid entries are kept as separate elements.
    /// </summary>
    private readonly List<StabberKillCountInfo> _kills = new List<StabberKillCountInfo>();
    [ProtoMember(2, DataFormat = DataFormat.Default, Name=@"kills")]
    public List<StabberKillCountInfo> kills
    {
      get { return _kills; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}

/*
 * Defines protobuf-net message contracts for island star awards, rescue info and rescue requests,
 * entering and exiting a copy, gate impel, and city team lists and their removal. Every class has
 * an optional field 1 named id whose getter falls back to a fixed kCopy member, so an unset id
 * still reads as that class's own message kind while nothing is written for it. Optional scalars
 * pair a nullable backing field with a Specified property and a ShouldSerialize/Reset method pair
 * that protobuf-net calls by naming convention, so an explicit zero or false can be told apart
 * from an absent field. Required fields are plain ints with no Specified state and read 0 on a
 * fresh instance. Each class also keeps a protobuf-net extension object, which is where the
 * library stores fields it reads but does not recognise.
 */
namespace com.bridano.v2.copy
{
  /// <summary>
  /// Request carrying two required ints, islandid and star, after the optional id. All three wire
  /// tags are fixed by ProtoMember, so renaming a property leaves the encoding unchanged, but
  /// changing a tag number does not.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetIslandStarAwardReq")]
  public class MessageGetIslandStarAwardReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Same kCopy member the id getter falls back to, cast to int, so code can name this message
    /// kind without building an instance.
    /// </summary>
    public const int msgIdentifity = (int)kCopy.kMessageCopy_GetIslandStarAwardReq_C;
    /// <summary>
    /// Nullable so that "never set" differs from "set to the default member". Only a non-null value
    /// makes idSpecified true and gets field 1 written.
    /// </summary>
    private kCopy? _id;
    private int _islandid;
    private int _star;
    /// <summary>
    /// Starts null and is created only when protobuf-net asks with createIfMissing true, so
    /// messages with no unknown fields carry no extra allocation.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    public MessageGetIslandStarAwardReq () {}
    
    /// <summary>
    /// Explicit interface implementation. It hands the field by ref to the library helper, which
    /// may assign a new extension object into it.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    /// <summary>
    /// TwosComplement is the plain varint encoding: small non-negative values take one or two
    /// bytes, and any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      // Unset reads as the class's own kCopy member. A message built with new and never given an
      // id still reports the right kind locally, yet serializes without field 1.
      get { return _id ?? kCopy.kMessageCopy_GetIslandStarAwardReq_C; }
      set { _id = value; }
    }
    /// <summary>
    /// These attributes keep the Specified flag out of XML serialization and property grids. It
    /// only controls protobuf output.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // The assignment runs only when the request differs from the current state. Example: with
      // _id null, setting true stores the getter's fallback member; setting true again does
      // nothing; setting false then clears _id back to null.
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    /// <summary>
    /// protobuf-net looks up ShouldSerialize plus the member name and writes field 1 only when this
    /// returns true, i.e. only after id was assigned or idSpecified set true.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    /// <summary>
    /// Reset plus the member name is the matching convention for clearing the field. It simply
    /// forgets the value, so the getter falls back to the default member again.
    /// </summary>
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Required and held in a plain int, so there is no way to mark it absent. A fresh instance
    /// sends islandid as 0 unless the caller assigns it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"islandid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int islandid
    {
      get { return _islandid; }
      set { _islandid = value; }
    }
    /// <summary>
    /// Field 3 follows the same rule as islandid: star reads 0 until assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
  }
  
  /// <summary>
  /// Request with only id and an optional copytype. It has no msgIdentifity constant, unlike
  /// MessageGetIslandStarAwardReq, so code needing the kind must read id or use the kCopy member
  /// directly.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetCopyResuceInfo")]
  public class MessageGetCopyResuceInfo : global::ProtoBuf.IExtensible
  {
    private kCopy? _id;
    /// <summary>
    /// Nullable here, although copytype is a required plain int in the notification and the rescue
    /// request below.
    /// </summary>
    private int? _copytype;
    private global::ProtoBuf.IExtension extensionObject;
    public MessageGetCopyResuceInfo () {}
    
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_GetCopyResuceInfo_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Optional field 2, written only when copytypeSpecified is true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"copytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copytype
    {
      // Reads 0 when unset, the same value an explicit 0 gives. Check copytypeSpecified to tell
      // the two apart.
      get { return _copytype ?? default(int); }
      set { _copytype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool copytypeSpecified
    {
      get { return _copytype != null; }
      // Example: assigning copytype = 0 makes the field specified, so a zero is written. Setting
      // copytypeSpecified false afterwards drops it from the output while the getter still reads
      // 0.
      set { if (value == (_copytype == null)) _copytype = value ? this.copytype : (int?)null; }
    }
    private bool ShouldSerializecopytype() { return copytypeSpecified; }
    private void Resetcopytype() { copytypeSpecified = false; }
  }
  
  /// <summary>
  /// Notification with a required copytype and two optional counts. Receivers should consult the
  /// Specified flags before treating a 0 count as meaningful.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCopyResuceInfoNoti")]
  public class MessageCopyResuceInfoNoti : global::ProtoBuf.IExtensible
  {
    private kCopy? _id;
    private int _copytype;
    /// <summary>
    /// Both counts are nullable, so an absent field can be told apart from a count of zero.
    /// </summary>
    private int? _revive_count;
    private int? _extened_count;
    private global::ProtoBuf.IExtension extensionObject;
    public MessageCopyResuceInfoNoti () {}
    
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_CopyResuceInfoNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Required here: a freshly built notification always carries a copytype value, 0 if never
    /// assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"copytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copytype
    {
      get { return _copytype; }
      set { _copytype = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"revive_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int revive_count
    {
      // An absent count and a sent count of 0 both read as 0. revive_countSpecified tells which
      // one arrived.
      get { return _revive_count ?? default(int); }
      set { _revive_count = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool revive_countSpecified
    {
      get { return _revive_count != null; }
      // Same toggle rule as idSpecified. Setting true on an unset count stores 0 and makes it
      // serialized.
      set { if (value == (_revive_count == null)) _revive_count = value ? this.revive_count : (int?)null; }
    }
    private bool ShouldSerializerevive_count() { return revive_countSpecified; }
    private void Resetrevive_count() { revive_countSpecified = false; }

    /// <summary>
    /// Field 4, optional. It is written only after a value is assigned or extened_countSpecified is
    /// set true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"extened_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int extened_count
    {
      get { return _extened_count ?? default(int); }
      set { _extened_count = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool extened_countSpecified
    {
      get { return _extened_count != null; }
      // Clearing with false sets the field back to null so it is omitted. Setting true while a
      // value is present leaves that value as it is.
      set { if (value == (_extened_count == null)) _extened_count = value ? this.extened_count : (int?)null; }
    }
    private bool ShouldSerializeextened_count() { return extened_countSpecified; }
    private void Resetextened_count() { extened_countSpecified = false; }
  }
  
  /// <summary>
  /// Request with a required copytype and two optional fields, rescue_type and reinforce. It
  /// exposes msgIdentifity matching its id fallback.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCopyRescureRequest")]
  public class MessageCopyRescureRequest : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)kCopy.kMessageCopy_CopyRescureRequest_C;
    private kCopy? _id;
    private int _copytype;
    private int? _rescue_type;
    /// <summary>
    /// Nullable bool, so that "not sent" is distinct from an explicit false.
    /// </summary>
    private bool? _reinforce;
    private global::ProtoBuf.IExtension extensionObject;
    public MessageCopyRescureRequest () {}
    
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_CopyRescureRequest_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"copytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copytype
    {
      get { return _copytype; }
      set { _copytype = value; }
    }
    /// <summary>
    /// Optional field 3. An unset rescue_type reads 0, so callers needing a real 0 must assign it
    /// to get it written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rescue_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rescue_type
    {
      get { return _rescue_type ?? default(int); }
      set { _rescue_type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool rescue_typeSpecified
    {
      get { return _rescue_type != null; }
      set { if (value == (_rescue_type == null)) _rescue_type = value ? this.rescue_type : (int?)null; }
    }
    private bool ShouldSerializerescue_type() { return rescue_typeSpecified; }
    private void Resetrescue_type() { rescue_typeSpecified = false; }

    /// <summary>
    /// Default format is the usual protobuf bool encoding, a one-byte varint of 0 or 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reinforce", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool reinforce
    {
      // Unset reads as false, the same as an explicit false. reinforceSpecified separates the two.
      get { return _reinforce ?? default(bool); }
      set { _reinforce = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool reinforceSpecified
    {
      get { return _reinforce != null; }
      // Example: on a new request, setting reinforceSpecified true stores false and writes field 4
      // as 0; setting it false removes the field again.
      set { if (value == (_reinforce == null)) _reinforce = value ? this.reinforce : (bool?)null; }
    }
    private bool ShouldSerializereinforce() { return reinforceSpecified; }
    private void Resetreinforce() { reinforceSpecified = false; }
  }
  
  /// <summary>
  /// Notification with two required ints, copyid and uniqueid, both 0 until assigned.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageEnterCopyNoti")]
  public class MessageEnterCopyNoti : global::ProtoBuf.IExtensible
  {
    private kCopy? _id;
    private int _copyid;
    private int _uniqueid;
    private global::ProtoBuf.IExtension extensionObject;
    public MessageEnterCopyNoti () {}
    
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      // Falls back to this class's own kCopy member, like the other id getters.
      get { return _id ?? kCopy.kMessageCopy_EnterCopy_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid
    {
      get { return _copyid; }
      set { _copyid = value; }
    }
    /// <summary>
    /// Required field 3. As a plain int it cannot be left out, and an unassigned value goes out as
    /// 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"uniqueid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int uniqueid
    {
      get { return _uniqueid; }
      set { _uniqueid = value; }
    }
  }
  
  /// <summary>
  /// Request carrying only the required copyid besides id. It has no msgIdentifity constant.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageExitCopyRequest")]
  public class MessageExitCopyRequest : global::ProtoBuf.IExtensible
  {
    private kCopy? _id;
    private int _copyid;
    private global::ProtoBuf.IExtension extensionObject;
    public MessageExitCopyRequest () {}
    
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      // Falls back to this request's kCopy member when no id was set.
      get { return _id ?? kCopy.kMessageCopy_ExitCopy_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid
    {
      get { return _copyid; }
      set { _copyid = value; }
    }
  }
  
  /// <summary>
  /// Notification with two required ints, charid and uniqueid, on tags 2 and 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageExitCopyNoti")]
  public class MessageExitCopyNoti : global::ProtoBuf.IExtensible
  {
    private kCopy? _id;
    private int _charid;
    private int _uniqueid;
    private global::ProtoBuf.IExtension extensionObject;
    public MessageExitCopyNoti () {}
    
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      // An unset id reads as this notification's own kCopy member.
      get { return _id ?? kCopy.kMessageCopy_ExitCopy_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Required. It reads 0 on an instance where it was never assigned or decoded.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid
    {
      get { return _charid; }
      set { _charid = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"uniqueid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int uniqueid
    {
      get { return _uniqueid; }
      set { _uniqueid = value; }
    }
  }
  
  /// <summary>
  /// Message whose copyid and gateindex are both optional. An instance with nothing assigned
  /// serializes to an empty payload.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGateImpel")]
  public class MessageGateImpel : global::ProtoBuf.IExtensible
  {
    private kCopy? _id;
    private int? _copyid;
    private int? _gateindex;
    private global::ProtoBuf.IExtension extensionObject;
    public MessageGateImpel () {}
    
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_GateImpel_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid
    {
      // Unset reads 0. Use copyidSpecified to see whether a copyid was actually present.
      get { return _copyid ?? default(int); }
      set { _copyid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool copyidSpecified
    {
      get { return _copyid != null; }
      set { if (value == (_copyid == null)) _copyid = value ? this.copyid : (int?)null; }
    }
    private bool ShouldSerializecopyid() { return copyidSpecified; }
    private void Resetcopyid() { copyidSpecified = false; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gateindex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gateindex
    {
      // Same convention for gateindex: 0 when absent. The Specified flag is the only way to detect
      // absence.
      get { return _gateindex ?? default(int); }
      set { _gateindex = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool gateindexSpecified
    {
      get { return _gateindex != null; }
      // Setting gateindexSpecified true on an unset field stores 0 and marks it for output.
      // Setting false clears it.
      set { if (value == (_gateindex == null)) _gateindex = value ? this.gateindex : (int?)null; }
    }
    private bool ShouldSerializegateindex() { return gateindexSpecified; }
    private void Resetgateindex() { gateindexSpecified = false; }
  }
  
  /// <summary>
  /// Carries nothing but the optional id. Built with new and left untouched, it serializes to zero
  /// bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetCityTeamList")]
  public class MessageGetCityTeamList : global::ProtoBuf.IExtensible
  {
    private kCopy? _id;
    private global::ProtoBuf.IExtension extensionObject;
    public MessageGetCityTeamList () {}
    
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      // Falls back to this class's own kCopy member when no id was set.
      get { return _id ?? kCopy.kMessageCopy_GetCityTeamList_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
  }
  
  /// <summary>
  /// Notification holding a repeated list of TeamSimpleInfo entries. It exposes msgIdentifity
  /// matching its id fallback.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageTeamListNoti")]
  public class MessageTeamListNoti : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)kCopy.kMessageCopy_TeamListNoti_S;
    private kCopy? _id;
    /// <summary>
    /// Created once with the instance and readonly, so teams is never null. Callers add or clear
    /// entries rather than replacing the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TeamSimpleInfo> _teams = new global::System.Collections.Generic.List<TeamSimpleInfo>();
    private global::ProtoBuf.IExtension extensionObject;
    public MessageTeamListNoti () {}
    
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_TeamListNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Repeated field 2 with no setter. protobuf-net adds decoded entries to the existing list
    /// through the getter, so decoding into an instance that already holds teams appends instead of
    /// replacing. An empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"teams", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TeamSimpleInfo> teams
    {
      get { return _teams; }
    }
  }
  
  /// <summary>
  /// Notification carrying one required teamid after the optional id.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageTeamListDelNoti")]
  public class MessageTeamListDelNoti : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)kCopy.kMessageCopy_TeamListDelNoti_S;
    private kCopy? _id;
    private int _teamid;
    private global::ProtoBuf.IExtension extensionObject;
    public MessageTeamListDelNoti () {}
    
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      // An unset id reads as this notification's own kCopy member.
      get { return _id ?? kCopy.kMessageCopy_TeamListDelNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Required. A teamid never assigned goes out as 0, so callers must always set it before
    /// sending.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamid
    {
      get { return _teamid; }
      set { _teamid = value; }
    }
  }
  
}

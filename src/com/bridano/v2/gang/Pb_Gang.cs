/*
 * Declares protobuf-net contracts for gang member data. One pairs a role id with a list of avatar
 * ids; the other carries a member's role, gang and activity figures along with two lists of
 * AttrKeyValue entries. Every scalar field not marked required follows one pattern: a nullable
 * backing field, a getter that substitutes a default when it is null, a ...Specified flag, and
 * private ShouldSerialize/Reset methods that protobuf-net finds by name to decide whether to write
 * the field and how to clear it. Repeated fields are getter-only lists created with the object, so
 * deserialization adds into them in place and they are never null.
 */
using System;
using com.bridano.v2.character;
namespace com.bridano.v2.gang
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGangMemberAvatarInfos")]
  public class ClientGangMemberAvatarInfos : global::ProtoBuf.IExtensible
  {
    public ClientGangMemberAvatarInfos() {}
    
    /// <summary>
    /// Required field 1 is a plain int with no Specified flag, so it is always written, and a value
    /// of 0 goes out as 0.
    /// </summary>
    private int _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    /// <summary>
    /// The list is readonly and created here, so callers add or clear entries rather than replace
    /// it. An empty list writes nothing for field 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _avatarids = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"avatarids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> avatarids
    {
      get { return _avatarids; }
    }

    /// <summary>
    /// Lazily created store for fields this contract does not declare. GetExtensionObject only
    /// builds it when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientGangMemberInfo")]
  public class ClientGangMemberInfo : global::ProtoBuf.IExtensible
  {
    public ClientGangMemberInfo() {}
    
    private int _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    /// <summary>
    /// Null is the unset state. The getter turns it into an empty string, so role_nameSpecified is
    /// the only way to tell a missing name from one sent as empty.
    /// </summary>
    private string _role_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name
    {
      get { return _role_name ?? ""; }
      set { _role_name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool role_nameSpecified
    {
      get { return _role_name != null; }
      set
      {
        // Only a change of state does anything. For example, with _role_name null, setting true
        // stores "" from the getter, so an empty name is now written. With _role_name set, setting
        // false nulls it, and the getter again returns "".
        bool hasValue = value;
        if (hasValue == (_role_name == null))
            _role_name = hasValue ? role_name : (string)null;
      }
    }
    private bool ShouldSerializerole_name() { return role_nameSpecified; }
    private void Resetrole_name() { role_nameSpecified = false; }

    /// <summary>
    /// Reads as 0 when unset. Assigning 0 still makes the field Specified, so it is then written
    /// explicitly rather than omitted.
    /// </summary>
    private int? _role_level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"role_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int role_level
    {
      get { return _role_level ?? default(int); }
      set { _role_level = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool role_levelSpecified
    {
      get { return _role_level != null; }
      set
      {
        bool hasValue = value;
        // Setting true on an unset level stores 0 through the getter. Setting false on a level of
        // 7 clears it, after which role_level reads 0 but is no longer serialized.
        if (hasValue == (_role_level == null))
            _role_level = hasValue ? role_level : (int?)null;
      }
    }
    private bool ShouldSerializerole_level() { return role_levelSpecified; }
    private void Resetrole_level() { role_levelSpecified = false; }

    private int? _role_model;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"role_model", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int role_model
    {
      get { return _role_model ?? default(int); }
      set { _role_model = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool role_modelSpecified
    {
      get { return _role_model != null; }
      set
      {
        bool hasValue = value;
        if (hasValue == (_role_model == null))
            _role_model = hasValue ? role_model : (int?)null;
      }
    }
    private bool ShouldSerializerole_model() { return role_modelSpecified; }
    private void Resetrole_model() { role_modelSpecified = false; }

    /// <summary>
    /// An unset job reads as GangJobType_None, the same as an explicit GangJobType_None, so
    /// jobSpecified is needed to tell the two apart.
    /// </summary>
    private kGangJobType? _job;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kGangJobType job
    {
      get { return _job ?? kGangJobType.GangJobType_None; }
      set { _job = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool jobSpecified
    {
      get { return _job != null; }
      set
      {
        bool hasValue = value;
        if (hasValue == (_job == null))
            _job = hasValue ? job : (kGangJobType?)null;
      }
    }
    private bool ShouldSerializejob() { return jobSpecified; }
    private void Resetjob() { jobSpecified = false; }

    private int? _gang_position;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"gang_position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gang_position
    {
      get { return _gang_position ?? default(int); }
      set { _gang_position = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool gang_positionSpecified
    {
      get { return _gang_position != null; }
      set
      {
        bool hasValue = value;
        if (hasValue == (_gang_position == null))
            _gang_position = hasValue ? gang_position : (int?)null;
      }
    }
    private bool ShouldSerializegang_position() { return gang_positionSpecified; }
    private void Resetgang_position() { gang_positionSpecified = false; }

    /// <summary>
    /// Field 7 holds AttrKeyValue messages appended in order during deserialization; an empty list
    /// writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AttrKeyValue> _cabinskilllist = new global::System.Collections.Generic.List<AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(7, Name=@"cabinskilllist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AttrKeyValue> cabinskilllist
    {
      get { return _cabinskilllist; }
    }
  
    /// <summary>
    /// Fields 8 to 10 are required plain ints with no Specified flag or ShouldSerialize method, so
    /// they are written even when 0.
    /// </summary>
    private int _gang_id;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"gang_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gang_id
    {
      get { return _gang_id; }
      set { _gang_id = value; }
    }
    private int _donation;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"donation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int donation
    {
      get { return _donation; }
      set { _donation = value; }
    }
    private int _active;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"active", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active
    {
      get { return _active; }
      set { _active = value; }
    }
    /// <summary>
    /// Optional like the fields before it; reads 0 when absent.
    /// </summary>
    private int? _pk_power;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"pk_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pk_power
    {
      get { return _pk_power ?? default(int); }
      set { _pk_power = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool pk_powerSpecified
    {
      get { return _pk_power != null; }
      set
      {
        bool hasValue = value;
        if (hasValue == (_pk_power == null))
            _pk_power = hasValue ? pk_power : (int?)null;
      }
    }
    private bool ShouldSerializepk_power() { return pk_powerSpecified; }
    private void Resetpk_power() { pk_powerSpecified = false; }

    /// <summary>
    /// Second AttrKeyValue list, field 12, with the same in-place, never-null behaviour as
    /// cabinskilllist.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AttrKeyValue> _gangrollskill = new global::System.Collections.Generic.List<AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(12, Name=@"gangrollskill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AttrKeyValue> gangrollskill
    {
      get { return _gangrollskill; }
    }
  
    /// <summary>
    /// Held as a plain int. The shown code applies no conversion or range check, and it reads 0
    /// when absent.
    /// </summary>
    private int? _join_date;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"join_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int join_date
    {
      get { return _join_date ?? default(int); }
      set { _join_date = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool join_dateSpecified
    {
      get { return _join_date != null; }
      set
      {
        bool hasValue = value;
        if (hasValue == (_join_date == null))
            _join_date = hasValue ? join_date : (int?)null;
      }
    }
    private bool ShouldSerializejoin_date() { return join_dateSpecified; }
    private void Resetjoin_date() { join_dateSpecified = false; }

    /// <summary>
    /// Same optional pattern as join_date. Absent and 0 read the same, so check
    /// logout_dateSpecified before treating 0 as a real value.
    /// </summary>
    private int? _logout_date;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"logout_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int logout_date
    {
      get { return _logout_date ?? default(int); }
      set { _logout_date = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool logout_dateSpecified
    {
      get { return _logout_date != null; }
      set
      {
        bool hasValue = value;
        if (hasValue == (_logout_date == null))
            _logout_date = hasValue ? logout_date : (int?)null;
      }
    }
    private bool ShouldSerializelogout_date() { return logout_dateSpecified; }
    private void Resetlogout_date() { logout_dateSpecified = false; }

    /// <summary>
    /// Optional int that reads as 0 when absent. It is separate from the required active field 10,
    /// and nothing in this class derives one from the other.
    /// </summary>
    private int? _week_active;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"week_active", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int week_active
    {
      get { return _week_active ?? default(int); }
      set { _week_active = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool week_activeSpecified
    {
      get { return _week_active != null; }
      set
      {
        bool hasValue = value;
        if (hasValue == (_week_active == null))
            _week_active = hasValue ? week_active : (int?)null;
      }
    }
    private bool ShouldSerializeweek_active() { return week_activeSpecified; }
    private void Resetweek_active() { week_activeSpecified = false; }

    /// <summary>
    /// Last declared field; this contract uses field numbers 1 to 16 with no gaps.
    /// </summary>
    private int? _vip_level;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vip_level
    {
      get { return _vip_level ?? default(int); }
      set { _vip_level = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool vip_levelSpecified
    {
      get { return _vip_level != null; }
      set
      {
        bool hasValue = value;
        if (hasValue == (_vip_level == null))
            _vip_level = hasValue ? vip_level : (int?)null;
      }
    }
    private bool ShouldSerializevip_level() { return vip_levelSpecified; }
    private void Resetvip_level() { vip_levelSpecified = false; }
    /// <summary>
    /// Holds any field number outside 1 to 16 seen during deserialization, so such fields are
    /// written back when the object is serialized again rather than dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
    
}

#pragma warning restore CS1591, CS0612, CS3021

/*
 * Defines protobuf-net message contracts for bands: a member record, a detail record that carries
 * a list of members, and request and notification messages that carry these records. Each optional
 * scalar is held in a nullable backing field. Its getter falls back to a default when the field is
 * absent, and its `...Specified` property reports and toggles presence. protobuf-net finds the
 * private `ShouldSerialize...` and `Reset...` methods by name, so it writes only fields that are
 * present. Unknown fields read from the wire are kept in a per-instance extension object, so they
 * survive a later re-serialization.
 */
namespace com.bridano.v2.band {
/// <summary>
/// One band member. Only role_id is required; every other field can be absent, and an absent field
/// is omitted on write.
/// </summary>
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientBandMemberInfo")]
  public class ClientBandMemberInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The constructor assigns nothing, so a new instance has every optional field absent and
    /// role_id at 0.
    /// </summary>
    public ClientBandMemberInfo() {}
    
    /// <summary>
    /// A plain int with no null state, so role_id is always present; its zero value cannot be told
    /// apart from "never set".
    /// </summary>
    private int _role_id;
    /// <summary>
    /// Because IsRequired is true, the field is written even when it is 0. TwosComplement encodes
    /// it as a plain varint, so a negative value takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int role_id {
      get { return _role_id; }
      set { _role_id = value; }
    }
    /// <summary>
    /// A null here means the field is absent; an empty string means it is present but empty.
    /// </summary>
    private string _role_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name {
      // Readers never see null. An absent name reads as "", the same as a present empty one, so
      // role_nameSpecified is the only way to tell the two apart.
      get { return _role_name ?? ""; }
      set { _role_name = value; }
    }
    /// <summary>
    /// The presence flag is kept out of XmlSerializer output as its own member and hidden from
    /// property grids; it exists for protobuf-net and for callers.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool role_nameSpecified {
      get { return _role_name != null; }
      // The setter acts only when the requested state differs from the current one. For example,
      // if _role_name is null and the flag is set to true, the getter's "" is stored. Setting it
      // to false clears the field to null. Setting it to true when a value is already present
      // keeps that value.
      set { if (value == (_role_name == null)) _role_name = value ? this.role_name : null; }
    }
    /// <summary>
    /// protobuf-net calls this by name and skips writing field 2 when it returns false.
    /// </summary>
    private bool ShouldSerializerole_name() { return role_nameSpecified; }
    /// <summary>
    /// protobuf-net calls this by name to return the field to its absent state.
    /// </summary>
    private void Resetrole_name() { role_nameSpecified = false; }
    
    /// <summary>
    /// Nullable so that "not sent" differs from an explicit 0.
    /// </summary>
    private int? _role_level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"role_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int role_level {
      // An absent level reads as 0, the same as a stored 0.
      get { return _role_level ?? default(int); }
      // Any assignment makes the field present, 0 included. For example, role_level = 0 leaves
      // role_levelSpecified true, so a 0 is written for field 3.
      set { _role_level = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool role_levelSpecified {
      get { return _role_level != null; }
      // The cast to int? is needed for the conditional to type-check. If the flag is set to true
      // while the field is absent, the getter's 0 is stored, which makes the field present with
      // value 0.
      set { if (value == (_role_level == null)) _role_level = value ? this.role_level : (int?)null; }
    }
    private bool ShouldSerializerole_level() { return role_levelSpecified; }
    private void Resetrole_level() { role_levelSpecified = false; }
    
    /// <summary>
    /// Follows the same presence rules as role_level, but on field 4.
    /// </summary>
    private int? _role_model;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"role_model", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int role_model {
      get { return _role_model ?? default(int); }
      set { _role_model = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool role_modelSpecified {
      get { return _role_model != null; }
      set { if (value == (_role_model == null)) _role_model = value ? this.role_model : (int?)null; }
    }
    private bool ShouldSerializerole_model() { return role_modelSpecified; }
    private void Resetrole_model() { role_modelSpecified = false; }
    
    /// <summary>
    /// Holds three states: absent (null), false and true. An absent value reads as false through
    /// the getter and is not written.
    /// </summary>
    private bool? _leadar;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"leadar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool leadar {
      // Reading gives false whether the field is absent or explicitly false. Check leadarSpecified
      // when that difference matters.
      get { return _leadar ?? default(bool); }
      set { _leadar = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool leadarSpecified {
      get { return _leadar != null; }
      set { if (value == (_leadar == null)) _leadar = value ? this.leadar : (bool?)null; }
    }
    private bool ShouldSerializeleadar() { return leadarSpecified; }
    private void Resetleadar() { leadarSpecified = false; }
    
    /// <summary>
    /// A stored 0 and an absent value both read as 0 here, so only join_dateSpecified distinguishes
    /// them.
    /// </summary>
    private int? _join_date;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"join_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int join_date {
      get { return _join_date ?? default(int); }
      set { _join_date = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool join_dateSpecified {
      get { return _join_date != null; }
      set { if (value == (_join_date == null)) _join_date = value ? this.join_date : (int?)null; }
    }
    private bool ShouldSerializejoin_date() { return join_dateSpecified; }
    private void Resetjoin_date() { join_dateSpecified = false; }
    
    /// <summary>
    /// Uses field 7, with the same absent-reads-as-0 behavior and the same omission on write when
    /// unset.
    /// </summary>
    private int? _logout_date;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"logout_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int logout_date {
      get { return _logout_date ?? default(int); }
      set { _logout_date = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool logout_dateSpecified {
      get { return _logout_date != null; }
      set { if (value == (_logout_date == null)) _logout_date = value ? this.logout_date : (int?)null; }
    }
    private bool ShouldSerializelogout_date() { return logout_dateSpecified; }
    private void Resetlogout_date() { logout_dateSpecified = false; }

    
    /// <summary>
    /// This is the last optional field, on number 8. Adding a field means giving it a number not
    /// used in this contract.
    /// </summary>
    private int? _day_active;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"day_active", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int day_active {
      get { return _day_active ?? default(int); }
      set { _day_active = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool day_activeSpecified {
      get { return _day_active != null; }
      set { if (value == (_day_active == null)) _day_active = value ? this.day_active : (int?)null; }
    }
    private bool ShouldSerializeday_active() { return day_activeSpecified; }
    private void Resetday_active() { day_activeSpecified = false; }

    /// <summary>
    /// Created lazily. It holds fields with numbers this contract does not declare, so that reading
    /// and then re-writing a message passes them through unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// An explicit interface implementation that protobuf-net calls while reading. When
    /// createIfMissing is true, the extension object is created and stored through the ref
    /// argument; otherwise the current value is returned, which may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One band's details plus its members. Only band_id is required; the other scalars follow the
  /// same nullable presence pattern as ClientBandMemberInfo.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientBandDetailInfo")]
  public class ClientBandDetailInfo : global::ProtoBuf.IExtensible {
    public ClientBandDetailInfo() {}
    
    /// <summary>
    /// Always present and always written, with 0 when never assigned.
    /// </summary>
    private int _band_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"band_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int band_id {
      get { return _band_id; }
      set { _band_id = value; }
    }
    private string _band_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"band_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string band_name {
      // An absent band name reads as "". Use band_nameSpecified to see whether one was actually
      // received.
      get { return _band_name ?? ""; }
      set { _band_name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool band_nameSpecified {
      get { return _band_name != null; }
      set { if (value == (_band_name == null)) _band_name = value ? this.band_name : null; }
    }
    private bool ShouldSerializeband_name() { return band_nameSpecified; }
    private void Resetband_name() { band_nameSpecified = false; }

    
    /// <summary>
    /// An absent value reads as 0 and is not written. Assigning any value, 0 included, makes it
    /// present.
    /// </summary>
    private int? _band_active;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"band_active", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int band_active {
      get { return _band_active ?? default(int); }
      set { _band_active = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool band_activeSpecified {
      get { return _band_active != null; }
      set { if (value == (_band_active == null)) _band_active = value ? this.band_active : (int?)null; }
    }
    private bool ShouldSerializeband_active() { return band_activeSpecified; }
    private void Resetband_active() { band_activeSpecified = false; }

    /// <summary>
    /// Same presence rules as the other optional ints, on field 4.
    /// </summary>
    private int? _band_type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"band_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int band_type {
      get { return _band_type ?? default(int); }
      set { _band_type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool band_typeSpecified {
      get { return _band_type != null; }
      set { if (value == (_band_type == null)) _band_type = value ? this.band_type : (int?)null; }
    }
    private bool ShouldSerializeband_type() { return band_typeSpecified; }
    private void Resetband_type() { band_typeSpecified = false; }
    
    /// <summary>
    /// An absent captain name reads as "", as with band_name.
    /// </summary>
    private string _captain_name;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"captain_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string captain_name {
      // Because of the "" fallback, callers can concatenate or compare this value without a null
      // check.
      get { return _captain_name ?? ""; }
      set { _captain_name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool captain_nameSpecified {
      get { return _captain_name != null; }
      set { if (value == (_captain_name == null)) _captain_name = value ? this.captain_name : null; }
    }
    private bool ShouldSerializecaptain_name() { return captain_nameSpecified; }
    private void Resetcaptain_name() { captain_nameSpecified = false; }
    
    /// <summary>
    /// An absent captain_id and an explicit 0 read the same here; only captain_idSpecified
    /// separates them.
    /// </summary>
    private int? _captain_id;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"captain_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captain_id {
      get { return _captain_id ?? default(int); }
      set { _captain_id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool captain_idSpecified {
      get { return _captain_id != null; }
      set { if (value == (_captain_id == null)) _captain_id = value ? this.captain_id : (int?)null; }
    }
    private bool ShouldSerializecaptain_id() { return captain_idSpecified; }
    private void Resetcaptain_id() { captain_idSpecified = false; }

    
    /// <summary>
    /// Optional int on field 7; it is omitted from the output unless it has been assigned or its
    /// flag has been set to true.
    /// </summary>
    private int? _state;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state {
      get { return _state ?? default(int); }
      set { _state = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool stateSpecified {
      get { return _state != null; }
      set { if (value == (_state == null)) _state = value ? this.state : (int?)null; }
    }
    private bool ShouldSerializestate() { return stateSpecified; }
    private void Resetstate() { stateSpecified = false; }
    
    /// <summary>
    /// Holds three states, like leadar: absent, false or true. An absent value reads as false.
    /// </summary>
    private bool? _is_update_member;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"is_update_member", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_update_member {
      get { return _is_update_member ?? default(bool); }
      set { _is_update_member = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool is_update_memberSpecified {
      get { return _is_update_member != null; }
      // Setting the flag to true on an absent field stores false explicitly, so a false is then
      // written.
      set { if (value == (_is_update_member == null)) _is_update_member = value ? this.is_update_member : (bool?)null; }
    }
    private bool ShouldSerializeis_update_member() { return is_update_memberSpecified; }
    private void Resetis_update_member() { is_update_memberSpecified = false; }
    
    /// <summary>
    /// Created with the instance and readonly, with no setter, so it is never null. Callers add
    /// members in place, and protobuf-net appends decoded members to this same list on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.band.ClientBandMemberInfo> _member_list = new global::System.Collections.Generic.List<com.bridano.v2.band.ClientBandMemberInfo>();
    /// <summary>
    /// A repeated field without IsRequired. Each ClientBandMemberInfo is written as its own nested
    /// message under number 9. An empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"member_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.band.ClientBandMemberInfo> member_list {
      get { return _member_list; }
    }

    /// <summary>
    /// Keeps unknown fields of a detail record, the same way as in ClientBandMemberInfo.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A request for a list of bands, carrying a message id and two optional ints.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageFetchListBandRequest")]
  public class MessageFetchListBandRequest : global::ProtoBuf.IExtensible {
    public MessageFetchListBandRequest() {}
    
    /// <summary>
    /// A nullable enum. When it is unset, the id is not written but still reads as this message's
    /// own kBand constant.
    /// </summary>
    private com.bridano.v2.band.kBand? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.band.kBand id {
      // The fallback constant differs per message class. A new instance therefore reports its own
      // message kind even though nothing has been assigned.
      get { return _id ?? com.bridano.v2.band.kBand.kMessageBand_Fetch_List_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      // Setting idSpecified to true on an unset id stores the fallback constant, so that constant
      // is then written explicitly.
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.band.kBand?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Both start and count read as 0 when unset and are omitted from the output until assigned.
    /// </summary>
    private int? _start;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"start", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int start {
      get { return _start ?? default(int); }
      set { _start = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool startSpecified {
      get { return _start != null; }
      set { if (value == (_start == null)) _start = value ? this.start : (int?)null; }
    }
    private bool ShouldSerializestart() { return startSpecified; }
    private void Resetstart() { startSpecified = false; }
    
    /// <summary>
    /// Assigning 0 still marks count as present, so a 0 is then sent instead of nothing.
    /// </summary>
    private int? _count;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count {
      get { return _count ?? default(int); }
      set { _count = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool countSpecified {
      get { return _count != null; }
      set { if (value == (_count == null)) _count = value ? this.count : (int?)null; }
    }
    private bool ShouldSerializecount() { return countSpecified; }
    private void Resetcount() { countSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The reply carrying band details. Its id falls back to a different kBand constant than the
  /// request does.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageFetchListBandNoti")]
  public class MessageFetchListBandNoti : global::ProtoBuf.IExtensible {
    public MessageFetchListBandNoti() {}
    
    private com.bridano.v2.band.kBand? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.band.kBand id {
      // As in the request, an unset id is not written but reads as this class's fallback constant.
      get { return _id ?? com.bridano.v2.band.kBand.kMessageBand_Fetch_List_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.band.kBand?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Never null. Decoded ClientBandDetailInfo records are appended here in wire order, each with
    /// its own member_list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.band.ClientBandDetailInfo> _band_list = new global::System.Collections.Generic.List<com.bridano.v2.band.ClientBandDetailInfo>();
    /// <summary>
    /// A repeated field of nested messages. An empty list produces no bytes for field 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"band_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.band.ClientBandDetailInfo> band_list {
      get { return _band_list; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries only a message id. Unless idSpecified is set or id is assigned, it serializes with no
  /// fields at all.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageFetchMyBandInfoRequest")]
  public class MessageFetchMyBandInfoRequest : global::ProtoBuf.IExtensible {
    public MessageFetchMyBandInfoRequest() {}
    
    private com.bridano.v2.band.kBand? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.band.kBand id {
      // Reading id on a fresh instance gives this constant even though nothing will be written for
      // it.
      get { return _id ?? com.bridano.v2.band.kBand.kMessageBand_FetchMyBandInfo_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.band.kBand?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries one required ClientBandDetailInfo for the caller's own band, alongside the message id.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageMyBandInfoNoti")]
  public class MessageMyBandInfoNoti : global::ProtoBuf.IExtensible {
    public MessageMyBandInfoNoti() {}
    
    private com.bridano.v2.band.kBand? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.band.kBand id {
      // Falls back to yet another kBand constant, which keeps this notification's id distinct from
      // the request's.
      get { return _id ?? com.bridano.v2.band.kBand.kMessageBand_MyBandInfoNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.band.kBand?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// A reference with no fallback, so it stays null until it is assigned or filled by
    /// deserialization. Callers must check for null before using it.
    /// </summary>
    private com.bridano.v2.band.ClientBandDetailInfo _ownDetailInfo;
    /// <summary>
    /// Marked required, so it is meant to be written on every serialization as a nested message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ownDetailInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.bridano.v2.band.ClientBandDetailInfo ownDetailInfo {
      get { return _ownDetailInfo; }
      set { _ownDetailInfo = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A create request. Apart from id, all of its fields are required plain values with no presence
  /// flags.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCreateBandRequest")]
  public class MessageCreateBandRequest : global::ProtoBuf.IExtensible {
    public MessageCreateBandRequest() {}
    
    private com.bridano.v2.band.kBand? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.band.kBand id {
      // An unset id is not written but reads as this message's own constant.
      get { return _id ?? com.bridano.v2.band.kBand.kMessageBand_CreateBand_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.band.kBand?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// A required int that is always written, with 0 when never assigned.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Unlike the optional string fields above, this getter has no "" fallback and returns null
    /// when the field was never set.
    /// </summary>
    private string _band_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"band_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string band_name {
      get { return _band_name; }
      set { _band_name = value; }
    }
    /// <summary>
    /// A required string without a fallback, so it reads as null until it is assigned.
    /// </summary>
    private string _band_invitation;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"band_invitation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string band_invitation {
      get { return _band_invitation; }
      set { _band_invitation = value; }
    }

    /// <summary>
    /// Keeps unknown fields of this request so that they survive a read-then-write round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

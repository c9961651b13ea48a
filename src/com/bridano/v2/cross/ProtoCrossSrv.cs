/*
 * Defines protobuf-net message contracts for cross-server data: PK statistics for a player or
 * gang, a player's combat snapshot, a parameter entry, and a request carrying a zone id. Each
 * optional scalar is kept in a nullable backing field, so "not sent" is distinct from "sent as
 * zero". The public getter hides that by returning a default. The matching Specified property,
 * ShouldSerialize method and Reset method read or toggle presence. protobuf-net consults the
 * ShouldSerialize and Reset pair when writing and resetting. Every class also implements
 * IExtensible, keeping unknown fields in a per-instance extension object so they survive a
 * read-then-write round trip.
 */
namespace com.bridano.v2.cross {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerFreePKInfo")]
  public partial class PlayerFreePKInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts with every optional field absent, so serializing a fresh instance writes no fields.
    /// </summary>
    public PlayerFreePKInfo() {}
    
    /// <summary>
    /// A null value means field 1 was neither received nor assigned; any non-null value, zero
    /// included, counts as present.
    /// </summary>
    private int? _score;
    /// <summary>
    /// Field number 1 is the wire identity of score within this message. TwosComplement is plain
    /// varint encoding, so a negative score costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score
    {
      // Returns 0 when the field is absent, so a reader cannot tell "absent" from "explicit 0"
      // through this getter alone; check scoreSpecified for that.
      get { return _score ?? default(int); }
      // Assigning any value, including 0, marks the field present, so it will be serialized.
      set { _score = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool scoreSpecified
    {
      // Presence is only the nullness of the backing field; there is no separate flag to keep in
      // sync.
      get { return _score != null; }
      set 
      {
        // The branch runs only when the requested state differs from the current one. With score
        // absent, setting true gives true == true, so it stores this.score, which is 0, and the
        // field becomes present as 0. With score present as 7, setting true gives true == false,
        // so nothing changes and 7 is kept. Setting false while present clears it to null.
        if (value == (_score == null))
          _score = value ? this.score : (int?)null;
      }
    }
    /// <summary>
    /// protobuf-net calls this by naming convention before writing field 1; returning false leaves
    /// the field out of the output entirely.
    /// </summary>
    private bool ShouldSerializescore() { return scoreSpecified; }
    /// <summary>
    /// Clears presence through the Specified setter rather than zeroing, so after a reset the field
    /// is omitted on the wire, not written as 0.
    /// </summary>
    private void Resetscore() { scoreSpecified = false; }
    
    /// <summary>
    /// Follows the same nullable-presence pattern as score, under field number 2.
    /// </summary>
    private int? _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level ?? default(int); }
      set { _level = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool levelSpecified
    {
      get { return _level != null; }
      set 
      {
        if (value == (_level == null))
          _level = value ? this.level : (int?)null;
      }
    }
    private bool ShouldSerializelevel() { return levelSpecified; }
    private void Resetlevel() { levelSpecified = false; }
    
    /// <summary>
    /// Field 3; the remaining counters in this message repeat the score pattern, differing only in
    /// field number.
    /// </summary>
    private int? _wincount;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"wincount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wincount
    {
      get { return _wincount ?? default(int); }
      set { _wincount = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool wincountSpecified
    {
      get { return _wincount != null; }
      set 
      {
        if (value == (_wincount == null))
          _wincount = value ? this.wincount : (int?)null;
      }
    }
    private bool ShouldSerializewincount() { return wincountSpecified; }
    private void Resetwincount() { wincountSpecified = false; }
    
    /// <summary>
    /// Field 4; zero and absent read the same through the getter.
    /// </summary>
    private int? _fightcount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fightcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fightcount
    {
      get { return _fightcount ?? default(int); }
      set { _fightcount = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool fightcountSpecified
    {
      get { return _fightcount != null; }
      set 
      {
        if (value == (_fightcount == null))
          _fightcount = value ? this.fightcount : (int?)null;
      }
    }
    private bool ShouldSerializefightcount() { return fightcountSpecified; }
    private void Resetfightcount() { fightcountSpecified = false; }
    
    /// <summary>
    /// Field 5; like the other counters, it has no range check, so any int, negative included, is
    /// accepted and serialized.
    /// </summary>
    private int? _continuewin;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"continuewin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int continuewin
    {
      get { return _continuewin ?? default(int); }
      set { _continuewin = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool continuewinSpecified
    {
      get { return _continuewin != null; }
      set 
      {
        if (value == (_continuewin == null))
          _continuewin = value ? this.continuewin : (int?)null;
      }
    }
    private bool ShouldSerializecontinuewin() { return continuewinSpecified; }
    private void Resetcontinuewin() { continuewinSpecified = false; }
    
    /// <summary>
    /// Field 6 is the last declared field of this message; a field number this class does not
    /// declare goes to the extension object instead.
    /// </summary>
    private int? _continuelose;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"continuelose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int continuelose
    {
      get { return _continuelose ?? default(int); }
      set { _continuelose = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool continueloseSpecified
    {
      get { return _continuelose != null; }
      set 
      {
        if (value == (_continuelose == null))
          _continuelose = value ? this.continuelose : (int?)null;
      }
    }
    private bool ShouldSerializecontinuelose() { return continueloseSpecified; }
    private void Resetcontinuelose() { continueloseSpecified = false; }
    
    /// <summary>
    /// Lazily holds fields read from the wire that this class does not declare; stays null until
    /// protobuf-net or a caller asks for it with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is reachable only through an IExtensible reference.
    /// The library helper creates the extension storage on demand and stores it back through the
    /// ref parameter.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerGangContestPKInfo")]
  public partial class PlayerGangContestPKInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Carries the same counters as PlayerFreePKInfo plus gang identity, HP and an index, but under
    /// its own field numbering.
    /// </summary>
    public PlayerGangContestPKInfo() {}
    
    /// <summary>
    /// Field 1 here, whereas field 1 in PlayerFreePKInfo is score; field numbers belong to each
    /// message, so the two types are not wire-compatible with each other.
    /// </summary>
    private int? _gangid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
      set 
      {
        if (value == (_gangid == null))
          _gangid = value ? this.gangid : (int?)null;
      }
    }
    private bool ShouldSerializegangid() { return gangidSpecified; }
    private void Resetgangid() { gangidSpecified = false; }
    
    /// <summary>
    /// For strings, null marks the field absent, while an empty string is a present value and is
    /// serialized as a zero-length field.
    /// </summary>
    private string _gangname;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gangname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gangname
    {
      // Reads as empty when absent, so callers never get null, but they also cannot tell absent
      // from empty without gangnameSpecified.
      get { return _gangname ?? ""; }
      set { _gangname = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool gangnameSpecified
    {
      get { return _gangname != null; }
      set 
      {
        // Setting gangnameSpecified true on an absent name stores the empty string returned by the
        // getter, so the field then goes on the wire as an empty string.
        if (value == (_gangname == null))
          _gangname = value ? this.gangname : (string)null;
      }
    }
    private bool ShouldSerializegangname() { return gangnameSpecified; }
    private void Resetgangname() { gangnameSpecified = false; }
    
    /// <summary>
    /// score is field 3 in this message; renumbering any field breaks decoding of data written with
    /// the old numbers.
    /// </summary>
    private int? _score;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int score
    {
      get { return _score ?? default(int); }
      set { _score = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool scoreSpecified
    {
      get { return _score != null; }
      set 
      {
        if (value == (_score == null))
          _score = value ? this.score : (int?)null;
      }
    }
    private bool ShouldSerializescore() { return scoreSpecified; }
    private void Resetscore() { scoreSpecified = false; }
    
    private int? _wincount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"wincount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wincount
    {
      get { return _wincount ?? default(int); }
      set { _wincount = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool wincountSpecified
    {
      get { return _wincount != null; }
      set 
      {
        if (value == (_wincount == null))
          _wincount = value ? this.wincount : (int?)null;
      }
    }
    private bool ShouldSerializewincount() { return wincountSpecified; }
    private void Resetwincount() { wincountSpecified = false; }
    
    private int? _fightcount;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fightcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fightcount
    {
      get { return _fightcount ?? default(int); }
      set { _fightcount = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool fightcountSpecified
    {
      get { return _fightcount != null; }
      set 
      {
        if (value == (_fightcount == null))
          _fightcount = value ? this.fightcount : (int?)null;
      }
    }
    private bool ShouldSerializefightcount() { return fightcountSpecified; }
    private void Resetfightcount() { fightcountSpecified = false; }
    
    private int? _continuewin;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"continuewin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int continuewin
    {
      get { return _continuewin ?? default(int); }
      set { _continuewin = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool continuewinSpecified
    {
      get { return _continuewin != null; }
      set 
      {
        if (value == (_continuewin == null))
          _continuewin = value ? this.continuewin : (int?)null;
      }
    }
    private bool ShouldSerializecontinuewin() { return continuewinSpecified; }
    private void Resetcontinuewin() { continuewinSpecified = false; }
    
    private int? _continuelose;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"continuelose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int continuelose
    {
      get { return _continuelose ?? default(int); }
      set { _continuelose = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool continueloseSpecified
    {
      get { return _continuelose != null; }
      set 
      {
        if (value == (_continuelose == null))
          _continuelose = value ? this.continuelose : (int?)null;
      }
    }
    private bool ShouldSerializecontinuelose() { return continueloseSpecified; }
    private void Resetcontinuelose() { continueloseSpecified = false; }
    
    /// <summary>
    /// Field 8 has no counterpart in PlayerFreePKInfo.
    /// </summary>
    private int? _current_hp;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"current_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
      set 
      {
        if (value == (_current_hp == null))
          _current_hp = value ? this.current_hp : (int?)null;
      }
    }
    private bool ShouldSerializecurrent_hp() { return current_hpSpecified; }
    private void Resetcurrent_hp() { current_hpSpecified = false; }
    
    /// <summary>
    /// Field 9, stored and serialized as a plain optional int like the counters above.
    /// </summary>
    private int? _lingshou_index;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"lingshou_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
      set 
      {
        if (value == (_lingshou_index == null))
          _lingshou_index = value ? this.lingshou_index : (int?)null;
      }
    }
    private bool ShouldSerializelingshou_index() { return lingshou_indexSpecified; }
    private void Resetlingshou_index() { lingshou_indexSpecified = false; }
    
    /// <summary>
    /// Per-instance storage for undeclared fields, as in the other messages of this namespace.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerFullInfo")]
  public partial class PlayerFullInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Aggregates a character's public info, weapon, equipment and skill lists into one message;
    /// the nested types are defined in other namespaces.
    /// </summary>
    public PlayerFullInfo() {}
    
    /// <summary>
    /// Marked required and lacks the Specified and ShouldSerialize pair, so presence for pub, and
    /// for weapon below, is expressed only by the reference being non-null.
    /// </summary>
    private com.bridano.v2.character.ClientCharPublicInfo _pub;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pub", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.bridano.v2.character.ClientCharPublicInfo pub
    {
      get { return _pub; }
      set { _pub = value; }
    }
    private com.bridano.v2.item.ClientWeapon _weapon;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"weapon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.bridano.v2.item.ClientWeapon weapon
    {
      get { return _weapon; }
      set { _weapon = value; }
    }
    /// <summary>
    /// Created eagerly and exposed without a setter, so the list is never null; deserialization
    /// appends into this instance, and callers must Add or Clear rather than replace it. An empty
    /// list contributes nothing to the output.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.item.ClientEquip> _equips = new global::System.Collections.Generic.List<com.bridano.v2.item.ClientEquip>();
    [global::ProtoBuf.ProtoMember(3, Name=@"equips", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.item.ClientEquip> equips
    {
      get { return _equips; }
    }
  
    /// <summary>
    /// Repeated field 4, holding the same element type as equip_mskills at field 8; entries go to
    /// one field or the other, and the two lists are serialized separately.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> _skills = new global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> skills
    {
      get { return _skills; }
    }
  
    /// <summary>
    /// Required and non-nullable, so this value is written even when it is 0; there is no way to
    /// mark it absent.
    /// </summary>
    private ulong _uniqconn;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"uniqconn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong uniqconn
    {
      get { return _uniqconn; }
      set { _uniqconn = value; }
    }
    /// <summary>
    /// Repeated key-value entries at field 6, read and written element by element in list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _weaponbufflv = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(6, Name=@"weaponbufflv", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> weaponbufflv
    {
      get { return _weaponbufflv; }
    }
  
    /// <summary>
    /// Repeated field 7, with the same readonly, never-null list handling as equips.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.skill.ClientLingShouSkillInfo> _lingshou_skills = new global::System.Collections.Generic.List<com.bridano.v2.skill.ClientLingShouSkillInfo>();
    [global::ProtoBuf.ProtoMember(7, Name=@"lingshou_skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.skill.ClientLingShouSkillInfo> lingshou_skills
    {
      get { return _lingshou_skills; }
    }
  
    private readonly global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> _equip_mskills = new global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo>();
    [global::ProtoBuf.ProtoMember(8, Name=@"equip_mskills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> equip_mskills
    {
      get { return _equip_mskills; }
    }
  
    /// <summary>
    /// Not declared packed, so each integer is written with its own field-9 tag; order is
    /// preserved, and duplicates are kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _custom_param = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(9, Name=@"custom_param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> custom_param
    {
      get { return _custom_param; }
    }
  
    /// <summary>
    /// Undeclared fields end up here, as in the other messages.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CrossParamInfo")]
  public partial class CrossParamInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Carries one parameter entry: a required id plus an optional int and an optional string.
    /// </summary>
    public CrossParamInfo() {}
    
    /// <summary>
    /// Required plain int with no presence tracking, so paramid is always written, 0 included.
    /// </summary>
    private int _paramid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"paramid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int paramid
    {
      get { return _paramid; }
      set { _paramid = value; }
    }
    /// <summary>
    /// The property is itself called value. Inside its setter, value is the implicit setter
    /// argument, so this assignment stores the incoming int.
    /// </summary>
    private int? _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int value
    {
      get { return _value ?? default(int); }
      set { _value = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool valueSpecified
    {
      get { return _value != null; }
      set 
      {
        // Here value is the bool argument of valueSpecified, which is why the int property has to
        // be reached as this.value; dropping the this would read the bool instead.
        if (value == (_value == null))
          _value = value ? this.value : (int?)null;
      }
    }
    private bool ShouldSerializevalue() { return valueSpecified; }
    private void Resetvalue() { valueSpecified = false; }
    
    /// <summary>
    /// Optional string following the same null-versus-empty rule as gangname.
    /// </summary>
    private string _args;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"args", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string args
    {
      get { return _args ?? ""; }
      set { _args = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool argsSpecified
    {
      get { return _args != null; }
      set 
      {
        if (value == (_args == null))
          _args = value ? this.args : (string)null;
      }
    }
    private bool ShouldSerializeargs() { return argsSpecified; }
    private void Resetargs() { argsSpecified = false; }
    
    /// <summary>
    /// Keeps undeclared fields so they can be written back unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCrossCleanCrossContestGangInfoRequest")]
  public partial class MessageCrossCleanCrossContestGangInfoRequest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A request with an optional message id and an optional zone id, both following the
    /// nullable-presence pattern.
    /// </summary>
    public MessageCrossCleanCrossContestGangInfoRequest() {}
    
    /// <summary>
    /// Nullable enum: null means the id was not received or set, independent of the default the
    /// getter reports.
    /// </summary>
    private kCross? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCross id
    {
      // When absent, this reports kMessageCross_CleanCrossContestGangInfo_SR, so code reading id
      // sees that constant even on a fresh instance. Because idSpecified stays false, the id is
      // not written unless it is assigned or marked specified.
      get { return _id ?? global::com.bridano.v2.cross.kCross.kMessageCross_CleanCrossContestGangInfo_SR; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set 
      {
        // Marking an absent id as specified stores that default constant, so from then on it is
        // written explicitly.
        if (value == (_id == null))
          _id = value ? this.id : (kCross?)null;
      }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Optional zone id; an unset zoneid reads as 0, which matches an explicit 0 unless
    /// zoneidSpecified is checked.
    /// </summary>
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
      set 
      {
        // The same toggle rule as the other Specified setters: true on an absent field stores 0 as
        // present, and false clears it.
        if (value == (_zoneid == null))
          _zoneid = value ? this.zoneid : (int?)null;
      }
    }
    private bool ShouldSerializezoneid() { return zoneidSpecified; }
    private void Resetzoneid() { zoneidSpecified = false; }
    
    /// <summary>
    /// Holds any fields this request receives that it does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

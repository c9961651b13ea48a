namespace com.bridano.v2.copy {
  /// <summary>
  /// Request with a required character id and an optional zone id. The contract Name fixes the
  /// schema name independently of the C# class name.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetCharFightInfo")]
  public class MessageGetCharFightInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null means field 1 was neither received nor assigned; the id getter then substitutes
    /// kMessageCopy_GetCharFightInfo_C.
    /// </summary>
    private kCopy? _id;
    private int _charid;
    /// <summary>
    /// Nullable so that an absent zone id can be told apart from an explicit 0 through
    /// zoneidSpecified, even though the getter reads 0 in both cases.
    /// </summary>
    private int? _zoneid;

    /// <summary>
    /// Holds fields whose numbers this contract does not declare; it stays null until
    /// GetExtensionObject is asked to create it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// TwosComplement writes the enum's integer value as a standard varint rather than ZigZag, so a
    /// negative value would take ten bytes. The field numbers are the wire contract, and the other
    /// side decodes by number.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_GetCharFightInfo_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // Acts only when the requested state differs from the current one. With _id null, setting
      // true gives value == (_id == null), so _id becomes this.id, i.e. the default
      // kMessageCopy_GetCharFightInfo_C. Setting false while _id holds a value clears it to null.
      // Setting the state it already has changes nothing, so an explicitly assigned id is never
      // overwritten by the default.
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    /// <summary>
    /// Lets the serializer skip field 1 while it is unset, so a default-constructed message writes
    /// no id on the wire even though reading id still returns a value.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    /// <summary>
    /// Goes through the Specified setter, so the backing field returns to null rather than storing
    /// the default code.
    /// </summary>
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// Required: written on every serialization even when 0. It has no Specified flag because a
    /// plain int cannot represent absence.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid
    {
      get { return _charid; }
      set { _charid = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"zoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int zoneid
    {
      // An unset zone reads as 0, so check zoneidSpecified before treating 0 as a real zone.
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

    /// <summary>
    /// Explicit interface implementation, so it is callable only through IExtensible. The library
    /// helper allocates into extensionObject by ref when createIfMissing is true; otherwise it
    /// returns the current store, which may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Notification carrying a character's public info, weapon, pet id and several repeated lists of
  /// equipment, skills, buffs and attribute pairs.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageCharFightInfoNoti")]
  public class MessageCharFightInfoNoti : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Compile-time int copy of the id default, usable where a constant integer is needed without
    /// casting the enum. It matches what id returns while _id is null.
    /// </summary>
    public const int msgIdentifity = (int)kCopy.kMessageCopy_CharFightInfoNoti_S;
    private kCopy? _id;
    /// <summary>
    /// Reference fields start null. Fields 2 and 3 are marked IsRequired, so a sender is expected
    /// to assign them before serializing.
    /// </summary>
    private com.bridano.v2.character.ClientCharPublicInfo _publicinfo;
    private com.bridano.v2.item.ClientWeapon _weapon;
    private int _petid;

    /// <summary>
    /// Readonly and allocated per instance: deserialization appends decoded elements to this same
    /// list, and callers add items rather than replacing the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.item.ClientEquip> _equips = new global::System.Collections.Generic.List<com.bridano.v2.item.ClientEquip>();
    private readonly global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> _skills = new global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo>();
    private readonly global::System.Collections.Generic.List<com.bridano.v2.buff.ClientBuffInfo> _buffs = new global::System.Collections.Generic.List<com.bridano.v2.buff.ClientBuffInfo>();
    private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _weaponbufflv = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    private readonly global::System.Collections.Generic.List<com.bridano.v2.skill.ClientLingShouSkillInfo> _lingshou_skills = new global::System.Collections.Generic.List<com.bridano.v2.skill.ClientLingShouSkillInfo>();
    /// <summary>
    /// Same element type as _skills but a separate list under field 10, so the two sets of skill
    /// entries never mix on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> _equip_mskills = new global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_CharFightInfoNoti_S; }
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
    /// DataFormat.Default on a message-typed member writes it as a length-delimited embedded
    /// message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"publicinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.bridano.v2.character.ClientCharPublicInfo publicinfo
    {
      get { return _publicinfo; }
      set { _publicinfo = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"weapon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.bridano.v2.item.ClientWeapon weapon
    {
      get { return _weapon; }
      set { _weapon = value; }
    }

    /// <summary>
    /// Repeated field with no setter; each element is written as its own field-4 entry. An empty
    /// list writes nothing and decodes back as an empty list, not null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"equips", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.item.ClientEquip> equips
    {
      get { return _equips; }
    }

    [global::ProtoBuf.ProtoMember(5, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> skills
    {
      get { return _skills; }
    }

    [global::ProtoBuf.ProtoMember(6, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.buff.ClientBuffInfo> buffs
    {
      get { return _buffs; }
    }

    /// <summary>
    /// Required int at field 7, declared between lists. Member order in the class has no bearing on
    /// the field numbers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"petid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int petid
    {
      get { return _petid; }
      set { _petid = value; }
    }

    [global::ProtoBuf.ProtoMember(8, Name=@"weaponbufflv", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> weaponbufflv
    {
      get { return _weaponbufflv; }
    }

    [global::ProtoBuf.ProtoMember(9, Name=@"lingshou_skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.skill.ClientLingShouSkillInfo> lingshou_skills
    {
      get { return _lingshou_skills; }
    }

    [global::ProtoBuf.ProtoMember(10, Name=@"equip_mskills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.skill.ClientSkillInfo> equip_mskills
    {
      get { return _equip_mskills; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Request whose only payload beyond id is an optional battle type; MessageLeaveCrossActivityReq
  /// has the identical layout.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageJoinCrossActivityReq")]
  public class MessageJoinCrossActivityReq : global::ProtoBuf.IExtensible
  {
    private kCopy? _id;
    /// <summary>
    /// Nullable, so leaving it unset sends no field 2 at all. A receiver reading battletype then
    /// sees 0.
    /// </summary>
    private int? _battletype;

    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_JoinCrossActivityReq_C; }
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

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battletype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battletype
    {
      get { return _battletype ?? default(int); }
      set { _battletype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool battletypeSpecified
    {
      get { return _battletype != null; }
      set { if (value == (_battletype == null)) _battletype = value ? this.battletype : (int?)null; }
    }
    private bool ShouldSerializebattletype() { return battletypeSpecified; }
    private void Resetbattletype() { battletypeSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Field layout matches the join request. The two are distinguished only by the id code, which
  /// falls back to kMessageCopy_LeaveCrossActivityReq_C here.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageLeaveCrossActivityReq")]
  public class MessageLeaveCrossActivityReq : global::ProtoBuf.IExtensible
  {
    private kCopy? _id;
    private int? _battletype;

    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_LeaveCrossActivityReq_C; }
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

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battletype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battletype
    {
      get { return _battletype ?? default(int); }
      set { _battletype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool battletypeSpecified
    {
      get { return _battletype != null; }
      set { if (value == (_battletype == null)) _battletype = value ? this.battletype : (int?)null; }
    }
    private bool ShouldSerializebattletype() { return battletypeSpecified; }
    private void Resetbattletype() { battletypeSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Carries nothing but id, so a default instance serializes to zero bytes unless idSpecified is
  /// set true first.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageBuyEliteCopyCount")]
  public class MessageBuyEliteCopyCount : global::ProtoBuf.IExtensible
  {
    private kCopy? _id;

    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_BuyEliteCopyCount_C; }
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

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Same payload-free shape as MessageBuyEliteCopyCount, with a msgIdentifity constant equal to
  /// its id fallback.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetSecretCopyInfoReq")]
  public class MessageGetSecretCopyInfoReq : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)kCopy.kMessageCopy_GetSecretCopyInfoReq_C;
    private kCopy? _id;

    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_GetSecretCopyInfoReq_C; }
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

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Notification with three required ints. A message built from this class writes all three every
  /// time, as 0 when never assigned.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageSecretCopyNoti")]
  public class MessageSecretCopyNoti : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)kCopy.kMessageCopy_SendSecretCopyNoti_S;
    private kCopy? _id;
    private int _copyid;
    /// <summary>
    /// These default(int) initializers only restate the zero the fields get anyway; they do not
    /// make the fields optional.
    /// </summary>
    private int _maxhistcopyid = default(int);
    private int _dailymaxcopyid = default(int);
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_SendSecretCopyNoti_S; }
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

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"maxhistcopyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxhistcopyid
    {
      get { return _maxhistcopyid; }
      set { _maxhistcopyid = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"dailymaxcopyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dailymaxcopyid
    {
      get { return _dailymaxcopyid; }
      set { _dailymaxcopyid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Mixes both field styles: a required copy type that is always written and an optional parameter
  /// that is written only when specified.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageResetCopyRequest")]
  public class MessageResetCopyRequest : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)kCopy.kMessageCopy_ResetCopyReq_C;
    private kCopy? _id;
    private int _copytype = default(int);
    /// <summary>
    /// Nullable, unlike _copytype: field 3 is left out of the output unless param is assigned or
    /// paramSpecified is set true.
    /// </summary>
    private int? _param;

    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_ResetCopyReq_C; }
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

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int param
    {
      // Returns 0 when unset, so a param of 0 can be told apart from no param only through
      // paramSpecified.
      get { return _param ?? default(int); }
      set { _param = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool paramSpecified
    {
      get { return _param != null; }
      set { if (value == (_param == null)) _param = value ? this.param : (int?)null; }
    }
    private bool ShouldSerializeparam() { return paramSpecified; }
    private void Resetparam() { paramSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Nested record with neither an id field nor a msgIdentifity; it serves as the element type of
  /// MessageDailyMaxScoreInfoNoti.dailycopy rather than as a standalone message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyCopyInfo")]
  public class DailyCopyInfo : global::ProtoBuf.IExtensible
  {
    private int _copyid;
    private int _maxScore;
    
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Both fields are required, so each list element always carries a copy id and a score on the
    /// wire, 0 included.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid
    {
      get { return _copyid; }
      set { _copyid = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"maxScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxScore
    {
      get { return _maxScore; }
      set { _maxScore = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  /// <summary>
  /// Payload-free request whose msgIdentifity equals its id fallback; a default instance serializes
  /// to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageDailyMaxScoreInfoReq")]
  public class MessageDailyMaxScoreInfoReq : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)kCopy.kMessageCopy_DailyCopyMaxScoreReq_C;
    private kCopy? _id;

    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_DailyCopyMaxScoreReq_C; }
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

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageDailyMaxScoreInfoNoti")]
  public class MessageDailyMaxScoreInfoNoti : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)kCopy.kMessageCopy_DailyCopyMaxScoreNoti_S;
    private kCopy? _id;

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Declared after extensionObject, but that has no effect: the wire position comes from field
    /// number 2 in the ProtoMember attribute, not from declaration order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DailyCopyInfo> _dailycopy = new global::System.Collections.Generic.List<DailyCopyInfo>();

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id
    {
      get { return _id ?? kCopy.kMessageCopy_DailyCopyMaxScoreNoti_S; }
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
    /// Each DailyCopyInfo is written as a nested message under field 2. Entries sharing a copyid
    /// stay as separate elements, since nothing here merges them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"dailycopy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DailyCopyInfo> dailycopy
    {
      get { return _dailycopy; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}

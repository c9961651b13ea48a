/*
 * Defines a protobuf-net message for a character's public data: scalar fields, string fields, and
 * repeated lists of key/value pairs, strings and ints. Each optional scalar follows one pattern. A
 * nullable backing field records whether the value is present. The public property returns a
 * default when it is absent. A Specified flag plus the ShouldSerializeX and ResetX methods expose
 * that presence, so the serializer writes only fields that were set or read. The repeated fields
 * are read-only lists that always exist. Tags this class does not declare are kept in the
 * extension object.
 */
namespace com.bridano.v2.character
{
  /// <summary>
  /// The contract name pins the message name, so renaming the C# class does not change it.
  /// Serializable also allows runtime binary serialization of the whole object graph, including the
  /// extension object.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ClientCharPublicInfo")]
  public class ClientCharPublicInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Leaves every nullable field null and every list empty, so a new instance serializes to
    /// nothing beyond what the caller sets afterwards.
    /// </summary>
    public ClientCharPublicInfo() {}
    
    /// <summary>
    /// Null means absent on the wire. Any non-null value, including 0, means present and will be
    /// written.
    /// </summary>
    private int? _charid;
    /// <summary>
    /// TwosComplement means a plain varint of the int's bits. A negative value such as -1 therefore
    /// encodes in ten bytes, while small positive ids stay short.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charid
    {
      // An absent charid reads as 0. Callers that must tell "not sent" apart from "sent as 0" have
      // to check charidSpecified instead of the value.
      get { return _charid ?? default(int); }
      set { _charid = value; }
    }
    /// <summary>
    /// XmlIgnore keeps this presence flag out of XML output, and Browsable(false) hides it from
    /// property grids. Only the value property shows up there.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool charidSpecified
    {
      // Presence comes straight from the backing field being non-null. Assigning charid any value,
      // even 0, makes this true.
      get { return _charid != null; }
      // Acts only when the requested presence differs from the current one. Example: the field is
      // null and the flag is set true, so the field becomes this.charid, which is 0, and 0 is
      // serialized. The field is 42 and the flag is set false, so it becomes null. Setting true
      // while 42 is stored leaves 42 untouched.
      set { if (value == (_charid == null)) _charid = value ? this.charid : (int?)null; }
    }
    /// <summary>
    /// protobuf-net finds this private method by its ShouldSerialize prefix and skips tag 1 when it
    /// returns false, so absent fields add no bytes.
    /// </summary>
    private bool ShouldSerializecharid() { return charidSpecified; }
    /// <summary>
    /// The Reset prefix pairs with ShouldSerialize by convention. Clearing presence this way
    /// returns the field to its unsent state rather than storing 0.
    /// </summary>
    private void Resetcharid() { charidSpecified = false; }
    
    /// <summary>
    /// For strings, presence is tracked by null versus non-null, so an empty string assigned by the
    /// caller still counts as present and is written.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      // An absent name reads as an empty string, never null. A caller cannot tell absence from ""
      // without nameSpecified.
      get { return _name ?? (string)""; }
      set { _name = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool nameSpecified
    {
      // Assigning null through the name setter clears presence, just like setting nameSpecified to
      // false.
      get { return _name != null; }
      // Turning presence on for an absent name stores "" through the getter, so an empty string is
      // then serialized under tag 2.
      set { if (value == (_name == null)) _name = value ? this.name : (string)null; }
    }
    private bool ShouldSerializename() { return nameSpecified; }
    private void Resetname() { nameSpecified = false; }
    
    /// <summary>
    /// Same nullable pattern as charid. An absent career reads as 0.
    /// </summary>
    private int? _career;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int career
    {
      get { return _career ?? default(int); }
      set { _career = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool careerSpecified
    {
      get { return _career != null; }
      set { if (value == (_career == null)) _career = value ? this.career : (int?)null; }
    }
    private bool ShouldSerializecareer() { return careerSpecified; }
    private void Resetcareer() { careerSpecified = false; }
    
    /// <summary>
    /// The list is created once and has no setter, so it is never null. Callers change its
    /// contents, for example clearing it before refilling, instead of replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AttrKeyValue> _vAttr = new global::System.Collections.Generic.List<AttrKeyValue>();
    /// <summary>
    /// Repeated field with no IsRequired flag, so an empty list writes nothing. When a message is
    /// read, entries are added to the existing list, so reading into a reused instance appends to
    /// what is already there.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"vAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AttrKeyValue> vAttr
    {
      get { return _vAttr; }
    }

    /// <summary>
    /// Same shape as vAttr but under tag 5. Both lists hold AttrKeyValue entries and are kept apart
    /// only by tag number.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AttrKeyValue> _vValue = new global::System.Collections.Generic.List<AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(5, Name=@"vValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AttrKeyValue> vValue
    {
      get { return _vValue; }
    }

    /// <summary>
    /// The nullable pattern repeats for each optional int up to tag 38. Only the tag number and
    /// name differ, so new fields of this kind can copy this block.
    /// </summary>
    private int? _channeltype;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"channeltype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int channeltype
    {
      get { return _channeltype ?? default(int); }
      set { _channeltype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool channeltypeSpecified
    {
      get { return _channeltype != null; }
      set { if (value == (_channeltype == null)) _channeltype = value ? this.channeltype : (int?)null; }
    }
    private bool ShouldSerializechanneltype() { return channeltypeSpecified; }
    private void Resetchanneltype() { channeltypeSpecified = false; }
    
    /// <summary>
    /// Absent pf_viplevel reads as 0. Check pf_viplevelSpecified when 0 and "not sent" must be told
    /// apart.
    /// </summary>
    private int? _pf_viplevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"pf_viplevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pf_viplevel
    {
      get { return _pf_viplevel ?? default(int); }
      set { _pf_viplevel = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool pf_viplevelSpecified
    {
      get { return _pf_viplevel != null; }
      set { if (value == (_pf_viplevel == null)) _pf_viplevel = value ? this.pf_viplevel : (int?)null; }
    }
    private bool ShouldSerializepf_viplevel() { return pf_viplevelSpecified; }
    private void Resetpf_viplevel() { pf_viplevelSpecified = false; }
    
    /// <summary>
    /// A bool uses the same three-state scheme: null is absent, while true and false are both
    /// present and written.
    /// </summary>
    private bool? _maskaround;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"maskaround", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool maskaround
    {
      // An absent flag reads as false. A message that explicitly carries false looks the same here
      // and differs only in maskaroundSpecified.
      get { return _maskaround ?? default(bool); }
      set { _maskaround = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool maskaroundSpecified
    {
      // Presence is true after any assignment, so setting maskaround = false still writes tag 8
      // with a false value.
      get { return _maskaround != null; }
      // Turning presence on while absent stores false, which is the getter's default. Turning it
      // off discards the stored bool.
      set { if (value == (_maskaround == null)) _maskaround = value ? this.maskaround : (bool?)null; }
    }
    private bool ShouldSerializemaskaround() { return maskaroundSpecified; }
    private void Resetmaskaround() { maskaroundSpecified = false; }
    
    private bool? _maskchat;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"maskchat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool maskchat
    {
      get { return _maskchat ?? default(bool); }
      set { _maskchat = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool maskchatSpecified
    {
      get { return _maskchat != null; }
      set { if (value == (_maskchat == null)) _maskchat = value ? this.maskchat : (bool?)null; }
    }
    private bool ShouldSerializemaskchat() { return maskchatSpecified; }
    private void Resetmaskchat() { maskchatSpecified = false; }
    
    /// <summary>
    /// Tag numbers jump from 9 to 14. Tags 10 to 13 are not declared here, so incoming data under
    /// those tags ends up in the extension object instead of any property.
    /// </summary>
    private bool? _is_avatarsUpdate;
    /// <summary>
    /// DataFormat.Default on a bool writes it as a one-byte varint, 0 or 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"is_avatarsUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_avatarsUpdate
    {
      get { return _is_avatarsUpdate ?? default(bool); }
      set { _is_avatarsUpdate = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool is_avatarsUpdateSpecified
    {
      get { return _is_avatarsUpdate != null; }
      set { if (value == (_is_avatarsUpdate == null)) _is_avatarsUpdate = value ? this.is_avatarsUpdate : (bool?)null; }
    }
    private bool ShouldSerializeis_avatarsUpdate() { return is_avatarsUpdateSpecified; }
    private void Resetis_avatarsUpdate() { is_avatarsUpdateSpecified = false; }
    
    /// <summary>
    /// Strings in this list are stored as given. The class places no limit on count and does no
    /// de-duplication.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _avatars = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(15, Name=@"avatars", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> avatars
    {
      get { return _avatars; }
    }

    /// <summary>
    /// Absent flowerTitle reads as 0, in the same way as the other optional ints.
    /// </summary>
    private int? _flowerTitle;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"flowerTitle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int flowerTitle
    {
      get { return _flowerTitle ?? default(int); }
      set { _flowerTitle = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool flowerTitleSpecified
    {
      get { return _flowerTitle != null; }
      set { if (value == (_flowerTitle == null)) _flowerTitle = value ? this.flowerTitle : (int?)null; }
    }
    private bool ShouldSerializeflowerTitle() { return flowerTitleSpecified; }
    private void ResetflowerTitle() { flowerTitleSpecified = false; }
    
    /// <summary>
    /// Absent weaponid reads as 0. Whether 0 also serves as a "none" id is not decided in this
    /// class.
    /// </summary>
    private int? _weaponid;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"weaponid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int weaponid
    {
      get { return _weaponid ?? default(int); }
      set { _weaponid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool weaponidSpecified
    {
      get { return _weaponid != null; }
      set { if (value == (_weaponid == null)) _weaponid = value ? this.weaponid : (int?)null; }
    }
    private bool ShouldSerializeweaponid() { return weaponidSpecified; }
    private void Resetweaponid() { weaponidSpecified = false; }
    
    /// <summary>
    /// petid uses the same nullable scheme under tag 18.
    /// </summary>
    private int? _petid;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"petid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int petid
    {
      get { return _petid ?? default(int); }
      set { _petid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool petidSpecified
    {
      get { return _petid != null; }
      set { if (value == (_petid == null)) _petid = value ? this.petid : (int?)null; }
    }
    private bool ShouldSerializepetid() { return petidSpecified; }
    private void Resetpetid() { petidSpecified = false; }
    
    /// <summary>
    /// zoneid uses the same nullable scheme under tag 19. It reads as 0 when absent.
    /// </summary>
    private int? _zoneid;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"zoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
    
    /// <summary>
    /// Read-only and never null, like the other repeated fields. Duplicate ids are kept as they
    /// arrive.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _avatarids = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// With IsPacked not set, each int is written under its own tag 20 and encoded as a
    /// two's-complement varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, Name=@"avatarids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> avatarids
    {
      get { return _avatarids; }
    }

    /// <summary>
    /// gangid and gangname below are independent fields. Setting one does not set or clear the
    /// other.
    /// </summary>
    private int? _gangid;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"gangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
    
    /// <summary>
    /// Null marks the gang name as absent. Assigning "" marks it present but empty.
    /// </summary>
    private string _gangname;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"gangname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gangname
    {
      // Returns "" when absent, so string operations on gangname never hit null.
      get { return _gangname ?? (string)""; }
      set { _gangname = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool gangnameSpecified
    {
      get { return _gangname != null; }
      set { if (value == (_gangname == null)) _gangname = value ? this.gangname : (string)null; }
    }
    private bool ShouldSerializegangname() { return gangnameSpecified; }
    private void Resetgangname() { gangnameSpecified = false; }
    
    /// <summary>
    /// The name is used exactly as spelled. The wire name under tag 23 matches it, so renaming the
    /// property alone keeps the tag but changes the contract's field name.
    /// </summary>
    private int? _useedboatmodelid;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"useedboatmodelid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useedboatmodelid
    {
      get { return _useedboatmodelid ?? default(int); }
      set { _useedboatmodelid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool useedboatmodelidSpecified
    {
      get { return _useedboatmodelid != null; }
      set { if (value == (_useedboatmodelid == null)) _useedboatmodelid = value ? this.useedboatmodelid : (int?)null; }
    }
    private bool ShouldSerializeuseedboatmodelid() { return useedboatmodelidSpecified; }
    private void Resetuseedboatmodelid() { useedboatmodelidSpecified = false; }
    
    /// <summary>
    /// Tags 25 and 26 are skipped between this list and the next, so data under them also goes to
    /// the extension object.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AttrKeyValue> _cabinskilllist = new global::System.Collections.Generic.List<AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(24, Name=@"cabinskilllist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AttrKeyValue> cabinskilllist
    {
      get { return _cabinskilllist; }
    }

    /// <summary>
    /// Same AttrKeyValue element type as vAttr, vValue and cabinskilllist. Only the tag, 27,
    /// separates it from those lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AttrKeyValue> _gangroleskilllist = new global::System.Collections.Generic.List<AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(27, Name=@"gangroleskilllist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AttrKeyValue> gangroleskilllist
    {
      get { return _gangroleskilllist; }
    }

    /// <summary>
    /// Absent level reads as 0. Check levelSpecified before treating 0 as a real level.
    /// </summary>
    private int? _level;
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
      set { if (value == (_level == null)) _level = value ? this.level : (int?)null; }
    }
    private bool ShouldSerializelevel() { return levelSpecified; }
    private void Resetlevel() { levelSpecified = false; }
    
    /// <summary>
    /// power uses two's-complement varint encoding, so negative values are allowed but cost ten
    /// bytes each.
    /// </summary>
    private int? _power;
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int power
    {
      get { return _power ?? default(int); }
      set { _power = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool powerSpecified
    {
      get { return _power != null; }
      set { if (value == (_power == null)) _power = value ? this.power : (int?)null; }
    }
    private bool ShouldSerializepower() { return powerSpecified; }
    private void Resetpower() { powerSpecified = false; }
    
    /// <summary>
    /// followpetid is a separate field from petid (tag 18). The two are tracked and serialized
    /// independently.
    /// </summary>
    private int? _followpetid;
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"followpetid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int followpetid
    {
      get { return _followpetid ?? default(int); }
      set { _followpetid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool followpetidSpecified
    {
      get { return _followpetid != null; }
      set { if (value == (_followpetid == null)) _followpetid = value ? this.followpetid : (int?)null; }
    }
    private bool ShouldSerializefollowpetid() { return followpetidSpecified; }
    private void Resetfollowpetid() { followpetidSpecified = false; }
    
    /// <summary>
    /// An absent flag reads as false. Only isupdate_titleSpecified shows whether the sender
    /// included it.
    /// </summary>
    private bool? _isupdate_title;
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"isupdate_title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isupdate_title
    {
      get { return _isupdate_title ?? default(bool); }
      set { _isupdate_title = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool isupdate_titleSpecified
    {
      get { return _isupdate_title != null; }
      set { if (value == (_isupdate_title == null)) _isupdate_title = value ? this.isupdate_title : (bool?)null; }
    }
    private bool ShouldSerializeisupdate_title() { return isupdate_titleSpecified; }
    private void Resetisupdate_title() { isupdate_titleSpecified = false; }
    
    /// <summary>
    /// Repeated int list under tag 32. It is never null, and any entries read are added to what it
    /// already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _vtitle = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(32, Name=@"vtitle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> vtitle
    {
      get { return _vtitle; }
    }

    /// <summary>
    /// chat_border uses the same nullable int pattern. An absent value reads as 0.
    /// </summary>
    private int? _chat_border;
    [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"chat_border", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chat_border
    {
      get { return _chat_border ?? default(int); }
      set { _chat_border = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool chat_borderSpecified
    {
      get { return _chat_border != null; }
      set { if (value == (_chat_border == null)) _chat_border = value ? this.chat_border : (int?)null; }
    }
    private bool ShouldSerializechat_border() { return chat_borderSpecified; }
    private void Resetchat_border() { chat_borderSpecified = false; }
    
    /// <summary>
    /// Tag 35 is not declared after this field, so data under it is kept only in the extension
    /// object.
    /// </summary>
    private int? _gang_job;
    [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"gang_job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gang_job
    {
      get { return _gang_job ?? default(int); }
      set { _gang_job = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool gang_jobSpecified
    {
      get { return _gang_job != null; }
      set { if (value == (_gang_job == null)) _gang_job = value ? this.gang_job : (int?)null; }
    }
    private bool ShouldSerializegang_job() { return gang_jobSpecified; }
    private void Resetgang_job() { gang_jobSpecified = false; }
    
    /// <summary>
    /// The name is used exactly as spelled. The field follows the same nullable int pattern under
    /// tag 36.
    /// </summary>
    private int? _followlingshouid;
    /// <summary>
    /// Like the other optional ints, the field is written only when followlingshouidSpecified is
    /// true, which includes an explicit 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"followlingshouid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int followlingshouid
    {
      get { return _followlingshouid ?? default(int); }
      set { _followlingshouid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool followlingshouidSpecified
    {
      get { return _followlingshouid != null; }
      set { if (value == (_followlingshouid == null)) _followlingshouid = value ? this.followlingshouid : (int?)null; }
    }
    private bool ShouldSerializefollowlingshouid() { return followlingshouidSpecified; }
    private void Resetfollowlingshouid() { followlingshouidSpecified = false; }
    
    /// <summary>
    /// bandid and bandname below are separate optional fields, and each keeps its own presence
    /// flag.
    /// </summary>
    private int? _bandid;
    [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"bandid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bandid
    {
      get { return _bandid ?? default(int); }
      set { _bandid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool bandidSpecified
    {
      get { return _bandid != null; }
      set { if (value == (_bandid == null)) _bandid = value ? this.bandid : (int?)null; }
    }
    private bool ShouldSerializebandid() { return bandidSpecified; }
    private void Resetbandid() { bandidSpecified = false; }
    
    /// <summary>
    /// An absent bandname is null internally but reads as "" through the property.
    /// </summary>
    private string _bandname;
    [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name=@"bandname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string bandname
    {
      get { return _bandname ?? (string)""; }
      set { _bandname = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool bandnameSpecified
    {
      get { return _bandname != null; }
      // Switching presence on for an absent bandname stores ""; switching it off nulls the field
      // even if it held text.
      set { if (value == (_bandname == null)) _bandname = value ? this.bandname : (string)null; }
    }
    private bool ShouldSerializebandname() { return bandnameSpecified; }
    private void Resetbandname() { bandnameSpecified = false; }
    
    /// <summary>
    /// Holds wire data for tags this class does not declare. It starts null and is created only
    /// when the library asks for it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface member, so it is reached only through IExtensible. With createIfMissing
    /// false it can return null, and with true it creates the extension on first use through the
    /// library helper.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

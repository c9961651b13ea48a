/*
 * Holds one character's data as a protobuf-net message with 42 numbered wire fields, made up of
 * optional numbers, strings and flags plus repeated lists. Each optional field keeps a nullable
 * backing field, so "never set" stays distinct from "set to zero, false or empty". The public
 * getter hides that difference, and the paired Specified property, ShouldSerialize method and
 * Reset method expose and control it. The serializer checks presence through those methods, so a
 * value is written only after its setter runs or its Specified flag is set to true. Field numbers
 * the class does not declare are kept in the extension object at the end, so they survive a read
 * followed by a write.
 */
using ProtoBuf; using System; using System.Collections.Generic;
namespace com.bridano.v2.character {
  /// <summary>
  /// Serializable lets the .NET runtime serializers copy the private backing fields, including the
  /// nullable ones. On the protobuf wire only the member numbers identify data, so renaming a
  /// member leaves encoded bytes unchanged, while renumbering one breaks compatibility with data
  /// already written.
  /// </summary>
  [Serializable, ProtoBuf.ProtoContract(Name=@"ClientCharBaseInfo")]
  public class ClientCharBaseInfo : IExtensible
  {
    /// <summary>
    /// Null means field 1 is absent from the message. Any non-null string, even an empty one,
    /// counts as present and gets written.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      // Reading never yields null: an absent name comes back as an empty string, so callers must
      // check nameSpecified to tell "absent" from "empty".
      get { return _name ?? string.Empty; }
      // Assigning null here is accepted and clears presence, the same as setting nameSpecified to
      // false. Assigning an empty string marks the field present, and it is then written as a
      // zero-length string.
      set { _name = value; }
    }
    /// <summary>
    /// XmlIgnore keeps this flag from being written as its own XML member, and Browsable(false)
    /// hides it from designer property grids.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool nameSpecified
    {
      get { return _name != null; }
      // The assignment runs only when the requested presence differs from the current one.
      // Example: _name is null and the flag is set to true; true == true holds, so _name becomes
      // this.name, an empty string, and the field is now present but empty. If _name is "x" and
      // the flag is set to true, true == false fails and nothing changes. If it is set to false,
      // false == false holds and _name becomes null.
      set { if (value == (_name == null)) _name = value ? this.name : null; }
    }
    /// <summary>
    /// protobuf-net looks up ShouldSerialize plus the member name by convention and skips writing
    /// field 1 whenever this returns false.
    /// </summary>
    private bool ShouldSerializename() { return nameSpecified; }
    /// <summary>
    /// Reset plus the member name is the matching convention for restoring the default. Here that
    /// means making the field absent, not storing an empty value.
    /// </summary>
    private void Resetname() { nameSpecified = false; }

    /// <summary>
    /// Uses int? rather than int so that an explicit 0 can be told apart from a value that was
    /// never set.
    /// </summary>
    private int? _career;
    /// <summary>
    /// TwosComplement writes the value as a plain varint. Small non-negative numbers take one or
    /// two bytes, but any negative number takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int career
    {
      // An absent career reads as 0, exactly like an explicit 0. Only careerSpecified tells the
      // two apart.
      get { return _career ?? default(int); }
      // Any assignment, including 0, makes the field present. It stays in serialized output until
      // careerSpecified is set to false.
      set { _career = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool careerSpecified
    {
      get { return _career != null; }
      // The (int?)null cast gives both branches of the conditional the same nullable type. Setting
      // true on an absent field stores the getter's 0, which turns "absent" into "explicit 0".
      set { if (value == (_career == null)) _career = value ? this.career : (int?)null; }
    }
    private bool ShouldSerializecareer() { return careerSpecified; }
    private void Resetcareer() { careerSpecified = false; }

    /// <summary>
    /// Repeated fields have no setter and no presence flag. The list is created with the object and
    /// never replaced, so it is never null, and an empty list means nothing is written under tag 3.
    /// </summary>
    private readonly List<AttrKeyValue> _vAttr = new List<AttrKeyValue>();
    /// <summary>
    /// With no ShouldSerialize method, the list's contents alone decide what is written: one tag-3
    /// entry per element, in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"vAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<AttrKeyValue> vAttr
    {
      // Callers receive the live list, so adding or removing items changes what will be
      // serialized. To replace the contents, clear the list and refill it, since the property
      // cannot be assigned.
      get { return _vAttr; }
    }

    /// <summary>
    /// Deserializing into an existing instance appends to repeated fields instead of replacing
    /// them. Reusing one instance for several reads therefore accumulates entries unless this list
    /// is cleared first.
    /// </summary>
    private readonly List<AttrKeyValue> _vValue = new List<AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(4, Name=@"vValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<AttrKeyValue> vValue
    {
      get { return _vValue; }
    }

    /// <summary>
    /// Field 5 follows the same live, never-null list rules as fields 3 and 4.
    /// </summary>
    private readonly List<AttrKeyValue> _vClient = new List<AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(5, Name=@"vClient", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<AttrKeyValue> vClient
    {
      get { return _vClient; }
    }

    /// <summary>
    /// Fields 6 to 8 share the int? pattern. Nothing here converts or checks them, so the integer
    /// the sender wrote comes back unchanged, and an absent value also reads as 0.
    /// </summary>
    private int? _serverstarttime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"serverstarttime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int serverstarttime
    {
      get { return _serverstarttime ?? default(int); }
      // Assigning any value, including 0, marks field 6 present for the next write.
      set { _serverstarttime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool serverstarttimeSpecified
    {
      get { return _serverstarttime != null; }
      // A true assignment on an absent field stores 0 and marks it present; a false assignment
      // drops the stored value entirely.
      set { if (value == (_serverstarttime == null)) _serverstarttime = value ? this.serverstarttime : (int?)null; }
    }
    private bool ShouldSerializeserverstarttime() { return serverstarttimeSpecified; }
    private void Resetserverstarttime() { serverstarttimeSpecified = false; }

    private int? _charcreatetime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"charcreatetime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charcreatetime
    {
      // An absent charcreatetime reads as 0; use charcreatetimeSpecified when 0 could be a real
      // value.
      get { return _charcreatetime ?? default(int); }
      set { _charcreatetime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool charcreatetimeSpecified
    {
      get { return _charcreatetime != null; }
      set { if (value == (_charcreatetime == null)) _charcreatetime = value ? this.charcreatetime : (int?)null; }
    }
    private bool ShouldSerializecharcreatetime() { return charcreatetimeSpecified; }
    private void Resetcharcreatetime() { charcreatetimeSpecified = false; }

    private int? _serverlocaltime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"serverlocaltime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int serverlocaltime
    {
      // Same fallback to 0 when field 8 never arrived.
      get { return _serverlocaltime ?? default(int); }
      set { _serverlocaltime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool serverlocaltimeSpecified
    {
      get { return _serverlocaltime != null; }
      set { if (value == (_serverlocaltime == null)) _serverlocaltime = value ? this.serverlocaltime : (int?)null; }
    }
    private bool ShouldSerializeserverlocaltime() { return serverlocaltimeSpecified; }
    private void Resetserverlocaltime() { serverlocaltimeSpecified = false; }

    private int? _lastsceneid;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"lastsceneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastsceneid
    {
      // A 0 from this getter may mean either an explicit 0 or no value at all. Check
      // lastsceneidSpecified before treating it as a real id.
      get { return _lastsceneid ?? default(int); }
      set { _lastsceneid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool lastsceneidSpecified
    {
      get { return _lastsceneid != null; }
      set { if (value == (_lastsceneid == null)) _lastsceneid = value ? this.lastsceneid : (int?)null; }
    }
    private bool ShouldSerializelastsceneid() { return lastsceneidSpecified; }
    private void Resetlastsceneid() { lastsceneidSpecified = false; }

    private int? _lastseaid;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"lastseaid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastseaid
    {
      // Same ambiguity as lastsceneid: 0 is returned both for an explicit 0 and for an absent
      // field 10.
      get { return _lastseaid ?? default(int); }
      set { _lastseaid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool lastseaidSpecified
    {
      get { return _lastseaid != null; }
      set { if (value == (_lastseaid == null)) _lastseaid = value ? this.lastseaid : (int?)null; }
    }
    private bool ShouldSerializelastseaid() { return lastseaidSpecified; }
    private void Resetlastseaid() { lastseaidSpecified = false; }

    private int? _chartype;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"chartype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chartype
    {
      // chartype falls back to 0 when absent, so check chartypeSpecified if 0 matters.
      get { return _chartype ?? default(int); }
      set { _chartype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool chartypeSpecified
    {
      get { return _chartype != null; }
      set { if (value == (_chartype == null)) _chartype = value ? this.chartype : (int?)null; }
    }
    private bool ShouldSerializechartype() { return chartypeSpecified; }
    private void Resetchartype() { chartypeSpecified = false; }

    /// <summary>
    /// Another get-only repeated field. Deserializing appends to it, and an empty list writes
    /// nothing under tag 12.
    /// </summary>
    private readonly List<AttrKeyValue> _vTalents = new List<AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(12, Name=@"vTalents", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<AttrKeyValue> vTalents
    {
      get { return _vTalents; }
    }

    /// <summary>
    /// bool? gives three states: absent, false and true. The getter folds "absent" into false.
    /// </summary>
    private bool? _maskaround;
    /// <summary>
    /// DataFormat.Default on a bool writes a one-byte varint holding 0 or 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"maskaround", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool maskaround
    {
      get { return _maskaround ?? default(bool); }
      // Setting false still marks the flag present, so false is then written explicitly instead of
      // being left out.
      set { _maskaround = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool maskaroundSpecified
    {
      get { return _maskaround != null; }
      // The (bool?)null cast plays the same role as the int? casts: both branches of the
      // conditional must share one nullable type.
      set { if (value == (_maskaround == null)) _maskaround = value ? this.maskaround : (bool?)null; }
    }
    private bool ShouldSerializemaskaround() { return maskaroundSpecified; }
    private void Resetmaskaround() { maskaroundSpecified = false; }

    private bool? _maskchat;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"maskchat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool maskchat
    {
      // maskchat behaves like maskaround: absent reads as false.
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
    /// This flag and the avatars list are stored separately. The class does not link them, so
    /// setting one leaves the other untouched.
    /// </summary>
    private bool? _is_avatarsUpdate;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"is_avatarsUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
    /// Each string is written as its own tag-16 entry, and the list order is the order in which
    /// entries are read back.
    /// </summary>
    private readonly List<string> _avatars = new List<string>();
    [global::ProtoBuf.ProtoMember(16, Name=@"avatars", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<string> avatars
    {
      get { return _avatars; }
    }

    private int? _flowerTitle;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"flowerTitle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int flowerTitle
    {
      // An absent flowerTitle reads as 0.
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

    private int? _weaponid;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"weaponid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int weaponid
    {
      // weaponid, petid and zoneid each have their own presence flag, so any subset of them may be
      // present in one message.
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

    private int? _petid;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"petid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

    private int? _zoneid;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"zoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int zoneid
    {
      // zoneid falls back to 0 when field 20 was never set.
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
    /// Integer lists use the same varint encoding as the single int fields, so each negative entry
    /// costs ten bytes.
    /// </summary>
    private readonly List<int> _finishedleadlist = new List<int>();
    [global::ProtoBuf.ProtoMember(21, Name=@"finishedleadlist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> finishedleadlist
    {
      get { return _finishedleadlist; }
    }

    /// <summary>
    /// gangid and gangname are stored separately with their own presence flags, so a message may
    /// carry either one without the other.
    /// </summary>
    private int? _gangid;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"gangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

    private string _gangname;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"gangname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gangname
    {
      // An absent gangname reads as an empty string; gangnameSpecified tells that apart from a
      // name that was sent empty.
      get { return _gangname ?? string.Empty; }
      set { _gangname = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool gangnameSpecified
    {
      get { return _gangname != null; }
      set { if (value == (_gangname == null)) _gangname = value ? this.gangname : null; }
    }
    private bool ShouldSerializegangname() { return gangnameSpecified; }
    private void Resetgangname() { gangnameSpecified = false; }

    private int? _useedboatmodelid;
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"useedboatmodelid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useedboatmodelid
    {
      // useedboatmodelid reads as 0 when field 24 is absent.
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

    private bool? _is_cabinSkillUpdate;
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"is_cabinSkillUpdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_cabinSkillUpdate
    {
      // This flag is independent of cabinskilllist at field 26; neither one updates the other.
      get { return _is_cabinSkillUpdate ?? default(bool); }
      set { _is_cabinSkillUpdate = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool is_cabinSkillUpdateSpecified
    {
      get { return _is_cabinSkillUpdate != null; }
      set { if (value == (_is_cabinSkillUpdate == null)) _is_cabinSkillUpdate = value ? this.is_cabinSkillUpdate : (bool?)null; }
    }
    private bool ShouldSerializeis_cabinSkillUpdate() { return is_cabinSkillUpdateSpecified; }
    private void Resetis_cabinSkillUpdate() { is_cabinSkillUpdateSpecified = false; }

    /// <summary>
    /// Fields 26 and 27 are live lists: they append on read, and when empty nothing is written for
    /// their tags.
    /// </summary>
    private readonly List<AttrKeyValue> _cabinskilllist = new List<AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(26, Name=@"cabinskilllist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<AttrKeyValue> cabinskilllist
    {
      get { return _cabinskilllist; }
    }

    private readonly List<AttrKeyValue> _gangroleskilllist = new List<AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(27, Name=@"gangroleskilllist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<AttrKeyValue> gangroleskilllist
    {
      get { return _gangroleskilllist; }
    }

    /// <summary>
    /// String list for field 28; it follows the same append-on-read rule as the other repeated
    /// fields.
    /// </summary>
    private readonly List<string> _vEquipPet = new List<string>();
    [global::ProtoBuf.ProtoMember(28, Name=@"vEquipPet", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<string> vEquipPet
    {
      get { return _vEquipPet; }
    }

    private string _followpetuniqueid;
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"followpetuniqueid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string followpetuniqueid
    {
      // The getter returns an empty string when field 29 is absent, so an empty result is not
      // proof the sender sent one.
      get { return _followpetuniqueid ?? string.Empty; }
      set { _followpetuniqueid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool followpetuniqueidSpecified
    {
      get { return _followpetuniqueid != null; }
      set { if (value == (_followpetuniqueid == null)) _followpetuniqueid = value ? this.followpetuniqueid : null; }
    }
    private bool ShouldSerializefollowpetuniqueid() { return followpetuniqueidSpecified; }
    private void Resetfollowpetuniqueid() { followpetuniqueidSpecified = false; }

    private bool? _isupdate_title;
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"isupdate_title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isupdate_title
    {
      // Like the other bool fields, setting false here still makes field 30 present.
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
    /// Integer list for field 31; it is stored apart from isupdate_title and is not cleared by it.
    /// </summary>
    private readonly List<int> _vtitle = new List<int>();
    [global::ProtoBuf.ProtoMember(31, Name=@"vtitle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> vtitle
    {
      get { return _vtitle; }
    }

    private int? _lastlogintime;
    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"lastlogintime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastlogintime
    {
      // Fields 32 to 34 are plain ints with the same absent-reads-as-0 rule; nothing here checks
      // their order or range against one another.
      get { return _lastlogintime ?? default(int); }
      set { _lastlogintime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool lastlogintimeSpecified
    {
      get { return _lastlogintime != null; }
      set { if (value == (_lastlogintime == null)) _lastlogintime = value ? this.lastlogintime : (int?)null; }
    }
    private bool ShouldSerializelastlogintime() { return lastlogintimeSpecified; }
    private void Resetlastlogintime() { lastlogintimeSpecified = false; }

    private int? _lastlogouttime;
    [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"lastlogouttime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastlogouttime
    {
      get { return _lastlogouttime ?? default(int); }
      set { _lastlogouttime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool lastlogouttimeSpecified
    {
      get { return _lastlogouttime != null; }
      set { if (value == (_lastlogouttime == null)) _lastlogouttime = value ? this.lastlogouttime : (int?)null; }
    }
    private bool ShouldSerializelastlogouttime() { return lastlogouttimeSpecified; }
    private void Resetlastlogouttime() { lastlogouttimeSpecified = false; }

    private int? _totalonlinetime;
    [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"totalonlinetime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalonlinetime
    {
      // totalonlinetime is not derived from the login and logout fields; it holds whatever value
      // was assigned or received.
      get { return _totalonlinetime ?? default(int); }
      set { _totalonlinetime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool totalonlinetimeSpecified
    {
      get { return _totalonlinetime != null; }
      set { if (value == (_totalonlinetime == null)) _totalonlinetime = value ? this.totalonlinetime : (int?)null; }
    }
    private bool ShouldSerializetotalonlinetime() { return totalonlinetimeSpecified; }
    private void Resettotalonlinetime() { totalonlinetimeSpecified = false; }

    /// <summary>
    /// String list for field 35, appended on read like the others.
    /// </summary>
    private readonly List<string> _vEquipDecoration = new List<string>();
    [global::ProtoBuf.ProtoMember(35, Name=@"vEquipDecoration", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<string> vEquipDecoration
    {
      get { return _vEquipDecoration; }
    }

    private int? _followlingshouid;
    [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"followlingshouid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int followlingshouid
    {
      // Reads as 0 when field 36 is absent.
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
    /// bandid and bandname, like gangid and gangname, each carry their own presence flag.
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

    private string _bandname;
    [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name=@"bandname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string bandname
    {
      // An absent bandname reads as an empty string.
      get { return _bandname ?? string.Empty; }
      set { _bandname = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool bandnameSpecified
    {
      get { return _bandname != null; }
      set { if (value == (_bandname == null)) _bandname = value ? this.bandname : null; }
    }
    private bool ShouldSerializebandname() { return bandnameSpecified; }
    private void Resetbandname() { bandnameSpecified = false; }

    private int? _l_cityid;
    [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name=@"l_cityid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int l_cityid
    {
      // Fields 39 to 42 share the int? pattern; each reads as 0 when absent and has its own
      // Specified flag.
      get { return _l_cityid ?? default(int); }
      set { _l_cityid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool l_cityidSpecified
    {
      get { return _l_cityid != null; }
      set { if (value == (_l_cityid == null)) _l_cityid = value ? this.l_cityid : (int?)null; }
    }
    private bool ShouldSerializel_cityid() { return l_cityidSpecified; }
    private void Resetl_cityid() { l_cityidSpecified = false; }

    private int? _l_copyislandid;
    [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name=@"l_copyislandid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int l_copyislandid
    {
      get { return _l_copyislandid ?? default(int); }
      set { _l_copyislandid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool l_copyislandidSpecified
    {
      get { return _l_copyislandid != null; }
      set { if (value == (_l_copyislandid == null)) _l_copyislandid = value ? this.l_copyislandid : (int?)null; }
    }
    private bool ShouldSerializel_copyislandid() { return l_copyislandidSpecified; }
    private void Resetl_copyislandid() { l_copyislandidSpecified = false; }

    private int? _l_seaid;
    [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name=@"l_seaid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int l_seaid
    {
      get { return _l_seaid ?? default(int); }
      set { _l_seaid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool l_seaidSpecified
    {
      get { return _l_seaid != null; }
      set { if (value == (_l_seaid == null)) _l_seaid = value ? this.l_seaid : (int?)null; }
    }
    private bool ShouldSerializel_seaid() { return l_seaidSpecified; }
    private void Resetl_seaid() { l_seaidSpecified = false; }

    private int? _l_copyid;
    [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name=@"l_copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int l_copyid
    {
      // l_copyid, the last declared member, follows the same rule: it is written only after an
      // assignment or setting l_copyidSpecified to true.
      get { return _l_copyid ?? default(int); }
      set { _l_copyid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool l_copyidSpecified
    {
      get { return _l_copyid != null; }
      set { if (value == (_l_copyid == null)) _l_copyid = value ? this.l_copyid : (int?)null; }
    }
    private bool ShouldSerializel_copyid() { return l_copyidSpecified; }
    private void Resetl_copyid() { l_copyidSpecified = false; }
    /// <summary>
    /// Stays null until something requests it with createIfMissing set to true. It holds the data
    /// of any field numbers this class does not declare, so those fields are written back out
    /// unchanged.
    /// </summary>
    private IExtension extensionObject;
    /// <summary>
    /// The explicit interface implementation keeps this method off the class's public surface.
    /// Extensible.GetExtensionObject fills the field through the ref parameter, so later calls get
    /// the same extension object back.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}

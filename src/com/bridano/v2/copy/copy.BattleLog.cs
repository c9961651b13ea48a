/*
 * Defines protobuf-net message contracts for a battle log. Per-input BattleKeyData records are
 * grouped by frame into BattleFrameData, and MessageBattleLogNoti collects those frames with seed
 * lists, per-character CharFrameSeeds lists, two CharBattleData sides and result fields.
 * MessageBattleLog7ZipNoti carries only an id, a name and a raw byte payload. Each optional scalar
 * keeps a nullable backing field, so an unset field can be told apart from one set to zero or
 * empty, and protobuf-net calls the matching ShouldSerialize method to decide whether to write it.
 * Repeated fields are get-only lists that deserialization fills in place.
 */
using pb = global::ProtoBuf;
using pbm = global::ProtoBuf.Meta;
using stream = global::System.IO;
using xml = global::System.Xml;
using linq = global::System.Linq;

namespace com.bridano.v2.copy {

  #region Messages
  /// <summary>
  /// One input record made of five optional scalars and a repeated int list. On the wire each
  /// member is identified by its ProtoMember tag, 1 to 6, not by its property name, so renumbering
  /// a tag breaks reading of data already written.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleKeyData")]
  public class BattleKeyData : pb::IExtensible {
    /// <summary>
    /// Null means the field was never set or was absent on the wire. The getter then reports 0, so
    /// read entity_idSpecified to tell an absent id from an id of 0.
    /// </summary>
    private int? _entity_id;
    /// <summary>
    /// TwosComplement writes a plain varint, so a negative int takes ten bytes instead of the short
    /// ZigZag form. Changing the format would make existing data decode wrongly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"entity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int entity_id {
      get { return _entity_id ?? default(int); }
      set { _entity_id = value; }
    }
    /// <summary>
    /// Hidden from XmlSerializer and property grids. The setter acts only when the requested state
    /// differs from the current one. With _entity_id null, setting true stores the getter's 0,
    /// which makes the field present with value 0. Setting false clears it. Setting true when 5 is
    /// already stored leaves 5 untouched.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool entity_idSpecified {
      get { return _entity_id != null; }
      set { if (value == (_entity_id == null)) _entity_id = value ? this.entity_id : (int?)null; }
    }
    /// <summary>
    /// protobuf-net finds this method by naming convention and calls it before writing tag 1, so an
    /// unset field is left out of the output. Reset follows the System.ComponentModel convention
    /// and only clears presence.
    /// </summary>
    private bool ShouldSerializeentity_id() { return entity_idSpecified; }
    private void Resetentity_id() { entity_idSpecified = false; }
    
    private uint? _key_down;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"key_down", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint key_down {
      get { return _key_down ?? default(uint); }
      set { _key_down = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool key_downSpecified {
      get { return _key_down != null; }
      set { if (value == (_key_down == null)) _key_down = value ? this.key_down : (uint?)null; }
    }
    private bool ShouldSerializekey_down() { return key_downSpecified; }
    private void Resetkey_down() { key_downSpecified = false; }
    
    private uint? _key_up;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"key_up", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint key_up {
      get { return _key_up ?? default(uint); }
      set { _key_up = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool key_upSpecified {
      get { return _key_up != null; }
      set { if (value == (_key_up == null)) _key_up = value ? this.key_up : (uint?)null; }
    }
    private bool ShouldSerializekey_up() { return key_upSpecified; }
    private void Resetkey_up() { key_upSpecified = false; }
    
    private int? _action;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int action {
      get { return _action ?? default(int); }
      set { _action = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool actionSpecified {
      get { return _action != null; }
      set { if (value == (_action == null)) _action = value ? this.action : (int?)null; }
    }
    private bool ShouldSerializeaction() { return actionSpecified; }
    private void Resetaction() { actionSpecified = false; }
    
    /// <summary>
    /// The list is readonly and has no setter, so deserialization appends into this same instance,
    /// and callers add or clear items instead of replacing it. An empty list writes nothing.
    /// Without an IsPacked option, each element is written under its own tag 5.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _params = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(5, Name=@"params", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> @params {
      get { return _params; }
    }
  
    private int? _curr_frame;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"curr_frame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curr_frame {
      get { return _curr_frame ?? default(int); }
      set { _curr_frame = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool curr_frameSpecified {
      get { return _curr_frame != null; }
      set { if (value == (_curr_frame == null)) _curr_frame = value ? this.curr_frame : (int?)null; }
    }
    private bool ShouldSerializecurr_frame() { return curr_frameSpecified; }
    private void Resetcurr_frame() { curr_frameSpecified = false; }
    
    /// <summary>
    /// Holds fields whose tags this contract does not declare, so a message that is read and
    /// written again keeps them. GetExtensionObject creates this store only when createIfMissing is
    /// true.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Pairs one optional character id with an ordered list of int seeds. MessageBattleLogNoti uses
  /// this shape for both cal_seeds and buff_seeds.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CharFrameSeeds")]
  public class CharFrameSeeds : pb::IExtensible {
    private int? _charid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"charid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
    
    private readonly global::System.Collections.Generic.List<int> _seeds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"seeds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> seeds {
      get { return _seeds; }
    }
  
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Groups the BattleKeyData records of one frame under an optional frame id and frame time.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleFrameData")]
  public class BattleFrameData : pb::IExtensible {
    private int? _frameid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"frameid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int frameid {
      get { return _frameid ?? default(int); }
      set { _frameid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool frameidSpecified {
      get { return _frameid != null; }
      set { if (value == (_frameid == null)) _frameid = value ? this.frameid : (int?)null; }
    }
    private bool ShouldSerializeframeid() { return frameidSpecified; }
    private void Resetframeid() { frameidSpecified = false; }
    
    /// <summary>
    /// keys is declared before frametime but uses tag 3, while frametime uses tag 2. protobuf-net
    /// identifies fields by tag, so the order of declaration has no effect on the wire.
    /// DataFormat.Default makes each key a length-delimited sub-message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BattleKeyData> _keys = new global::System.Collections.Generic.List<BattleKeyData>();
    [global::ProtoBuf.ProtoMember(3, Name=@"keys", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BattleKeyData> keys {
      get { return _keys; }
    }
  
    /// <summary>
    /// When unset, frametime reads as 0, like frameid, so use the Specified property when 0 could
    /// be a real time.
    /// </summary>
    private int? _frametime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"frametime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int frametime {
      get { return _frametime ?? default(int); }
      set { _frametime = value; }
    }
    /// <summary>Gets or sets whether the value of the property has been assigned.</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool frametimeSpecified {
      get { return _frametime != null; }
      set { if (value == (_frametime == null)) _frametime = (value) ? this.frametime : (int?)null; }
    }
    private bool ShouldSerializeframetime() { return frametimeSpecified; }
    private void Resetframetime() { frametimeSpecified = false; }
    
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The full battle log notification. It holds identifying fields (id, battlename, teamtype,
  /// copyid), the two sides, the ordered frames, the outcome (winner, finframe) and four seed
  /// lists.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageBattleLogNoti")]
  public class MessageBattleLogNoti : pb::IExtensible {
    /// <summary>
    /// When unset, the getter falls back to kCopy.kMessageCopy_BattleLogNoti_CS. A new message
    /// therefore already reports that id while idSpecified stays false, and the id is not written
    /// until it is assigned.
    /// </summary>
    private kCopy? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id {
      get { return _id ?? kCopy.kMessageCopy_BattleLogNoti_CS; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// An unset battlename reads as "" rather than null. Assigning null through the setter removes
    /// the field. Setting battlenameSpecified to true on an unset field stores "", so an empty
    /// string is then written.
    /// </summary>
    private string _battlename;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battlename", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string battlename {
      get { return _battlename ?? ""; }
      set { _battlename = value; }
    }
    /// <summary>Gets or sets whether the value of the property has been assigned.</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool battlenameSpecified {
      get { return _battlename != null; }
      set { if (value == (_battlename == null)) _battlename = (value) ? this.battlename : (string)null; }
    }
    private bool ShouldSerializebattlename() { return battlenameSpecified; }
    private void Resetbattlename() { battlenameSpecified = false; }
    
    /// <summary>
    /// seeds is declared between tags 2 and 3 but carries tag 5. As elsewhere, the tag and not the
    /// position decides its wire identity.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _seeds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(5, Name=@"seeds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> seeds {
      get { return _seeds; }
    }
  
    private int? _teamtype;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"teamtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamtype {
      get { return _teamtype ?? default(int); }
      set { _teamtype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool teamtypeSpecified {
      get { return _teamtype != null; }
      set { if (value == (_teamtype == null)) _teamtype = value ? this.teamtype : (int?)null; }
    }
    private bool ShouldSerializeteamtype() { return teamtypeSpecified; }
    private void Resetteamtype() { teamtypeSpecified = false; }
    
    private int? _copyid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
    /// leftchar and rightchar have no Specified pair, because null is their absent state. Both
    /// start as null and stay null unless assigned or read from the wire, so callers must
    /// null-check them before reading their members.
    /// </summary>
    private global::com.bridano.v2.copy.CharBattleData _leftchar = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"leftchar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::com.bridano.v2.copy.CharBattleData leftchar {
      get { return _leftchar; }
      set { _leftchar = value; }
    }
    
    private global::com.bridano.v2.copy.CharBattleData _rightchar = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"rightchar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::com.bridano.v2.copy.CharBattleData rightchar {
      get { return _rightchar; }
      set { _rightchar = value; }
    }
    
    /// <summary>
    /// The frames keep the order in which they were added or read. Nothing here checks that frameid
    /// values are unique or ascending.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BattleFrameData> _frames = new global::System.Collections.Generic.List<BattleFrameData>();
    [global::ProtoBuf.ProtoMember(8, Name=@"frames", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BattleFrameData> frames {
      get { return _frames; }
    }
  
    /// <summary>
    /// When unset, winner and finframe read as 0. Check winnerSpecified and finframeSpecified
    /// before treating 0 as a real result.
    /// </summary>
    private int? _winner;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"winner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int winner {
      get { return _winner ?? default(int); }
      set { _winner = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool winnerSpecified {
      get { return _winner != null; }
      set { if (value == (_winner == null)) _winner = value ? this.winner : (int?)null; }
    }
    private bool ShouldSerializewinner() { return winnerSpecified; }
    private void Resetwinner() { winnerSpecified = false; }
    
    private int? _finframe;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"finframe", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int finframe {
      get { return _finframe ?? default(int); }
      set { _finframe = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool finframeSpecified {
      get { return _finframe != null; }
      set { if (value == (_finframe == null)) _finframe = value ? this.finframe : (int?)null; }
    }
    private bool ShouldSerializefinframe() { return finframeSpecified; }
    private void Resetfinframe() { finframeSpecified = false; }
    
    /// <summary>
    /// cal_seeds and buff_seeds share the CharFrameSeeds shape. Nothing here links an entry to
    /// leftchar or rightchar, so the charid inside each entry is its only key, and duplicate
    /// charids are kept as separate entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CharFrameSeeds> _cal_seeds = new global::System.Collections.Generic.List<CharFrameSeeds>();
    [global::ProtoBuf.ProtoMember(11, Name=@"cal_seeds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CharFrameSeeds> cal_seeds {
      get { return _cal_seeds; }
    }
  
    private readonly global::System.Collections.Generic.List<CharFrameSeeds> _buff_seeds = new global::System.Collections.Generic.List<CharFrameSeeds>();
    [global::ProtoBuf.ProtoMember(12, Name=@"buff_seeds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CharFrameSeeds> buff_seeds {
      get { return _buff_seeds; }
    }
  
    /// <summary>
    /// A flat list with no per-character grouping, unlike the two lists above.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _missile_seeds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(13, Name=@"missile_seeds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> missile_seeds {
      get { return _missile_seeds; }
    }
  
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries the battle log as an opaque byte payload plus a name. Any compression or decoding of
  /// zipdata happens outside these contracts.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageBattleLog7ZipNoti")]
  public class MessageBattleLog7ZipNoti : pb::IExtensible {
    private kCopy? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public kCopy id {
      // When unset, the id falls back to kCopy.kMessageCopy_BattleLog7ZipNoti_CS, with the same
      // presence rules as the other notification's id.
      get { return _id ?? kCopy.kMessageCopy_BattleLog7ZipNoti_CS; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Unlike battlename, zipdata returns null when unset, so readers must null-check it. The array
    /// is held by reference, so changing its bytes after assignment changes what gets serialized.
    /// </summary>
    private byte[] _zipdata;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"zipdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public byte[] zipdata {
      get { return _zipdata; }
      set { _zipdata = value; }
    }
    /// <summary>
    /// Because the getter yields null for an unset payload, setting zipdataSpecified to true while
    /// unset stores null again, and the field stays absent. Only assigning an array makes it
    /// present.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool zipdataSpecified {
      get { return _zipdata != null; }
      set { if (value == (_zipdata == null)) _zipdata = (value) ? this.zipdata : (byte[])null; }
    }
    private bool ShouldSerializezipdata() { return zipdataSpecified; }
    private void Resetzipdata() { zipdataSpecified = false; }
    
    private string _battlename;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"battlename", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string battlename {
      // As in MessageBattleLogNoti, an unset name reads as "", so use battlenameSpecified to tell
      // a missing name from an empty one.
      get { return _battlename ?? ""; }
      set { _battlename = value; }
    }
    /// <summary>Gets or sets whether the value of the property has been assigned.</summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool battlenameSpecified {
      get { return _battlename != null; }
      set { if (value == (_battlename == null)) _battlename = (value) ? this.battlename : (string)null; }
    }
    private bool ShouldSerializebattlename() { return battlenameSpecified; }
    private void Resetbattlename() { battlenameSpecified = false; }
    
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  #endregion
  
}

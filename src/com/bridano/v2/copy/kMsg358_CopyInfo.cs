/*
 * Defines protobuf-net contracts for the copy message group. Each class is a wire message or a
 * nested record, and the wire format matches fields by their tag number. Most messages start with
 * an optional enum `id` that reads as a class-specific `kCopy` constant when unset. Optional
 * scalars are held in nullable fields and paired with `xxxSpecified` and `ShouldSerializexxx`
 * members, so only values that were assigned get written. Required ints are plain fields that are
 * always written. Repeated fields are read-only lists that are filled in place. `EliteCopyInfo` is
 * nested inside `MessageELiteCopyInfoNoti`, and `AttrKeyValue` comes from the character namespace
 * imported here.
 */
using System;
using System.Collections.Generic;

using com.bridano.v2.character;

namespace com.bridano.v2.copy
{
  /// <summary>
  /// Request message with an `id` tag followed by ten optional int fields (tags 2 to 11). Each int
  /// field repeats the nullable, Specified, ShouldSerialize and Reset pattern shown first for `id`,
  /// so an instance only writes the fields a caller assigned.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageDoCopyReq")]
  public class MessageDoCopyReq : global::ProtoBuf.IExtensible
  {
    public MessageDoCopyReq() {}
    
    /// <summary>
    /// A null value here means "not present". This is the only state that decides whether tag 1 is
    /// written, because the public getter never returns null.
    /// </summary>
    private com.bridano.v2.copy.kCopy? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      // When `id` is unset, reading it returns this class's own constant
      // `kMessageCopy_DoCopyReq_C`, so callers get a usable value even if the field was absent on
      // the wire. Note that `idSpecified` stays false in that case.
      get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_DoCopyReq_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // The setter only acts when the requested state differs from the current one. Setting true
      // while null stores the getter's fallback, which makes that value explicit. Setting false
      // while set clears it. Setting true while already set does nothing.
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    /// <summary>
    /// protobuf-net finds `ShouldSerializeid` by name through reflection, which is why it can stay
    /// private. Returning false leaves tag 1 out of the output entirely.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    /// <summary>
    /// `Resetid` is matched by the same name convention and clears the field back to "not present".
    /// </summary>
    private void  Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Example: assigning `copyid = 0` makes `_copyid` hold 0, so `copyidSpecified` is true and tag
    /// 2 is written as 0. An instance that never touched `copyid` also reads 0 but writes nothing,
    /// so the two cases differ only on the wire.
    /// </summary>
    private int? _copyid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid
    {
      get { return _copyid ?? default(int); }
      set { _copyid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool copyidSpecified
    {
      get { return _copyid != null; }
      // Example: with `_copyid` null, setting `copyidSpecified = true` stores `default(int)`,
      // which is 0, and tag 2 is then written as 0. Setting it to false afterwards returns the
      // field to null.
      set { if (value == (_copyid == null)) _copyid = value ? this.copyid : (int?)null; }
    }
    private bool ShouldSerializecopyid() { return copyidSpecified; }
    private void  Resetcopyid() { copyidSpecified = false; }
    
    private int? _copytype;
    /// <summary>
    /// The tag number (3) is what goes on the wire, not the property name. Changing a number here
    /// breaks compatibility with any peer that uses the same contract.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"copytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copytype
    {
      get { return _copytype ?? default(int); }
      set { _copytype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool copytypeSpecified
    {
      get { return _copytype != null; }
      set { if (value == (_copytype == null)) _copytype = value ? this.copytype : (int?)null; }
    }
    private bool ShouldSerializecopytype() { return copytypeSpecified; }
    private void  Resetcopytype() { copytypeSpecified = false; }
    
    private int? _battletype;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"battletype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
    private void  Resetbattletype() { battletypeSpecified = false; }
    
    /// <summary>
    /// The same optional pattern applies to the remaining fields: each one reads as 0 when absent
    /// and is written only after it has been assigned or its Specified flag has been set to true.
    /// </summary>
    private int? _usetime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"usetime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int usetime
    {
      get { return _usetime ?? default(int); }
      set { _usetime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool usetimeSpecified
    {
      get { return _usetime != null; }
      set { if (value == (_usetime == null)) _usetime = value ? this.usetime : (int?)null; }
    }
    private bool ShouldSerializeusetime() { return usetimeSpecified; }
    private void  Resetusetime() { usetimeSpecified = false; }
    
    private int? _enterauto;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"enterauto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enterauto
    {
      get { return _enterauto ?? default(int); }
      set { _enterauto = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool enterautoSpecified
    {
      get { return _enterauto != null; }
      set { if (value == (_enterauto == null)) _enterauto = value ? this.enterauto : (int?)null; }
    }
    private bool ShouldSerializeenterauto() { return enterautoSpecified; }
    private void  Resetenterauto() { enterautoSpecified = false; }
    
    private int? _endauto;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"endauto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endauto
    {
      get { return _endauto ?? default(int); }
      set { _endauto = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool endautoSpecified
    {
      get { return _endauto != null; }
      set { if (value == (_endauto == null)) _endauto = value ? this.endauto : (int?)null; }
    }
    private bool ShouldSerializeendauto() { return endautoSpecified; }
    private void  Resetendauto() { endautoSpecified = false; }
    
    private int? _matecount;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"matecount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int matecount
    {
      get { return _matecount ?? default(int); }
      set { _matecount = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool matecountSpecified
    {
      get { return _matecount != null; }
      set { if (value == (_matecount == null)) _matecount = value ? this.matecount : (int?)null; }
    }
    private bool ShouldSerializematecount() { return matecountSpecified; }
    private void  Resetmatecount() { matecountSpecified = false; }
    
    private int? _quit;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"quit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quit
    {
      get { return _quit ?? default(int); }
      set { _quit = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool quitSpecified
    {
      get { return _quit != null; }
      set { if (value == (_quit == null)) _quit = value ? this.quit : (int?)null; }
    }
    private bool ShouldSerializequit() { return quitSpecified; }
    private void  Resetquit() { quitSpecified = false; }
    
    /// <summary>
    /// `result` is an ordinary optional int here like the others. Nothing in this class gives it
    /// special handling during serialization.
    /// </summary>
    private int? _result;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result ?? default(int); }
      set { _result = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool resultSpecified
    {
      get { return _result != null; }
      set { if (value == (_result == null)) _result = value ? this.result : (int?)null; }
    }
    private bool ShouldSerializeresult() { return resultSpecified; }
    private void  Resetresult() { resultSpecified = false; }
    
    private int? _dead;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"dead", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dead
    {
      get { return _dead ?? default(int); }
      set { _dead = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool deadSpecified
    {
      get { return _dead != null; }
      set { if (value == (_dead == null)) _dead = value ? this.dead : (int?)null; }
    }
    private bool ShouldSerializedead() { return deadSpecified; }
    private void  Resetdead() { deadSpecified = false; }
    
    /// <summary>
    /// Storage for fields whose tags this contract does not declare. It stays null until
    /// protobuf-net asks for it with `createIfMissing` set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The explicit `IExtensible` implementation lets protobuf-net keep unknown fields when reading
    /// and write them back out when serializing again, so data from a peer with extra tags is not
    /// silently dropped on a round trip.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Message that carries only the optional `id`. When `idSpecified` is false, serializing an
  /// instance writes zero bytes, and the receiver then sees `id` as
  /// `kMessageCopy_GetBattleLogName_C` through the getter fallback.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetBattleLogName")]
  public class MessageGetBattleLogName : global::ProtoBuf.IExtensible
  {
    public MessageGetBattleLogName() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_GetBattleLogName_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void  Resetid() { idSpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Message carrying an optional `id` and an optional string `logname` at tag 2. The string is
  /// written as length-delimited UTF-8 under `DataFormat.Default`.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageBattleLogNameNoti")]
  public class MessageBattleLogNameNoti : global::ProtoBuf.IExtensible
  {
    public MessageBattleLogNameNoti() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_BattleLogNameNoti_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void  Resetid() { idSpecified = false; }
    
    private string _logname;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"logname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string logname
    {
      // The getter never returns null; an absent name reads as an empty string. Use
      // `lognameSpecified` to tell an absent field apart from one that was sent empty.
      get { return _logname ?? ""; }
      set { _logname = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool lognameSpecified
    {
      get { return _logname != null; }
      // Assigning `logname = null` through the property also clears the Specified state, because
      // that state is simply the null check on `_logname`.
      set { if (value == (_logname == null)) _logname = value ? this.logname : (string)null; }
    }
    private bool ShouldSerializelogname() { return lognameSpecified; }
    private void  Resetlogname() { lognameSpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with `id` and an optional `copytype` at tag 2. Here `copytype` is tag 2, while in
  /// `MessageDoCopyReq` it is tag 3, so the numbers belong to each message and are not shared
  /// between them.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageOneKeyCompleteReq")]
  public class MessageOneKeyCompleteReq : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The compile-time int value of the same enum member that `id` falls back to. This lets code
    /// read the message number from the type itself without creating an instance.
    /// </summary>
    public const int msgIdentifity = (int)com.bridano.v2.copy.kCopy.kMessageCopy_OneKeyComplete_C;
    public MessageOneKeyCompleteReq() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_OneKeyComplete_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void  Resetid() { idSpecified = false; }
    
    private int? _copytype;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"copytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copytype
    {
      get { return _copytype ?? default(int); }
      set { _copytype = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool copytypeSpecified
    {
      get { return _copytype != null; }
      set { if (value == (_copytype == null)) _copytype = value ? this.copytype : (int?)null; }
    }
    private bool ShouldSerializecopytype() { return copytypeSpecified; }
    private void  Resetcopytype() { copytypeSpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request that carries only the optional `id`. Its fallback constant,
  /// `kMessageCopy_GetELiteCopyInfo_C`, has different letter casing from the class name.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetEliteCopyReq")]
  public class MessageGetEliteCopyReq : global::ProtoBuf.IExtensible
  {
    public MessageGetEliteCopyReq() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_GetELiteCopyInfo_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void  Resetid() { idSpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Nested record used as the element type of `MessageELiteCopyInfoNoti.elitecopy`. It has no `id`
  /// field and no message-number constant.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EliteCopyInfo")]
  public class EliteCopyInfo : global::ProtoBuf.IExtensible
  {
    public EliteCopyInfo() {}
    
    private int _nCopyId;
    /// <summary>
    /// A required field uses a plain int with no nullable backing and no Specified member, so it is
    /// written on every serialization, even when it is 0. Unlike the optional fields, absence and
    /// zero cannot be told apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nCopyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCopyId
    {
      get { return _nCopyId; }
      set { _nCopyId = value; }
    }
    private int _nTimes;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nTimes
    {
      get { return _nTimes; }
      set { _nTimes = value; }
    }
    /// <summary>
    /// The list is read-only and created eagerly, so `stars` is never null. Callers add items to
    /// it, and protobuf-net appends decoded `AttrKeyValue` items into this same instance when
    /// deserializing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> _stars = new global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
    [global::ProtoBuf.ProtoMember(3, Name=@"stars", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> stars
    {
      get { return _stars; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Notification that pairs the optional `id` with a repeated list of `EliteCopyInfo` records.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageELiteCopyInfoNoti")]
  public class MessageELiteCopyInfoNoti : global::ProtoBuf.IExtensible
  {
    public MessageELiteCopyInfoNoti() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_EliteCopyInfo_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void  Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Each element is written as its own length-delimited tag-2 entry holding a nested
    /// `EliteCopyInfo`. An empty list writes nothing for this tag.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.copy.EliteCopyInfo> _elitecopy = new global::System.Collections.Generic.List<com.bridano.v2.copy.EliteCopyInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"elitecopy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.copy.EliteCopyInfo> elitecopy
    {
      get { return _elitecopy; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Request that identifies an island by `islandid`. The `msgIdentifity` constant and the `id`
  /// fallback are the same enum member.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageGetOtherIslandInfo")]
  public class MessageGetOtherIslandInfo : global::ProtoBuf.IExtensible
  {
      public const int msgIdentifity = (int)com.bridano.v2.copy.kCopy.kMessageCopy_GetOtherIslandInfo_C;
      public MessageGetOtherIslandInfo() { }

      private com.bridano.v2.copy.kCopy? _id;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public com.bridano.v2.copy.kCopy id
      {
          get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_GetOtherIslandInfo_C; }
          set { _id = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool idSpecified
      {
          get { return _id != null; }
          set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
      }
      private bool ShouldSerializeid() { return idSpecified; }
      private void Resetid() { idSpecified = false; }

      private int _islandid;
      /// <summary>
      /// `islandid` is required, so it is written on every serialization, including a value of 0.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"islandid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int islandid
      {
          get { return _islandid; }
          set { _islandid = value; }
      }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Notification that carries the required `islandid` and four repeated collections.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageOtherIslandInfoNoti")]
  public class MessageOtherIslandInfoNoti : global::ProtoBuf.IExtensible
  {
      public const int msgIdentifity = (int)com.bridano.v2.copy.kCopy.kMessageCopy_OtherIslandInfoNoti_S;
      public MessageOtherIslandInfoNoti() { }

      private com.bridano.v2.copy.kCopy? _id;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public com.bridano.v2.copy.kCopy id
      {
          get { return _id ?? com.bridano.v2.copy.kCopy.kMessageCopy_OtherIslandInfoNoti_S; }
          set { _id = value; }
      }
      [global::System.Xml.Serialization.XmlIgnore]
      [global::System.ComponentModel.Browsable(false)]
      public bool idSpecified
      {
          get { return _id != null; }
          set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
      }
      private bool ShouldSerializeid() { return idSpecified; }
      private void Resetid() { idSpecified = false; }

      private int _islandid;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"islandid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int islandid
      {
          get { return _islandid; }
          set { _islandid = value; }
      }

      /// <summary>
      /// Tags 5 to 8 follow tag 2 here. Readers match fields by tag number, so any tag this
      /// contract does not declare goes into the extension object rather than being mapped to a
      /// field.
      /// </summary>
      private readonly global::System.Collections.Generic.List<int> _fincopybags = new global::System.Collections.Generic.List<int>();
      /// <summary>
      /// Under `TwosComplement`, every int is written as its own varint entry, because the list is
      /// not marked as packed. In protobuf, a negative value encoded this way takes ten bytes.
      /// </summary>
      [global::ProtoBuf.ProtoMember(5, Name = @"fincopybags", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<int> fincopybags
      {
          get { return _fincopybags; }
      }

      private readonly global::System.Collections.Generic.List<int> _opencopybag = new global::System.Collections.Generic.List<int>();
      [global::ProtoBuf.ProtoMember(6, Name = @"opencopybag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<int> opencopybag
      {
          get { return _opencopybag; }
      }

      /// <summary>
      /// Elements are nested `ClientCopyDetail` messages, each written as a separate
      /// length-delimited tag-7 entry.
      /// </summary>
      private readonly global::System.Collections.Generic.List<com.bridano.v2.copy.ClientCopyDetail> _fincopys = new global::System.Collections.Generic.List<com.bridano.v2.copy.ClientCopyDetail>();
      [global::ProtoBuf.ProtoMember(7, Name = @"fincopys", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<com.bridano.v2.copy.ClientCopyDetail> fincopys
      {
          get { return _fincopys; }
      }

      /// <summary>
      /// Like the other list members, `opencopyid` is fixed at construction and has no setter. To
      /// change it, mutate it with `Add` or `Clear` rather than replacing it.
      /// </summary>
      private readonly global::System.Collections.Generic.List<int> _opencopyid = new global::System.Collections.Generic.List<int>();
      [global::ProtoBuf.ProtoMember(8, Name = @"opencopyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<int> opencopyid
      {
          get { return _opencopyid; }
      }

      /// <summary>
      /// Unknown-field storage for this message, created lazily on first request and used the same
      /// way as in the classes above.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

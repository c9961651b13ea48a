/*
 * Defines the protobuf-net wire contracts for expedition messages: one notification that carries
 * gate progress, target details and a list of avatar ids, and two requests whose only field is
 * their message id. Each optional scalar keeps a nullable backing field. Its getter falls back to
 * a default value, and the paired Specified property, ShouldSerialize method and Reset method let
 * a serializer write only the fields that were actually set or received. Each class's id field
 * falls back to its own kExpedition member, and msgIdentifity exposes that same member as an int
 * constant. Fields with tags this code does not know are held in a per-instance extension object.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scg = global::System.Collections.Generic;
namespace com.bridano.v2.expedition {
  #region Messages

  #region MessageSendExpeditionInfoNoti

  /// <summary>
  /// Notification contract: tags 2, 3 and 6 are required ints, tag 10 is a repeated int list, and
  /// every other field is optional; the tag numbers, not the property names, identify fields on the
  /// wire, so changing one breaks compatibility with peers.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageSendExpeditionInfoNoti")]
  public class MessageSendExpeditionInfoNoti : global::ProtoBuf.IExtensible {
    /// <summary>
    /// A compile-time constant equal to the int value of the same enum member that id falls back
    /// to, so it can serve as a switch case label or a lookup key without an instance.
    /// </summary>
    public const int msgIdentifity = (int)global::com.bridano.v2.expedition.kExpedition.kMessageExpedition_SendExpetionInfo_S;
    public MessageSendExpeditionInfoNoti() {}

    #region Designer generated code
    /// <summary>
    /// Null means the field was neither set locally nor present in received data, which is distinct
    /// from it being set explicitly to the default code.
    /// </summary>
    private global::com.bridano.v2.expedition.kExpedition? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.expedition.kExpedition id {
      // The getter never returns null: an unset id reads as the notification's own code, so
      // reading id cannot tell whether the sender wrote it; idSpecified can.
      get { return _id ?? global::com.bridano.v2.expedition.kExpedition.kMessageExpedition_SendExpetionInfo_S; }
      set { _id = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool idSpecified {
      get { return _id != null; }
      // Acts only when the requested state differs from the current one. On a fresh object,
      // idSpecified = true finds _id null, so it stores the fallback code through the id getter
      // and the field becomes explicitly set. Setting it false on a set field stores null. Setting
      // true on an already set field leaves the value untouched.
      set { if (value == (_id == null)) _id = value ? id : (global::com.bridano.v2.expedition.kExpedition?)null; }
    }
    /// <summary>
    /// These private members follow the ShouldSerialize/Reset naming pattern, so serializers and
    /// designers that honour it write id only while it is set and can return it to unset.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    /// <summary>
    /// A required plain int with no Specified pair: it is always written, including when it is 0,
    /// and it starts at 0 until assigned.
    /// </summary>
    private int _passgate;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"passgate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int passgate {
      get { return _passgate; }
      set { _passgate = value; }
    }

    private int _gatestatus;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"gatestatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gatestatus {
      get { return _gatestatus; }
      set { _gatestatus = value; }
    }

    /// <summary>
    /// Same optional pattern as id, but the fallback is 0, so an unset target and an explicit 0
    /// read the same through targetcharid.
    /// </summary>
    private int? _targetcharid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetcharid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetcharid {
      get { return _targetcharid ?? default(int); }
      set { _targetcharid = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool targetcharidSpecified {
      get { return _targetcharid != null; }
      // Example: targetcharidSpecified = true on a fresh object stores 0 taken from the getter, so
      // tag 4 is then written with the value 0.
      set { if (value == (_targetcharid == null)) _targetcharid = value ? targetcharid : (int?)null; }
    }
    private bool ShouldSerializetargetcharid() { return targetcharidSpecified; }
    private void Resettargetcharid() { targetcharidSpecified = false; }

    private int? _hp;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hp {
      get { return _hp ?? default(int); }
      set { _hp = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool hpSpecified {
      get { return _hp != null; }
      set { if (value == (_hp == null)) _hp = value ? hp : (int?)null; }
    }
    private bool ShouldSerializehp() { return hpSpecified; }
    private void Resethp() { hpSpecified = false; }

    /// <summary>
    /// Required like passgate and gatestatus: always serialized, defaulting to 0.
    /// </summary>
    private int _awardid;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"awardid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int awardid {
      get { return _awardid; }
      set { _awardid = value; }
    }

    private int? _targetzoneid;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"targetzoneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetzoneid {
      get { return _targetzoneid ?? default(int); }
      set { _targetzoneid = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool targetzoneidSpecified {
      get { return _targetzoneid != null; }
      set { if (value == (_targetzoneid == null)) _targetzoneid = value ? targetzoneid : (int?)null; }
    }
    private bool ShouldSerializetargetzoneid() { return targetzoneidSpecified; }
    private void Resettargetzoneid() { targetzoneidSpecified = false; }

    /// <summary>
    /// Tags 7 to 9 (targetzoneid, petid, weaponid) all repeat the optional int pattern: nullable
    /// storage, a 0 fallback and a Specified flag.
    /// </summary>
    private int? _petid;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"petid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int petid {
      get { return _petid ?? default(int); }
      set { _petid = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool petidSpecified {
      get { return _petid != null; }
      set { if (value == (_petid == null)) _petid = value ? petid : (int?)null; }
    }
    private bool ShouldSerializepetid() { return petidSpecified; }
    private void Resetpetid() { petidSpecified = false; }

    private int? _weaponid;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"weaponid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int weaponid {
      get { return _weaponid ?? default(int); }
      set { _weaponid = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool weaponidSpecified {
      get { return _weaponid != null; }
      set { if (value == (_weaponid == null)) _weaponid = value ? weaponid : (int?)null; }
    }
    private bool ShouldSerializeweaponid() { return weaponidSpecified; }
    private void Resetweaponid() { weaponidSpecified = false; }

    /// <summary>
    /// Read-only, and created together with the object, so callers change it with Add or Clear
    /// instead of replacing it, and deserialization appends each received int to this same
    /// instance. An empty list puts nothing on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _avatarids = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(10, Name=@"avatarids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> avatarids {
      get { return _avatarids; }
    }
  
    private string _name;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      // An unset name reads as "". Assigning "" marks it as specified and writes an empty string,
      // while assigning null leaves tag 11 out.
      get { return _name ?? ""; }
      set { _name = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool nameSpecified {
      get { return _name != null; }
      // Example: nameSpecified = true on an unset name stores "" taken from the getter, so an
      // empty string is then sent.
      set { if (value == (_name == null)) _name = value ? name : (string)null; }
    }
    private bool ShouldSerializename() { return nameSpecified; }
    private void Resetname() { nameSpecified = false; }

    /// <summary>
    /// Tags 12 to 14 (pkpower, level, career) follow the same optional int pattern with a 0
    /// fallback.
    /// </summary>
    private int? _pkpower;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"pkpower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pkpower {
      get { return _pkpower ?? default(int); }
      set { _pkpower = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool pkpowerSpecified {
      get { return _pkpower != null; }
      set { if (value == (_pkpower == null)) _pkpower = value ? pkpower : (int?)null; }
    }
    private bool ShouldSerializepkpower() { return pkpowerSpecified; }
    private void Resetpkpower() { pkpowerSpecified = false; }

    private int? _level;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level {
      get { return _level ?? default(int); }
      set { _level = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool levelSpecified {
      get { return _level != null; }
      set { if (value == (_level == null)) _level = value ? level : (int?)null; }
    }
    private bool ShouldSerializelevel() { return levelSpecified; }
    private void Resetlevel() { levelSpecified = false; }

    private int? _career;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int career {
      get { return _career ?? default(int); }
      set { _career = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool careerSpecified {
      get { return _career != null; }
      set { if (value == (_career == null)) _career = value ? career : (int?)null; }
    }
    private bool ShouldSerializecareer() { return careerSpecified; }
    private void Resetcareer() { careerSpecified = false; }
    #endregion
    #region IExtensible

    /// <summary>
    /// Holds the data for any incoming field whose tag is not declared here, so it survives a
    /// decode and re-encode; it stays null until something needs it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { 
      // The field is passed by ref so the library helper can create the extension and store it in
      // place when createIfMissing is true.
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  #endregion

  #region MessageOpenExpeditionBoxRequest

  /// <summary>
  /// Request carrying only its id. If id is never set, tag 1 is omitted and the body is empty, yet
  /// a receiver reading id still gets the OpenBox_C fallback.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageOpenExpeditionBoxRequest")]
  public class MessageOpenExpeditionBoxRequest : global::ProtoBuf.IExtensible {
    public const int msgIdentifity = (int)global::com.bridano.v2.expedition.kExpedition.kMessageExpedition_OpenBox_C;
    public MessageOpenExpeditionBoxRequest() {}

    #region Designer generated code
    private global::com.bridano.v2.expedition.kExpedition? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.expedition.kExpedition id {
      get { return _id ?? global::com.bridano.v2.expedition.kExpedition.kMessageExpedition_OpenBox_C; }
      set { _id = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool idSpecified {
      get { return _id != null; }
      // Same transition rule as the notification's idSpecified: only a change of state has any
      // effect.
      set { if (value == (_id == null)) _id = value ? id : (global::com.bridano.v2.expedition.kExpedition?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    #endregion
    #region IExtensible

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { 
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  #endregion

  #region MessageStartExpeditionRequest

  /// <summary>
  /// Same shape as the open-box request and differs only in the kExpedition member that the
  /// constant and the id fallback use.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MessageStartExpeditionRequest")]
  public class MessageStartExpeditionRequest : global::ProtoBuf.IExtensible {
    public const int msgIdentifity = (int)global::com.bridano.v2.expedition.kExpedition.kMessageExpedition_StartExpetion_C;
    public MessageStartExpeditionRequest() {}

    #region Designer generated code
    private global::com.bridano.v2.expedition.kExpedition? _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.expedition.kExpedition id {
      get { return _id ?? global::com.bridano.v2.expedition.kExpedition.kMessageExpedition_StartExpetion_C; }
      set { _id = value; }
    }
    [global::System.ComponentModel.Browsable(false)]
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    public bool idSpecified {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? id : (global::com.bridano.v2.expedition.kExpedition?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    #endregion
    #region IExtensible

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { 
      // Same lazy extension storage as the other expedition messages.
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    #endregion
  }

  #endregion

  #endregion
}

#endregion Designer generated code

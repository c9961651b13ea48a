/*
 * Describes a team copy revive notification as a protobuf-net contract. revivetimes and cd are
 * required ints, always written. autorevive and reason are optional, kept in nullable fields with
 * Specified flags and ShouldSerialize/Reset methods. msgIdentifity and the id fallback share one
 * kCopy value.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace com.bridano.v2.copy {

  #region Messages
  [global::System.SerializableAttribute]
  [global::ProtoBuf.ProtoContractAttribute(Name = @"MessageTeamCopyReviveNoti")]
  public class MessageTeamCopyReviveNoti : pb::IExtensible {
    /// <summary>
    /// Integer form of kMessageCopy_TeamCopyReviveNoti_CS, the same value the id getter returns
    /// when _id is null.
    /// </summary>
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_TeamCopyReviveNoti_CS;
    private global::com.bridano.v2.copy.kCopy? _id;
    private int _revivetimes;
    private int _cd;
    /// <summary>
    /// Null when never set or cleared; the getter then reads 0 and field 4 is not written.
    /// </summary>
    private int? _autorevive;
    private int? _reason;
    private pb::IExtension extensionObject;
    public MessageTeamCopyReviveNoti() {}
    
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.copy.kCopy id {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_TeamCopyReviveNoti_CS; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set {
        // Only a change acts: on stores the default id in _id, off sets it to null.
        if (value == (_id == null))
          _id = value ? id : (global::com.bridano.v2.copy.kCopy?)null;
      }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Required, so 0 is written explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"revivetimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int revivetimes {
      get { return _revivetimes; }
      set { _revivetimes = value; }
    }
    
    /// <summary>
    /// Required like revivetimes; a negative value costs ten bytes under TwosComplement.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"cd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cd {
      get { return _cd; }
      set { _cd = value; }
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"autorevive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int autorevive {
      // Example: with no field 4 received this returns 0 and autoreviveSpecified is false;
      // assigning 0 makes the flag true and writes 0.
      get { return _autorevive ?? default(int); }
      set { _autorevive = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool autoreviveSpecified {
      get { return _autorevive != null; }
      set {
        // Turning the flag on while null stores 0 explicitly so it gets written.
        if (value == (_autorevive == null))
          _autorevive = value ? autorevive : (int?)null;
      }
    }
    private bool ShouldSerializeautorevive() { return autoreviveSpecified; }
    private void Resetautorevive() { autoreviveSpecified = false; }
    
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reason {
      // An unset reason reads as 0; only reasonSpecified shows whether a 0 was sent.
      get { return _reason ?? default(int); }
      set { _reason = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool reasonSpecified {
      get { return _reason != null; }
      set {
        if (value == (_reason == null))
          _reason = value ? reason : (int?)null;
      }
    }
    private bool ShouldSerializereason() { return reasonSpecified; }
    private void Resetreason() { reasonSpecified = false; }
    
    /// <summary>
    /// Fields outside this contract read from the wire are kept in extensionObject, created only
    /// when createIfMissing is true.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  #endregion
}

#pragma warning restore 1591, 0612, 3021
#endregion

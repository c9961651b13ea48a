/*
 * Notification contract carrying a single AttrKeyValue award in field 2. Field 1 holds an optional
 * kCopy identifier that defaults to kMessageCopy_DrawTeamCopyAwardNoti_S when absent. Unknown
 * fields are held in extensionObject.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageDrawTeamCopyAwardNoti")]
  public class MessageDrawTeamCopyAwardNoti : global::ProtoBuf.IExtensible
  {
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_DrawTeamCopyAwardNoti_S;
    
    public MessageDrawTeamCopyAwardNoti() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    private com.bridano.v2.character.AttrKeyValue _award;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_DrawTeamCopyAwardNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    /// <summary>
    /// protobuf-net finds this method by its naming convention and uses it to decide whether to
    /// write field 1, so an id that was never set, or was reset, is left off the wire.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// The award field is a nested message written length-prefixed, and it is null on a new
    /// instance until assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"award", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.bridano.v2.character.AttrKeyValue award
    {
      get { return _award; }
      set { _award = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

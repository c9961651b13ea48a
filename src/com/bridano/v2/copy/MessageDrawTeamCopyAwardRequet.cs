/*
 * Request contract naming a copy by its integer copyid, plus an optional kCopy identifier that
 * reads as kMessageCopy_DrawTeamCopyAward_C when not set. The id is serialized only when it has
 * been set explicitly; copyid is always written.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageDrawTeamCopyAwardRequet")]
  public class MessageDrawTeamCopyAwardRequet : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Int form of the kCopy member that id defaults to, so callers can compare or route by it
    /// without creating the message.
    /// </summary>
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_DrawTeamCopyAward_C;
    
    public MessageDrawTeamCopyAwardRequet() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    private int _copyid;
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      // Because of the ?? fallback, reading id cannot tell a set value from an unset one; check
      // idSpecified for that.
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_DrawTeamCopyAward_C; }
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
    
    /// <summary>
    /// With TwosComplement, copyid is written as a plain varint, so a negative value takes ten
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid
    {
      get { return _copyid; }
      set { _copyid = value; }
    }
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

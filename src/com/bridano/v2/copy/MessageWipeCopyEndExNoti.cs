/*
 * Notification contract reporting results for one copyid as a list of ClientWipeCopyInfoEx
 * entries, each of which holds its own list of AttrKeyValue pairs. copyid is required and always
 * written. The id field is the optional kCopy identifier and defaults to
 * kMessageCopy_WipeCopyEndExNoti_S.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.copy
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageWipeCopyEndExNoti")]
  public class MessageWipeCopyEndExNoti : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Int value of the same enum member that id returns when it is unset.
    /// </summary>
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_WipeCopyEndExNoti_S;
    
    public MessageWipeCopyEndExNoti() {}
    
    private com.bridano.v2.copy.kCopy? _id;
    private int _copyid;
    /// <summary>
    /// The list is never null. An empty list serializes to no field-3 entries, and each element is
    /// written as its own length-prefixed sub-message.
    /// </summary>
    private readonly System.Collections.Generic.List<ClientWipeCopyInfoEx> _vawards = new System.Collections.Generic.List<ClientWipeCopyInfoEx>();
    private global::ProtoBuf.IExtension extensionObject;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.bridano.v2.copy.kCopy id
    {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_WipeCopyEndExNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // The setter acts only when the requested state differs from the current one, so assigning
      // true repeatedly leaves a stored id untouched.
      set { if (value == (_id == null)) _id = value ? this.id : (com.bridano.v2.copy.kCopy?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"copyid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int copyid
    {
      get { return _copyid; }
      set { _copyid = value; }
    }
    
    [global::ProtoBuf.ProtoMember(3, Name=@"vawards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<ClientWipeCopyInfoEx> vawards
    {
      get { return _vawards; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

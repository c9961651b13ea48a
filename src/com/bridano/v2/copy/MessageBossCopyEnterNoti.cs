/*
 * Defines the boss copy enter notification as a protobuf-net contract with an optional message id
 * and a required scene id. An unset id reads as the same kCopy value that msgIdentifity holds and
 * is not written until assigned or flagged.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace com.bridano.v2.copy {

  #region Messages
  [global::System.SerializableAttribute]
  [global::ProtoBuf.ProtoContractAttribute(Name = @"MessageBossCopyEnterNoti")]
  public class MessageBossCopyEnterNoti : pb::IExtensible {
    /// <summary>
    /// Integer form of this message's kCopy value, for matching received ids.
    /// </summary>
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_BossCopyEnterNoti_S;
    private global::com.bridano.v2.copy.kCopy? _id;
    private int _sceneid;
    private pb::IExtension extensionObject;
    public MessageBossCopyEnterNoti() {}
    
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.copy.kCopy id {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_BossCopyEnterNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set {
        // Only a change of state acts: on stores the default id, off clears it.
        if (value == (_id == null))
          _id = value ? id : (global::com.bridano.v2.copy.kCopy?)null;
      }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Required, so it is written even when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"sceneid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sceneid {
      get { return _sceneid; }
      set { _sceneid = value; }
    }
    
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  #endregion
}

#pragma warning restore 1591, 0612, 3021
#endregion

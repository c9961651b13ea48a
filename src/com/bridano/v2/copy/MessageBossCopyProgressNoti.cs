/*
 * Defines the boss copy progress notification as a protobuf-net contract. Unlike the activity
 * progress message, status, progress and leftTime here are required plain fields. They are always
 * written and carry no Specified flags. Only the message id is optional, falling back to the same
 * value as msgIdentifity.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace com.bridano.v2.copy {

  #region Messages
  [global::System.SerializableAttribute]
  [global::ProtoBuf.ProtoContractAttribute(Name = @"MessageBossCopyProgressNoti")]
  public class MessageBossCopyProgressNoti : pb::IExtensible {
    /// <summary>
    /// Integer form of the kCopy value the id getter falls back to.
    /// </summary>
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_BossCopyProgressNoti_S;
    private global::com.bridano.v2.copy.kCopy? _id;
    private int _activityid;
    /// <summary>
    /// Required with no fallback: holds enum value 0 until assigned, and that 0 is still written.
    /// </summary>
    private global::com.bridano.v2.copy.kBossCopyProgressStatus _status;
    private int _progress;
    private int _leftTime;
    private pb::IExtension extensionObject;
    public MessageBossCopyProgressNoti() {}
    
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.copy.kCopy id {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_BossCopyProgressNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set {
        // On stores the current default id in _id, off clears it; repeating the current state does
        // nothing.
        if (value == (_id == null))
          _id = value ? id : (global::com.bridano.v2.copy.kCopy?)null;
      }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"activityid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activityid {
      get { return _activityid; }
      set { _activityid = value; }
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.copy.kBossCopyProgressStatus status {
      get { return _status; }
      set { _status = value; }
    }
    
    /// <summary>
    /// Required, so a progress of 0 is sent explicitly instead of omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progress {
      get { return _progress; }
      set { _progress = value; }
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name=@"leftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leftTime {
      get { return _leftTime; }
      set { _leftTime = value; }
    }
    
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  #endregion
}

#pragma warning restore 1591, 0612, 3021
#endregion

/*
 * Describes an activity copy progress notification as a protobuf-net contract. It holds a required
 * activityid and four optional fields: id, status, progress and leftTime. Each optional value sits
 * in a nullable field, so "never set" differs from "set to the default". Its getter falls back to
 * a default, and its Specified flag and private ShouldSerialize/Reset pair let protobuf-net skip
 * it when absent.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace com.bridano.v2.copy {

  #region Messages
  [global::System.SerializableAttribute]
  [global::ProtoBuf.ProtoContractAttribute(Name = @"MessageActivityCopyProgressNoti")]
  public class MessageActivityCopyProgressNoti : pb::IExtensible {
    /// <summary>
    /// Null means the id was never set or was cleared. The getter then reports
    /// kMessageCopy_ActivityCopyProgressNoti_S, but nothing is written for field 1.
    /// </summary>
    private global::com.bridano.v2.copy.kCopy? _id;
    private int _activityid;
    private global::com.bridano.v2.copy.kActivityCopyProgressStatus? _status;
    private int? _progress;
    private int? _leftTime;
    private pb::IExtension extensionObject;
    public MessageActivityCopyProgressNoti() {}
    
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.copy.kCopy id {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_ActivityCopyProgressNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set {
        // Acts only when the flag would change. Turning it on while null stores the current
        // default explicitly, and turning it off clears the field; setting the current state does
        // nothing.
        if (value == (_id == null))
          _id = value ? id : (global::com.bridano.v2.copy.kCopy?)null;
      }
    }
    /// <summary>
    /// protobuf-net calls this before writing field 1, so the id goes on the wire only once
    /// assigned or flagged.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Required, so it is written even when it holds 0. TwosComplement makes a negative value a
    /// ten-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"activityid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activityid {
      get { return _activityid; }
      set { _activityid = value; }
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.copy.kActivityCopyProgressStatus status {
      // Example: a message read with no field 3 reports kActivityCopyProgressStatus_none here
      // while statusSpecified stays false.
      get { return _status ?? global::com.bridano.v2.copy.kActivityCopyProgressStatus.kActivityCopyProgressStatus_none; }
      set { _status = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool statusSpecified {
      get { return _status != null; }
      set {
        if (value == (_status == null))
          _status = value ? status : (global::com.bridano.v2.copy.kActivityCopyProgressStatus?)null;
      }
    }
    private bool ShouldSerializestatus() { return statusSpecified; }
    private void Resetstatus() { statusSpecified = false; }
    
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progress {
      // An unset progress reads as 0, like an explicit 0; only progressSpecified tells them apart.
      get { return _progress ?? default(int); }
      set { _progress = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool progressSpecified {
      get { return _progress != null; }
      set {
        if (value == (_progress == null))
          _progress = value ? progress : (int?)null;
      }
    }
    private bool ShouldSerializeprogress() { return progressSpecified; }
    private void Resetprogress() { progressSpecified = false; }
    
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"leftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leftTime {
      get { return _leftTime ?? default(int); }
      set { _leftTime = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool leftTimeSpecified {
      get { return _leftTime != null; }
      set {
        if (value == (_leftTime == null))
          _leftTime = value ? leftTime : (int?)null;
      }
    }
    private bool ShouldSerializeleftTime() { return leftTimeSpecified; }
    private void ResetleftTime() { leftTimeSpecified = false; }
    
    /// <summary>
    /// The extension object is created only when createIfMissing is true, and holds fields not in
    /// this contract that were read from the wire.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  #endregion
}

#pragma warning restore 1591, 0612, 3021
#endregion

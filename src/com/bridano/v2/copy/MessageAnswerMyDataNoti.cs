/*
 * Describes an answer copy data notification as a protobuf-net contract. It has an optional
 * message id, an optional dead value and a repeated list of question integers. The list is created
 * with the instance and has no setter. protobuf-net fills it in place, and callers add or clear
 * entries rather than replacing it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace com.bridano.v2.copy {

  #region Messages
  [global::System.SerializableAttribute]
  [global::ProtoBuf.ProtoContractAttribute(Name = @"MessageAnswerMyDataNoti")]
  public class MessageAnswerMyDataNoti : pb::IExtensible {
    /// <summary>
    /// Integer form of the kCopy value the id getter falls back to.
    /// </summary>
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_AnswerCopyMyDataNoti_S;
    private global::com.bridano.v2.copy.kCopy? _id;
    /// <summary>
    /// Null when never set; dead then reads as 0 and is left off the wire.
    /// </summary>
    private int? _dead;
    /// <summary>
    /// Never null; an empty list writes no field 3. Merging data into an instance that already
    /// holds entries appends to them.
    /// </summary>
    private readonly scg::List<int> _question = new scg::List<int>();
    private pb::IExtension extensionObject;
    public MessageAnswerMyDataNoti() {}
    
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.copy.kCopy id {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_AnswerCopyMyDataNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set {
        if (value == (_id == null))
          _id = value ? id : (global::com.bridano.v2.copy.kCopy?)null;
      }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"dead", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dead {
      get { return _dead ?? default(int); }
      set { _dead = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool deadSpecified {
      get { return _dead != null; }
      set {
        if (value == (_dead == null))
          _dead = value ? dead : (int?)null;
      }
    }
    private bool ShouldSerializedead() { return deadSpecified; }
    private void Resetdead() { deadSpecified = false; }
    
    /// <summary>
    /// Without IsPacked each element is written as its own field 3 entry.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, Name=@"question", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<int> question {
      get { return _question; }
    }
    
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  #endregion
}

#pragma warning restore 1591, 0612, 3021
#endregion

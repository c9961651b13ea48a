/*
 * Describes a request whose only member is an optional message id, as a protobuf-net contract. A
 * fresh instance writes no fields, since _id stays null; the getter still reports
 * kMessageCopy_AnswerCopyMyDataReq_C.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace com.bridano.v2.copy {

  #region Messages
  [global::System.SerializableAttribute]
  [global::ProtoBuf.ProtoContractAttribute(Name = @"MessageGetAnswerMyDataReq")]
  public class MessageGetAnswerMyDataReq : pb::IExtensible {
    private global::com.bridano.v2.copy.kCopy? _id;
    private pb::IExtension extensionObject;
    public MessageGetAnswerMyDataReq() {}
    
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.copy.kCopy id {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_AnswerCopyMyDataReq_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set {
        // To send the id explicitly, set idSpecified to true or assign id; either stores a value
        // in _id.
        if (value == (_id == null))
          _id = value ? id : (global::com.bridano.v2.copy.kCopy?)null;
      }
    }
    /// <summary>
    /// protobuf-net writes field 1 only when this returns true.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  #endregion
}

#pragma warning restore 1591, 0612, 3021
#endregion

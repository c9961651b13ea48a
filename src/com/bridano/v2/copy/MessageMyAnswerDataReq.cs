/*
 * Describes a request with a chosen answer and a which value, both required ints, plus an optional
 * message id, as a protobuf-net contract. Both ints are always written, so 0 is sent explicitly
 * rather than omitted.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace com.bridano.v2.copy {

  #region Messages
  [global::System.SerializableAttribute]
  [global::ProtoBuf.ProtoContractAttribute(Name = @"MessageMyAnswerDataReq")]
  public class MessageMyAnswerDataReq : pb::IExtensible {
    private global::com.bridano.v2.copy.kCopy? _id;
    private int _answer;
    private int _which;
    private pb::IExtension extensionObject;
    public MessageMyAnswerDataReq() {}
    
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.copy.kCopy id {
      // An unset id reads as kMessageCopy_AnswerCopyMyAnswerDataReq_C; it reaches the wire only
      // after assignment or idSpecified = true.
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_AnswerCopyMyAnswerDataReq_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set {
        // Switching on copies the default into _id; switching off nulls it.
        if (value == (_id == null))
          _id = value ? id : (global::com.bridano.v2.copy.kCopy?)null;
      }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    /// <summary>
    /// Required; 0 is written like any other value.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"answer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int answer {
      get { return _answer; }
      set { _answer = value; }
    }
    
    /// <summary>
    /// Required; negative values become ten-byte varints under TwosComplement.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"which", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int which {
      get { return _which; }
      set { _which = value; }
    }
    
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  #endregion
}

#pragma warning restore 1591, 0612, 3021
#endregion

/*
 * Carries the answer copy's progress report as a protobuf-net contract. activityid, status,
 * total_progress, progress and cd_time are required plain fields, always written. question,
 * answer, catalog and result are optional: each sits in a nullable field with a Specified flag and
 * ShouldSerialize/Reset methods, so protobuf-net skips absent ones. String getters return an empty
 * string when unset, so readers never get null, but an empty and a missing string can be told
 * apart only through the flags.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace com.bridano.v2.copy {

  #region Messages
  [global::System.SerializableAttribute]
  [global::ProtoBuf.ProtoContractAttribute(Name = @"MessageAnswerCopyProgressNoti")]
  public class MessageAnswerCopyProgressNoti : pb::IExtensible {
    /// <summary>
    /// Same kCopy value the id getter falls back to, as an int for comparing with received ids.
    /// </summary>
    public const int msgIdentifity = (int)global::com.bridano.v2.copy.kCopy.kMessageCopy_AnswerCopyProgressNoti_S;
    private global::com.bridano.v2.copy.kCopy? _id;
    private int _activityid;
    /// <summary>
    /// Required with no fallback: a new instance holds enum value 0 until assigned.
    /// </summary>
    private global::com.bridano.v2.copy.kAnswerCopyProgressStatus _status;
    private int _total_progress;
    private int _progress;
    private int _cd_time;
    private string _question;
    private int? _answer;
    private string _catalog;
    private string _result;
    private pb::IExtension extensionObject;
    public MessageAnswerCopyProgressNoti() {}
    
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.copy.kCopy id {
      get { return _id ?? global::com.bridano.v2.copy.kCopy.kMessageCopy_AnswerCopyProgressNoti_S; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified {
      get { return _id != null; }
      set {
        // Acts only on a change of state: on copies the default into _id, off sets it back to
        // null.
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
    public global::com.bridano.v2.copy.kAnswerCopyProgressStatus status {
      get { return _status; }
      set { _status = value; }
    }
    
    /// <summary>
    /// Written on every serialize, even at 0, because IsRequired is set.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name=@"total_progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int total_progress {
      get { return _total_progress; }
      set { _total_progress = value; }
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progress {
      get { return _progress; }
      set { _progress = value; }
    }
    
    /// <summary>
    /// Required like the fields before it; a negative value costs ten bytes under TwosComplement.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, Name=@"cd_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cd_time {
      get { return _cd_time; }
      set { _cd_time = value; }
    }
    
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"question", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string question {
      // Example: with no field 7 on the wire this returns "" and questionSpecified is false.
      // Assigning "" makes questionSpecified true and writes an empty string.
      get { return _question ?? ""; }
      // Assigning null clears presence, the same as setting questionSpecified to false.
      set { _question = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool questionSpecified {
      get { return _question != null; }
      set {
        if (value == (_question == null))
          _question = value ? question : (string)null;
      }
    }
    private bool ShouldSerializequestion() { return questionSpecified; }
    private void Resetquestion() { questionSpecified = false; }
    
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"answer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int answer {
      // An unset answer reads as 0, indistinguishable from a sent 0 except through
      // answerSpecified.
      get { return _answer ?? default(int); }
      set { _answer = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool answerSpecified {
      get { return _answer != null; }
      set {
        if (value == (_answer == null))
          _answer = value ? answer : (int?)null;
      }
    }
    private bool ShouldSerializeanswer() { return answerSpecified; }
    private void Resetanswer() { answerSpecified = false; }
    
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"catalog", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string catalog {
      get { return _catalog ?? ""; }
      set { _catalog = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool catalogSpecified {
      get { return _catalog != null; }
      set {
        // Turning the flag on stores "" explicitly when nothing was set, so an empty catalog is
        // then written.
        if (value == (_catalog == null))
          _catalog = value ? catalog : (string)null;
      }
    }
    private bool ShouldSerializecatalog() { return catalogSpecified; }
    private void Resetcatalog() { catalogSpecified = false; }
    
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string result {
      get { return _result ?? ""; }
      set { _result = value; }
    }
    [global::System.Xml.Serialization.XmlIgnoreAttribute]
    [global::System.ComponentModel.Browsable(false)]
    public bool resultSpecified {
      get { return _result != null; }
      set {
        if (value == (_result == null))
          _result = value ? result : (string)null;
      }
    }
    private bool ShouldSerializeresult() { return resultSpecified; }
    private void Resetresult() { resultSpecified = false; }
    
    /// <summary>
    /// Unknown fields read from the wire are kept in extensionObject, which is created only when
    /// createIfMissing is true.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      => pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  #endregion
}

#pragma warning restore 1591, 0612, 3021
#endregion

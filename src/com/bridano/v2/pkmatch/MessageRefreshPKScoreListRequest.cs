/*
 * Requests a refresh of the PK score list. Its only member is the message id, which reads as
 * kMessagePKMatch_RefreshPKScoreList_C when unset but is written only once idSpecified is true or
 * id has been assigned.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
  [Serializable, ProtoContract(Name=@"MessageRefreshPKScoreListRequest")]
  public class MessageRefreshPKScoreListRequest : IExtensible {
    public MessageRefreshPKScoreListRequest() {}
    
    private kPKMatch? _id;
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kPKMatch id
    {
      get { return _id ?? kPKMatch.kMessagePKMatch_RefreshPKScoreList_C; }
      set { _id = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // No-op when the flag already matches; otherwise it pins the current id or clears it back to
      // null.
      set { if (value == (_id == null)) _id = value ? id : (kPKMatch?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Builds a PK score start request for a band. It holds an optional message id that defaults to
 * kMessagePKMatch_StartPKScoreRequest_C and a required band id. The id follows the nullable-backed
 * pattern, while the band id is always sent.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
  [Serializable, ProtoContract(Name=@"MessageStartPKScoreRequest")]
  public class MessageStartPKScoreRequest : IExtensible {
    public MessageStartPKScoreRequest() {}
    
    private kPKMatch? _id;
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kPKMatch id
    {
      get { return _id ?? kPKMatch.kMessagePKMatch_StartPKScoreRequest_C; }
      set { _id = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? id : (kPKMatch?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    // <summary>
    ///帮派
    // </summary>
    private int _bandid;
    /// <summary>
    /// Unlike bandid in MessageGetPKScoreMatchInfoRequest, this one is required. It is always
    /// written, so an unassigned value goes out as 0.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"bandid", DataFormat = DataFormat.TwosComplement)]
    public int bandid
    {
      get { return _bandid; }
      set { _bandid = value; }
    }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

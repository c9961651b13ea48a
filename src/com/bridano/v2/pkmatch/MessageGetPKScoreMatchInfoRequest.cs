/*
 * Asks for a band's PK score match information. It holds an optional message id that defaults to
 * kMessagePKMatch_GetPKScoreMatchInfo_C and an optional band id. Both use the nullable-backed
 * pattern, so each is sent only when it is assigned directly or its Specified flag is set to true.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
  [Serializable, ProtoContract(Name=@"MessageGetPKScoreMatchInfoRequest")]
  public class MessageGetPKScoreMatchInfoRequest : IExtensible {
    public MessageGetPKScoreMatchInfoRequest() {}
    
    private kPKMatch? _id;
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kPKMatch id
    {
      get { return _id ?? kPKMatch.kMessagePKMatch_GetPKScoreMatchInfo_C; }
      set { _id = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // Setting idSpecified = true on a fresh instance stores the default enum constant, so the id
      // goes on the wire even though its value did not change.
      set { if (value == (_id == null)) _id = value ? id : (kPKMatch?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    // <summary>
    ///帮派
    // </summary>
    private int? _bandid;
    [ProtoMember(2, IsRequired = false, Name=@"bandid", DataFormat = DataFormat.TwosComplement)]
    public int bandid
    {
      // An unset band id reads as 0 but is left out of the message; assigning bandid, even to 0,
      // makes it serialize.
      get { return _bandid ?? default(int); }
      set { _bandid = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool bandidSpecified
    {
      get { return _bandid != null; }
      // Clearing the flag after an assignment puts null back, which drops field 2 from the next
      // write.
      set { if (value == (_bandid == null)) _bandid = value ? bandid : (int?)null; }
    }
    private bool ShouldSerializebandid() { return bandidSpecified; }
    private void Resetbandid() { bandidSpecified = false; }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Defines a request for the PK score list that carries nothing but its message id. The id getter
 * falls back to kMessagePKMatch_GetPKScoreList_C when unset, but the field is written only when
 * idSpecified is true. A fresh instance with no extension data therefore serializes to zero bytes.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.pkmatch
{
  [Serializable, ProtoContract(Name=@"MessageGetPKScoreList")]
  public class MessageGetPKScoreList : IExtensible
  {
    public MessageGetPKScoreList() {}
    
    private kPKMatch? _id;
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kPKMatch id
    {
      get { return _id ?? kPKMatch.kMessagePKMatch_GetPKScoreList_C; }
      set { _id = value; }
    }
    [XmlIgnore]
    [Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      // Setting the flag true on an unset id pins the default enum constant so that it gets
      // written.
      set { if (value == (_id == null)) _id = value ? id : (kPKMatch?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
  
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

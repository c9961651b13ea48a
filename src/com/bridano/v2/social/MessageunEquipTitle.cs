/*
 * Protobuf message naming a title id to unequip, with an optional message-kind field that reads as
 * the unEquipTitle client kind while unset.
 */
using System;
using ProtoBuf;

namespace com.bridano.v2.social
{
  [Serializable, ProtoContract(Name=@"MessageunEquipTitle")]
  public class MessageunEquipTitle : IExtensible
  {
    public MessageunEquipTitle() {}
    
    private kSocial? _id;
    [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public kSocial id
    {
      // Unset reads as the default, so check idSpecified to tell absence apart.
      get { return _id ?? kSocial.kMessageSocail_unEquipTitle_C; }
      set { _id = value; }
    }
    [global::System.ComponentModel.Browsable(false), global::System.Xml.Serialization.XmlIgnore]
    public bool idSpecified
    {
      get { return _id != null; }
      // Setting true while unset stores the default; false clears it; matching state does nothing.
      set { if (value == (_id == null)) _id = value ? this.id : (kSocial?)null; }
    }
    /// <summary>
    /// protobuf-net finds these by name, so id is written only when set.
    /// </summary>
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }
    
    private int _titleid;
    [ProtoMember(2, IsRequired = true, Name=@"titleid", DataFormat = DataFormat.TwosComplement)]
    public int titleid
    {
      get { return _titleid; }
      set { _titleid = value; }
    }
    private IExtension extensionObject;
    /// <summary>
    /// Holds fields this class does not declare, so they survive a round trip.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Builds a request that has no payload fields and carries only its optional message kind id.
 */
namespace com.bridano.v2.item
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageGetWeaponDrawReq")]
  public class MessageGetWeaponDrawReq : global::ProtoBuf.IExtensible
  {
    
    private global::com.bridano.v2.item.kItem? _id;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.item.kItem id
    {
      // When unset, the getter still returns kMessageItem_GetWeaponDrawInfoReq_C, but idSpecified
      // stays false and nothing is written for field 1. Assign id, or set idSpecified to true, to
      // put it on the wire.
      get { return _id ?? global::com.bridano.v2.item.kItem.kMessageItem_GetWeaponDrawInfoReq_C; }
      set { _id = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool idSpecified
    {
      get { return _id != null; }
      set { if (value == (_id == null)) _id = value ? this.id : (global::com.bridano.v2.item.kItem?)null; }
    }
    private bool ShouldSerializeid() { return idSpecified; }
    private void Resetid() { idSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Announces removed weapons as a protobuf-net message with the optional kind id and a repeated
 * list of uniqueid strings.
 */
namespace com.bridano.v2.item
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageWeaponDelNoti")]
  public class MessageWeaponDelNoti : global::ProtoBuf.IExtensible
  {
    
    private global::com.bridano.v2.item.kItem? _id;
    /// <summary>
    /// Readonly and created with the instance, so the list is never null. Callers fill it with Add,
    /// and protobuf-net appends decoded entries to this same list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _uniqueid = new global::System.Collections.Generic.List<string>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.item.kItem id
    {
      // When unset, the getter returns kMessageItem_WeaponDelNoti_S, but field 1 is not written
      // unless idSpecified is true.
      get { return _id ?? global::com.bridano.v2.item.kItem.kMessageItem_WeaponDelNoti_S; }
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

    /// <summary>
    /// A repeated field with no required flag or Specified pair. An empty list writes nothing for
    /// field 2, and each string is written as its own entry, in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name="uniqueid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> uniqueid
    {
      get { return _uniqueid; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

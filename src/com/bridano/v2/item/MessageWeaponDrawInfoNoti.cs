/*
 * Sends a batch of ClientWeaponDrawInfo records in infos together with the optional message kind
 * id. Each record is encoded as a nested length-delimited message under field 2.
 */
namespace com.bridano.v2.item
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageWeaponDrawInfoNoti")]
  public class MessageWeaponDrawInfoNoti : global::ProtoBuf.IExtensible
  {
    
    private global::com.bridano.v2.item.kItem? _id;
    /// <summary>
    /// Getter-only and readonly, so the list is never null and cannot be replaced. When data is
    /// merged into an existing instance, decoded entries are added after the ones already present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.item.ClientWeaponDrawInfo> _infos = new global::System.Collections.Generic.List<com.bridano.v2.item.ClientWeaponDrawInfo>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.item.kItem id
    {
      // When unset, the getter returns kMessageItem_WeaponDrawInfoNoti_S, but field 1 is only
      // written once id is assigned or idSpecified is true.
      get { return _id ?? global::com.bridano.v2.item.kItem.kMessageItem_WeaponDrawInfoNoti_S; }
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
    /// An empty infos list produces no bytes for field 2. Each element is written in order as a
    /// separate nested message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name="infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.item.ClientWeaponDrawInfo> infos
    {
      get { return _infos; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

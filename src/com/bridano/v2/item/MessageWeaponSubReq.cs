/*
 * Builds a small request with a required uniqueid string and the optional message kind id.
 */
namespace com.bridano.v2.item
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageWeaponSubReq")]
  public class MessageWeaponSubReq : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Nullable so that an id that was never set stays absent on the wire, while the getter still
    /// returns a fallback.
    /// </summary>
    private global::com.bridano.v2.item.kItem? _id;
    private string _uniqueid;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.item.kItem id
    {
      // When unset, the getter returns kMessageItem_WeaponSubReq_C, but field 1 is written only
      // once id is assigned or idSpecified is set to true.
      get { return _id ?? global::com.bridano.v2.item.kItem.kMessageItem_WeaponSubReq_C; }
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
    /// A required string with no Specified pair and no fallback, so the getter returns null until a
    /// value is assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="uniqueid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string uniqueid
    {
      get { return _uniqueid; }
      set { _uniqueid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

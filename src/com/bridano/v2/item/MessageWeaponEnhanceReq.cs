/*
 * Builds an enhance request with a required uniqueid string, an optional integer use_item and the
 * optional message kind id. Presence of the optional members is tracked by their nullable backing
 * fields.
 */
namespace com.bridano.v2.item
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageWeaponEnhanceReq")]
  public class MessageWeaponEnhanceReq : global::ProtoBuf.IExtensible
  {
    
    private global::com.bridano.v2.item.kItem? _id;
    /// <summary>
    /// Unlike the optional string in MessageItemMergeReq, this one has no fallback, so uniqueid
    /// reads as null until it is assigned.
    /// </summary>
    private string _uniqueid;
    private int? _use_item;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.item.kItem id
    {
      // When unset, the getter returns kMessageItem_WeaponEnhanceReq_C, but field 1 is not written
      // unless idSpecified is true.
      get { return _id ?? global::com.bridano.v2.item.kItem.kMessageItem_WeaponEnhanceReq_C; }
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

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="uniqueid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string uniqueid
    {
      get { return _uniqueid; }
      set { _uniqueid = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="use_item", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int use_item
    {
      // An unset use_item reads as 0, the same as a sent 0. Check use_itemSpecified to tell them
      // apart.
      get { return _use_item ?? default(int); }
      set { _use_item = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool use_itemSpecified
    {
      get { return _use_item != null; }
      // For example, assigning use_item = 2 and then setting use_itemSpecified = true keeps 2.
      // Setting it to false clears the field to null, and use_item then reads 0.
      set { if (value == (_use_item == null)) _use_item = value ? this.use_item : (int?)null; }
    }
    /// <summary>
    /// protobuf-net consults this before writing field 3, so an unset use_item is left out of the
    /// message entirely.
    /// </summary>
    private bool ShouldSerializeuse_item() { return use_itemSpecified; }
    private void Resetuse_item() { use_itemSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

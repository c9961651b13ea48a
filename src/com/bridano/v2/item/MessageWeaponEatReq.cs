/*
 * Describes a protobuf-net request made of a repeated list of eatids strings, an optional integer
 * type and the optional message kind id. Presence of the optional members is tracked through
 * nullable fields and the ShouldSerialize methods.
 */
namespace com.bridano.v2.item
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageWeaponEatReq")]
  public class MessageWeaponEatReq : global::ProtoBuf.IExtensible
  {
    
    private global::com.bridano.v2.item.kItem? _id;
    /// <summary>
    /// Readonly and created with the instance, so eatids is never null. Callers fill it with Add
    /// rather than by assignment.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _eatids = new global::System.Collections.Generic.List<string>();
    private int? _type;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.item.kItem id
    {
      // When unset, the getter returns kMessageItem_WeaponEatReq_C, but nothing goes on the wire
      // for field 1 until id is assigned or idSpecified is true.
      get { return _id ?? global::com.bridano.v2.item.kItem.kMessageItem_WeaponEatReq_C; }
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
    /// A repeated string field. An empty list writes nothing, and the entries keep their list order
    /// on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name="eatids", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> eatids
    {
      get { return _eatids; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      // An unset type reads as 0, the same as a sent 0. typeSpecified is the only way to tell them
      // apart.
      get { return _type ?? default(int); }
      set { _type = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool typeSpecified
    {
      get { return _type != null; }
      set { if (value == (_type == null)) _type = value ? this.type : (int?)null; }
    }
    /// <summary>
    /// protobuf-net writes field 3 only when this returns true, which happens once type has been
    /// assigned, even if it was assigned 0.
    /// </summary>
    private bool ShouldSerializetype() { return typeSpecified; }
    private void Resettype() { typeSpecified = false; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

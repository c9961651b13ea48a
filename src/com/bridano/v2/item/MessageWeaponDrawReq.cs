/*
 * Asks for a weapon draw with two required integers, type and times, plus the optional message
 * kind id.
 */
namespace com.bridano.v2.item
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageWeaponDrawReq")]
  public class MessageWeaponDrawReq : global::ProtoBuf.IExtensible
  {
    
    private global::com.bridano.v2.item.kItem? _id;
    /// <summary>
    /// type and times are plain ints with no Specified flag, so both are always written, 0
    /// included.
    /// </summary>
    private int _type;
    private int _times;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.item.kItem id
    {
      // When unset, the getter returns kMessageItem_WeaponDrawReq_C, yet the id is not serialized
      // until it is assigned or idSpecified is set to true.
      get { return _id ?? global::com.bridano.v2.item.kItem.kMessageItem_WeaponDrawReq_C; }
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
    /// Varint encoding: a value from 0 to 127 fits in one byte, a value of 300 takes two bytes, and
    /// a negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int times
    {
      get { return _times; }
      set { _times = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Carries weapon state as a protobuf-net message with two repeated lists of nested messages,
 * weapons of ClientWeapon and buffs of ClientWeaponBuff, plus an optional integer success and the
 * optional kind id. Both lists are readonly and always present, so an empty list simply writes
 * nothing. success, like id, is written only when its Specified flag is true.
 */
namespace com.bridano.v2.item
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageWeaponInfoNoti")]
  public class MessageWeaponInfoNoti : global::ProtoBuf.IExtensible
  {
    
    private global::com.bridano.v2.item.kItem? _id;
    /// <summary>
    /// Created with the instance and never replaced. Decoding appends each weapons entry here in
    /// wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.item.ClientWeapon> _weapons = new global::System.Collections.Generic.List<com.bridano.v2.item.ClientWeapon>();
    /// <summary>
    /// Works the same way for buffs under field 3. Adding to it is the only way to fill it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.bridano.v2.item.ClientWeaponBuff> _buffs = new global::System.Collections.Generic.List<com.bridano.v2.item.ClientWeaponBuff>();
    private int? _success;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.item.kItem id
    {
      // When unset, the getter returns kMessageItem_WeaponInfoNoti_S, yet field 1 stays unsent
      // until id is assigned or idSpecified is true.
      get { return _id ?? global::com.bridano.v2.item.kItem.kMessageItem_WeaponInfoNoti_S; }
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

    [global::ProtoBuf.ProtoMember(2, Name="weapons", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.item.ClientWeapon> weapons
    {
      get { return _weapons; }
    }
      
    [global::ProtoBuf.ProtoMember(3, Name="buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.bridano.v2.item.ClientWeaponBuff> buffs
    {
      get { return _buffs; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="success", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int success
    {
      // An unset success reads as 0, which looks the same as a sent 0 unless successSpecified is
      // checked.
      get { return _success ?? default(int); }
      set { _success = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool successSpecified
    {
      get { return _success != null; }
      set { if (value == (_success == null)) _success = value ? this.success : (int?)null; }
    }
    /// <summary>
    /// protobuf-net writes field 4 only when this returns true, that is, once success has been
    /// assigned, even if it was assigned 0.
    /// </summary>
    private bool ShouldSerializesuccess() { return successSpecified; }
    private void Resetsuccess() { successSpecified = false; }

    /// <summary>
    /// Keeps fields this class does not know about. extensionObject is created only when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

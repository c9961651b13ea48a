/*
 * Describes an item merge request for protobuf-net. itemid and count are required and always
 * serialized. onekey, type, uniqueid and slot are optional, and each has a nullable backing field,
 * a Specified flag and a ShouldSerialize/Reset pair. protobuf-net calls the ShouldSerialize
 * methods to decide whether to write an optional field, so presence, not value, controls what is
 * sent. Unrecognised fields read from the wire are kept in extensionObject so they survive a round
 * trip.
 */
namespace com.bridano.v2.item
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="MessageItemMergeReq")]
  public class MessageItemMergeReq : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The optional members use nullable backing fields so that "not sent" stays distinct from a
    /// sent default. idSpecified and the other Specified flags simply test these fields for null.
    /// </summary>
    private global::com.bridano.v2.item.kItem? _id;
    private int _itemid;
    private int _count;
    private int? _onekey;
    private int? _type;
    private string _uniqueid;
    private int? _slot;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::com.bridano.v2.item.kItem id
    {
      // When unset, the getter returns kMessageItem_ItemMergeReq_C, yet field 1 stays off the wire
      // until id is assigned or idSpecified is set to true.
      get { return _id ?? global::com.bridano.v2.item.kItem.kMessageItem_ItemMergeReq_C; }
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
    /// Required, so it is written even when 0 and a receiver always finds an itemid. The same holds
    /// for count.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemid
    {
      get { return _itemid; }
      set { _itemid = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="onekey", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int onekey
    {
      // An unset onekey reads as 0, the same as a sent 0. Check onekeySpecified to tell them
      // apart.
      get { return _onekey ?? default(int); }
      set { _onekey = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool onekeySpecified
    {
      get { return _onekey != null; }
      // Setting true on an unset field stores 0 and starts serializing it, and setting false drops
      // the value. A request that matches the current state leaves the field alone, so setting
      // true never overwrites an existing value such as 3.
      set { if (value == (_onekey == null)) _onekey = value ? this.onekey : (int?)null; }
    }
    private bool ShouldSerializeonekey() { return onekeySpecified; }
    private void Resetonekey() { onekeySpecified = false; }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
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
    private bool ShouldSerializetype() { return typeSpecified; }
    private void Resettype() { typeSpecified = false; }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="uniqueid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string uniqueid
    {
      // Returns an empty string rather than null when unset, so callers never see null here.
      // Assigning null makes the field unset again.
      get { return _uniqueid ?? ""; }
      set { _uniqueid = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool uniqueidSpecified
    {
      get { return _uniqueid != null; }
      set { if (value == (_uniqueid == null)) _uniqueid = value ? this.uniqueid : (string)null; }
    }
    /// <summary>
    /// protobuf-net checks this before writing field 6, so any non-null string that was assigned is
    /// sent, whatever its content.
    /// </summary>
    private bool ShouldSerializeuniqueid() { return uniqueidSpecified; }
    private void Resetuniqueid() { uniqueidSpecified = false; }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
      get { return _slot ?? default(int); }
      set { _slot = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool slotSpecified
    {
      get { return _slot != null; }
      set { if (value == (_slot == null)) _slot = value ? this.slot : (int?)null; }
    }
    private bool ShouldSerializeslot() { return slotSpecified; }
    private void Resetslot() { slotSpecified = false; }

    /// <summary>
    /// Returns the store of unrecognised fields. extensionObject is created only when
    /// createIfMissing is true; otherwise it may stay null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Request message that names a lingshou_id and a slot_index, both required, plus an optional id.
 * The id getter returns kMessageItem_EquipLingShou_C while unset. protobuf-net writes the two ints
 * every time but writes id only while idSpecified is true.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.item
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageEquipLingShouReq")]
public partial class MessageEquipLingShouReq : global::ProtoBuf.IExtensible
{
	private global::com.bridano.v2.item.kItem? _id;
  private int _lingshou_id;
  private int _slot_index;
  private global::ProtoBuf.IExtension extensionObject;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::com.bridano.v2.item.kItem id
	{
		get { return (_id == null) ? global::com.bridano.v2.item.kItem.kMessageItem_EquipLingShou_C : (global::com.bridano.v2.item.kItem)_id; }
		set { _id = value; }
	}

	[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
	public bool idSpecified
	{
    get { return _id != null; }
    set
    {
      // Turning presence on copies the fallback constant into _id, turning it off discards any
      // assigned id, and repeating the current state changes nothing.
      bool hasValue = (_id != null);
      if (value == hasValue) return;
      _id = value ? (global::com.bridano.v2.item.kItem?)id : null;
    }
  }

  private bool ShouldSerializeid() { return idSpecified; }
  private void Resetid() { idSpecified = false; }

	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lingshou_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int lingshou_id
	{
		get { return _lingshou_id; }
		set { _lingshou_id = value; }
	}

  /// <summary>
  /// No bounds are applied; any int, including a negative one, is accepted and encoded.
  /// </summary>
  [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"slot_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int slot_index
  {
		get { return _slot_index; }
		set { _slot_index = value; }
	}

	/// <summary>
	/// Lets fields from unknown tags survive a read-then-write round trip.
	/// </summary>
	IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
}

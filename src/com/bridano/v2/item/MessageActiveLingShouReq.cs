/*
 * Request message serialized by protobuf-net, with an optional id and two required ints,
 * lingshou_id and active_type. While unset, the id getter falls back to
 * kMessageItem_ActiveLingShou_C, so the message reports that value whether or not field 1 arrived.
 * idSpecified and the ShouldSerialize/Reset pair decide whether id is written.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.item
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageActiveLingShouReq")]
public partial class MessageActiveLingShouReq : global::ProtoBuf.IExtensible
{
	private global::com.bridano.v2.item.kItem? _id;
  private int _lingshou_id;
  private int _active_type;
  private global::ProtoBuf.IExtension extensionObject;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::com.bridano.v2.item.kItem id
  {
		// Setting idSpecified to true on a fresh object copies this fallback into _id, so it is
		// then written explicitly.
		get { return (_id == null) ? global::com.bridano.v2.item.kItem.kMessageItem_ActiveLingShou_C : (global::com.bridano.v2.item.kItem)_id; }
    set { _id = value; }
  }

	[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
  public bool idSpecified
  {
    get { return _id != null; }
    set
    {
      bool hasValue = (_id != null);
      if (value == hasValue) return;
      _id = value ? (global::com.bridano.v2.item.kItem?)id : null;
    }
  }

  private bool ShouldSerializeid() { return idSpecified; }
  private void Resetid() { idSpecified = false; }

	/// <summary>
	/// Required field, written on every serialize, including when it is 0.
	/// </summary>
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lingshou_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int lingshou_id
  {
		get { return _lingshou_id; }
		set { _lingshou_id = value; }
	}

  /// <summary>
  /// No range is checked here; any int, negatives included, is encoded as given.
  /// </summary>
  [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"active_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int active_type
  {
		get { return _active_type; }
		set { _active_type = value; }
	}

	IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
  {
    return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
}

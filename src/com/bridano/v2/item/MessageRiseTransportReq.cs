/*
 * Request message with three required ints, transport_id, rise_count and rise_type, plus an
 * optional id. While unset, the id reads as kMessageItem_RiseTransport_C. protobuf-net writes the
 * three ints every time and writes id only while idSpecified is true.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.item
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageRiseTransportReq")]
public partial class MessageRiseTransportReq : global::ProtoBuf.IExtensible
{
	private global::com.bridano.v2.item.kItem? _id;
  /// <summary>
  /// All three are plain ints with no absent state, so a new instance sends 0 for each.
  /// </summary>
  private int _transport_id;
  private int _rise_count;
  private int _rise_type;
  private global::ProtoBuf.IExtension extensionObject;

	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::com.bridano.v2.item.kItem id
	{
		get { return (_id == null) ? global::com.bridano.v2.item.kItem.kMessageItem_RiseTransport_C : (global::com.bridano.v2.item.kItem)_id; }
		set { _id = value; }
	}

	[global::System.Xml.Serialization.XmlIgnore, global::System.ComponentModel.Browsable(false)]
  public bool idSpecified
  {
    get { return _id != null; }
    set
    {
      bool hasValue = (_id != null);
      // Setting presence on while absent copies the fallback constant into _id. Setting it off
      // drops any assigned id, and setting it to its current state does nothing.
      if (value == hasValue) return;
      _id = value ? (global::com.bridano.v2.item.kItem?)id : null;
    }
  }

  private bool ShouldSerializeid() { return idSpecified; }
  private void Resetid() { idSpecified = false; }

	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"transport_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int transport_id
	{
		get { return _transport_id; }
		set { _transport_id = value; }
	}

  /// <summary>
  /// No range is checked. A zero or negative count passes through unchanged, and a negative one is
  /// encoded in ten bytes.
  /// </summary>
  [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rise_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int rise_count
	{
		get { return _rise_count; }
		set { _rise_count = value; }
	}

  [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rise_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int rise_type
	{
		get { return _rise_type; }
		set { _rise_type = value; }
	}
  /// <summary>
  /// Lets fields from tags this contract doesn't declare survive a read-then-write round trip.
  /// </summary>
  IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

}

/*
 * Request message serialized by protobuf-net that carries one required lingshou_id and an optional
 * id. The id reads as kMessageItem_EnhanceLingShou_C until it is assigned.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.item
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageEnhanceLingShouReq")]
public partial class MessageEnhanceLingShouReq : global::ProtoBuf.IExtensible
{
	/// <summary>
	/// Null marks field 1 absent. In that case the getter returns the fallback constant and
	/// ShouldSerializeid keeps protobuf-net from writing it.
	/// </summary>
	private global::com.bridano.v2.item.kItem? _id;
  private int _lingshou_id;
  private global::ProtoBuf.IExtension extensionObject;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::com.bridano.v2.item.kItem id
	{
		get { return (_id == null) ? global::com.bridano.v2.item.kItem.kMessageItem_EnhanceLingShou_C : (global::com.bridano.v2.item.kItem)_id; }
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
	/// Required field 2, always written, even when it is 0.
	/// </summary>
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lingshou_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int lingshou_id
	{
		get { return _lingshou_id; }
		set { _lingshou_id = value; }
	}
	/// <summary>
	/// Gives protobuf-net lazily created storage for any field this contract doesn't declare.
	/// </summary>
	IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
}

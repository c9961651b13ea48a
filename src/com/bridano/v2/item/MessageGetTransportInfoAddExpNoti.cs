/*
 * Notification message carrying an optional id and a repeated list of plain ints. While unset, id
 * reads as kMessageItem_TransportInfoAddExpNoti_S. Only id has presence tracking; the list always
 * exists and may be empty.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.item
{

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetTransportInfoAddExpNoti")]
public partial class MessageGetTransportInfoAddExpNoti : global::ProtoBuf.IExtensible
{
	
	private global::com.bridano.v2.item.kItem? _id;
  /// <summary>
  /// Getter-only and readonly, so deserializing appends values. Decoding into an instance that
  /// already has entries keeps the old ones ahead of the new.
  /// </summary>
  private readonly global::System.Collections.Generic.List<int> _infos = new global::System.Collections.Generic.List<int>();
	
	private global::ProtoBuf.IExtension extensionObject;

	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::com.bridano.v2.item.kItem id
	{
		get { return (_id == null) ? global::com.bridano.v2.item.kItem.kMessageItem_TransportInfoAddExpNoti_S : (global::com.bridano.v2.item.kItem)_id; }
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
	/// Not packed, so each int is written with its own tag for field 2. Under TwosComplement, a
	/// negative value takes ten bytes.
	/// </summary>
	[global::ProtoBuf.ProtoMember(2, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::System.Collections.Generic.List<int> infos
	{
		get { return _infos; } 
	}

	

	IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

}

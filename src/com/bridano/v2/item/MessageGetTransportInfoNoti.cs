/*
 * Notification message holding an optional id and a repeated list of ClientTransportInfo entries.
 * While unset, id reads as kMessageItem_TransportInfoNoti_S. protobuf-net writes id only while
 * idSpecified is true and writes one nested message per list entry.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.item
{

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetTransportInfoNoti")]
public partial class MessageGetTransportInfoNoti : global::ProtoBuf.IExtensible
{
	
	private global::com.bridano.v2.item.kItem? _id;
  
	/// <summary>
	/// Created with the object and never reassigned, so infos is never null. Decoded entries are
	/// appended to whatever it already holds.
	/// </summary>
	private readonly global::System.Collections.Generic.List<global::com.bridano.v2.item.ClientTransportInfo> _infos = new global::System.Collections.Generic.List<global::com.bridano.v2.item.ClientTransportInfo>();
	
	private global::ProtoBuf.IExtension extensionObject;

	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::com.bridano.v2.item.kItem id
	{
		get { return (_id == null) ? global::com.bridano.v2.item.kItem.kMessageItem_TransportInfoNoti_S : (global::com.bridano.v2.item.kItem)_id; }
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
	/// Each ClientTransportInfo is written under tag 2 as a length-prefixed nested message.
	/// Duplicate entries are kept as separate items.
	/// </summary>
	[global::ProtoBuf.ProtoMember(2, Name=@"infos")]
	public global::System.Collections.Generic.List<global::com.bridano.v2.item.ClientTransportInfo> infos
	{
		get { return _infos; } 
	}

	

	IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

}

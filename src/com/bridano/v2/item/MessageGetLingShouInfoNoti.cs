/*
 * Notification message holding an optional id and a repeated list of ClientLingShouInfo entries.
 * While unset, id reads as kMessageItem_LingShouInfoNoti_S. protobuf-net fills infos by appending
 * each decoded nested message in wire order.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.item
{

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetLingShouInfoNoti")]
public partial class MessageGetLingShouInfoNoti : global::ProtoBuf.IExtensible
{
	private global::com.bridano.v2.item.kItem? _id;
  /// <summary>
  /// Never null and never replaced. An empty list writes nothing for field 2, so a receiver sees an
  /// empty list rather than null.
  /// </summary>
  private readonly global::System.Collections.Generic.List<global::com.bridano.v2.item.ClientLingShouInfo> _infos = new global::System.Collections.Generic.List<global::com.bridano.v2.item.ClientLingShouInfo>();
	private global::ProtoBuf.IExtension extensionObject;

	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::com.bridano.v2.item.kItem id
	{
		get { return (_id == null) ? global::com.bridano.v2.item.kItem.kMessageItem_LingShouInfoNoti_S : (global::com.bridano.v2.item.kItem)_id; }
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
	/// Each entry is encoded under tag 2 as a length-prefixed nested message, carrying that entry's
	/// own required and optional fields.
	/// </summary>
	[global::ProtoBuf.ProtoMember(2, Name=@"infos")]
	public global::System.Collections.Generic.List<global::com.bridano.v2.item.ClientLingShouInfo> infos
	{
		get { return _infos; } 
	}

	

	IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

}

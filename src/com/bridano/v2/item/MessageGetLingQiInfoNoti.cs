/*
 * Notification message carrying one required slot number and an optional id. The id reads as
 * kMessageItem_GetLingQiInfoNoti_S until it is set. protobuf-net leaves id out of the output
 * unless idSpecified is true.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.item
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetLingQiInfoNoti")]
public partial class MessageGetLingQiInfoNoti : global::ProtoBuf.IExtensible
{
	
	/// <summary>
	/// Nullable, so the absence of field 1 can be detected; idSpecified reports it.
	/// </summary>
	private global::com.bridano.v2.item.kItem? _id;
    private int _slot;
	private global::ProtoBuf.IExtension extensionObject;

	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::com.bridano.v2.item.kItem id
	{
		get { return (_id == null) ? global::com.bridano.v2.item.kItem.kMessageItem_GetLingQiInfoNoti_S : (global::com.bridano.v2.item.kItem)_id; }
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
    /// Required field 2. Being a plain int, a default instance sends slot 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int slot
    {
        get { return _slot; }
        set { _slot = value; }
    }
    /// <summary>
    /// Keeps undeclared fields attached to the instance, creating their holder only when asked to.
    /// </summary>
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}

/*
 * Request message whose only declared field is an optional id. Left unset, id reads as
 * kMessageItem_GetLingQiInfo_C and is not written, so a fresh instance serializes with no declared
 * fields.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.item
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageGetLingQiInfoReq")]
public partial class MessageGetLingQiInfoReq : global::ProtoBuf.IExtensible
{
	private global::com.bridano.v2.item.kItem? _id;
	private global::ProtoBuf.IExtension extensionObject;

	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::com.bridano.v2.item.kItem id
	{
		// Because of this fallback, code reading id gets the constant even when the payload lacked
		// field 1.
		get { return (_id == null) ? global::com.bridano.v2.item.kItem.kMessageItem_GetLingQiInfo_C : (global::com.bridano.v2.item.kItem)_id; }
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

  /// <summary>
  /// protobuf-net locates both methods by their naming convention: one gates writing field 1 and
  /// the other clears it.
  /// </summary>
  private bool ShouldSerializeid() { return idSpecified; }
  private void Resetid() { idSpecified = false; }
	
	IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}

}

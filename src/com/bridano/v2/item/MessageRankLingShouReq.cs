/*
 * Request message carrying one required lingshou_id and an optional id. While unset, the id falls
 * back to kMessageItem_RankLingShou_C. protobuf-net writes lingshou_id every time and writes id
 * only while idSpecified is true.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace com.bridano.v2.item
{
[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MessageRankLingShouReq")]
public partial class MessageRankLingShouReq : global::ProtoBuf.IExtensible
{
	/// <summary>
	/// Null marks field 1 absent. The getter then returns the fallback and ShouldSerializeid
	/// suppresses it on the wire.
	/// </summary>
	private global::com.bridano.v2.item.kItem? _id;
  private int _lingshou_id;
  private global::ProtoBuf.IExtension extensionObject;
	[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public global::com.bridano.v2.item.kItem id
	{
		get { return (_id == null) ? global::com.bridano.v2.item.kItem.kMessageItem_RankLingShou_C : (global::com.bridano.v2.item.kItem)_id; }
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
	/// Required field 2; a fresh instance sends 0.
	/// </summary>
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lingshou_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	public int lingshou_id
	{
		get { return _lingshou_id; }
		set { _lingshou_id = value; }
	}
	IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
}
}

// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessageDigItemDetailNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Notification pairing an int itemid with a list of dropinfos key-value entries.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageDigItemDetailNoti")]
	public class MessageDigItemDetailNoti : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			// An unset id reads as kMessageItem_DigItemDetailNoti_S without being written to the
			// wire.
			get { return _id ?? kItem.kMessageItem_DigItemDetailNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kItem?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// An int here, while MessageGetDigItemDetailRequest identifies the item by a uniqueid
		/// string; required, so 0 is still written.
		/// </summary>
		private int _itemid;
		[ProtoMember(2, IsRequired = true, Name=@"itemid", DataFormat = DataFormat.TwosComplement)]
		public int itemid
		{
			get { return _itemid; }
			set { _itemid = value; }
		}

		/// <summary>
		/// Same element type as MessageAwardDropNoti.awards; each entry is written as its own
		/// length-prefixed message, and decoding appends to the existing list.
		/// </summary>
		private readonly List<com.bridano.v2.character.AttrKeyValue> _dropinfos = new List<com.bridano.v2.character.AttrKeyValue>();
		[ProtoMember(3, Name=@"dropinfos", DataFormat = DataFormat.Default)]
		public List<com.bridano.v2.character.AttrKeyValue> dropinfos
		{
			get { return _dropinfos; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

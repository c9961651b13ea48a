// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessageSendItems.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Message delivering a repeated ClientItem list in field 2, with the optional kItem tag in
	/// field 1.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageSendItems")]
	public class MessageSendItems : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			get { return _id ?? kItem.kMessageItem_SendItems_S; }
			// Unset or absent ids read back as kMessageItem_SendItems_S.
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kItem?)null; }
		}
		/// <summary>
		/// Field 1 goes out only when idSpecified is true, so a fresh instance with no items writes
		/// zero bytes.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Getter-only. Deserializing into an instance that already holds items appends to them
		/// rather than replacing them.
		/// </summary>
		private readonly List<ClientItem> _items = new List<ClientItem>();
		[ProtoMember(2, Name=@"items", DataFormat = DataFormat.Default)]
		public List<ClientItem> items
		{
			get { return _items; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

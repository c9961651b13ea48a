// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessagePetEnhanceReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Request with a repeated item_ids list in field 2 and a single required item_id string in
	/// field 3, beside the optional kItem tag.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessagePetEnhanceReq")]
	public class MessagePetEnhanceReq : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			get { return _id ?? kItem.kMessageItem_PetEnhance_C; }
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
		/// An empty list writes nothing, so a receiver cannot tell an empty list from an absent
		/// field.
		/// </summary>
		private readonly List<string> _item_ids = new List<string>();
		[ProtoMember(2, Name=@"item_ids", DataFormat = DataFormat.Default)]
		public List<string> item_ids
		{
			get { return _item_ids; }
		}

		/// <summary>
		/// Required, so field 3 is written even when it holds the empty string it starts with: two
		/// bytes, the tag and a zero length.
		/// </summary>
		private string _item_id = "";
		[ProtoMember(3, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.Default)]
		public string item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

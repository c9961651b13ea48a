// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessagePetRankUpReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Request whose body is the optional kItem tag and a single required item_ids string. With the
	/// tag unset, a fresh instance writes two bytes.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessagePetRankUpReq")]
	public class MessagePetRankUpReq : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			get { return _id ?? kItem.kMessageItem_PetRankUp_C; }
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
		/// Unlike the pet requests that hold item_ids as a list, this one keeps a single string,
		/// written once as field 2 even when empty.
		/// </summary>
		private string _item_ids = "";
		[ProtoMember(2, IsRequired = true, Name=@"item_ids", DataFormat = DataFormat.Default)]
		public string item_ids
		{
			get { return _item_ids; }
			set { _item_ids = value; }
		}

		/// <summary>
		/// Lets values for unmapped field numbers survive a read-then-write round trip.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessagePetSetStoneReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Request carrying pet_uid and item_id strings and two ints, slot and type, all required,
	/// after the optional kItem tag. The wire order follows the field numbers 1 to 5.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessagePetSetStoneReq")]
	public class MessagePetSetStoneReq : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			// Reads kMessageItem_PetSetStone_C when no id was set or read, so the tag a handler
			// sees is the same either way.
			get { return _id ?? kItem.kMessageItem_PetSetStone_C; }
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
		/// Starts empty rather than null, so the getter returns null only if a caller assigns null.
		/// </summary>
		private string _pet_uid = "";
		[ProtoMember(2, IsRequired = true, Name=@"pet_uid", DataFormat = DataFormat.Default)]
		public string pet_uid
		{
			get { return _pet_uid; }
			set { _pet_uid = value; }
		}

		private string _item_id = "";
		[ProtoMember(3, IsRequired = true, Name=@"item_id", DataFormat = DataFormat.Default)]
		public string item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}

		/// <summary>
		/// slot and type are plain varints. Both start at 0, and each still costs two bytes because
		/// required fields are always written.
		/// </summary>
		private int _slot;
		[ProtoMember(4, IsRequired = true, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
		public int slot
		{
			get { return _slot; }
			set { _slot = value; }
		}

		private int _type;
		[ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

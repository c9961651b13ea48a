// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessagePlayerEquipNPetReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Request with two required ints, char_id and zone_id, after the optional kItem tag. A fresh
	/// instance writes four bytes for the two zero fields.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessagePlayerEquipNPetReq")]
	public class MessagePlayerEquipNPetReq : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			// The default is the GetPlayerEquipNPet constant, so handlers keyed on that tag see it
			// for unset ids.
			get { return _id ?? kItem.kMessageItem_GetPlayerEquipNPet_C; }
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
		/// Varint encoded: char_id 150 takes two bytes after the tag, and any negative id takes
		/// ten.
		/// </summary>
		private int _char_id;
		[ProtoMember(2, IsRequired = true, Name=@"char_id", DataFormat = DataFormat.TwosComplement)]
		public int char_id
		{
			get { return _char_id; }
			set { _char_id = value; }
		}

		/// <summary>
		/// Required, so zone_id 0 is still written rather than left out.
		/// </summary>
		private int _zone_id;
		[ProtoMember(3, IsRequired = true, Name=@"zone_id", DataFormat = DataFormat.TwosComplement)]
		public int zone_id
		{
			get { return _zone_id; }
			set { _zone_id = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

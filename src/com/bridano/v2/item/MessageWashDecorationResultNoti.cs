// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessageWashDecorationResultNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Message reporting a slot int with a new and an old AttrKeyValue, all required, after the
	/// optional kItem tag. Output follows field order, so new_slot_attr precedes slot and
	/// old_slot_attr follows it.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageWashDecorationResultNoti")]
	public class MessageWashDecorationResultNoti : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			// Reads kMessageItem_WashDecorationResultNoti_S when unset.
			get { return _id ?? kItem.kMessageItem_WashDecorationResultNoti_S; }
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
		/// Starts null. Nothing here creates an AttrKeyValue, so the value comes from the caller or
		/// from deserialization.
		/// </summary>
		private com.bridano.v2.character.AttrKeyValue _new_slot_attr;
		[ProtoMember(2, IsRequired = true, Name=@"new_slot_attr", DataFormat = DataFormat.Default)]
		public com.bridano.v2.character.AttrKeyValue new_slot_attr
		{
			get { return _new_slot_attr; }
			set { _new_slot_attr = value; }
		}

		/// <summary>
		/// Plain varint and always written; slot 2 costs one byte after the tag.
		/// </summary>
		private int _slot;
		[ProtoMember(3, IsRequired = true, Name=@"slot", DataFormat = DataFormat.TwosComplement)]
		public int slot
		{
			get { return _slot; }
			set { _slot = value; }
		}

		/// <summary>
		/// Same type and rules as new_slot_attr, in field 4.
		/// </summary>
		private com.bridano.v2.character.AttrKeyValue _old_slot_attr;
		[ProtoMember(4, IsRequired = true, Name=@"old_slot_attr", DataFormat = DataFormat.Default)]
		public com.bridano.v2.character.AttrKeyValue old_slot_attr
		{
			get { return _old_slot_attr; }
			set { _old_slot_attr = value; }
		}

		/// <summary>
		/// Unknown fields from a parsed message are kept here, allocated only on request.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

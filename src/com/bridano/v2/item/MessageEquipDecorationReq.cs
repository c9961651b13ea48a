// Protocol class written from its callers (missing from the first commit): com.bridano.v2.item.MessageEquipDecorationReq.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.item	{
	/// <summary>
	/// Request carrying an is_equip int and the unique_id string of a decoration, tagged with a
	/// message kind id.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageEquipDecorationReq")]
	public class MessageEquipDecorationReq : IExtensible
	{

		private kItem? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kItem id
		{
			// An unset id reads as kMessageItem_EquipDecoration_C and is written only after a set
			// or idSpecified = true.
			get { return _id ?? kItem.kMessageItem_EquipDecoration_C; }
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
		/// An int rather than a bool; the shown code sets no rule on which values are used, and 0
		/// is still written because the field is required.
		/// </summary>
		private int _is_equip;
		[ProtoMember(2, IsRequired = true, Name=@"is_equip", DataFormat = DataFormat.TwosComplement)]
		public int is_equip
		{
			get { return _is_equip; }
			set { _is_equip = value; }
		}

		/// <summary>
		/// Required string that starts empty, so field 3 is written even when no unique_id was
		/// assigned.
		/// </summary>
		private string _unique_id = "";
		[ProtoMember(3, IsRequired = true, Name=@"unique_id", DataFormat = DataFormat.Default)]
		public string unique_id
		{
			get { return _unique_id; }
			set { _unique_id = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

// Protocol class written from its callers (missing from the first commit): com.bridano.v2.gang.MessageCreateGangRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.gang	{
	[global::System.Serializable, ProtoContract(Name=@"MessageCreateGangRequest")]
	public class MessageCreateGangRequest : IExtensible
	{

		private kGang? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kGang id
		{
			// An unset id reads as kMessageGang_Create_C and stays off the wire until it is
			// assigned.
			get { return _id ?? kGang.kMessageGang_Create_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kGang?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private kGangType _create_type;
		/// <summary>
		/// Sent as the enum's underlying integer; a fresh instance carries the enum's zero value.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"create_type", DataFormat = DataFormat.TwosComplement)]
		public kGangType create_type
		{
			get { return _create_type; }
			set { _create_type = value; }
		}

		/// <summary>
		/// Starts as an empty string rather than null, so the getter returns a string on a new
		/// instance; being required, the field is still written when empty.
		/// </summary>
		private string _gang_name = "";
		[ProtoMember(3, IsRequired = true, Name=@"gang_name", DataFormat = DataFormat.Default)]
		public string gang_name
		{
			get { return _gang_name; }
			set { _gang_name = value; }
		}

		private string _gang_invitation = "";
		/// <summary>
		/// Starts empty like gang_name, and is encoded as UTF-8 with a length prefix under field 4.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name=@"gang_invitation", DataFormat = DataFormat.Default)]
		public string gang_invitation
		{
			get { return _gang_invitation; }
			set { _gang_invitation = value; }
		}

		private int _need_check;
		/// <summary>
		/// Declared as an int, not a bool, so it travels as a varint and any integer value passes
		/// through unchanged.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name=@"need_check", DataFormat = DataFormat.TwosComplement)]
		public int need_check
		{
			get { return _need_check; }
			set { _need_check = value; }
		}

		/// <summary>
		/// Holds unknown fields, so re-serializing a decoded request keeps them.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

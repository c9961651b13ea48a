// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.MessageDedicateToFriend.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Request carrying two required integers, dedicatetype in field 2 and targetid in field 3,
	/// after the optional field-1 kind.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageDedicateToFriend")]
	public class MessageDedicateToFriend : IExtensible
	{

		private kSocial? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSocial id
		{
			// The getter never returns null. An unset _id reads as
			// kMessageSocial_DedicateToFriend_C, but that fallback is not serialized unless
			// idSpecified is true.
			get { return _id ?? kSocial.kMessageSocial_DedicateToFriend_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// The setter only changes state on a real transition. True on a null _id stores the
			// fallback, and false on a set _id clears it.
			set { if (value == (_id == null)) _id = value ? this.id : (kSocial?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _dedicatetype;
		/// <summary>
		/// dedicatetype is required and always written as a varint, even at its default of 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"dedicatetype", DataFormat = DataFormat.TwosComplement)]
		public int dedicatetype
		{
			get { return _dedicatetype; }
			set { _dedicatetype = value; }
		}

		private int _targetid;
		/// <summary>
		/// targetid also always appears on the wire under tag 3. The tag numbers, not the property
		/// order, decide its identity.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"targetid", DataFormat = DataFormat.TwosComplement)]
		public int targetid
		{
			get { return _targetid; }
			set { _targetid = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

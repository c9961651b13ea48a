// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.MessageDianZanRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Request carrying two required integers, target_charid in field 2 and type in field 3, after
	/// the optional field-1 kind.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageDianZanRequest")]
	public class MessageDianZanRequest : IExtensible
	{

		private kSocial? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSocial id
		{
			// An absent field 1 reads as kMessageSocial_DianZanRequest_C instead of the enum's
			// zero value.
			get { return _id ?? kSocial.kMessageSocial_DianZanRequest_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Example: a fresh instance has idSpecified false. Setting it true stores
			// kMessageSocial_DianZanRequest_C, and setting it false afterwards restores null.
			set { if (value == (_id == null)) _id = value ? this.id : (kSocial?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _target_charid;
		/// <summary>
		/// target_charid is required, so protobuf-net emits it even when it is 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"target_charid", DataFormat = DataFormat.TwosComplement)]
		public int target_charid
		{
			get { return _target_charid; }
			set { _target_charid = value; }
		}

		private int _type;
		/// <summary>
		/// type is also always written. TwosComplement means a negative value costs ten bytes on
		/// the wire.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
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

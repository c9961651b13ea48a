// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.MessageAgreeJoinCargoRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Defines a protobuf-net request carrying one required charid, tagged by an optional id field
	/// that falls back to kSocial.kMessageSocial_Agree_Join_Cargo_C.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageAgreeJoinCargoRequest")]
	public class MessageAgreeJoinCargoRequest : IExtensible
	{

		private kSocial? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSocial id
		{
			// Reading id never returns null; on an untouched instance it still reports the
			// fallback member.
			get { return _id ?? kSocial.kMessageSocial_Agree_Join_Cargo_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kSocial?)null; }
		}
		/// <summary>
		/// protobuf-net finds ShouldSerializeid by name, so renaming either this method or the id
		/// property silently breaks the link.
		/// </summary>
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _charid;
		[ProtoMember(2, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

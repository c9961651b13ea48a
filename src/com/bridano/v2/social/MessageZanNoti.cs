// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.MessageZanNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Optional identifier, a required type and a repeated list of ints named roles.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageZanNoti")]
	public class MessageZanNoti : IExtensible
	{

		private kSocial? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSocial id
		{
			// Falls back to kMessageSocail_ZanNoti_S when field 1 is absent.
			get { return _id ?? kSocial.kMessageSocail_ZanNoti_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Stores the default only when turning presence on from unset, and clears only when
			// turning it off from set.
			set { if (value == (_id == null)) _id = value ? this.id : (kSocial?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _type;
		/// <summary>
		/// Required, so it is always written; an instance whose type was never assigned sends 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// Readonly list that decoding appends to; callers add roles in place rather than assigning
		/// a new list.
		/// </summary>
		private readonly List<int> _roles = new List<int>();
		/// <summary>
		/// Each int is written as its own field 3 entry in order; an empty roles list contributes
		/// no bytes.
		/// </summary>
		[ProtoMember(3, Name=@"roles", DataFormat = DataFormat.TwosComplement)]
		public List<int> roles
		{
			get { return _roles; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.MessagePickVIPBonusRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Optional identifier plus a required bonus_id.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessagePickVIPBonusRequest")]
	public class MessagePickVIPBonusRequest : IExtensible
	{

		private kSocial? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSocial id
		{
			// Defaults to kMessageSocial_PickVIPBonus_C when field 1 is absent.
			get { return _id ?? kSocial.kMessageSocial_PickVIPBonus_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Only a change of presence has an effect; true on an unset field writes the default
			// id explicitly.
			set { if (value == (_id == null)) _id = value ? this.id : (kSocial?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _bonus_id;
		/// <summary>
		/// Required int in field 2, written on every serialization with no Specified flag; a new
		/// instance sends 0 unless it is assigned.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"bonus_id", DataFormat = DataFormat.TwosComplement)]
		public int bonus_id
		{
			get { return _bonus_id; }
			// Any int is accepted here, and nothing in this class checks the value.
			set { _bonus_id = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

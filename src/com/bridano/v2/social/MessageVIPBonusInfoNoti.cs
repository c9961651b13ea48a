// Protocol class written from its callers (missing from the first commit): com.bridano.v2.social.MessageVIPBonusInfoNoti.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.social	{
	/// <summary>
	/// Optional identifier followed by five required fields: four ints and a string.
	/// </summary>
	[global::System.Serializable, ProtoContract(Name=@"MessageVIPBonusInfoNoti")]
	public class MessageVIPBonusInfoNoti : IExtensible
	{

		private kSocial? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kSocial id
		{
			// Defaults to kMessageSocial_VIPBonusInfo_S when field 1 is absent.
			get { return _id ?? kSocial.kMessageSocial_VIPBonusInfo_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// True on an unset id stores the default so it is written; false on a set one clears
			// it.
			set { if (value == (_id == null)) _id = value ? this.id : (kSocial?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _vip;
		/// <summary>
		/// Required, like every field after id here, so each is serialized on every write even when
		/// 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"vip", DataFormat = DataFormat.TwosComplement)]
		public int vip
		{
			get { return _vip; }
			set { _vip = value; }
		}

		private int _cd;
		/// <summary>
		/// An int with no unit in this class; only its presence on the wire is enforced.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"cd", DataFormat = DataFormat.TwosComplement)]
		public int cd
		{
			get { return _cd; }
			set { _cd = value; }
		}

		private int _bonus_id;
		[ProtoMember(4, IsRequired = true, Name=@"bonus_id", DataFormat = DataFormat.TwosComplement)]
		public int bonus_id
		{
			get { return _bonus_id; }
			set { _bonus_id = value; }
		}

		private int _charid;
		/// <summary>
		/// Required here, while MessageOpenBottleNoti carries charid as optional.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name=@"charid", DataFormat = DataFormat.TwosComplement)]
		public int charid
		{
			get { return _charid; }
			set { _charid = value; }
		}

		/// <summary>
		/// Starts as "" rather than null, so a new instance serializes an empty string in field 6
		/// until a name is assigned.
		/// </summary>
		private string _name = "";
		[ProtoMember(6, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
		public string name
		{
			// Returns the stored reference as is, with no fallback, unlike the optional rolename
			// in MessageOpenBottleNoti.
			get { return _name; }
			set { _name = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}

/*
 * Holds a protobuf-net message built around a required int inviterid plus a string and several
 * optional ints about the inviter. Each optional value sits in a nullable field. Its Specified
 * property and private ShouldSerialize method tell the library whether to write it, and its Reset
 * method returns it to unset. The kCopy tag follows the same pattern and defaults to
 * kMessageCopy_Invite_PK_S.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using com.bridano.v2.character;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageInvitePKNoti")]
	public class MessageInvitePKNoti : IExtensible
	{
		public const int msgIdentifity = (int)kCopy.kMessageCopy_Invite_PK_S;

		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			// The fallback only affects reads, so a receiver that finds no field 1 still sees this
			// message's own kind.
			get { return _id ?? kCopy.kMessageCopy_Invite_PK_S; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		private int _inviterid;
		/// <summary>
		/// Required, so it goes on the wire on every write, 0 included.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"inviterid", DataFormat = DataFormat.TwosComplement)]
		public int inviterid
		{
			get { return  _inviterid;}
			set { _inviterid = value; }
		}

		private string _inviter_name;
		[ProtoMember(3, IsRequired = false, Name=@"inviter_name", DataFormat = DataFormat.Default)]
		public string inviter_name
		{
			// An unset name reads as an empty string, so callers never get null here; assigning
			// null through the setter returns the field to unset.
			get { return _inviter_name ?? ""; }
			set { _inviter_name = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool inviter_nameSpecified
		{
			get { return _inviter_name != null; }
			// Setting true on an unset name stores "" and puts an empty string on the wire;
			// setting false discards whatever name was stored.
			set { if (value == (_inviter_name == null)) _inviter_name = value ? this.inviter_name : null; }
		}
		private bool ShouldSerializeinviter_name() { return inviter_nameSpecified; }
		private void Resetinviter_name() { inviter_nameSpecified = false; }

		private int? _inviter_pkpower;
		[ProtoMember(4, IsRequired = false, Name=@"inviter_pkpower", DataFormat = DataFormat.TwosComplement)]
		public int inviter_pkpower
		{
			// Unset reads as 0, which a reader cannot tell apart from an explicit 0 without
			// inviter_pkpowerSpecified.
			get { return _inviter_pkpower ?? default(int); }
			set { _inviter_pkpower = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool inviter_pkpowerSpecified
		{
			get { return _inviter_pkpower != null; }
			set { if (value == (_inviter_pkpower == null)) _inviter_pkpower = value ? this.inviter_pkpower : (int?)null; }
		}
		private bool ShouldSerializeinviter_pkpower() { return inviter_pkpowerSpecified; }
		private void Resetinviter_pkpower() { inviter_pkpowerSpecified = false; }

		private int? _career;
		[ProtoMember(5, IsRequired = false, Name=@"career", DataFormat = DataFormat.TwosComplement)]
		public int career
		{
			get { return _career ?? default(int); }
			set { _career = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool careerSpecified
		{
			get { return _career != null; }
			set { if (value == (_career == null)) _career = value ? this.career : (int?)null; }
		}
		private bool ShouldSerializecareer() { return careerSpecified; }
		private void Resetcareer() { careerSpecified = false; }

		private int? _inviter_level;
		[ProtoMember(6, IsRequired = false, Name=@"inviter_level", DataFormat = DataFormat.TwosComplement)]
		public int inviter_level
		{
			get { return _inviter_level ?? default(int); }
			set { _inviter_level = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool inviter_levelSpecified
		{
			get { return _inviter_level != null; }
			set { if (value == (_inviter_level == null)) _inviter_level = value ? this.inviter_level : (int?)null; }
		}
		private bool ShouldSerializeinviter_level() { return inviter_levelSpecified; }
		private void Resetinviter_level() { inviter_levelSpecified = false; }

		private int? _cdtime;
		[ProtoMember(7, IsRequired = false, Name=@"cdtime", DataFormat = DataFormat.TwosComplement)]
		public int cdtime
		{
			// Same nullable pattern: a cdtime left unset is omitted on write and reads back as 0
			// after decoding.
			get { return _cdtime ?? default(int); }
			set { _cdtime = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool cdtimeSpecified
		{
			get { return _cdtime != null; }
			set { if (value == (_cdtime == null)) _cdtime = value ? this.cdtime : (int?)null; }
		}
		private bool ShouldSerializecdtime() { return cdtimeSpecified; }
		private void Resetcdtime() { cdtimeSpecified = false; }
		
		private IExtension extensionObject;
		/// <summary>
		/// Keeps any fields with unknown numbers seen while decoding, so they are written back out
		/// if this object is serialized again.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}

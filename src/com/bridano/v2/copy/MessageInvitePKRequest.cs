/*
 * Holds a protobuf-net message with two required ints, inviteoid and battleid, an optional int
 * zoneid, and the optional kCopy tag that defaults to kMessageCopy_Invite_PK_C. The required
 * fields are written on every serialization; the optional ones are written only once they are
 * given a value.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using com.bridano.v2.character;
//PK邀请

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageInvitePKRequest")]
	public class MessageInvitePKRequest : IExtensible
	{
		/// <summary>
		/// Equals the id getter's fallback, so msgIdentifity matches (int)id on any message whose
		/// id was left unset.
		/// </summary>
		public const int msgIdentifity = (int)kCopy.kMessageCopy_Invite_PK_C;

		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			get { return _id ?? kCopy.kMessageCopy_Invite_PK_C; }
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

		private int _inviteoid;
		[ProtoMember(2, IsRequired = true, Name=@"inviteoid", DataFormat = DataFormat.TwosComplement)]
		public int inviteoid
		{
			get { return  _inviteoid;}
			set { _inviteoid = value; }
		}

		private int _battleid;
		/// <summary>
		/// Field numbers 2 and 3 are both required, and swapping or renumbering them changes the
		/// wire layout for every reader.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name=@"battleid", DataFormat = DataFormat.TwosComplement)]
		public int battleid
		{
			get { return  _battleid;}
			set { _battleid = value; }
		}

		private int? _zoneid;
		[ProtoMember(4, IsRequired = false, Name=@"zoneid", DataFormat = DataFormat.TwosComplement)]
		public int zoneid
		{
			get { return _zoneid ?? default(int); }
			set { _zoneid = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool zoneidSpecified
		{
			get { return _zoneid != null; }
			// Toggles only across the null boundary, so turning it on keeps a zoneid that was
			// already assigned instead of resetting it to 0.
			set { if (value == (_zoneid == null)) _zoneid = value ? this.zoneid : (int?)null; }
		}
		private bool ShouldSerializezoneid() { return zoneidSpecified; }
		private void Resetzoneid() { zoneidSpecified = false; }
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}

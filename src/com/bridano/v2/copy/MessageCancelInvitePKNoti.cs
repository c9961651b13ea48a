/*
 * Holds a protobuf-net message with two fields: an optional kCopy tag that reads as
 * kMessageCopy_Cancel_Invite_PK_S when unset, and a required int inviterid. Unknown fields found
 * while decoding are kept in the IExtensible extension object.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using com.bridano.v2.character;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageCancelInvitePKNoti")]
	public class MessageCancelInvitePKNoti : IExtensible
	{
		public const int msgIdentifity = (int)kCopy.kMessageCopy_Cancel_Invite_PK_S;

		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			get { return _id ?? kCopy.kMessageCopy_Cancel_Invite_PK_S; }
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
		/// TwosComplement writes a plain varint, so a negative inviterid takes ten bytes on the
		/// wire.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"inviterid", DataFormat = DataFormat.TwosComplement)]
		public int inviterid
		{
			get { return  _inviterid;}
			set { _inviterid = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}

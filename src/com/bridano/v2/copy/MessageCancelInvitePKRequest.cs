/*
 * Holds a protobuf-net message with a kCopy tag, a required int inviteoid and an optional int
 * zoneid. Both optional fields use nullable backing storage, so each is written only after a value
 * is assigned or its Specified flag is set to true.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using com.bridano.v2.character;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageCancelInvitePKRequest")]
	public class MessageCancelInvitePKRequest : IExtensible
	{
		public const int msgIdentifity = (int)kCopy.kMessageCopy_Cancel_Invite_PK_C;

		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			get { return _id ?? kCopy.kMessageCopy_Cancel_Invite_PK_C; }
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

		private int? _zoneid;
		[ProtoMember(3, IsRequired = false, Name=@"zoneid", DataFormat = DataFormat.TwosComplement)]
		public int zoneid
		{
			// zoneid reads 0 whether it is unset or was sent as 0, and zoneidSpecified separates
			// the two; assigning 0 still marks the field as present.
			get { return _zoneid ?? default(int); }
			set { _zoneid = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool zoneidSpecified
		{
			get { return _zoneid != null; }
			// For example, setting zoneidSpecified to true on a fresh message stores 0 and the
			// field is then written; setting it to false afterwards drops the field again.
			set { if (value == (_zoneid == null)) _zoneid = value ? this.zoneid : (int?)null; }
		}
		private bool ShouldSerializezoneid() { return zoneidSpecified; }
		private void Resetzoneid() { zoneidSpecified = false; }
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

	}
}

// Protocol class written from its callers (missing from the first commit): com.bridano.v2.copy.MessageChatBoxTeamInviteRequest.
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace com.bridano.v2.copy	{
	[global::System.Serializable, ProtoContract(Name=@"MessageChatBoxTeamInviteRequest")]
	public class MessageChatBoxTeamInviteRequest : IExtensible
	{

		/// <summary>
		/// Null while unset. id then reads as kMessageCopy_ChatBoxTeamInviteRequest_C and is not
		/// serialized.
		/// </summary>
		private kCopy? _id;
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		public kCopy id
		{
			get { return _id ?? kCopy.kMessageCopy_ChatBoxTeamInviteRequest_C; }
			set { _id = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool idSpecified
		{
			get { return _id != null; }
			// Changes state only when the request differs from it, either pinning or clearing the
			// default.
			set { if (value == (_id == null)) _id = value ? this.id : (kCopy?)null; }
		}
		private bool ShouldSerializeid() { return idSpecified; }
		private void Resetid() { idSpecified = false; }

		/// <summary>
		/// Initialized to "" so msg reads as empty rather than null until assigned. A msg of "hi"
		/// encodes as 0x12 0x02 followed by its two UTF-8 bytes.
		/// </summary>
		private string _msg = "";
		[ProtoMember(2, IsRequired = true, Name=@"msg", DataFormat = DataFormat.Default)]
		public string msg
		{
			get { return _msg; }
			set { _msg = value; }
		}

		/// <summary>
		/// Constant matching the id default, usable as a case label without an instance.
		/// </summary>
		public const int msgIdentifity = (int)kCopy.kMessageCopy_ChatBoxTeamInviteRequest_C;

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
